/*
 * Builds the account endpoint URLs from a base URL taken from an environment variable, with a
 * built-in default.
 */
namespace Prisatia
{
    static class Config
    {
        /// <summary>
        /// Static initializers run in textual order, so this is set before the two URLs below
        /// concatenate it.
        /// </summary>
        private static readonly string SERVER_URL = System.Environment.GetEnvironmentVariable("TOY_PLATFORM_SERVER_URL") ?? "http://www.game-server.example:10000/Account/src/process/";

        public static readonly string REGISTER_URL = SERVER_URL + "register.php";
        public static readonly string LOGIN_URL = SERVER_URL + "login.php";
    }
}
