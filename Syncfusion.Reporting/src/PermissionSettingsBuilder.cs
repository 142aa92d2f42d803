namespace Syncfusion.Reporting
{
    using Syncfusion.Reporting.Models.ReportDesigner;
    using Syncfusion.Reporting.ReportDesignerEnums;

    /// <summary>
    /// Represents a PermissionSettingsBuilder API used to configure the properties.
    /// </summary>
    public class PermissionSettingsBuilder
    {
        #region Properties

        /// <summary>
        /// This default is always replaced by the settings passed to the constructor.
        /// </summary>
        private PermissionSettings permissionSettings = new PermissionSettings();

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PermissionSettingsBuilder" /> class.
        /// </summary>
        /// <param name="permissionSettings">permission Settings</param>
        public PermissionSettingsBuilder(PermissionSettings permissionSettings)
        {
            // Shares the caller's object, so changes reach the designer model without a copy.
            this.permissionSettings = permissionSettings;
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Option to enable, disable & read only access of DataSet creation.
        /// </summary>
        /// <param name="value"> Permission of dataset</param>
        /// <returns>Return current instance</returns>
        public PermissionSettingsBuilder DataSet(Permission value)
        {
            // Each call overwrites any earlier value.
            permissionSettings.DataSet = value;
            return this;
        }
        /// <summary>
        /// Option to change source along with enable and disable for change source connection.
        /// </summary>
        /// <param name="value"> Permission of datasource</param>
        /// <returns>Return current instance</returns>
        public PermissionSettingsBuilder DataSource(Permission value)
        {
            permissionSettings.DataSource = value;
            return this;
        }
        #endregion
    }
}
