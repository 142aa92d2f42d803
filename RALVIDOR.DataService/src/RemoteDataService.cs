using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;

namespace RALVIDOR.DataService
{
    /// <summary>
    /// Base of the data services that answer from the primary field's web server: each call is an
    /// HTTP request to {proxyUri}/{API_PREFIX}/{route}, with JSON bodies written and read with
    /// TypeNameHandling.Objects; the web server's MVC options neither write nor honour "$type" names.
    /// </summary>
    public abstract class RemoteDataService
    {
        private static readonly HttpClient client = new HttpClient();

        internal static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Objects };

        protected abstract string API_PREFIX { get; }

        protected ILogger logger;

        private Uri proxyUri;

        private static readonly string[] notForwarded = { "Host", "Connection", "Transfer-Encoding", "Accept-Encoding", "Expect" };

        /// <summary>
        /// The request this service answers on the web server, if any; its headers are passed on
        /// to the primary field and its body is what post_api/put_api forward.
        /// </summary>
        public HttpRequest Request { get; set; }

        public RemoteDataService(Uri proxyUriParam, ILogger loggerParam)
        {
            proxyUri = proxyUriParam;
            logger = loggerParam;
        }

        /// <summary>
        /// GET {API_PREFIX}/get/{name}[/{param}]
        /// </summary>
        protected T get<T>(string name, string param)
        {
            return Send<T>(HttpMethod.Get, Route("get", name, param), null, out _);
        }

        /// <summary>
        /// GET on a route of its own under API_PREFIX (e.g. the WPA kiosk's "download/{pin}").
        /// </summary>
        protected T getRoute<T>(string route)
        {
            return Send<T>(HttpMethod.Get, route, null, out _);
        }

        /// <summary>
        /// Season API: GET {API_PREFIX}/{season}[/{eventCode}]/{pathQuery}; lastModified is the
        /// answer's Last-Modified header.
        /// </summary>
        protected T get_api<T>(out DateTime? lastModified, int season, string eventCode, string pathQuery)
        {
            HttpResponseMessage response;
            T result = Send<T>(HttpMethod.Get, ApiRoute(season, eventCode, pathQuery), null, out response);
            lastModified = response.Content?.Headers.LastModified?.UtcDateTime;
            return result;
        }

        protected T post_api<T>(int season, string eventCode, string pathQuery, Stream body)
        {
            return Send<T>(HttpMethod.Post, ApiRoute(season, eventCode, pathQuery), new StreamContent(body), out _);
        }

        protected T put_api<T>(int season, string eventCode, string pathQuery, Stream body)
        {
            return Send<T>(HttpMethod.Put, ApiRoute(season, eventCode, pathQuery), new StreamContent(body), out _);
        }

        protected HttpResponseMessage delete_api(int season, string eventCode, string pathQuery)
        {
            HttpResponseMessage response;
            Send<object>(HttpMethod.Delete, ApiRoute(season, eventCode, pathQuery), null, out response);
            return response;
        }

        internal static string Route(string verb, string name, string args)
        {
            return string.IsNullOrEmpty(args) ? $"{verb}/{name}" : $"{verb}/{name}/{args}";
        }

        private static string ApiRoute(int season, string eventCode, string pathQuery)
        {
            return string.IsNullOrEmpty(eventCode) ? $"{season}/{pathQuery}" : $"{season}/{eventCode}/{pathQuery}";
        }

        internal static HttpContent Json(object body)
        {
            return new StringContent(JsonConvert.SerializeObject(body, JsonSettings), Encoding.UTF8, "application/json");
        }

        /// <summary>
        /// Sends one request and reads the JSON answer; an empty answer (204) gives default(T). An
        /// answer that is not a success is raised as a RALVIDORApiException of the same status.
        /// </summary>
        internal T Send<T>(HttpMethod method, string route, HttpContent content, out HttpResponseMessage response)
        {
            var request = new HttpRequestMessage(method, proxyUri.AbsoluteUri.TrimEnd('/') + "/" + API_PREFIX + "/" + route) { Content = content };

            if (Request != null)
            {
                foreach (var header in Request.Headers.Where(h => !notForwarded.Contains(h.Key, StringComparer.OrdinalIgnoreCase) && !h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase)))
                {
                    request.Headers.TryAddWithoutValidation(header.Key, header.Value.ToArray());
                }
                if (content != null && content.Headers.ContentType == null && Request.ContentType != null)
                {
                    content.Headers.TryAddWithoutValidation("Content-Type", Request.ContentType);
                }
            }

            logger?.LogDebug("{0} {1}", method, request.RequestUri);
            response = client.SendAsync(request).GetAwaiter().GetResult();
            string text = response.Content == null ? null : response.Content.ReadAsStringAsync().GetAwaiter().GetResult();

            if (!response.IsSuccessStatusCode)
            {
                throw new RALVIDORApiException(ToResponseCode(response.StatusCode), $"{method} {request.RequestUri} answered {(int)response.StatusCode}: {text}");
            }

            if (string.IsNullOrEmpty(text))
            {
                return default(T);
            }
            // The web server writes a string result as plain text rather than as JSON.
            if (typeof(T) == typeof(string) && response.Content.Headers.ContentType?.MediaType == "text/plain")
            {
                return (T)(object)text;
            }
            return JsonConvert.DeserializeObject<T>(text, JsonSettings);
        }

        private static ResponseCodesType ToResponseCode(HttpStatusCode status)
        {
            switch (status)
            {
                case HttpStatusCode.BadRequest: return ResponseCodesType.BadParameterFormat;
                case HttpStatusCode.NotFound: return ResponseCodesType.BadEvent;
                case HttpStatusCode.NotModified: return ResponseCodesType.NoUpdate;
                case HttpStatusCode.Unauthorized: return ResponseCodesType.NotAuthorized;
                case HttpStatusCode.NotImplemented: return ResponseCodesType.UnknownRequest;
                default: return ResponseCodesType.OtherError;
            }
        }
    }

    /// <summary>
    /// Calls without a body and without a result: PUT {API_PREFIX}/put/{name} and
    /// DELETE {API_PREFIX}/delete/{name}/{args}.
    /// </summary>
    public static class RemoteDataServiceImp
    {
        public static void put(RemoteDataService service, string name)
        {
            service.Send<object>(HttpMethod.Put, RemoteDataService.Route("put", name, null), null, out _);
        }

        public static void delete(RemoteDataService service, string name, string args)
        {
            service.Send<object>(HttpMethod.Delete, RemoteDataService.Route("delete", name, args), null, out _);
        }
    }

    /// <summary>
    /// GET {API_PREFIX}/get/{name}[/{args}] giving T, and PUT {API_PREFIX}/put/{route} with a T
    /// body.
    /// </summary>
    public static class RemoteDataServiceImp<T>
    {
        public static T get(RemoteDataService service, string name, string args = null)
        {
            return service.Send<T>(HttpMethod.Get, RemoteDataService.Route("get", name, args), null, out _);
        }

        public static void put(RemoteDataService service, string route, T body)
        {
            service.Send<object>(HttpMethod.Put, "put/" + route, RemoteDataService.Json(body), out _);
        }
    }

    /// <summary>
    /// PUT {API_PREFIX}/put/{route} with a TBody body, giving TResult.
    /// </summary>
    public static class RemoteDataServiceImp<TBody, TResult>
    {
        public static TResult put(RemoteDataService service, string route, TBody body)
        {
            return service.Send<TResult>(HttpMethod.Put, "put/" + route, RemoteDataService.Json(body), out _);
        }
    }
}
