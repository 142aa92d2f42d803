namespace Syncfusion.Reporting
{
    using Syncfusion.Reporting.Models.ReportDesigner;
    using Syncfusion.Reporting.ReportDesignerEnums;

    /// <summary>
    /// Represents a ConfigurePaneSettingsBuilder API used to configure the properties.
    /// </summary>
    public class ConfigurePaneSettingsBuilder
    {
        #region Properties

        /// <summary>
        /// This default is always replaced by the settings passed to the constructor.
        /// </summary>
        private ConfigurePaneSettings configurePaneSettings = new ConfigurePaneSettings();

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurePaneSettingsBuilder " /> class.
        /// </summary>
        /// <param name="configurePaneSettings">Config pane settings</param>
        public ConfigurePaneSettingsBuilder(ConfigurePaneSettings configurePaneSettings)
        {
            // Shares the caller's object, so every setter below writes straight into the designer
            // model.
            this.configurePaneSettings = configurePaneSettings;
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// option to show or hide the Configure Pane option.
        /// </summary>
        /// <param name="value">True or false.</param>
        /// <returns>Return current instance</returns>
        public ConfigurePaneSettingsBuilder ShowConfigurePane(bool value)
        {
            // Writes into the shared settings object; calling it again overwrites the earlier
            // value.
            configurePaneSettings.ShowConfigurePane = value;
            return this;
        }
        /// <summary>
        /// User can customize Configure Pane UI items
        /// </summary>
        /// <param name="value">Configure Pane items</param>
        /// <returns>Return current instance</returns>
        public ConfigurePaneSettingsBuilder Items(ConfigurePaneItems value)
        {
            configurePaneSettings.Items = value;
            return this;
        }
        #endregion
    }
}
