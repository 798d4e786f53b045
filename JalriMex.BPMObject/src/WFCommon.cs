using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace JalriMex.BPMObject
{
    [DataContract(Namespace = "http://JalriMex.Services/BPMObject")]
    public class WFTemplate
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public WFTemplate()
        {
            // TaskTemplates starts as an empty list, so it is never null on a new object. The
            // DataContractSerializer does not run this constructor, so a deserialized instance may
            // have a null list if the member is absent.
            this.TaskTemplates = new List<WFTaskTemplate>();
        }
        [DataMember]
        public String WFTemplateID { get; set; }
        [DataMember]
        public String WFBisTypeID { get; set; }
        /// <summary>
        /// 所属业务名称
        /// </summary>
        [DataMember]
        public String WFBisTypeName { get; set; }
        [DataMember]
        public String GroupName { get; set; }
        /// <summary>
        /// 显示流程名称
        /// </summary>
        [XmlIgnore,IgnoreDataMember]
        public String ShowTemplateName
        {
            get
            {
                // The published or unpublished tag comes only from IsValid. WFTemplateStatus and
                // IsUsed play no part here.
                String str = this.IsValid ? "[已发布]" : "[未发布]";
                // The display text joins organization, name and version with dashes, then the tag,
                // e.g. "OrgA-Leave-1.0 [已发布]". Null parts become empty text, and the call does not
                // throw.
                return string.Format("{0}-{1}-{2} {3}", this.OrgName, this.WFTemplateName, this.WFTemplateVer, str);
            }
        }
        /// <summary>
        /// 工作流模板编码
        /// </summary>
        [DataMember]
        public String WFTemplateCode { get; set; }
        /// <summary>
        /// 工作流模板名称
        /// </summary>
        [DataMember]
        public String WFTemplateName { get; set; }
        /// <summary>
        /// 版本
        /// </summary>
        [DataMember]
        public String WFTemplateVer { get; set; }
        /// <summary>
        /// 流程类型 单办流程 会签流程 加签流程
        /// </summary>
        [DataMember]
        public String WFTemplateType { get; set; }
        /// <summary>
        /// 开始表单名称
        /// </summary>
        [DataMember]
        public String StartFormName { get; set; }
        /// <summary>
        /// 开始表单模板ID
        /// </summary>
        private String formTemplateID;
        /// <summary>
        /// FormTemplateID goes over the service contract but is left out of the XML form.
        /// </summary>
        [DataMember, XmlIgnore]
        public String FormTemplateID
        {
            get { return this.formTemplateID; }
            set { this.formTemplateID = value; }
        }

        /// <summary>
        /// 业务流程数据(XML格式,包括:控件数据、任务模版)
        /// </summary>
        [DataMember]
        public String WFTemplateData { get; set; }
        /// <summary>
        /// 流程数据(XAML格式,用于流程设计器加载)
        /// </summary>
        [DataMember]
        public String WFLoadXaml { get; set; }
        /// <summary>
        /// 创建人
        /// </summary>
        [DataMember]
        public String CreateUserID { get; set; }
        /// <summary>
        /// 创建部门
        /// </summary>
        [DataMember]
        public String CreateDeptID { get; set; }
        [DataMember]
        public bool IsControlBudge { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [DataMember, XmlIgnore]
        public DateTime? CreateDT { get; set; }
        /// <summary>
        /// 创建时间检验信息
        /// </summary>
        [XmlIgnore, IgnoreDataMember]
        public bool CreateDTXSpecified
        {
            // XmlSerializer pairs this with CreateDTX by the "Specified" suffix convention. When
            // false, the CreateDT element is left out instead of written as an empty string.
            get { return this.CreateDT.HasValue; }
        }
        /// <summary>
        /// The nullable DateTime is written to XML through this string in a fixed "yyyy-MM-dd
        /// HH:mm:ss" form, for example 2020-03-05 14:07:09. The raw CreateDT is XmlIgnore, since
        /// XmlSerializer cannot write a null DateTime? as a plain element.
        /// </summary>
        [XmlElement(ElementName="CreateDT"), IgnoreDataMember]
        public String CreateDTX
        {
            get
            {
                if (CreateDT.HasValue)
                    return CreateDT.Value.ToString("yyyy-MM-dd HH:mm:ss");
                return String.Empty;
            }
            set
            {
                // A value that fails to parse, or an empty one, leaves CreateDT unchanged. It is
                // not set to null, so a bad element is silently ignored. TryParse uses the current
                // culture.
                DateTime dt;
                if (DateTime.TryParse(value, out dt))
                    this.CreateDT = dt;
            }
        }
        /// <summary>
        /// 限定签章单位
        /// </summary>
        [DataMember]
        public String SignOutDeptID { get; set; }
        /// <summary>
        /// 限定签章人
        /// </summary>
        [DataMember]
        public String SignOutUserID { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        [DataMember]
        public String Description { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        [DataMember]
        public Int16 WFTemplateStatus { get; set; }
        /// <summary>
        /// 是否有效 true有效 false无效
        /// </summary>
        [DataMember]
        public bool IsValid { get; set; }
        /// <summary>
        /// 是否被流程实例使用
        /// </summary>
        [DataMember]
        public bool IsUsed { get; set; }
        /// <summary>
        /// 流程所属组织
        /// </summary>
        [DataMember]
        public String OrgName { get; set; }
        /// <summary>
        /// Task templates travel only over the service contract. The XML form carries them inside
        /// WFTemplateData instead.
        /// </summary>
        [XmlIgnore,DataMember]
        public IList<WFTaskTemplate> TaskTemplates { get; set; }
        /// <summary>
        /// 流程模板图标路径
        /// </summary>
        [DataMember]
        public String IconPath { get; set; }
    }
    /// <summary>
    /// 工作流任务类型
    /// </summary>
    [DataContract]
    public enum EnumWFTaskInstanceType
    {
        /// <summary> 普通通知报批 </summary>
        [XmlEnum("0")]
        [EnumMember]
        General = 0,
        /// <summary> 加签任务 </summary>
        [XmlEnum("1")]
        [EnumMember]
        AddSigner = 1,
        /// <summary> 系统任务 </summary>
        [XmlEnum("2")]
        [EnumMember]
        System = 2,
        /// <summary> 会签任务 </summary>
        [XmlEnum("3")]
        [EnumMember]
        Countersign = 3,
        /// <summary> 申请任务 </summary>
        [XmlEnum("4")]
        [EnumMember]
        Apply = 4,
        /// <summary> 授权任务 </summary>
        [XmlEnum("5")]
        [EnumMember]
        Accreditation = 5,
        /// <summary> 预算编制任务 </summary>
        [XmlEnum("6")]
        [EnumMember]
        Budgeting = 6,
        /// <summary> 确认任务 </summary>
        [XmlEnum("7")]
        [EnumMember]
        Verify = 7,
        /// <summary> 调用子流程任务 </summary>
        [XmlEnum("8")]
        [EnumMember]
        CallChildFolw = 8,
        /// <summary> 预算汇总上报任务 </summary>
        [XmlEnum("9")]
        [EnumMember]
        Summary = 9,
        /// <summary> 非合并审批节点任务 </summary>
        [XmlEnum("10")]
        [EnumMember]
        NOJump = 10,
        /// <summary> 代办任务 </summary>
        [XmlEnum("11")]
        [EnumMember]
        Agent = 11,
        /// <summary> 出纳任务 </summary>
        [XmlEnum("12")]
        [EnumMember]
        Teller = 12,
        /// <summary> 备用金会签(已经废弃，转移至备用金自定义节点属性中实现) </summary>
        [XmlEnum("13")]
        [EnumMember]
        AdvanceholderCountersign = 13,
        /// <summary> 确认任务 </summary>
        [XmlEnum("14")]
        [EnumMember]
        ReimbursementConfirm = 14,
        /// <summary> 票审任务 </summary>
        [XmlEnum("15")]
        [EnumMember]
        TicketTrial = 15,
        /// <summary> 动态授权 </summary>
        [XmlEnum("16")]
        [EnumMember]
        DynamicAccreditation = 16,
        /// <summary> 自定义切换TaskInstance类型 </summary>
        [XmlEnum("17")]
        [EnumMember]
        CYSwitchActivity = 17,
        /// <summary> 传阅任务 </summary>
        [XmlEnum("18")]
        [EnumMember]
        Circulate = 18,
        /// <summary> 会签跳过任务 </summary>
        [XmlEnum("19")]
        [EnumMember]
        CountersignJump = 19,
        /// <summary> 会签结束任务 </summary>
        [XmlEnum("20")]
        [EnumMember]
        CountersignEnd = 20,
        /// <summary> 会签汇总任务 </summary>
        [XmlEnum("21")]
        [EnumMember]
        SignSum = 21,
        /// <summary> 抄送任务 </summary>
        [XmlEnum("22")]
        [EnumMember]
        CarbonCopy = 22,
        /// <summary> 手动抄送任务 </summary>
        [XmlEnum("23")]
        [EnumMember]
        ManualCopyTo = 23,
        /// <summary> 执行人任务 </summary>
        [XmlEnum("24")]
        [EnumMember]
        Executive = 24,
        /// <summary> 备用金企业总部审批任务 </summary>
        [XmlEnum("25")]
        [EnumMember]
        EnterpriseHeadquarters = 25,
        /// <summary> 备用金借款部门审批任务 </summary>
        [XmlEnum("26")]
        [EnumMember]
        LoanDept = 26,
        /// <summary> 备用金总经理部门审批任务 </summary>
        [XmlEnum("27")]
        [EnumMember]
        CEODepartment = 27,
        /// <summary> 竞争选择任务 </summary>
        [XmlEnum("28")]
        [EnumMember]
        CompAndSelect = 28,
        /// <summary> 检查申请是否存在任务 </summary>
        [XmlEnum("29")]
        [EnumMember]
        CheckIsExistApplyInstance = 29

    }

    /// <summary>
    /// 工作流任务模板类型
    /// </summary>
    [DataContract]
    public enum EnumWFTaskTemplateType
    {
        /// <summary> 业务节点 </summary>
        [XmlEnum("0")]
        [EnumMember]
        业务节点,
        /// <summary> 加签节点 </summary>
        [XmlEnum("1")]
        [EnumMember]
        加签节点,
        /// <summary> 系统完成节点 </summary>
        [XmlEnum("2")]
        [EnumMember]
        系统完成节点,
        /// <summary> 会签节点 </summary>
        [XmlEnum("3")]
        [EnumMember]
        会签节点,
        /// <summary> 流程开始节点 </summary>
        [XmlEnum("4")]
        [EnumMember]
        流程开始节点,
        /// <summary> 会计制证节点 </summary>
        [XmlEnum("5")]
        [EnumMember]
        会计制证节点,
        /// <summary> 预算编制节点 </summary>
        [XmlEnum("6")]
        [EnumMember]
        预算编制节点,
        /// <summary> 确认节点 </summary>
        [XmlEnum("7")]
        [EnumMember]
        确认节点,
        /// <summary> 调用子流程节点 </summary>
        [XmlEnum("8")]
        [EnumMember]
        调用子流程节点,
        /// <summary> 预算汇总上报节点 </summary>
        [XmlEnum("9")]
        [EnumMember]
        预算汇总上报节点,
        /// <summary> 非合并审批节点 </summary>
        [XmlEnum("10")]
        [EnumMember]
        非合并审批节点,
        /// <summary> 代办任务节点 </summary>
        [XmlEnum("11")]
        [EnumMember]
        代办任务节点,
        /// <summary> 出纳付款节点 </summary>
        [XmlEnum("12")]
        [EnumMember]
        出纳付款节点,
        /// <summary> 部门职责会审节点 </summary>
        [XmlEnum("13")]
        [EnumMember]
        部门职责会审节点,
        /// <summary> 确认节点 </summary>
        [XmlEnum("14")]
        [EnumMember]
        报销人确认节点,
        /// <summary> 票审节点 </summary>
        [XmlEnum("15")]
        [EnumMember]
        票审节点,
        /// <summary> 动态制证节点 </summary>
        [XmlEnum("16")]
        [EnumMember]
        动态制证节点,

    }

    /// <summary>
    /// 性质
    /// </summary>
    public enum EnumWFPriority
    {
        /// <summary>
        /// The XmlEnum values make XML hold the number as text rather than the member name.
        /// Changing a number breaks XML that is already stored.
        /// </summary>
        [XmlEnum("0")]
        一般 = 0,

        [XmlEnum("1")]
        紧急 = 1,

        [XmlEnum("2")]
        重要 = 2
    }

    /// <summary>
    /// 如何设置操作按钮的可见性
    /// </summary>
    public enum EnumOptionType
    {
        /// <summary>
        /// This enum has no XmlEnum attributes, so XML would store the member names. Renaming a
        /// member breaks data that is already stored.
        /// </summary>
        Default = 0,
        AddSignature = 1,
        Sign = 2,
        Jump = 3,
        RestartWF = 4,
    }

    /// <summary>
    /// 任务状态
    /// </summary>
    public enum EnumWFStatus
    {
        /// <summary>
        /// The numbers are written to XML as text. Add new states at the end and never renumber the
        /// existing ones.
        /// </summary>
        [XmlEnum("0")]
        等待 = 0,

        [XmlEnum("1")]
        完成 = 1,

        [XmlEnum("2")]
        取消 = 2,

        [XmlEnum("3")]
        异常 = 3,

        [XmlEnum("4")]
        暂停 = 4,

        [XmlEnum("5")]
        冻结 = 5,

        [XmlEnum("6")]
        超时 = 6,

        [XmlEnum("7")]
        办理中 = 7,

        [XmlEnum("8")]
        关闭 = 8

    }

    /// <summary>
    /// 保密级别
    /// </summary>
    public enum EnumSecrecy
    {
        [XmlEnum("0")]
        一般 = 0,

        [XmlEnum("1")]
        秘密 = 1,

        [XmlEnum("2")]
        机密 = 2,

        [XmlEnum("3")]
        绝密 = 3,
    }

    /// <summary>
    /// 传阅者操作类型
    /// </summary>
    public enum EnumSignerOption
    {
        /// <summary> 显示下一步骤按钮 </summary>
        Next = 0,
        /// <summary> 显示返回上一步骤按钮 </summary>
        Back = 1,
        /// <summary> 显示附件上传 </summary>
        Attachment = 2,
        /// <summary> 加签：其他审批人另行审批 </summary>
        Additional = 3,
        /// <summary> 抄送 </summary>
        CarbonCopy = 4,
    }

    /// <summary>
    /// 会签校验规则
    /// </summary>
    public enum EnumSignCheck
    {
        /// <summary>
        /// The numbers are stored as text in XML. PassPercentage on a task template only applies to
        /// 条件表决 (4).
        /// </summary>
        [XmlEnum("0")]
        无 = 0,
        [XmlEnum("1")]
        简单多数 = 1,
        [XmlEnum("2")]
        一票通过 = 2,
        [XmlEnum("3")]
        一票否决 = 3,
        [XmlEnum("4")]
        条件表决 = 4
    }
}
