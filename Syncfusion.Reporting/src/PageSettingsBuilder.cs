namespace Syncfusion.Reporting
{
    using Syncfusion.Reporting.Models.ReportViewer;
    using Syncfusion.Reporting.ReportViewerEnums;
    using System;

    /// <summary>
    /// Represents a PageSettingsBuilder API used to configure the properties.
    /// </summary>
    public class PageSettingsBuilder
    {
        #region Properties

        /// <summary>
        /// Always replaced by the constructor argument.
        /// </summary>
        private PageSettings pageSettings = new PageSettings();

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PageSettingsBuilder" /> class.
        /// </summary>
        /// <param name="pageSettings">Page settings</param>
        public PageSettingsBuilder(PageSettings pageSettings)
        {
            // Shares the caller's object, so setters update the viewer model in place.
            this.pageSettings = pageSettings;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Option to set the orientation ( portrait and landscape) of navigate to printer.
        /// </summary>
        /// <param name="value">Orientaion</param>
        /// <returns>Return current instance</returns>
        public PageSettingsBuilder Orientation(Orientation value)
        {
            pageSettings.Orientation = value;
            return this;
        }

        /// <summary>
        /// Option to set the Size of the paper while navigating to the print pop-up.
        /// </summary>
        /// <param name="value">Papersize</param>
        /// <returns>Return current instance</returns>
        public PageSettingsBuilder PaperSize(PaperSize value)
        {
            pageSettings.PaperSize = value;
            return this;
        }

        /// <summary>
        /// Option to set height of page.
        /// </summary>
        /// <param name="value">Height value</param>
        /// <returns>Return current instance</returns>
        public PageSettingsBuilder Height(double value)
        {
            // No range check is done, so zero or negative values are stored as given.
            pageSettings.Height = value;
            return this;
        }

        /// <summary>
        /// Option to set width of paper.
        /// </summary>
        /// <param name="value">Width value</param>
        /// <returns>Return current instance</returns>
        public PageSettingsBuilder Width(double value)
        {
            pageSettings.Width = value;
            return this;
        }

        /// <summary>
        /// Sets the page margins like left, right, bottom and top of the printable area.
        /// </summary>
        /// <param name="pageMarginsBuilder">PageMarginsBuilder</param>
        /// <returns>Return current instance</returns>
        public PageSettingsBuilder Margins(Action<PageMarginsBuilder> pageMarginsBuilder)
        {

            // Fresh margins replace any earlier ones, and a null action leaves them at their
            // defaults.
            Margins margins = new Margins();
            this.pageSettings.Margins = margins;
            PageMarginsBuilder builder = new PageMarginsBuilder(margins);
            if (pageMarginsBuilder != null)
                pageMarginsBuilder(builder);
            return this;
        }

        /// <summary>
        /// Sets the page margins like left, right, bottom and top of the print able area
        /// </summary>
        /// <param name="margin">Margin</param>
        /// <returns>Return current instance</returns>
        public PageSettingsBuilder Margins(Margins margin)
        {

            // The caller's instance is stored by reference, and null clears the margins.
            this.pageSettings.Margins = margin;
            return this;
        }

        #endregion
    }
}
