/*
 * Drives the platform from the command line. It reads the app id, key, user name and password from
 * args, initializes the shared Toy_Platform, registers, then logs in with the same name and
 * password. It prints the login state, quits, and prints the state again.
 */
using System;
using Prisatia;

// A game's part: dotnet run --project example -- <app id> <app key> <user name> <password>
class Program
{
    static void Main(string[] args)
    {
        Toy_Platform platform = Toy_Platform.GetInstance();
        // A non-numeric first argument makes int.Parse throw FormatException, and fewer than four
        // arguments throw IndexOutOfRangeException.
        platform.Initialize(int.Parse(args[0]), args[1]);

        platform.Register(args[2], args[3], (code, message, user_name, password) =>
            Console.WriteLine("Register: " + code + " " + message));

        platform.Login(args[2], args[3], (code, message, userInfo) =>
            Console.WriteLine("Login: " + code + " " + message + (userInfo == null ? "" : " user=" + userInfo.user + " uid=" + userInfo.uid + " session=" + userInfo.session)));

        Console.WriteLine("IsLogin: " + platform.IsLogin() + " uid=" + platform.GetUID() + " session=" + platform.GetSession());
        platform.Quit();
        Console.WriteLine("After Quit, IsLogin: " + platform.IsLogin());
    }
}
