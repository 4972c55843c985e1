/*
 * Posts a JSON string to a URL and blocks until the reply arrives. It then hands the outcome to
 * the listener as an HttpProcessResult, together with the caller's args object, on success,
 * failure status and exception alike. toString decodes a result's reply bytes as UTF-8.
 */
using System;
using System.Net.Http;
using System.Text;

namespace Commons.Util
{
    public delegate void HttpProcessListener(HttpProcessResult result, object args);

    public static class HttpUtil
    {
        /// <summary>
        /// One HttpClient serves every post, so connections are reused across calls.
        /// </summary>
        private static readonly HttpClient s_client = new HttpClient();

        public static void httpPostSync(string url, string data, HttpProcessListener listener, object args)
        {
            HttpProcessResult result = new HttpProcessResult();
            try
            {
                HttpResponseMessage response = s_client.PostAsync(url, new StringContent(data, Encoding.UTF8, "application/json")).Result;
                result.succeed = response.IsSuccessStatusCode;
                // The body is read even when the status is a failure, so data also holds an error
                // reply.
                result.data = response.Content.ReadAsByteArrayAsync().Result;
                if (result.succeed == false)
                {
                    // For example, a 404 gives "404 " followed by the reason phrase.
                    result.errorMessage = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                // When an exception is thrown, succeed stays false and data stays null.
                result.errorMessage = e.GetBaseException().Message;
            }

            listener(result, args);
        }

        public static string toString(HttpProcessResult result)
        {
            return Encoding.UTF8.GetString(result.data);
        }
    }
}
