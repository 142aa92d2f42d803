using Microsoft.AspNetCore.Mvc.Razor;
using System.Collections.Generic;
using System.Linq;

namespace RALVIDOR.Common.Base.WebResources.FeatureFolders
{
    /// <summary>
    /// Views of controllers in a Features.{name} namespace are looked up in /Features/{name}/ and
    /// /Features/Shared/ first, then in the standard /Views/ folders.
    /// </summary>
    public static class FeatureFolderExtensions
    {
        public static RazorViewEngineOptions ConfigureFeatureFoldersSideBySideWithStandardViews(this RazorViewEngineOptions options)
        {
            options.ViewLocationExpanders.Add(new FeatureViewLocationExpander());
            return options;
        }
    }

    /// <summary>
    /// Reads the "feature" property FeatureConvention stores on the controller.
    /// </summary>
    public class FeatureViewLocationExpander : IViewLocationExpander
    {
        public void PopulateValues(ViewLocationExpanderContext context)
        {
            context.ActionContext.ActionDescriptor.Properties.TryGetValue("feature", out object feature);
            context.Values["feature"] = feature as string ?? "";
        }

        public IEnumerable<string> ExpandViewLocations(ViewLocationExpanderContext context, IEnumerable<string> viewLocations)
        {
            string feature = context.Values["feature"];
            if (string.IsNullOrEmpty(feature))
            {
                return viewLocations;
            }
            return new[] { "/Features/" + feature + "/{0}.cshtml", "/Features/Shared/{0}.cshtml" }.Concat(viewLocations);
        }
    }
}
