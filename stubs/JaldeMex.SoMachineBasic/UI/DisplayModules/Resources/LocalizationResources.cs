// Stand-in for the rest of the application: LocalizationResources, the UI strings of LocalizationResources.resx.
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class LocalizationResources {
        
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal LocalizationResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources", typeof(LocalizationResources).Assembly);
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

        public static string dlgQuestionTitle {
            get {
                return ResourceManager.GetString("dlgQuestionTitle", resourceCulture);
            }
        }

        public static string FileNotFound {
            get {
                return ResourceManager.GetString("FileNotFound", resourceCulture);
            }
        }

        public static string labelDllNotTrusted {
            get {
                return ResourceManager.GetString("labelDllNotTrusted", resourceCulture);
            }
        }

        public static string lblCancel {
            get {
                return ResourceManager.GetString("lblCancel", resourceCulture);
            }
        }

        public static string lblOk {
            get {
                return ResourceManager.GetString("lblOk", resourceCulture);
            }
        }

        public static string lblOpen {
            get {
                return ResourceManager.GetString("lblOpen", resourceCulture);
            }
        }

        public static string lblRememberMyChoice {
            get {
                return ResourceManager.GetString("lblRememberMyChoice", resourceCulture);
            }
        }

        public static string lblSave {
            get {
                return ResourceManager.GetString("lblSave", resourceCulture);
            }
        }

        public static string msgNoControllerFound {
            get {
                return ResourceManager.GetString("msgNoControllerFound", resourceCulture);
            }
        }

        public static string msgNothingToUpload {
            get {
                return ResourceManager.GetString("msgNothingToUpload", resourceCulture);
            }
        }

        public static string msgSaveChanges {
            get {
                return ResourceManager.GetString("msgSaveChanges", resourceCulture);
            }
        }

        public static string msgSaveFailed {
            get {
                return ResourceManager.GetString("msgSaveFailed", resourceCulture);
            }
        }

        public static string TraceSaveBeforeClosing {
            get {
                return ResourceManager.GetString("TraceSaveBeforeClosing", resourceCulture);
            }
        }

        public static string TraceSaveBeforeClosingTitle {
            get {
                return ResourceManager.GetString("TraceSaveBeforeClosingTitle", resourceCulture);
            }
        }

        public static string TraceWindowTitle {
            get {
                return ResourceManager.GetString("TraceWindowTitle", resourceCulture);
            }
        }
    }
}
