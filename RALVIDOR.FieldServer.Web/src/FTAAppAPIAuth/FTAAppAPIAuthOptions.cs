/*
 * Scheme options: SaveToken and IncludeErrorDetails default to true, Challenge defaults to the
 * scheme name and prefixes WWW-Authenticate, and Validate performs no checks.
 */
using Microsoft.AspNetCore.Authentication;

namespace RALVIDOR.FieldServer.Web.FTAAppAPIAuth
{
    public class FTAAppAPIAuthOptions : AuthenticationSchemeOptions
    {
        public bool SaveToken { get; set; } = true;
        public string Challenge { get; set; } = FTAAppAPIAuthDefaults.AuthenticationScheme;
        public bool IncludeErrorDetails { get; set; } = true;
        public override void Validate()
        {

        }
    }
}
