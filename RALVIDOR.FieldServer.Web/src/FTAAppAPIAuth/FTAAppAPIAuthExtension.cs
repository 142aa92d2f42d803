/*
 * Registers the FTA app API scheme on an authentication builder, using the scheme name as both
 * name and display name, with FTAAppAPIAuthHandler and caller-configured options.
 */
using RALVIDOR.FieldServer.Web.FTAAppAPIAuth.Events;
using Microsoft.AspNetCore.Authentication;

namespace RALVIDOR.FieldServer.Web.FTAAppAPIAuth
{
    public static class FTAAppAPIAuthExtension
    {
        public static AuthenticationBuilder AddFTAAppAPIAuth(this AuthenticationBuilder builder, System.Action<FTAAppAPIAuthOptions> configureOptions)
        {

            return builder.AddScheme<FTAAppAPIAuthOptions, FTAAppAPIAuthHandler>(FTAAppAPIAuthDefaults.AuthenticationScheme, FTAAppAPIAuthDefaults.AuthenticationScheme, configureOptions);

        }
    }
}
