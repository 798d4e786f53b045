/*
 * Forwards budget-indicator, calculation-unit, pending-task, certificate and voucher operations to
 * a remote IBPMService, with each public method making exactly one ChannelPoolWrapper.Using call
 * that has the same endpoint name, argument and fault handler. Wrapper inputs are unwrapped
 * through their Original… properties before sending. Returned lists are usually rebuilt as wrapper
 * objects in the service's order. Certificate, voucher-template and journalizing reads also pass
 * their wrappers to UpdateCache before returning them. The shown methods touch no fields and do
 * not depend on being called in any order.
 */
using System.Collections.Generic;
using System.Linq;
using JalriMex.ApplicationServices;
using JalriMex.BPMObjectWrapper;
using JalriMex.Service.Utility;
using BPM = JalriMex.BPMObject;
using FormObj = JalriMex.FormObject;

namespace JalriMex.DraviTec
{
    public partial class BPMManager : IBPMManager
    {
        #region 业绩考核单元指标

                /// <summary>
        /// 根据指标计算结果提交记录改变
        /// </summary>
        /// <param name="budgeIndicatorList"></param>
        /// <returns></returns>
        public IEnumerable<BudgeIndicatorWrapper> UpdateBudgeIndicator(IEnumerable<BudgeIndicatorWrapper> budgeIndicatorList)
        {
            // Select and ToArray run inside the lambda, so the input sequence is read only when
            // Using invokes it. The whole batch goes to the service in one call. No values are
            // written back to the input wrappers here; callers see the service's reply only
            // through the returned list.
            List<FormObj.BudgeIndicator> dataList = ChannelPoolWrapper<IBPMService>.Using(
                               "BPMService",
                               3,
                               client => client.UpdateBudgeIndicator(budgeIndicatorList.Select(bi => bi.OriginalBudgeIndicator).ToArray()).ToList(),
                               new ExceptionHit<CYSqlFault>());
            // One wrapper is built per returned record, in the order the service sent them. For
            // example, a reply of 3 indicators gives a list of 3 BudgeIndicatorWrapper objects,
            // and an empty reply gives an empty list.
            List<BudgeIndicatorWrapper> wrapperList = dataList.Select(template => new BudgeIndicatorWrapper(template)).ToList();
            return wrapperList;
        }

        /// <summary>
        /// 得到叶子节点的指标记录
        /// </summary>
        /// <param name="pIndicatorIds"></param>
        /// <returns></returns>
        public IEnumerable<BudgeIndicatorWrapper> GetLeafIndicators(string pIndicatorIds)
        {
            // pIndicatorIds is passed through exactly as given; this layer does not split, trim or
            // check the string.
            List<FormObj.BudgeIndicator> dataList = ChannelPoolWrapper<IBPMService>.Using(
                               "BPMService",
                               3,
                               client => client.GetLeafIndicators(pIndicatorIds).ToList(),
                               new ExceptionHit<CYSqlFault>());
            List<BudgeIndicatorWrapper> wrapperList = dataList.Select(template => new BudgeIndicatorWrapper(template)).ToList();
            return wrapperList;
        }

        /// <summary>
        /// 保存预算目标责任
        /// </summary>
        /// <param name="budgeDuty"></param>
        public bool UpdateBudgeDuty(BudgeDutyWrapper budgeDuty)
        {
            // The variable holds the service's bool reply, not a list, and it is returned
            // unchanged.
            bool dataList = ChannelPoolWrapper<IBPMService>.Using(
                               "BPMService",
                               3,
                               client => client.UpdateBudgeDuty(budgeDuty.OriginalBudgeDuty),
                               new ExceptionHit<CYSqlFault>());

            return dataList;
        }

        /// <summary>
        /// 取消目标责任书
        /// </summary>
        /// <param name="budgeDutyId"></param>
        /// <returns></returns>
        public bool CancelBudgetMainDuty(string budgeDutyId)
        {

            // budgeDutyId goes to the service as given, and its bool result is returned without
            // further checks.
            bool flag = ChannelPoolWrapper<IBPMService>.Using(
                          "BPMService",
                          3,
                          client => client.CancelBudgetMainDuty(budgeDutyId),
                          new ExceptionHit<CYSqlFault>());

            return flag;
        }

