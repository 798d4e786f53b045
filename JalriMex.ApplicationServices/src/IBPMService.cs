/*
 * Declares the WCF service contract behind which the budget, form designer, workflow engine,
 * voucher, contract, attachment, holiday and organization-mapping operations are exposed to
 * clients. Every operation is request-reply, since none sets IsOneWay, and every one declares
 * CYSqlFault as its typed fault, so a client can catch FaultException<CYSqlFault> and read the
 * detail. The Namespace on the contract and each method name together form the default SOAP
 * Action, which an explicit Action or ReplyAction replaces. Endpoint configuration binds to the
 * name "IBPMService" given by ConfigurationName. Data flows only through parameters and replies,
 * so each server-assigned value returns in a reply or an out or ref argument.
 */
using JalriMex.AuthorizationObject;
using JalriMex.BPMObject;
using JalriMex.FormObject;
using JalriMex.ObjectBase;
using JalriMex.ReportObject;
using JalriMex.Service.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.ServiceModel;

namespace JalriMex.ApplicationServices
{
    /// <summary>
    /// 注意:如果更改此处的接口名“IBPMService”，也必须更新 Web.config 中对 'IBPMService' 的引用。
    /// </summary>
    [ServiceContract(Namespace = "http://JalriMex.Services/", ConfigurationName = "IBPMService")]
    [ServiceKnownType(typeof(Indicator))]
    [ServiceKnownType(typeof(BudgeIndicator))]
    public interface IBPMService
    {
        #region 预算
        #region 预算调整

        /// <summary>
        /// 预算调整提交 写数据
        /// </summary>
        /// <param name="bTask"></param>
        /// <param name="bValues"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool SaveBudgetAdjustTaskAndValue(BudgeTask bTask, BudgetValue[] bValues);

        /// <summary>
        /// 预算保存 写数据
        /// </summary>
        /// <param name="bTask"></param>
        /// <param name="bValues"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool SaveBudgetTaskAndValue(BudgeTask bTask, BudgetValue[] bValues);

        #endregion
        #region 预算台帐
        /// <summary>
        /// 根据预算编制年度、部门获取预算账册
        /// </summary>
        /// <param name="year"></param>
        /// <param name="orgId"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        IEnumerable<BudgeBook> GetBudgeBookFiscalYearOrg(int year, string orgId = null);
        /// <summary>
        /// 保存预算台帐
        /// </summary>
        /// <param name="budgeBooks"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool SaveBudgeBook(IEnumerable<BudgeBook> budgeBooks);
        #endregion
        #region 预算年度设置

        /// <summary>
        /// 获取预算预算年度列表
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        short[] GetBudgetFiscalYears();

        #endregion
        #region 预算汇总表

        /// <summary>
        /// 根据提交年份，部门查询
        /// </summary>
        /// <param name="year"></param>
        /// <param name="orgId"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(JalriMex.Service.Utility.CYSqlFault))]
        BudgetValue[] GetBudgetFiscalYearOrgBudgetIndicators(int year, string orgId = null);

        #endregion
        #region 预算调整查询

        /// <summary>
        /// 根据预算编制年度、预算指标名称及部门代码获取预算调整查询表
        /// </summary>
        /// <param name="year">预算编制年度 可空</param>
        /// <param name="budgeIndicator">预算指标ID 可空</param>
        /// <param name="deptId">部门ID 可空</param>
        /// <returns></returns>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(JalriMex.Service.Utility.CYSqlFault))]
        BudgetAdjustmentQuery[] GetBudgeAdjustmentQuery(string year, string budgeIndicator, string deptId);


        #endregion

        #region 预算指标

        /// <summary>
        /// 通过部门ID获取BudgetIndicator表数据
        /// </summary>
        /// <param name="orgId"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(JalriMex.Service.Utility.CYSqlFault))]
        BudgeIndicator[] GetBudgetIndicatorByOrgId(string orgId);

        /// <summary>
        /// 根据父级预算指标ID获取预算指标集
        /// </summary>
        /// <param name="pBudgetIndicator"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        BudgeIndicator[] GetBudgetIndicatorByPBudgetIndicator(string pBudgetIndicator);

        #endregion

        #region 预算数
        #region 预算调整申请

        /// <summary>
        /// 根据任务ID获取预算数信息
        /// </summary>
        /// <param name="wfTaskInstanceId"></param>
        /// <param name="deptId"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        BudgetValue[] GetBudgetValueByDeptIDWFTaskInstanceId(string wfTaskInstanceId, string deptId);

        /// <summary>
        /// 保存【预算调整申请】中【事务审核】的OK数
        /// </summary>
        /// <param name="wfInstanceID"></param>
        /// <returns></returns>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        bool CreateBudgeValueVer(string wfInstanceID);

        /// <summary>
        /// 根据任务实例ID获取预算任务
        /// </summary>
        /// <param name="wfTaskInstanceId"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        BudgeTask[] GetBudgetTaskByWFTaskInstanceId(string wfTaskInstanceId);

        #endregion
        #region 预算汇总

        /// <summary>
        /// 批量更新预算执行数
        /// </summary>
        /// <param name="budgetValues">预算数实体集合</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool UpdateBudgeValue(BudgetValue[] budgetValues);

        /// <summary>
        /// 根据预算调整申请中的实例ID 获取调制后的预算数 
        /// </summary>
        /// <param name="wfInstanceId"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        BudgetValue[] GetBudgetSummaryValue(string wfInstanceId);

        /// <summary>
        /// 通过工作实例ID和预算指标ID 获取预算数据
        /// </summary>
        /// <param name="wfInstanceId"></param>
        /// <param name="budgetIndicatorID"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        BudgetValue[] GetBudgetValueByWFInstanceIDAndBudgetIndicatorID(string wfInstanceId, string budgetIndicatorID);


        #endregion

        /// <summary>
        /// The year is passed here as an int, while GetBudgetFiscalYears answers with short values.
        /// A short widens to int implicitly, so a year taken from that list can be passed straight
        /// in without a cast.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        string GetBudgetTaskId(int year);



        #endregion
        #endregion

        #region 表单权限
        /// <summary>
        /// The identity type is passed as free text here, whereas GetWFBisTypes takes the
        /// IdentityType enum. Nothing in the contract limits the string, so callers must send the
        /// exact text form the service expects.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        IndicatorPermission[] GetIndicatorPermission(string formTemplateID, string identityID, string identityType);
        /// <summary>
        /// 保存表单的字段权限
        /// </summary>
        /// <param name="formTemplateID"></param>
        /// <param name="taskTemplateID"></param>
        /// <param name="indicatorPermissions"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool AddFormIndicatorPermission(string formTemplateID, string taskTemplateID, IndicatorPermission[] indicatorPermissions);

        #endregion

        #region 表单设计器
        /// <summary>
        /// 取得表单审批人信息
        /// </summary>
        /// <param name="wfTemplateID"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        Approver[] GetApproverList(string wfTemplateID, string type);

        #region 表单模板

        /// <summary>
        /// 根据业务类型ID,获得表单模版集合
        /// </summary>
        /// <param name="bisTypeID">业务类型ID</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        FormTemplate[] GetFormTemplateByBisTypeID(string bisTypeID);


        /// <summary>
        /// Takes a task instance ID and a form template ID but no identity, unlike
        /// GetIndicatorPermission, which takes an identity ID and type. It returns the same
        /// IndicatorPermission element type, so results from either lookup can be handled by the
        /// same client code.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        IndicatorPermission[] GetIndicatorPermissionByTaskInstanceID(string wfTaskInstanceId, string formTemplateId);

        /// <summary>
        /// 根据任务实例id获取表单模板id
        /// </summary>
        /// <param name="wfTaskInstanceId"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        FormTemplate[] GetFromTemplateByWFTaskInstanceId(string wfTaskInstanceId);
        /// <summary>
        /// 根据流程模块的ID获取表单模版集合
        /// </summary>
        /// <param name="wfTemplateId">流程模块的ID</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        FormTemplate[] GetFormTemplateListByWFTemplateID(string wfTemplateId);

        /// <summary>
        /// 根据wfTemplateID 获取表单模板
        /// </summary>
        /// <param name="wfTemplateID"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        FormTemplate[] GetFormTemplatesByWFTemlateID(string wfTemplateID);

        /// <summary>
        /// 根据用户ID,获得所有表单模版集合
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        FormTemplate[] GetFormTemplate(string userId);



        /// <summary>
        /// 根据表单模板ID,获取表单模板
        /// </summary>
        /// <param name="formTemplateIds"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        FormTemplate[] GetFormTemplateByID(string formTemplateIds);

        /// <summary>
        /// 根据表单实例ID，获取表单模板
        /// </summary>
        /// <param name="formInstanceId">表单实例id</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        FormTemplate[] GetFormTemplateByFormInstanceID(string formInstanceId);

        /// <summary>
        /// 动态表单
        /// </summary>
        /// <param name="formTemplateId"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        SubFormTemplate[] GetSubFormTemplateByFormTemplateID(string formTemplateId);






        /// <summary>
        /// 新增表单模版
        /// </summary>
        /// <param name="formTemplates">表单模版集合</param>
        /// <returns>返回msgText为-1，则添加失败；若添加成功，则返回msgText，得到数据库真实的表单模版ID</returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        FormTemplate[] AddFormTemplate(FormTemplate[] formTemplates);



        /// <summary>
        /// 修改表单模版
        /// </summary>
        /// <param name="formTemplates">表单模版集合</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool UpdateFormTemplate(FormTemplate[] formTemplates);

