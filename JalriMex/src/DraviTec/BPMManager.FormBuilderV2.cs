/*
 * Forwards business-flow, print-template, settlement-mode and FormBuilder 2.0 form operations from
 * BPMManager to the remote IBPMService. Each method passes a lambda to
 * ChannelPoolWrapper<IBPMService>.Using, together with the "BPMService" name, the number 3 and an
 * ExceptionHit<CYSqlFault>, and returns whatever that call yields. Methods with out or ref
 * parameters write the service results into locals first, because a lambda cannot capture those
 * parameters, and copy the locals back after Using returns. The methods keep no shared state and
 * need no call order. They differ in error handling: the older wrappers have no catch, the
 * FormBuilder add and delete methods turn exceptions into a failed CYResponse, and the FormBuilder
 * reads rethrow.
 */
using JalriMex.ApplicationServices;
using JalriMex.AuthorizationObject;
using JalriMex.BPMObject;
using JalriMex.FormObject_V2;
using JalriMex.ObjectBase;
using JalriMex.Service.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Collections;

namespace JalriMex.DraviTec
{
    /// <summary>
    /// 业务流管理类
    /// </summary>
    public partial class BPMManager : IBPMManager
    {
        ///// <summary>
        ///// 根据用户返回所属组织信息
        ///// </summary>
        ///// <param name="userId"></param>
        ///// <returns></returns>
        public void GetUserOrgSortGet(string userId, out string orgId, out string orgName,out int orgSort)
        {
            // The three locals get starting values because they are read after the lambda, and the
            // compiler cannot tell whether the lambda ran. Without these values the copies back to
            // the out parameters would not compile.
            string id = string.Empty;
            string name = string.Empty;
            int orgsort =0;
            // The service writes into the local copies rather than into orgId, orgName and
            // orgSort, because C# does not let a lambda use the method's own out parameters.
            ChannelPoolWrapper<IBPMService>.Using("BPMService", 3,
                client =>
                {
                    // The empty string exists only so that Using has a result type. It is
                    // discarded, and the real results come back through the three out arguments.
                    client.GetUserOrgSortGet(userId, out id, out name, out orgsort);
                    return"";
                }, new ExceptionHit<CYSqlFault>());
            // The out parameters are assigned only after Using returns. If Using throws, the
            // method exits with that exception and the caller receives no organisation values.
            orgId = id;
            orgName = name;
            orgSort = orgsort;

        }

        ///年终结算页尾信息-
        public System.Data.DataTable getPrintFooterGet(string p_WFInstanceID, string pro)
        {
            // Both arguments go to the service unchanged, and the DataTable it returns is handed
            // back as is. This method has no catch, so failures that leave Using reach the caller.
            return ChannelPoolWrapper<IBPMService>.Using(
             "BPMService", 3,
             client =>
             {
                 return client.getPrintFooterGet(p_WFInstanceID, pro);
             }, new ExceptionHit<CYSqlFault>());
        }
        #region 程序调用的模版管理

        /// <summary>
        /// 按单位、业务流类型获取打印模版
        /// </summary>
        /// <param name="projectDepId">单位ID</param>
        /// <param name="templateCode">业务流类型</param>
        /// <returns>打印模版</returns>
        public JalriMex.AuthorizationObject.PrintTemplate PrintTemplateGet(string projectDepId, string templateCode)
        {
            // The template is selected by the unit ID and the template code together. No fallback
            // or empty-string check happens here, so for blank input the caller gets whatever the
            // service returns.
            return ChannelPoolWrapper<IBPMService>.Using(
             "BPMService", 3,
             client =>
             {
                 return client.PrintTemplateGet(projectDepId, templateCode);
             }, new ExceptionHit<CYSqlFault>());
        }

        /// <summary>
        /// 增加打印模板
        /// </summary>
        /// <param name="template"></param>
        /// <returns></returns>
        public bool PrintTemplateAdd(JalriMex.AuthorizationObject.PrintTemplate template)
        {
            // Success is the service's own boolean. This method has no catch, unlike the
            // CYResponse methods below, so a failure that leaves Using comes out as an exception
            // rather than false.
            return ChannelPoolWrapper<IBPMService>.Using(
             "BPMService", 3,
             client =>
             {
                 return client.PrintTemplateAdd(template);
             }, new ExceptionHit<CYSqlFault>());
        }

