/*
 * Defines the data shapes that a form and budgeting service exchanges through WCF and XML. They
 * cover approval history and approvers, a budget indicator hierarchy with subjects, ledger and
 * duty records, budget tasks, values and value versions, units of measure, form data and
 * attachments, and template links. Every class uses the same DataContract namespace, so
 * DataContractSerializer writes only members marked DataMember, while XmlSerializer writes public
 * read/write properties not marked XmlIgnore. Dates that XML must carry as text share one pattern:
 * the DateTime is hidden from XmlSerializer, and a string twin with the same element name formats
 * it as yyyy-MM-dd HH:mm:ss and parses it back with DateTime.TryParse. Apart from these
 * converters, FormFieldValue hides its binding names for one field type, BudgeIndicator forwards
 * IsLowest to its base, and A1FormData.Copy clones a row under a new key.
 */
namespace JalriMex.FormObject
{
    using JalriMex.AuthorizationObject;
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;


    /// <summary>
    /// One recorded step of an approval: who acted, in which organisation and duty, the opinion and
    /// messages given, and when it ended. There is no string twin for EndDT, so XmlSerializer
    /// writes it in its standard dateTime form.
    /// </summary>
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    public class ApproveHistory
    {
        [DataMember]
        public string ApprovalOpinion { get; set; }

        [DataMember]
        public string SuccessMsg { get; set; }

        [DataMember]
        public string OrgName { get; set; }

        [DataMember]
        public string UserDutyName { get; set; }

        [DataMember]
        public string Operator { get; set; }

        /// <summary>
        /// Nullable, so a step without an end time can still be sent; DataContractSerializer writes
        /// a nil element for it.
        /// </summary>
        [DataMember]
        public DateTime? EndDT { get; set; }

        [DataMember]
        public string Signature { get; set; }

        [DataMember]
        public string Remark { get; set; }

        [DataMember]
        public string WFTaskInstanceName { get; set; }

        [DataMember]
        public int WFTaskInstanceStatus { get; set; }
    }


