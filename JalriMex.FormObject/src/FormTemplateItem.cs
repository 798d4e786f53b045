/*
 * Holds one field of a form template: its position (ListOrder, ColOrder), names, value settings
 * such as DefaultValue, DataType, Digits, RegEx and Formula, and flags such as IsFill and IsInWF.
 * FormTemplateID and SubFormTemplateID are string IDs matching the ID properties of FormTemplate
 * and SubFormTemplate, not object references. Every property is public read/write, so
 * XmlSerializer includes all of them. DataContractSerializer writes only those marked DataMember,
 * which leaves out IsNew, BisDate and Limit.
 */
using System.Runtime.Serialization;
using JalriMex.AuthorizationObject;

namespace JalriMex.FormObject
{
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    public class FormTemplateItem
    {
        [DataMember]
        public string FormTemplateItemID
        {
            get;
            set;
        }

        [DataMember]
        public string FormTemplateID
        {
            get;
            set;
        }

        [DataMember]
        public string SubFormTemplateID
        {
            get;
            set;
        }

        /// <summary>
        /// ListOrder is an int while ColOrder is a short. Nothing here keeps either unique or in
        /// sequence.
        /// </summary>
        [DataMember]
        public int ListOrder
        {
            get;
            set;
        }

        [DataMember]
        public string ItemName
        {
            get;
            set;
        }

        [DataMember]
        public string DisplayName
        {
            get;
            set;
        }

        [DataMember]
        public bool IsDetail
        {
            get;
            set;
        }

        /// <summary>
        /// As a short, ColOrder cannot hold values above 32767.
        /// </summary>
        [DataMember]
        public short ColOrder
        {
            get;
            set;
        }

        [DataMember]
        public FieldTypeEnum ItemType
        {
            get;
            set;
        }

        [DataMember]
        public string ResourceTypeID
        {
            get;
            set;
        }

        [DataMember]
        public string IndicatorID
        {
            get;
            set;
        }

        [DataMember]
        public string DefaultValue
        {
            get;
            set;
        }

        [DataMember]
        public bool IsFixedValue
        {
            get;
            set;
        }

        /// <summary>
        /// DataType is a short code, separate from ItemType's FieldTypeEnum. Its allowed values are
        /// not defined in this class.
        /// </summary>
        [DataMember]
        public short DataType
        {
            get;
            set;
        }

        [DataMember]
        public string DataValue
        {
            get;
            set;
        }

        [DataMember]
        public short Digits
        {
            get;
            set;
        }

        [DataMember]
        public string RegEx
        {
            get;
            set;
        }

        [DataMember]
        public string Formula
        {
            get;
            set;
        }

        [DataMember]
        public bool IsDataRight
        {
            get;
            set;
        }

        [DataMember]
        public bool IsGroup
        {
            get;
            set;
        }

        [DataMember]
        public bool IsSum
        {
            get;
            set;
        }

        [DataMember]
        public bool IsFill
        {
            get;
            set;
        }

        [DataMember]
        public bool IsInWF
        {
            get;
            set;
        }

        [DataMember]
        public string ControlType
        {
            get;
            set;
        }

        [DataMember]
        public bool IsFloatLine
        {
            get;
            set;
        }

        /// <summary>
        /// DataContractSerializer writes this by member name. XmlSerializer writes "0" or "1"
        /// through the XmlEnum attributes on DataSource.
        /// </summary>
        [DataMember]
        public DataSource DataSource { get; set; }

        [DataMember]
        public NodeType NodeType { get; set; }

        [DataMember]
        public int ComputeType { get; set; }

        [DataMember]
        public string RefItemID
        {
            get;
            set;
        }

        [DataMember]
        public int AccreditationItem
        {
            get;
            set;
        }

        [DataMember]
        public bool IsChecked { get; set; }

        [DataMember]
        public int Width { get; set; }

        [DataMember]
        public string IndicatorItemID { get; set; }

        [DataMember]
        public string RefText { get; set; }

        [DataMember]
        public string MappingName { get; set; }

        [DataMember]
        public string ItemEx { get; set; }

        [DataMember]
        public string ControlID{get;set;}

        [DataMember]
        public string TableName {get;set;}

        [DataMember]
        public string TableField {get;set;}

        /// <summary>
        /// 是否是新增
        /// </summary>
        public bool IsNew { get; set; }

        /// <summary>
        /// 权限
        /// 用于多指标共用模版
        /// </summary>
        [DataMember]
        public RightType ClaimRight { get; set; }

        /// <summary>
        /// Here BisDate is a plain string with no DataMember, so it appears only in XML output.
        /// Unlike FormInstance.BisDate, no date parsing or formatting is applied.
        /// </summary>
        public string BisDate { get; set; }
       
        /// <summary>
        /// 预算指标的红色范畴
        /// </summary>
        public string Limit { get; set; }
    }
}
