using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace LORROVAN.Model
{
    /// <summary>
    /// The XML root element is BudgeDimValue, which differs from the class name. XmlSerializer
    /// expects that exact element, and renaming the class does not change it.
    /// </summary>
    [XmlRoot("BudgeDimValue")]
    public class BudgetDimValue
    {
        /// <summary>
        /// 组织ID（必须）
        /// </summary>
        [DataMember]
        public string OrgID { get; set; }

        /// <summary>
        /// 制单人ID
        /// </summary>
        [DataMember]
        public string PreparerID { get; set; }

        /// <summary>
        /// 任务ID
        /// </summary>
        [DataMember]
        public string BudgeTaskID { get; set; }

        /// <summary>
        /// 预算年份
        /// </summary>
        [DataMember]
        public int BudgeYear { get; set; }

        /// <summary>
        /// 预算指标ID（如果查询指标维度则必须）
        /// </summary>
        [DataMember]
        public string BudgeIndicatorID { get; set; }

        /// <summary>
        /// 部门ID（必须）
        /// </summary>
        [DataMember]
        public string DeptID { get; set; }

        /// <summary>
        /// 是否修改（true则预算指标维数会根据截取后的指标维值进行截取）
        /// </summary>
        [DataMember]
        public int IsModify { get; set; }

        /// <summary>
        /// 预算指标维ID1
        /// </summary>
        [DataMember]
        public string BudgeDimMemberID1 { get; set; }

        /// <summary>
        /// 预算指标维名称1
        /// </summary>
        [DataMember]
        public string BudgeDimMemberName1 { get; set; }

        /// <summary>
        /// 预算指标维ID2
        /// </summary>
        [DataMember]
        public string BudgeDimMemberID2 { get; set; }

        /// <summary>
        /// 预算指标维名称2
        /// </summary>
        [DataMember]
        public string BudgeDimMemberName2 { get; set; }

        /// <summary>
        /// 预算指标维ID3
        /// </summary>
        [DataMember]
        public string BudgeDimMemberID3 { get; set; }

        /// <summary>
        /// 预算指标维名称3
        /// </summary>
        [DataMember]
        public string BudgeDimMemberName3 { get; set; }

        /// <summary>
        /// 预算指标维ID4
        /// </summary>
        [DataMember]
        public string BudgeDimMemberID4 { get; set; }

        /// <summary>
        /// 预算指标维名称4
        /// </summary>
        [DataMember]
        public string BudgeDimMemberName4 { get; set; }

        /// <summary>
        /// 预算指标维ID5
        /// </summary>
        [DataMember]
        public string BudgeDimMemberID5 { get; set; }

        /// <summary>
        /// 预算指标维名称5
        /// </summary>
        [DataMember]
        public string BudgeDimMemberName5 { get; set; }

        /// <summary>
        /// 预算指标维ID6
        /// </summary>
        [DataMember]
        public string BudgeDimMemberID6 { get; set; }

        /// <summary>
        /// 预算指标维名称6
        /// </summary>
        [DataMember]
        public string BudgeDimMemberName6 { get; set; }

        /// <summary>
        /// 预算指标维ID7
        /// </summary>
        [DataMember]
        public string BudgeDimMemberID7 { get; set; }

        /// <summary>
        /// 预算指标维名称7
        /// </summary>
        [DataMember]
        public string BudgeDimMemberName7 { get; set; }

        /// <summary>
        /// 预算指标维ID8
        /// </summary>
        [DataMember]
        public string BudgeDimMemberID8 { get; set; }

        /// <summary>
        /// 预算指标维名称8
        /// </summary>
        [DataMember]
        public string BudgeDimMemberName8 { get; set; }

        /// <summary>
        /// 预算指标维ID9
        /// </summary>
        [DataMember]
        public string BudgeDimMemberID9 { get; set; }

        /// <summary>
        /// 预算指标维名称9
        /// </summary>
        [DataMember]
        public string BudgeDimMemberName9 { get; set; }

        /// <summary>
        /// 预算指标维ID10
        /// </summary>
        [DataMember]
        public string BudgeDimMemberID10 { get; set; }

        /// <summary>
        /// 预算指标维名称10
        /// </summary>
        [DataMember]
        public string BudgeDimMemberName10 { get; set; }

        /// <summary>
        /// 年预算值
        /// </summary>
        [DataMember]
        public string YearValue { get; set; }

        /// <summary>
        /// 一季度预算值
        /// </summary>
        [DataMember]
        public string Quarter1 { get; set; }

        /// <summary>
        /// 二季度预算值
        /// </summary>
        [DataMember]
        public string Quarter2 { get; set; }

        /// <summary>
        /// 三季度预算值
        /// </summary>
        [DataMember]
        public string Quarter3 { get; set; }

        /// <summary>
        /// 四季度预算值
        /// </summary>
        [DataMember]
        public string Quarter4 { get; set; }

        /// <summary>
        /// 一月预算值
        /// </summary>
        [DataMember]
        public string Month1 { get; set; }

        /// <summary>
        /// 二月预算值
        /// </summary>
        [DataMember]
        public string Month2 { get; set; }

        /// <summary>
        /// 三月预算值
        /// </summary>
        [DataMember]
        public string Month3 { get; set; }

        /// <summary>
        /// 四月预算值
        /// </summary>
        [DataMember]
        public string Month4 { get; set; }

        /// <summary>
        /// 五月预算值
        /// </summary>
        [DataMember]
        public string Month5 { get; set; }

        /// <summary>
        /// 六月预算值
        /// </summary>
        [DataMember]
        public string Month6 { get; set; }

        /// <summary>
        /// 七月预算值
        /// </summary>
        [DataMember]
        public string Month7 { get; set; }

        /// <summary>
        /// 八月预算值
        /// </summary>
        [DataMember]
        public string Month8 { get; set; }

        /// <summary>
        /// 九月预算值
        /// </summary>
        [DataMember]
        public string Month9 { get; set; }

        /// <summary>
        /// 十月预算值
        /// </summary>
        [DataMember]
        public string Month10 { get; set; }

        /// <summary>
        /// 十一月预算值
        /// </summary>
        [DataMember]
        public string Month11 { get; set; }

        /// <summary>
        /// 十二月预算值
        /// </summary>
        [DataMember]
        public string Month12 { get; set; }
    }
}