        /// <summary>
        /// 修改表单模版名称
        /// </summary>
        /// <param name="formtemplateId">修改的表单名称ID</param>
        /// <param name="formtemplateName">修改表单名称</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool UpdateFormTemplateName(string formtemplateId, string formtemplateName);

        /// <summary>
        /// 删除表单模版
        /// </summary>
        /// <param name="formTemplates">表单模版集合</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool DeleteFormTemplate(FormTemplate[] formTemplates);

        /// <summary>
        /// 批量删除表单模版通过ID
        /// </summary>
        /// <param name="formTemplatesIds">表单模板id</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool DeleteFormTemplateByID(string formTemplatesIds);

        #endregion


        #region 表单模版附属

        /// <summary>
        /// 通过表单模版ID,获得表单模版附属集合,对应的表就是FormTemplateEx表
        /// </summary>
        /// <param name="formTemplateIds">表单模版ID集合</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        FormTemplateEx[] GetFormTemplateEx(string formTemplateIds);

        /// <summary>
        /// 新增表单模版附属
        /// </summary>
        /// <param name="formTemplateExs">表单模版附属集合</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool AddFormTemplateEx(FormTemplateEx[] formTemplateExs);

        /// <summary>
        /// 批量修改表单模版附属
        /// </summary>
        /// <param name="formTemplateExs">表单模版附属集合</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool UpdateFormTemplateEx(FormTemplateEx[] formTemplateExs);

        /// <summary>
        /// 批量删除表单模版附属
        /// </summary>
        /// <param name="formTemplateExIds">表单模版附属ID集合</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool DeleteFormTemplateEx(String formTemplateExIds);

        /// <summary>
        /// 获取相应的表中的字段
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        TableInfo[] GetTableColumns(string tableName);

        #endregion

        #region 表单实例

        /// <summary>
        /// 根据用户ID,获得表单实例集合
        /// </summary>
        /// <param name="userId">用户Id</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        FormInstance[] GetFormInstance(string userId);

        /// <summary>
        /// 根据工作实例ID,获得表单实例集合
        /// </summary>
        /// <param name="wfInstanceId">工作实例'Id</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        FormInstance[] GetFormInstanceByWFInstanceId(string wfInstanceId);

        /// <summary>
        /// 根据工作实例ID和表单模版ID,获得表单实例集合
        /// </summary>
        /// <param name="wfInstanceId">工作实例ID</param>
        /// <param name="formTemplateId">表单模版ID</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        FormInstance[] GetFormInstanceByWFInstanceIdAndFormTemplateId(string wfInstanceId, string formTemplateId);

        /// <summary>
        /// 根据表单实例ID,获得表单实例集合
        /// </summary>
        /// <param name="fromInstanceId">表单实例ID</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        FormInstance[] GetFormInstanceById(string fromInstanceId);

        /// <summary>
        /// 根据任务实例ID 获取表单实例
        /// </summary>
        /// <param name="wfTaskInsId"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        FormInstance[] GetFormInstanceByWFTaskInstanceId(string wfTaskInsId);

        /// <summary>
        /// 新增表单实例
        /// </summary>
        /// <param name="formInstances">表单实例集合</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        FormInstance[] AddFormInstance(FormInstance[] formInstances);

        /// <summary>
        /// 批量修改表单实例
        /// </summary>
        /// <param name="formInstances">表单实例集合</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool UpdateFormInstance(FormInstance[] formInstances);

        /// <summary>
        /// 批量删除表单实例
        /// </summary>
        /// <param name="formInstances">表单实例集合</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool DeleteFormInstance(FormInstance[] formInstances);

        /// <summary>
        /// 批量删除表单实例
        /// </summary>
        /// <param name="formInstanceIds">表单实例ID集合</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool DeleteFormInstanceByID(String formInstanceIds);

        #endregion

        #endregion

        #region 流程管理

        #region 工作流业务类型

        /// <summary>
        /// Takes no arguments, unlike GetWFBisTypes, which takes an identity type and an ID. Every
        /// call therefore carries the same request body, and the reply is the only thing that can
        /// differ between calls.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        WFBisType[] GetAllWFBisTypes();

        /// <summary>
        /// 根据组织机构ID、岗位ID获得工作流业务类型集合
        /// </summary>
        /// <param name="IdentityType">身份类型</param>
        /// <param name="IdentityID">组织机构ID、岗位ID</param>
        /// <returns>工作流业务类型集合</returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        WFBisType[] GetWFBisTypes(IdentityType IdentityType, string IdentityID);

        /// <summary>
        /// 修改工作流业务类型
        /// </summary>
        /// <param name="wfBisTypes">工作流业务类型集合</param>
        /// <returns> true修改成功，false修改失败</returns>
        [OperationContract]
        [FaultContract(typeof(JalriMex.Service.Utility.CYSqlFault))]
        bool UpdateWFBisTypes(WFBisType[] wfBisTypes);

        /// <summary>
        /// 添加工作流业务类型
        /// </summary>
        /// <param name="newBisTypes">工作流业务类型集合</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(JalriMex.Service.Utility.CYSqlFault))]
        WFBisType[] AddWFBisTypes(WFBisType[] newBisTypes);


        /// <summary>
        /// 删除工作流业务类型
        /// </summary>
        /// <param name="wfBisTypes">工作流业务类型集合</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool DeleteWFBisTypes(WFBisType[] wfBisTypes);

        /// <summary>
        /// 根据ＩＤ批量删除工作流业务类型
        /// </summary>
        /// <param name="wfBisIds">工作流业务类型集合</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool DeleteWFBisTypesByIds(String wfBisIds);

        /// <summary>
        /// 根据组织机构ID和岗位ID获取用户的工作流业务类型
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="dutyId">岗位ID</param>
        /// <param name="orgId">组织机构ID</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        UserBisType[] GetUserBisTypeByUserIDAndOrgIDAndDutyID(String userId, String dutyId, String orgId);

        /// <summary>
        /// 批量更改业务授权
        /// </summary>
        /// <param name="userBisType">业务类型授权表集合</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool UpdateUserBizTypeAuthorize(UserBisType[] userBisType);

        /// <summary>
        /// 根据组织级机构ID,岗位ID和用户ID查询用户可启动的流程
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="orgId">组织级机构ID</param>
        /// <param name="dutyId">岗位ID</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        UserBisType[] GetUserWFBisType(string userId, string orgId, string dutyId = "");

        #endregion

        #region 工作流表实例

        /// <summary>
        /// 修改任务实例状态
        /// </summary>
        /// <param name="wfInstanceID">任务ID</param>
        /// <param name="status">任务状态</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool UpdateWFTaskInstanceStatus(string wfInstanceID, EnumWFStatus status);

        /// <summary>
        /// 修改工作流状态
        /// </summary>
        /// <param name="wfInstanceID">工作流ID</param>
        /// <param name="oldStatus">旧工作流状态</param>
        /// <param name="newStatus">新工作流状态</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool UpdateWFInstanceStatus(string wfInstanceID, EnumWFStatus oldStatus, EnumWFStatus newStatus);

        /// <summary>
        /// 批量增加子流程
        /// </summary>
        /// <param name="subWFInstance"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        SubWFInstance[] AddSubWFInstance(SubWFInstance[] subWFInstance);

        #endregion

        #region 工作流引擎

        /// <summary>
        /// 启动工作流程
        /// </summary>
        /// <param name="wfTemplateID">流程代码</param>
        /// <param name="instance">工作流实例</param>
        /// <param name="startStatus">定义开始节点状态</param>
        /// <param name="nextStatus">定义开始节点的下级节点状态</param>
        /// <param name="otherStatusList">指定其它转移状态</param>
        /// <param name="form">表单实例</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        Guid StartWorkflow(String wfTemplateID, WFInstance instance, WFStatus startStatus, WFStatus nextStatus, WFStatus[] otherStatusList, FormTemplateItem[] form);

        /// <summary>
        /// 工作流提交(别用在普通工作流)
        /// </summary>
        /// <param name="taskInstanceID">任务实例ID</param>
        /// <param name="instanceGuid">工作流实例GUID</param>
        /// <param name="bookmarkName">流程节点分枝值</param>
        /// <param name="submitData">提交的表单数据</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool SubmitWorkflow(string taskInstanceID, Guid instanceGuid, string bookmarkName, SubmitData submitData);

        /// <summary>
        ///  工作流提交 流程实例ID
        /// </summary>
        /// <param name="wfInstanceID">流程实例ID</param>
        /// <param name="submitData">提交的数据</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool SubmitWorkflowByWFInstanceID(string wfInstanceID, SubmitData submitData);

        /// <summary>
        /// 删除流程
        /// </summary>
        /// <param name="wfInstanceGuid"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        string WorkflowCancel(string wfInstanceGuid);

        /// <summary>
        /// 工作流拿回
        /// </summary>
        /// <param name="wfTaskInstanceID">任务实例ID</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool BackWFTask(string wfTaskInstanceID);

        #endregion

        #region 工作流模版

        /// <summary>
        /// 通过用户ID或业务ID获得工作流模版集合，并且如果业务不存在，用户对应可以用的工作流模版
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="flag"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        WFTemplate[] GetWFTemplates(string userId, short flag);

        /// <summary>
        /// 通过用户ID或业务ID获得工作流模版集合
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        WFTemplate[] GetWFTemplatesByUserID(string userId);

