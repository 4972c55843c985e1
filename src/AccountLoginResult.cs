/*
 * Receives the parsed login response; code 0 means success, and only then are uid, session and key
 * copied into a new UserInfo.
 */
namespace Prisatia
{
    class AccountLoginResult
    {
        public int code;
        public string message;
        public string key;
        public string uid;
        public string session;
        public AccountLoginResult()
        { }
        public AccountLoginResult(int code, string message, string key, string uid, string session)
        {
            this.code = code;
            this.message = message;
            this.key = key;
            this.uid = uid;
            this.session = session;
        }
    }
}
