using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using JalriMex.AuthorizationObject;
using JalriMex.ObjectBase;

namespace JalriMex.FormObject
{
    #region 枚举定义

    /// <summary>
    /// 用途类型
    /// </summary>
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    public enum EnumUsage
    {
        /// <summary>
        /// 无
        /// </summary>
        [EnumMember]
        [XmlEnum("0")]
        None = 0,

        /// <summary>
        /// 费用预算
        /// </summary>
        [EnumMember]
        [XmlEnum("1")]
        CostBudge = 1,

        /// <summary>
        /// 申请预算
        /// </summary>
        [EnumMember]
        [XmlEnum("2")]
        ApplyBudge = 2,

        /// <summary>
        /// 使用申请预算
        /// </summary>
        [EnumMember]
        [XmlEnum("3")]
        UseApplyBudge = 3,
    }

    /// <summary>
    /// 变动类型
    /// </summary>
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    public enum EnumChangeType
    {
        /// <summary>
        /// 压减
        /// </summary>
        [EnumMember]
        [XmlEnum("-1")]
        Reduce = -1,

        /// <summary>
        /// 增加
        /// </summary>
        [EnumMember]
        [XmlEnum("1")]
        Increase = 1,
    }

    /// <summary>
    /// 数据状态
    /// </summary>
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    public enum EnumDataStatus
    {
        /// <summary>
        /// 草稿
        /// </summary>
        [EnumMember]
        [XmlEnum("0")]
        Draft = 0,

        /// <summary>
        /// 使用
        /// </summary>
        [EnumMember]
        [XmlEnum("1")]
        Using = 1,

        /// <summary>
        /// 结束
        /// </summary>
        [EnumMember]
        [XmlEnum("2")]
        End = 2,

        /// <summary>
        /// 无效
        /// </summary>
        [EnumMember]
        [XmlEnum("-1")]
        Invalid = -1,
    }

    /// <summary>
    /// The XmlEnum attributes make XmlSerializer write these members as the digits "0" and "1"
    /// rather than their names. Renaming a member keeps the XML the same, but renumbering changes
    /// it.
    /// </summary>
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    public enum FormStyle
    {
        /// <summary>
        /// XmlSerializer writes this as "0". Keep it equal to the numeric value so stored XML and
        /// integer casts agree.
        /// </summary>
        [XmlEnum("0")]
        [EnumMember]
        Card = 0,   //卡片
        /// <summary>
        /// XmlSerializer writes this as "1". The same digit is the underlying value, so a row that
        /// stores 1 maps back to Table.
        /// </summary>
        [XmlEnum("1")]
        [EnumMember]
        Table =1,    //明细表->字段加减乘除运算(拟定不处理)
    }
    /// <summary>
    /// 树节点类型
    /// </summary>
    public enum NodeType
    {
        /// <summary>
        /// 分类
        /// </summary>
        [XmlEnum("0")]
        Sort = 0,

        /// <summary>
        /// 最末级分类
        /// </summary>
        [XmlEnum("1")]
        LowstSort = 1,

        /// <summary>
        /// 普通
        /// </summary>
        [XmlEnum("2")]
        General = 2,

        /// <summary>
        /// 树根节点
        /// </summary>
        [XmlEnum("3")]
        TreeRoot = 3,

        /// <summary>
        /// 基础数据部门
        /// </summary>
        [XmlEnum("4")]
        BisDept = 4,
        /// <summary>
        /// 预算组织
        /// </summary>
        [XmlEnum("6")]
        BudgetOrg=6,
    }