        /// <summary>
        /// 修改打印模板
        /// </summary>
        /// <param name="template"></param>
        /// <returns></returns>
        public bool PrintTemplateUpdate(JalriMex.AuthorizationObject.PrintTemplate template)
        {
            // The whole PrintTemplate object is sent. No field is checked or changed on this side
            // before the service call.
            return ChannelPoolWrapper<IBPMService>.Using(
             "BPMService", 3,
             client =>
             {
                 return client.PrintTemplateUpdate(template);
             }, new ExceptionHit<CYSqlFault>());
        }

        /// <summary>
        /// 删除打印模板
        /// </summary>
        /// <param name="templateId"></param>
        /// <returns></returns>
        public bool PrintTemplateDelete(string templateId)
        {
            // Only the template ID string is forwarded. Whether an unknown ID yields false or an
            // exception is decided by the service and by Using.
            return ChannelPoolWrapper<IBPMService>.Using(
             "BPMService", 3,
             client =>
             {
                 return client.PrintTemplateDelete(templateId);
             }, new ExceptionHit<CYSqlFault>());
        }

        #endregion 程序调用的模版管理

        #region 业务流管理

        /// <summary>
        /// 重新启动已作废流程
        /// </summary>
        /// <param name="oldWFInstanceID"></param>
        /// <param name="newWFInstanceID"></param>
        /// <returns></returns>
        public bool ReStartWF(string oldWFInstanceID, string newWFInstanceID)
        {
            // The two IDs must stay in the order old then new, because that is how the service
            // method receives them. The boolean result is returned without any change.
            return ChannelPoolWrapper<IBPMService>.Using(
                "BPMService", 3,
                client =>
                {
                    return client.ReStartWF(oldWFInstanceID, newWFInstanceID);
                }, new ExceptionHit<CYSqlFault>());
        }

        #region 业务流实例