        /// <summary>
        /// 通过ID得到工作流模板
        /// </summary>
        /// <param name="wfTemplateId">工作流模板ID</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        WFTemplate[] GetWFTemplatesByID(string wfTemplateId);

        /// <summary>
        /// 通过编码得到工作流模板(工作流设计器,)
        /// </summary>
        /// <param name="wfTemplateCode">工作流模板编码</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        WFTemplate[] GetWFTemplatesByCode(String wfTemplateCode);

        /// <summary>
        /// 通过工作流类型ID获得工作流模板
        /// </summary>
        /// <param name="wfBussinessTypeId">工作流类型ID</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        WFTemplate[] GetWFTemplatesByWBisID(string wfBussinessTypeId);

        /// <summary>
        /// 通过编码和版本获取工作流模板
        /// </summary>
        /// <param name="wfTemplateCode"></param>
        /// <param name="wfTemplateVer"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        WFTemplate[] GetWFTemplate(string wfTemplateCode, string wfTemplateVer);

        /// <summary>
        /// Although a single task ID is passed, the reply is an array, like the other WFTemplate
        /// lookups. Callers should check its length and handle zero or several templates rather
        /// than index the first element blindly.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        WFTemplate[] GetWFTemplatesByTaskID(string taskId);

        /// <summary>
        /// 通过工作流实例Id得到工作流模板
        /// </summary>
        /// <param name="wfInstanceId">工作流实例Id</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        WFTemplate[] GetWFTemplatesByWFInstanceID(string wfInstanceId);

        /// <summary>
        /// 通过工作流模板Id修改
        /// </summary>
        /// <param name="wfTasks">工作流模板对象集合</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool UpdateWFTemplate(WFTemplate[] wfTasks);

        /// <summary>
        /// 新增工作流模板
        /// </summary>
        /// <param name="newTasks"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        WFTemplate[] AddWFTemplates(WFTemplate[] newTasks);

        /// <summary>
        /// 通过工作流模板Id删除
        /// </summary>
        /// <param name="templates"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool DeleteWFTemplates(WFTemplate[] templates);

        /// <summary>
        /// 根据ID批量删除工作流模板
        /// </summary>
        /// <param name="templateIds">工作流模板Id集合(已逗号分隔符)</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool DeleteWFTemplatesByID(String templateIds);

        /// <summary>
        /// 发布工作流模板
        /// </summary>
        /// <param name="wfTemplateIds">工作流模板ID</param>
        /// <param name="isValid">发布状态</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        Int32 ReleaseWFTemplate(string wfTemplateIds, Boolean isValid);


        #endregion

        #region 工作流实例

        /// <summary>
        /// 通过用户ID获取工作流实例
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        WFInstance[] GetWFInstances(string userId);

        /// <summary>
        /// 通过工作流实例ID获取工作流实例
        /// </summary>
        /// <param name="wfInstanceIDs"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        WFInstance[] GetWFInstancesBywfInstanceID(string wfInstanceIDs);

        /// <summary>
        /// 获取工作流实例及工作流模板数据
        /// </summary>
        /// <param name="wfInstanceID"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        WFInstance[] GetWFInstanceAndWFtemplateData(string wfInstanceID);

        /// <summary>
        /// Takes no parameters, so the request is identical on every call. Like the other
        /// WFInstance lookups, it answers with an array that may be empty.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        WFInstance[] GetTestWFInstanceList();

        /// <summary>
        /// 分页获取工作流实例
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="pc"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        WFInstance[] GetWFInstancesWithPaging(string userId, ref PagingClass pc);

        /// <summary>
        /// 修改工作流实例
        /// </summary>
        /// <param name="wfInstances"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool UpdateWFInstances(WFInstance[] wfInstances);

        /// <summary>
        /// 新增工作流实例
        /// </summary>
        /// <param name="wfInstance"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        WFInstance AddWFInstance(WFInstance wfInstance);

        /// <summary>
        /// 删除工作流实例
        /// </summary>
        /// <param name="wfInstances"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool DeleteWFInstances(WFInstance[] wfInstances);

        /// <summary>
        /// 根据ID批量删除工作流实例
        /// </summary>
        /// <param name="wfInstanceIds"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool DeleteWFInstancesByIDs(string wfInstanceIds);

        #endregion

        #region 工作流任务实例

        /// <summary>
        /// 通过工作流用户ID获取工作流任务实例表
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        WFTaskInstance[] GetWFTasks(string userId);

        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        WFTaskInstanceExt[] GetWFTasksExt(string userId);

        /// <summary>
        /// 根据任务ID查询任务表数据
        /// </summary>
        /// <param name="wfTaskInstanceId"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        WFTaskInstance[] GetWFTasksById(string wfTaskInstanceId);

        /// <summary>
        /// 根据工作实例ID查询任务表数据
        /// </summary>
        /// <param name="wfInstanceId">工作实例ID</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        WFTaskInstance[] GetWFTasksByWFInstanceId(String wfInstanceId);

        /// <summary>
        /// 分页查询待办和已办事项
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="pageSize"></param>
        /// <param name="pageRow"></param>
        /// <param name="orderField"></param>
        /// <param name="orderType"></param>
        /// <param name="strWhere"></param>
        /// <param name="total"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        WFTaskInstanceExt[] GetWFTasksExtByWhere(string userId, int pageSize, int pageRow, string orderField, bool orderType, string strWhere, out int total);


        /// <summary>
        /// 根据条件查询待办或者已办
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
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        WFTaskInstanceExt[] GetWFTasksByKeywords(string userId, int pageSize, int pageRow, string orderField, bool orderType, string strWhere, string keyWords, out int total);

        /// <summary>
        /// 修改任务表数据
        /// </summary>
        /// <param name="wfTasks"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool UpdateWFTasks(WFTaskInstance[] wfTasks);

        /// <summary>
        /// 修改任务状态
        /// </summary>
        /// <param name="taskInsId"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool UpdateTaskInstanceStatus(string taskInsId, EnumWFStatus status);

        /// <summary>
        /// 获得审批历史记录
        /// </summary>
        /// <param name="taskInstanceId"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        ApproveHistory[] GetApproveHistoryByTaskInstanceId(string taskInstanceId);

        /// <summary>
        /// 检验是否可以跳转
        /// </summary>
        /// <param name="wfTaskTemplateID"></param>
        /// <param name="wfInstanceID"></param>
        /// <param name="orgID"></param>
        /// <param name="dutyID"></param>
        /// <param name="userID"></param>
        /// <returns></returns>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        bool JumpPersonCHK(string wfTaskTemplateID, string wfInstanceID, string orgID, string dutyID, string userID);

        /// <summary>
        /// 添加工作流任务实例
        /// </summary>
        /// <param name="newTasks"></param>
        /// <param name="IsType"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        WFTaskInstance[] AddTasks(WFTaskInstance[] newTasks, Boolean IsType);

        /// <summary>
        /// 通过工作流任务Id删除任务实例
        /// </summary>
        /// <param name="wfTasks">工作流任务实例集合</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool DeleteWFTasks(WFTaskInstance[] wfTasks);

        /// <summary>
        /// 批量删除工作流任务实
        /// </summary>
        /// <param name="taskIds"></param>
        /// <returns></returns>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        bool DeleteWFTasksByID(String taskIds);


        #endregion

        #region 任务模板

        /// <summary>
        /// 通过任务模板Id多个','号分割
        /// </summary>
        /// <param name="wfTaskTemplateIds"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        WFTaskTemplate[] GetWFTaskTemplatesByIDs(string wfTaskTemplateIds);

        /// <summary>
        /// 根据任务实例ID 获取任务模板 
        /// </summary>
        /// <param name="wfTaskInstanceID"></param>
        /// <returns></returns>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        WFTaskTemplate[] GetWFTaskTemplate(string wfTaskInstanceID);

        /// <summary>
        /// 通过工作流模板ID和任务模板显示名称获取任务模板
        /// </summary>
        /// <param name="wfTemplateId"></param>
        /// <param name="displayName"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        WFTaskTemplate[] GetWFTaskTemplatesByTemplateIDAndName(String wfTemplateId, String displayName);

        /// <summary>
        /// 通过工作流模板ID获得任务模板
        /// </summary>
        /// <param name="wfTemplateIds"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        WFTaskTemplate[] GetWFTaskTemplates(string wfTemplateIds);

        /// <summary>
        /// 获得被串联跳过的任务模板
        /// </summary>
        /// <param name="wfTaskInstanceID"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        WFTaskTemplate[] GetIgnoreWFTaskTelates(string wfTaskInstanceID);

        /// <summary>
        /// 修改任务模板
        /// </summary>
        /// <param name="wfTaskTemplates"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool UpdateWFTaskTemplates(WFTaskTemplate[] wfTaskTemplates);

        /// <summary>
        /// 更新任务模板的下一个处理人
        /// </summary>
        /// <param name="wfTaskTemplateID"></param>
        /// <param name="orgID"></param>
        /// <param name="dutyID"></param>
        /// <param name="userID"></param>
        /// <param name="dynamicOrgIds"></param>
        /// <returns></returns>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        bool UpdateNewWFTaskTemplateByID(string wfTaskTemplateID, string orgID, string dutyID, string userID, String dynamicOrgIds);

        /// <summary>
        /// 依据手动任务的ID更新任务模版中的任务处理人和组
        /// </summary>
        /// <param name="wfTaskTemplateID"></param>
        /// <param name="orgID"></param>
        /// <param name="dutyID"></param>
        /// <param name="userID"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        Boolean UpdateWFTaskTemplateByID(string wfTaskTemplateID, string orgID, string dutyID, string userID);