    /// <summary>
    /// 字段类型
    /// </summary>
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    public enum FieldTypeEnum
    {
        /// <summary>
        /// 其它
        /// </summary>
        [XmlEnum("0")]
        [EnumMember]
        其它 = 0,

        /// <summary>
        /// 字典
        /// </summary>
        [XmlEnum("1")]
        [EnumMember]
        字典 =1,

        /// <summary>
        /// 指标
        /// </summary>
        [XmlEnum("2")]
        [EnumMember]
        指标 =2,

        /// <summary>
        /// 公式
        /// </summary>
        [XmlEnum("3")]
        [EnumMember]
        公式 =3,
        /// <summary>
        /// Each XmlEnum string matches the underlying integer, so XML holding "4" and an integer
        /// column holding 4 both resolve to this member.
        /// </summary>
        [XmlEnum("4")]
        [EnumMember]
        指标值 =4,
        /// <summary>
        /// This is the highest value in the enum. XML holding any digit that no member declares
        /// fails to deserialize, so a new field type needs its own member and XmlEnum string.
        /// </summary>
        [XmlEnum("5")]
        [EnumMember]
        外部表=5,
    }

    /// <summary>
    /// 表单类型
    /// </summary>
    public enum FormTempType
    {
        /// <summary>
        /// 普通(主子表)
        /// </summary>
        [XmlEnum("0")]
        主子表 = 0,
        /// <summary>
        /// 卡片
        /// </summary>
        [XmlEnum("1")]
        卡片 = 1,
        /// <summary>
        /// 国(境)外公务接待经费审批单
        /// </summary>
        [XmlEnum("2")]
        境外报销单 = 2,
        /// <summary>
        /// 预算发起
        /// </summary>
        [XmlEnum("3")]
        预算单 = 3,

        /// <summary>
        /// 预算确认
        /// </summary>
        [XmlEnum("4")]
        预算确认 = 4,

        /// <summary>
        ///处理问题策略（合同会签）
        /// </summary>
        [XmlEnum("5")]
        合同汇签单 = 5,

       /// <summary>
        ///合同付款审批单
        /// </summary>
        [XmlEnum("6")]
        合同付款单 = 6,

        /// <summary>
        /// 费用分摊
        /// </summary>
       [XmlEnum("7")]
        费用分摊 = 7,

        /// <summary>
        /// 多人领导报销
        /// </summary>
        [XmlEnum("8")]
        多人报销 = 8,
         /// <summary>
        /// 外部表单
        /// </summary>
        [XmlEnum("9")]
        外部表单 = 9
    }

    /// <summary>
    /// The XmlEnum strings are the digits of each underlying value, so a task type travels as "0",
    /// "1" or "2". Reordering the members does not change what is written, but renumbering them
    /// does.
    /// </summary>
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    public enum EnumBudgeTaskType
    {
        /// <summary>
        /// 0 is also the default value of the enum, so an unset task type reads back as Budgeting.
        /// </summary>
        [XmlEnum("0")]
        [EnumMember]
        Budgeting = 0,

        /// <summary>
        /// This must keep the value 1 and the XML string "1" together. Changing only one of them
        /// makes XML and integer storage disagree for records of this type.
        /// </summary>
        [XmlEnum("1")]
        [EnumMember]
        RegularAdjustBudget = 1,

        /// <summary>
        /// This must keep the value 2 and the XML string "2" together, for the same reason as the
        /// member above.
        /// </summary>
        [XmlEnum("2")]
        [EnumMember]
        TempAdjustBudget = 2,
    }

    #endregion

    /// <summary>
    /// Operations come in pairs. One overload takes entity collections and the other takes an ID
    /// string. Where the docs say so, IDs in that string are separated by semicolons. Add methods
    /// return the stored entities so callers can read the keys assigned on insert.
    /// </summary>
    public interface IFormObjectManager
    {
        #region 字典接口
        /// <summary>
        /// Results are filtered by the caller's user ID together with its identity type, so the
        /// same user ID can see different resource types under different identity types.
        /// </summary>
        IEnumerable<ResourceTypeEntity> GetResourceType(string userId,IdentityType identityType);

        /// <summary>
        /// 根据资源类型ID获取资源信息
        /// 当资源类型为分类时，优先使用pid参数
        /// </summary>
        /// <param name="resourceTypeID"></param>
        /// <param name="pid"></param>
        /// <param name="identityId"></param>
        /// <returns></returns>
        IEnumerable<DictItem> GetResourceByResourceTypeID(string resourceTypeID, string pid, string identityId);
        /// <summary>
        /// This looks up items by dictionary sort ID rather than resource type ID. The identityId
        /// argument applies the same per-identity filter as the other dictionary lookups.
        /// </summary>
        IEnumerable<DictItem> GetResourceByDictSortID(string dictSortId, string identityId);
        /// <summary>
        /// Items are matched by name within one resource type only, so equal names under other
        /// types are not returned.
        /// </summary>
        IEnumerable<DictItem> GetResourceByResourceName(string resourceTypeId, string resourceName, string identityId);

