/*
 * Registers Web API settings on the given configuration: a BSON formatter added after the existing
 * formatters, a named inline route constraint, and attribute routing through a provider that also
 * reads route attributes inherited from base controller actions.
 */
using System.Net.Http.Formatting;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Routing;
using RALVIDOR.Common.Base.RouteConstraints;

namespace RALVIDOR.FieldServer.Web.App_Start
{
    public class CustomDirectRouteProvider : DefaultDirectRouteProvider
    {
        protected override System.Collections.Generic.IReadOnlyList<IDirectRouteFactory> GetActionRouteFactories(HttpActionDescriptor actionDescriptor)
        {
            // inherit route attributes decorated on base class controller's actions
            return actionDescriptor.GetCustomAttributes<IDirectRouteFactory>(inherit: true);
        }
    }

    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            config.Formatters.Add(new BsonMediaTypeFormatter());

            // Configure Constraint Resolver Map
            DefaultInlineConstraintResolver constraintResolver = new DefaultInlineConstraintResolver();
            // Route templates can use restApiVersionRange as an inline constraint, which the
            // resolver turns into a RestAPIVersionConstraint, so this same resolver must be passed
            // to MapHttpAttributeRoutes.
            constraintResolver.ConstraintMap.Add("restApiVersionRange", typeof(RestAPIVersionConstraint));

            // Activate Web API attribute routing
            config.MapHttpAttributeRoutes(constraintResolver, new CustomDirectRouteProvider());

            var jsonFormatter = GlobalConfiguration.Configuration.Formatters.JsonFormatter;
        }
    }
}
