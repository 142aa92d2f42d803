/*
 * Route constraint that accepts a route value only when it parses as a System.Version lying within
 * a fixed inclusive range, with both ends set once at construction.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using System;

namespace RALVIDOR.Base.RouteConstraints
{
    public class RestAPIVersionConstraint: IRouteConstraint, IParameterPolicy
    {
        Version versionFrom;
        Version versionTo;
        /// <summary>
        /// Each bound must have at least major.minor, so "2" throws here, while "2.0" is accepted.
        /// </summary>
        public RestAPIVersionConstraint(string versionFromParam, string versionToParam)
        {
            versionFrom = new Version(versionFromParam);
            versionTo = new Version(versionToParam);
        }
        public const string ROUTE_LABEL = "restAPIVersionRange";

        public bool Match(HttpContext context, IRouter route, string parameterName, RouteValueDictionary values, RouteDirection routeDirection)
        {
            bool result = false;

            if (values.TryGetValue(parameterName, out object value) && value != null) // passes basic route parameter check
            {
                // A route value that is not a string becomes null here, TryParse then fails, and
                // the route does not match.
                var valueAsString = value as string;
                if(Version.TryParse(valueAsString, out Version valueVersion)) // right format
                {
                    // Comparison uses Version ordering, so with the range "2.0" to "3.0", "3.0"
                    // matches but "3.0.1" and even "3.0.0" rank above "3.0" and fail.
                    if(valueVersion >= versionFrom && valueVersion <= versionTo) // in defined range (inclusive)
                        result = true;
                }
            }

            return result;
        }
    }
}