        /// <summary>
        /// This takes IDs packed into one string, unlike SaveResourceType, which takes a whole
        /// entity.
        /// </summary>
        bool DeleteResourceType(string ids);

        /// <summary>
        /// This saves a single entity and returns only success. AddResourceType and
        /// UpdateResourceType handle batches and return a string instead.
        /// </summary>
        bool SaveResourceType(ResourceTypeEntity resourceType);

        /// <summary>
        /// 添加资源类型
        /// </summary>
        /// <param name="resourceType"></param>
        /// <returns></returns>
        string AddResourceType(IEnumerable<ResourceTypeEntity> resourceType);

        /// <summary>
        /// 更新资源类型
        /// </summary>
        /// <param name="resourceType"></param>
        /// <returns></returns>
        string UpdateResourceType(IEnumerable<ResourceTypeEntity> resourceType);

        #endregion

        #region 指标接口

        /// <summary>
        /// 获取指标类型
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        IEnumerable<IndicatorType> GetIndicatorType(string userId);

        /// <summary>
        /// 添加指标类型
        /// </summary>
        /// <param name="indicatorTypes"></param>
        /// <returns>返回插入后带主键的对象集合</returns>
        IEnumerable<IndicatorType> AddIndicatorType(IEnumerable<IndicatorType> indicatorTypes);

        /// <summary>
        /// 更新指标类型
        /// </summary>
        /// <param name="indicatorTypes"></param>
        /// <returns></returns>
        bool UpdateIndicatorType(IEnumerable<IndicatorType> indicatorTypes);

        /// <summary>
        /// 删除指标类型
        /// </summary>
        /// <param name="indicatorTypes"></param>
        /// <returns></returns>
        bool DeleteIndicatorType(IEnumerable<IndicatorType> indicatorTypes);

        /// <summary>
        /// 删除指标类型
        /// </summary>
        /// <param name="indicatorTypeIds">指标类型ID集合，使用分号隔开</param>
        /// <returns></returns>
        bool DeleteIndicatorType(string indicatorTypeIds);

        /// <summary>
        /// 获取指标
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        IEnumerable<Indicator> GetIndicator(string userId);

        /// <summary>
        /// 根据指标IDs获取指标信息
        /// </summary>
        /// <param name="indicatorIds"></param>
        /// <returns></returns>
        IEnumerable<Indicator> GetIndicatorByIds(string indicatorIds);

        /// <summary>
        /// Unlike GetIndicator(userId), this takes no user, so it returns indicators without a
        /// per-user filter.
        /// </summary>
        IEnumerable<Indicator> GetAllIndicator();

        /// <summary>
        /// 根据父节点ID获取指标
        /// </summary>
        /// <param name="parentIndicatorId"></param>
        /// <returns></returns>
        IEnumerable<Indicator> GetIndicatorByParentId(string parentIndicatorId);

        /// <summary>
        /// 根据指标类型获取指标信息
        /// </summary>
        /// <param name="indicatorTypeIds"></param>
        /// <returns></returns>
        IEnumerable<Indicator> GetIndicatorByType(string indicatorTypeIds,string userId);

        /// <summary>
        /// 添加指标
        /// </summary>
        /// <param name="indicators"></param>
        /// <returns>返回带主键的实体</returns>
        IEnumerable<Indicator> AddIndicator(IEnumerable<Indicator> indicators);

        /// <summary>
        /// 更新指标
        /// </summary>
        /// <param name="indicators"></param>
        /// <returns></returns>
        bool UpdateIndicator(IEnumerable<Indicator> indicators);

