//------------------------------------------------------------------------------
// Settings of the old driver-station and event-data classes (StationInfo, PLCIOStatus,
// Proxy.SettingsHelper); a host overrides them in its config file.
//------------------------------------------------------------------------------

namespace RALVIDOR.Contract.Properties {
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Communication version the driver stations must report (8 characters); others get a warning.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DSCommVersion {
            get {
                return ((string)(this["DSCommVersion"]));
            }
            set {
                this["DSCommVersion"] = value;
            }
        }
        
        /// <summary>
        /// When not empty, the address used for every driver station and robot (simulation).
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SimulatedDSIP {
            get {
                return ((string)(this["SimulatedDSIP"]));
            }
            set {
                this["SimulatedDSIP"] = value;
            }
        }
        
        /// <summary>
        /// A ScoreType value as int.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ScoreType {
            get {
                return ((int)(this["ScoreType"]));
            }
            set {
                this["ScoreType"] = value;
            }
        }
        
        /// <summary>
        /// Key of the selected event data service endpoint (see Proxy.EndPointConfigCollection).
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Local_Dev")]
        public string EndPointKey {
            get {
                return ((string)(this["EndPointKey"]));
            }
            set {
                this["EndPointKey"] = value;
            }
        }
    }
}
