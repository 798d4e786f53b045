namespace JalriMex.ApplicationServices.OANewService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ImMessageServiceSoap", Namespace="http://tempuri.org/")]
    public class ImMessageService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback SendPopupMessage_stdOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendPopupMessage_stdExOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendPopupMessageOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendPopupMessageExOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendPopupMessageByUserCode_stdOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendPopupMessageByUserCode_stdExOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendPopupMessageByUserCodeOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendPopupMessageByUserCodeExOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendCommonMessage_stdOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendCommonMessageOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendCommonMessageByUserCode_stdOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendCommonMessageByUserCodeOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendCountChangeMessageOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendCountChangeMessage_stdOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendCountChangeMessageByCodeOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendCountChangeMessageByCode_stdOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendPopupMessageByProcStr_stdOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendPopupMessageByProcStr_stdExOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendPopupMessageByProcStrOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendPopupMessageByProcStrExOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendPopupMessageByUserCodeProcStr_stdOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendPopupMessageByUserCodeProcStr_stdExOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendPopupMessageByUserCodeProcStrOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendPopupMessageByUserCodeProcStrExOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendCommonMessageByProcStr_stdOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendCommonMessageByProcStrOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendCommonMessageByUserCodeProcStr_stdOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendCommonMessageByUserCodeProcStrOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendCountChangeMessageByProcStrOperationCompleted;
        
        private System.Threading.SendOrPostCallback DBMsgCancelOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public ImMessageService() {
            this.Url = global::JalriMex.ApplicationServices.Properties.Settings.Default.JalriMex_ApplicationServices_OANewService_ImMessageService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event SendPopupMessage_stdCompletedEventHandler SendPopupMessage_stdCompleted;
        
        /// <remarks/>
        public event SendPopupMessage_stdExCompletedEventHandler SendPopupMessage_stdExCompleted;
        
        /// <remarks/>
        public event SendPopupMessageCompletedEventHandler SendPopupMessageCompleted;
        
        /// <remarks/>
        public event SendPopupMessageExCompletedEventHandler SendPopupMessageExCompleted;
        
        /// <remarks/>
        public event SendPopupMessageByUserCode_stdCompletedEventHandler SendPopupMessageByUserCode_stdCompleted;
        
        /// <remarks/>
        public event SendPopupMessageByUserCode_stdExCompletedEventHandler SendPopupMessageByUserCode_stdExCompleted;
        
        /// <remarks/>
        public event SendPopupMessageByUserCodeCompletedEventHandler SendPopupMessageByUserCodeCompleted;
        
        /// <remarks/>
        public event SendPopupMessageByUserCodeExCompletedEventHandler SendPopupMessageByUserCodeExCompleted;
        
        /// <remarks/>
        public event SendCommonMessage_stdCompletedEventHandler SendCommonMessage_stdCompleted;
        
        /// <remarks/>
        public event SendCommonMessageCompletedEventHandler SendCommonMessageCompleted;
        
        /// <remarks/>
        public event SendCommonMessageByUserCode_stdCompletedEventHandler SendCommonMessageByUserCode_stdCompleted;
        
        /// <remarks/>
        public event SendCommonMessageByUserCodeCompletedEventHandler SendCommonMessageByUserCodeCompleted;
        
        /// <remarks/>
        public event SendCountChangeMessageCompletedEventHandler SendCountChangeMessageCompleted;
        
        /// <remarks/>
        public event SendCountChangeMessage_stdCompletedEventHandler SendCountChangeMessage_stdCompleted;
        
        /// <remarks/>
        public event SendCountChangeMessageByCodeCompletedEventHandler SendCountChangeMessageByCodeCompleted;
        
        /// <remarks/>
        public event SendCountChangeMessageByCode_stdCompletedEventHandler SendCountChangeMessageByCode_stdCompleted;
        
        /// <remarks/>
        public event SendPopupMessageByProcStr_stdCompletedEventHandler SendPopupMessageByProcStr_stdCompleted;
        
        /// <remarks/>
        public event SendPopupMessageByProcStr_stdExCompletedEventHandler SendPopupMessageByProcStr_stdExCompleted;
        
        /// <remarks/>
        public event SendPopupMessageByProcStrCompletedEventHandler SendPopupMessageByProcStrCompleted;
        
        /// <remarks/>
        public event SendPopupMessageByProcStrExCompletedEventHandler SendPopupMessageByProcStrExCompleted;
        
        /// <remarks/>
        public event SendPopupMessageByUserCodeProcStr_stdCompletedEventHandler SendPopupMessageByUserCodeProcStr_stdCompleted;
        
        /// <remarks/>
        public event SendPopupMessageByUserCodeProcStr_stdExCompletedEventHandler SendPopupMessageByUserCodeProcStr_stdExCompleted;
        
        /// <remarks/>
        public event SendPopupMessageByUserCodeProcStrCompletedEventHandler SendPopupMessageByUserCodeProcStrCompleted;
        
        /// <remarks/>
        public event SendPopupMessageByUserCodeProcStrExCompletedEventHandler SendPopupMessageByUserCodeProcStrExCompleted;
        
        /// <remarks/>
        public event SendCommonMessageByProcStr_stdCompletedEventHandler SendCommonMessageByProcStr_stdCompleted;
        
        /// <remarks/>
        public event SendCommonMessageByProcStrCompletedEventHandler SendCommonMessageByProcStrCompleted;
        
        /// <remarks/>
        public event SendCommonMessageByUserCodeProcStr_stdCompletedEventHandler SendCommonMessageByUserCodeProcStr_stdCompleted;
        
        /// <remarks/>
        public event SendCommonMessageByUserCodeProcStrCompletedEventHandler SendCommonMessageByUserCodeProcStrCompleted;
        
        /// <remarks/>
        public event SendCountChangeMessageByProcStrCompletedEventHandler SendCountChangeMessageByProcStrCompleted;
        
        /// <remarks/>
        public event DBMsgCancelCompletedEventHandler DBMsgCancelCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendPopupMessage_std", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendPopupMessage_std(long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo) {
            object[] results = this.Invoke("SendPopupMessage_std", new object[] {
                        nSenderPlatID,
                        nSenderUserID,
                        sReceiverPlatUserIds,
                        strUrl,
                        strAppCode,
                        strAppTitle,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strFromUserName,
                        strCustomInfo});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendPopupMessage_stdAsync(long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo) {
            this.SendPopupMessage_stdAsync(nSenderPlatID, nSenderUserID, sReceiverPlatUserIds, strUrl, strAppCode, strAppTitle, nOnlineOnly, nReserveDays, strFromApp, strFromUserName, strCustomInfo, null);
        }
        
        /// <remarks/>
        public void SendPopupMessage_stdAsync(long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo, object userState) {
            if ((this.SendPopupMessage_stdOperationCompleted == null)) {
                this.SendPopupMessage_stdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendPopupMessage_stdOperationCompleted);
            }
            this.InvokeAsync("SendPopupMessage_std", new object[] {
                        nSenderPlatID,
                        nSenderUserID,
                        sReceiverPlatUserIds,
                        strUrl,
                        strAppCode,
                        strAppTitle,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strFromUserName,
                        strCustomInfo}, this.SendPopupMessage_stdOperationCompleted, userState);
        }
        
        private void OnSendPopupMessage_stdOperationCompleted(object arg) {
            if ((this.SendPopupMessage_stdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendPopupMessage_stdCompleted(this, new SendPopupMessage_stdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendPopupMessage_stdEx", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendPopupMessage_stdEx(long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo, string strSubAppcode, string strDetailTitle) {
            object[] results = this.Invoke("SendPopupMessage_stdEx", new object[] {
                        nSenderPlatID,
                        nSenderUserID,
                        sReceiverPlatUserIds,
                        strUrl,
                        strAppCode,
                        strAppTitle,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strFromUserName,
                        strCustomInfo,
                        strSubAppcode,
                        strDetailTitle});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendPopupMessage_stdExAsync(long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo, string strSubAppcode, string strDetailTitle) {
            this.SendPopupMessage_stdExAsync(nSenderPlatID, nSenderUserID, sReceiverPlatUserIds, strUrl, strAppCode, strAppTitle, nOnlineOnly, nReserveDays, strFromApp, strFromUserName, strCustomInfo, strSubAppcode, strDetailTitle, null);
        }
        
        /// <remarks/>
        public void SendPopupMessage_stdExAsync(long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo, string strSubAppcode, string strDetailTitle, object userState) {
            if ((this.SendPopupMessage_stdExOperationCompleted == null)) {
                this.SendPopupMessage_stdExOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendPopupMessage_stdExOperationCompleted);
            }
            this.InvokeAsync("SendPopupMessage_stdEx", new object[] {
                        nSenderPlatID,
                        nSenderUserID,
                        sReceiverPlatUserIds,
                        strUrl,
                        strAppCode,
                        strAppTitle,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strFromUserName,
                        strCustomInfo,
                        strSubAppcode,
                        strDetailTitle}, this.SendPopupMessage_stdExOperationCompleted, userState);
        }
        
        private void OnSendPopupMessage_stdExOperationCompleted(object arg) {
            if ((this.SendPopupMessage_stdExCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendPopupMessage_stdExCompleted(this, new SendPopupMessage_stdExCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendPopupMessage", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendPopupMessage(long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo) {
            object[] results = this.Invoke("SendPopupMessage", new object[] {
                        nSenderPlatID,
                        nSenderUserID,
                        sReceiverPlatUserIds,
                        strUrl,
                        strAppCode,
                        strAppTitle,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strFromUserName,
                        strCustomInfo});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendPopupMessageAsync(long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo) {
            this.SendPopupMessageAsync(nSenderPlatID, nSenderUserID, sReceiverPlatUserIds, strUrl, strAppCode, strAppTitle, nOnlineOnly, nReserveDays, strFromApp, strFromUserName, strCustomInfo, null);
        }
        
        /// <remarks/>
        public void SendPopupMessageAsync(long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo, object userState) {
            if ((this.SendPopupMessageOperationCompleted == null)) {
                this.SendPopupMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendPopupMessageOperationCompleted);
            }
            this.InvokeAsync("SendPopupMessage", new object[] {
                        nSenderPlatID,
                        nSenderUserID,
                        sReceiverPlatUserIds,
                        strUrl,
                        strAppCode,
                        strAppTitle,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strFromUserName,
                        strCustomInfo}, this.SendPopupMessageOperationCompleted, userState);
        }
        
        private void OnSendPopupMessageOperationCompleted(object arg) {
            if ((this.SendPopupMessageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendPopupMessageCompleted(this, new SendPopupMessageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendPopupMessageEx", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendPopupMessageEx(long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo, string strSubAppcode, string strDetailTitle) {
            object[] results = this.Invoke("SendPopupMessageEx", new object[] {
                        nSenderPlatID,
                        nSenderUserID,
                        sReceiverPlatUserIds,
                        strUrl,
                        strAppCode,
                        strAppTitle,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strFromUserName,
                        strCustomInfo,
                        strSubAppcode,
                        strDetailTitle});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendPopupMessageExAsync(long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo, string strSubAppcode, string strDetailTitle) {
            this.SendPopupMessageExAsync(nSenderPlatID, nSenderUserID, sReceiverPlatUserIds, strUrl, strAppCode, strAppTitle, nOnlineOnly, nReserveDays, strFromApp, strFromUserName, strCustomInfo, strSubAppcode, strDetailTitle, null);
        }
        
        /// <remarks/>
        public void SendPopupMessageExAsync(long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo, string strSubAppcode, string strDetailTitle, object userState) {
            if ((this.SendPopupMessageExOperationCompleted == null)) {
                this.SendPopupMessageExOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendPopupMessageExOperationCompleted);
            }
            this.InvokeAsync("SendPopupMessageEx", new object[] {
                        nSenderPlatID,
                        nSenderUserID,
                        sReceiverPlatUserIds,
                        strUrl,
                        strAppCode,
                        strAppTitle,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strFromUserName,
                        strCustomInfo,
                        strSubAppcode,
                        strDetailTitle}, this.SendPopupMessageExOperationCompleted, userState);
        }
        
        private void OnSendPopupMessageExOperationCompleted(object arg) {
            if ((this.SendPopupMessageExCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendPopupMessageExCompleted(this, new SendPopupMessageExCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendPopupMessageByUserCode_std", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendPopupMessageByUserCode_std(long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo) {
            object[] results = this.Invoke("SendPopupMessageByUserCode_std", new object[] {
                        nSenderPlatID,
                        nSenderUserCode,
                        sReceiverPlatUserIds,
                        strUrl,
                        strAppCode,
                        strAppTitle,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strFromUserName,
                        strCustomInfo});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendPopupMessageByUserCode_stdAsync(long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo) {
            this.SendPopupMessageByUserCode_stdAsync(nSenderPlatID, nSenderUserCode, sReceiverPlatUserIds, strUrl, strAppCode, strAppTitle, nOnlineOnly, nReserveDays, strFromApp, strFromUserName, strCustomInfo, null);
        }
        
        /// <remarks/>
        public void SendPopupMessageByUserCode_stdAsync(long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo, object userState) {
            if ((this.SendPopupMessageByUserCode_stdOperationCompleted == null)) {
                this.SendPopupMessageByUserCode_stdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendPopupMessageByUserCode_stdOperationCompleted);
            }
            this.InvokeAsync("SendPopupMessageByUserCode_std", new object[] {
                        nSenderPlatID,
                        nSenderUserCode,
                        sReceiverPlatUserIds,
                        strUrl,
                        strAppCode,
                        strAppTitle,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strFromUserName,
                        strCustomInfo}, this.SendPopupMessageByUserCode_stdOperationCompleted, userState);
        }
        
        private void OnSendPopupMessageByUserCode_stdOperationCompleted(object arg) {
            if ((this.SendPopupMessageByUserCode_stdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendPopupMessageByUserCode_stdCompleted(this, new SendPopupMessageByUserCode_stdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendPopupMessageByUserCode_stdEx", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendPopupMessageByUserCode_stdEx(long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo, string strSubAppcode, string strDetailTitle) {
            object[] results = this.Invoke("SendPopupMessageByUserCode_stdEx", new object[] {
                        nSenderPlatID,
                        nSenderUserCode,
                        sReceiverPlatUserIds,
                        strUrl,
                        strAppCode,
                        strAppTitle,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strFromUserName,
                        strCustomInfo,
                        strSubAppcode,
                        strDetailTitle});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendPopupMessageByUserCode_stdExAsync(long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo, string strSubAppcode, string strDetailTitle) {
            this.SendPopupMessageByUserCode_stdExAsync(nSenderPlatID, nSenderUserCode, sReceiverPlatUserIds, strUrl, strAppCode, strAppTitle, nOnlineOnly, nReserveDays, strFromApp, strFromUserName, strCustomInfo, strSubAppcode, strDetailTitle, null);
        }
        
        /// <remarks/>
        public void SendPopupMessageByUserCode_stdExAsync(long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo, string strSubAppcode, string strDetailTitle, object userState) {
            if ((this.SendPopupMessageByUserCode_stdExOperationCompleted == null)) {
                this.SendPopupMessageByUserCode_stdExOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendPopupMessageByUserCode_stdExOperationCompleted);
            }
            this.InvokeAsync("SendPopupMessageByUserCode_stdEx", new object[] {
                        nSenderPlatID,
                        nSenderUserCode,
                        sReceiverPlatUserIds,
                        strUrl,
                        strAppCode,
                        strAppTitle,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strFromUserName,
                        strCustomInfo,
                        strSubAppcode,
                        strDetailTitle}, this.SendPopupMessageByUserCode_stdExOperationCompleted, userState);
        }
        
        private void OnSendPopupMessageByUserCode_stdExOperationCompleted(object arg) {
            if ((this.SendPopupMessageByUserCode_stdExCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendPopupMessageByUserCode_stdExCompleted(this, new SendPopupMessageByUserCode_stdExCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendPopupMessageByUserCode", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendPopupMessageByUserCode(long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo) {
            object[] results = this.Invoke("SendPopupMessageByUserCode", new object[] {
                        nSenderPlatID,
                        nSenderUserCode,
                        sReceiverPlatUserIds,
                        strUrl,
                        strAppCode,
                        strAppTitle,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strFromUserName,
                        strCustomInfo});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendPopupMessageByUserCodeAsync(long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo) {
            this.SendPopupMessageByUserCodeAsync(nSenderPlatID, nSenderUserCode, sReceiverPlatUserIds, strUrl, strAppCode, strAppTitle, nOnlineOnly, nReserveDays, strFromApp, strFromUserName, strCustomInfo, null);
        }
        
        /// <remarks/>
        public void SendPopupMessageByUserCodeAsync(long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo, object userState) {
            if ((this.SendPopupMessageByUserCodeOperationCompleted == null)) {
                this.SendPopupMessageByUserCodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendPopupMessageByUserCodeOperationCompleted);
            }
            this.InvokeAsync("SendPopupMessageByUserCode", new object[] {
                        nSenderPlatID,
                        nSenderUserCode,
                        sReceiverPlatUserIds,
                        strUrl,
                        strAppCode,
                        strAppTitle,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strFromUserName,
                        strCustomInfo}, this.SendPopupMessageByUserCodeOperationCompleted, userState);
        }
        
        private void OnSendPopupMessageByUserCodeOperationCompleted(object arg) {
            if ((this.SendPopupMessageByUserCodeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendPopupMessageByUserCodeCompleted(this, new SendPopupMessageByUserCodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendPopupMessageByUserCodeEx", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendPopupMessageByUserCodeEx(long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo, string strSubAppcode, string strDetailTitle) {
            object[] results = this.Invoke("SendPopupMessageByUserCodeEx", new object[] {
                        nSenderPlatID,
                        nSenderUserCode,
                        sReceiverPlatUserIds,
                        strUrl,
                        strAppCode,
                        strAppTitle,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strFromUserName,
                        strCustomInfo,
                        strSubAppcode,
                        strDetailTitle});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendPopupMessageByUserCodeExAsync(long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo, string strSubAppcode, string strDetailTitle) {
            this.SendPopupMessageByUserCodeExAsync(nSenderPlatID, nSenderUserCode, sReceiverPlatUserIds, strUrl, strAppCode, strAppTitle, nOnlineOnly, nReserveDays, strFromApp, strFromUserName, strCustomInfo, strSubAppcode, strDetailTitle, null);
        }
        
        /// <remarks/>
        public void SendPopupMessageByUserCodeExAsync(long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo, string strSubAppcode, string strDetailTitle, object userState) {
            if ((this.SendPopupMessageByUserCodeExOperationCompleted == null)) {
                this.SendPopupMessageByUserCodeExOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendPopupMessageByUserCodeExOperationCompleted);
            }
            this.InvokeAsync("SendPopupMessageByUserCodeEx", new object[] {
                        nSenderPlatID,
                        nSenderUserCode,
                        sReceiverPlatUserIds,
                        strUrl,
                        strAppCode,
                        strAppTitle,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strFromUserName,
                        strCustomInfo,
                        strSubAppcode,
                        strDetailTitle}, this.SendPopupMessageByUserCodeExOperationCompleted, userState);
        }
        
        private void OnSendPopupMessageByUserCodeExOperationCompleted(object arg) {
            if ((this.SendPopupMessageByUserCodeExCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendPopupMessageByUserCodeExCompleted(this, new SendPopupMessageByUserCodeExCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendCommonMessage_std", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendCommonMessage_std(long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strContent, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strAppCode, string strFromUserName, string strCustomInfo) {
            object[] results = this.Invoke("SendCommonMessage_std", new object[] {
                        nSenderPlatID,
                        nSenderUserID,
                        sReceiverPlatUserIds,
                        strContent,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strAppCode,
                        strFromUserName,
                        strCustomInfo});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendCommonMessage_stdAsync(long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strContent, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strAppCode, string strFromUserName, string strCustomInfo) {
            this.SendCommonMessage_stdAsync(nSenderPlatID, nSenderUserID, sReceiverPlatUserIds, strContent, nOnlineOnly, nReserveDays, strFromApp, strAppCode, strFromUserName, strCustomInfo, null);
        }
        
        /// <remarks/>
        public void SendCommonMessage_stdAsync(long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strContent, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strAppCode, string strFromUserName, string strCustomInfo, object userState) {
            if ((this.SendCommonMessage_stdOperationCompleted == null)) {
                this.SendCommonMessage_stdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendCommonMessage_stdOperationCompleted);
            }
            this.InvokeAsync("SendCommonMessage_std", new object[] {
                        nSenderPlatID,
                        nSenderUserID,
                        sReceiverPlatUserIds,
                        strContent,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strAppCode,
                        strFromUserName,
                        strCustomInfo}, this.SendCommonMessage_stdOperationCompleted, userState);
        }
        
        private void OnSendCommonMessage_stdOperationCompleted(object arg) {
            if ((this.SendCommonMessage_stdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendCommonMessage_stdCompleted(this, new SendCommonMessage_stdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendCommonMessage", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendCommonMessage(long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strContent, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strAppCode, string strFromUserName, string strCustomInfo) {
            object[] results = this.Invoke("SendCommonMessage", new object[] {
                        nSenderPlatID,
                        nSenderUserID,
                        sReceiverPlatUserIds,
                        strContent,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strAppCode,
                        strFromUserName,
                        strCustomInfo});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendCommonMessageAsync(long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strContent, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strAppCode, string strFromUserName, string strCustomInfo) {
            this.SendCommonMessageAsync(nSenderPlatID, nSenderUserID, sReceiverPlatUserIds, strContent, nOnlineOnly, nReserveDays, strFromApp, strAppCode, strFromUserName, strCustomInfo, null);
        }
        
        /// <remarks/>
        public void SendCommonMessageAsync(long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strContent, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strAppCode, string strFromUserName, string strCustomInfo, object userState) {
            if ((this.SendCommonMessageOperationCompleted == null)) {
                this.SendCommonMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendCommonMessageOperationCompleted);
            }
            this.InvokeAsync("SendCommonMessage", new object[] {
                        nSenderPlatID,
                        nSenderUserID,
                        sReceiverPlatUserIds,
                        strContent,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strAppCode,
                        strFromUserName,
                        strCustomInfo}, this.SendCommonMessageOperationCompleted, userState);
        }
        
        private void OnSendCommonMessageOperationCompleted(object arg) {
            if ((this.SendCommonMessageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendCommonMessageCompleted(this, new SendCommonMessageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendCommonMessageByUserCode_std", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendCommonMessageByUserCode_std(long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strContent, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strAppCode, string strFromUserName, string strCustomInfo) {
            object[] results = this.Invoke("SendCommonMessageByUserCode_std", new object[] {
                        nSenderPlatID,
                        nSenderUserCode,
                        sReceiverPlatUserIds,
                        strContent,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strAppCode,
                        strFromUserName,
                        strCustomInfo});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendCommonMessageByUserCode_stdAsync(long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strContent, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strAppCode, string strFromUserName, string strCustomInfo) {
            this.SendCommonMessageByUserCode_stdAsync(nSenderPlatID, nSenderUserCode, sReceiverPlatUserIds, strContent, nOnlineOnly, nReserveDays, strFromApp, strAppCode, strFromUserName, strCustomInfo, null);
        }
        
        /// <remarks/>
        public void SendCommonMessageByUserCode_stdAsync(long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strContent, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strAppCode, string strFromUserName, string strCustomInfo, object userState) {
            if ((this.SendCommonMessageByUserCode_stdOperationCompleted == null)) {
                this.SendCommonMessageByUserCode_stdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendCommonMessageByUserCode_stdOperationCompleted);
            }
            this.InvokeAsync("SendCommonMessageByUserCode_std", new object[] {
                        nSenderPlatID,
                        nSenderUserCode,
                        sReceiverPlatUserIds,
                        strContent,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strAppCode,
                        strFromUserName,
                        strCustomInfo}, this.SendCommonMessageByUserCode_stdOperationCompleted, userState);
        }
        
        private void OnSendCommonMessageByUserCode_stdOperationCompleted(object arg) {
            if ((this.SendCommonMessageByUserCode_stdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendCommonMessageByUserCode_stdCompleted(this, new SendCommonMessageByUserCode_stdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendCommonMessageByUserCode", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendCommonMessageByUserCode(long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strContent, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strAppCode, string strFromUserName, string strCustomInfo) {
            object[] results = this.Invoke("SendCommonMessageByUserCode", new object[] {
                        nSenderPlatID,
                        nSenderUserCode,
                        sReceiverPlatUserIds,
                        strContent,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strAppCode,
                        strFromUserName,
                        strCustomInfo});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendCommonMessageByUserCodeAsync(long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strContent, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strAppCode, string strFromUserName, string strCustomInfo) {
            this.SendCommonMessageByUserCodeAsync(nSenderPlatID, nSenderUserCode, sReceiverPlatUserIds, strContent, nOnlineOnly, nReserveDays, strFromApp, strAppCode, strFromUserName, strCustomInfo, null);
        }
        
        /// <remarks/>
        public void SendCommonMessageByUserCodeAsync(long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strContent, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strAppCode, string strFromUserName, string strCustomInfo, object userState) {
            if ((this.SendCommonMessageByUserCodeOperationCompleted == null)) {
                this.SendCommonMessageByUserCodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendCommonMessageByUserCodeOperationCompleted);
            }
            this.InvokeAsync("SendCommonMessageByUserCode", new object[] {
                        nSenderPlatID,
                        nSenderUserCode,
                        sReceiverPlatUserIds,
                        strContent,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strAppCode,
                        strFromUserName,
                        strCustomInfo}, this.SendCommonMessageByUserCodeOperationCompleted, userState);
        }
        
        private void OnSendCommonMessageByUserCodeOperationCompleted(object arg) {
            if ((this.SendCommonMessageByUserCodeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendCommonMessageByUserCodeCompleted(this, new SendCommonMessageByUserCodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendCountChangeMessage", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendCountChangeMessage(long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strAppCode, string strCustomInfo) {
            object[] results = this.Invoke("SendCountChangeMessage", new object[] {
                        nSenderPlatID,
                        nSenderUserID,
                        sReceiverPlatUserIds,
                        strAppCode,
                        strCustomInfo});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendCountChangeMessageAsync(long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strAppCode, string strCustomInfo) {
            this.SendCountChangeMessageAsync(nSenderPlatID, nSenderUserID, sReceiverPlatUserIds, strAppCode, strCustomInfo, null);
        }
        
        /// <remarks/>
        public void SendCountChangeMessageAsync(long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strAppCode, string strCustomInfo, object userState) {
            if ((this.SendCountChangeMessageOperationCompleted == null)) {
                this.SendCountChangeMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendCountChangeMessageOperationCompleted);
            }
            this.InvokeAsync("SendCountChangeMessage", new object[] {
                        nSenderPlatID,
                        nSenderUserID,
                        sReceiverPlatUserIds,
                        strAppCode,
                        strCustomInfo}, this.SendCountChangeMessageOperationCompleted, userState);
        }
        
        private void OnSendCountChangeMessageOperationCompleted(object arg) {
            if ((this.SendCountChangeMessageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendCountChangeMessageCompleted(this, new SendCountChangeMessageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendCountChangeMessage_std", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendCountChangeMessage_std(long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strAppCode, string strCustomInfo) {
            object[] results = this.Invoke("SendCountChangeMessage_std", new object[] {
                        nSenderPlatID,
                        nSenderUserID,
                        sReceiverPlatUserIds,
                        strAppCode,
                        strCustomInfo});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendCountChangeMessage_stdAsync(long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strAppCode, string strCustomInfo) {
            this.SendCountChangeMessage_stdAsync(nSenderPlatID, nSenderUserID, sReceiverPlatUserIds, strAppCode, strCustomInfo, null);
        }
        
        /// <remarks/>
        public void SendCountChangeMessage_stdAsync(long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strAppCode, string strCustomInfo, object userState) {
            if ((this.SendCountChangeMessage_stdOperationCompleted == null)) {
                this.SendCountChangeMessage_stdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendCountChangeMessage_stdOperationCompleted);
            }
            this.InvokeAsync("SendCountChangeMessage_std", new object[] {
                        nSenderPlatID,
                        nSenderUserID,
                        sReceiverPlatUserIds,
                        strAppCode,
                        strCustomInfo}, this.SendCountChangeMessage_stdOperationCompleted, userState);
        }
        
        private void OnSendCountChangeMessage_stdOperationCompleted(object arg) {
            if ((this.SendCountChangeMessage_stdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendCountChangeMessage_stdCompleted(this, new SendCountChangeMessage_stdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendCountChangeMessageByCode", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendCountChangeMessageByCode(long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strAppCode, string strCustomInfo) {
            object[] results = this.Invoke("SendCountChangeMessageByCode", new object[] {
                        nSenderPlatID,
                        nSenderUserCode,
                        sReceiverPlatUserIds,
                        strAppCode,
                        strCustomInfo});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendCountChangeMessageByCodeAsync(long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strAppCode, string strCustomInfo) {
            this.SendCountChangeMessageByCodeAsync(nSenderPlatID, nSenderUserCode, sReceiverPlatUserIds, strAppCode, strCustomInfo, null);
        }
        
        /// <remarks/>
        public void SendCountChangeMessageByCodeAsync(long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strAppCode, string strCustomInfo, object userState) {
            if ((this.SendCountChangeMessageByCodeOperationCompleted == null)) {
                this.SendCountChangeMessageByCodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendCountChangeMessageByCodeOperationCompleted);
            }
            this.InvokeAsync("SendCountChangeMessageByCode", new object[] {
                        nSenderPlatID,
                        nSenderUserCode,
                        sReceiverPlatUserIds,
                        strAppCode,
                        strCustomInfo}, this.SendCountChangeMessageByCodeOperationCompleted, userState);
        }
        
        private void OnSendCountChangeMessageByCodeOperationCompleted(object arg) {
            if ((this.SendCountChangeMessageByCodeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendCountChangeMessageByCodeCompleted(this, new SendCountChangeMessageByCodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendCountChangeMessageByCode_std", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendCountChangeMessageByCode_std(long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strAppCode, string strCustomInfo) {
            object[] results = this.Invoke("SendCountChangeMessageByCode_std", new object[] {
                        nSenderPlatID,
                        nSenderUserCode,
                        sReceiverPlatUserIds,
                        strAppCode,
                        strCustomInfo});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendCountChangeMessageByCode_stdAsync(long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strAppCode, string strCustomInfo) {
            this.SendCountChangeMessageByCode_stdAsync(nSenderPlatID, nSenderUserCode, sReceiverPlatUserIds, strAppCode, strCustomInfo, null);
        }
        
        /// <remarks/>
        public void SendCountChangeMessageByCode_stdAsync(long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strAppCode, string strCustomInfo, object userState) {
            if ((this.SendCountChangeMessageByCode_stdOperationCompleted == null)) {
                this.SendCountChangeMessageByCode_stdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendCountChangeMessageByCode_stdOperationCompleted);
            }
            this.InvokeAsync("SendCountChangeMessageByCode_std", new object[] {
                        nSenderPlatID,
                        nSenderUserCode,
                        sReceiverPlatUserIds,
                        strAppCode,
                        strCustomInfo}, this.SendCountChangeMessageByCode_stdOperationCompleted, userState);
        }
        
        private void OnSendCountChangeMessageByCode_stdOperationCompleted(object arg) {
            if ((this.SendCountChangeMessageByCode_stdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendCountChangeMessageByCode_stdCompleted(this, new SendCountChangeMessageByCode_stdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendPopupMessageByProcStr_std", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendPopupMessageByProcStr_std(string sProcStr, long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo) {
            object[] results = this.Invoke("SendPopupMessageByProcStr_std", new object[] {
                        sProcStr,
                        nSenderPlatID,
                        nSenderUserID,
                        sReceiverPlatUserIds,
                        strUrl,
                        strAppCode,
                        strAppTitle,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strFromUserName,
                        strCustomInfo});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendPopupMessageByProcStr_stdAsync(string sProcStr, long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo) {
            this.SendPopupMessageByProcStr_stdAsync(sProcStr, nSenderPlatID, nSenderUserID, sReceiverPlatUserIds, strUrl, strAppCode, strAppTitle, nOnlineOnly, nReserveDays, strFromApp, strFromUserName, strCustomInfo, null);
        }
        
        /// <remarks/>
        public void SendPopupMessageByProcStr_stdAsync(string sProcStr, long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo, object userState) {
            if ((this.SendPopupMessageByProcStr_stdOperationCompleted == null)) {
                this.SendPopupMessageByProcStr_stdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendPopupMessageByProcStr_stdOperationCompleted);
            }
            this.InvokeAsync("SendPopupMessageByProcStr_std", new object[] {
                        sProcStr,
                        nSenderPlatID,
                        nSenderUserID,
                        sReceiverPlatUserIds,
                        strUrl,
                        strAppCode,
                        strAppTitle,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strFromUserName,
                        strCustomInfo}, this.SendPopupMessageByProcStr_stdOperationCompleted, userState);
        }
        
        private void OnSendPopupMessageByProcStr_stdOperationCompleted(object arg) {
            if ((this.SendPopupMessageByProcStr_stdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendPopupMessageByProcStr_stdCompleted(this, new SendPopupMessageByProcStr_stdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendPopupMessageByProcStr_stdEx", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendPopupMessageByProcStr_stdEx(string sProcStr, long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo, string strSubAppcode, string strDetailTitle) {
            object[] results = this.Invoke("SendPopupMessageByProcStr_stdEx", new object[] {
                        sProcStr,
                        nSenderPlatID,
                        nSenderUserID,
                        sReceiverPlatUserIds,
                        strUrl,
                        strAppCode,
                        strAppTitle,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strFromUserName,
                        strCustomInfo,
                        strSubAppcode,
                        strDetailTitle});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendPopupMessageByProcStr_stdExAsync(string sProcStr, long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo, string strSubAppcode, string strDetailTitle) {
            this.SendPopupMessageByProcStr_stdExAsync(sProcStr, nSenderPlatID, nSenderUserID, sReceiverPlatUserIds, strUrl, strAppCode, strAppTitle, nOnlineOnly, nReserveDays, strFromApp, strFromUserName, strCustomInfo, strSubAppcode, strDetailTitle, null);
        }
        
        /// <remarks/>
        public void SendPopupMessageByProcStr_stdExAsync(string sProcStr, long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo, string strSubAppcode, string strDetailTitle, object userState) {
            if ((this.SendPopupMessageByProcStr_stdExOperationCompleted == null)) {
                this.SendPopupMessageByProcStr_stdExOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendPopupMessageByProcStr_stdExOperationCompleted);
            }
            this.InvokeAsync("SendPopupMessageByProcStr_stdEx", new object[] {
                        sProcStr,
                        nSenderPlatID,
                        nSenderUserID,
                        sReceiverPlatUserIds,
                        strUrl,
                        strAppCode,
                        strAppTitle,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strFromUserName,
                        strCustomInfo,
                        strSubAppcode,
                        strDetailTitle}, this.SendPopupMessageByProcStr_stdExOperationCompleted, userState);
        }
        
        private void OnSendPopupMessageByProcStr_stdExOperationCompleted(object arg) {
            if ((this.SendPopupMessageByProcStr_stdExCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendPopupMessageByProcStr_stdExCompleted(this, new SendPopupMessageByProcStr_stdExCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendPopupMessageByProcStr", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendPopupMessageByProcStr(string sProcStr, long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo) {
            object[] results = this.Invoke("SendPopupMessageByProcStr", new object[] {
                        sProcStr,
                        nSenderPlatID,
                        nSenderUserID,
                        sReceiverPlatUserIds,
                        strUrl,
                        strAppCode,
                        strAppTitle,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strFromUserName,
                        strCustomInfo});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendPopupMessageByProcStrAsync(string sProcStr, long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo) {
            this.SendPopupMessageByProcStrAsync(sProcStr, nSenderPlatID, nSenderUserID, sReceiverPlatUserIds, strUrl, strAppCode, strAppTitle, nOnlineOnly, nReserveDays, strFromApp, strFromUserName, strCustomInfo, null);
        }
        
        /// <remarks/>
        public void SendPopupMessageByProcStrAsync(string sProcStr, long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo, object userState) {
            if ((this.SendPopupMessageByProcStrOperationCompleted == null)) {
                this.SendPopupMessageByProcStrOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendPopupMessageByProcStrOperationCompleted);
            }
            this.InvokeAsync("SendPopupMessageByProcStr", new object[] {
                        sProcStr,
                        nSenderPlatID,
                        nSenderUserID,
                        sReceiverPlatUserIds,
                        strUrl,
                        strAppCode,
                        strAppTitle,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strFromUserName,
                        strCustomInfo}, this.SendPopupMessageByProcStrOperationCompleted, userState);
        }
        
        private void OnSendPopupMessageByProcStrOperationCompleted(object arg) {
            if ((this.SendPopupMessageByProcStrCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendPopupMessageByProcStrCompleted(this, new SendPopupMessageByProcStrCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendPopupMessageByProcStrEx", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendPopupMessageByProcStrEx(string sProcStr, long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo, string strSubAppcode, string strDetailTitle) {
            object[] results = this.Invoke("SendPopupMessageByProcStrEx", new object[] {
                        sProcStr,
                        nSenderPlatID,
                        nSenderUserID,
                        sReceiverPlatUserIds,
                        strUrl,
                        strAppCode,
                        strAppTitle,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strFromUserName,
                        strCustomInfo,
                        strSubAppcode,
                        strDetailTitle});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendPopupMessageByProcStrExAsync(string sProcStr, long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo, string strSubAppcode, string strDetailTitle) {
            this.SendPopupMessageByProcStrExAsync(sProcStr, nSenderPlatID, nSenderUserID, sReceiverPlatUserIds, strUrl, strAppCode, strAppTitle, nOnlineOnly, nReserveDays, strFromApp, strFromUserName, strCustomInfo, strSubAppcode, strDetailTitle, null);
        }
        
        /// <remarks/>
        public void SendPopupMessageByProcStrExAsync(string sProcStr, long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo, string strSubAppcode, string strDetailTitle, object userState) {
            if ((this.SendPopupMessageByProcStrExOperationCompleted == null)) {
                this.SendPopupMessageByProcStrExOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendPopupMessageByProcStrExOperationCompleted);
            }
            this.InvokeAsync("SendPopupMessageByProcStrEx", new object[] {
                        sProcStr,
                        nSenderPlatID,
                        nSenderUserID,
                        sReceiverPlatUserIds,
                        strUrl,
                        strAppCode,
                        strAppTitle,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strFromUserName,
                        strCustomInfo,
                        strSubAppcode,
                        strDetailTitle}, this.SendPopupMessageByProcStrExOperationCompleted, userState);
        }
        
        private void OnSendPopupMessageByProcStrExOperationCompleted(object arg) {
            if ((this.SendPopupMessageByProcStrExCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendPopupMessageByProcStrExCompleted(this, new SendPopupMessageByProcStrExCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendPopupMessageByUserCodeProcStr_std", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendPopupMessageByUserCodeProcStr_std(string sProcStr, long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo) {
            object[] results = this.Invoke("SendPopupMessageByUserCodeProcStr_std", new object[] {
                        sProcStr,
                        nSenderPlatID,
                        nSenderUserCode,
                        sReceiverPlatUserIds,
                        strUrl,
                        strAppCode,
                        strAppTitle,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strFromUserName,
                        strCustomInfo});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendPopupMessageByUserCodeProcStr_stdAsync(string sProcStr, long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo) {
            this.SendPopupMessageByUserCodeProcStr_stdAsync(sProcStr, nSenderPlatID, nSenderUserCode, sReceiverPlatUserIds, strUrl, strAppCode, strAppTitle, nOnlineOnly, nReserveDays, strFromApp, strFromUserName, strCustomInfo, null);
        }
        
        /// <remarks/>
        public void SendPopupMessageByUserCodeProcStr_stdAsync(string sProcStr, long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo, object userState) {
            if ((this.SendPopupMessageByUserCodeProcStr_stdOperationCompleted == null)) {
                this.SendPopupMessageByUserCodeProcStr_stdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendPopupMessageByUserCodeProcStr_stdOperationCompleted);
            }
            this.InvokeAsync("SendPopupMessageByUserCodeProcStr_std", new object[] {
                        sProcStr,
                        nSenderPlatID,
                        nSenderUserCode,
                        sReceiverPlatUserIds,
                        strUrl,
                        strAppCode,
                        strAppTitle,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strFromUserName,
                        strCustomInfo}, this.SendPopupMessageByUserCodeProcStr_stdOperationCompleted, userState);
        }
        
        private void OnSendPopupMessageByUserCodeProcStr_stdOperationCompleted(object arg) {
            if ((this.SendPopupMessageByUserCodeProcStr_stdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendPopupMessageByUserCodeProcStr_stdCompleted(this, new SendPopupMessageByUserCodeProcStr_stdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendPopupMessageByUserCodeProcStr_stdEx", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendPopupMessageByUserCodeProcStr_stdEx(string sProcStr, long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo, string strSubAppcode, string strDetailTitle) {
            object[] results = this.Invoke("SendPopupMessageByUserCodeProcStr_stdEx", new object[] {
                        sProcStr,
                        nSenderPlatID,
                        nSenderUserCode,
                        sReceiverPlatUserIds,
                        strUrl,
                        strAppCode,
                        strAppTitle,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strFromUserName,
                        strCustomInfo,
                        strSubAppcode,
                        strDetailTitle});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendPopupMessageByUserCodeProcStr_stdExAsync(string sProcStr, long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo, string strSubAppcode, string strDetailTitle) {
            this.SendPopupMessageByUserCodeProcStr_stdExAsync(sProcStr, nSenderPlatID, nSenderUserCode, sReceiverPlatUserIds, strUrl, strAppCode, strAppTitle, nOnlineOnly, nReserveDays, strFromApp, strFromUserName, strCustomInfo, strSubAppcode, strDetailTitle, null);
        }
        
        /// <remarks/>
        public void SendPopupMessageByUserCodeProcStr_stdExAsync(string sProcStr, long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo, string strSubAppcode, string strDetailTitle, object userState) {
            if ((this.SendPopupMessageByUserCodeProcStr_stdExOperationCompleted == null)) {
                this.SendPopupMessageByUserCodeProcStr_stdExOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendPopupMessageByUserCodeProcStr_stdExOperationCompleted);
            }
            this.InvokeAsync("SendPopupMessageByUserCodeProcStr_stdEx", new object[] {
                        sProcStr,
                        nSenderPlatID,
                        nSenderUserCode,
                        sReceiverPlatUserIds,
                        strUrl,
                        strAppCode,
                        strAppTitle,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strFromUserName,
                        strCustomInfo,
                        strSubAppcode,
                        strDetailTitle}, this.SendPopupMessageByUserCodeProcStr_stdExOperationCompleted, userState);
        }
        
        private void OnSendPopupMessageByUserCodeProcStr_stdExOperationCompleted(object arg) {
            if ((this.SendPopupMessageByUserCodeProcStr_stdExCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendPopupMessageByUserCodeProcStr_stdExCompleted(this, new SendPopupMessageByUserCodeProcStr_stdExCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendPopupMessageByUserCodeProcStr", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendPopupMessageByUserCodeProcStr(string sProcStr, long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo) {
            object[] results = this.Invoke("SendPopupMessageByUserCodeProcStr", new object[] {
                        sProcStr,
                        nSenderPlatID,
                        nSenderUserCode,
                        sReceiverPlatUserIds,
                        strUrl,
                        strAppCode,
                        strAppTitle,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strFromUserName,
                        strCustomInfo});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendPopupMessageByUserCodeProcStrAsync(string sProcStr, long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo) {
            this.SendPopupMessageByUserCodeProcStrAsync(sProcStr, nSenderPlatID, nSenderUserCode, sReceiverPlatUserIds, strUrl, strAppCode, strAppTitle, nOnlineOnly, nReserveDays, strFromApp, strFromUserName, strCustomInfo, null);
        }
        
        /// <remarks/>
        public void SendPopupMessageByUserCodeProcStrAsync(string sProcStr, long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo, object userState) {
            if ((this.SendPopupMessageByUserCodeProcStrOperationCompleted == null)) {
                this.SendPopupMessageByUserCodeProcStrOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendPopupMessageByUserCodeProcStrOperationCompleted);
            }
            this.InvokeAsync("SendPopupMessageByUserCodeProcStr", new object[] {
                        sProcStr,
                        nSenderPlatID,
                        nSenderUserCode,
                        sReceiverPlatUserIds,
                        strUrl,
                        strAppCode,
                        strAppTitle,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strFromUserName,
                        strCustomInfo}, this.SendPopupMessageByUserCodeProcStrOperationCompleted, userState);
        }
        
        private void OnSendPopupMessageByUserCodeProcStrOperationCompleted(object arg) {
            if ((this.SendPopupMessageByUserCodeProcStrCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendPopupMessageByUserCodeProcStrCompleted(this, new SendPopupMessageByUserCodeProcStrCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendPopupMessageByUserCodeProcStrEx", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendPopupMessageByUserCodeProcStrEx(string sProcStr, long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo, string strSubAppcode, string strDetailTitle) {
            object[] results = this.Invoke("SendPopupMessageByUserCodeProcStrEx", new object[] {
                        sProcStr,
                        nSenderPlatID,
                        nSenderUserCode,
                        sReceiverPlatUserIds,
                        strUrl,
                        strAppCode,
                        strAppTitle,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strFromUserName,
                        strCustomInfo,
                        strSubAppcode,
                        strDetailTitle});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendPopupMessageByUserCodeProcStrExAsync(string sProcStr, long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo, string strSubAppcode, string strDetailTitle) {
            this.SendPopupMessageByUserCodeProcStrExAsync(sProcStr, nSenderPlatID, nSenderUserCode, sReceiverPlatUserIds, strUrl, strAppCode, strAppTitle, nOnlineOnly, nReserveDays, strFromApp, strFromUserName, strCustomInfo, strSubAppcode, strDetailTitle, null);
        }
        
        /// <remarks/>
        public void SendPopupMessageByUserCodeProcStrExAsync(string sProcStr, long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strUrl, string strAppCode, string strAppTitle, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strFromUserName, string strCustomInfo, string strSubAppcode, string strDetailTitle, object userState) {
            if ((this.SendPopupMessageByUserCodeProcStrExOperationCompleted == null)) {
                this.SendPopupMessageByUserCodeProcStrExOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendPopupMessageByUserCodeProcStrExOperationCompleted);
            }
            this.InvokeAsync("SendPopupMessageByUserCodeProcStrEx", new object[] {
                        sProcStr,
                        nSenderPlatID,
                        nSenderUserCode,
                        sReceiverPlatUserIds,
                        strUrl,
                        strAppCode,
                        strAppTitle,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strFromUserName,
                        strCustomInfo,
                        strSubAppcode,
                        strDetailTitle}, this.SendPopupMessageByUserCodeProcStrExOperationCompleted, userState);
        }
        
        private void OnSendPopupMessageByUserCodeProcStrExOperationCompleted(object arg) {
            if ((this.SendPopupMessageByUserCodeProcStrExCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendPopupMessageByUserCodeProcStrExCompleted(this, new SendPopupMessageByUserCodeProcStrExCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendCommonMessageByProcStr_std", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendCommonMessageByProcStr_std(string sProcStr, long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strContent, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strAppCode, string strFromUserName, string strCustomInfo) {
            object[] results = this.Invoke("SendCommonMessageByProcStr_std", new object[] {
                        sProcStr,
                        nSenderPlatID,
                        nSenderUserID,
                        sReceiverPlatUserIds,
                        strContent,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strAppCode,
                        strFromUserName,
                        strCustomInfo});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendCommonMessageByProcStr_stdAsync(string sProcStr, long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strContent, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strAppCode, string strFromUserName, string strCustomInfo) {
            this.SendCommonMessageByProcStr_stdAsync(sProcStr, nSenderPlatID, nSenderUserID, sReceiverPlatUserIds, strContent, nOnlineOnly, nReserveDays, strFromApp, strAppCode, strFromUserName, strCustomInfo, null);
        }
        
        /// <remarks/>
        public void SendCommonMessageByProcStr_stdAsync(string sProcStr, long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strContent, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strAppCode, string strFromUserName, string strCustomInfo, object userState) {
            if ((this.SendCommonMessageByProcStr_stdOperationCompleted == null)) {
                this.SendCommonMessageByProcStr_stdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendCommonMessageByProcStr_stdOperationCompleted);
            }
            this.InvokeAsync("SendCommonMessageByProcStr_std", new object[] {
                        sProcStr,
                        nSenderPlatID,
                        nSenderUserID,
                        sReceiverPlatUserIds,
                        strContent,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strAppCode,
                        strFromUserName,
                        strCustomInfo}, this.SendCommonMessageByProcStr_stdOperationCompleted, userState);
        }
        
        private void OnSendCommonMessageByProcStr_stdOperationCompleted(object arg) {
            if ((this.SendCommonMessageByProcStr_stdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendCommonMessageByProcStr_stdCompleted(this, new SendCommonMessageByProcStr_stdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendCommonMessageByProcStr", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendCommonMessageByProcStr(string sProcStr, long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strContent, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strAppCode, string strFromUserName, string strCustomInfo) {
            object[] results = this.Invoke("SendCommonMessageByProcStr", new object[] {
                        sProcStr,
                        nSenderPlatID,
                        nSenderUserID,
                        sReceiverPlatUserIds,
                        strContent,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strAppCode,
                        strFromUserName,
                        strCustomInfo});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendCommonMessageByProcStrAsync(string sProcStr, long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strContent, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strAppCode, string strFromUserName, string strCustomInfo) {
            this.SendCommonMessageByProcStrAsync(sProcStr, nSenderPlatID, nSenderUserID, sReceiverPlatUserIds, strContent, nOnlineOnly, nReserveDays, strFromApp, strAppCode, strFromUserName, strCustomInfo, null);
        }
        
        /// <remarks/>
        public void SendCommonMessageByProcStrAsync(string sProcStr, long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strContent, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strAppCode, string strFromUserName, string strCustomInfo, object userState) {
            if ((this.SendCommonMessageByProcStrOperationCompleted == null)) {
                this.SendCommonMessageByProcStrOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendCommonMessageByProcStrOperationCompleted);
            }
            this.InvokeAsync("SendCommonMessageByProcStr", new object[] {
                        sProcStr,
                        nSenderPlatID,
                        nSenderUserID,
                        sReceiverPlatUserIds,
                        strContent,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strAppCode,
                        strFromUserName,
                        strCustomInfo}, this.SendCommonMessageByProcStrOperationCompleted, userState);
        }
        
        private void OnSendCommonMessageByProcStrOperationCompleted(object arg) {
            if ((this.SendCommonMessageByProcStrCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendCommonMessageByProcStrCompleted(this, new SendCommonMessageByProcStrCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendCommonMessageByUserCodeProcStr_std", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendCommonMessageByUserCodeProcStr_std(string sProcStr, long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strContent, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strAppCode, string strFromUserName, string strCustomInfo) {
            object[] results = this.Invoke("SendCommonMessageByUserCodeProcStr_std", new object[] {
                        sProcStr,
                        nSenderPlatID,
                        nSenderUserCode,
                        sReceiverPlatUserIds,
                        strContent,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strAppCode,
                        strFromUserName,
                        strCustomInfo});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendCommonMessageByUserCodeProcStr_stdAsync(string sProcStr, long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strContent, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strAppCode, string strFromUserName, string strCustomInfo) {
            this.SendCommonMessageByUserCodeProcStr_stdAsync(sProcStr, nSenderPlatID, nSenderUserCode, sReceiverPlatUserIds, strContent, nOnlineOnly, nReserveDays, strFromApp, strAppCode, strFromUserName, strCustomInfo, null);
        }
        
        /// <remarks/>
        public void SendCommonMessageByUserCodeProcStr_stdAsync(string sProcStr, long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strContent, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strAppCode, string strFromUserName, string strCustomInfo, object userState) {
            if ((this.SendCommonMessageByUserCodeProcStr_stdOperationCompleted == null)) {
                this.SendCommonMessageByUserCodeProcStr_stdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendCommonMessageByUserCodeProcStr_stdOperationCompleted);
            }
            this.InvokeAsync("SendCommonMessageByUserCodeProcStr_std", new object[] {
                        sProcStr,
                        nSenderPlatID,
                        nSenderUserCode,
                        sReceiverPlatUserIds,
                        strContent,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strAppCode,
                        strFromUserName,
                        strCustomInfo}, this.SendCommonMessageByUserCodeProcStr_stdOperationCompleted, userState);
        }
        
        private void OnSendCommonMessageByUserCodeProcStr_stdOperationCompleted(object arg) {
            if ((this.SendCommonMessageByUserCodeProcStr_stdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendCommonMessageByUserCodeProcStr_stdCompleted(this, new SendCommonMessageByUserCodeProcStr_stdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendCommonMessageByUserCodeProcStr", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendCommonMessageByUserCodeProcStr(string sProcStr, long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strContent, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strAppCode, string strFromUserName, string strCustomInfo) {
            object[] results = this.Invoke("SendCommonMessageByUserCodeProcStr", new object[] {
                        sProcStr,
                        nSenderPlatID,
                        nSenderUserCode,
                        sReceiverPlatUserIds,
                        strContent,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strAppCode,
                        strFromUserName,
                        strCustomInfo});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendCommonMessageByUserCodeProcStrAsync(string sProcStr, long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strContent, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strAppCode, string strFromUserName, string strCustomInfo) {
            this.SendCommonMessageByUserCodeProcStrAsync(sProcStr, nSenderPlatID, nSenderUserCode, sReceiverPlatUserIds, strContent, nOnlineOnly, nReserveDays, strFromApp, strAppCode, strFromUserName, strCustomInfo, null);
        }
        
        /// <remarks/>
        public void SendCommonMessageByUserCodeProcStrAsync(string sProcStr, long nSenderPlatID, string nSenderUserCode, string sReceiverPlatUserIds, string strContent, byte nOnlineOnly, byte nReserveDays, string strFromApp, string strAppCode, string strFromUserName, string strCustomInfo, object userState) {
            if ((this.SendCommonMessageByUserCodeProcStrOperationCompleted == null)) {
                this.SendCommonMessageByUserCodeProcStrOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendCommonMessageByUserCodeProcStrOperationCompleted);
            }
            this.InvokeAsync("SendCommonMessageByUserCodeProcStr", new object[] {
                        sProcStr,
                        nSenderPlatID,
                        nSenderUserCode,
                        sReceiverPlatUserIds,
                        strContent,
                        nOnlineOnly,
                        nReserveDays,
                        strFromApp,
                        strAppCode,
                        strFromUserName,
                        strCustomInfo}, this.SendCommonMessageByUserCodeProcStrOperationCompleted, userState);
        }
        
        private void OnSendCommonMessageByUserCodeProcStrOperationCompleted(object arg) {
            if ((this.SendCommonMessageByUserCodeProcStrCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendCommonMessageByUserCodeProcStrCompleted(this, new SendCommonMessageByUserCodeProcStrCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendCountChangeMessageByProcStr", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendCountChangeMessageByProcStr(string sProcStr, long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strAppCode, string strCustomInfo) {
            object[] results = this.Invoke("SendCountChangeMessageByProcStr", new object[] {
                        sProcStr,
                        nSenderPlatID,
                        nSenderUserID,
                        sReceiverPlatUserIds,
                        strAppCode,
                        strCustomInfo});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendCountChangeMessageByProcStrAsync(string sProcStr, long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strAppCode, string strCustomInfo) {
            this.SendCountChangeMessageByProcStrAsync(sProcStr, nSenderPlatID, nSenderUserID, sReceiverPlatUserIds, strAppCode, strCustomInfo, null);
        }
        
        /// <remarks/>
        public void SendCountChangeMessageByProcStrAsync(string sProcStr, long nSenderPlatID, long nSenderUserID, string sReceiverPlatUserIds, string strAppCode, string strCustomInfo, object userState) {
            if ((this.SendCountChangeMessageByProcStrOperationCompleted == null)) {
                this.SendCountChangeMessageByProcStrOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendCountChangeMessageByProcStrOperationCompleted);
            }
            this.InvokeAsync("SendCountChangeMessageByProcStr", new object[] {
                        sProcStr,
                        nSenderPlatID,
                        nSenderUserID,
                        sReceiverPlatUserIds,
                        strAppCode,
                        strCustomInfo}, this.SendCountChangeMessageByProcStrOperationCompleted, userState);
        }
        
        private void OnSendCountChangeMessageByProcStrOperationCompleted(object arg) {
            if ((this.SendCountChangeMessageByProcStrCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendCountChangeMessageByProcStrCompleted(this, new SendCountChangeMessageByProcStrCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DBMsgCancel", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DBMsgCancel(string strCustomInfo, string strAppCode) {
            object[] results = this.Invoke("DBMsgCancel", new object[] {
                        strCustomInfo,
                        strAppCode});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DBMsgCancelAsync(string strCustomInfo, string strAppCode) {
            this.DBMsgCancelAsync(strCustomInfo, strAppCode, null);
        }
        
        /// <remarks/>
        public void DBMsgCancelAsync(string strCustomInfo, string strAppCode, object userState) {
            if ((this.DBMsgCancelOperationCompleted == null)) {
                this.DBMsgCancelOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDBMsgCancelOperationCompleted);
            }
            this.InvokeAsync("DBMsgCancel", new object[] {
                        strCustomInfo,
                        strAppCode}, this.DBMsgCancelOperationCompleted, userState);
        }
        
        private void OnDBMsgCancelOperationCompleted(object arg) {
            if ((this.DBMsgCancelCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DBMsgCancelCompleted(this, new DBMsgCancelCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
