namespace Syncfusion.Reporting
{
    using System.Collections.Generic;
    using Syncfusion.Reporting.Models.ReportViewer;

    /// <summary>
    /// Represents a ReportParameterBuilder API used to configure the properties.
    /// </summary>
    public class ReportParameterBuilder
    {
        #region Properties

        private Syncfusion.Reporting.Models.ReportViewerProperties m_model;
        /// <summary>
        /// Null when built with the one-argument constructor, so Add throws.
        /// </summary>
        private List<ReportParameter> Parameters;
        private Syncfusion.Reporting.Models.ReportViewer.ReportParameter m_Parameters = new Syncfusion.Reporting.Models.ReportViewer.ReportParameter();

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportParameterBuilder" /> class.
        /// </summary>
        /// <param name="parameters">Report parameter declared in RDL</param>
        public ReportParameterBuilder(ReportParameter parameters)
        {
            // Leaves the list unset, so use the two-argument constructor before calling Add.
            m_Parameters = parameters;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportParameterBuilder" /> class.
        /// </summary>
        /// <param name="parameters">Report parameter declared in RDL</param>
        /// <param name="reportViewer">Report viewer instance</param>
        public ReportParameterBuilder(ReportParameter parameters, ReportViewer reportViewer)
        {
            m_Parameters = parameters;
            m_model = reportViewer.ReportViewerModel;
            Parameters = new List<ReportParameter>();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Add
        /// </summary>
        public void Add()
        {
            // Stores the current parameter in the viewer model's list and starts a new one.
            Parameters.Add(m_Parameters);
            m_model.Parameters = Parameters;
            m_Parameters = new ReportParameter();
        }

        /// <summary>
        /// Name
        /// </summary>
        /// <param name="value">Parameter name</param>
        /// <returns>Return current instance</returns>
        public ReportParameterBuilder Name(string value)
        {
            m_Parameters.Name = value;
            return this;
        }

        /// <summary>
        /// Nullable
        /// </summary>
        /// <param name="value">True/false</param>
        /// <returns>Return current instance</returns>
        public ReportParameterBuilder Nullable(bool value)
        {
            m_Parameters.Nullable = value;
            return this;
        }

        /// <summary>
        /// Prompt
        /// </summary>
        /// <param name="value">Prompt message</param>
        /// <returns>Return current instance</returns>
        public ReportParameterBuilder Prompt(string value)
        {
            m_Parameters.Prompt = value;
            return this;
        }

        /// <summary>
        /// Values
        /// </summary>
        /// <param name="value">Parameter value</param>
        /// <returns>Return current instance</returns>
        public ReportParameterBuilder Values(List<string> value)
        {
            // Stored by reference; nothing checks that Values and Labels have the same length.
            m_Parameters.Values = value;
            return this;
        }

        /// <summary>
        /// Labels
        /// </summary>
        /// <param name="value">Parameter labels</param>
        /// <returns>Return current instance</returns>
        public ReportParameterBuilder Labels(List<string> value)
        {
            m_Parameters.Labels = value;
            return this;
        }
        #endregion
    }
}
