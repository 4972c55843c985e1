/*
 * Hands every GetInstance caller the same T, created once per type argument.
 */
namespace Commons.Util
{
    public class Singleton<T> where T : new()
    {
        private static readonly T s_instance = new T();

        public static T GetInstance()
        {
            return s_instance;
        }
    }
}
