namespace Syncfusion.Reporting
{
    using System.Collections.Generic;
    using Syncfusion.Reporting.Models.ReportDesigner;

    /// <summary>
    /// Represents a ReportDataExtensionBuilder API used to configure the properties.
    /// </summary>
    public class ReportDataExtensionBuilder
    {
        #region Properties

        private Syncfusion.Reporting.Models.ReportDesignerProperties m_model;
        /// <summary>
        /// Null when built with the one-argument constructor, in which case Add throws.
        /// </summary>
        private List<ReportDataExtensionsModule> ReportDataExtensions;
        private Syncfusion.Reporting.Models.ReportDesigner.ReportDataExtensionsModule m_ReportDataExtensions = new Syncfusion.Reporting.Models.ReportDesigner.ReportDataExtensionsModule();

        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportDataExtensionBuilder" /> class.
        /// </summary>
        /// <param name="dataExtensions"> report data extensions</param>
        public ReportDataExtensionBuilder(ReportDataExtensionsModule dataExtensions)
        {
            // This constructor leaves the list unset, so Add cannot be used on an instance made
            // this way.
            m_ReportDataExtensions = dataExtensions;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportDataExtensionBuilder" /> class.
        /// </summary>
        /// <param name="dataExtensions"> report data extensions</param>
        /// <param name="reportDesigner">Report designer instance</param>
        public ReportDataExtensionBuilder(ReportDataExtensionsModule dataExtensions, ReportDesigner reportDesigner)
        {
            m_ReportDataExtensions = dataExtensions;
            m_model = reportDesigner.ReportDesignerModel;
            ReportDataExtensions = new List<ReportDataExtensionsModule>();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Adds the function.
        /// </summary>
        public void Add()
        {
            // Stores the current entry and starts a fresh one, so setters called after Add fill a
            // new extension. Calling Add twice in a row adds an empty entry.
            ReportDataExtensions.Add(m_ReportDataExtensions);
            m_model.ReportDataExtensions = ReportDataExtensions;
            m_ReportDataExtensions = new ReportDataExtensionsModule();
        }
        /// <summary>
        /// Set Report data extension data extension name
        /// </summary>
        /// <param name="value">Data extension name</param>
        /// <returns>Return current instance</returns>
        public ReportDataExtensionBuilder Name(string value)
        {
            // Applies to the entry in progress until Add is called.
            m_ReportDataExtensions.Name = value;
            return this;
        }
        /// <summary>
        /// Set Report data extension linked object class name
        /// </summary>
        /// <param name="value">class name</param>
        /// <returns>Return current instance</returns>
        public ReportDataExtensionBuilder ClassName(string value)
        {
            m_ReportDataExtensions.ClassName = value;
            return this;
        }
        /// <summary>
        /// Set Report data extension icon class name.
        /// </summary>
        /// <param name="value">Icon class name</param>
        /// <returns>Return current instance</returns>
        public ReportDataExtensionBuilder ImageClass(string value)
        {
            m_ReportDataExtensions.ImageClass = value;
            return this;
        }
        /// <summary>
        /// Set Report data extension display name.
        /// </summary>
        /// <param name="value">Display name</param>
        /// <returns>Return current instance</returns>
        public ReportDataExtensionBuilder DisplayName(string value)
        {
            m_ReportDataExtensions.DisplayName = value;
            return this;
        }

        #endregion
    }
}
