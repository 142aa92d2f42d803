/*
 * MVC convention that tags each controller, under the property key "feature", with the namespace
 * segment that follows "Features". For App.Features.Teams.TeamsController that is "Teams", and a
 * controller with no "Features" segment gets an empty string.
 */
using System;
using System.Linq;

namespace RALVIDOR.Common.Base.WebResources.FeatureFolders
{
    /// <summary>
    /// MVC Scaffolding Views to use alternate ROOT for Pages/Partials
    /// </summary>
    public class FeatureConvention : Microsoft.AspNetCore.Mvc.ApplicationModels.IControllerModelConvention
    {
        public void Apply(Microsoft.AspNetCore.Mvc.ApplicationModels.ControllerModel controller)
        {
            var name = GetFeatureName(controller.ControllerType);
            controller.Properties.Add("feature", name);
        }

        private string GetFeatureName(System.Reflection.TypeInfo controllerType)
        {
            string[] tokens = controllerType.FullName.Split('.');
            if(tokens.All(t => t!= "Features")) return "";
            var feature = tokens.SkipWhile(t => !t.Equals("features", StringComparison.CurrentCultureIgnoreCase)).Skip(1).Take(1).FirstOrDefault();

            return feature;
        }
    }
}
