/*
 * Notifies workflow approvers through an OA messaging web service, reads a user name from an OA
 * ticket-validation endpoint, and fetches user data from an OA data service. The SendOAMsg
 * overloads and SendResultMsg walk a user list. For each user they point one shared ICUObj client
 * at that user's OA host with ClientContext.WrapService, then send a message with a link built
 * from PubNetUrl, the task ID and the user's ID. SendMsg looks up a task's approvers in the
 * database and combines the OA result with IMService.SendIMMsg. getUsernameByTicket relies on
 * SendRequest for the raw HTTP body.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using JalriMex.ApplicationServices.OANewService;
using JalriMex.ApplicationServices.OAService;
using JalriMex.ApplicationServices.OAUserInfo;
using JalriMex.AuthorizationObject;
using JalriMex.BPM.DataAccess.Common;
using JalriMex.BPMObject;
using System.Web.UI;


namespace JalriMex.ApplicationServices
{
    public class IOAService
    {
        private static Page page = new Page();
        #region OA
        /// <summary>
        /// Returns true if the send for at least one user returned 0. Users without OAUrl or
        /// UserCode are skipped, so an empty list returns false. Whether SMS is sent comes from
        /// each user's IsSendSms.
        /// </summary>
        public static bool SendOAMsg(List<CYUser> user,string taskID)
        {
            try
            {
                string strICU = "";
                string SUserCodeList = string.Empty;
                int j = 1;
                bool success = false;

                //OA
                ICUObj SendICUObj = new ICUObj();
                ImMessageService SendImCUObj = new ImMessageService();
                foreach (CYUser u in user)
                {
                    if (!string.IsNullOrEmpty(u.OAUrl) && !string.IsNullOrEmpty(u.UserCode))
                    {
                        string[] codelist = new string[1] { u.UserCode };
                        string oAUrl = u.OAUrl;
                        if (oAUrl != "")
                        {
                            ClientContext.Instance.WrapService(SendICUObj, oAUrl);
                        }
                        string strMessage = "";
                        // A null taskID or UserID throws here, outside the inner try. The outer
                        // catch then returns false for the whole batch, even if earlier users were
                        // already sent.
                        string strUrl = ("\n" + ConfigurationManager.AppSettings["PubNetUrl"] + "?UserTaskID=" + taskID.ToString() + "&UserID=" + u.UserID.ToString() + "&amp;");
                        strMessage = string.Format("{0},{1}", "有您的待办事项，请点此链接进行处理", strUrl);
                        byte sendSMS = 0;
                        if (u.IsSendSms)
                        {
                            sendSMS =1;
                        }
                        else
                        {
                            sendSMS =0;
                        }
                        try
                        {
                            // Only a return of 0 counts as success. An exception from the service
                            // is mapped to -1, so one unreachable OA host does not stop the loop.
                            j = SendICUObj.SendICUMsgByCode(u.OAFromUserCode, "", 0, 15, strMessage, ConfigurationManager.AppSettings["SoftWareName"], codelist, ref strICU, sendSMS);
                        }
                        catch
                        {
                            j = -1;
                        }
                        if (j ==0)
                        {
                            success = true;
                        }
                    }
                }
                return success;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 发送oa
        /// </summary>
        /// <param name="user"></param>
        /// <param name="taskID"></param>
        /// <param name="mainMsg"></param>
        /// <returns></returns>
        public static bool SendOAMsg(List<CYUser> user,string taskID, string mainMsg,bool isSms)
        {
            try
            {
                string strICU = "";
                string SUserCodeList = string.Empty;
                int j = 1;
                bool success = false;

                //OA
                ICUObj SendICUObj = new ICUObj();
                ImMessageService SendImCUObj = new ImMessageService();

                // Runs the same loop as the two-argument overload, but mainMsg follows the prompt
                // with no separator. isSms decides SMS for every user instead of each user's
                // IsSendSms.
                foreach (CYUser u in user)
                {
                    if (!string.IsNullOrEmpty(u.OAUrl) && !string.IsNullOrEmpty(u.UserCode))
                    {
                        string[] codelist = new string[1] { u.UserCode };
                        string oAUrl = u.OAUrl;
                        if (oAUrl != "")
                        {
                            ClientContext.Instance.WrapService(SendICUObj, oAUrl);
                        }
                        string strMessage = "";
                        string strUrl = ("\n" + ConfigurationManager.AppSettings["PubNetUrl"] + "?UserTaskID=" + taskID.ToString() + "&UserID=" + u.UserID.ToString() + "&amp;");
                        strMessage = string.Format("{0}{1}{2}", "有您的待办事项，请点此链接进行处理。", mainMsg,strUrl);
                        byte sendSMS = 0;
                        if (isSms)
                        {
                            sendSMS = 1;
                        }
                        else
                        {
                            sendSMS = 0;
                        }
                        try
                        {
                            j = SendICUObj.SendICUMsgByCode(u.OAFromUserCode, "", 0, 15, strMessage, ConfigurationManager.AppSettings["SoftWareName"], codelist, ref strICU,sendSMS);
                        }
                        catch
                        {
                            j = -1;
                        }
                        if (j == 0)
                        {
                            success = true;
                        }
                    }
                }
                return success;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 发送OA信息
        /// </summary>
        /// <param name="user">用户列表</param>
        /// <param name="resultMsg">发送的信息</param>
        /// <returns></returns>
        public static bool SendResultMsg(List<CYUser> user, string taskID,string resultMsg)
        {
            try
            {
                string strICU = "";
                string SUserCodeList = string.Empty;
                int j = 0;
                bool success = false;
                //OA
                ICUObj SendICUObj = new ICUObj();
                ImMessageService SendImCUObj = new ImMessageService();
                // Sends resultMsg in place of the fixed prompt, and SMS is always off (0). The
                // link has no leading newline, and the text ends with a literal "</a>".
                foreach (CYUser u in user)
                {
                    if (!string.IsNullOrEmpty(u.OAUrl) && !string.IsNullOrEmpty(u.UserCode))
                    {
                        string[] codelist = new string[1] { u.UserCode };
                        string oAUrl = u.OAUrl;
                        if (oAUrl != "")
                        {
                            ClientContext.Instance.WrapService(SendICUObj, oAUrl);
                        }
                        string strMessage = "";
                        string strUrl = (ConfigurationManager.AppSettings["PubNetUrl"] + "?UserTaskID=" + taskID.ToString() + "&UserID=" + u.UserID.ToString() + "&amp;");
                        strMessage = string.Format("{0},{1}</a>", resultMsg, strUrl);
                        try
                        {
                            j = SendICUObj.SendICUMsgByCode(u.OAFromUserCode, "", 0, 15, strMessage, ConfigurationManager.AppSettings["SoftWareName"], codelist, ref strICU, 0);
                        }
                        catch
                        {
                            j = -1;
                        }
                        if (j == 0)
                        {
                            success = true;
                        }
                    }
                 }
                return success;
                
            }
            catch
            {
                return false;
            }
       }

        /// <summary>
        /// 发送待办消息：按任务的IsSendOAMsg、IsSendSMS通知任务的审批人（OA、IM）
        /// </summary>
        /// <param name="task">任务实例</param>
        /// <returns>是否发送成功</returns>
        public static bool SendMsg(WFTaskInstance task)
        {
            try
            {
                // The approvers are read with the procedure of BPMObjectManager.GetApprover.
                List<ParameterBase> paras = new List<ParameterBase>();
                paras.Add(new DefaultParameter() { Name = "@p_OrgID", Value = task.OrgID, Direction = Direction.Input });
                paras.Add(new DefaultParameter() { Name = "@p_DutyID", Value = task.DutyID, Direction = Direction.Input });
                paras.Add(new DefaultParameter() { Name = "@p_UserID", Value = task.UserID, Direction = Direction.Input });
                // The same approver list feeds both the OA and the IM channel.
                List<CYUser> user = DatabaseService.ExecuteReader<CYUser>("P1GetApprover", paras).ToList();
                bool success = false;
                // OA unless the submitter turned it off; SMS only when asked for.
                if (task.IsSendOAMsg != false)
                {
                    // The task name is passed as mainMsg, so the OA text reads the prompt, then
                    // "任务名称：" with the name, then the link on a new line.
                    success = SendOAMsg(user, task.WFTaskInstanceID, "任务名称：" + task.WFTaskInstanceName + "。", task.IsSendSMS == true);
                }
                // SendIMMsg is the left operand, so it runs whatever the OA result was. The task
                // counts as notified if either channel succeeded. Both send methods catch their
                // own errors, so the catch below only covers the lookup and the reads from the
                // task.
                return IMService.SendIMMsg(user, task.WFTaskInstanceID) || success;
            }
            catch
            {
                return false;
            }
        }
        #endregion 

        /// <summary>
        /// 通过Ticket
        /// </summary>
        /// <param name="oaUrl">oa平台地址</param>
        /// <param name="ticket">验票</param>
        /// <returns></returns>
        public string getUsernameByTicket(string oaUrl,string ticket)
        {
            // Returns the user name, "ValidateTicketFail" when the server rejects the ticket, or
            // "DealError" for any request or parse failure; callers tell the outcomes apart by
            // these two strings. EscapeDataString keeps characters such as & or + in the ticket
            // from changing the query.
            try
            {
                //通过Ticket获取用户名
                string serviceUrl = oaUrl + "/Services/Identification/Server/serviceValidate.ashx?ticket=" + Uri.EscapeDataString(ticket);
                string text = SendRequest(serviceUrl);
                // The rejection reply is plain text, so it is checked before the body is parsed as
                // XML.
                if (text.StartsWith("ValidateTicket fail"))
                {
                    return "ValidateTicketFail";
                }
                XmlDocument document = new XmlDocument();
                // With no resolver, DTD and external entity references in the reply are not
                // fetched while it loads.
                document.XmlResolver = null;
                document.LoadXml(text);
                // Expects the first child of the root to contain an element named exactly
                // "cas:user". Any other shape throws and ends in "DealError".
                string username = document.DocumentElement.ChildNodes[0]["cas:user"].InnerText;
                return username;
            }
            catch
            {
                return "DealError";
            }

        }

        /// <summary>
        /// 发送Request请求
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private string SendRequest(string url)
        {
            // An HTTP error status makes GetResponse throw WebException, which reaches the
            // caller's catch. The body is decoded as UTF-8 unless a byte-order mark says
            // otherwise, and the response's charset header is not read.
            WebRequest request = WebRequest.Create(url);
            WebResponse response = request.GetResponse();
            using (StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return sr.ReadToEnd();
            }
        }

        #region 方法
        /// <summary>
        /// 获取全部用户
        /// </summary>
        /// <returns></returns>
        public static string GetAllData(string type,string oaUrl)
        {
            // Unlike the send methods, nothing is caught here, so an invalid service URL or a
            // failed call throws to the caller. type is passed through with the fixed key, and the
            // result's XML text is returned.
            DataSvc test = new DataSvc();
            ClientContext.Instance.WrapService(test, oaUrl);
            return test.GetAllData("YOUR_DATA_SERVICE_KEY",type).XML;
        }
        #endregion 
    }
}
