/*
 * Holds the credentials and app identity that Toy_Platform.Login serializes with JsonUtil as the
 * request body sent to Config.LOGIN_URL.
 */
namespace Prisatia
{
    class AccountLogin
    {
        public string user_name;
        public string password;
        public int app_id;
        public string app_key;
        public AccountLogin()
        { }
        public AccountLogin(string user_name, string password, int app_id, string app_key)
        {
            this.user_name = user_name;
            this.password = password;
            this.app_id = app_id;
            this.app_key = app_key;
        }
    }
}