        /// <summary>
        /// 获取业务流实例（按发起人分页）
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="orgID">单位ID</param>
        /// <param name="wfBisTypeID">业务流类型</param>
        /// <param name="recTotal">记录数</param>
        /// <param name="wfInstanceStatus">流程状态</param>
        /// <param name="dutyID">职位</param>
        /// <param name="startDT">起始时间</param>
        /// <param name="endDT">结束时间</param>
        /// <param name="keyWords">查询关键字</param>
        /// <param name="pageIndex">起始页码 默认1</param>
        /// <param name="pageSize">单页数据量 默认20</param>
        /// <param name="orderField">排序列 默认为WFInstanceName</param>
        /// <param name="orderType">true.正序 false.逆序 默认正序</param>
        /// <returns>业务流实例列表</returns>
        public IList<WFInstance> WFInstanceInitiatedGet(string userID, string orgID, string wfBisTypeID, out int recTotal, string dutyID = null, int? wfInstanceStatus = null, DateTime? startDT = null, DateTime? endDT = null, string keyWords = "", int pageIndex = 1, int pageSize = 20, string orderField = "WFInstanceName", bool orderType = true)
        {
            // count receives the service's out total. It starts at 0 for the same
            // definite-assignment reason as in GetUserOrgSortGet, because it is read after the
            // lambda.
            int count = 0;
            var wfList =
             ChannelPoolWrapper<IBPMService>.Using(
                 "BPMService", 3,
                 client =>
                 {
                     // Every filter and paging value is forwarded in the service's order, with
                     // dutyID before wfInstanceStatus. Nulls and the defaults (page 1, size 20,
                     // WFInstanceName, ascending) are passed as they are, not resolved here.
                     return client.WFInstanceInitiatedGet(userID, orgID, wfBisTypeID,out count, dutyID, wfInstanceStatus, startDT, endDT, keyWords, pageIndex, pageSize, orderField, orderType);
                 }, new ExceptionHit<CYSqlFault>());
            // recTotal is assigned only after the call succeeds. If Using throws, the caller gets
            // neither a count nor a list.
            recTotal = count;
            return wfList;
        }
        #endregion
        #region 任务实例
        /// <summary>
        /// 获取业务流任务实例待办（按接收人分页）
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="orgID">单位ID</param>
        /// <param name="wfBisTypeID">业务流类型</param>
        /// <param name="recTotal">记录数</param>
        /// <param name="dutyID">职位</param>
        /// <param name="startOrgID">发起单位</param>
        /// <param name="startDT">起始时间</param>
        /// <param name="endDT">结束时间</param>
        /// <param name="keyWords">查询关键字</param>
        /// <param name="pageIndex">起始页码 默认1</param>
        /// <param name="pageSize">单页数据量 默认20</param>
        /// <param name="orderField">排序列 默认为WFInstanceName</param>
        /// <param name="orderType">true.正序 false.逆序 默认正序</param>
        /// <returns>业务流任务实例列表</returns>
        public IList<WFTaskInstanceExt> WFTaskInstanceTodoGet(string userID, string orgID, string wfBisTypeID, out int recTotal, string dutyID = null, string startOrgID = null, DateTime? startDT = null, DateTime? endDT = null, string keyWords = "", int pageIndex = 1, int pageSize = 20, string orderField = "WFInstanceName", bool orderType = true)
        {
            // This uses the same local-then-copy pattern as the initiated query. Here the argument
            // after dutyID is startOrgID, a string, rather than an instance status.
            int count = 0;
            var wfList =
             ChannelPoolWrapper<IBPMService>.Using(
                 "BPMService", 3,
                 client =>
                 {
                     // For example, a call with only userID, orgID and wfBisTypeID sends dutyID,
                     // startOrgID, startDT and endDT as null, keyWords as an empty string,
                     // pageIndex 1, pageSize 20, orderField "WFInstanceName" and orderType true.
                     return client.WFTaskInstanceTodoGet(userID, orgID, wfBisTypeID, out count, dutyID, startOrgID, startDT, endDT, keyWords, pageIndex, pageSize, orderField, orderType);
                 }, new ExceptionHit<CYSqlFault>());
            // The list and the count come from the same service call, so they describe the same
            // query.
            recTotal = count;
            return wfList;
        }

        /// <summary>
        /// 获取业务流任务实例已办（按接收人分页）
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="orgID">单位ID</param>
        /// <param name="wfBisTypeID">业务流类型</param>
        /// <param name="recTotal">记录数</param>
        /// <param name="dutyID">职位</param>
        /// <param name="startOrgID">发起单位</param>
        /// <param name="startDT">起始时间</param>
        /// <param name="endDT">结束时间</param>
        /// <param name="keyWords">查询关键字</param>
        /// <param name="pageIndex">起始页码 默认1</param>
        /// <param name="pageSize">单页数据量 默认20</param>
        /// <param name="orderField">排序列 默认为WFInstanceName</param>
        /// <param name="orderType">true.正序 false.逆序 默认正序</param>
        /// <returns>业务流任务实例列表</returns>
        public IList<WFTaskInstanceExt> WFTaskInstanceHandledGet(string userID, string orgID, string wfBisTypeID, out int recTotal, string dutyID = null, string startOrgID = null, DateTime? startDT = null, DateTime? endDT = null, string keyWords = "", int pageIndex = 1, int pageSize = 20, string orderField = "WFInstanceName", bool orderType = true)
        {
            // This matches the to-do query except for the service method it calls. Both lists
            // therefore take the same filters, paging and ordering arguments in the same
            // positions.
            int count = 0;
            var wfList =
             ChannelPoolWrapper<IBPMService>.Using(
                 "BPMService", 3,
                 client =>
                 {
                     // Argument order must match the service signature exactly. Reordering dutyID
                     // and startOrgID here would compile, since both are strings, but would send
                     // each value into the other's slot.
                     return client.WFTaskInstanceHandledGet(userID, orgID, wfBisTypeID, out count, dutyID, startOrgID, startDT, endDT, keyWords, pageIndex, pageSize, orderField, orderType);
                 }, new ExceptionHit<CYSqlFault>());
            // The total is copied only after a successful call, the same way as in the to-do
            // query.
            recTotal = count;
            return wfList;
        }

