namespace JalriMex.ApplicationServices.OAService {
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
    [System.Web.Services.WebServiceBindingAttribute(Name="ICUObjSoap", Namespace="http://tempuri.org/")]
    public class ICUObj : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public ICUObj() {
            this.Url = global::JalriMex.ApplicationServices.Properties.Settings.Default.JalriMex_ApplicationServices_OAService_ICUObj;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendICUMsgByCode", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int SendICUMsgByCode(string strFromUserCode, string strTitle, int nMsgType, int nAppID, string strContent, string strAppName, string[] strToUserCodes, ref string strICU, byte bSendSMS) {
            object[] results = this.Invoke("SendICUMsgByCode", new object[] {
                        strFromUserCode,
                        strTitle,
                        nMsgType,
                        nAppID,
                        strContent,
                        strAppName,
                        strToUserCodes,
                        strICU,
                        bSendSMS});
            strICU = ((string)(results[1]));
            return ((int)(results[0]));
        }
    }
}
