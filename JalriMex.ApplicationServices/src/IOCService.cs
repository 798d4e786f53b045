/*
 * Talks to an OC messaging web service through a generated MessageWS client. One method sends a
 * single message from the sender in OC_fromSIP, and the other reads a user's directory entry. Both
 * move the client to OC_Url's host with ClientContext.WrapService when that setting is not empty,
 * and neither catches errors.
 */
using System;
using JalriMex.ApplicationServices.OCService;
using System.Configuration;

namespace JalriMex.ApplicationServices
{
    /// <summary>
    /// OC
    /// </summary>
    public class IOCService
    {
        #region 发送消息
        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="targetSIP">对方SIP</param>
        /// <param name="Message">消息</param>
        public static void SendOCMessage(string targetSIP, string Message)
        { 
            //OC
            MessageWS SendOCO = new MessageWS();
            string OCUrl = ConfigurationManager.AppSettings["OC_Url"];
            if (OCUrl !="")
            {
                ClientContext.Instance.WrapService(SendOCO, OCUrl);
            }
            String fromSIP = ConfigurationManager.AppSettings["OC_fromSIP"];
            SendOCO.SendOneMessage2(fromSIP, targetSIP, Message, 15);
        }
        #endregion 

        /// <summary>
        /// 获取OC用户详细信息
        /// </summary>
        /// <returns></returns>
        public static string[] GetUserADObject(string UserSIP)
        {
            MessageWS SendOCO = new MessageWS();
            string OCUrl = ConfigurationManager.AppSettings["OC_Url"];
            if (OCUrl != "")
            {
                ClientContext.Instance.WrapService(SendOCO, OCUrl);
            }
            ADObject obj =SendOCO.GetUserADObject(UserSIP);
            // The order is fixed: display name, distinguished name, surname, name, then the SIP
            // prefixed with "sip=". Callers index into the array by position.
            string[] UserADObject =new string[5];
            UserADObject[0] = obj.DisplayName;
            UserADObject[1] = obj.DistinguishedName;
            UserADObject[2] = obj.SurName;
            UserADObject[3] = obj.Name;
            UserADObject[4] = "sip=" + obj.SIP;
            return UserADObject;
        }
    }
}
