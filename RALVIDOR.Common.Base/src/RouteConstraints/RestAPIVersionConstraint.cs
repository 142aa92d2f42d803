/*
 * Route constraint that matches only when the version route value lies within an inclusive range
 * given at construction.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using System;

namespace RALVIDOR.Common.Base.RouteConstraints
{
    public class RestAPIVersionConstraint : IRouteConstraint
    {
        public const string ROUTE_LABEL = "restAPIVersionRange";

        private Version versionFrom;
        private Version versionTo;

        /// <summary>
        /// Both bounds are parsed eagerly with new Version, so a malformed bound throws when the
        /// constraint is built.
        /// </summary>
        public RestAPIVersionConstraint(string versionFromParam, string versionToParam)
        {
            this.versionFrom = new Version(versionFromParam);
            this.versionTo = new Version(versionToParam);
        }

        public bool Match(HttpContext context, IRouter route, string parameterName, RouteValueDictionary values, RouteDirection routeDirection)
        {
            bool bValidRoute = false;

            object value;
            if(values.TryGetValue(parameterName, out value) && value != null)
            {
                String inputVersionString = value as string;
                Version inputVersion;
                // The value must be a string in major.minor form or longer; a single number such
                // as "2" fails TryParse and the route does not match. With bounds 1.0 and 2.0,
                // "1.5" matches, but "2.0.1" compares above 2.0 and is rejected.
                if(Version.TryParse(inputVersionString, out inputVersion))
                {
                    if( (inputVersion >= this.versionFrom) && (inputVersion <= this.versionTo) )
                    {
                        bValidRoute = true;
                    }
                }
            }

            return bValidRoute;
        }
    }
}