        /// <summary>
        /// 删除指标
        /// </summary>
        /// <param name="indicators"></param>
        /// <returns></returns>
        bool DeleteIndicator(IEnumerable<Indicator> indicators);

        /// <summary>
        /// 删除指标
        /// </summary>
        /// <param name="indicatorIds">指标ID集合，使用分号隔开</param>
        /// <returns></returns>
        bool DeleteIndicator(string indicatorIds);

        /// <summary>
        /// 获取指标值
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        IEnumerable<IndicatorValues> GetIndicatorValue(string userId);

        /// <summary>
        /// 根据指标ID获取指标值
        /// </summary>
        /// <param name="indicatorIds"></param>
        /// <returns></returns>
        IEnumerable<IndicatorValues> GetIndicatorValueByIndicator(string indicatorIds);

        /// <summary>
        /// This returns only the indicator values tied to the given form instance ID.
        /// </summary>
        IEnumerable<IndicatorValues> GetIndicatorValueByFormInstance(string formInstanceId);

        /// <summary>
        /// 添加指标值
        /// </summary>
        /// <param name="indicatorValues"></param>
        /// <returns>返回带主键的对象</returns>
        IEnumerable<IndicatorValues> AddIndicatorValue(IEnumerable<IndicatorValues> indicatorValues);

        /// <summary>
        /// 更新指标值
        /// </summary>
        /// <param name="indicatorValues"></param>
        /// <returns></returns>
        bool UpdateIndicatorValue(IEnumerable<IndicatorValues> indicatorValues);

        /// <summary>
        /// 删除指标值
        /// </summary>
        /// <param name="indicatorValues"></param>
        /// <returns></returns>
        bool DeleteIndicatorValue(IEnumerable<IndicatorValues> indicatorValues);

        /// <summary>
        /// 删除指标值
        /// </summary>
        /// <param name="indicatorValueIds">指标值ID集合，使用分号隔开</param>
        /// <returns></returns>
        bool DeleteIndicatorValue(string indicatorValueIds);

        /// <summary>
        /// This reads indicator values by task instance and workflow instance. Both IDs are passed,
        /// so a task instance ID on its own does not select the values.
        /// </summary>
        IEnumerable<IndicatorValues> GetIndicatorByTaskInstance(string taskInsanceID, string WFInstanceID);
        /// <summary>
        /// This takes the same arguments as GetIndicatorByTaskInstance but is a separate operation.
        /// The "InWF" variant can return a different set, so callers must choose between them on
        /// purpose.
        /// </summary>
        IEnumerable<IndicatorValues> GetInWFIndicatorByTaskInstance(string taskInsanceID, string WFInstanceID);
        #endregion

        #region 流程模版

        /// <summary>
        /// 获取流程模板集合
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        IEnumerable<FormTemplate> GetFormTemplate(string userId);

        /// <summary>
        /// 获取流程模板集合
        /// </summary>
        /// <param name="formTemplateIds"></param>
        /// <returns></returns>
        IEnumerable<FormTemplate> GetFormTemplateByID(string formTemplateIds);

        /// <summary>
        /// 根据表单实例ID获取模板信息
        /// </summary>
        /// <param name="formInstanceId"></param>
        /// <returns></returns>
        IEnumerable<FormTemplate> GetFormTemplateByFormInstanceID(string formInstanceId);

        /// <summary>
        /// 获取关联关系
        /// </summary>
        /// <param name="formTemplateId"></param>
        /// <returns></returns>
        IEnumerable<SubFormTemplate> GetSubFormTemplateByFormTemplateID(string formTemplateId);

        /// <summary>
        /// 根据流程ID获取关联表单
        /// </summary>
        /// <param name="wfTemplateID"></param>
        /// <returns></returns>
        IEnumerable<FormTemplate> GetFormTemplatesByWFTemlateID(string wfTemplateID);

        /// <summary>
        /// 添加流程模板
        /// </summary>
        /// <param name="formTemplates"></param>
        /// <returns>返回带主键的对象</returns>
        IEnumerable<FormTemplate> AddFormTemplate(IEnumerable<FormTemplate> formTemplates);

