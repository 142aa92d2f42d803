/*
 * MVC convention that tags each controller with a "feature" property, taken from the namespace
 * segment that comes straight after "Features" in its full type name.
 */
using Microsoft.AspNetCore.Mvc.ApplicationModels;
using System;
using System.Linq;

namespace RALVIDOR.Base.WebResources.FeatureFolders
{
    public class FeatureConvention : IControllerModelConvention
    {
        public void Apply(ControllerModel controller)
        {
            var controllerFeature = GetFeatureName(controller.ControllerType);
            controller.Properties.Add("feature", controllerFeature);
        }
        private string GetFeatureName(System.Reflection.TypeInfo controllerType)
        {
            // For example, "App.Features.Teams.TeamsController" splits into tokens that yield
            // "Teams".
            var tokens = controllerType.FullName.Split('.');
            // This check is case-sensitive while the search below ignores case, so a namespace
            // containing only "features" in lowercase gets "" here.
            if (!tokens.Any(t => t == "Features"))
                return "";
            else
            {
                var result = tokens.SkipWhile(t => !t.Equals("features", StringComparison.CurrentCultureIgnoreCase)).Skip(1).Take(1).FirstOrDefault();
                return result;
            }
        }
    }
}
