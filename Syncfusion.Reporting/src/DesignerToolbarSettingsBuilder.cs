namespace Syncfusion.Reporting
{
    using Models.ReportDesigner;
	using Syncfusion.Reporting.ReportDesignerEnums;

    /// <summary>
    /// Represents a DesignerToolbarSettingsBuilder API used to configure the properties.
    /// </summary>
    public class DesignerToolbarSettingsBuilder
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="DesignerToolbarSettingsBuilder" /> class.
        /// </summary>
        /// <param name="toolbarsettings">Toolbar settings </param>
        public DesignerToolbarSettingsBuilder(ToolbarSettings toolbarsettings)
        {
            // Shares the caller's object, so setters change the designer model directly.
            this.toolbarSettings = toolbarsettings;
        }
        #endregion

        #region

        /// <summary>
        /// This default is always replaced in the constructor.
        /// </summary>
        private ToolbarSettings toolbarSettings = new ToolbarSettings();
        /// <summary>
        /// Option to enable or disable the toolbar option in the Report designer.
        /// </summary>
        /// <param name="value">Permission of operations</param>
        /// <returns >Return current instance</returns>
        public DesignerToolbarSettingsBuilder ShowToolbar(bool value)
        {
            toolbarSettings.ShowToolbar = value;
            return this;
        }
        /// <summary>
        /// To show or hide the toolbar icons in Report Designer.
        /// </summary>
        /// <param name="value">Toolbar items</param>
        /// <returns>Return current instance</returns>
        public DesignerToolbarSettingsBuilder Items(ToolbarItems value)
        {
            // Overwrites any items set earlier.
            toolbarSettings.Items = value;
            return this;
        }
        /// <summary>
        /// Option to customize the toolbar.
        /// </summary>
        /// <param name="value">Template Id</param>
        /// <returns>Return current instance</returns>
        public DesignerToolbarSettingsBuilder TemplateId(string value)
        {
            toolbarSettings.TemplateId = value;
            return this;
        }
        #endregion
    }
}