        /// <summary>
        /// 获取当前业务流模版实例正在处理的业务流实例数量
        /// </summary>
        /// <param name="wfTemplateID">业务流模版ID</param>
        /// <returns>流程实例数</returns>
        public int GetWFInstanceWaitingCounts(string wfTemplateID)
        {
            // The count is returned straight from the service. No locals are needed because this
            // method has no out or ref parameters.
            return
             ChannelPoolWrapper<IBPMService>.Using(
                 "BPMService", 3,
                 client =>
                 {
                     return client.GetWFInstanceWaitingCounts(wfTemplateID);
                 }, new ExceptionHit<CYSqlFault>());
        }

        /// <summary>
        /// 获取当前任务和子任务数
        /// </summary>
        /// <param name="wfTaskInstanceID"></param>
        /// <param name="parentWFTaskInstanceID"></param>
        /// <param name="currentCount"></param>
        /// <param name="childCount"></param>
        /// <returns></returns>
        public bool GetCurrentAndChildWFTaskCount(string wfTaskInstanceID, string parentWFTaskInstanceID, ref int currentCount, ref int childCount)
        {
            // These locals start at 0 and are the ones passed by ref, so the service always
            // receives 0 and 0. For example, a caller that passes currentCount 5 and childCount 2
            // still sends 0 and 0.
            int currentTaskCount = 0;
            int childTaskCount = 0;
            bool result =
             ChannelPoolWrapper<IBPMService>.Using(
                 "BPMService", 3,
                 client =>
                 {
                     // The method's own ref parameters cannot be used inside a lambda. The service
                     // therefore reads and updates the two locals instead.
                     return client.GetCurrentAndChildWFTaskCount(wfTaskInstanceID, parentWFTaskInstanceID, ref currentTaskCount, ref childTaskCount);
                 }, new ExceptionHit<CYSqlFault>());
            // Both ref parameters are overwritten whenever Using returns, even if result is false.
            // The caller's earlier values are replaced by whatever the service left in the locals,
            // which is 0 if it did not change them.
            currentCount = currentTaskCount;
            childCount = childTaskCount;
            return result;
        }

        /// <summary>
        /// 回退任务
        /// </summary>
        /// <param name="wfTaskInstanceID">任务实例ID</param>
        public bool BackWFTask(string wfTaskInstanceID)
        {
            return
             ChannelPoolWrapper<IBPMService>.Using(
                 "BPMService", 3,
                 client =>
                 {
                     // The task instance ID is forwarded unchanged, and the service's boolean says
                     // whether the step back was done.
                     return client.BackWFTask(wfTaskInstanceID);
                 }, new ExceptionHit<CYSqlFault>());
        }

        #region 结算方式映射
        /// <summary>
        /// 获取所有映射的教育局二级单位
        /// </summary>
        /// <returns>单位列表</returns>
        public IEnumerable<AccOrg> GetMappedAccOrg()
        {
            // The service call takes no arguments. The sequence it returns is passed through as
            // is, with no filtering or copying here.
            return ChannelPoolWrapper<IBPMService>.Using(
                 "BPMService", 3,
                 client =>
                 {
                     return client.GetMappedAccOrg();
                 }, new ExceptionHit<CYSqlFault>());
        }


        /// <summary>
        /// 获取结算方式枚举项
        /// </summary>
        /// <returns>枚举项列表</returns>
        public IEnumerable<SettlementModeItem> GetSettlementItem()
        {
            // The enumeration items come straight from the service, with no caching, so each call
            // asks the service again.
            return ChannelPoolWrapper<IBPMService>.Using(
                "BPMService", 3,
                client =>
                {
                    return client.GetSettlementItem();
                }, new ExceptionHit<CYSqlFault>());
        }

