using System.Xml.Serialization;
using System.Runtime.Serialization;
using JalriMex.FormObject;

namespace LORROVAN.Model
{
    /// <summary>
    /// XmlRoot BudgeIndicator matches the base type's element name, so XML produced for the base
    /// can be read into this subclass, with the extra members left at their defaults.
    /// </summary>
    [XmlRoot("BudgeIndicator")]
    public class BudgeIndicatorEA2 : BudgeIndicator
    {
        /// <summary>
        /// 预算任务ID
        /// </summary>
        [DataMember]
        public string BudgeTaskID { get; set; }

        /// <summary>
        /// 是否修改
        /// </summary>
        [DataMember]
        public bool IsModify { get; set; }

        /// <summary>
        /// 是否有预算维度
        /// </summary>
        [DataMember]
        public bool IsDim { get; set; }

        /// <summary>
        /// 年预算
        /// </summary>
        [DataMember]
        public decimal? YearValue { get; set; }

        /// <summary>
        /// 一季度预算
        /// </summary>
        [DataMember]
        public decimal? Quarter1 { get; set; }

        /// <summary>
        /// 二季度预算
        /// </summary>
        [DataMember]
        public decimal? Quarter2 { get; set; }

        /// <summary>
        /// 三季度预算
        /// </summary>
        [DataMember]
        public decimal? Quarter3 { get; set; }

        /// <summary>
        /// 四季度预算
        /// </summary>
        [DataMember]
        public decimal? Quarter4 { get; set; }

        /// <summary>
        /// 一月预算
        /// </summary>
        [DataMember]
        public decimal? Month1 { get; set; }

        /// <summary>
        /// 二月预算
        /// </summary>
        [DataMember]
        public decimal? Month2 { get; set; }

        /// <summary>
        /// 三月预算
        /// </summary>
        [DataMember]
        public decimal? Month3 { get; set; }

        /// <summary>
        /// 四月预算
        /// </summary>
        [DataMember]
        public decimal? Month4 { get; set; }

        /// <summary>
        /// 五月预算
        /// </summary>
        [DataMember]
        public decimal? Month5 { get; set; }

        /// <summary>
        /// 六月预算
        /// </summary>
        [DataMember]
        public decimal? Month6 { get; set; }

        /// <summary>
        /// 七月预算
        /// </summary>
        [DataMember]
        public decimal? Month7 { get; set; }

        /// <summary>
        /// 八月预算
        /// </summary>
        [DataMember]
        public decimal? Month8 { get; set; }

        /// <summary>
        /// 九月预算
        /// </summary>
        [DataMember]
        public decimal? Month9 { get; set; }

        /// <summary>
        /// 十月预算
        /// </summary>
        [DataMember]
        public decimal? Month10 { get; set; }

        /// <summary>
        /// 十一月预算
        /// </summary>
        [DataMember]
        public decimal? Month11 { get; set; }

        /// <summary>
        /// 十二月预算
        /// </summary>
        [DataMember]
        public decimal? Month12 { get; set; }
    }
}
