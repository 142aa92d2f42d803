/*
 * Reads an HTTP request body either as JSON deserialized to T with default Newtonsoft settings, or
 * as raw text. Both methods wrap the body in a StreamReader that is disposed afterwards, which
 * closes the body stream. Only one of them can therefore read a given request.
 */
using System.Threading.Tasks;

namespace RALVIDOR.Common.Base.WebResources.Extensions
{
    public static class HttpRequestExtensions
    {
        /// <summary>
        /// Gets the object.
        /// </summary>
        /// <returns>The object.</returns>
        /// <param name="request">Request.</param>
        public static Task<T> ReadAsJsonAsync<T>(this Microsoft.AspNetCore.Http.HttpRequest request)
        {
            // Deserialization is synchronous and runs on a thread-pool task, so the caller can
            // await it.
            return Task.Run(() => {
                T objectValue = default(T);
                var serializer = new Newtonsoft.Json.JsonSerializer();
                using (var sr = new System.IO.StreamReader(request.Body))
                {
                    using (var reader = new Newtonsoft.Json.JsonTextReader(sr)) { objectValue = serializer.Deserialize<T>(reader); }
                }
                return objectValue;
            });
        }

        public async static Task<string> ReadAsStringAsync(this Microsoft.AspNetCore.Http.HttpRequest request)
        {
            using (var sr = new System.IO.StreamReader(request.Body))
            {
                return await sr.ReadToEndAsync();
            }
        }
    }
}
