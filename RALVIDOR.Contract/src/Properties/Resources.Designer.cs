//------------------------------------------------------------------------------
// Strongly typed access to the neutral (English) strings of Resources.resx. Other cultures come
// as satellite assemblies; Globalization lists the cultures that have one.
//------------------------------------------------------------------------------

namespace RALVIDOR.Contract.Properties {
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("RALVIDOR.Contract.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Final {0}.
        /// </summary>
        public static string FINAL_X {
            get {
                return ResourceManager.GetString("FINAL_X", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  of {0}.
        /// </summary>
        public static string OF {
            get {
                return ResourceManager.GetString("OF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overtime {0}.
        /// </summary>
        public static string OVERTIME {
            get {
                return ResourceManager.GetString("OVERTIME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Practice {0}.
        /// </summary>
        public static string PRACTICE_X_OF_Y {
            get {
                return ResourceManager.GetString("PRACTICE_X_OF_Y", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Qualification {0}.
        /// </summary>
        public static string QUALIFICATION_X_OF_Y {
            get {
                return ResourceManager.GetString("QUALIFICATION_X_OF_Y", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quarterfinal Tiebreaker {0}.
        /// </summary>
        public static string QUARTERFINAL_TIEBREAKER_X {
            get {
                return ResourceManager.GetString("QUARTERFINAL_TIEBREAKER_X", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quarterfinal {0}.
        /// </summary>
        public static string QUARTERFINAL_X_OF_Y {
            get {
                return ResourceManager.GetString("QUARTERFINAL_X_OF_Y", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Semifinal Tiebreaker {0}.
        /// </summary>
        public static string SEMIFINAL_TIEBREAKER_X {
            get {
                return ResourceManager.GetString("SEMIFINAL_TIEBREAKER_X", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Semifinal {0}.
        /// </summary>
        public static string SEMIFINAL_X_OF_Y {
            get {
                return ResourceManager.GetString("SEMIFINAL_X_OF_Y", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Test Match.
        /// </summary>
        public static string TEST_MATCH {
            get {
                return ResourceManager.GetString("TEST_MATCH", resourceCulture);
            }
        }
    }
}
