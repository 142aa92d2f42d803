/*
 * Event context for a failed authentication under this scheme's options; it adds only a settable
 * Exception to the framework's result context.
 */
using System;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Http;

namespace RALVIDOR.FieldServer.Web.FTAAppAPIAuth.Events
{
    public class AuthenticationFailedContext : ResultContext<FTAAppAPIAuthOptions>
    {
        public AuthenticationFailedContext(HttpContext context, AuthenticationScheme scheme, FTAAppAPIAuthOptions options)
            : base(context, scheme, options) { }

        public Exception Exception { get; set; }
    }
}
