#region Using namespace

using System.Collections.Generic;

using Syncfusion.Reporting.Models.ReportDesigner;

#endregion

namespace Syncfusion.Reporting
{
    /// <summary>
    /// Represents a ReportItemExtensionBuilder API used to configure the properties.
    /// </summary>
    public class ReportItemExtensionBuilder
    {
        #region Properties

        private Syncfusion.Reporting.Models.ReportDesignerProperties m_model;
        /// <summary>
        /// Null when built with the one-argument constructor, so Add would throw.
        /// </summary>
        private List<ReportItemExtensionsModule> ReportItemExtensions;
        private Syncfusion.Reporting.Models.ReportDesigner.ReportItemExtensionsModule m_ReportItemExtensions = new Syncfusion.Reporting.Models.ReportDesigner.ReportItemExtensionsModule();

        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportItemExtensionBuilder" /> class.
        /// </summary>
        /// <param name="reportItemExtensions">Report item extensions</param>
        public ReportItemExtensionBuilder(ReportItemExtensionsModule reportItemExtensions)
        {
            // Leaves the list unset, so use the two-argument constructor before calling Add.
            m_ReportItemExtensions = reportItemExtensions;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportItemExtensionBuilder" /> class.
        /// </summary>
        /// <param name="reportItemExtensions">Report item extensions</param>
        /// <param name="reportDesigner">Report designer instance</param>
        public ReportItemExtensionBuilder(ReportItemExtensionsModule reportItemExtensions, ReportDesigner reportDesigner)
        {
            m_ReportItemExtensions = reportItemExtensions;
            m_model = reportDesigner.ReportDesignerModel;
            ReportItemExtensions = new List<ReportItemExtensionsModule>();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Adds the function.
        /// </summary>
        public void Add()
        {
            // Stores the current entry and starts a new one; later setters then fill the next
            // item.
            ReportItemExtensions.Add(m_ReportItemExtensions);
            m_model.ReportItemExtensions = ReportItemExtensions;
            m_ReportItemExtensions = new ReportItemExtensionsModule();
        }

        /// <summary>
        /// Set Report item extensions name.
        /// </summary>
        /// <param name="value">Name of extension</param>
        /// <returns>Return current instance</returns>
        public ReportItemExtensionBuilder Name(string value)
        {
            // Applies to the item in progress until Add is called.
            m_ReportItemExtensions.Name = value;
            return this;
        }

        /// <summary>
        /// Set Report item extension class name.
        /// </summary>
        /// <param name="value">Report extension name</param>
        /// <returns>Return current instance</returns>
        public ReportItemExtensionBuilder ClassName(string value)
        {
            m_ReportItemExtensions.ClassName = value;
            return this;
        }

        /// <summary>
        /// Set Report item extension icon class name.
        /// </summary>
        /// <param name="value">icon class name</param>
        /// <returns>Return current instance</returns>
        public ReportItemExtensionBuilder ImageClass(string value)
        {
            m_ReportItemExtensions.ImageClass = value;
            return this;
        }

        /// <summary>
        /// Set Report item extension display name.
        /// </summary>
        /// <param name="value">display name</param>
        /// <returns>Return current instance</returns>
        public ReportItemExtensionBuilder DisplayName(string value)
        {
            m_ReportItemExtensions.DisplayName = value;
            return this;
        }

        /// <summary>
        /// Set Report item category.
        /// </summary>
        /// <param name="value">Report item category</param>
        /// <returns>Return current instance</returns>
        public ReportItemExtensionBuilder Category(string value)
        {
            // Sets the category of the item in progress.
            m_ReportItemExtensions.Category = value;
            return this;
        }
        #endregion
    }
}
