/*
 * Gives typed access to the application's settings through one shared instance; its only setting
 * is the web dialer SOAP service URL, an application-scoped string.
 */
namespace Telvirex.TWS.Server.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the instance so access from several threads is serialized.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://your_webdialer_server/webdialer/services/WebdialerSoapService")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string TWS_CSTAMonitorServiceDll_TWS_CiscoWebDialer_WebdialerSoap {
            get {
                // Reads the value by its key from the settings store; the DefaultSettingValue URL
                // applies when no configured value overrides it.
                return ((string)(this["TWS_CSTAMonitorServiceDll_TWS_CiscoWebDialer_WebdialerSoap"]));
            }
        }
    }
}
