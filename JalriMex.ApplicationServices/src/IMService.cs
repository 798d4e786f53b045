/*
 * Sends instant messages through a WCF service whose address comes from the IM_Url setting.
 * HMsgProxy builds a fresh channel for every call. Each Send method formats its text, calls
 * SendMsgData with the sender from IMFromUserID and message type 1, and releases the channel
 * through CloseProxy in a finally block. Failures are reported as false instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Channels;
using JalriMex.AuthorizationObject;
using System.Web.UI;


namespace JalriMex.ApplicationServices
{
    public class IMService
    {
        #region 即时通信服务
        /// <summary>
        /// 接口定义
        /// </summary>
         [ServiceContract(Namespace = "http://www.imservice.example")]
        public interface IHttpMsg
        {
            [OperationContract]
            void SendMsgData(string key, string fromUserId, string[] toUserIds, string msg, int msgType);
        }

         /// <summary>
        /// 消息代理
        /// </summary>
        /// <returns></returns>
        public static IHttpMsg HMsgProxy()
        {
            string UserUrl = ConfigurationManager.AppSettings["IM_Url"];
            EndpointAddress userAddress = new EndpointAddress(UserUrl);
            // Mono can't read a wsHttpBinding configuration (WSHttpBinding("http") throws
            // NotImplementedException there): the binding is set here, as WSHttpBinding without
            // security sends it (SOAP 1.2, WS-Addressing). Mono's WSHttpBinding itself leaves a
            // transaction current on the calling thread, which later database calls would join.
            Binding userBinding = new CustomBinding(new TextMessageEncodingBindingElement(MessageVersion.Soap12WSAddressing10, System.Text.Encoding.UTF8), new HttpTransportBindingElement());
            // Nothing else holds the factory. The Closed handler below aborts it when the channel
            // closes, so the factory lives only as long as this one channel.
            ChannelFactory<IHttpMsg> userFactory = new ChannelFactory<IHttpMsg>(userBinding, userAddress);
            IHttpMsg channel = userFactory.CreateChannel();
            ((ICommunicationObject)channel).Closed += delegate { userFactory.Abort(); };
            return channel;
        }

        /// <summary>
        /// Close can throw when the channel is faulted, for example after a failed send, and Abort
        /// then tears it down without the graceful shutdown. A proxy that is not an
        /// ICommunicationObject is left alone.
        /// </summary>
        private static void CloseProxy(IHttpMsg proxy)
        {
            ICommunicationObject channel = proxy as ICommunicationObject;
            if (channel == null) return;
            try { channel.Close(); }
            catch { channel.Abort(); }
        }

        /// <summary>
        /// 发送IM消息
        /// </summary>
        /// <param name="user">多个用户</param>
        /// <returns></returns>
        public static bool SendIMMsg(List<CYUser> user,string taskID)
        {
            try
            {
                string[] oa;
                string strimMsg;
                string url;
                IHttpMsg IMProxy;
                // Makes one proxy and one call per user, so each message carries a link with that
                // user's own ID. The first exception, whether from config, the proxy or the send,
                // ends the loop and returns false, and later users in the list are not messaged.
                foreach (CYUser u in user)
                {
                    // Users without a UserID are skipped, so an empty list, or one with no IDs,
                    // still returns true.
                    if (!string.IsNullOrEmpty(u.UserID))
                    {
                        oa = new string[] { u.UserID };
                        strimMsg = "";
                        // The link ends with a literal "&amp;" after UserID.
                        url = (ConfigurationManager.AppSettings["IMDOTaskUrl"] + "?UserTaskID=" + taskID.ToString() + "&UserID=" + u.UserID.ToString() + "&amp;");
                        strimMsg = string.Format("{0},{1}", "有您的待办事项，请点此链接进行处理", url);
                        IMProxy = HMsgProxy();
                        try { IMProxy.SendMsgData("JalriMex", ConfigurationManager.AppSettings["IMFromUserID"], oa, strimMsg, 1); }
                        finally { CloseProxy(IMProxy); }
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 发送即时通信完成消息
        /// </summary>
        /// <param name="user"></param>
        public static bool SendEndWFIMMsg(string[] user,string wfName)
        {
            try
            {
                string strimMsg = "";
                // Each user gets a link carrying their own ID. An empty array sends nothing.
                foreach (string id in user)
                {
                    // A missing SystemUrl setting reads as null and concatenates as empty, which
                    // leaves only "?UserID=" plus the ID.
                    string url = ConfigurationManager.AppSettings["SystemUrl"]+ "?UserID=" + id;
                    // The completion text is joined to wfName, and the URL follows it directly
                    // with no separator.
                    strimMsg = string.Format("您的业务{0}{1}", wfName + "已经办理完成！", url);

                    IHttpMsg IMProxy = HMsgProxy();
                    try { IMProxy.SendMsgData("JalriMex", ConfigurationManager.AppSettings["IMFromUserID"], new string[] { id }, strimMsg, 1); }
                    finally { CloseProxy(IMProxy); }
                }
                return true; 
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        ///  发送即时通信信息
        /// </summary>
        /// <param name="user">用户列表</param>
        /// <param name="resultMsg">发送的信息</param>
        /// <returns></returns>
        public static bool SendIMResultMsg(List<CYUser> user, string taskID, string resultMsg)
        {
            try
            {
                // All IDs go into a single call. They are joined with a trailing comma and split
                // again, so users A and B give "A,B," and the array {"A","B",""}. With no usable
                // IDs the array is {""}.
                string oa ="";
                foreach (CYUser u in user)
                {
                    if (!string.IsNullOrEmpty(u.UserID))
                    {
                        oa = oa + u.UserID + ',';
                    }
                }
                // Unlike the other two methods, this one uses a single proxy for the whole list.
                IHttpMsg IMProxy = HMsgProxy();
                try { IMProxy.SendMsgData("JalriMex", ConfigurationManager.AppSettings["IMFromUserID"], oa.Split(new char[] { ',' }), resultMsg, 1); }
                finally { CloseProxy(IMProxy); }
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion 
    }
}
