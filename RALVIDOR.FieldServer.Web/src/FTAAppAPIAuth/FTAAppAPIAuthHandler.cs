/*
 * Authenticates API requests whose Authorization header is Basic with a base64 value of a user
 * name and a GUID token, checking the pair through the settings service for the FTA app type.
 * HandleAuthenticateAsync parses the header and returns either a ticket or a failure, and each
 * failure also sets a Basic realm WWW-Authenticate header. On a challenge, HandleChallengeAsync
 * reuses the authentication result already computed for the request and lets the Events object
 * handle or enrich it. If the event does not handle it, the handler writes 401 and appends a
 * header built from Options.Challenge and any error fields. Forbidden requests get 403 with a
 * short text body.
 */
using System;
using System.Security.Claims;
using System.Text;
using System.Text.Encodings.Web;
using System.Threading.Tasks;
using RALVIDOR.Common.Base.Authentication;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.FieldServer.Web.FTAAppAPIAuth.Events;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace RALVIDOR.FieldServer.Web.FTAAppAPIAuth
{
    public class FTAAppAPIAuthHandler : AuthenticationHandler<FTAAppAPIAuthOptions>
    {
        private ISettingsDataService authenticateService;
        private ILogger logger;

        public FTAAppAPIAuthHandler(
            ISettingsWithNotifyDataService authenticateServiceParam,
            IOptionsMonitor<FTAAppAPIAuthOptions> options,
            ILoggerFactory loggerParam,
            UrlEncoder encoder,
            ISystemClock clock) : base(options, loggerParam, encoder, clock)
        {
            this.authenticateService = authenticateServiceParam;
            // A logger for this class, kept apart from the base handler's Logger.
            this.logger = loggerParam.CreateLogger<FTAAppAPIAuthHandler>();
        }

        /// <summary>
        /// Hides the base Events with a typed view; the cast holds for the default from
        /// CreateEventsAsync and throws InvalidCastException if options supply events of another
        /// type.
        /// </summary>
        protected new FTAAppAPIAuthEvents Events
        {
            get { return (FTAAppAPIAuthEvents)base.Events; }
            set { base.Events = value; }
        }

        protected override Task<object> CreateEventsAsync()
        {
            return Task.FromResult<object>(new FTAAppAPIAuthEvents());
        }

        protected override async Task HandleChallengeAsync(AuthenticationProperties properties)
        {
            // Returns the result already computed for this request rather than parsing the header
            // again; its Failure carries the message given to AuthenticateResult.Fail.
            AuthenticateResult authResult = await HandleAuthenticateOnceSafeAsync();
            var eventContext = new FTAAppAPIAuthChallengeContext(Context, Scheme, Options, properties)
            {
                AuthenticateFailure = authResult?.Failure
            };

            // With the default events, a challenge that has no failure is marked handled, so the
            // method returns without setting a status or header.
            await Events.Challenge(eventContext);
            if (eventContext.Handled)
            {
                return;
            }

            Response.StatusCode = 401;

            // Only these three exception types map to fixed error codes; any other failure leaves
            // Error empty unless the event set it.
            if (eventContext.AuthenticateFailure != null)
            {
                if (eventContext.AuthenticateFailure is AuthenticationTokenInvalidException)
                {
                    eventContext.Error = "invalid_token";
                    eventContext.ErrorDescription = "The token is invalid";
                }
                else if (eventContext.AuthenticateFailure is AuthenticationTokenMissingException)
                {
                    eventContext.Error = "missing_token";
                    eventContext.ErrorDescription = "The token is missing";
                }
                else if (eventContext.AuthenticateFailure is AuthenticationTokenNotActiveException)
                {
                    eventContext.Error = "inactive_token";
                    eventContext.ErrorDescription = "The token is not active";
                }
            }

            // With no error fields, the header value is just Options.Challenge, which defaults to
            // FTAAppAuthToken.
            if (string.IsNullOrEmpty(eventContext.Error) &&
                string.IsNullOrEmpty(eventContext.ErrorDescription) &&
                string.IsNullOrEmpty(eventContext.ErrorUri))
            {
                Response.Headers.Append("WWW-Authenticate", Options.Challenge);
            }
            else
            {
                // Example with the default challenge and an invalid token: FTAAppAuthToken
                // error="invalid_token", error_description="The token is invalid".
                var builder = new StringBuilder(Options.Challenge);
                // A space after position zero means the challenge already holds parameters, so a
                // comma separates them from the ones added below.
                if (Options.Challenge.IndexOf(" ", StringComparison.Ordinal) > 0)
                {
                    builder.Append(',');
                }
                if (!string.IsNullOrEmpty(eventContext.Error))
                {
                    builder.Append(" error=\"");
                    builder.Append(eventContext.Error);
                    builder.Append("\"");
                }
                if (!string.IsNullOrEmpty(eventContext.ErrorDescription))
                {
                    if (!string.IsNullOrEmpty(eventContext.Error))
                    {
                        builder.Append(",");
                    }
                    builder.Append(" error_description=\"");
                    builder.Append(eventContext.ErrorDescription);
                    builder.Append('"');
                }
                if (!string.IsNullOrEmpty(eventContext.ErrorUri))
                {
                    // Each parameter after the first one written is preceded by a comma.
                    if (!string.IsNullOrEmpty(eventContext.Error) ||
                        !string.IsNullOrEmpty(eventContext.ErrorDescription))
                    {
                        builder.Append(",");
                    }
                    builder.Append(" error_uri=\"");
                    builder.Append(eventContext.ErrorUri);
                    builder.Append('"');
                }

                // Append keeps any header already set, such as the Basic realm header from
                // SELVIBEXApiError, so the response can carry two WWW-Authenticate values.
                Response.Headers.Append("WWW-Authenticate", builder.ToString());
            }
        }

        protected override Task HandleForbiddenAsync(AuthenticationProperties properties)
        {
            // Sets 403 with a plain text body; no challenge header is added.
            Response.StatusCode = 403;
            Response.WriteAsync("Not authorized");
            return Task.CompletedTask;
        }

        protected override async Task<AuthenticateResult> HandleAuthenticateAsync()
        {
            string[] authParts = null;
            string authMethod = null;
            string authToken = null;
            string userName = null;
            Guid token = Guid.Empty;
            string authHeader = null;

            // Expected form: Basic followed by base64 of user:token, where token is a GUID.
            authHeader = Request.Headers["Authorization"];
            if (string.IsNullOrEmpty(authHeader))
            {
                return SELVIBEXApiError("No Authorization Header");
            }

            authHeader = authHeader.Trim();
            try
            {
                // Splitting on single spaces means a header with no space throws at index 1 and is
                // rejected by the catch; parts after the second are ignored.
                authParts = authHeader.Split(' ');
                authMethod = authParts[0].Trim();
                authToken = authParts[1].Trim();
            }
            catch (Exception)
            {
                return SELVIBEXApiError("Unable To Determine Authorization Token");
            }

            // Ordinal, case-sensitive comparison, so basic or BASIC is rejected.
            if (authMethod != "Basic")
            {
                return SELVIBEXApiError("Unrecognized Authorization Method");
            }

            string decodedToken = "";
            ApiAuthorizationType authorization;
            try
            {
                // Invalid base64, a missing colon or a second part that is not a GUID each throw
                // and land in the catch; text after a second colon is ignored, so user:guid:x
                // still parses.
                byte[] tokenBytes = Convert.FromBase64String(authToken);
                decodedToken = Encoding.UTF8.GetString(tokenBytes, 0, tokenBytes.Length);
                string[] credentials = decodedToken.Split(':');
                userName = credentials[0].Trim();
                token = new Guid(credentials[1].Trim());
            }
            catch (Exception)
            {
                // If base64 decoding failed, decodedToken is still empty and the logged name is
                // empty.
                logger.LogInformation("Authorization Attempt Rejected For Username \"{0}\"", decodedToken.Split(':')[0]);
                return SELVIBEXApiError("Unable To Determine Authorization Token");
            }

            // Checked for AppTypes.FTA only; the returned value picks which branch below returns.
            authorization = authenticateService.AuthorizeApiRequest(userName, token, AppTypes.FTA);

            if (authorization == ApiAuthorizationType.UserFoundAndActive)
            {
                logger.LogInformation("Authorized Username \"{0}\" For Request \"{1}\"", userName, CurrentUri.ToString());
                // The identity has no claims, but its authentication type is the scheme name,
                // which makes IsAuthenticated true; the ticket carries no properties.
                var identity = new ClaimsIdentity(FTAAppAPIAuthDefaults.AuthenticationScheme);
                var ticket = new AuthenticationTicket(new ClaimsPrincipal(identity), null, FTAAppAPIAuthDefaults.AuthenticationScheme);
                return AuthenticateResult.Success(ticket);
            }
            // A wrong token returns the same message as an unknown user, while the log records the
            // real reason.
            if (authorization == ApiAuthorizationType.UserFoundWrongToken)
            {
                logger.LogInformation("Authorization Attempt Rejected For Username \"{0}\" (Wrong Token Supplied)", userName);
                return SELVIBEXApiError("User Not Found");
            }
            if (authorization == ApiAuthorizationType.UserFoundAccountDisabled)
            {
                logger.LogInformation("Authorization Attempt Rejected For Username \"{0}\" (Account Is Disabled)", userName);
                return SELVIBEXApiError("Account Disabled, Contact Support");
            }
            if (authorization == ApiAuthorizationType.UserFoundAccountSuspended)
            {
                logger.LogInformation("Authorization Attempt Rejected For Username \"{0}\" (Account Traffic Suspended)", userName);
                return SELVIBEXApiError("Account Suspended due to Traffic, Contact Support");
            }
            // Unknown users are rejected without a log entry.
            if (authorization == ApiAuthorizationType.UserNotFound)
            {
                return SELVIBEXApiError("User Not Found");
            }
            // Any other authorization value falls through to a generic failure.
            return SELVIBEXApiError("An Unknown Authorization Error Has Occured");
        }

        private AuthenticateResult SELVIBEXApiError(string msgParam)
        {
            // Assignment replaces any earlier WWW-Authenticate value; the message becomes the
            // failure exception's text that the challenge later receives.
            Response.Headers["WWW-Authenticate"] = "Basic realm=\"SELVIBEX RALVIDOR Field API\"";
            return AuthenticateResult.Fail(msgParam);
        }
    }
}
