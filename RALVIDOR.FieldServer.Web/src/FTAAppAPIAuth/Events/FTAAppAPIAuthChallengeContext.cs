/*
 * Carries the state of one challenge under this scheme: the failure from the cached authentication
 * result, plus error, description and URI values that the handler writes into the WWW-Authenticate
 * header. Calling HandleResponse sets Handled, and the handler then returns without writing a 401
 * status or any header.
 */
using System;
using System.Security.Claims;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Http;

namespace RALVIDOR.FieldServer.Web.FTAAppAPIAuth.Events
{
    public class FTAAppAPIAuthChallengeContext : PropertiesContext<FTAAppAPIAuthOptions>
    {
        public FTAAppAPIAuthChallengeContext(
            HttpContext context,
            AuthenticationScheme scheme,
            FTAAppAPIAuthOptions options,
            AuthenticationProperties properties)
            : base(context, scheme, options, properties)
        { }

        public Exception AuthenticateFailure { get; set; }
        public string Error { get; set; }

        public string ErrorDescription { get; set; }

        public string ErrorUri { get; set; }

        public bool Handled { get; private set; }

        public void HandleResponse()
        {
            Handled = true;
        }
    }
}
