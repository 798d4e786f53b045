/*
 * Defines plain data-carrying types for authorization and related records: users and their duties,
 * user mappings, dictionary sorts and items, duty functions, expense items and standards,
 * organisation extensions, OA servers, print templates, paging settings and right entries. None of
 * them has behaviour beyond auto-properties, except PagingClass, whose constructors set paging
 * values. Each type is a DataContract, so DataContractSerializer writes only the properties marked
 * DataMember. Some types also carry XmlRoot, and XmlSerializer writes every public read/write
 * property whether it is marked or not. Types relate only by holding one another or by matching ID
 * strings, which no code here checks.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Runtime.Serialization;
 namespace JalriMex.AuthorizationObject{ 
    /// <summary>
    /// The explicit Namespace puts this contract in the AuthorizationObject service namespace. A
    /// peer that declares the same contract must use that namespace, or its elements are not
    /// matched when reading.
    /// </summary>
    [DataContractAttribute(Namespace="http://JalriMex.Services/AuthorizationObject")]
    [XmlRoot("User")]
    public   class CYUser   {
        /// <summary>
        /// None of the DataMember marks give a Name or an Order. DataContractSerializer therefore
        /// writes members in alphabetical order of name, not declaration order, and expects that
        /// order when reading.
        /// </summary>
        [DataMember]
        public string UserID { get; set; }
        [DataMember]
        public string UserCode { get; set; }
        [DataMember]
        public string OAPlatID { get; set; }
        [DataMember]
        public string OAServer { get; set; }
        [DataMember]
        public string OAVer { get; set; }
        [DataMember]
        public string OAUrl { get; set; }
        [DataMember]
        public string OAFromUserCode { get; set; }
        [DataMember]
        public string NetModuleID { get; set; }
        [DataMember]
        public string CorpId { get; set; }
        [DataMember]
        public string Secret { get; set; }
        [DataMember]
        public string WeChatNO { get; set; }
        /// <summary>
        /// ApplyId is a non-nullable int, so an absent value reads as 0 and cannot be told apart
        /// from a real 0.
        /// </summary>
        [DataMember]
        public int ApplyId { get; set; }
        [DataMember]
        public string EmployeeID { get; set; }
        [DataMember]
        public string EmployeeName { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string Password { get; set; }
        [DataMember]
        public bool IsValid { get; set; }
        [DataMember]
        public bool IsSendSms { get; set; }
        [DataMember]
        public bool IsAdmin { get; set; }
        [DataMember]
        public long LoginFlag { get; set; }
        [DataMember]
        public string ClaimSetID { get; set; }
        /// <summary>
        /// ClaimSet has no DataMember, so DataContractSerializer leaves it out and it is null after
        /// such a round trip. XmlSerializer still writes it, as it does any public read/write
        /// property.
        /// </summary>
        public CYClaimSet ClaimSet{get;set;}
        /// <summary>
        /// Org and the flat OrgID and OrgName carry the organisation twice. Nothing in this class
        /// keeps them in step, so code reading one must not assume the other was set.
        /// </summary>
        [DataMember]
        public CYOrg Org { get; set; }
        [DataMember]
        public string OrgID { get; set; }
        [DataMember]
        public string OrgName { get; set; }
        [DataMember]
        public string DutyID { get; set; }
        /// <summary>
        /// EffDate and ExpDate are nullable, so an absent date arrives as null rather than
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? EffDate { get; set; }
        [DataMember]
        public DateTime? ExpDate { get; set; }
        [DataMember]
        public string WFInstanceName { get; set; }
        [DataMember]
        public string LastLoginOrgID { get; set; }
    }
    [DataContractAttribute(Namespace="http://JalriMex.Services/AuthorizationObject")]
    [XmlRoot("DictSort")]
    public   class CYDictSort   {
        [DataMember]
        public string DictSortID { get; set; }
        [DataMember]
        public string DictSortCode { get; set; }
        [DataMember]
        public string DictSortName { get; set; }
        [DataMember]
        public StdSortEnum StdSort { get; set; }
        [DataMember]
        public bool IsModify { get; set; }
        [DataMember]
        public string Remark { get; set; }
    }
    /// <summary>
    /// Pairs a UserID with a DutyID inside an OrgID and carries DutyCode, DutyName and OrgName as
    /// text beside those IDs; nothing here checks that the text matches them.
    /// </summary>
    [DataContractAttribute(Namespace="http://JalriMex.Services/AuthorizationObject")]
    [XmlRoot("UserDuty")]
    public   class CYUserDuty   {
        [DataMember]
        public string UserDutyID { get; set; }
        [DataMember]
        public string UserID { get; set; }
        [DataMember]
        public string OrgID { get; set; }
        [DataMember]
        public string DutyID { get; set; }
        [DataMember]
        public string DutyCode { get; set; }
        [DataMember]
        public string DutyName { get; set; }
        [DataMember]
        public string OrgName { get; set; }
        [DataMember]
        public bool IsManager { get; set; }
    }
    /// <summary>
    /// With no Namespace given, the contract namespace comes from the CLR namespace
    /// JalriMex.AuthorizationObject, under the default data contract schema prefix. It therefore
    /// differs from the types that name the AuthorizationObject service namespace explicitly.
    /// </summary>
    [DataContractAttribute]
    public class CYUserMapping
    {
        [DataMember]
        public string ItemID { get; set; }
        [DataMember]
        public string ItemCode { get; set; }
        [DataMember]
        public string ItemName { get; set; }
        [DataMember]
        public string MappingUserID { get; set; }
        [DataMember]
        public string MappingUserCode { get; set; }
        [DataMember]
        public string MappingUserName { get; set; }
        [DataMember]
        public DateTime? ModifyDate { get; set; }
        /// <summary>
        /// IsMapped defaults to false, so an item read without this member counts as not mapped.
        /// </summary>
        [DataMember]
        public bool IsMapped { get; set; }
        [DataMember]
        public int ListOrder { get; set; }
        [DataMember]
        public string ItemType { get; set; }
        [DataMember]
        public bool IsLowest { get; set; }
        [DataMember]
        public string UserMappingID { get; set; }
    }
    /// <summary>
    /// Shares the XmlRoot name UserMapping and the same five member names with CYUserORM.
    /// XmlSerializer reads a UserMapping document into whichever of the two it was constructed for,
    /// so the root name alone cannot tell them apart.
    /// </summary>
    [DataContractAttribute(Namespace="http://JalriMex.Services/AuthorizationObject")]
    [XmlRoot("UserMapping")]
    public   class CYUserMappingEntity   {
        [DataMember]
        public string UserMappingID { get; set; }
        [DataMember]
        public string UserID { get; set; }
        [DataMember]
        public string UserMappingTypeID { get; set; }
        [DataMember]
        public string MappingUserID { get; set; }
        /// <summary>
        /// ModifyDate here is a non-nullable DateTime, so a missing value becomes
        /// DateTime.MinValue. CYUserORM keeps it nullable, so copying from CYUserORM needs a choice
        /// of value for null.
        /// </summary>
        [DataMember]
        public DateTime ModifyDate { get; set; }
    }
    [DataContractAttribute]
    public class CYUserMappingType
    {
        [DataMember]
        public string UserMappingTypeID { get; set; }
        [DataMember]
        public string UserMappingTypeCode { get; set; }
        [DataMember]
        public string UserMappingTypeName { get; set; }
        /// <summary>
        /// TableName and PKeyField are plain strings; nothing here checks them against any table or
        /// column.
        /// </summary>
        [DataMember]
        public string TableName { get; set; }
        [DataMember]
        public string PKeyField { get; set; }
        [DataMember]
        public int ListOrder { get; set; }
    }
    /// <summary>
    /// Same members as CYUserMappingEntity, but it sets no Namespace. The two therefore have
    /// different data contracts even though their XML root names match.
    /// </summary>
    [XmlRoot("UserMapping")]
    [DataContractAttribute]
    public class CYUserORM
    {
        [DataMember]
        public string UserMappingID { get; set; }
        [DataMember]
        public string UserID { get; set; }
        [DataMember]
        public string UserMappingTypeID { get; set; }
        [DataMember]
        public string MappingUserID { get; set; }
        [DataMember]
        public DateTime? ModifyDate { get; set; }
    }
    /// <summary>
    /// Uses the ModelObject service namespace rather than the AuthorizationObject one, so its data
    /// contract does not match a same-shaped type declared in the AuthorizationObject namespace.
    /// </summary>
    [DataContractAttribute(Namespace="http://JalriMex.Services/ModelObject")]
    public   class DictItemEx   {
        [DataMember]
        public string DictItemCode { get; set; }
        [DataMember]
        public string DictItemFullName { get; set; }
        [DataMember]
        public string DictItemID { get; set; }
        [DataMember]
        public string DictItemName { get; set; }
        [DataMember]
        public bool IsLowest { get; set; }
        [DataMember]
        public string PDictItemID { get; set; }
        [DataMember]
        public string SummaryName { get; set; }
        [DataMember]
        public string DictItemSort { get; set; }
    }
    /// <summary>
    /// XmlRoot names the root element DutyFuncAuthorize, not the class name, so XML exchanged for
    /// this type must use that element name.
    /// </summary>
    [XmlRoot("DutyFuncAuthorize")]
    [DataContractAttribute(Namespace="http://JalriMex.Services/AuthorizationObject")]
    public   class DutyFunc   {
        [DataMember]
        public string FuncID { get; set; }
        [DataMember]
        public string FuncCode { get; set; }
        [DataMember]
        public string FuncName { get; set; }
        [DataMember]
        public string PFuncID { get; set; }
        [DataMember]
        public string PFuncName { get; set; }
        [DataMember]
        public int FuncSort { get; set; }
        [DataMember]
        public short Level { get; set; }
        [DataMember]
        public bool IsLowest { get; set; }
        [DataMember]
        public string Remark { get; set; }
        [DataMember]
        public string LevelCode { get; set; }
        [DataMember]
        public bool IsAuthorize { get; set; }
        [DataMember]
        public string Icon { get; set; }
        [DataMember]
        public string Url { get; set; }
        [DataMember]
        public int FuncType { get; set; }
        [DataMember]
        public string HomeImg { get; set; }
        [DataMember]
        public bool IsDutyFunc { get; set; }
        [DataMember]
        public bool IsUserFunc { get; set; }
        /// <summary>
        /// Checked, NewChecked and the Is flags are independent bools that default to false. No
        /// member here derives one from another, so whoever fills the object sets each one.
        /// </summary>
        [DataMember]
        public bool Checked { get; set; }
        [DataMember]
        public bool NewChecked { get; set; }
        [DataMember]
        public bool IsSysFunc { get; set; }
        [DataMember]
        public bool IsAuthorizable { get; set; }
        [DataMember]
        public string DutyID { get; set; }
    }
    [DataContractAttribute]
    [XmlRoot("Employee")]
    public class Employee
    {
        [DataMember]
        public string EmployeeID { get; set; }

        [DataMember]
        public string EmployeeName { get; set; }

        [DataMember]
        public string Signature { get; set; }
    }
    /// <summary>
    /// ListOrder is an int that defaults to 0 when absent. If cases are sorted ascending, for
    /// example 0, 0, 2, 5, every case missing the value comes first.
    /// </summary>
    [DataContractAttribute]
    [XmlRoot("ExpenseItemCase")]
    public   class ExpenseItemCase   {
        [DataMember]
        public string ExpenseItemCaseID { get; set; }
        [DataMember]
        public string ExpenseItemID { get; set; }
        [DataMember]
        public string DictItemName { get; set; }
        [DataMember]
        public string DictSortID { get; set; }
        [DataMember]
        public string DictSortName { get; set; }
        [DataMember]
        public int ListOrder { get; set; }
        [DataMember]
        public bool IsDtlStand { get; set; }
        [DataMember]
        public bool IsCondition { get; set; }
        [DataMember]
        public string OrgID { get; set; }
    }
    [DataContractAttribute]
    [XmlRoot("ExpenseStand")]
    public   class ExpenseStand   {
        [DataMember]
        public string ExpenseStandID { get; set; }
        [DataMember]
        public string ExpenseItemID { get; set; }
        [DataMember]
        public string DictItemName { get; set; }
        [DataMember]
        public string StandSort { get; set; }
        [DataMember]
        public string Stand { get; set; }
        [DataMember]
        public string StandTxt { get; set; }
        [DataMember]
        public string StandDictItemIDs { get; set; }
        [DataMember]
        public string ExpenseStandName { get; set; }
        /// <summary>
        /// StandQuota is a decimal, so a quota such as 120.50 is kept exactly rather than as a
        /// binary fraction.
        /// </summary>
        [DataMember]
        public decimal StandQuota { get; set; }
        [DataMember]
        public string CalcUnitName { get; set; }
        [DataMember]
        public int ListOrder { get; set; }
        [DataMember]
        public bool IsDtlStand { get; set; }
        [DataMember]
        public string OrgID { get; set; }
        /// <summary>
        /// Unlike StandDictItemIDs, DictItemIDs has no DataMember. DataContractSerializer does not
        /// transmit it and it arrives null, although XmlSerializer still writes it.
        /// </summary>
        public string DictItemIDs { get; set; }
        /// <summary>
        /// XmlArray wraps the cases in one ExpenseStandCaseInfo element, with one child per case
        /// named after its type: two cases give one wrapper and two ExpenseStandCase children.
        /// DataContractSerializer ignores XmlArray and uses the property name. The list has no
        /// initializer, so it is null until set or deserialized.
        /// </summary>
        [DataMember]
        [XmlArray("ExpenseStandCaseInfo")]
        public List<ExpenseStandCase> ExpenseStandCaseList { get; set; }
    }
    [DataContractAttribute]
    [XmlRoot("ExpenseStandCase")]
    public   class ExpenseStandCase   {
        [DataMember]
        public string ExpenseStandCaseID { get; set; }
        [DataMember]
        public string DictSortID { get; set; }
        [DataMember]
        public string ExpenseStandID { get; set; }
        [DataMember]
        public string DictItemID { get; set; }
        [DataMember]
        public int ListOrder { get; set; }
        [DataMember]
        public bool IsDtlStand { get; set; }
    }
    /// <summary>
    /// With no XmlRoot, XmlSerializer names the root element FinancialAccount after the class.
    /// </summary>
    [DataContractAttribute(Namespace="http://JalriMex.Services/AuthorizationObject")]
    public   class FinancialAccount   {
        [DataMember]
        public string FinancialAccountID { get; set; }
        [DataMember]
        public string FinancialAccountNO { get; set; }
        [DataMember]
        public string FinancialAccountName { get; set; }
        [DataMember]
        public string PID { get; set; }
        [DataMember]
        public bool IsLowest { get; set; }
    }
    [DataContractAttribute(Namespace="http://JalriMex.Services/AuthorizationObject")]
    [XmlRoot("IdentityList")]
    public   class IdentityList   {
        /// <summary>
        /// rowid keeps its lower-case spelling as the element name in both serializers, since no
        /// Name is given.
        /// </summary>
        [DataMember]
        public int rowid { get; set; }
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Name { get; set; }
    }
    [DataContractAttribute(Namespace="http://JalriMex.Services/AuthorizationObject")]
    [XmlRoot("IdentityType")]
    public   class IdentityTypeEntity   {
        /// <summary>
        /// IdentityType here is a plain int, not the IdentityType type used by RightEntity, so
        /// moving a value between the two takes an explicit conversion by the caller.
        /// </summary>
        [DataMember]
        public int IdentityType { get; set; }
        [DataMember]
        public string IdentityTypeCode { get; set; }
        [DataMember]
        public string IdentityTypeName { get; set; }
        [DataMember]
        public string ResourceTypeID { get; set; }
        [DataMember]
        public int EnumValue { get; set; }
    }
    /// <summary>
    /// Holds organisation-level settings under the same property names that CYUser carries:
    /// OAPlatID, OAUrl, OAFromUserCode, OAVer and NetModuleID. Nothing here copies values between
    /// the two.
    /// </summary>
    [DataContractAttribute(Namespace="http://JalriMex.Services/AuthorizationObject")]
    public   class OAServer   {
        [DataMember]
        public string OAServerID { get; set; }
        [DataMember]
        public string OrgID { get; set; }
        [DataMember]
        public string OrgCode { get; set; }
        [DataMember]
        public string OrgName { get; set; }
        [DataMember]
        public string OrgSName { get; set; }
        [DataMember]
        public string ServerName { get; set; }
        [DataMember]
        public string OAPlatID { get; set; }
        [DataMember]
        public string OAUrl { get; set; }
        [DataMember]
        public string OAFromUserCode { get; set; }
        [DataMember]
        public string OAVer { get; set; }
        [DataMember]
        public string NetModuleID { get; set; }
    }
    [DataContractAttribute]
    public   class OrgEx   {
        [DataMember]
        public string OrgExID { get; set; }
        [DataMember]
        public string OrgID { get; set; }
        [DataMember]
        public bool IsBureauProj { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? LabourSerPlanStartDT { get; set; }
        [DataMember]
        public DateTime? MaterialPlanStartDT { get; set; }
        [DataMember]
        public DateTime? MachinePlanStartDT { get; set; }
        /// <summary>
        /// IsMonthPlanCtrl is bool?, so null (never set) is distinct from false. The two LabourSer
        /// ints beside it default to 0 when absent.
        /// </summary>
        [DataMember]
        public bool? IsMonthPlanCtrl { get; set; }
        [DataMember]
        public int LabourSerPriceIndex { get; set; }
        [DataMember]
        public int LabourSerSettleIsEqualMeasure { get; set; }
    }
    /// <summary>
    /// Puts organisation columns and OrgEx columns in one flat contract. IsBureauProj is bool? here
    /// but bool in OrgEx, so moving a value into OrgEx must decide what null becomes.
    /// </summary>
    [DataContractAttribute]
    public   class OrgExGet   {
        [DataMember]
        public string OrgID { get; set; }
        [DataMember]
        public string OrgCode { get; set; }
        [DataMember]
        public string OrgName { get; set; }
        [DataMember]
        public string OrgSName { get; set; }
        [DataMember]
        public int OrgSort { get; set; }
        [DataMember]
        public string POrgID { get; set; }
        [DataMember]
        public int Level { get; set; }
        [DataMember]
        public bool IsLowest { get; set; }
        [DataMember]
        public bool IsColl { get; set; }
        [DataMember]
        public int CollType { get; set; }
        /// <summary>
        /// EffDate and ExpDate are non-nullable here, so an absent date reads as DateTime.MinValue,
        /// unlike the nullable dates on CYUser.
        /// </summary>
        [DataMember]
        public DateTime EffDate { get; set; }
        [DataMember]
        public DateTime ExpDate { get; set; }
        [DataMember]
        public int ListOrder { get; set; }
        [DataMember]
        public int GlobalOrder { get; set; }
        [DataMember]
        public string Remark { get; set; }
        /// <summary>
        /// LevelCode has no DataMember, so only XmlSerializer carries it; after a
        /// DataContractSerializer round trip it is null.
        /// </summary>
        public string LevelCode { get; set; }
        [DataMember]
        public int ApprovalCyclesUnit { get; set; }
        [DataMember]
        public int ApprovalCycles { get; set; }
        [DataMember]
        public int ApplyData { get; set; }
        [DataMember]
        public DateTime LowerPaymentRatio { get; set; }
        [DataMember]
        public DateTime UpperPaymentRatio { get; set; }
        [DataMember]
        public DateTime? LabourSerPlanStartDT { get; set; }
        [DataMember]
        public DateTime? MaterialPlanStartDT { get; set; }
        [DataMember]
        public DateTime? MachinePlanStartDT { get; set; }
        [DataMember]
        public string OrgExID { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public bool? IsBureauProj { get; set; }
        [DataMember]
        public bool? IsMonthPlanCtrl { get; set; }
        [DataMember]
        public int LabourSerPriceIndex { get; set; }
        [DataMember]
        public int LabourSerSettleIsEqualMeasure { get; set; }
    }
    [DataContractAttribute(Namespace="http://JalriMex.Services/AuthorizationObject")]
    [XmlRoot("PagingClass")]
    public class PagingClass
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public PagingClass()
        {
            // These defaults hold only when this constructor runs. XmlSerializer calls it, but
            // DataContractSerializer creates objects without running constructors, so a message
            // missing PageSize gives 0 there, not 25, and Descending false.
            PageSize = 25;
            PageIndex = 0;
            Descending = true;
        }

        /// <summary>
        /// Declaring this constructor keeps the parameterless one explicit, which XmlSerializer
        /// needs. RecordCount stays 0 and Filter stays null until set.
        /// </summary>
        public PagingClass(int size, int index, string sortProperty, bool ascending)
        {
            // Takes an ascending flag but stores its inverse: ascending true gives Descending
            // false. Callers pass size before index, even though index is assigned first.
            Descending = !ascending;
            PageIndex = index;
            PageSize = size;
            SortProperty = sortProperty;
        }

        /// <summary>
        /// 页大小
        /// </summary>
        [DataMember]
        public int PageSize { get; set; }

        /// <summary>
        /// 页索引
        /// </summary>
        [DataMember]
        public int PageIndex { get; set; }

        /// <summary>
        /// 排序属性
        /// </summary>
        [DataMember]
        public string SortProperty { get; set; }

        /// <summary>
        /// 是否降序
        /// </summary>
        [DataMember]
        public bool Descending { get; set; }

        /// <summary>
        /// 记录计数
        /// </summary>
        [DataMember]
        public int RecordCount { get; set; }

        /// <summary>
        /// 过滤条件
        /// </summary>
        [DataMember]
        public string Filter { get; set; }

    }
    [DataContractAttribute]
    public   class PrintTemplate   {
        [DataMember]
        public string PrintTemplateID { get; set; }
        [DataMember]
        public string PrintTemplateName { get; set; }
        [DataMember]
        public string PrintTemplateCode { get; set; }
        [DataMember]
        public string PrintTemplateType { get; set; }
        [DataMember]
        public string PrintTemplateData { get; set; }
        [DataMember]
        public string PrintTemplateVer { get; set; }
        [DataMember]
        public bool IsValid { get; set; }
        /// <summary>
        /// ModifyDT and CreateDT are non-nullable DateTime, so a template read without them carries
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime ModifyDT { get; set; }
        [DataMember]
        public string ModifyUserID { get; set; }
        [DataMember]
        public DateTime CreateDT { get; set; }
        [DataMember]
        public string CreatorUserID { get; set; }
        [DataMember]
        public string OrgID { get; set; }
        [DataMember]
        public string Description { get; set; }
    }
    /// <summary>
    /// Serializable additionally marks the type for runtime formatters. DataContractSerializer
    /// still follows the DataContract and its DataMember marks.
    /// </summary>
    [DataContractAttribute(Namespace="http://JalriMex.Services/AuthorizationObject")]
    [Serializable]
    public   class ResourceTypeClass   {
        [DataMember]
        public string ResourceTypeID { get; set; }
        [DataMember]
        public string ResourceTypeName { get; set; }
    }
    /// <summary>
    /// One entry pairs an identity (IdentityType plus IdentityID) with a resource (ResourceType
    /// plus ResourceID), along with a ClaimRight and an ActionType. Both IDs are plain strings that
    /// no code here checks.
    /// </summary>
    [DataContractAttribute(Namespace="http://JalriMex.Services/AuthorizationObject")]
    public  class RightEntity   {
        [DataMember]
        public IdentityType IdentityType { get; set; }
        [DataMember]
        public string IdentityID { get; set; }
        [DataMember]
        public ResourceType ResourceType { get; set; }
        [DataMember]
        public string ResourceID { get; set; }
        [DataMember]
        public RightType ClaimRight { get; set; }
        [DataMember]
        public RightActionType ActionType { get; set; }
    }
}