        /// <summary>
        /// 更新流程模板
        /// </summary>
        /// <param name="formTemplates"></param>
        /// <returns></returns>
        bool UpdateFormTemplate(IEnumerable<FormTemplate> formTemplates);

        /// <summary>
        /// This changes only the name of one template, by ID. Use it instead of UpdateFormTemplate
        /// when the rest of the template should stay untouched.
        /// </summary>
        bool UpdateFormTemplateName(string formtemplateId, string formtemplateName);

        /// <summary>
        /// 删除流程模板
        /// </summary>
        /// <param name="formTemplates"></param>
        /// <returns></returns>
        bool DeleteFormTemplate(IEnumerable<FormTemplate> formTemplates);

        /// <summary>
        /// 删除流程模板
        /// </summary>
        /// <param name="formTemplatesIds">流程模板ID集合，使用分号隔开</param>
        /// <returns></returns>
        bool DeleteFormTemplate(string formTemplatesIds);

        /// <summary>
        /// 获取流程模板拓展信息
        /// </summary>
        /// <param name="formTemplateIds">模板ID集合，使用分号隔开</param>
        /// <returns></returns>
        IEnumerable<FormTemplateEx> GetFormTemplateEx(string formTemplateIds);

        /// <summary>
        /// 添加流程模板拓展信息
        /// </summary>
        /// <param name="formTemplateExs"></param>
        /// <returns></returns>
        bool AddFormTemplateEx(IEnumerable<FormTemplateEx> formTemplateExs);

        /// <summary>
        /// 更新流程模板拓展信息
        /// </summary>
        /// <param name="formTemplateExs"></param>
        /// <returns></returns>
        bool UpdateFormTemplateEx(IEnumerable<FormTemplateEx> formTemplateExs);

        /// <summary>
        /// 删除流程模板拓展信息
        /// </summary>
        /// <param name="formTemplateExIds">模板ID集合，使用分号隔开</param>
        /// <returns></returns>
        bool DeleteFormTemplateEx(string formTemplateExIds);


        /// <summary>
        /// 获取系统表相关数据
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        IEnumerable<TableInfo> GetTableColumns(string tableName);

        #endregion

        #region 表单实例

        /// <summary>
        /// Form instances are filtered by user ID here. The overloads below select by workflow,
        /// template, task or instance ID instead.
        /// </summary>
        IEnumerable<FormInstance> GetFormInstance(string userId);

        /// <summary>
        /// One workflow instance can hold several form instances, so this returns a collection.
        /// </summary>
        IEnumerable<FormInstance> GetFormInstanceByWFInstanceId(string wfInstanceId);

        /// <summary>
        /// Both the workflow instance and the form template narrow the result. Passing only one of
        /// them is not supported by this signature.
        /// </summary>
        IEnumerable<FormInstance> GetFormInstanceByWFInstanceIdAndFormTemplateId(string wfInstanceId, string formTemplateId);

        /// <summary>
        /// This returns a collection even for a single ID, so callers must handle an empty result
        /// when nothing matches.
        /// </summary>
        IEnumerable<FormInstance> GetFormInstanceById(string fromInstanceId);


        /// <summary>
        /// This selects form instances through the workflow task instance rather than the workflow
        /// instance.
        /// </summary>
        IEnumerable<FormInstance> GetFormInstanceByWFTaskInstanceId(string wfTaskInsId);

        /// <summary>
        /// 添加表单实例
        /// </summary>
        /// <param name="formInstances"></param>
        /// <returns></returns>
        IEnumerable<FormInstance> AddFormInstance(IEnumerable<FormInstance> formInstances);

        /// <summary>
        /// This returns only success. Unlike AddFormInstance, it gives back no entities.
        /// </summary>
        bool UpdateFormInstance(IEnumerable<FormInstance> formInstances);

        /// <summary>
        /// 删除表单实例
        /// </summary>
        /// <param name="formInstances"></param>
        /// <returns></returns>
        bool DeleteFormInstance(IEnumerable<FormInstance> formInstances);

