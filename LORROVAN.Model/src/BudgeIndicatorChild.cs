using System.Runtime.Serialization;

namespace LORROVAN.Model
{
    /// <summary>
    /// Adds twenty fixed dimension-member slots to the base indicator. Because they are int, an
    /// unset slot reads as 0, not null, so 0 cannot be told apart from an ID of 0. More dimensions
    /// would need new properties.
    /// </summary>
    public class BudgeIndicatorChild: JalriMex.FormObject.BudgeIndicator
    {
        /// <summary>
        /// 资金预算维度成员ID1
        /// </summary>
        [DataMember]
        public int BudgeDimMemberID1 { get; set; }
        /// <summary>
        /// 资金预算维度成员ID2
        /// </summary>
        [DataMember]
        public int BudgeDimMemberID2 { get; set; }
        /// <summary>
        /// 资金预算维度成员ID3
        /// </summary>
        [DataMember]
        public int BudgeDimMemberID3 { get; set; }
        /// <summary>
        /// 资金预算维度成员ID4
        /// </summary>
        [DataMember]
        public int BudgeDimMemberID4 { get; set; }
        /// <summary>
        /// 资金预算维度成员ID5
        /// </summary>
        [DataMember]
        public int BudgeDimMemberID5 { get; set; }
        /// <summary>
        /// 资金预算维度成员ID6
        /// </summary>
        [DataMember]
        public int BudgeDimMemberID6 { get; set; }
        /// <summary>
        /// 资金预算维度成员ID7
        /// </summary>
        [DataMember]
        public int BudgeDimMemberID7 { get; set; }
        /// <summary>
        /// 资金预算维度成员ID8
        /// </summary>
        [DataMember]
        public int BudgeDimMemberID8 { get; set; }
        /// <summary>
        /// 资金预算维度成员ID9
        /// </summary>
        [DataMember]
        public int BudgeDimMemberID9 { get; set; }
        /// <summary>
        /// 资金预算维度成员ID10
        /// </summary>
        [DataMember]
        public int BudgeDimMemberID10 { get; set; }
        /// <summary>
        /// 资金预算维度成员ID11
        /// </summary>
        [DataMember]
        public int BudgeDimMemberID11 { get; set; }
        /// <summary>
        /// 资金预算维度成员ID12
        /// </summary>
        [DataMember]
        public int BudgeDimMemberID12 { get; set; }
        /// <summary>
        /// 资金预算维度成员ID13
        /// </summary>
        [DataMember]
        public int BudgeDimMemberID13 { get; set; }
        /// <summary>
        /// 资金预算维度成员ID14
        /// </summary>
        [DataMember]
        public int BudgeDimMemberID14 { get; set; }
        /// <summary>
        /// 资金预算维度成员ID15
        /// </summary>
        [DataMember]
        public int BudgeDimMemberID15 { get; set; }
        /// <summary>
        /// 资金预算维度成员ID16
        /// </summary>
        [DataMember]
        public int BudgeDimMemberID16 { get; set; }
        /// <summary>
        /// 资金预算维度成员ID17
        /// </summary>
        [DataMember]
        public int BudgeDimMemberID17 { get; set; }
        /// <summary>
        /// 资金预算维度成员ID18
        /// </summary>
        [DataMember]
        public int BudgeDimMemberID18 { get; set; }
        /// <summary>
        /// 资金预算维度成员ID19
        /// </summary>
        [DataMember]
        public int BudgeDimMemberID19 { get; set; }
        /// <summary>
        /// 资金预算维度成员ID20
        /// </summary>
        [DataMember]
        public int BudgeDimMemberID20 { get; set; }
       
    }
}
