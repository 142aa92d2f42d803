// Part of the stand-ins for the Syncfusion report viewers (WPF and web; this file is compiled into both): instead of
// the unserved report engine, a report definition (.rdlc/.rdl XML) is read as its title and its tables, each table
// as the data set it shows and its columns (header text and field), and filled from the named data sources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace Syncfusion.Reporting.StandIn
{
    internal class RdlTable
    {
        public string DataSetName;
        public List<string> Headers = new List<string>();
        public List<string> Fields = new List<string>();
    }

    internal class RdlReport
    {
        public string Title;
        public List<RdlTable> Tables = new List<RdlTable>();

        /// <summary>
        /// Reads the report's first text box as its title and every Tablix as a table: the first
        /// row gives the headers, the second row's =Fields!Name.Value expressions the fields.
        /// </summary>
        public static RdlReport Load(Stream definition)
        {
            XDocument doc = XDocument.Load(definition);
            var report = new RdlReport();
            XElement title = doc.Descendants().FirstOrDefault(e => e.Name.LocalName == "Textbox");
            report.Title = title == null ? string.Empty : string.Concat(title.Descendants().Where(e => e.Name.LocalName == "Value").Select(e => e.Value));

            foreach (XElement tablix in doc.Descendants().Where(e => e.Name.LocalName == "Tablix"))
            {
                var table = new RdlTable { DataSetName = (string)tablix.Elements().FirstOrDefault(e => e.Name.LocalName == "DataSetName") };
                List<XElement> rows = tablix.Descendants().Where(e => e.Name.LocalName == "TablixRow").ToList();
                if (rows.Count < 2) continue;
                table.Headers = CellValues(rows[0]);
                table.Fields = CellValues(rows[1]).Select(v => v.StartsWith("=Fields!") ? v.Substring(8).Replace(".Value", string.Empty) : null).ToList();
                report.Tables.Add(table);
            }
            return report;
        }

        private static List<string> CellValues(XElement row)
        {
            return row.Descendants().Where(e => e.Name.LocalName == "TablixCell")
                .Select(c => string.Concat(c.Descendants().Where(e => e.Name.LocalName == "Value").Select(e => e.Value))).ToList();
        }

        /// <summary>
        /// The rows of a data source: its value when it is a list, else the value itself.
        /// </summary>
        public static IEnumerable<object> Rows(object value)
        {
            if (value == null) return Enumerable.Empty<object>();
            if (value is IEnumerable list && !(value is string)) return list.Cast<object>();
            return new[] { value };
        }

        public static string FieldText(object row, string field)
        {
            object value = field == null || row == null ? null : row.GetType().GetProperty(field)?.GetValue(row);
            return value == null ? string.Empty : Convert.ToString(value);
        }

        /// <summary>
        /// The report as an HTML fragment: the title, then one table per data set.
        /// </summary>
        public string ToHtml(Func<string, object> dataSource)
        {
            var html = new StringBuilder();
            html.Append("<div class=\"report\"><h3>").Append(WebUtility.HtmlEncode(Title)).Append("</h3>");
            foreach (RdlTable table in Tables)
            {
                html.Append("<table class=\"table table-sm table-bordered\" data-dataset=\"").Append(WebUtility.HtmlEncode(table.DataSetName)).Append("\"><thead><tr>");
                foreach (string header in table.Headers) html.Append("<th>").Append(WebUtility.HtmlEncode(header)).Append("</th>");
                html.Append("</tr></thead><tbody>");
                foreach (object row in Rows(dataSource(table.DataSetName)))
                {
                    html.Append("<tr>");
                    foreach (string field in table.Fields) html.Append("<td>").Append(WebUtility.HtmlEncode(FieldText(row, field))).Append("</td>");
                    html.Append("</tr>");
                }
                html.Append("</tbody></table>");
            }
            return html.Append("</div>").ToString();
        }
    }
}
