/*
 * Holds the user name and password that Toy_Platform.Register serializes as the registration
 * request body.
 */
namespace Prisatia
{
    class AccountRegister
    {
        public string user_name;
        public string password;
        public AccountRegister()
        { }
        public AccountRegister(string user_name ,string password)
        {
            this.user_name = user_name;
            this.password = password;
        }
    }
}
