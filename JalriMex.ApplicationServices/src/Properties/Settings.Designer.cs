namespace JalriMex.ApplicationServices.Properties {
    
    
    /// <summary>
    ///   Represents a strongly typed entity that can retrieve security sensitive
    ///   strings and other settings entries.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://messaging.example/offlineMessageService/MessageWS.asmx")]
        public string JalriMex_ApplicationServices_OCService_MessageWS {
            get {
                return ((string)(this["JalriMex_ApplicationServices_OCService_MessageWS"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://portal.example/Source/MrBaseService/MrBaseService.asmx")]
        public string JalriMex_ApplicationServices_OALoginService_MrSession {
            get {
                return ((string)(this["JalriMex_ApplicationServices_OALoginService_MrSession"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://portal.example/Source/MrBaseService/ICUObj.asmx")]
        public string JalriMex_ApplicationServices_OAService_ICUObj {
            get {
                return ((string)(this["JalriMex_ApplicationServices_OAService_ICUObj"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://203.0.113.10:8888/WebService/LK6SyncService/MrMMSSvc/DataSvc.asmx")]
        public string JalriMex_ApplicationServices_OAUserInfo_DataSvc {
            get {
                return ((string)(this["JalriMex_ApplicationServices_OAUserInfo_DataSvc"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://203.0.113.10:8888/WebService/Im/Message/ImMessageService.asmx")]
        public string JalriMex_ApplicationServices_OANewService_ImMessageService {
            get {
                return ((string)(this["JalriMex_ApplicationServices_OANewService_ImMessageService"]));
            }
        }
    }
}