        /// <summary>
        /// 载入预算数据
        /// </summary>
        /// <returns></returns>
        public bool GetSyncBudgetData()
        {

            // Each call goes through the pooled client for the "BPMService" endpoint, with 3
            // passed as the pool argument and failures routed to the CYSqlFault exception handler.
            bool flag = ChannelPoolWrapper<IBPMService>.Using(
                        "BPMService",
                        3,
                        client => client.GetSyncBudgetData(),
                        new ExceptionHit<CYSqlFault>());

            return flag;
        }

        /// <summary>
        /// 同步数据到QMYS
        /// </summary>
        /// <returns></returns>
        public bool SyncBudgetDataToQMYS()
        {
            // Takes no arguments, so what is sent is decided entirely by the service call; its
            // bool reply is returned as is.
            bool flag = ChannelPoolWrapper<IBPMService>.Using(
                        "BPMService",
                        3,
                        client => client.SyncBudgetDataToQMYS(),
                        new ExceptionHit<CYSqlFault>());

            return flag;
        }

        #endregion

        #region 单位核算

        /// <summary>
        /// 得到所有单位核算的单元
        /// </summary>
        /// <returns></returns>
        public IEnumerable<CalcUnitWrapper> GetCalcUnitList()
        {
            // ToList inside the lambda reads the full reply during the pooled call rather than
            // later, in the caller.
            List<FormObj.CalcUnit> dataList = ChannelPoolWrapper<IBPMService>.Using(
                                "BPMService",
                                3,
                                client => client.GetCalcUnitList().ToList(),
                                new ExceptionHit<CYSqlFault>());
            // Converts each FormObj.CalcUnit into a CalcUnitWrapper; the order of the reply is
            // kept.
            List<CalcUnitWrapper> wrapperList = dataList.Select(template => new CalcUnitWrapper(template)).ToList();
            return wrapperList;
        }
        #endregion

        #region 代办事宜流程管理

        /// <summary>
        /// 获得代办事宜的流程信息（流程信息数据扩展）
        /// </summary>
        /// <param name="userId">User</param>
        /// <param name="pageSize">多少页</param>
        /// <param name="pageRow">每页多少行记录</param>
        /// <param name="orderField">排序字段</param>
        /// <param name="orderType">顺序/逆序</param>
        /// <param name="strWhere">查询条件</param>
        /// <param name="total">输出参数，总共多少条记录</param>
        /// <returns></returns>
        public IEnumerable<WFTaskInstanceExtWrapper> GetWFTasksExtByPage(string userId, int pageSize, int pageRow, string orderField, bool orderType, string strWhere, out int total)
        {
            // count must be definitely assigned before the lambda can capture it and pass it as an
            // out argument. It is set only if the service call inside the lambda completes. If the
            // lambda never reaches that call, total ends as 0.
            int count = 0;
            // Calls GetWFTasksExtByWhere on the service, which is a different name from this
            // method. The paging, ordering and where arguments are forwarded in the same order
            // they arrive.
            List<BPM.WFTaskInstanceExt> dataList = ChannelPoolWrapper<IBPMService>.Using(
                                "BPMService",
                                3,
                                client => client.GetWFTasksExtByWhere
                                (userId, pageSize, pageRow, orderField, orderType, strWhere, out count).ToList(),
                                new ExceptionHit<CYSqlFault>());
            {
                // total is copied from the captured count only after Using has returned. For
                // example, if the service reports 57 matching tasks while returning one page of
                // 10, total is 57 and the list holds 10 wrappers.
                total = count;

                // The same BPM.WFTaskInstanceExt records are wrapped one-to-one; no filtering or
                // re-sorting happens here.
                List<WFTaskInstanceExtWrapper> wrapperList = dataList.Select(template => new WFTaskInstanceExtWrapper(template)).ToList();
                return wrapperList;
            }
        }

