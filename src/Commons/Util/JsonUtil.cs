/*
 * Thin wrappers over Newtonsoft.Json that turn an object into JSON text and back into T.
 */
using Newtonsoft.Json;

namespace Commons.Util
{
    public static class JsonUtil
    {
        public static string ObjectToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T JsonToObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