        /// <summary>
        /// 根据单位和财政年获取结算方式
        /// </summary>
        /// <param name="orgId">单位ID</param>
        /// <param name="fiscalYear">财政年</param>
        /// <returns>结算方式映射</returns>
        public IEnumerable<SettlementModeSet> GetMappedSettlementModeSet(string orgId, int fiscalYear)
        {
            // The organisation ID and fiscal year are forwarded together. Which mappings match
            // both is decided by the service, not here.
            return ChannelPoolWrapper<IBPMService>.Using(
                "BPMService", 3,
                client =>
                {
                    return client.GetMappedSettlementModeSet(orgId, fiscalYear);
                }, new ExceptionHit<CYSqlFault>());
        }

        /// <summary>
        /// 删除结算方式映射
        /// </summary>
        /// <param name="id">映射ID</param>
        /// <returns>是否成功</returns>
        public bool DeleteMappedSettlementMode(string id)
        {
            // The mapping ID goes to the service unchanged. The boolean result is returned without
            // interpretation.
            return ChannelPoolWrapper<IBPMService>.Using(
                "BPMService", 3,
                client =>
                {
                    return client.DeleteMappedSettlementMode(id);
                }, new ExceptionHit<CYSqlFault>());
        }

        /// <summary>
        /// 获取会计科目
        /// </summary>
        /// <param name="pid">上级科目编码</param>
        /// <param name="year">年份</param>
        /// <param name="orgnId">单位ID</param>
        /// <returns>会计科目列表</returns>
        public IEnumerable<AccountTitle> GetAccountTitle(string pid, int year, string orgnId)
        {
            // The arguments are forwarded in the order pid, year, orgnId. Keep that order if the
            // signature changes, because pid and orgnId are both strings and swapping them would
            // still compile.
            return ChannelPoolWrapper<IBPMService>.Using(
                "BPMService", 3,
                client =>
                {
                    return client.GetAccountTitle(pid, year, orgnId);
                }, new ExceptionHit<CYSqlFault>());
        }

        /// <summary>
        /// 保存结算方式
        /// </summary>
        /// <param name="settlementModeSets">结算方式列表</param>
        /// <returns>是否保存成功</returns>
        public bool SaveSettlementMode(IEnumerable<SettlementModeSet> settlementModeSets)
        {
            return ChannelPoolWrapper<IBPMService>.Using(
                "BPMService", 3,
                client =>
                {
                    // ToArray enumerates the input once, inside the lambda, just before the call.
                    // A null sequence makes ToArray throw at that point, and a lazy sequence is
                    // evaluated only then.
                    return client.SaveSettlementMode(settlementModeSets.ToArray());
                }, new ExceptionHit<CYSqlFault>());
        }

        #endregion

        #region 表单模板定义 (for FormBuilder 2.0)

        /// <summary>
        /// 添加表单模板(row)
        /// </summary>
        /// <param name="template"></param>
        /// <returns></returns>
        public CYResponse AddFormTemplateV2(FormTemplate template)
        {
            // Any exception that escapes Using is caught here and turned into a CYResponse with
            // success false. The add methods therefore never throw to their caller.
            try
            {
                return
                ChannelPoolWrapper<IBPMService>.Using(
                 "BPMService", 3,
                 c => c.AddFormTemplateV2(template),
                 new ExceptionHit<CYSqlFault>()
                );
            }
            catch (Exception e)
            {
                // Only the exception's Message is kept. Callers must check success and msg instead
                // of catching, and the exception type is not available to them.
                return new CYResponse()
                {
                    success = false,
                    msg = e.Message
                };
            }
        }

        /// <summary>
        /// 添加表单分组项
        /// </summary>
        /// <param name="itemGroups"></param>
        /// <returns></returns>
        public CYResponse AddFormTemplateItemGroups(IEnumerable<FormItemGroup> itemGroups)
        {
            // This uses the same convert-to-response handling as AddFormTemplateV2. The group
            // sequence is forwarded as given, without being copied to an array first.
            try
            {
                return
                ChannelPoolWrapper<IBPMService>.Using(
                 "BPMService", 3,
                 c => c.AddFormTemplateItemGroups(itemGroups),
                 new ExceptionHit<CYSqlFault>()
                );
            }
            catch (Exception e)
            {
                // Failures are reported through success false and the exception message, as in the
                // other add methods.
                return new CYResponse()
                {
                    success = false,
                    msg = e.Message
                };
            }
        }

