using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.ScannerAPI.Properties {

    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Settings() {
        }

        public static Settings Default {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\ProgramData\\Alrinor.Scanning\\Data")]
        public string DefaultPath {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ((string)(this["DefaultPath"]));
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this["DefaultPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ResponseKey {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ((string)(this["ResponseKey"]));
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this["ResponseKey"] = value;
            }
        }
    }
}
