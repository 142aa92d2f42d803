namespace Syncfusion.Reporting
{
    using System.Collections.Generic;
    using Syncfusion.Reporting.Models.ReportViewer;

    /// <summary>
    /// Represents a ReportDataSourceBuilder API used to configure the properties.
    /// </summary>
    public class ReportDataSourceBuilder
    {
        #region Properties

        private Syncfusion.Reporting.Models.ReportViewerProperties m_model;
        /// <summary>
        /// Null when built with the one-argument constructor, so Add would throw.
        /// </summary>
        private List<ReportDataSource> DataSources;
        private Syncfusion.Reporting.Models.ReportViewer.ReportDataSource m_dataSource = new Syncfusion.Reporting.Models.ReportViewer.ReportDataSource();

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportDataSourceBuilder" /> class.
        /// </summary>
        /// <param name="dataSource">Data source</param>
        public ReportDataSourceBuilder(ReportDataSource dataSource)
        {
            // Leaves the list unset, so Add must not be used with this constructor.
            m_dataSource = dataSource;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportDataSourceBuilder" /> class.
        /// </summary>
        /// <param name="dataSource">Data source</param>
        /// <param name="reportViewer">Report viewer instance</param>
        public ReportDataSourceBuilder(ReportDataSource dataSource, ReportViewer reportViewer)
        {
            this.m_dataSource = dataSource;
            this.m_model = reportViewer.ReportViewerModel;
            this.DataSources = new List<ReportDataSource>();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Add
        /// </summary>
        public void Add()
        {
            // Stores the current source in the viewer model's list and starts a new one.
            this.DataSources.Add(this.m_dataSource);
            this.m_model.DataSources = this.DataSources;
            this.m_dataSource = new ReportDataSource();
        }

        /// <summary>
        /// Name
        /// </summary>
        /// <param name="value">value</param>
        /// <returns>Return current instance</returns>
        public ReportDataSourceBuilder Name(string value) 
        {
            this.m_dataSource.Name = value;
            return this;
        }

        /// <summary>
        /// Value
        /// </summary>
        /// <param name="value">value</param>
        /// <returns>Return current instance</returns>
        public ReportDataSourceBuilder Value(object value) 
        {
            // Any object is accepted and stored by reference.
            this.m_dataSource.Value = value;
            return this;
        }
        #endregion
    }
}