        /// <summary>
        /// 删除表单实例
        /// </summary>
        /// <param name="formInstanceIds"></param>
        /// <returns></returns>
        bool DeleteFormInstance(string formInstanceIds);

        #endregion

        #region 表单指标

        /// <summary>
        /// 获取流程模板关联的指标集合
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        IEnumerable<FormTemplateIndicator> GetFormTemplateIndicator(string userId);

        /// <summary>
        /// 获取流程模板关联的指标集合
        /// </summary>
        /// <param name="formTemplateId"></param>
        /// <returns></returns>
        IEnumerable<FormTemplateIndicator> GetFormTemplateIndicatorByFormTemplate(string formTemplateId);

        /// <summary>
        /// 添加流程模板关联的指标
        /// </summary>
        /// <param name="formTemplateIndicators"></param>
        /// <returns>返回带主键的对象</returns>
        IEnumerable<FormTemplateIndicator> AddFormTemplateIndicator(IEnumerable<FormTemplateIndicator> formTemplateIndicators);

        /// <summary>
        /// 更新流程模板关联的指标
        /// </summary>
        /// <param name="formTemplateIndicators"></param>
        /// <returns></returns>
        bool UpdateFormTemplateIndicator(IEnumerable<FormTemplateIndicator> formTemplateIndicators);

        /// <summary>
        /// 添加流程模板项
        /// </summary>
        /// <param name="formTemplateItems"></param>
        /// <returns></returns>
        IEnumerable<FormTemplateItem> AddFormTemplateItem(IEnumerable<FormTemplateItem> formTemplateItems);

        /// <summary>
        /// 更新流程模板项
        /// </summary>
        /// <param name="formTemplateItems"></param>
        /// <returns></returns>
        bool UpdateFormTemplateItem(IEnumerable<FormTemplateItem> formTemplateItems);

        /// <summary>
        /// 更新流程模板权限
        /// </summary>
        /// <param name="formTemplateItems"></param>
        /// <returns></returns>
        bool UpdateFormTemplateItemPermission(IEnumerable<FormTemplateItem> formTemplateItems);

        /// <summary>
        /// 删除流程模板关联的指标
        /// </summary>
        /// <param name="formTemplateIndicators"></param>
        /// <returns></returns>
        bool DeleteFormTemplateIndicator(IEnumerable<FormTemplateIndicator> formTemplateIndicators);

        /// <summary>
        /// 删除流程模板关联的指标
        /// </summary>
        /// <param name="formTemplateIndicatorIds"></param>
        /// <returns></returns>
        bool DeleteFormTemplateIndicator(string formTemplateIndicatorIds);

        /// <summary>
        /// Permissions depend on both the running task instance and the form template, so the same
        /// template can expose different indicator rights at different tasks.
        /// </summary>
        IEnumerable<IndicatorPermission> GetIndicatorPermissionByTaskInstanceID(string wfTaskInstanceId, string formTemplateId);
        #endregion

        #region 业务实体引用   
        /// <summary>
        /// 根据业务实体类型ID获取模板表单
        /// </summary>
        /// <returns></returns>
        IEnumerable<FormTemplate> GetFormTemplateByBisTypeID(string bisTypeID, short filterType = 1);

        /// <summary>
        /// 获取业务类型表单的固定参与者
        /// </summary>
        /// <param name="wfTemplateID"></param>
        /// <returns></returns>
        IEnumerable<Approver> GetApproverList(string wfTemplateID, string type);

        /// <summary>
        /// 获取表单指标值权限
        /// </summary>
        /// <param name="formTemplateID"></param>
        /// <returns></returns>
        IEnumerable<IndicatorPermission> GetIndicatorPermission(string formTemplateID, string identityID, string identityType);

        /// <summary>
        /// 添加表单指标权限
        /// </summary>
        /// <returns></returns>
        bool AddFormIndicatorPermission(string formTemplateID, string taskTemplateID, IEnumerable<IndicatorPermission> indicatorPermissions);
        #endregion

        /// <summary>
        /// 获取表单
        /// </summary>
        /// <param name="wfTaskInstanceId"></param>
        /// <returns></returns>
        IEnumerable<FormTemplate> GetFromTemplateByWFTaskInstanceId(string wfTaskInstanceId);

