/*
 * Extends the base BudgeBook form object with a spending organization ID, a first-issue flag, an
 * IsDim flag, a column value, twelve monthly values held as strings, and ten dimension member ID
 * and name pairs. Every member is a plain auto-property with no logic. The class does not parse
 * the month strings, does not check that an ID matches its name, and keeps no rule between the
 * flags.
 */
using JalriMex.FormObject;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace LORROVAN.Model
{
    /// <summary>
    /// Without this attribute XmlSerializer would name the root element BudgeBookEA2. With it the
    /// root is BudgeBook, so changing it changes which XML documents deserialize into this type.
    /// </summary>
    [XmlRoot(ElementName = "BudgeBook")]
    public class BudgeBookEA2 : JalriMex.FormObject.BudgeBook
    {
        /// <summary>
        /// 费用机构ID
        /// </summary>
        [DataMember]
        public string SpendOrgID { get; set; }

        /// <summary>
        /// 是否首次下达
        /// </summary>
        [DataMember]
        public bool IsFirst { get; set; }

        /// <summary>
        /// A bool with no initializer, so it reads false until set, and it stays false when
        /// incoming data has no value for it.
        /// </summary>
        [DataMember]
        public bool IsDim { get; set; }

        /// <summary>
        /// 列值
        /// </summary>
        [DataMember]
        public int ColumnValue { get; set; }

        /// <summary>
        /// 1月
        /// </summary>
        [DataMember]
        public string Month1 { get; set; }

        /// <summary>
        /// 2月
        /// </summary>
        [DataMember]
        public string Month2 { get; set; }

        /// <summary>
        /// 3月
        /// </summary>
        [DataMember]
        public string Month3 { get; set; }

        /// <summary>
        /// 4月
        /// </summary>
        [DataMember]
        public string Month4 { get; set; }

        /// <summary>
        /// 5月
        /// </summary>
        [DataMember]
        public string Month5 { get; set; }

        /// <summary>
        /// 6月
        /// </summary>
        [DataMember]
        public string Month6 { get; set; }

        /// <summary>
        /// 7月
        /// </summary>
        [DataMember]
        public string Month7 { get; set; }

        /// <summary>
        /// 8月
        /// </summary>
        [DataMember]
        public string Month8 { get; set; }

        /// <summary>
        /// 9月
        /// </summary>
        [DataMember]
        public string Month9 { get; set; }

        /// <summary>
        /// 10月
        /// </summary>
        [DataMember]
        public string Month10 { get; set; }

        /// <summary>
        /// 11月
        /// </summary>
        [DataMember]
        public string Month11 { get; set; }

        /// <summary>
        /// 12月
        /// </summary>
        [DataMember]
        public string Month12 { get; set; }

        /// <summary>
        /// 六大维度成员1
        /// </summary>
        [DataMember]
        public string BudgeDimMemberID1 { get; set; }

        /// <summary>
        /// Name for BudgeDimMemberID1. The ID and the name are separate strings, so either can be
        /// null or out of date without the other changing.
        /// </summary>
        [DataMember]
        public string BudgeDimMemberName1 { get; set; }

        /// <summary>
        /// 六大维度成员2
        /// </summary>
        [DataMember]
        public string BudgeDimMemberID2 { get; set; }

        /// <summary>
        /// Name paired with BudgeDimMemberID2, set independently of it.
        /// </summary>
        [DataMember]
        public string BudgeDimMemberName2 { get; set; }

        /// <summary>
        /// 六大维度成员3
        /// </summary>
        [DataMember]
        public string BudgeDimMemberID3 { get; set; }

        /// <summary>
        /// Name paired with BudgeDimMemberID3, set independently of it.
        /// </summary>
        [DataMember]
        public string BudgeDimMemberName3 { get; set; }

        /// <summary>
        /// 六大维度成员4
        /// </summary>
        [DataMember]
        public string BudgeDimMemberID4 { get; set; }

        /// <summary>
        /// Name paired with BudgeDimMemberID4. A null or empty name is accepted even when the ID is
        /// set.
        /// </summary>
        [DataMember]
        public string BudgeDimMemberName4 { get; set; }

        /// <summary>
        /// 六大维度成员5
        /// </summary>
        [DataMember]
        public string BudgeDimMemberID5 { get; set; }

        /// <summary>
        /// Name paired with BudgeDimMemberID5, set independently of it.
        /// </summary>
        [DataMember]
        public string BudgeDimMemberName5 { get; set; }

        /// <summary>
        /// 六大维度成员6
        /// </summary>
        [DataMember]
        public string BudgeDimMemberID6 { get; set; }

        /// <summary>
        /// Name paired with BudgeDimMemberID6, set independently of it.
        /// </summary>
        [DataMember]
        public string BudgeDimMemberName6 { get; set; }

        /// <summary>
        /// 七大维度成员7
        /// </summary>
        [DataMember]
        public string BudgeDimMemberID7 { get; set; }

        /// <summary>
        /// Name paired with BudgeDimMemberID7, set independently of it.
        /// </summary>
        [DataMember]
        public string BudgeDimMemberName7 { get; set; }

        /// <summary>
        /// 不参与预算维度八
        /// </summary>
        [DataMember]
        public string BudgeDimMemberID8 { get; set; }

        /// <summary>
        /// Name paired with BudgeDimMemberID8. The ID comments on pairs 8 to 10 place them outside
        /// the budget, yet they serialize the same way as pairs 1 to 7.
        /// </summary>
        [DataMember]
        public string BudgeDimMemberName8 { get; set; }

        /// <summary>
        /// 不参与预算维度九
        /// </summary>
        [DataMember]
        public string BudgeDimMemberID9 { get; set; }

        /// <summary>
        /// Name paired with BudgeDimMemberID9, set independently of it.
        /// </summary>
        [DataMember]
        public string BudgeDimMemberName9 { get; set; }

        /// <summary>
        /// 不参与预算维度十
        /// </summary>
        [DataMember]
        public string BudgeDimMemberID10 { get; set; }

        /// <summary>
        /// Name paired with BudgeDimMemberID10, the last of the ten pairs.
        /// </summary>
        [DataMember]
        public string BudgeDimMemberName10 { get; set; }
    }
}
