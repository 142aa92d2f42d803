namespace Syncfusion.Reporting
{
    using Syncfusion.Reporting.Models.ReportViewer;
    using Syncfusion.Reporting.ReportViewerEnums;
    using System.Collections.Generic;

    /// <summary>
    /// Represents a ExportSettingsBuilder API used to configure the properties.
    /// </summary>
    public class ExportSettingsBuilder
    {
        #region Properties 

        /// <summary>
        /// Always replaced by the constructor argument.
        /// </summary>
        private ExportSettings exportSettings = new ExportSettings();

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportSettingsBuilder" /> class.
        /// </summary>
        /// <param name="exportSettings">Report viewer export settings</param>
        public ExportSettingsBuilder(ExportSettings exportSettings)
        {
            // Shares the caller's object, so changes reach the viewer model.
            this.exportSettings = exportSettings;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Option to enable or disable export option in end-users.
        /// </summary>
        /// <param name="value">Export options</param>
        /// <returns>Return current instance</returns>
        public ExportSettingsBuilder ExportOptions(ExportOptions value)
        {
            exportSettings.ExportOptions = value;
            return this;
        }

        /// <summary>
        /// Option to set excel version option.
        /// </summary>
        /// <param name="excelVersion">Excel formats</param>
        /// <returns>Return current instance</returns>
        public ExportSettingsBuilder ExcelVersion(ExcelFormats excelVersion)
        {
            // Stored on ExcelFormat; the method name and the property name differ.
            exportSettings.ExcelFormat = excelVersion;
            return this;
        }

        /// <summary>
        /// Option to set word version option.
        /// </summary>
        /// <param name="wordFormat">Word format types</param>
        /// <returns>Return current instance</returns>
        public ExportSettingsBuilder WordFormatType(WordFormats wordFormat)
        {
            exportSettings.WordFormat = wordFormat;
            return this;
        }

        /// <summary>
        /// To customize exports option to end-users.
        /// </summary>
        /// <param name="value">Custom items</param>
        /// <returns>Return current instance</returns>
        public ExportSettingsBuilder CustomItems(List<string> value)
        {
            // The list is stored by reference, so later changes to it are visible in the settings.
            exportSettings.CustomItems = value;
            return this;
        }
        #endregion
    }
}
