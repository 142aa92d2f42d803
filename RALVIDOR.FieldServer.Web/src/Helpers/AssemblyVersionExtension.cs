/*
 * Razor helper that returns the executing assembly's file version re-parsed through
 * System.Version, so "01.2" renders as "1.2"; a missing or non-numeric version throws.
 */
using System.Diagnostics;
using System.Reflection;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Html;

namespace RALVIDOR.FieldServer.Web.Helpers
{
    public static class AssemblyVersionExtension
    {
        public static HtmlString AssemblyVersion(this IHtmlHelper helper)
        {
            var assembly = Assembly.GetExecutingAssembly();
            var fileVersion = FileVersionInfo.GetVersionInfo(assembly.Location);
            var version = new System.Version(fileVersion.FileVersion);
            return new HtmlString(version.ToString());
        }
    }
}
