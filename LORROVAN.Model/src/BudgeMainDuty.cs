using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace LORROVAN.Model
{
    /// <summary>
    /// The XML root is fixed as "BudgeMainDuty"; the name fields repeat the ID fields for display
    /// and are not derived from them.
    /// </summary>
    [DataContract, XmlRoot("BudgeMainDuty")]
    public class BudgeMainDuty
    {
        /// <summary>
        /// 主键[finybill_部门预算主管和责任人ID]
        /// </summary>
        [DataMember]
        public string BudgeDutyID { get; set; }

        /// <summary>
        /// 机构ID
        /// </summary>
        [DataMember]
        public string OrgID { get; set; }

        /// <summary>
        /// 部门预算指标ID
        /// </summary>
        [DataMember]
        public string BudgeIndicatorID { get; set; }

        /// <summary>
        /// 部门ID
        /// </summary>
        [DataMember]
        public string DeptID { get; set; }

        /// <summary>
        /// 职务ID
        /// </summary>
        [DataMember]
        public string DutyID { get; set; }

        /// <summary>
        /// 用户ID
        /// </summary>
        [DataMember]
        public string UserID { get; set; }

        /// <summary>
        /// 部门预算指标
        /// </summary>
        [DataMember]
        public string BudgeIndicatorName { get; set; }

        /// <summary>
        /// 部门
        /// </summary>
        [DataMember]
        public string DeptName { get; set; }

        /// <summary>
        /// 职务
        /// </summary>
        [DataMember]
        public string DutyName { get; set; }

        /// <summary>
        /// 人
        /// </summary>
        [DataMember]
        public string EmployeeName { get; set; }
    }
}
