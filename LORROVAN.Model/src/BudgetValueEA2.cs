using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace LORROVAN.Model
{
    /// <summary>
    /// Amounts are strings so the three-way rule can be expressed. Null or empty means leave the
    /// stored value unchanged, while "0" overwrites it with zero. Converting these to decimal would
    /// lose the "not provided" case.
    /// </summary>
    [XmlRoot("BudgeValue")]
    public class BudgetValueEA2 : JalriMex.FormObject.BudgetValue
    {
        /// <summary>
        /// 年预算值，为空不处理，为0则更新为0
        /// </summary>
        [DataMember]
        public string YearValue { get; set; }

        /// <summary>
        /// 一季度预算值，为空不处理，为0则更新为0
        /// </summary>
        [DataMember]
        public string Quarter1 { get; set; }

        /// <summary>
        /// 二季度预算值，为空不处理，为0则更新为0
        /// </summary>
        [DataMember]
        public string Quarter2 { get; set; }

        /// <summary>
        /// 三季度预算值，为空不处理，为0则更新为0
        /// </summary>
        [DataMember]
        public string Quarter3 { get; set; }

        /// <summary>
        /// 四季度预算值，为空不处理，为0则更新为0
        /// </summary>
        [DataMember]
        public string Quarter4 { get; set; }

        /// <summary>
        /// 一月预算值，为空不处理，为0则更新为0
        /// </summary>
        [DataMember]
        public string Month1 { get; set; }

        /// <summary>
        /// 二月预算值，为空不处理，为0则更新为0
        /// </summary>
        [DataMember]
        public string Month2 { get; set; }

        /// <summary>
        /// 三月预算值，为空不处理，为0则更新为0
        /// </summary>
        [DataMember]
        public string Month3 { get; set; }

        /// <summary>
        /// 四月预算值，为空不处理，为0则更新为0
        /// </summary>
        [DataMember]
        public string Month4 { get; set; }

        /// <summary>
        /// 五月预算值，为空不处理，为0则更新为0
        /// </summary>
        [DataMember]
        public string Month5 { get; set; }

        /// <summary>
        /// 六月预算值，为空不处理，为0则更新为0
        /// </summary>
        [DataMember]
        public string Month6 { get; set; }

        /// <summary>
        /// 七月预算值，为空不处理，为0则更新为0
        /// </summary>
        [DataMember]
        public string Month7 { get; set; }

        /// <summary>
        /// 八月预算值，为空不处理，为0则更新为0
        /// </summary>
        [DataMember]
        public string Month8 { get; set; }

        /// <summary>
        /// 九月预算值，为空不处理，为0则更新为0
        /// </summary>
        [DataMember]
        public string Month9 { get; set; }

        /// <summary>
        /// 十月预算值，为空不处理，为0则更新为0
        /// </summary>
        [DataMember]
        public string Month10 { get; set; }

        /// <summary>
        /// 十一月预算值，为空不处理，为0则更新为0
        /// </summary>
        [DataMember]
        public string Month11 { get; set; }

        /// <summary>
        /// 十二月预算值，为空不处理，为0则更新为0
        /// </summary>
        [DataMember]
        public string Month12 { get; set; }
    }
}
