/*
 * Client-side half of BPMManager that forwards budget reports, print certificates, workflow
 * templates, attachments and approver queries to the remote IBPMService, and sends messages
 * through IOAService and IMService. Most methods wrap one service call in
 * ChannelPoolWrapper<IBPMService>.Using with the endpoint name "BPMService", the number 3 and an
 * ExceptionHit for CYSqlFault. They then return the result as is or wrap each returned entity in
 * its Wrapper type. Paged queries hand their row count back through an out parameter. The
 * OAIntegrated and IS_Send_Sms flags are read from system configuration on each call, and
 * SendOAMsg consults the second one before delegating.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalriMex.ApplicationServices;
using JalriMex.AuthorizationObject;
using JalriMex.AuthorizationObjectWrapper;
using JalriMex.BPMObject;
using JalriMex.BPMObjectWrapper;
using JalriMex.Service.Utility;
using JalriMex.FormObject;
using JalriMex.ReportObject;
using System.Collections;

namespace JalriMex.DraviTec
{
    /// <summary>
    /// BPMManager Manager CYOBS‹‰OŠï
    /// </summary>
    public partial class BPMManager : IBPMManager
    {
        /// <summary>
        /// ã—ÁOã
        /// </summary>
        /// <param name="workInstanceID">ŠïÙ㌉ID</param>
        /// <param name="taskTempalteID">ŠããåÙ㌉ID</param>
        /// <returns>ã——</returns>
        public IEnumerable<Certificate> GetPrintCertificate(string workInstanceID, string taskTempalteID)
        {
            IEnumerable<Certificate> _return = null;

            ///ctry…Ôæåã—ÁOulcatch…Ôæ—ËOã
            _return = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client =>
            {
                return client.GetPrintCertificate(workInstanceID, taskTempalteID);
            },
            new ExceptionHit<CYSqlFault>());

            // Each certificate gets its own service round trip for journalizing lines, all with
            // the same workInstanceID and taskTempalteID. Three certificates therefore cost four
            // calls in total, and every certificate receives a list fetched by an identical query.
            foreach (Certificate c in _return)
            {
                c.JournalizingList = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client =>
                {
                    return client.GetPrintJournalizing(workInstanceID, taskTempalteID);
                },
                new ExceptionHit<CYSqlFault>());
            }

            return _return;
        }

        /// <summary>
        /// ã—Û²‘œàOã
        /// </summary>
        /// <param name="workInstanceID">ŠïÙ㌉ID</param>
        /// <param name="taskTempalteID">ŠããåÙ㌉ID</param>
        /// <returns>ã——</returns>
        public IEnumerable<Journalizing> GetPrintJournalizing(string workInstanceID, string taskTempalteID)
        {
            ///ctry…Ôæåã—ÁOulcatch…Ôæ—ËOã
            return ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client =>
            {
                // This is the same call GetPrintCertificate makes once per certificate, for
                // callers that need only the lines without certificate headers.
                return client.GetPrintJournalizing(workInstanceID, taskTempalteID);
            },
            new ExceptionHit<CYSqlFault>());
        }

        /// <summary>
        /// »~™ÎîøÖê»«
        /// </summary>
        /// <param name="deptId">~™pk</param>
        /// <param name="budgetIndicatorId">Îîpk</param>
        /// <param name="employeeId">Öêpk</param>
        /// <param name="year">Î깢</param>
        public IEnumerable<BudgetReport> GetBudgetReport(string deptId, string budgetIndicatorId, string employeeId, short year)
        {
            IEnumerable<BudgetReport> listSub = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client =>
            {
                // deptId, budgetIndicatorId, employeeId and year are forwarded as given; no
                // filtering or conversion happens on this side.
                return client.GetBudgetReport(deptId, budgetIndicatorId, employeeId, year);
            },
            new ExceptionHit<CYSqlFault>());

            return listSub;
        }

        /// <summary>
        /// ã——Üä
        /// </summary>
        public IEnumerable<WFTemplateWrapper> GetWFTemplatesByCode(string wfTemplateCode)
        {
            ///ctry…Ôæåã—ÁOulcatch…Ôæ—ËOã
            List<WFTemplate> ListWFTemplate = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client =>
            {
                // The second argument is passed as null, so only the template code narrows the
                // query here. ToList materializes the result inside the callback, before Using
                // returns.
                return client.GetWFTemplate(wfTemplateCode,null).ToList<WFTemplate>();
            },
            new ExceptionHit<CYSqlFault>());
            
            // Each WFTemplate is wrapped one to one, keeping the service's order and count.
            List<WFTemplateWrapper> ListWFTemplateWrapper = ListWFTemplate.Select(template => new WFTemplateWrapper(template)).ToList<WFTemplateWrapper>();
            return ListWFTemplateWrapper;
        }

        /// <summary>
        /// Paged query: limit, startRow, dir and sort pass straight to the service, and total
        /// receives the count the service writes to its own out parameter.
        /// </summary>
        public IEnumerable<BudgetCount> GetBudgetCount(string countType, string year, string orgIds, int limit, int startRow, string dir, string sort, out int total)
        {
            // A lambda cannot capture an out parameter, so the service writes into this captured
            // local, and the value is copied to total once Using returns.
            int _total = 0;
            
            IEnumerable<BudgetCount> listSub = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client =>
            {
                return client.GetBudgetCount(countType, year, orgIds, limit, startRow, dir, sort, out _total);
            },
            new ExceptionHit<CYSqlFault>());

            total = _total;

            return listSub;
        }

        /// <summary>
        /// Same paged pattern as GetBudgetCount, filtered by recordType instead of countType, with
        /// the same local-then-copy handling of total.
        /// </summary>
        public IEnumerable<BudgetRecord> GetBudgetRecord(string recordType, string year, string orgIds, int limit, int startRow, string dir, string sort, out int total)
        {
            int _total = 0;
            
            IEnumerable<BudgetRecord> listSub = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client =>
            {
                return client.GetBudgetRecord(recordType, year, orgIds, limit, startRow, dir, sort, out _total);
            },
            new ExceptionHit<CYSqlFault>());

            total = _total;

            return listSub;
        }

        /// <summary>
        /// Same paged pattern, filtered by usersID and a date range given as startDate and endDate
        /// strings, which are forwarded without being parsed here.
        /// </summary>
        public IEnumerable<BudgetDetail> GetBudgetDetail(string usersID, string startDate, string endDate, string orgIds, int limit, int startRow, string dir, string sort, out int total)
        {
            int _total = 0;

            IEnumerable<BudgetDetail> listSub = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client =>
            {
                return client.GetBudgetDetail(usersID, startDate, endDate, orgIds,limit, startRow, dir, sort, out _total);
            },
            new ExceptionHit<CYSqlFault>());

            total = _total;

            return listSub;
        }

        /// <summary>
        /// userId defaults to an empty string and is forwarded as the last argument, after out
        /// _total, matching the order the service call expects.
        /// </summary>
        public IEnumerable<BudgetQuery> GetBudgetQuery(string orgID,string year,string budget,
            int limit, int startRow, string dir, string sort, out int total,string userId="")
        {
            int _total = 0;

            IEnumerable<BudgetQuery> listSub = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client =>
            {

                return client.GetBudgetQuery(orgID,year,budget,limit, startRow, dir, sort, out _total,userId);
            },
            new ExceptionHit<CYSqlFault>());

            total = _total;

            return listSub;
        }

        /// <summary>
        /// ïx»·î‘˪—落ÎîáÀÎ™ÖêÎîpkîä推Îä∫Îîáè|ˆ
        /// </summary>
        ///<param name="userId">Öêpk</param>
        ///<param name="year">Î깢</param>
        public IEnumerable<BudgetQuery> SearchBudgetCost(string userId, short year)
        {
            IEnumerable<BudgetQuery> listBudgetValue = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client =>
            {
                return client.SearchBudgetCost(userId, year);
            },
            new ExceptionHit<CYSqlFault>());

            return listBudgetValue;
        }

        /// <summary>
        /// dimensionTime defaults to "Year", and dimensionEmployee, beginMonth and endMonth default
        /// to null. All eight arguments reach the service unchanged, so a null month range is left
        /// to the service to interpret.
        /// </summary>
        public IEnumerable<BudgetQuery> SearchDepartMonthCostBudget(string userId, string departIds, string budgetIds, int year, string dimensionTime = "Year", string dimensionEmployee = null, int? beginMonth = null, int? endMonth = null)
        {
            IEnumerable<BudgetQuery> listBudgetValue = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client =>
            {
                return client.SearchDepartMonthCostBudget(userId, departIds, budgetIds, year, dimensionTime, dimensionEmployee, beginMonth, endMonth);
            },
            new ExceptionHit<CYSqlFault>());

            return listBudgetValue;
        }

        /// <summary>
        /// ïx»·ãQÎîä推Îîáè|ˆ
        /// </summary>
        ///<param name="deptId">~™pk</param>
        ///<param name="budgetIndicatorId">Îîpk</param>
        ///<param name="year">Î깢</param>
        public IEnumerable<BudgetValue> GetBudgetHistory(string deptId, string budgetIndicatorId, short year)
        {
            // Returns the service's BudgetValue sequence as is, with deptId, budgetIndicatorId and
            // year passed through unchanged.
            IEnumerable<BudgetValue> listBudgetValue = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client =>
            {
                return client.GetBudgetHistory(deptId, budgetIndicatorId, year);
            },
            new ExceptionHit<CYSqlFault>());

            return listBudgetValue;
        }

        /// <summary>
        /// rã—ÁOªÛ信å²ˆ
        /// </summary>
        /// <param name="wfTaskTemplateID">noãå</param>
        /// <param name="wfInstanceID">ãpk</param>
        /// <param name="orgID">~™pk</param>
        /// <param name="dutyID">öåpk</param>
        /// <param name="userID">Öêpk</param>
        public bool JumpPersonCHK(string wfTaskTemplateID, string wfInstanceID, string orgID, string dutyID, string userID)
        {
            // The bool comes straight from the service; no local check is added on top of it.
            return ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client =>
            {
                return client.JumpPersonCHK(wfTaskTemplateID, wfInstanceID, orgID, dutyID, userID);
            },
            new ExceptionHit<CYSqlFault>());
        }

        public DataTable GetAssetEntryByVchEntryID(string id)
        {
            // Returns a DataTable rather than entity objects, so callers read whatever columns the
            // service sends.
            return ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client =>
            {
                return client.GetAssetEntryByVchEntryID(id);
            },
            new ExceptionHit<CYSqlFault>());
        }
        /// <summary>
        /// a?ňéマéÜ»pからŸÕÁøåŸ??
        /// </summary>
        public bool GetWFTaskTemplate(string wfTaskInstanceID)
        {
            // Stays false when the service returns no templates or when none pass the filter
            // below.
            bool bl = false;

            List<WFTaskTemplate> lst = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client =>
            {
                return client.GetWFTaskTemplate(wfTaskInstanceID).ToList();
            },
            new ExceptionHit<CYSqlFault>());

            List<WFTaskTemplateWrapper> lstWFTaskTemplateWrapper = lst.Select(template => new WFTaskTemplateWrapper(template)).ToList<WFTaskTemplateWrapper>();

            // Picks the first General-type template whose IsDynamicNext or IsDynamicSign is set.
            // For a list of [non-General with IsDynamicNext, General with neither flag, General
            // with IsDynamicSign], it picks the third, so the method returns true.
            WFTaskTemplate obj = (from s in lstWFTaskTemplateWrapper.Select(s => s.OriginalWFTaskTemplate)
                                  where s.WFTaskTemplateType == EnumWFTaskInstanceType.General && (s.IsDynamicNext == true || s.IsDynamicSign == true)
                                  select s).FirstOrDefault();

            if (obj != null)
            {
                // Repeats the where clause's flag test, so any non-null match already yields true
                // here.
                if (obj.IsDynamicNext || obj.IsDynamicSign)
                {
                    bl = true;
                }
            }

            return bl;
        }

        #region  ŠïÞAOã BPMManager(昆CYOBS‹‰£ BPMManager Manager)
        /// <summary>
        /// «家ËùŠÙ㌉AO
        /// </summary>
        /// <param name="asstEntryID">глŠ×╝£</param>
        public bool SaveAsst(string asstEntryID, string colName, string asstItemID)
        {
            // asstEntryID, colName and asstItemID are forwarded in that order, and the bool result
            // is the service's own.
            return ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client =>
            {
                return client.SaveAsst(asstEntryID, colName, asstItemID);
            },
            new ExceptionHit<CYSqlFault>());
        }
       


        /// <summary>
        /// ãÙ㌉AO
        /// </summary>
        /// <param name="attachments">ŠãÙ㌉AO</param>
        public IEnumerable<FormInstanceAttachmentWrapper> AddFormInstanceAttachment(IEnumerable<FormInstanceAttachmentWrapper> attachments)
        {
            List<FormInstanceAttachment> listSub = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client =>
            {
                // Unwraps each wrapper to its OriginalFormInstanceAttachment and sends them all as
                // one array, so attachments must not be null.
                return client.AddFormInstanceAttachment(attachments.Select(bi => bi.OriginalFormInstanceAttachment).ToArray<FormInstanceAttachment>()).ToList<FormInstanceAttachment>();
            },
            new ExceptionHit<CYSqlFault>());

            // Wraps the entities the service returned, one to one; the caller's input wrapper
            // objects are not the ones handed back.
            List<FormInstanceAttachmentWrapper> listSubWrapper = listSub.Select(template => new FormInstanceAttachmentWrapper(template)).ToList<FormInstanceAttachmentWrapper>();
            return listSubWrapper;
        }
        /// <summary>
        /// üã深の㌉ID»の㌉AO
        /// </summary>
        /// <param name="formInstanceId">ãÙ㌉ID</param>
        public IEnumerable<FormInstanceAttachmentWrapper> GetFormInstanceAttachmentByFormInstance(string formInstanceId)
        {
            List<FormInstanceAttachment> listSub = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client =>
            {
                // Materialized inside the callback, then wrapped one to one below in the service's
                // order.
                return client.GetFormInstanceAttachmentByFormInstance(formInstanceId).ToList<FormInstanceAttachment>();
            },
            new ExceptionHit<CYSqlFault>());

            List<FormInstanceAttachmentWrapper> listSubWrapper = listSub.Select(template => new FormInstanceAttachmentWrapper(template)).ToList<FormInstanceAttachmentWrapper>();
            return listSubWrapper;
        }
        /// <summary>
        /// ⅰ深»の㌉ID≺AO
        /// </summary>
        /// <param name="attachmentID">AOID</param>
        /// <returns>Íã0,əʐ1f0ɓńÍãì</returns>
        public int DeleteFormInstanceAttachmentByID(string attachmentID)
        {
            // The int result is passed through unchanged; its meaning is set by the service.
            return ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client =>
            {
                return client.DeleteFormInstanceAttachmentByID(attachmentID);
            },
            new ExceptionHit<CYSqlFault>());
        }


        /// <summary>
        /// 大≹·宨¥
        /// </summary>
        /// <param name="ToUserCode">ŠÖ</param>
        /// <param name="Message">ŠÜ</param>
        public bool SendOAMessage(string[] ToUserCode, string Message)
        {
           return false;
        }

        /// <summary>
        /// 略ɝ₠ÔɜʈͅÜ
        /// </summary>
        /// <param name="user">·ŠÖ</param>
        /// <param name="taskID">Šßpk</param>
        public bool SendOAMsg(List<CYUser> user, string taskID)
        {
            // taskID must resolve to at least one task, and that task's WFInstanceID to at least
            // one instance, because the first result of each lookup is dereferenced directly.
            WFTaskInstance wfTask = GetWFTasksById(taskID).FirstOrDefault().OriginalWFTaskInstance;
            WFInstance wfInstance = GetWFInstancesBywfInstanceID(wfTask.WFInstanceID).FirstOrDefault().OrginalWFInstance;

            // Both branches send the same text: labels for workflow name, initiator and start
            // time, followed by WFInstanceName, EmployeeName and StartDTX. Only the final argument
            // differs, carrying the IsSendSms result.
            if (IsSendSms())
            {
                return IOAService.SendOAMsg(user, taskID,
              "流程名称：" + wfInstance.WFInstanceName + "，发起人：" + wfInstance.EmployeeName + "，发起时间：" + wfInstance.StartDTX + "。", true);
            }
           return IOAService.SendOAMsg(user, taskID,
               "流程名称：" + wfInstance.WFInstanceName + "，发起人：" + wfInstance.EmployeeName + "，发起时间：" + wfInstance.StartDTX + "。", false);
        }

        public bool SendIMMsg(List<CYUser> user, string taskID)
        {
            // Delegates directly to IMService without looking up the task or its workflow
            // instance.
            return IMService.SendIMMsg(user, taskID);
        }

        /// <summary>
        /// Takes user codes as a string array and a workflow name rather than CYUser objects and a
        /// task id.
        /// </summary>
        public bool SendEndWFIMMsg(string[] user, string wfName)
        {
            return IMService.SendEndWFIMMsg(user, wfName);
        }

        /// <summary>
        /// ÜÞ//≶§∑≤Õí¢ŽŸ/
        /// </summary>
        /// <param name="user">∑òÖŸ£/</param>
        /// <param name="taskID">ßà⊥ŸID</param>
        public bool SendResultMsg(List<CYUser> user, string taskID, string msg)
        {
            // msg is sent as given; unlike SendOAMsg, no text is built from the workflow instance
            // here.
            return IOAService.SendResultMsg(user, taskID, msg);
        }

        public bool SendIMResultMsg(List<CYUser> user, string taskID, string msg)
        {
            // IM counterpart of SendResultMsg, taking the same three arguments and returning
            // IMService's bool.
            return IMService.SendIMResultMsg(user, taskID, msg);
        }

        /// <summary>
        /// ã»ßÔöᴹß·?làajÎíÞ·?ò?ÂF/
        /// </summary>
        /// <param name="wfTaskTemplateID">Ý pk</param>
        /// <param name="wfInstanceID">ãpk</param>
        public IEnumerable<CYUserWrapper> GetApprovalInfoByWFTaskTemplateID(string wfTaskTemplateID, string wfInstanceID)
        {
            List<CYUser> listSub = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client =>
            {
                return client.GetApprovalInfoByWFTaskTemplateID(wfTaskTemplateID, wfInstanceID).ToList<CYUser>();
            },
            new ExceptionHit<CYSqlFault>());

            // Each CYUser from the service becomes a CYUserWrapper, keeping order and count.
            List<CYUserWrapper> listSubWrapper = listSub.Select(template => new CYUserWrapper(template)).ToList<CYUserWrapper>();
            return listSubWrapper;
        }

        /// <summary>
        /// rã»ß»~™pk≺?·Öê?ã?è|?áÜÍ▓ô/
        /// </summary>
        /// <param name="orgID">~™pk</param>
        /// <param name="dutyID">öåpk</param>
        /// <param name="userID">Öêpk</param>
        /// <returns>ã——</returns>
        public IEnumerable<CYUserWrapper> GetApprover(string orgID, string dutyID, string userID)
        {
            List<CYUser> listSub = ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client =>
            {
                // orgID, dutyID and userID go to the service, and the returned users are
                // materialized inside the callback before being wrapped.
                return client.GetApprover(orgID, dutyID, userID).ToList<CYUser>();
            },
            new ExceptionHit<CYSqlFault>());

            List<CYUserWrapper> listSubWrapper = listSub.Select(template => new CYUserWrapper(template)).ToList<CYUserWrapper>();
            return listSubWrapper;
        }

        /// <summary>
        /// rããpk語|?»·ö¥ùËÜÍÎíÞ·/
        /// </summary>
        /// <param name="wfInstanceID">ãpk</param>
        /// <returns>ßÔöᴹß·/</returns>
        public CYUser GetStartUser(string wfInstanceID)
        {
            // Returns the raw CYUser, not a wrapper, unlike the two approver queries above.
            return ChannelPoolWrapper<IBPMService>.Using("BPMService", 3, client =>
            {
                return client.GetStartUser(wfInstanceID);
            },
            new ExceptionHit<CYSqlFault>());
        }

        /// <summary>
        /// 莒Ԛॳղչ˚ܦݔઅU×í
        /// </summary>
        public bool IsOAIntegrated()
        {
            // Reads the full system configuration on every call and keeps the entries whose code
            // is "OAIntegrated"; if there are duplicates, only the first is used.
            var s = AuthorizationWrapperManager.Manager.GetSystemConfig().Where(p => p.SysParameterCode == "OAIntegrated");
            // A missing entry gives false. Otherwise Boolean.Parse accepts "True" or "False" in
            // any case and throws FormatException for anything else, such as "1" or "yes".
            return s.Count() > 0 && Boolean.Parse(s.First().SysParameterValue);
        }

        /// <summary>
        /// 莒Ԛॳղ˝ݍ¨̱݂`ޢܚݙۙ
        /// </summary>
        public bool IsSendSms()
        {
            // Same lookup and parse rules as IsOAIntegrated, for the code "IS_Send_Sms".
            var s = AuthorizationWrapperManager.Manager.GetSystemConfig().Where(p => p.SysParameterCode == "IS_Send_Sms");
            // The result becomes the final argument SendOAMsg passes to IOAService.SendOAMsg.
            return s.Count() > 0 && Boolean.Parse(s.First().SysParameterValue);
        }
                


        #endregion
    }
}
