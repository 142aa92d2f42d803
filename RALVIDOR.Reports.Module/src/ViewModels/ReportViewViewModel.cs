/*
 * Holds what a report view binds to: its data sources, the name of the embedded report resource
 * and a display name. It implements the standard dispose pattern with a finalizer.
 */
using Prism.Mvvm;
using Prism.Regions;
using Syncfusion.Windows.Reports;
using System;
using System.Collections.Generic;

namespace RALVIDOR.Reports.Module.ViewModels
{
    public class ReportViewViewModel : BindableBase, IDisposable
    {
        public List<ReportDataSource> DataSources { get; set; }
        public string ReportEmbeddedResource { get; set; }
        public string DisplayName { get; set; }



        public void Dispose ()
        {
            Dispose (true);
            // Stops the finalizer from calling Dispose(false) after an explicit Dispose.
            GC.SuppressFinalize (this);
        }

        ~ReportViewViewModel ()
        {
            Dispose (false);
        }

        protected virtual void Dispose (bool disposing)
        {
            if (disposing)
            {
            }
        }

    }
}
