// Stand-in for the Syncfusion WPF report viewer (Syncfusion.Windows.Reports and Syncfusion.Windows.Reports.Viewer):
// LoadReport reads a report definition, DataSources supply its data sets, RefreshReport shows each of its tables
// as a DataGrid. The template holds the page box PART_textBoxCurrentPage, an Export button (HTML file) and the pages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Syncfusion.Reporting.StandIn;

namespace Syncfusion.Windows.Reports
{
    public class ReportDataSource
    {
        public ReportDataSource(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }

        public object Value { get; set; }
    }

    public class ReportErrorEventArgs : EventArgs
    {
        public ReportErrorEventArgs(Exception error)
        {
            Error = error;
        }

        public Exception Error { get; }
    }

    public class ReportExportEventArgs : EventArgs
    {
        public string FileName { get; set; }
    }
}

namespace Syncfusion.Windows.Reports.Viewer
{
    public enum ProcessingMode
    {
        Local,
        Remote
    }

    public class ReportViewer : Control
    {
        private RdlReport report;
        private ContentControl pages;

        public ReportViewer()
        {
            Template = BuildTemplate();
        }

        public event EventHandler<ReportErrorEventArgs> ReportError;

        public event EventHandler<ReportExportEventArgs> ReportExport;

        public ProcessingMode ProcessingMode { get; set; }

        public List<ReportDataSource> DataSources { get; } = new List<ReportDataSource>();

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            pages = (ContentControl)GetTemplateChild("PART_pages");
            ((Button)GetTemplateChild("PART_export")).Click += (s, e) => Export();
        }

        public void Reset()
        {
            report = null;
            DataSources.Clear();
            if (pages != null) pages.Content = null;
        }

        public void LoadReport(Stream definition)
        {
            try
            {
                report = RdlReport.Load(definition);
            }
            catch (Exception ex)
            {
                ReportError?.Invoke(this, new ReportErrorEventArgs(ex));
            }
        }

        /// <summary>
        /// Shows the title and one grid per table, each filled from the data source of its data set.
        /// </summary>
        public void RefreshReport()
        {
            ApplyTemplate();
            if (report == null || pages == null) return;

            var panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(new TextBlock { Text = report.Title, FontSize = 18, Margin = new Thickness(0, 0, 0, 10) });
            foreach (RdlTable table in report.Tables)
            {
                var grid = new DataGrid { AutoGenerateColumns = false, IsReadOnly = true, Margin = new Thickness(0, 0, 0, 10), HeadersVisibility = DataGridHeadersVisibility.Column };
                for (int i = 0; i < table.Fields.Count; i++)
                {
                    grid.Columns.Add(new DataGridTextColumn { Header = table.Headers[i], Binding = new Binding(table.Fields[i] ?? ".") });
                }
                grid.ItemsSource = RdlReport.Rows(DataSources.FirstOrDefault(d => d.Name == table.DataSetName)?.Value).ToList();
                panel.Children.Add(grid);
            }
            pages.Content = panel;
        }

        /// <summary>
        /// Saves the report as an HTML file under the name the ReportExport handlers give it.
        /// </summary>
        private void Export()
        {
            if (report == null) return;
            var args = new ReportExportEventArgs { FileName = report.Title };
            ReportExport?.Invoke(this, args);
            var dialog = new Microsoft.Win32.SaveFileDialog { FileName = args.FileName + ".html", Filter = "HTML files (*.html)|*.html" };
            if (dialog.ShowDialog() == true)
            {
                File.WriteAllText(dialog.FileName, report.ToHtml(name => DataSources.FirstOrDefault(d => d.Name == name)?.Value));
            }
        }

        private static ControlTemplate BuildTemplate()
        {
            var root = new FrameworkElementFactory(typeof(DockPanel));
            var bar = new FrameworkElementFactory(typeof(StackPanel));
            bar.SetValue(DockPanel.DockProperty, Dock.Top);
            bar.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            var page = new FrameworkElementFactory(typeof(TextBox), "PART_textBoxCurrentPage");
            page.SetValue(TextBox.TextProperty, "1");
            page.SetValue(TextBox.IsReadOnlyProperty, true);
            page.SetValue(FrameworkElement.WidthProperty, 40d);
            bar.AppendChild(page);
            var export = new FrameworkElementFactory(typeof(Button), "PART_export");
            export.SetValue(ContentControl.ContentProperty, "Export");
            export.SetValue(FrameworkElement.MarginProperty, new Thickness(5, 0, 0, 0));
            bar.AppendChild(export);
            root.AppendChild(bar);
            var scroll = new FrameworkElementFactory(typeof(ScrollViewer));
            scroll.SetValue(ScrollViewer.HorizontalScrollBarVisibilityProperty, ScrollBarVisibility.Auto);
            scroll.AppendChild(new FrameworkElementFactory(typeof(ContentControl), "PART_pages"));
            root.AppendChild(scroll);
            return new ControlTemplate(typeof(ReportViewer)) { VisualTree = root };
        }
    }
}
