/*
 * Describes one reference definition: ID, name, type and control type, the strings IDFld through
 * OrderFLD, and TableName, FilterParameter and ProcName. It also holds the int flags IsDataRight
 * and IsCopyDetail, a DetailRefID, an order and a remark. RefID and DetailRefID share names with
 * properties of S1Ref_FormRefMain, but no code here links them.
 */
using System.Runtime.Serialization;

namespace LORROVAN.Model
{
    public class S1Ref_RefDefine
    {
        [DataMember]
        public string RefID { get; set; }

        [DataMember]
        public string RefName { get; set; }

        /// <summary>
        /// RefType and ControlType are plain ints with no enum, so any integer is accepted, and 0
        /// is the default.
        /// </summary>
        [DataMember]
        public int RefType { get; set; }

        [DataMember]
        public int ControlType { get; set; }

        [DataMember]
        public string IDFld { get; set; }

        [DataMember]
        public string CodeFld { get; set; }

        [DataMember]
        public string NameFld { get; set; }

        [DataMember]
        public string FullNameFld { get; set; }

        [DataMember]
        public string PIDFld { get; set; }

        [DataMember]
        public string OrderFLD { get; set; }

        [DataMember]
        public string TableName { get; set; }

        [DataMember]
        public string FilterParameter { get; set; }

        [DataMember]
        public string ProcName { get; set; }

        [DataMember]
        public int IsDataRight { get; set; }

        [DataMember]
        public int IsCopyDetail { get; set; }

        [DataMember]
        public string DetailRefID { get; set; }

        [DataMember]
        public int ListOrder { get; set; }

        [DataMember]
        public string Remark { get; set; }
    }
}