        /// <summary>
        /// 获取表单模板
        /// </summary>
        /// <param name="wfTemplateId"></param>
        /// <returns></returns>
        IEnumerable<FormTemplate> GetFormTemplateListByWFTemplateID(string wfTemplateId);

        /// <summary>
        /// 根据表单模板获取表单项
        /// </summary>
        /// <returns></returns>
        IEnumerable<FormTemplateItem> GetFormTemplateItemByFormTemplateId(string formTemplateIds);

        /// <summary>
        /// Form data is added in a batch and reports success only. The read-back goes through
        /// GetFormDataByFormInstanceId.
        /// </summary>
        bool AddFormData(IEnumerable<A1FormData> formDatas);

        /// <summary>
        /// This returns the template items used in the given workflow instance, keyed by the
        /// workflow instance rather than the template.
        /// </summary>
        IEnumerable<FormTemplateItem> GetFormTemplateItemInWFByWFInstanceID(string wfInstanceID);

        /// <summary>
        /// The parameter is named wfInstanceIds although the method name refers to form instances.
        /// Go by the name the implementation actually queries on.
        /// </summary>
        IEnumerable<A1FormData> GetFormDataByFormInstanceId(string wfInstanceIds);

        /// <summary>
        /// 个人备用金根据userid获取表单数据
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        IEnumerable<A1FormData> GetImprestFormDataByUserID(string userId);

        /// <summary>
        /// The current user ID is passed along with the batch. The update below takes it too, but
        /// delete does not.
        /// </summary>
        bool AddFormTemplateItemEx(IEnumerable<FormTemplateItemEx> formTemplateItemEx, string currentUserId);

        /// <summary>
        /// This takes the same currentUserId argument as the add, for the acting user on update.
        /// </summary>
        bool UpdateFormTemplateItemEx(IEnumerable<FormTemplateItemEx> formTemplateItemEx, string currentUserId);

        /// <summary>
        /// This deletes by entity collection and takes no user ID, unlike add and update.
        /// </summary>
        bool DeleteFormTemplateItemEx(IEnumerable<FormTemplateItemEx> formTemplateItemEx);

        /// <summary>
        /// This takes a single form template item value as a string.
        /// </summary>
        IEnumerable<FormTemplateItemEx> GetFormTemplateItemEx(string formTemplateItem);

        /// <summary>
        /// Items are filtered by identity ID and identity type, so two callers can get different
        /// item lists for one template.
        /// </summary>
        IEnumerable<FormTemplateItem> GetFormTemplateItemByFormTemplateID(string formTemplateId,string identityId,string identityType);

        /// <summary>
        /// All of these generic lookups require T to derive from IndicatorBase. Only such types can
        /// be requested, and each call is filtered by user ID.
        /// </summary>
        IEnumerable<T> GetItemSortBySortId<T>(string sortId, string userId) where T : IndicatorBase;

        /// <summary>
        /// This is the same as GetItemSortBySortId, but the sortId argument is used as a parent
        /// sort ID.
        /// </summary>
        IEnumerable<T> GetItemSortByPSortId<T>(string sortId, string userId) where T : IndicatorBase;

        /// <summary>
        /// This returns a collection although it is given one item ID.
        /// </summary>
        IEnumerable<T> GetItemByItemId<T>(string itemId, string userId) where T : IndicatorBase;

        /// <summary>
        /// This selects items that belong to a sort. The overloads above select the sorts
        /// themselves.
        /// </summary>
        IEnumerable<T> GetItemBySortId<T>(string sortId, string userId) where T : IndicatorBase;

        /// <summary>
        /// This selects the children of the given item ID.
        /// </summary>
        IEnumerable<T> GetItemByParentId<T>(string itemId, string userId) where T : IndicatorBase;

        /// <summary>
        /// This deletes by entity collection. DeleteBudgetIndicatorByIds is the overload that takes
        /// an ID string.
        /// </summary>
        bool DeleteBudgetIndicator(IEnumerable<BudgeIndicator> indicators);