        /// <summary>
        /// 获得代办事宜的流程信息（包括关键字查询）
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="pageSize"></param>
        /// <param name="pageRow"></param>
        /// <param name="orderField"></param>
        /// <param name="orderType"></param>
        /// <param name="strWhere"></param>
        /// <param name="keyWords"></param>
        /// <param name="total"></param>
        /// <returns></returns>
        public IEnumerable<BPM.WFTaskInstanceExt> GetWFTasksExtByPage(string userId, int pageSize, int pageRow, string orderField, bool orderType, string strWhere, string keyWords, out int total)
        {
            // Same capture pattern as the overload without keyWords: count starts at 0 and is
            // filled through the out argument of GetWFTasksByKeywords.
            int count = 0;
            // Unlike the other overload, this one sends keyWords as well, and calls
            // GetWFTasksByKeywords instead.
            var dataList = ChannelPoolWrapper<IBPMService>.Using(
                                "BPMService",
                                3,
                                client => client.GetWFTasksByKeywords
                                (userId, pageSize, pageRow, orderField, orderType, strWhere, keyWords, out count).ToList(),
                                new ExceptionHit<CYSqlFault>());
            {
                total = count;
                // Returns the raw BPM.WFTaskInstanceExt list with no wrappers and no UpdateCache
                // call, so callers of the two overloads get different element types.
                return dataList;
            }
        }

        /// <summary>
        /// 根据模版ID得到相关的表单信息
        /// </summary>
        /// <param name="wfTemplateID"></param>
        /// <returns></returns>
        public IEnumerable<FormTemplateWrapper> GetFormTemplatesByWFTemlateID(string wfTemplateID)
        {
            // wfTemplateID is forwarded unchanged to the service method of the same spelling; the
            // reply is read fully by ToList inside the lambda.
            List<FormObj.FormTemplate> dataList = ChannelPoolWrapper<IBPMService>.Using(
                                "BPMService",
                                3,
                                client => client.GetFormTemplatesByWFTemlateID(wfTemplateID).ToList(),
                                new ExceptionHit<CYSqlFault>());
            List<FormTemplateWrapper> wrapperList = dataList.Select(template => new FormTemplateWrapper(template)).ToList();
            return wrapperList;
        }

        /// <summary>
        /// 生成证书
        /// </summary>
        /// <param name="wfTaskInstanceID"></param>
        /// <param name="formInstanceID"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool CreateCertificate(string wfTaskInstanceID, string formInstanceID, string name)
        {
            // All three arguments pass straight through, and the bool reply is the only result.
            bool flag = ChannelPoolWrapper<IBPMService>.Using(
                         "BPMService",
                         3,
                         client => client.CreateCertificate(wfTaskInstanceID, formInstanceID, name),
                         new ExceptionHit<CYSqlFault>());
            return flag;
        }

        /// <summary>
        /// 预览Certificate
        /// </summary>
        /// <param name="formInstanceID"></param>
        /// <returns></returns>
        public IEnumerable<CertificateWrapper> PreviewCertificate(string formInstanceID)
        {
            // formInstanceID is forwarded as given, and ToList reads the whole certificate list
            // during the call.
            List<BPM.Certificate> dataList = ChannelPoolWrapper<IBPMService>.Using(
                            "BPMService",
                            3,
                            client => client.PreviewCertificate(formInstanceID).ToList(),
                            new ExceptionHit<CYSqlFault>());

            List<CertificateWrapper> wrapperList = dataList.Select(template => new CertificateWrapper(template)).ToList();
            // The same wrapper list handed to UpdateCache is the one returned, so the caller and
            // UpdateCache see the same instances.
            UpdateCache(wrapperList);
            return wrapperList;
        }
        #endregion

        #region 凭证管理

        /// <summary>
        /// 添加FormTemplateVch
        /// </summary>
        /// <param name="formTemplateVch"></param>
        /// <returns></returns>
        public bool AddFormTemplateVch(IEnumerable<FormTemplateVchWrapper> formTemplateVch)
        {
            // Each wrapper is reduced to its OriginalFormTemplateVch, and the array is built
            // inside the lambda, so the whole batch is sent in one call.
            bool flag = ChannelPoolWrapper<IBPMService>.Using(
             "BPMService",
             3,
             client => client.AddFormTemplateVch(formTemplateVch.Select(s => s.OriginalFormTemplateVch).ToArray()),
             new ExceptionHit<CYSqlFault>());
            return flag;
        }