        /// <summary>
        /// 添加表单模板项(column)
        /// </summary>
        /// <param name="templateItems"></param>
        /// <returns></returns>
        public CYResponse AddFormTemplateItemsV2(IEnumerable<FormTemplateItem> templateItems)
        {
            // The template items are forwarded unchanged. Any failure, including a fault passed on
            // by Using, ends up in the returned response rather than as an exception.
            try
            {
                return
                ChannelPoolWrapper<IBPMService>.Using(
                 "BPMService", 3,
                 c => c.AddFormTemplateItemsV2(templateItems),
                 new ExceptionHit<CYSqlFault>()
                );
            }
            catch (Exception e)
            {
                // The response built here carries only success and msg. Any other CYResponse
                // members keep their defaults.
                return new CYResponse()
                {
                    success = false,
                    msg = e.Message
                };
            }
        }

        /// <summary>
        /// 根据业务流模板ID获取表单模板
        /// </summary>
        /// <param name="wfTemplateId"></param>
        /// <returns></returns>
        public FormTemplate GetFormTemplateByWFTemplateId(string wfTemplateId)
        {
            // The read methods handle errors the opposite way from the add methods. The catch
            // passes the exception on, so a failed lookup reaches the caller as an exception
            // rather than as a response object.
            try
            {
                return
                ChannelPoolWrapper<IBPMService>.Using(
                 "BPMService", 3,
                 c => c.GetFormTemplateByWFTemplateId(wfTemplateId),
                 new ExceptionHit<CYSqlFault>()
                );
            }
            catch (Exception e)
            {
                // The caught exception object is thrown again. The caller sees the same type and
                // message that left Using.
                throw e;
            }
        }

