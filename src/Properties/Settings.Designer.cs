namespace Friendeye.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("80")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public byte FilterOpacity {
            get {
                return ((byte)(this["FilterOpacity"]));
            }
            set {
                this["FilterOpacity"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public byte FadeInSpeed {
            get {
                return ((byte)(this["FadeInSpeed"]));
            }
            set {
                this["FadeInSpeed"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public byte FadeOutSpeed {
            get {
                return ((byte)(this["FadeOutSpeed"]));
            }
            set {
                this["FadeOutSpeed"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool FilterOn {
            get {
                return ((bool)(this["FilterOn"]));
            }
            set {
                this["FilterOn"] = value;
            }
        }
    }
}
