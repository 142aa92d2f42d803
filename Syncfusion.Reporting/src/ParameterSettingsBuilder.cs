namespace Syncfusion.Reporting
{
    using Syncfusion.Reporting.Models.ReportViewer;

    /// <summary>
    /// Represents a ParameterSettingsBuilder API used to configure the properties.
    /// </summary>
    public class ParameterSettingsBuilder
    {
        #region Properties

        /// <summary>
        /// Always replaced by the constructor argument.
        /// </summary>
        private ParameterSettings parameterSettings = new ParameterSettings();

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterSettingsBuilder" /> class.
        /// </summary>
        /// <param name="parameterSettings">Report viewer paramerter settings</param>
        public ParameterSettingsBuilder(ParameterSettings parameterSettings)
        {
            // Shares the caller's object, so no copy is made.
            this.parameterSettings = parameterSettings;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// This property is used to define delimiter character for multi value parameter.
        /// The default delimiter character is comma (,).
        /// </summary>
        /// <param name="delimiterChar">Delimiter Character</param>
        /// <returns>ParameterSettings</returns>
        public ParameterSettingsBuilder DelimiterChar(string delimiterChar)
        {
            // Stored as a string with no length check, so several characters or an empty string
            // pass through.
            parameterSettings.DelimiterChar = delimiterChar;
            return this;
        }

        /// <summary>
        /// This property is used to customize the height for the parameter pop-up window.
        /// By default, the height of parameter pop-up window is auto calculated based on number of parameters.
        /// </summary>
        /// <param name="popupHeight">popup height</param>
        /// <returns>Return current instance</returns>
        public ParameterSettingsBuilder PopupHeight(string popupHeight)
        {
            // Values are CSS-like strings stored without validation.
            parameterSettings.PopupHeight = popupHeight;
            return this;
        }

        /// <summary>
        /// This property is used to customize the width for the parameter pop-up window.
        /// By default, width of the parameter pop-up window is responsive.
        /// </summary>
        /// <param name="popupWidth">popup width</param>
        /// <returns>Return current instance</returns>
        public ParameterSettingsBuilder PopupWidth(string popupWidth)
        {
            parameterSettings.PopupWidth = popupWidth;
            return this;
        }

        /// <summary>
        /// This property is used to customize the width of the parameters textbox.
        /// By default, the width of the parameters textbox is 250 px.
        /// </summary>
        /// <param name="itemWidth">item Width</param>
        /// <returns>Return current instance</returns>
        public ParameterSettingsBuilder ItemWidth(string itemWidth)
        {
            parameterSettings.ItemWidth = itemWidth;
            return this;
        }

        /// <summary>
        /// This property is used to customize the width of the parameters label.
        /// By default, the width of the parameters label is 135 px.
        /// </summary>
        /// <param name="labelWidth">label Width</param>
        /// <returns>Return current instance</returns>
        public ParameterSettingsBuilder LabelWidth(string labelWidth)
        {
            parameterSettings.LabelWidth = labelWidth;
            return this;
        }
        #endregion
    }
}