        /// <summary>
        /// 新增任务模板
        /// </summary>
        /// <param name="newTaskTemplates"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        WFTaskTemplate[] AddWFTaskTemplates(WFTaskTemplate[] newTaskTemplates);

        /// <summary>
        /// 通过任务模板模板ID删除
        /// </summary>
        /// <param name="wfTaskTemplates"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        Boolean DeleteWFTaskTemplates(WFTaskTemplate[] wfTaskTemplates);

        /// <summary>
        /// 批量删除多个任务模板通过ID
        /// </summary>
        /// <param name="taskTemplateIds"></param>
        /// <returns></returns>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        bool DeleteWFTaskTemplatesByID(String taskTemplateIds);

        #endregion

        #region 任务活动选项

        /// <summary>
        /// 通过任务模板Id得到任务活动选项
        /// </summary>
        /// <param name="taskTempId">任务模板Id</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        WFTaskOption[] GetTaskOptions(string taskTempId);

        /// <summary>
        /// 通过任务实例ID 获得工作流任务选项
        /// </summary>
        /// <param name="taskInstanceID"></param>
        /// <returns></returns>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        WFTaskOption[] GetWFTaskOptionByWFTaskInstanceID(string taskInstanceID);

        /// <summary>
        /// 修改任务状态活动选项
        /// </summary>
        /// <param name="wfTaskOptions"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool UpdateTaskOptions(WFTaskOption[] wfTaskOptions);

        /// <summary>
        /// 通过任务模板Id新增任务活动选项
        /// </summary>
        /// <param name="taskTempId"></param>
        /// <param name="newTaskOptions"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        WFTaskOption[] AddTaskOptions(string taskTempId, WFTaskOption[] newTaskOptions);

        /// <summary>
        /// 删除任务状态活动选项集合
        /// </summary>
        /// <param name="wfTaskOptions"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool DeleteWFTaskOptions(WFTaskOption[] wfTaskOptions);

        /// <summary>
        /// 批量删除任务状态活动选项
        /// </summary>
        /// <param name="taskOptionIds"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool DeleteWFTaskOptionsByID(String taskOptionIds);

        #endregion

        #region 审批
        /// <summary>
        /// Sends one event object rather than an array and answers only with a bool. The argument
        /// is passed by value, so a field the service sets on it, such as a generated key, never
        /// comes back to the caller.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool AddWFTaskInstanceEvent(WFTaskInstanceEvent wfTaskInstanceEvent);



        /// <summary>
        /// 新增工作流审批历史
        /// </summary>
        /// <param name="wfInstanceEvent"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool AddWFInstanceEvent(WFInstanceEvent wfInstanceEvent);

        /// <summary>
        /// Parameter names such as extenedTaskEvent become the XML element names of the request
        /// message. Renaming one changes the wire format, and clients built against the current
        /// name would then fail to bind the argument.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool AddExtendedTaskEvent(ExtendedTaskEvent extenedTaskEvent);
        #endregion

        #region 特需需求
        /// <summary>
        /// 获得转块任务模板
        /// </summary>
        /// <param name="wfInstanceID"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        WFTaskTemplate[] GetJumpTaskWFTemplate(string wfInstanceID);


        /// <summary>
        /// 获取会签汇总结果
        /// </summary>
        /// <param name="pwfTaskInstanceID"></param>
        /// <param name="wfTaskTemplateID"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        string GetSignSummaryResult(string pwfTaskInstanceID, string wfTaskTemplateID);

        /// <summary>
        /// 读取预算出所有的分线
        /// </summary>
        /// <param name="formInstanceId"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        BudgetVerification[] CheckFormBudget(string formInstanceId);

        /// <summary>
        /// 读取预算 业务主管信息
        /// </summary>
        /// <param name="formInstanceId"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        Approver[] GetMainDepartmentDuty(string formInstanceId, bool type);

        /// <summary>
        /// Answers with a bare string array that has no typed wrapper. Callers can rely only on the
        /// order and count of the elements, not on named fields.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        string[] GetBudgetIndicatorPath(string budgetIndicatorId);

        /// <summary>
        /// 判断预算是否需要签字
        /// </summary>
        /// <param name="wfInstanceID"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool GetIsLump(string wfInstanceID);

        /// <summary>
        /// 拷贝表单数据
        /// </summary>
        /// <param name="sourceWFInstanceId">源工作流实例Id</param>
        /// <param name="destFormInstanceId">目标表单实例Id</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool CopyFormData(string sourceWFInstanceId, string destFormInstanceId);

        /// <summary>
        /// 通过组织主键获取单据序号
        /// </summary>
        /// <param name="orgCode"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        string GetSequenceNumber(string orgCode);

        /// <summary>
        /// 合同编码生成
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        string GenerateContractNumber();

        /// <summary>
        /// The identity kind travels as the IdentityType enum here, while the DictItem lookups that
        /// follow take only an identityId string. Each enum value sent must be one the contract's
        /// enum type defines, or serialization fails.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        ResourceTypeEntity[] GetResourceType(string userId, IdentityType identityType);

        /// <summary>
        /// Takes the same three arguments as GetResourceByResourceTypeIDEx. That operation answers
        /// with DictItemEx instead of DictItem, so callers choose one by the element type they
        /// need.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        DictItem[] GetResourceByResourceTypeID(string resourceTypeID, string pid, string identityId);

        /// <summary>
        /// Looks resources up by a dictionary sort ID and an identity ID. It answers with the same
        /// DictItem element type as the other resource lookups in this region.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        DictItem[] GetResourceByDictSortID(string dictSortId, string identityId);

        /// <summary>
        /// The default for formTemplateItemId is inserted by the C# compiler at the call site, so
        /// it applies only to callers compiled against this interface, for example through
        /// ChannelFactory. Proxies generated from service metadata do not carry the default and
        /// must pass the argument explicitly.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        DictItem[] GetResourceByResourceName(string resourceTypeId, string resourceName, string identityId, string formTemplateItemId = "");

        /// <summary>
        /// The IDs arrive as a single string, not as an array. The caller must therefore join them
        /// in the format the service splits on, as with the other string-ID deletions in this
        /// contract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool DeleteResourceType(string ids);

        /// <summary>
        /// Saves one ResourceTypeEntity and answers with a bool, whereas AddResourceType and
        /// UpdateResourceType take arrays and answer with strings. Pick the operation by the reply
        /// shape the caller needs.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        bool SaveResourceType(ResourceTypeEntity resourceType);

        /// <summary>
        /// Answers with a string rather than the entities, so any values the service assigns to the
        /// array elements are not sent back. The argument array is passed by value.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        string AddResourceType(ResourceTypeEntity[] resourceType);

        /// <summary>
        /// Has the same signature shape as AddResourceType: an array in and a string out. Only the
        /// operation name, and so its Action, tells the service whether to insert or update.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        string UpdateResourceType(ResourceTypeEntity[] resourceType);
        #endregion

        #endregion

        #region 表单项

        /// <summary>
        /// Differs from GetFormTemplateItemByFormTemplateID only in the case of its last letters.
        /// SOAP Actions and WSDL operation names are compared as written, so both operations
        /// coexist, and callers must use the exact spelling of the one they mean.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        FormTemplateItem[] GetFormTemplateItemByFormTemplateId(string formTemplateIds);

        /// <summary>
        /// Sends a batch of A1FormData and gets back only a bool. Values the service assigns to the
        /// items are not returned, because the array is passed by value.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        bool AddFormData(A1FormData[] formDatas);


        /// <summary>
        /// Returns the items as the service sends them back. This reply is the only way
        /// server-assigned values reach the caller, because changes the service makes to the
        /// argument array are not sent back.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        FormTemplateItem[] AddFormTemplateItem(FormTemplateItem[] formTemplateItems);

        /// <summary>
        /// Takes the same FormTemplateItem array shape as UpdateFormTemplateItemPermission. Which
        /// fields each one writes is decided by the service, so callers choose the operation by
        /// name, not by payload.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool UpdateFormTemplateItem(FormTemplateItem[] formTemplateItems);


        /// <summary>
        /// Has a signature identical to UpdateFormTemplateItem. The two are told apart only by
        /// their operation names and therefore their Actions.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool UpdateFormTemplateItemPermission(FormTemplateItem[] formTemplateItems);

        /// <summary>
        /// Looks form data up by user ID and answers with A1FormData, the same element type that
        /// AddFormData sends and GetFormDataByFormInstanceId returns.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        A1FormData[] GetImprestFormDataByUserID(string userId);
        #region 表单数据开放
        /// <summary>
        /// The acting user's ID is an explicit argument here, as it is in UpdateFormTemplateItemEx.
        /// The service takes the user from this argument as the caller passes it.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool AddFormTemplateItemEx(FormTemplateItemEx[] formTemplateItemExs,String currentUserId);

        /// <summary>
        /// Pairs with AddFormTemplateItemEx: it has the same argument shape, an item array plus
        /// currentUserId, and also answers with a bool.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool UpdateFormTemplateItemEx(FormTemplateItemEx[] formTemplateItemExs, String currentUserId);

        /// <summary>
        /// Unlike the Add and Update operations for the same type, this one takes no user ID. Only
        /// the item array is sent.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool DeleteFormTemplateItemEx(FormTemplateItemEx[] formTemplateItemExs);

        /// <summary>
        /// The parameter is named formTemplateItem but is typed as a string, so callers pass an
        /// identifier or other text, not a FormTemplateItem object.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        FormTemplateItemEx[] GetFormTemplateItemEx(String formTemplateItem);
        #endregion