        /// <summary>
        /// 删除FormTemplateVch
        /// </summary>
        /// <param name="formTemplateVchIDs"></param>
        /// <returns></returns>
        public bool DeleteFormTemplateVch(string formTemplateVchIDs)
        {
            // formTemplateVchIDs is one string passed unchanged; this layer does not parse it into
            // separate IDs.
            bool flag = ChannelPoolWrapper<IBPMService>.Using(
                         "BPMService",
                         3,
                         client => client.DeleteFormTemplateVch(formTemplateVchIDs),
                         new ExceptionHit<CYSqlFault>());
            return flag;
        }

        /// <summary>
        /// 得到FormTemplateEx
        /// </summary>
        /// <param name="formTemplateIds"></param>
        /// <returns></returns>
        public IEnumerable<FormObj.FormTemplateEx> GetFormTemplateEx(string formTemplateIds)
        {
            // The reply is returned as received: there is no ToList and no wrapping, so callers
            // get FormObj.FormTemplateEx objects directly.
            var flag = ChannelPoolWrapper<IBPMService>.Using(
                         "BPMService",
                         3,
                         client => client.GetFormTemplateEx(formTemplateIds),
                         new ExceptionHit<CYSqlFault>());
            return flag;
        }

        /// <summary>
        /// 添加FormTemplateEx
        /// </summary>
        /// <param name="formTemplateExs"></param>
        /// <returns></returns>
        public bool AddFormTemplateEx(IEnumerable<FormObj.FormTemplateEx> formTemplateExs)
        {
            // Raw FormTemplateEx objects are copied into an array inside the lambda, with no
            // wrapper to unwrap, and sent as one batch.
            bool flag = ChannelPoolWrapper<IBPMService>.Using(
                         "BPMService",
                         3,
                         client => client.AddFormTemplateEx(formTemplateExs.ToArray()),
                         new ExceptionHit<CYSqlFault>());
            return flag;
        }
        /// <summary>
        /// 更新FormTemplateEx
        /// </summary>
        /// <param name="formTemplateExs"></param>
        /// <returns></returns>
        public bool UpdateFormTemplateEx(IEnumerable<FormObj.FormTemplateEx> formTemplateExs)
        {
            // Mirrors AddFormTemplateEx: the same array conversion, with the service's
            // UpdateFormTemplateEx call and its bool reply.
            bool flag = ChannelPoolWrapper<IBPMService>.Using(
                         "BPMService",
                         3,
                         client => client.UpdateFormTemplateEx(formTemplateExs.ToArray()),
                         new ExceptionHit<CYSqlFault>());
            return flag;
        }
        /// <summary>
        /// 删除FormTemplateEx
        /// </summary>
        /// <param name="formTemplateExIds"></param>
        /// <returns></returns>
        public bool DeleteFormTemplateEx(string formTemplateExIds)
        {
            // formTemplateExIds is passed unchanged, and the bool reply is returned as is.
            var flag = ChannelPoolWrapper<IBPMService>.Using(
                          "BPMService",
                          3,
                          client => client.DeleteFormTemplateEx(formTemplateExIds),
                          new ExceptionHit<CYSqlFault>());
            return flag;

        }
        /// <summary>
        /// 得到FormTemplateVch
        /// </summary>
        /// <param name="formTemlateID"></param>
        /// <param name="taskTempalteID"></param>
        /// <returns></returns>
        public IEnumerable<FormTemplateVchWrapper> GetFormTemplateVchList(string formTemlateID, string taskTempalteID)
        {
            // Both template IDs are forwarded in the order given.
            List<BPM.FormTemplateVch> dataList = ChannelPoolWrapper<IBPMService>.Using(
                            "BPMService",
                            3,
                            client => client.GetFormTemplateVchList(formTemlateID, taskTempalteID).ToList(),
                            new ExceptionHit<CYSqlFault>());

            List<FormTemplateVchWrapper> wrapperList = dataList.Select(template => new FormTemplateVchWrapper(template)).ToList();
            // The wrappers are given to UpdateCache before being returned, the same as the other
            // voucher-template and journalizing reads.
            UpdateCache(wrapperList);
            return wrapperList;
        }

