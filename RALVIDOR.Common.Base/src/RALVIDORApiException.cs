/*
 * API exception built from a response code, which sets both a readable title placed before the
 * message and the HTTP status code the exception carries.
 */
using RALVIDOR.Common.Base.Enums;
using System;

namespace RALVIDOR.Common.Base
{
    public class RALVIDORApiException : Exception
    {
        public ResponseCodesType ResponseCode { get; private set; }
        public int StatusCode { get; private set; }

        public bool AuthFailure { get; private set; }

        public string ApiRealm { get; private set; }

        /// <summary>
        /// Chains to the constructor below, which sets ResponseCode and StatusCode first; this body
        /// then adds AuthFailure and ApiRealm, which default to false and null.
        /// </summary>
        public RALVIDORApiException(ResponseCodesType responseCodeParam, string messageParam = "", bool authFailure = false, string apiRealm = null) : this(responseCodeParam, messageParam, (Exception)null)
        {
            AuthFailure = authFailure;
            ApiRealm = apiRealm;
        }

        /// <summary>
        /// For example, BadEvent with message "X" gives Message "Invalid Event Requested : X" and
        /// StatusCode 404; this path leaves AuthFailure false and ApiRealm null.
        /// </summary>
        public RALVIDORApiException(ResponseCodesType responseCodeParam, string messageParam, Exception innerParam) : base($"{getResponseTitle(responseCodeParam)} : {messageParam}", innerParam)
        {
            ResponseCode = responseCodeParam;
            StatusCode = getStatusCode(ResponseCode);
        }

        /// <summary>
        /// Static because it is called in the base constructor argument list, before any instance
        /// exists; a code with no case here, such as OtherError, gets "Unknown Error".
        /// </summary>
        private static string getResponseTitle(ResponseCodesType code)
        {
            switch(code)
            {
                case ResponseCodesType.ParameterMissing:
                    return "Missing Parameter In Request";
                case ResponseCodesType.BadParameterFormat:
                    return "Malformed Parameter Format In Request";
                case ResponseCodesType.BadSeason:
                    return "Invalid Season Requested";
                case ResponseCodesType.BadEvent:
                    return "Invalid Event Requested";
                case ResponseCodesType.BadMatch:
                    return "Invalid Match Requested";
                case ResponseCodesType.BadApiVersion:
                    return "Invalid API Version Requested";
                case ResponseCodesType.NoUpdate:
                    return "Not Modified";
                case ResponseCodesType.NotAuthorized:
                    return "Unauthorized";
                case ResponseCodesType.SerializationError:
                    return "HTTP Body Serialization Error";
                case ResponseCodesType.ExpiredRequest:
                    return "Request Data Expired";
                case ResponseCodesType.NoResponseContent:
                    return "No Content";
                case ResponseCodesType.UnknownRequest:
                    return "Request Did Not Match Any Current API Pattern";
                default:
                    return "Unknown Error";
            }
        }

        /// <summary>
        /// Maps several codes onto one status: the parameter, season, version, serialization and
        /// expiry codes all give 400, while the event and match codes give 404.
        /// </summary>
        private static int getStatusCode(ResponseCodesType code)
        {
            switch(code)
            {
                case ResponseCodesType.ParameterMissing:
                case ResponseCodesType.BadParameterFormat:
                case ResponseCodesType.BadSeason:
                case ResponseCodesType.BadApiVersion:
                case ResponseCodesType.SerializationError:
                case ResponseCodesType.ExpiredRequest:
                    return 400;
                case ResponseCodesType.BadEvent:
                case ResponseCodesType.BadMatch:
                    return 404;
                // Not every code maps to an error status: NoUpdate gives 304 and NoResponseContent
                // gives 204.
                case ResponseCodesType.NoUpdate:
                    return 304;
                case ResponseCodesType.NotAuthorized:
                    return 401;
                case ResponseCodesType.NoResponseContent:
                    return 204;
                case ResponseCodesType.UnknownRequest:
                    return 501;
                // OtherError and any code not listed above give 503.
                case ResponseCodesType.OtherError:
                default:
                    return 503;
            }
        }
    }
}