        /// <summary>
        /// Differs from GetFormTemplateItemByFormTemplateId only in letter case, and it adds
        /// identityId and identityType as strings. Pick the overload-like pair carefully, because
        /// the two are separate operations on the wire.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        FormTemplateItem[] GetFormTemplateItemByFormTemplateID(string formTemplateId, string identityId,string identityType);



        /// <summary>
        /// Looks form template items up from a workflow instance ID instead of from a form template
        /// ID.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        FormTemplateItem[] GetFormTemplateItemInWFByWFInstanceID(string wfInstanceID);

        /// <summary>
        /// Answers with A1FormData for the string it is given. As with every parameter in this
        /// contract, the name wfInstanceIds is the request element name and must stay stable for
        /// existing clients.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        A1FormData[] GetFormDataByFormInstanceId(string wfInstanceIds);

        /// <summary>
        /// Takes the same string argument as DeleteFormteplateItem. This operation answers with a
        /// CYResponse object instead of a bool, so it can send back more than success or failure.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        CYResponse DeleteFormteplateItemV2(string formItemsID);

        /// <summary>
        /// This is the bool-returning counterpart of DeleteFormteplateItemV2. Both take the item
        /// IDs as a single string.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool DeleteFormteplateItem(string formItemsID);

        /// <summary>
        /// Looks form template items up from a task instance ID. It returns the same
        /// FormTemplateItem element type as the template-ID lookups.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        FormTemplateItem[] GetFormTemplateItemByTaskInstanceID(string wfTaskInstanceId);
        #endregion 表单项

        #region 表单报表设计器

        /// <summary>
        /// The reply is declared as IndicatorBase[]. Any element whose runtime type differs from
        /// IndicatorBase must be known to the serializer, for example through the ServiceKnownType
        /// attributes on this contract, or the reply cannot be serialized.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        IndicatorBase[] GetItemSortBySortId(String sortId, String userId, DataSource type);



        /// <summary>
        /// Shares the (id, userId, DataSource) argument shape of the other four IndicatorBase
        /// lookups here. The DataSource value is an enum, so only values the enum type defines can
        /// be sent.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        IndicatorBase[] GetItemSortByPSortId(String sortId, String userId, DataSource type);

        /// <summary>
        /// Looks an item up by item ID with the same user and DataSource arguments. The answer is
        /// still an array, so callers must handle zero or several elements.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        IndicatorBase[] GetItemByItemId(String itemId, String userId, DataSource type);


        /// <summary>
        /// Returns items for a sort ID, alongside GetItemSortBySortId, which takes the same
        /// arguments but is a separate operation with its own Action.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        IndicatorBase[] GetItemBySortId(String sortId, String userId, DataSource type);

        /// <summary>
        /// Takes a parent item ID with the same userId and DataSource arguments. The same
        /// known-type rule for IndicatorBase subclasses applies to its reply.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        IndicatorBase[] GetItemByParentId(String itemId, String userId, DataSource type);
        #endregion 表单报表设计器

        #region 预算指标
        /// <summary>
        /// Deletes by whole BudgeIndicator objects, while DeleteBudgetIndicatorByIds deletes by a
        /// single ID string. Both answer with a bool.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        bool DeleteBudgetIndicator(BudgeIndicator[] indicators);

        /// <summary>
        /// The IDs travel as one string, so the caller joins them in the format the service parses.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        bool DeleteBudgetIndicatorByIds(String indicatorIds);

        /// <summary>
        /// Returns the indicators as the service sends them back. This is how server-assigned
        /// values reach the caller, since the argument array is not sent back.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        BudgeIndicator[] AddBudgeIndicator(BudgeIndicator[] budgeIndicatorList);

        /// <summary>
        /// Unlike most Update operations in this contract, which answer with a bool, this one
        /// returns the indicator array. Callers can therefore read back the stored state after the
        /// update.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        BudgeIndicator[] UpdateBudgeIndicator(BudgeIndicator[] budgeIndicatorList);

        /// <summary>
        /// Takes parent indicator IDs as a single string and answers with BudgeIndicator elements.
        /// BudgeIndicator is registered as a known type on this contract.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        BudgeIndicator[] GetLeafIndicators(String pIndicatorIds);
        #endregion

        #region 预算对应业务部门

        /// <summary>
        /// 因为只维护OA以预算的业务部门关系  所以需要通过 预算编制部门ID 获取OA部门
        /// </summary>
        /// <param name="budgeDuty"></param>
        /// <returns></returns>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        bool UpdateBudgeDuty(BudgeDuty budgeDuty);

        /// <summary>
        /// Takes only an ID string, whereas UpdateBudgeDuty sends a whole BudgeDuty object. Both
        /// answer with a bool.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        bool CancelBudgetMainDuty(String budgeDutyId);
        #endregion

        /// <summary>
        /// 从NC预算星号同步数据到预算表
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        bool GetSyncBudgetData();
        /// <summary>
        /// Takes no arguments and answers with a bool. A caller waits for the reply up to the
        /// binding's send timeout, so a sync that runs longer than that surfaces on the client as a
        /// timeout, not as a CYSqlFault.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        bool SyncBudgetDataToQMYS();

        #region 预算系统
        /// <summary>
        /// 1表示星号系统单位变化预算时候需要对预算做处理 负数存储
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        CalcUnit[] GetCalcUnitList();
        #endregion
        #region 证书相关方法
        /// <summary>
        /// Takes a task instance ID, a form instance ID and a name, and answers only with a bool. A
        /// caller that needs the resulting certificates reads them through PreviewCertificate or
        /// GetPrintCertificate.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        bool CreateCertificate(String wfTaskInstanceID, String formInstanceID, String name);
        /// <summary>
        /// Keyed by a form instance ID alone, unlike GetPrintCertificate, which takes a work
        /// instance ID and a task template ID.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        Certificate[] PreviewCertificate(String formInstanceID);
        /// <summary>
        /// Sends the array and receives a bool. Values the service assigns to the FormTemplateVch
        /// items are not returned, because the array is passed by value.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        bool AddFormTemplateVch(FormTemplateVch[] formTemplateVch);

        /// <summary>
        /// The IDs to delete travel as a single string. The caller joins them in the format the
        /// service splits on.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        bool DeleteFormTemplateVch(String formTemplateVchIDs);


        /// <summary>
        /// Looks entries up by form template ID and task template ID. Parameter names such as
        /// formTemlateID and taskTempalteID are the wire element names and must stay as they are.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        FormTemplateVch[] GetFormTemplateVchList(String formTemlateID, String taskTempalteID);

        /// <summary>
        /// Returns the same FormTemplateVch element type as GetFormTemplateVchList, but it adds a
        /// work instance ID ahead of the two template IDs.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        FormTemplateVch[] GetCertificateItems(String workInstanceID, String formTemlateID, String taskTempalteID);




        /// <summary>
        /// Looks journal entries up by work instance ID and task template ID.
        /// GetCertificateJournalizingList reaches the same element type through a certificate ID
        /// instead.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        Journalizing[] GetJournalizingList(String workInstanceID, String wfTaskTemplateID);
        /// <summary>
        /// Takes a single certificate ID and returns Journalizing elements, the same type that
        /// UpdateJournalizing_ sends.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        Journalizing[] GetCertificateJournalizingList(String certificateID);
        /// <summary>
        /// Sends one Journalizing object and answers with a bool. Changes the service makes to the
        /// object are not sent back to the caller.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        bool UpdateJournalizing_(Journalizing journalizing);
        #endregion
        #region 核算相关

        /// <summary>
        /// Takes only a voucher ID string and answers with a bool. Any created data has to be read
        /// back through another operation.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool CreateVoucher(String vchID);
        

        /// <summary>
        /// Has the same two arguments as GetPrintJournalizing. The two answer with Certificate and
        /// Journalizing elements respectively.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        Certificate[] GetPrintCertificate(String workInstanceID, String taskTempalteID);
        /// <summary>
        /// Pairs with GetPrintCertificate through the same workInstanceID and taskTempalteID
        /// arguments.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        Journalizing[] GetPrintJournalizing(String workInstanceID, String taskTempalteID);
        /// <summary>
        /// A DataTable reply can be serialized only when its TableName is set. Its columns are not
        /// described by the contract, so clients must read them by name and cope with whatever
        /// schema arrives.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        DataTable GetAssetEntryByVchEntryID(String id);
        /// <summary>
        /// The column is named by the colName string, which the contract does not check. Callers
        /// must send a name that the service recognizes.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool SaveAsst(String asstEntryID, String colName, string asstItemID);
        #endregion

        #region 第三方系统接口适配
        /// <summary>
        /// 将第三方系统的用户编码转换为本系统的userCode
        /// </summary>
        /// <param name="externalUserCode">可能是 SharePointUserCode 或 ExchangeUserCode</param>
        /// <param name="userMappingTypeCode">0 OA 1 SharePoint 2 ExchangeUserCode</param>
        /// <returns>本系统的USER.userCode</returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        string GetUserCodeBYExternalUserCode(string externalUserCode, string userMappingTypeCode);
        #endregion
        #region 首页客户端API
        /// <summary>
        /// Answers with an untyped DataTable. As with every DataTable reply here, the table must
        /// have a TableName, and clients read columns by name.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        DataTable GetDoTaskInfo(String wfTaskInstanceID);
        #endregion
        #region 预算查询,预算报表

