/*
 * Outcome of one HTTP post: success flag, error text, reply bytes.
 */
namespace Commons.Util
{
    public class HttpProcessResult
    {
        public bool succeed;
        public string errorMessage;
        public byte[] data;
    }
}
