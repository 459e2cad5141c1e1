using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.View.Properties {

    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LicenceProfile {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ((string)(this["LicenceProfile"]));
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this["LicenceProfile"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowTraceListenerConsole {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return ((bool)(this["ShowTraceListenerConsole"]));
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this["ShowTraceListenerConsole"] = value;
            }
        }
    }
}