        /// <summary>
        /// The year is a short here, while GetBudgetCount takes it as a String and
        /// SearchDepartMonthCostBudget takes it as an int. Callers must convert to the type of each
        /// operation.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        BudgetReport[] GetBudgetReport(String deptId, String budgetIndicatorId, String employeeId, short year);

        /// <summary>
        /// limit and startRow select a page, and dir and sort are sent as text. The out total is
        /// not sent in the request; it travels back in the reply.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        BudgetCount[] GetBudgetCount(String countType, String year, String orgIds, int limit, int startRow, String dir, String sort, out int total);

        /// <summary>
        /// Has the same paging arguments and out total as GetBudgetCount, with recordType in place
        /// of countType.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        BudgetRecord[] GetBudgetRecord(String recordType, String year, String orgIds, int limit, int startRow, String dir, String sort, out int total);

        /// <summary>
        /// The start and end dates are sent as strings, not as DateTime, so the format must be one
        /// the service parses. The out total is returned in the reply.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        BudgetDetail[] GetBudgetDetail(String usersID, string startDate, string endDate, String orgIds, int limit, 
            int startRow, String dir, String sort, out int total);
        /// <summary>
        /// 预算控制报表 预算查询
        /// </summary>
        /// <param name="orgID"></param>            部门主键
        /// <param name="year"></param>             年度
        /// <param name="budget"></param>           预算指标
        /// <param name="limit"></param>            当前页显示条数
        /// <param name="startRow"></param>         起始行数
        /// <param name="dir"></param>              排序类
        /// <param name="sort"></param>             排序字段
        /// <param name="total"></param>            行数
        /// <param name="userId"></param>           用户ID
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        BudgetQuery[] GetBudgetQuery(String orgID, string year, string budget, int limit, int startRow, string dir, string sort, out int total, string userId = "");

        /// <summary>
        /// The year is a short, matching GetBudgetReport. The reply holds BudgetValue elements, the
        /// same type the budget save operations send.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        BudgetValue[] GetBudgetHistory(String deptId, String budgetIndicatorId, short year);

        /// <summary>
        /// Takes a user ID and a short year and answers with BudgetQuery elements, the same type
        /// that GetBudgetQuery returns.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        BudgetQuery[] SearchBudgetCost(string userId, short year);

