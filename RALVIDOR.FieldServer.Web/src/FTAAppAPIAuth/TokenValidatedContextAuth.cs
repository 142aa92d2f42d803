/*
 * Defines the context type for OnTokenValidated, which carries the token as a string, and the
 * scheme name constant FTAAppAuthToken used for registration, tickets and the default challenge.
 */
using System.Security.Claims;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Http;

namespace RALVIDOR.FieldServer.Web.FTAAppAPIAuth
{
    public class TokenValidatedContext : ResultContext<FTAAppAPIAuthOptions>
    {
        public TokenValidatedContext(HttpContext context, AuthenticationScheme scheme, FTAAppAPIAuthOptions options)
            : base(context, scheme, options)
        {
        }

        public string SecurityToken { get; set; }

    }

    public class FTAAppAPIAuthDefaults
    {
        public const string AuthenticationScheme = "FTAAppAuthToken";
    }
}