        /// <summary>
        /// 根据模板ID获取表单模板
        /// </summary>
        /// <param name="formTemplateID"></param>
        /// <returns></returns>
        public FormTemplate GetFormTemplateByFormTemplateId(string formTemplateID)
        {
            // This lookup is by form template ID rather than by business-flow template ID, and it
            // uses the same rethrow handling as the previous method.
            try
            {
                return
                ChannelPoolWrapper<IBPMService>.Using(
                 "BPMService", 3,
                 c => c.GetFormTemplateByFormTemplateId(formTemplateID),
                 new ExceptionHit<CYSqlFault>()
                );
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 获取表单分组
        /// </summary>
        /// <param name="formTemplateID"></param>
        /// <returns></returns>
        public IEnumerable<FormItemGroup> GetFormItemGroupsByFormTemplateId(string formTemplateID)
        {
            // The groups of one form template are returned as the service gives them, with no
            // sorting or filtering on this side.
            try
            {
                return
                ChannelPoolWrapper<IBPMService>.Using(
                 "BPMService", 3,
                 c => c.GetFormItemGroupsByFormTemplateId(formTemplateID),
                 new ExceptionHit<CYSqlFault>()
                );
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 根据ID获取表单字段
        /// </summary>
        /// <param name="formTemplateItemId"></param>
        /// <returns></returns>
        public FormTemplateItem GetFormTemplateItemByIDV2(string formTemplateItemId)
        {
            // This fetches one form item by its own ID. Whatever the service returns for an
            // unknown ID is passed straight through.
            try
            {
                return
                ChannelPoolWrapper<IBPMService>.Using(
                 "BPMService", 3,
                 c => c.GetFormTemplateItemByIDV2(formTemplateItemId),
                 new ExceptionHit<CYSqlFault>()
                );
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 根据表单模板ID获得表单模板项
        /// </summary>
        /// <param name="formTemplateID"></param>
        /// <returns></returns>
        public IEnumerable<FormTemplateItem> GetFormTemplateItemsByFormTemplateId(string formTemplateID)
        {
            // All items of one form template are returned in the service's order. Failures are
            // rethrown, not wrapped.
            try
            {
                return
                ChannelPoolWrapper<IBPMService>.Using(
                 "BPMService", 3,
                 c => c.GetFormTemplateItemsByFormTemplateId(formTemplateID),
                 new ExceptionHit<CYSqlFault>()
                );
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 查询用户关联的表单模板列表
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public IEnumerable<FormTemplate> GetFormTemplateListByUserId(string userId)
        {
            // The user ID is forwarded unchanged, and the service decides which templates count as
            // linked to that user.
            try
            {
                return
                ChannelPoolWrapper<IBPMService>.Using(
                 "BPMService", 3,
                 c => c.GetFormTemplateListByUserId(userId),
                 new ExceptionHit<CYSqlFault>()
                );
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #endregion

        #region 表单实例数据管理 (for FormBuilder 2.0)

        /// <summary>
        /// 根据业务流实例id查询表单数据实例
        /// </summary>
        /// <param name="wfInstanceId"></param>
        /// <returns></returns>
        public FormInstance GetFormInstanceByWFInstanceIdV2(string wfInstanceId)
        {
            // This fetches the form instance attached to one business-flow instance. Its ID can
            // then be passed to GetFormDataByFormInstanceIdV2 to read the stored values.
            try
            {
                return
                ChannelPoolWrapper<IBPMService>.Using(
                 "BPMService",3,
                 c => c.GetFormInstanceByWFInstanceIdV2(wfInstanceId),
                 new ExceptionHit<CYSqlFault>()
                );
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 根据表单实例id查询表单数据列表
        /// </summary>
        /// <param name="formInstanceId"></param>
        /// <returns></returns>
        public IEnumerable<FormData> GetFormDataByFormInstanceIdV2(string formInstanceId)
        {
            // The data rows of one form instance come back as the service returns them. Exceptions
            // are passed on to the caller.
            try
            {
                return
                ChannelPoolWrapper<IBPMService>.Using(
                 "BPMService", 3,
                 c => c.GetFormDataByFormInstanceIdV2(formInstanceId),
                 new ExceptionHit<CYSqlFault>()
                );
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 写入表单数据(row)
        /// </summary>
        /// <param name="dataList"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public CYResponse AddFormDataV2(IEnumerable<FormData> dataList, string userId)
        {
            // This write follows the add-method convention. The data rows and the user ID go to
            // the service together, and any exception becomes a failed CYResponse.
            try
            {
                return
               ChannelPoolWrapper<IBPMService>.Using(
                "BPMService", 3,
                c => c.AddFormDataV2(dataList, userId),
                new ExceptionHit<CYSqlFault>()
               );
            }
            catch (Exception e)
            {
                // The caller sees the exception message in msg with success false, and nothing is
                // thrown from this method.
                return new CYResponse()
                {
                    success = false,
                    msg = e.Message
                };
            }
        }
        #endregion

        #region 通用属性字典项管理
        /// <summary>
        /// 根据查询条件查询符合条件的下拉项
        /// </summary>
        /// <returns></returns>
        public IEnumerable<DictItemEx> GetResourceDataV2(IDictionary paramDict)
        {
            // The non-generic IDictionary is forwarded as it is. Which keys the service reads as
            // query conditions is not checked or changed here.
            try
            {
                return
                ChannelPoolWrapper<IBPMService>.Using(
                 "BPMService", 3,
                 c => c.GetResourceDataV2(paramDict),
                 new ExceptionHit<CYSqlFault>()
                );
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion
        /// <summary>
        /// 删除表单分组
        /// </summary>
        /// <param name="groupIds"></param>
        /// <returns></returns>
        public CYResponse DeleteFormItemGroups(string groupIds)
        {
            // groupIds is a single string that is passed on unchanged. How several IDs are packed
            // into it is up to the caller and the service.
            try
            {
                return
                ChannelPoolWrapper<IBPMService>.Using(
                 "BPMService", 3,
                 c => c.DeleteFormItemGroups(groupIds),
                 new ExceptionHit<CYSqlFault>()
                );
            }
            catch (Exception e)
            {
                // A delete failure returns success false with the exception message, matching the
                // add methods rather than the read methods.
                return new CYResponse()
                {
                    success = false,
                    msg = e.Message
                };
            }
        }
        #endregion

        #endregion
    }
}
