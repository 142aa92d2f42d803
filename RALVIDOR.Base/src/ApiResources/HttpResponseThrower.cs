/*
 * Turns a ResponseCodes value into a thrown Web API error response. httpResponse runs the code
 * through two separate switches, getResponseTitle for the reason phrase and getResponseStatusCode
 * for the status, puts details in the body and throws the result as HttpResponseException, so no
 * code after a call runs. Both lookups are pure, and any code they do not list falls to their
 * defaults.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace RALVIDOR.Base.ApiResources
{
    /// <summary>
    /// Several values share one status: ParameterMissing, BadParameterFormat, BadSeason,
    /// BadApiVersion, SerializationError and ExpiredRequest all become 400. A new value needs a
    /// case in both switches below, or it gets "Unknown Error" with 503.
    /// </summary>
    public enum ResponseCodes
    {
        ParameterMissing,
        BadParameterFormat,
        BadSeason,
        BadEvent,
        BadMatch,
        BadApiVersion,
        NoUpdate,
        NotAuthorized,
        SerializationError,
        ExpiredRequest,
        UnknownRequest,
        NoResponseContent,
        
        //anything unexpected
        OtherError
        
    }
    public class HttpResponseThrower
    {
        /// <summary>
        /// Always throws. Details become the plain-text body, and the reason phrase comes from the
        /// code. With authFailure set, a Basic challenge header naming apiRealm is added, so a
        /// realm of "ralvidor" gives Basic realm="ralvidor".
        /// </summary>
        public static void httpResponse(ResponseCodes responseCode,
            string details = "",
            bool authFailure=false,
            string apiRealm="")
        {
            string title = getResponseTitle(responseCode);
            var content = new StringContent(details);
            // Status and reason phrase come from separate switches, so either can change alone;
            // NotAuthorized, for example, yields 401 with reason "Unauthorized", and an empty
            // details string gives an empty body.
            var response = new HttpResponseMessage(getResponseStatusCode(responseCode))
            {
                Content = content, ReasonPhrase = title
            };

            if (authFailure)
            {
                response.Headers.Add("WWW-Authenticate", string.Format("Basic realm=\"{0}\"", apiRealm));
            }

            // Web API sends the response carried by HttpResponseException as the reply, instead of
            // treating the throw as an unhandled 500 error.
            throw new HttpResponseException(response);
        }

        private static string getResponseTitle (ResponseCodes code)
        {
            // OtherError has no case, so it reads "Unknown Error", as any other unlisted value
            // does.
            switch (code)
            {
                case ResponseCodes.ParameterMissing:
                    return "Missing Parameter In Request";
                case ResponseCodes.BadParameterFormat:
                    return "Malformed Parameter Format In Request";
                case ResponseCodes.BadSeason:
                    return "Invalid Season Requested";
                case ResponseCodes.BadEvent:
                    return "Invalid Event Requested";
                case ResponseCodes.BadMatch:
                    return "Invalid Match Requested";
                case ResponseCodes.BadApiVersion:
                    return "Invalid API Version Requested";
                case ResponseCodes.NoUpdate:
                    return "Not Modified";
                case ResponseCodes.NotAuthorized:
                    return "Unauthorized";
                case ResponseCodes.SerializationError:
                    return "HTTP Body Serialization Error";
                case ResponseCodes.ExpiredRequest:
                    return "Request Data Expired";
                case ResponseCodes.NoResponseContent:
                    return "No Content";
                case ResponseCodes.UnknownRequest:
                    return "Request Did Not Match Any Current API Pattern";
                default:
                    return "Unknown Error";
            }
        }

        private static HttpStatusCode getResponseStatusCode(ResponseCodes code)
        {
            // BadEvent and BadMatch give 404 while BadSeason gives 400. UnknownRequest gives 501,
            // and OtherError or any unlisted value gives 503.
            switch (code)
            {
                case ResponseCodes.ParameterMissing:
                case ResponseCodes.BadParameterFormat:
                case ResponseCodes.BadSeason:
                case ResponseCodes.BadApiVersion:
                case ResponseCodes.SerializationError:
                case ResponseCodes.ExpiredRequest:
                    return HttpStatusCode.BadRequest;
                case ResponseCodes.BadEvent:
                case ResponseCodes.BadMatch:
                    return HttpStatusCode.NotFound;
                case ResponseCodes.NoUpdate:
                    return HttpStatusCode.NotModified;
                case ResponseCodes.NotAuthorized:
                    return HttpStatusCode.Unauthorized;
                case ResponseCodes.NoResponseContent:
                    return HttpStatusCode.NoContent;
                case ResponseCodes.UnknownRequest:
                    return HttpStatusCode.NotImplemented;
                default:
                    return HttpStatusCode.ServiceUnavailable;
            }
        }
    }
}
