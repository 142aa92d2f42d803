/*
 * Extensions that read an HTTP request body to its end, either deserialized as JSON into a given
 * type or returned as raw text.
 */
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Threading.Tasks;

namespace RALVIDOR.Base.WebResources.Extensions
{
    public static class HttpRequestExtensions
    {
        public static Task<T> ReadAsJsonAsync<T>(this HttpRequest request)
        {
            // The synchronous Newtonsoft deserialization runs on a thread-pool thread through
            // Task.Run, so the caller gets an awaitable task.
            return Task.Run(() =>
            {
                T itemOut = default(T);
                JsonSerializer serializer = new JsonSerializer();

                // Disposing the StreamReader also disposes the request body stream, so the body
                // can be read only once per request.
                using (var sr = new StreamReader(request.Body))
                using (var jsonTextReader = new JsonTextReader(sr))
                {
                    itemOut = serializer.Deserialize<T>(jsonTextReader);
                }
                return itemOut;
            });
        }

        public static async Task<string> ReadAsStringAsync(this HttpRequest request)
        {
            string returnValue;
            // The same body-disposal rule applies, so calling either reader on a request after
            // this one fails.
            using (var sr = new StreamReader(request.Body))
            {
                returnValue = await sr.ReadToEndAsync();
            }
            return returnValue;
        }

    }
}
