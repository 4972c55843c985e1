/*
 * Receives the parsed registration response: the server's status code and message.
 */
namespace Prisatia
{
    class AccountResult
    {
        public int code;
        public string message;
        public AccountResult()
        {}
        public AccountResult(int code, string message)
        {
            this.code = code;
            this.message = message;
        }
    }
}
