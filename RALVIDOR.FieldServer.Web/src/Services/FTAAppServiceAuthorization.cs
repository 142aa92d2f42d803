/*
 * Enforces HTTP Basic authentication on Web API requests as an Autofac authorization filter. It
 * reads the first Authorization header and requires the scheme Basic. It then Base64-decodes the
 * credential as UTF-8 into a username and a GUID token split at a colon, and asks the injected
 * settings service to authorize that pair for the FIELD app type. Each failed step and each denial
 * is answered through HttpResponseThrower with the not-authorized code, a step-specific message
 * and the fixed realm, and successes and most denials are logged.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http.Controllers;

using Autofac.Extras.NLog;
using Autofac.Integration.WebApi;

using RALVIDOR.Base.ApiResources;
using RALVIDOR.Base.Enums;
using RALVIDOR.Base.RouteConstraints;
using RALVIDOR.Contract.Interfaces;

namespace RALVIDOR.FieldServer.Web.Services
{
    /// <summary>
    /// Filter class that validates Basic Authorization
    /// </summary>
    public class FTAAppServiceAuthorization : IAutofacAuthorizationFilter
    {
        /// <summary>
        /// Both constants are passed unchanged with every rejection below, so all failures share
        /// one realm and one response code.
        /// </summary>
        private const string realmName = "SELVIBEX RALVIDOR Field API";
        private const ResponseCodes notAuthorizedCode = ResponseCodes.NotAuthorized;
        private readonly ILogger logger;
        private readonly ISettingsDataService settingsDataService;

        /// <summary>
        /// Filter Constructor
        /// </summary>
        /// <param name="settingsDataServiceParam"></param>
        /// <param name="loggerParam"></param>
        public FTAAppServiceAuthorization(ISettingsDataService settingsDataServiceParam, ILogger loggerParam)
        {
            logger = loggerParam;
            settingsDataService = settingsDataServiceParam;
        }

        /// <summary>
        /// Called by Autofac when Authorization should be validated
        /// </summary>
        /// <param name="actionContext"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public Task OnAuthorizationAsync(HttpActionContext actionContext, CancellationToken cancellationToken)
        {
            // The checks run synchronously and an already completed task is returned; the
            // cancellation token is not consulted.
            OnAuthorization(actionContext);
            return Task.FromResult<object>(null);
        }

        /// <summary>
        /// Actual validation logic over Authorization header
        /// </summary>
        /// <param name="actionContextParam"></param>
        private void OnAuthorization(HttpActionContext actionContextParam)
        {
            // Only the first Authorization value is used when several are sent; a missing header
            // makes GetValues throw, which the catch turns into the missing-token rejection.
            string authHeader = null;
            string authType = null;
            string authToken = null;
            string authUsername = null;
            Guid authGuid = new Guid();

            // Locate the authorization header
            try { authHeader = actionContextParam.Request.Headers.GetValues("Authorization").First(); }
            catch (Exception) { HttpResponseThrower.httpResponse(notAuthorizedCode, "Authorization Token Missing", true, realmName); }

            // Determine the authorization type
            try
            {
                // The header splits on single spaces: "Basic abc" gives scheme "Basic" and token
                // "abc", while a value with no space has no second element and falls into the
                // catch.
                string[] splitValue = authHeader.Split(' ');
                authType = splitValue[0].Trim();
                authToken = splitValue[1].Trim();
            }
            catch (Exception) { HttpResponseThrower.httpResponse(notAuthorizedCode, "Unable To Determine Authorization Token", true, realmName); }
            // The scheme comparison is exact and case-sensitive, so "basic" or "Bearer" is
            // rejected.
            if (authType != "Basic") { HttpResponseThrower.httpResponse(notAuthorizedCode, "Unrecognized Authorization Method", true, realmName); }

            // Extract the username and token from the BASE-64 token
            string decodedAuthToken = "";
            try
            {
                // Invalid Base64 throws FormatException here, before decodedAuthToken is set, so
                // the rejection log then shows an empty username.
                byte[] authBytes = Convert.FromBase64String(authToken);
                decodedAuthToken = Encoding.UTF8.GetString(authBytes, 0, authBytes.Length);
                // The decoded text splits at every colon and only the first two pieces are used:
                // "user1:<guid>:x" keeps "user1" and the GUID and drops "x", while a missing colon
                // or an unparsable GUID throws into the catch.
                string[] splitValue = decodedAuthToken.Split(':');
                authUsername = splitValue[0].Trim();
                authGuid = new Guid(splitValue[1].Trim());
            }
            catch (Exception)
            {
                logger.Info("Authorization Attempt Rejected For Username \"{0}\"", decodedAuthToken.Split(':')[0]);
                HttpResponseThrower.httpResponse(notAuthorizedCode, "Unable To Determine Authorization Token", true, realmName);
            }

            // Authorize the request
            ApiAuthorizationType authorizeRequest = settingsDataService.AuthorizeApiRequest(authUsername, authGuid, AppTypes.FIELD);

            // Only Authorized leaves the request untouched after logging; every other result,
            // including any value not listed through default, gets its own rejection message.
            switch (authorizeRequest)
            {
                case ApiAuthorizationType.Authorized:
                    // The full request URI, query string included, is logged with the username.
                    logger.Info("Authorized Username \"{0}\" For Request \"{1}\"", authUsername, actionContextParam.Request.RequestUri.ToString());
                    break;
                case ApiAuthorizationType.DeniedInvalidToken:
                    logger.Info("Authorization Attempt Rejected For Username \"{0}\" (Wrong Token Supplied)", authUsername);
                    HttpResponseThrower.httpResponse(notAuthorizedCode, "Incorrect Token", true, realmName);
                    break;
                case ApiAuthorizationType.DeniedDisabled:
                    logger.Info("Authorization Attempt Rejected For Username \"{0}\" (Account Is Disabled)", authUsername);
                    HttpResponseThrower.httpResponse(notAuthorizedCode, "Account Disabled, Contact Support", true, realmName);
                    break;
                case ApiAuthorizationType.DeniedTrafficSuspended:
                    logger.Info("Authorization Attempt Rejected For Username \"{0}\" (Account Traffic Suspended)", authUsername);
                    HttpResponseThrower.httpResponse(notAuthorizedCode, "Account Suspended due to Traffic, Contact Support", true, realmName);
                    break;
                case ApiAuthorizationType.DeniedEndpointRestriction:
                    logger.Info("Authorization Attempt Rejected For Username \"{0}\" (Restricted Endpoint)", authUsername);
                    HttpResponseThrower.httpResponse(notAuthorizedCode, "Username Not Authorized on this Endpoint", true, realmName);
                    break;
                // Unknown usernames are rejected without a log entry, unlike the other denials.
                case ApiAuthorizationType.DeniedUsernameUnknown:
                    HttpResponseThrower.httpResponse(notAuthorizedCode, "Username Not Found", true, realmName);
                    break;
                default:
                    HttpResponseThrower.httpResponse(notAuthorizedCode, "An Unknown Authorization Error Has Occured", true, realmName);
                    break;
            }
        }
    }
}
