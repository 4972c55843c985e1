// Stand-in for the game's account server, which cannot be reached from here: answers register.php and
// login.php under /Account/src/process/ on 127.0.0.1, keeping accounts in memory only. Not the real server.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.Json;
using System.Threading;

namespace AccountServerStub
{
    public class AccountServer
    {
        private const string PATH = "/Account/src/process/";

        private readonly HttpListener m_listener = new HttpListener();
        private readonly Dictionary<string, string> m_passwords = new Dictionary<string, string>();
        private readonly Dictionary<string, string> m_uids = new Dictionary<string, string>();

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 10000;
            new AccountServer().Start(port);
            Console.WriteLine("Account server stand-in on http://127.0.0.1:" + port + PATH);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start(int port)
        {
            m_listener.Prefixes.Add("http://127.0.0.1:" + port + PATH);
            m_listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    Handle(m_listener.GetContext());
                }
            }) { IsBackground = true }.Start();
        }

        private void Handle(HttpListenerContext context)
        {
            string page = context.Request.Url.AbsolutePath;
            if (page != PATH + "register.php" && page != PATH + "login.php")
            {
                Answer(context, 404, null);
                return;
            }

            JsonElement body = JsonDocument.Parse(context.Request.InputStream).RootElement;
            string user_name = Text(body, "user_name");
            string password = Text(body, "password");
            Answer(context, 200, page.EndsWith("register.php") ? Register(user_name, password) : Login(user_name, password));
        }

        private object Register(string user_name, string password)
        {
            if (user_name == "" || password == "")
            {
                return new { code = 1, message = "user name and password must not be empty" };
            }
            if (m_passwords.ContainsKey(user_name))
            {
                return new { code = 2, message = "user name " + user_name + " is taken" };
            }

            m_passwords[user_name] = password;
            m_uids[user_name] = (m_uids.Count + 1).ToString();
            return new { code = 0, message = "registered" };
        }

        private object Login(string user_name, string password)
        {
            if (m_passwords.ContainsKey(user_name) == false)
            {
                return new { code = 3, message = "no account named " + user_name };
            }
            if (m_passwords[user_name] != password)
            {
                return new { code = 4, message = "wrong password" };
            }

            return new { code = 0, message = "logged in", uid = m_uids[user_name], session = Guid.NewGuid().ToString("N"), key = Guid.NewGuid().ToString("N") };
        }

        private static string Text(JsonElement body, string name)
        {
            return body.GetProperty(name).GetString() ?? "";
        }

        private static void Answer(HttpListenerContext context, int status, object answer)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            if (answer != null)
            {
                context.Response.OutputStream.Write(JsonSerializer.SerializeToUtf8Bytes(answer));
            }
            context.Response.Close();
        }
    }
}