        /// <summary>
        /// 得到CertificateItems
        /// </summary>
        /// <param name="workInstanceID"></param>
        /// <param name="formTemlateID"></param>
        /// <param name="taskTempalteID"></param>
        /// <returns></returns>
        public IEnumerable<FormTemplateVchWrapper> GetCertificateItems(string workInstanceID, string formTemlateID, string taskTempalteID)
        {
            // Adds workInstanceID in front of the two template IDs but returns the same
            // FormTemplateVch type as GetFormTemplateVchList.
            List<BPM.FormTemplateVch> dataList = ChannelPoolWrapper<IBPMService>.Using(
                            "BPMService",
                            3,
                            client => client.GetCertificateItems(workInstanceID, formTemlateID, taskTempalteID).ToList(),
                            new ExceptionHit<CYSqlFault>());

            // Wraps each FormTemplateVch one-to-one, so an empty reply gives an empty list, which
            // is still passed to UpdateCache.
            List<FormTemplateVchWrapper> wrapperList = dataList.Select(template => new FormTemplateVchWrapper(template)).ToList();
            UpdateCache(wrapperList);
            return wrapperList;
        }
        /// <summary>
        /// 得到Journalizing列表
        /// </summary>
        /// <param name="workInstanceID"></param>
        /// <param name="wfTaskTemplateID"></param>
        /// <returns></returns>
        public IEnumerable<JournalizingWrapper> GetJournalizingList(string workInstanceID, string wfTaskTemplateID)
        {
            // workInstanceID and wfTaskTemplateID are forwarded as given, and ToList reads all
            // journalizing rows during the call.
            List<BPM.Journalizing> dataList = ChannelPoolWrapper<IBPMService>.Using(
                            "BPMService",
                            3,
                            client => client.GetJournalizingList(workInstanceID, wfTaskTemplateID).ToList(),
                            new ExceptionHit<CYSqlFault>());
            List<JournalizingWrapper> wrapperList = dataList.Select(template => new JournalizingWrapper(template)).ToList();
            UpdateCache(wrapperList);
            return wrapperList;
        }
        /// <summary>
        /// 得到证书Journalizing列表
        /// </summary>
        /// <param name="certificateID"></param>
        /// <returns></returns>
        public IEnumerable<JournalizingWrapper> GetCertificateJournalizingList( string certificateID)
        {
            // Looks up journalizing rows by certificateID alone, then wraps them and passes them
            // to UpdateCache like GetJournalizingList.
            List<BPM.Journalizing> dataList = ChannelPoolWrapper<IBPMService>.Using(
                            "BPMService",
                            3,
                            client => client.GetCertificateJournalizingList(certificateID).ToList(),
                            new ExceptionHit<CYSqlFault>());
            List<JournalizingWrapper> wrapperList = dataList.Select(template => new JournalizingWrapper(template)).ToList();
            UpdateCache(wrapperList);
            return wrapperList;
        }

        /// <summary>
        /// 更新Journalizing
        /// </summary>
        /// <param name="journalizing"></param>
        /// <returns></returns>
        public bool UpdateJournalizing_(BPM.Journalizing journalizing)
        {
            // Sends the unwrapped BPM.Journalizing object as received, and returns the service's
            // bool reply.
            bool flag = ChannelPoolWrapper<IBPMService>.Using(
                     "BPMService",
                     3,
                     client => client.UpdateJournalizing_(journalizing),
                     new ExceptionHit<CYSqlFault>());
            return flag;
        }
        /// <summary>
        /// 创建凭证数据
        /// </summary>
        /// <param name="vchID"></param>
        /// <returns></returns>
        public bool CreateVoucher(string vchID)
        {
            // vchID is the only input and is forwarded unchanged; the bool result comes straight
            // from the service.
            bool flag = ChannelPoolWrapper<IBPMService>.Using(
                     "BPMService",
                     3,
                     client => client.CreateVoucher(vchID),
                     new ExceptionHit<CYSqlFault>());
            return flag;
        }
        #endregion

    }
}
