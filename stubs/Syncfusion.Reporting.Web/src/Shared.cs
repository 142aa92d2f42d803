// Stand-in for the shared part of Syncfusion's ASP.NET Core controls that Syncfusion.Reporting's tag helpers
// name: the Control base (container element and startup script), EssentialReportingControls (collects each
// control's startup script for the page and writes them out at sf-script-manager), MvcTemplate, Utils,
// PersistenceMode and IPropertiesBuilder.
// As the client-side Syncfusion scripts are not served, the script manager also writes a small ejReportViewer
// jQuery plugin that posts to the report service (reportServiceUrl + "/PostReportAction", with the CustomData an
// ajaxBeforeLoad handler sets as args.data) and shows the HTML the service answers with.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Http;

namespace Syncfusion.Reporting
{
    public enum PersistenceMode
    {
        InnerProperty
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class PersistenceModeAttribute : Attribute
    {
        public PersistenceModeAttribute(PersistenceMode mode)
        {
            Mode = mode;
        }

        public PersistenceMode Mode { get; }
    }

    public interface IPropertiesBuilder
    {
    }

    public static class Utils
    {
        public static TypeInfo GetTypeInfo(Type type)
        {
            return type.GetTypeInfo();
        }

        /// <summary>
        /// True when a public property of the two objects differs.
        /// </summary>
        public static bool PropertyCompare(object value, object defaultValue)
        {
            return value.GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && p.DeclaringType == value.GetType())
                .Any(p => !Equals(p.GetValue(value), p.GetValue(defaultValue)));
        }
    }

    /// <summary>
    /// A client-side control: the element it is shown in and the script that starts it.
    /// </summary>
    [Serializable]
    public abstract class Control
    {
        public string ID { get; set; }

        public TextWriter Output { get; set; } = TextWriter.Null;

        public abstract string TagName { get; }

        public abstract string PluginName { get; }

        protected abstract object Model { get; }

        protected virtual List<string> GetDependentControl()
        {
            return new List<string>();
        }

        public virtual HtmlString CreateContainer(string controlId)
        {
            return new HtmlString("<" + TagName + " id=\"" + controlId + "\"></" + TagName + ">");
        }

        protected virtual string BuildScriptContent(string jsonContent)
        {
            return "$(\"#" + ID + "\")." + PluginName + "(" + jsonContent + ");";
        }

        public virtual void RenderControl(string controlId)
        {
            Output.Write(CreateContainer(controlId).Value);
        }

        public string ToHtmlString()
        {
            return CreateContainer(ID).Value;
        }

        public void Render()
        {
            RenderControl(ID);
        }
    }

    public class EssentialReportingControls
    {
        private const string ScriptsKey = "Syncfusion.Reporting.Scripts";
        private readonly HttpContext context;

        public EssentialReportingControls(TextWriter writer, HttpContext context)
        {
            this.context = context;
        }

        /// <summary>
        /// The startup scripts of this request's controls, by tag name and control id.
        /// </summary>
        public Dictionary<string, string> GetJsonPair()
        {
            if (!(context.Items[ScriptsKey] is Dictionary<string, string> scripts))
            {
                scripts = new Dictionary<string, string>();
                context.Items[ScriptsKey] = scripts;
            }
            return scripts;
        }

        public string ScriptManager()
        {
            var script = new StringBuilder("<script type=\"text/javascript\">\n");
            script.Append(ViewerPlugin);
            script.Append("jQuery(function () {\n");
            foreach (string control in GetJsonPair().Values)
            {
                script.Append(control).Append('\n');
            }
            return script.Append("});\n</script>").ToString();
        }

        private const string ViewerPlugin = @"(function ($) {
    if ($.fn.ejReportViewer) return;
    $.fn.ejReportViewer = function (options) {
        var element = this, args = { data: null };
        var handler = typeof options.ajaxBeforeLoad === 'string' ? window[options.ajaxBeforeLoad] : options.ajaxBeforeLoad;
        if (handler) handler(args);
        $.ajax({
            type: 'POST', url: options.reportServiceUrl + '/PostReportAction', contentType: 'application/json',
            data: JSON.stringify({ reportAction: 'ReportLoad', reportPath: options.reportPath, CustomData: args.data }),
            success: function (html) { element.html(html); },
            error: function (xhr) { element.text('The report could not be loaded (' + xhr.status + ').'); }
        });
        return this;
    };
})(jQuery);
";
    }
}

namespace Syncfusion.Reporting.Shared
{
    public class MvcTemplate<T>
    {
        public string TagHelperTemplate { get; set; }
    }
}