        /// <summary>
        /// The defaults dimensionTime = "Year" and the null months apply only to C# callers
        /// compiled against this interface. A null Int32? is sent as a nil element, so the service
        /// receives null rather than zero.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        BudgetQuery[] SearchDepartMonthCostBudget(string userId, String departIds, String budgetIds, int year,
            String dimensionTime = "Year", String dimensionEmployee = null, Int32? beginMonth = null, Int32? endMonth = null);
        #endregion
        #region 合同

        /// <summary>
        /// This is the paged contract list: limit and startRow select the page, dir and sort are
        /// text, and total comes back in the reply.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        Contract[] GetPageContracts(int limit, int startRow, string dir, string sort, out int total);


        /// <summary>
        /// Answers with a single Contract. When the service returns null, the client receives null
        /// rather than a fault, so callers must check for it.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        Contract GetContractByID(String id);

        /// <summary>
        /// Looks a contract up by code together with an int status, and answers with a single
        /// Contract that may be null.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        Contract GetContractByCode(string code, int status);


        /// <summary>
        /// Takes only a contract code, with no status, unlike GetContractByCode.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        Contract GetContractByContractCode(String contractCode);

        /// <summary>
        /// Like GetContractByCode, it takes a code and a status, but it answers with a page of
        /// contracts plus an out total.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        Contract[] GetContractsByCode(String code, int status, int limit, int startRow, String dir, String sort, out int total);

        /// <summary>
        /// Answers with a bool for a code, without returning the contract itself.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool ExistCode(String code);

        /// <summary>
        /// Answers with an int instead of the contract. Fields the service sets on the argument are
        /// not sent back.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        int AddContract(Contract conract);

        /// <summary>
        /// The IDs travel as one string. The int reply is whatever count or code the service sends.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        int DeleteContract(String ids);

        /// <summary>
        /// Sends one Contract and answers with an int, in the same style as AddContract and
        /// DeleteContract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        int UpdateContract(Contract contract);

        /// <summary>
        /// Takes IDs as one string, like DeleteContract, and answers with an int.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        int ReleaseContract(String ids);

        /// <summary>
        /// 合同及里面合同条款
        /// </summary>
        /// <param name="id"></param>
        /// <param name="limit"></param>
        /// <param name="startRow"></param>
        /// <param name="dir"></param>
        /// <param name="sort"></param>
        /// <param name="total"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        ContractItem[] GetContractItemByContractID(String id,int limit, int startRow, string dir, string sort,out int total);

        /// <summary>
        /// Sends one ContractItem and answers with an int. Any server-assigned values on the item
        /// are not returned.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        int AddContractItem(ContractItem item);

        /// <summary>
        /// Item IDs travel as a single string, as they do in DeleteContract.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        int DeleteContractItem(String ids);
        /// <summary>
        /// Sends one ContractItem and answers with an int, in the same style as AddContractItem.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        int UpdateContractItem(ContractItem item);


        /// <summary>
        /// 合同付款
        /// </summary>
        /// <param name="contractItemID">条款ID</param>
        /// <param name="paymoney">已付金额</param>
        /// <returns></returns>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        Boolean PayMentContractItem(string contractItemID,Decimal paymoney);

        /// <summary>
        /// The fault carries the explicit Action string given here instead of the default derived
        /// from the namespace and operation name. A client generated from metadata picks it up, but
        /// a hand-written client must use the same string exactly.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault), Action = "http://JalriMex.Services/IBPMService/PayMentContractItemCYSqlFaultFault")]
        int AddPayment(ContractPayment payment);

        /// <summary>
        /// Answers with payments for one contract ID. Here the type name ContractPayment also names
        /// an operation of this interface.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        ContractPayment[] GetContractPayMents(String contractId);

        /// <summary>
        /// Looks payment items up by payment ID, while GetPaymentItemsByContractID reaches the same
        /// element type through a contract ID.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        ContractPaymentItem[] GetContractPayMentItems(String contractPayMentID);

        /// <summary>
        /// The operation shares its name with its parameter type. This compiles because C#
        /// type-name lookup does not consider methods, so ContractPayment in the parameter list
        /// still refers to the data type.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        int ContractPayment(ContractPayment payment);

        /// <summary>
        /// 删除合同付款
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        int DeletePayment(String id);

        /// <summary>
        /// 删除合同付款条款
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        int DeletePaymentItem(String id);

        /// <summary>
        /// Answers with an array even though one workflow instance ID is passed, so callers must
        /// handle zero or several contracts.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        Contract[] GetContractByWFInstanceID(string wfInstanceId);

        /// <summary>
        /// Reaches ContractPaymentItem elements through a contract ID instead of through a payment
        /// ID.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        ContractPaymentItem[] GetPaymentItemsByContractID(string id);

        /// <summary>
        /// Looks contract payments up through a workflow instance ID, and answers with an array
        /// that may be empty.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        ContractPayment[] GetContractPaymentByWFInstanceID(string wfInstanceId);

        /// <summary>
        /// Looks payment items up through a workflow instance ID. It complements
        /// GetContractPaymentByWFInstanceID.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        ContractPaymentItem[] GetContractPaymentItemByWFInstanceID(string wfInstanceId);

        #endregion

        #region 附件上传下载

        /// <summary>
        /// Returns the attachment array as the service sends it back. Values the service assigns
        /// can reach the caller only this way, because the argument array is not sent back.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        FormInstanceAttachment[] AddFormInstanceAttachment(FormInstanceAttachment[] attachments);

        /// <summary>
        /// Lists the attachments of one form instance ID, using the same element type that
        /// AddFormInstanceAttachment returns.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        FormInstanceAttachment[] GetFormInstanceAttachmentByFormInstance(string formInstanceId);

        /// <summary>
        /// Deletes one attachment by ID and answers with an int, unlike the bool replies of most
        /// other deletions in this contract.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        int DeleteFormInstanceAttachmentByID(string attachmentID);




        #endregion

        #region 组织结构

        /// <summary>
        /// Takes both a task template ID and a workflow instance ID, and answers with CYUser
        /// elements.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        CYUser[] GetApprovalInfoByWFTaskTemplateID(string wfTaskTemplateID, string wfInstanceID);

        /// <summary>
        /// Takes organization, duty and user IDs as strings, the same trio of IDs that
        /// UpdateWFTaskTemplateByID takes.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        CYUser[] GetApprover(String orgID, String dutyID, string userID);

        /// <summary>
        /// Answers with a single CYUser for a workflow instance. A null reply reaches the client as
        /// null.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        CYUser GetStartUser(string wfInstanceID);

        /// <summary>
        /// Answers with Approver elements, the same type that GetApproverList and
        /// GetMainDepartmentDuty return.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        Approver[] GetAdvanceholderDept(string wfInstanceID);

        /// <summary>
        /// The whole buffer is carried inside one message, so its size is limited by the binding's
        /// maxReceivedMessageSize and its maxArrayLength reader quota. Larger content must be split
        /// across calls, with pos giving the position of each chunk.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        bool SaveFile(String path, int pos, byte[] buffer);

        /// <summary>
        /// Answers with a bool for a path string. The path is checked wherever the service runs,
        /// not on the client machine.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool FileExist(String filePath);

        /// <summary>
        /// 获取所有报账系统用户
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        IEnumerable<CYExosystemUser> GetExosystemUsers(ExosystemTypeCode type, string pId);

        /// <summary>
        /// Takes no arguments and returns the IEnumerable reply. Any deferred sequence is
        /// enumerated while WCF serializes the reply, so an exception at that point occurs after
        /// the method has returned.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        IEnumerable<CYUserMappingType> GetUserMappingTypes();

        /// <summary>
        /// The ExosystemTypeCode enum selects the external system. Only values that enum defines
        /// can be serialized.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        IEnumerable<CYUserMapping> GetUserMappingTree(string pId, ExosystemTypeCode code);

        /// <summary>
        /// count is a ref argument, so the caller's value is sent with the request and the
        /// service's value replaces it in the reply. size and start select the page.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        IEnumerable<CYUserMapping> GetMappingUsers(bool unMappedOnly, string filter, ExosystemTypeCode code, int size, int start, string UserID, ref int count);

        /// <summary>
        /// Sends the mapping list as a collection and answers only with a bool. Values the service
        /// sets on the items are not returned.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool SaveUserMapping(IEnumerable<CYUserORM> list);

        /// <summary>
        /// The default OrgNature value is inserted at the call site only for C# callers compiled
        /// against this interface. A null CYOrg reply reaches the client as null.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        CYOrg GetParentOrg(string orgId, OrgNature orgSort = OrgNature.法人单位);

        /// <summary>
        /// Sends dictionary items as an array and answers with a bool. Server-assigned values are
        /// not returned.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool AddToCommonDictItem(CommonDictItem[] dictItems);

        /// <summary>
        /// Takes the same arguments as GetResourceByResourceTypeID and answers with the richer
        /// DictItemEx element type.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        DictItemEx[] GetResourceByResourceTypeIDEx(string resourceTypeId, string pid, string identityId);

        /// <summary>
        /// 根据用户ID获取 OrgID,OrgName
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="orgId"></param>
        /// <param name="orgName"></param>
        /// <param name="orgSort"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        void GetOrgIdByUserId(string userId, out string orgId, out string orgName, int orgSort = 0);
        /// <summary>
        /// 检查客户信息
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="custCode"></param>
        /// <param name="custName"></param>
        /// <param name="custId"></param>
        /// <param name="msgText"></param>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        void CheckCustomer(string userId, string custCode, string custName, out string custId, out string msgText);

        /// <summary>
        /// Takes a keyword, a user ID, a parent ID and a workflow instance ID, and answers with
        /// CustOrg elements.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        CustOrg[] GetUserCustOrg(string keyWord, string userId, string pId, string wfInstanceID);
        #endregion


        #region 员工
        /// <summary>
        /// Here the identity type is a string parameter named IdentityType. Inside this signature
        /// that name refers to the parameter and not to the IdentityType enum used elsewhere in
        /// this contract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        IEnumerable<Employee> GetAllEmployes(string IdentityType, string IdentityID);
        /// <summary>
        /// 保存BPM员工
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool UpdateEmployeeSignature(IEnumerable<Employee> list);
        #endregion


        #region 假日接口
        /// <summary>
        /// 获取节假日
        /// </summary>
        /// <param name="orgId">如为null,取默认</param>
        /// <param name="startDate">起止日期(包含)</param>
        /// <param name="endDate">起止日期</param>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault), Action = "http://JalriMex.Services/IBPMService/GetHolidaysFaultFault")]
        IList<DateTime> GetHolidays(string orgId, DateTime startDate, DateTime endDate);

        /// <summary>
        /// 更新假日
        /// </summary>
        /// <param name="orgId">如果为null,为默认</param>
        /// <param name="startDate">生效日期（包含）</param>
        /// <param name="endDate">失效日期（包含）</param>
        /// <param name="isWorkDay">将工作日改成假日,或将假日改成工作日</param>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault), Action = "http://JalriMex.Services/IBPMService/UpdateHolidaysFaultFault")]
        int UpdateHolidays(string orgId, DateTime startDate, DateTime endDate, bool isWorkDay);
        #endregion


        /// <summary>
        /// Answers with a DataTable, which must have a TableName to be serialized. The fault uses
        /// the explicit Action string given rather than the default one.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault), Action = "http://JalriMex.Services/IBPMService/GetTimeOutTaskFaultFault")]
        DataTable GetTimeOutTask(string orgId, bool isChild);


        /// <summary>
        /// DataTable replies need a TableName. DateTime arguments are serialized with their Kind,
        /// so a Local value carries the caller's UTC offset and is converted to the service's local
        /// time when it arrives.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault), Action = "http://JalriMex.Services/IBPMService/GetTimeOutTaskQueryFaultFault")]
        DataTable GetTimeOutTaskQuery(string OrgID, DateTime p_StartDate, DateTime p_EndDate);


        #region EAS同步组织结构
        /// <summary>
        /// 查找会计核算体系
        /// </summary>
        /// <param name="pId">上级ID</param>
        /// <param name="keyWords"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        IEnumerable<AccOrg> GetAccOrg(string pId,string keyWords);

        /// <summary>
        /// 同步会计核算体系
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        Boolean SynchroOrg();


        /// <summary>
        /// 保存映射关系
        /// </summary>
        /// <param name="org"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool SaveOrgAndAccOrgMap(AccOrg org);


        /// <summary>
        /// 获得已经映射的会计核算体系，供创建流程使用
        /// </summary>
        /// <param name="orgId">部门ID</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        IEnumerable<AccOrg> GetAccOrgByOrgId(string orgId);

        /// <summary>
        /// The mapping IDs travel as one string and the reply is a bool.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool DeleteAccOrgMap(string ids);

        #endregion
        /// <summary>
        /// Answers with a bill number string for a workflow instance ID.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        String GetBillNumber(string wfInstanceId);


        /// <summary>
        /// Answers with a single string for an organization ID, not with a CYOrg object.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        String GetLegalOrgByOrgID(string orgId);


        /// <summary>
        /// 获取用户技术所的项目组
        /// </summary>
        /// <param name="orgId">ORGHR所在技术所ID</param>
        /// <param name="keyWord"></param>
        /// <param name="orgSort">项目组对应的组织类型</param>
        /// <param name="descendLevel">遍历级数</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        IEnumerable<CYOrg> GetProjectList(string orgId, string keyWord, int orgSort, int descendLevel);

        /// <summary>
        /// 合并指定的任务少的
        /// </summary>
        /// <param name="wfTaskIds">“，”分割</param>
        /// <param name="orgIds"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        DataTable SettleMergeApprove(string wfTaskIds, string orgIds);

        /// <summary>
        /// Even though this operation returns void, it is request-reply. The caller blocks until
        /// the three out values arrive, and faults still come back as CYSqlFault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        void GetUserOrgSortGet(string userId, out string orgId, out string orgName, out int orgSort);
        /// <summary>
        /// Parameter names such as p_WFInstanceID and pro are the wire element names. The DataTable
        /// reply must have a TableName.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        DataTable getPrintFooterGet(String p_WFInstanceID, String pro);

        #region 打印模版维护
        /// <summary>
        /// Answers with a single PrintTemplate looked up by project department ID and template
        /// code. When nothing is found the client receives null.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        PrintTemplate PrintTemplateGet(string projectDepId, string templateCode);

        /// <summary>
        /// Sends one template and answers with a Boolean. Values the service assigns to the
        /// template are not returned to the caller.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        Boolean PrintTemplateAdd(PrintTemplate template);

        /// <summary>
        /// Sends the whole template and answers with a Boolean. It mirrors PrintTemplateAdd.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        Boolean PrintTemplateUpdate(PrintTemplate template);

        /// <summary>
        /// Deletes one template by its ID string.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        Boolean PrintTemplateDelete(string templateId);

        #endregion


        /// <summary>
        /// Answers with an Int32 count for a workflow template ID.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        Int32 GetWFInstanceWaitingCounts(string wfTemplateID);


        /// <summary>
        /// Both counts are ref arguments, so the caller's values go out with the request and the
        /// service's values come back in the reply. The Boolean return is a separate result.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        Boolean GetCurrentAndChildWFTaskCount(string wfTaskInstanceID,string parentWFTaskInstanceID,ref Int32 currentCount,ref Int32 childCount);

        /// <summary>
        /// Takes both the old and the new workflow instance IDs, and answers with a bool.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool ReStartWF(string oldWFInstanceID, string newWFInstanceID);


        #region 工作起草审批类的接口
        /// <summary>
        /// 已发起列表
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="orgID"></param>
        /// <param name="dutyID"></param>
        /// <param name="wfBisTypeID"></param>
        /// <param name="wfInstanceStatus"></param>
        /// <param name="startDT"></param>
        /// <param name="endDT"></param>
        /// <param name="keyWords"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="orderField"></param>
        /// <param name="orderType"></param>
        /// <param name="recTotal"></param>
        /// <returns></returns>
        [OperationContract(ReplyAction = "http://JalriMex.Services/IBPMService/WFTaskInstanceTodoGetResponse")]
        [FaultContract(typeof(CYSqlFault), Action = "http://JalriMex.Services/IBPMService/WFTaskInstanceTodoGetCYSqlFaultFault")]
        IList<WFInstance> WFInstanceInitiatedGet(
              String userID                     //必选
            , String orgID                      //必选
            , String wfBisTypeID                //可选
            , out Int32 recTotal                //传出出参
            , String dutyID = null              //可选
            , Int32? wfInstanceStatus = null    //可选
            , DateTime? startDT = null          //可选
            , DateTime? endDT = null            //可选
            , String keyWords = ""              //可选
            , Int32 pageIndex = 1               //可选
            , Int32 pageSize = 20               //可选
            , String orderField = "WFInstanceName" //可选
            , Boolean orderType = true);//可选

        /// <summary>
        /// 已办列表
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="orgID"></param>
        /// <param name="dutyID"></param>
        /// <param name="wfBisTypeID"></param>
        /// <param name="startOrgID"></param>
        /// <param name="startDT"></param>
        /// <param name="endDT"></param>
        /// <param name="keyWords"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="orderField"></param>
        /// <param name="orderType"></param>
        /// <param name="recTotal"></param>
        /// <returns></returns>
        [OperationContract(ReplyAction = "http://JalriMex.Services/IBPMService/WFTaskInstanceHandledGet")]
        [FaultContract(typeof(CYSqlFault))]
        IList<WFTaskInstanceExt> WFTaskInstanceHandledGet(
              String userID                     //必选
            , String orgID                      //必选
            , String wfBisTypeID                //可选
            , out Int32 recTotal                //传出出参
            , String dutyID = null              //可选
            , String startOrgID = null          //可选
            , DateTime? startDT = null          //可选
            , DateTime? endDT = null            //可选
            , String keyWords = ""              //可选
            , Int32 pageIndex = 1               //可选
            , Int32 pageSize = 20               //可选
            , String orderField = "WFInstanceName" //可选
            , Boolean orderType = true);//可选


        /// <summary>
        /// The out recTotal sits before the defaulted arguments because C# requires optional
        /// parameters to come after all required ones, and an out parameter cannot have a default.
        /// The explicit ReplyAction and fault Action replace the defaults, so clients must use
        /// these exact strings.
        /// </summary>
        [OperationContract(ReplyAction = "http://JalriMex.Services/IBPMService/WFInstanceInitiatedGetResponse")]
        [FaultContract(typeof(CYSqlFault), Action = "http://JalriMex.Services/IBPMService/WFInstanceInitiatedGetCYSqlFaultFault")]
        IList<WFTaskInstanceExt> WFTaskInstanceTodoGet(
            String userID                       //必选
            , String orgID                      //必选
            , String wfBisTypeID                //必选
            , out Int32 recTotal                //传出出参
            , String dutyID = null              //可选
            , String startOrgID = null          //可选
            , DateTime? startDT = null          //可选
            , DateTime? endDT = null            //可选
            , String keyWords = ""              //可选
            , Int32 pageIndex = 1               //可选
            , Int32 pageSize = 20               //可选
            , String orderField = "WFInstanceName" //可选
            , Boolean orderType = true);//可选
        #endregion


        #region 报账级联接口
        /// <summary>
        /// Takes no arguments and answers with AccOrg elements, the same type that GetAccOrg and
        /// GetAccOrgByOrgId return.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        AccOrg[] GetMappedAccOrg();


        /// <summary>
        /// Takes no arguments and answers with SettlementModeItem elements.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        SettlementModeItem[] GetSettlementItem();

        /// <summary>
        /// The fiscal year is an int here, while GetAccountTitle also takes its year as an int.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        SettlementModeSet[] GetMappedSettlementModeSet(string orgId,int fiscalYear);

        /// <summary>
        /// Deletes a settlement mapping by an ID string.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool DeleteMappedSettlementMode(string id);


        /// <summary>
        /// Takes a parent ID, a year and an organization ID. Parameter names such as orgnId are the
        /// wire element names.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        AccountTitle[] GetAccountTitle(String pid, int year, String orgnId);
        
        /// <summary>
        /// Sends an array of settlement sets and answers with a bool. Server-assigned values are
        /// not sent back.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool SaveSettlementMode(SettlementModeSet[] settlementModeSets);
        #endregion


        #region 表单阅读控制台
        #region 表单

        /// <summary>
        /// The V2 types are written with their full namespace because the unqualified FormTemplate
        /// used elsewhere in this contract resolves through the using directives. The reply is a
        /// CYResponse, not the template.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        CYResponse AddFormTemplateV2(JalriMex.FormObject_V2.FormTemplate template);

        /// <summary>
        /// Sends item groups as a collection and answers with a CYResponse. The groups themselves
        /// are not returned.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        CYResponse AddFormTemplateItemGroups(IEnumerable<JalriMex.FormObject_V2.FormItemGroup> itemGroups);

        /// <summary>
        /// Uses the V2 FormTemplateItem, which is a separate type from the unqualified
        /// FormTemplateItem used in the form item operations above.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        CYResponse AddFormTemplateItemsV2(IEnumerable<JalriMex.FormObject_V2.FormTemplateItem> templateItems);

        /// <summary>
        /// Answers with a single V2 template. A null reply reaches the client as null, so callers
        /// must check for it.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        JalriMex.FormObject_V2.FormTemplate GetFormTemplateByWFTemplateId(string wfTemplateId);


        /// <summary>
        /// Looks the V2 template up by form template ID instead of by workflow template ID.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        JalriMex.FormObject_V2.FormTemplate GetFormTemplateByFormTemplateId(string formTemplateID);

        /// <summary>
        /// The IEnumerable reply is enumerated during serialization, after the method returns. An
        /// error in a deferred sequence therefore surfaces at that point and not inside the service
        /// method.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        IEnumerable<JalriMex.FormObject_V2.FormItemGroup> GetFormItemGroupsByFormTemplateId(string formTemplateID);

        /// <summary>
        /// Returns V2 template items for a form template ID, next to the groups from
        /// GetFormItemGroupsByFormTemplateId.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        IEnumerable<JalriMex.FormObject_V2.FormTemplateItem> GetFormTemplateItemsByFormTemplateId(string formTemplateID);

        /// <summary>
        /// Lists V2 templates by user ID. The same deferred-enumeration rule applies to this
        /// IEnumerable reply.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        IEnumerable<JalriMex.FormObject_V2.FormTemplate> GetFormTemplateListByUserId(string userId);
        #endregion
        #region 表单数据开发
        /// <summary>
        /// Answers with a single V2 FormInstance for a workflow instance ID. A null reply reaches
        /// the client as null.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        JalriMex.FormObject_V2.FormInstance GetFormInstanceByWFInstanceIdV2(string wfInstanceId);

        /// <summary>
        /// Answers with the V2 FormData collection for one form instance ID.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        IEnumerable<JalriMex.FormObject_V2.FormData> GetFormDataByFormInstanceIdV2(string formInstanceId);

        /// <summary>
        /// The user ID is passed explicitly next to the data. The CYResponse reply carries the
        /// result, and the data items are not returned.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        CYResponse AddFormDataV2(IEnumerable<JalriMex.FormObject_V2.FormData> dataList,String userId);


        /// <summary>
        /// The non-generic IDictionary types its keys and values as object. Every runtime type
        /// placed in it must be known to the serializer, or the request cannot be serialized.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        IEnumerable<DictItemEx> GetResourceDataV2(System.Collections.IDictionary paramDict);
        #endregion

        /// <summary>
        /// Group IDs travel as a single string, and the reply is a CYResponse.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        CYResponse DeleteFormItemGroups(String groupIds);

        /// <summary>
        /// Answers with a single V2 item for an item ID. A null reply reaches the client as null.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        JalriMex.FormObject_V2.FormTemplateItem GetFormTemplateItemByIDV2(string formTemplateItemId);


        /// <summary>
        /// Answers with a Decimal for an organization ID and an employee ID.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        Decimal GetDepositBalance(string orgId, string employeeId);
        /// <summary>
        /// The template travels as one XML string. It is escaped inside the message, and its length
        /// is limited by the binding's maxStringContentLength reader quota.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        CYResponse UpdateFormTemplateV2(string xml);

        /// <summary>
        /// Takes the orgSort value as an int, as GetProjectList does, and answers with CYOrg
        /// elements.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        IEnumerable<CYOrg> GetOrgByUserDutyV2(string orgId, string userId, int orgSort);

        /// <summary>
        /// Template IDs travel as one string, and the reply is a CYResponse.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.FaultContract(typeof(CYSqlFault))]
        CYResponse DeleteFormtemplateV2(string formtemplateIds);


        /// <summary>
        /// The procedure is named by a string, and its arguments travel in a non-generic
        /// IDictionary whose value types must be known to the serializer. The DataTable reply must
        /// have a TableName, and the paramDict default of null applies only to C# callers compiled
        /// against this interface.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        DataTable ExecuteProcedure(string procedure, System.Collections.IDictionary paramDict = null);

        #endregion

        #region 工作流表达式
        /// <summary>
        /// 更新 排序 和 表达式
        /// </summary>
        /// <param name="wfRouteExpressions"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool UpdateWFRouteExpressions(IEnumerable<WFRouteExpression> wfRouteExpressions);

        /// <summary>
        /// 删除流程表达式
        /// </summary>
        /// <param name="wfRouteExpressionIDs"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        bool DeleteWFRouteExpressions(string wfRouteExpressionIDs);

        /// <summary>
        /// 获得流程表达式
        /// </summary>
        /// <param name="wfTaskTemplateID"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        IEnumerable<WFRouteExpression> GetWFRouteExpressions(string wfTaskTemplateID);


        /// <summary>
        /// 通过任务模板 获得表单设计器
        /// </summary>
        /// <param name="wfTaskTemplateId"></param>
        /// <param name="isInWF">是否流程中，如果是流程中，则取 FormGroup</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(CYSqlFault))]
        IEnumerable<FormTemplateItem> GetFormTemplateItemsByWFTaskTemplateID(string wfTaskTemplateId, bool isInWF);
        #endregion
    }
}