    /// <summary>
    /// Describes one approval participant, with both the resource it was picked from and the
    /// resolved user, organisation, department and duty, plus optional links to a budget indicator
    /// and a task template.
    /// </summary>
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    public class Approver
    {
        [DataMember]
        public string Resources { get; set; }

        [DataMember]
        public string ResourcesName { get; set; }

        /// <summary>
        /// IdentityType comes from the imported JalriMex.AuthorizationObject namespace and is
        /// written as part of this contract, so the same serializer must be able to handle it as
        /// well.
        /// </summary>
        [DataMember]
        public IdentityType Type { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string UserID { get; set; }

        [DataMember]
        public string OrgID { get; set; }
        
        [DataMember]
        public string DeptID { get; set; }

        [DataMember]
        public string OrgName { get; set; }

        [DataMember]
        public string DutyID { get; set; }

        [DataMember]
        public string DutyName { get; set; }

        /// <summary>
        /// Only a flag carried with the record; nothing in this class removes or hides anything
        /// when it is true.
        /// </summary>
        [DataMember]
        public bool IsDelete { get; set; }

        /// <summary>
        /// 绑定预算指标
        /// </summary>
        [DataMember]
        public string BudgeIndicatorID { get; set; }

        [DataMember]
        public string OrgFormItems { get; set; }

        /// <summary>
        /// 任务模板ID
        /// </summary>
        [DataMember]
        public string TaskTemplateID { get; set; }
    }


    /// <summary>
    /// Abstract, so only subclass instances exist; the four shared members are written at the base
    /// level of each subclass's contract. The KnownType list lets DataContractSerializer accept the
    /// listed subclasses wherever a member or parameter is declared as IndicatorBase; any other
    /// subclass must be declared known elsewhere before it can travel in that position.
    /// </summary>
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    [KnownType(typeof(BudgeIndicator)), KnownType(typeof(BudgeSort)), KnownType(typeof(IndicatorType)), KnownType(typeof(Indicator))]
    public abstract class IndicatorBase
    {
        /// <summary>
        /// 表ID
        /// </summary>
        [DataMember]
        public string BaseID { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        [DataMember]
        public string Name { get; set; }
        /// <summary>
        /// 是否最低级
        /// </summary>
        [DataMember]
        public bool IsLowest { get; set; }
        /// <summary>
        /// 父ID
        /// </summary>
        [DataMember]
        public string ParentID { get; set; }
    }


    /// <summary>
    /// 预算账表
    /// </summary>
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    public class BudgeBook : IndicatorBase
    {
        /// <summary>
        /// 预算账ID
        /// </summary>
        [DataMember]
        public string BudgeBookID { get; set; }

        /// <summary>
        /// 业务类型
        /// </summary>
        [DataMember]
        public string WFBisTypeID { get; set; }

        /// <summary>
        /// 运算主体
        /// </summary>
        [DataMember]
        public string AccOrgID { get; set; }

        /// <summary>
        /// 流程实例
        /// </summary>
        [DataMember]
        public string WFInstanceID { get; set; }

        /// <summary>
        /// 预算指标ID
        /// </summary>
        [DataMember]
        public string BudgeIndicatorID { get; set; }

        /// <summary>
        /// 上级预算指标
        /// </summary>
        [DataMember]
        public string PBudgeIndicatorID { get; set; }

        /// <summary>
        /// 集团组织
        /// </summary>
        [DataMember]
        public string OrgID { get; set; }

        /// <summary>
        /// 填报数据
        /// </summary>
        [DataMember]
        public string FormInstanceID { get; set; }
        
        /// <summary>
        /// 预算年份
        /// </summary>
        [DataMember]
        public int BudgeYear { get; set; }

        /// <summary>
        /// 业务日期
        /// </summary>
        [DataMember]
        public DateTime BisDate { get; set; }

        /// <summary>
        /// 预算值
        /// </summary>
        [DataMember]
        public decimal BudgeValue { get; set; }

        /// <summary>
        /// 维成员ID1
        /// </summary>
        [DataMember]
        public string DimMemberID1 { get; set; }

        /// <summary>
        /// 维成员ID2
        /// </summary>
        [DataMember]
        public string DimMemberID2 { get; set; }

        /// <summary>
        /// 维成员ID3
        /// </summary>
        [DataMember]
        public string DimMemberID3 { get; set; }

        /// <summary>
        /// 维成员ID4
        /// </summary>
        [DataMember]
        public string DimMemberID4 { get; set; }

        /// <summary>
        /// 维成员ID5
        /// </summary>
        [DataMember]
        public string DimMemberID5 { get; set; }

        /// <summary>
        /// 维成员ID6
        /// </summary>
        [DataMember]
        public string DimMemberID6 { get; set; }

        /// <summary>
        /// 维成员ID7
        /// </summary>
        [DataMember]
        public string DimMemberID7 { get; set; }

        /// <summary>
        /// 维成员ID8
        /// </summary>
        [DataMember]
        public string DimMemberID8 { get; set; }

        /// <summary>
        /// 维成员ID9
        /// </summary>
        [DataMember]
        public string DimMemberID9 { get; set; }

        /// <summary>
        /// 维成员ID10
        /// </summary>
        [DataMember]
        public string DimMemberID10 { get; set; }

        /// <summary>
        /// 预算变更类型
        /// </summary>
        [DataMember]
        public int ChangeType { get; set; }

        /// <summary>
        /// 数据用途
        /// </summary>
        [DataMember]
        public int Usage { get; set; }

        /// <summary>
        /// 生成预算账的表单实例ID
        /// </summary>
        [DataMember]
        public string SourceFormInstanceID { get; set; }

        [DataMember]
        public string RowID { get; set; }

        /// <summary>
        /// 预算账状态
        /// </summary>
        [DataMember]
        public int DataStaus { get; set; }

        /// <summary>
        /// 预算项名称
        /// </summary>
        [DataMember]
        public string BudgeIndicatorName { get; set; }

        /// <summary>
        /// 预算项全称
        /// </summary>
        [DataMember]
        public string BudgeIndicatorFullName { get; set; }

        /// <summary>
        /// Without DataMember, this property and OrgPath are left out by DataContractSerializer,
        /// because a DataContract class includes only the members that opt in. XmlSerializer still
        /// reads and writes both as ordinary elements.
        /// </summary>
        public string BudgeIndicatorPath { get; set; }

        public string OrgPath { get; set; }
    }


    /// <summary>
    /// Ties one budget indicator in one organisation to the department, duty and user responsible
    /// for it. All keys are plain strings, and nothing here checks that they refer to existing
    /// records.
    /// </summary>
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    public class BudgeDuty
    {
        /// <summary>
        /// 预算科目责任
        /// </summary>
        [DataMember]
        public string BudgeDutyID { get; set; }
                
        /// <summary>
        /// 集团组织
        /// </summary>
        [DataMember]
        public string OrgID { get; set; }

        /// <summary>
        /// 预算科目ID
        /// </summary>
        [DataMember]
        public string BudgeIndicatorID { get; set; }

        /// <summary>
        /// 预算归口责任部门
        /// </summary>
        [DataMember]
        public string DeptID { get; set; }

        [DataMember]
        public string DutyID { get; set; }

        [DataMember]
        public string UserID { get; set; }
    }


    /// <summary>
    /// A budget indicator node in the IndicatorBase hierarchy, with its own id, code, names, unit,
    /// value limits, control flags and validity window. PBudgeIndicatorID is kept separately from
    /// the inherited ParentID, and nothing in the class keeps the two equal or checks that
    /// LowerLimitValue does not exceed UpperLimitValue.
    /// </summary>
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    public class BudgeIndicator : IndicatorBase
    {
        /// <summary>
        /// 预算指标ID
        /// </summary>
        [DataMember]
        public string BudgeIndicatorID { get; set; }

        /// <summary>
        /// 计量单位
        /// </summary>
        [DataMember]
        public string CalcUnitID { get; set; }

        /// <summary>
        /// 计量单位名称
        /// </summary>
        [DataMember]
        public string CalcUnitName { get; set; }

        /// <summary>
        /// 集团组织ID
        /// </summary>
        [DataMember]
        public string OrgID { get; set; }

        /// <summary>
        /// 预算科目ID
        /// </summary>
        [DataMember]
        public string BudgeSortID { get; set; }

        /// <summary>
        /// 预算指标编码
        /// </summary>
        [DataMember]
        public string BudgeIndicatorCode { get; set; }

        /// <summary>
        /// 预算指标名称
        /// </summary>
        [DataMember]
        public string BudgeIndicatorName { get; set; }

        /// <summary>
        /// 预算指标全称
        /// </summary>
        [DataMember]
        public string BudgeIndicatorFullName { get; set; }

        /// <summary>
        /// 父预算指标ID
        /// </summary>
        [DataMember]
        public string PBudgeIndicatorID { get; set; }

        /// <summary>
        /// 预算指标级次
        /// </summary>
        [DataMember]
        public short Level { get; set; }
        
        /// <summary>
        /// 数据格式
        /// </summary>
        [DataMember]
        public string DataFormat { get; set; }

        /// <summary>
        /// 取值范围类型
        /// </summary>
        [DataMember]
        public int RangeType { get; set; }

        /// <summary>
        /// 预算指标值下限
        /// </summary>
        [DataMember]
        public float LowerLimitValue { get; set; }

        /// <summary>
        /// 预算指标值上限
        /// </summary>
        [DataMember]
        public float UpperLimitValue { get; set; }

        /// <summary>
        /// 是否汇总
        /// </summary>
        [DataMember]
        public bool IsCollUp { get; set; }

        /// <summary>
        /// 是否控制
        /// </summary>
        [DataMember]
        public bool IsCtrl { get; set; }

        /// <summary>
        /// 是否生效
        /// </summary>
        [DataMember]
        public bool IsValid { get; set; }

        /// <summary>
        /// 是否整体控制
        /// </summary>
        [DataMember]
        public bool IsOverallRationing { get; set; }

        /// <summary>
        /// 支出内容标识
        /// </summary>
        [DataMember]
        public int OutlayPaymentFlag { get; set; }

        /// <summary>
        /// 是否可删除
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }

        /// <summary>
        /// 生效日期
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public DateTime? EffDate { get; set; }

        [XmlIgnore]
        [IgnoreDataMember]
        public bool EffDateXSpecifaied
        {
            get { return this.EffDate.HasValue; }
        }

        /// <summary>
        /// String twin of EffDate, used only by XmlSerializer under the element name EffDate
        /// because EffDate itself is XmlIgnore. IgnoreDataMember keeps it out of the data contract,
        /// so DataContractSerializer sends the date only once, as a DateTime.
        /// </summary>
        [XmlElement(ElementName = "EffDate")]
        [IgnoreDataMember]
        public string EffDateX
        {
            get
            {
                // A missing date becomes an empty string, not null, so the element text is empty.
                if (!this.EffDate.HasValue)
                    return string.Empty;
                // The format is fixed as year-month-day with 24-hour time to the second. It has no
                // fraction or offset, so a round trip drops sub-second precision and the parsed
                // value comes back with an unspecified DateTimeKind.
                return EffDate.Value.ToString("yyyy-MM-dd HH:mm:ss");
            }
            set
            {
                DateTime result;
                // TryParse reads the text with the current culture. Text it cannot read, including
                // null or an empty string, leaves EffDate unchanged instead of throwing or
                // clearing it, so a new object keeps null.
                bool isTime = DateTime.TryParse(value, out result);
                if (isTime)
                {
                    this.EffDate = result;
                }
            }
        }

        /// <summary>
        /// 失效日期
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public DateTime? ExpDate { get; set; }

        /// <summary>
        /// XmlSerializer looks for a bool named after a member followed by Specified. This one
        /// pairs with ExpDateX, so the ExpDate element is omitted whenever ExpDate has no value.
        /// Being XmlIgnore, it is never written as an element itself.
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public bool ExpDateXSpecified
        {
            get { return this.ExpDate.HasValue; }
        }

        /// <summary>
        /// Same conversion as EffDateX, applied to ExpDate.
        /// </summary>
        [XmlElement(ElementName = "ExpDate")]
        [IgnoreDataMember]
        public string ExpDateX
        {
            get
            {
                if (!this.ExpDate.HasValue)
                    return string.Empty;
                return ExpDate.Value.ToString("yyyy-MM-dd HH:mm:ss");
            }
            set
            {
                DateTime result;
                bool isTime = DateTime.TryParse(value, out result);
                // Example: the text the getter writes, a date, a space and hh:mm:ss, parses back
                // to the same second, while unreadable text keeps the previous ExpDate.
                if (isTime)
                {
                    this.ExpDate = result;
                }
            }
        }

        [DataMember]
        public string Remark { get; set; }

        /// <summary>
        /// 标记数据是否有下级指标
        /// </summary>
        [DataMember]
        public new bool IsLowest
        {
            // The new modifier hides the inherited property so it can carry its own DataMember and
            // summary here. Both accessors forward to base.IsLowest, so one stored value answers
            // reads made through either type.
            get { return base.IsLowest; }
            set { base.IsLowest = value; }
        }

        /// <summary>
        /// A string, not the BudgeDuty class of the same name. BudgeDutyID below is carried
        /// separately, and nothing here keeps the two consistent.
        /// </summary>
        [DataMember]
        public string BudgeDuty { get; set; }

        [DataMember]
        public string BudgeDutyID { get; set; }
    }


    /// <summary>
    /// A budget subject node in the IndicatorBase hierarchy. Unlike BudgeIndicator, its dates are
    /// non-nullable DateTime, so an unset date is DateTime.MinValue rather than null.
    /// </summary>
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    public class BudgeSort : IndicatorBase
    {
        /// <summary>
        /// 预算科目ID
        /// </summary>
        [DataMember]
        public string BudgeSortID { get; set; }

        /// <summary>
        /// 总账科目编码
        /// </summary>
        [DataMember]
        public string BudgeSortCode { get; set; }

        /// <summary>
        /// 总账科目名称
        /// </summary>
        [DataMember]
        public string BudgeSortName { get; set; }

        /// <summary>
        /// 父总账科目ID
        /// </summary>
        [DataMember]
        public string PBudgeSortID { get; set; }

        /// <summary>
        /// 总账科目级次
        /// </summary>
        [DataMember]
        public int Level { get; set; }

        /// <summary>
        /// 生效日期
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public DateTime EffDate { get; set; }
        
        /// <summary>
        /// There is no Specified companion and no null branch, so the element is always written. An
        /// unset date appears as DateTime.MinValue in the fixed pattern.
        /// </summary>
        [XmlElement(ElementName = "EffDate")]
        [IgnoreDataMember]
        public string EffDateX
        {
            get
            {
                return EffDate.ToString("yyyy-MM-dd HH:mm:ss");
            }
            set
            {
                DateTime result;
                bool isTime = DateTime.TryParse(value, out result);
                // Unreadable text leaves the date as it was, which for a new object is
                // DateTime.MinValue.
                if (isTime)
                {
                    this.EffDate = result;
                }
            }
        }

        /// <summary>
        /// 失效日期
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public DateTime ExpDate { get; set; }

        /// <summary>
        /// Same always-written conversion as EffDateX, for ExpDate.
        /// </summary>
        [XmlElement(ElementName = "ExpDate")]
        [IgnoreDataMember]
        public string ExpDateX
        {
            get
            {
                return ExpDate.ToString("yyyy-MM-dd HH:mm:ss");
            }
            set
            {
                DateTime result;
                bool isTime = DateTime.TryParse(value, out result);
                if (isTime)
                {
                    this.ExpDate = result;
                }
            }
        }

        [DataMember]
        public string Remark { get; set; }
    }
    
    /// <summary>
    /// 预算调整查询数据项
    /// </summary>
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    public class BudgetAdjustmentQuery
    {
        /// <summary>
        /// Creator, OrgName, BudgeIndicatorName, BudgeValue and Remark have no DataMember, so
        /// DataContractSerializer sends only CreateDT. XmlSerializer sends all of them, with
        /// CreateDT in its CreateDTX string form.
        /// </summary>
        public string Creator { get; set; }

        [DataMember]
        [XmlIgnore]
        public DateTime CreateDT { get; set; }

        /// <summary>
        /// Always written, in the same fixed pattern and with the same keep-on-failure parsing as
        /// the other date twins; an unset CreateDT appears as DateTime.MinValue.
        /// </summary>
        [XmlElement(ElementName = "CreateDT")]
        [IgnoreDataMember]
        public string CreateDTX
        {
            get
            {
                return CreateDT.ToString("yyyy-MM-dd HH:mm:ss");
            }
            set
            {
                DateTime result;
                bool isTime = DateTime.TryParse(value, out result);
                if (isTime)
                {
                    this.CreateDT = result;
                }
            }
        }
                
        public string OrgName { get; set; }

        public string BudgeIndicatorName { get; set; }

        /// <summary>
        /// Held as text here, unlike the decimal BudgeValue of BudgeBook and BudgetValue, so this
        /// class does no number formatting or parsing.
        /// </summary>
        public string BudgeValue { get; set; }

        public string Remark { get; set; }

    }
    
    /// <summary>
    /// Record of one budget task for an organisation and budget year, linked to a workflow instance
    /// and its creator. CreateDT has no string twin, so XmlSerializer writes it in its standard
    /// dateTime form.
    /// </summary>
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    public class BudgeTask
    {
        [DataMember]
        public string BudgeTaskID { get; set; }

        [DataMember]
        public string WFInstanceID { get; set; }

        [DataMember]
        public string OrgID { get; set; }

        [DataMember]
        public short BudgeYear { get; set; }

        [DataMember]
        public string BudgeTaskName { get; set; }

        [DataMember]
        public EnumBudgeTaskType BudgeTaskType { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Creator { get; set; }

        [DataMember]
        public string CreateUserID { get; set; }

        [DataMember]
        public DateTime CreateDT { get; set; }
    }
    
    /// <summary>
    /// 预算值
    /// </summary>
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    [XmlRoot(ElementName = "BudgeValue")]
    public class BudgetValue
    {
        /// <summary>
        /// XmlRoot on this class renames the XML root element to BudgeValue, so BudgetValue objects
        /// are read and written under that name. The data contract name stays BudgetValue.
        /// </summary>
        [DataMember]
        public string BudgeValueID { get; set; }

        [DataMember]
        public string BudgeTaskID { get; set; }

        [DataMember]
        public string BudgeIndicatorPath { get; set; }

        [DataMember]
        public string OrgPath { get; set; }

        [DataMember]
        public string OrgID { get; set; }

        [DataMember]
        public string BudgeIndicatorID { get; set; }

        [DataMember]
        public string BudgeIndicatorName { get; set; }

        [DataMember]
        public string DeptID { get; set; }

        [DataMember]
        public string DeptName { get; set; }

        [DataMember]
        public short BudgeYear { get; set; }

        /// <summary>
        /// Nothing here checks that BeginMonth is not after EndMonth, or that either one lies
        /// within a month range.
        /// </summary>
        [DataMember]
        public short BeginMonth { get; set; }

        [DataMember]
        public short EndMonth { get; set; }

        [DataMember]
        public decimal BudgeValue { get; set; }
        
        /// <summary>
        /// The upper, median and lower limits are double, while BudgeValue is decimal. Nothing in
        /// the class orders the limits or compares BudgeValue with them.
        /// </summary>
        [DataMember]
        public double UpperLimitValue { get; set; }

        [DataMember]
        public double MedianLimitValue { get; set; }

        [DataMember]
        public double LowerLimitValue { get; set; }

        [DataMember]
        public bool IsAdjust { get; set; }

        [DataMember]
        public short DataProperty { get; set; }

        [DataMember]
        public DateTime? CreateDT { get; set; }

        /// <summary>
        /// XmlSerializer calls a public ShouldSerialize method named after a property to decide
        /// whether to write it. Returning false when CreateDT is null omits the element rather than
        /// writing a nil one. DataContractSerializer ignores this method.
        /// </summary>
        public bool ShouldSerializeCreateDT()
        {
            return CreateDT.HasValue;
        }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string PreparerID { get; set; }

        [DataMember]
        public string PreparerName { get; set; }

        [DataMember]
        public bool IsValid { get; set; }
    }

    /// <summary>
    /// 预算值版本
    /// </summary>
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    public class BudgeValueVer
    {
        /// <summary>
        /// Each row records the value before and after one change to the BudgetValue named by
        /// BudgeValueID, under a DataVer label. Nothing here computes or checks the difference
        /// between OriginalValue and NewValue.
        /// </summary>
        [DataMember]
        public string BudgeValueVerID { get; set; }

        [DataMember]
        public string BudgeValueID { get; set; }

        [DataMember]
        public string DataVer { get; set; }

        [DataMember]
        public decimal OriginalValue { get; set; }

        [DataMember]
        public decimal NewValue { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Creator { get; set; }

        [DataMember]
        public string CreateUserID { get; set; }

        [DataMember]
        public DateTime CreateDT { get; set; }
    }


    /// <summary>
    /// A unit of measure with an IsBase flag, a BaseCalcUnitID and a float Coefficient. No
    /// conversion between units happens in this class, and float holds only about seven significant
    /// digits.
    /// </summary>
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    public class CalcUnit
    {
        [DataMember]
        public string CalcUnitID { get; set; }

        [DataMember]
        public string CalcUnitCode { get; set; }

        [DataMember]
        public string CalcUnitName { get; set; }

        [DataMember]
        public string CalcUnitSign { get; set; }

        [DataMember]
        public bool IsBase { get; set; }

        [DataMember]
        public string BaseCalcUnitID { get; set; }

        [DataMember]
        public float Coefficient { get; set; }

        [DataMember]
        public string Remark { get; set; }

        [DataMember]
        public int ListOrder { get; set; }

        [DataMember]
        public bool IsValid { get; set; }
    }


    /// <summary>
    /// KnownType lets FormFieldValue instances travel inside FieldValues. Because FieldValues is
    /// declared as an IEnumerable, DataContractSerializer enumerates it on write and fills a
    /// collection of its own choosing on read.
    /// </summary>
    [KnownType(typeof(FormFieldValue))]
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    public class FormData
    {
        [DataMember]
        public string FormInstanceID { get; set; }

        [DataMember]
        [XmlIgnore]
        public DateTime FormDataTime { get; set; }

        /// <summary>
        /// Always written, in the same fixed pattern as the other date twins; unreadable text keeps
        /// the previous FormDataTime.
        /// </summary>
        [XmlElement(ElementName = "FormDataTime")]
        [IgnoreDataMember]
        public string FormDataTimeX
        {
            get
            {
                return FormDataTime.ToString("yyyy-MM-dd HH:mm:ss");
            }
            set
            {
                DateTime result;
                if (DateTime.TryParse(value, out result))
                {
                    this.FormDataTime = result;
                }
            }
        }

        [DataMember]
        public IEnumerable<FormFieldValue> FieldValues { get; set; }
    }


    /// <summary>
    /// One field value inside a FormData. The two binding names are kept in private fields so that
    /// their getters can hide them for one field type.
    /// </summary>
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    public class FormFieldValue
    {
        private string tableName;
        private string propName;

        [DataMember]
        public string FieldID { get; set; }

        [DataMember]
        public string FieldName { get; set; }

        [DataMember]
        public string BindingTableName
        {
            get
            {
                // When FieldType is 其它, the getter returns null whatever was set, so serializers
                // send null. The stored name is kept and appears again if FieldType changes later.
                if (FieldType == FieldTypeEnum.其它)
                    return null;

                return tableName;
            }
            set
            {
                tableName = value;
            }
        }

        [DataMember]
        public string ValuePropertyName
        {
            get
            {
                // Same rule as BindingTableName: null for 其它, the stored name otherwise.
                if (FieldType == FieldTypeEnum.其它)
                    return null;

                return propName;
            }
            set
            {
                propName = value;
            }
        }

        [DataMember]
        public FieldTypeEnum FieldType { get; set; }

        [DataMember]
        public bool IsDetail { get; set; }

        /// <summary>
        /// Declared as object, so DataContractSerializer writes the runtime type along with the
        /// value. Primitive types such as string or int are known to it, and other types must be
        /// declared known.
        /// </summary>
        [DataMember]
        public object Value { get; set; }
    }

    /// <summary>
    /// One cell of form data for a form instance, row and template item. XmlRoot gives it the root
    /// element FormData, the same name the FormData class gets by default, so the root name alone
    /// does not tell the two apart.
    /// </summary>
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    [XmlRoot("FormData")]
    public class A1FormData
    {
        [DataMember]
        public string FormDataID { get; set; }

        [DataMember]
        public string FormInstanceID { get; set; }

        [DataMember]
        [XmlIgnore]
        public DateTime? BisDate { get; set; }

        /// <summary>
        /// Pairs with BisDateX by the Specified naming rule, so XmlSerializer leaves out the
        /// BisDate element when BisDate is null.
        /// </summary>
        [IgnoreDataMember]
        [XmlIgnore]
        public bool BisDateXSpecified
        {
            get { return this.BisDate.HasValue; }
        }

        [XmlElement(ElementName="BisDate")]
        [IgnoreDataMember]
        public string BisDateX
        {
            get
            {
                // Other callers that read BisDateX directly get an empty string for a missing
                // date.
                if (!this.BisDate.HasValue)
                    return string.Empty;
                return BisDate.Value.ToString("yyyy-MM-dd HH:mm:ss");
            }
            set
            {
                DateTime result;
                // Unreadable text, including an empty element, leaves BisDate unchanged, so a new
                // object keeps null.
                bool isTime = DateTime.TryParse(value, out result);
                if (isTime)
                {
                    this.BisDate = result;
                }
            }
        }

        [DataMember]
        public int RowNum { get; set; }

        [DataMember]
        public string FormTemplateItemID { get; set; }

        [DataMember]
        public string DataValue { get; set; }

        [DataMember]
        public string UserID { get; set; }
        

        [DataMember]
        public string DataName { get; set; }

        [DataMember]
        public string DataFullName { get; set; }


        /// <summary>
        /// Builds a new row from this one for a given form instance and template item. It takes the
        /// instance id, template item id and value from the arguments, keeps BisDate, RowNum,
        /// UserID and DataName, and leaves the source object unchanged. Example: copying a row with
        /// RowNum 3 and DataName X to instance B gives RowNum 3, DataName X, FormInstanceID B and a
        /// new FormDataID.
        /// </summary>
        public A1FormData Copy(string formInstanceId, string formTemplateItemId, string dataValue)
        { 
            A1FormData  obj= new A1FormData();
            // A new GUID on each call, so the copy does not reuse the key of its source.
            obj.FormDataID = Guid.NewGuid().ToString();
            obj.FormInstanceID = formInstanceId;
            // DateTime? is a value type, so the copy holds its own date, not a reference to this
            // row's.
            obj.BisDate = this.BisDate;
            obj.RowNum = this.RowNum;
            obj.FormTemplateItemID = formTemplateItemId;
            obj.DataValue = dataValue;
            obj.UserID = this.UserID;
            obj.DataName = this.DataName;
            // DataFullName is not assigned, so the copy starts with null there even when the
            // source has a full name.
            return obj;
        }
    }


    /// <summary>
    /// Metadata for one file attached to a form instance. FileSize is text, so no size arithmetic
    /// happens here, and the file content itself is not part of this contract.
    /// </summary>
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    public class FormInstanceAttachment
    {
        [DataMember]
        public string FormInstanceAttachmentID { get; set; }

        [DataMember]
        public string FormInstanceID { get; set; }

        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public string ExpandName { get; set; }

        [DataMember]
        public string PathFileName { get; set; }

        [DataMember]
        public string FileSize { get; set; }

        [DataMember]
        public string Creator { get; set; }

        [DataMember]
        public string CreateUserID { get; set; }

        [DataMember]
        public DateTime CreateDT { get; set; }

        [DataMember]
        public string OrgId { get; set; }

        [DataMember]
        public string OrgName { get; set; }
    }


    /// <summary>
    /// Extension data for a form template, held as two strings: a type and its content.
    /// LastUpdateTime has no string twin, so XmlSerializer uses its standard dateTime form.
    /// </summary>
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    public class FormTemplateEx
    {
        [DataMember]
        public string FormTemplateExID { get; set; }

        [DataMember]
        public string FormTemplateID { get; set; }

        [DataMember]
        public string ExtendType { get; set; }

        [DataMember]
        public string Extends { get; set; }

        [DataMember]
        public DateTime LastUpdateTime { get; set; }
    }


    /// <summary>
    /// Links a form template to an indicator by id and can also carry the full FormTemplate and
    /// Indicator objects. Nothing here keeps FormTemplateID or IndicatorID in step with those
    /// objects, and filling them makes each message include their whole contracts.
    /// </summary>
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    public class FormTemplateIndicator
    {
        [DataMember]
        public string FormTemplateIndicatorID { get; set; }

        [DataMember]
        public string IndicatorID { get; set; }

        [DataMember]
        public bool IsFill { get; set; }

        [DataMember]
        public bool IsInWF { get; set; }

        [DataMember]
        public string FormTemplateID { get; set; }

        [DataMember]
        public FormTemplate FormTemplate { get; set; }

        [DataMember]
        public Indicator Indicator { get; set; }
    }
}