        /// <summary>
        /// All IDs arrive in one string. The return value reports only overall success.
        /// </summary>
        bool DeleteBudgetIndicatorByIds(string indicatorIds);

        /// <summary>
        /// This returns the added budget indicators, so callers can read the keys assigned on
        /// insert.
        /// </summary>
        IEnumerable<BudgeIndicator> AddBudgeIndicator(IEnumerable<BudgeIndicator>budgeIndicatorList);

        /// <summary>
        /// Unlike the other update methods, this returns entities rather than a bool.
        /// </summary>
        IEnumerable<BudgeIndicator> UpdateBudgeIndicator(IEnumerable<BudgeIndicator> budgeIndicatorList);

        /// <summary>
        /// The parameter is plural, so several parent indicator IDs can be passed in one string.
        /// Only leaf indicators are returned.
        /// </summary>
        IEnumerable<BudgeIndicator> GetLeafIndicators(string pIndicatorIds);

        /// <summary>
        /// This updates a single duty, not a batch.
        /// </summary>
        bool UpdateBudgeDuty(BudgeDuty budgeDuty);

        /// <summary>
        /// This takes the duty ID only. The result tells whether the main-duty mark was cancelled.
        /// </summary>
        bool CancelBudgetMainDuty(string budgeDutyId);

        //同步cerp的业务归口管理数据
        bool GetSyncBudgetData();

        /// <summary>
        /// This takes no arguments and returns only success, so the caller learns nothing about
        /// which records were synced.
        /// </summary>
        bool SyncBudgetDataToQMYS();

        /// <summary>
        /// This returns the full calc unit list with no filter.
        /// </summary>
        IEnumerable<CalcUnit> GetCalcUnitList();

        /// <summary>
        /// 附件
        /// </summary>
        /// <param name="attachments"></param>
        /// <returns></returns>
        IEnumerable<FormInstanceAttachment> AddFormInstanceAttachment(IEnumerable<FormInstanceAttachment> attachments);

        /// <summary>
        /// Attachments are read per form instance. This returns an empty collection when there are
        /// none.
        /// </summary>
        IEnumerable<FormInstanceAttachment> GetFormInstanceAttachmentByFormInstance(string formInstanceId);

        /// <summary>
        /// This returns an int rather than a bool, unlike the other deletes in this interface.
        /// </summary>
        int DeleteFormInstanceAttachmentByID(string attachmentID);

        /// <summary>
        /// The year is a short. History is selected by department, budget indicator and year
        /// together.
        /// </summary>
        IEnumerable<BudgetValue> GetBudgetHistory(string deptId, string budgetIndicatorId, short year);

        /// <summary>
        /// This takes the same argument as DeleteFormteplateItem but returns a CYResponse instead
        /// of a bool.
        /// </summary>
        CYResponse DeleteFormteplateItemV2(string formItemsID);

        /// <summary>
        /// This reports only success or failure for the given item IDs.
        /// </summary>
        bool DeleteFormteplateItem(string formItemsID);

        /// <summary>
        /// This selects template items through the workflow task instance.
        /// </summary>
        IEnumerable<FormTemplateItem> GetFormTemplateItemByTaskInstanceID(string wfTaskInstanceId);
    }

    #region 状态枚举定义

    /// <summary>
    /// The XmlEnum strings are the digits of each value, so status is exchanged as "0", "1" or "2".
    /// The Chinese member names never appear in the XML.
    /// </summary>
    public enum TemplateStatus
    {
        /// <summary>
        /// 0 is the default, so a template with no status set reads as 未发布.
        /// </summary>
        [XmlEnum("0")]
        未发布 = 0,
        /// <summary>
        /// This must keep the value 1 and the string "1" together, or stored statuses stop
        /// matching.
        /// </summary>
        [XmlEnum("1")]
        已发布 = 1,
        /// <summary>
        /// 2 is the highest value. XML holding any other digit fails XmlSerializer deserialization.
        /// </summary>
        [XmlEnum("2")]
        已使用 = 2,
    }
    #endregion
}
