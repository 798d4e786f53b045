using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace LORROVAN.Model
{
    /// <summary>
    /// The XML root element name is fixed here, so renaming the class does not change the wire
    /// format.
    /// </summary>
    [DataContract, XmlRoot("BudgeControl")]
    public class BudgeControl
    {
        /// <summary>
        /// 主键[finybill_预算控制ID]
        /// </summary>
        [DataMember]
        public string BudgeControlID { get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        [DataMember]
        public bool IsValid { get; set; }

        /// <summary>
        /// 列表排序
        /// </summary>
        [DataMember]
        public int ListOrder { get; set; }

        /// <summary>
        /// 创建时的机构ID
        /// </summary>
        [DataMember]
        public string CreateOrgID { get; set; }

        /// <summary>
        /// 创建人ID
        /// </summary>
        [DataMember]
        public string CreateUserID { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [DataMember]
        public DateTime UpdateTime { get; set; }

        /// <summary>
        /// 机构ID
        /// </summary>
        [DataMember]
        public string OrgID { get; set; }

        /// <summary>
        /// 机构名称
        /// </summary>
        [DataMember]
        public string OrgName { get; set; }

        /// <summary>
        /// 被控指标ID
        /// </summary>
        [DataMember]
        public string BudgeIndicatorID { get; set; }

        /// <summary>
        /// 被控指标名称
        /// </summary>
        [DataMember]
        public string BudgeIndicatorName { get; set; }

        /// <summary>
        /// 是否预算控制[IsControl：0.不控制 1.控制]
        /// </summary>
        [DataMember]
        public bool IsControl { get; set; }

        /// <summary>
        /// 是否考核[IsAssess：0.不考核 1.考核]
        /// </summary>
        [DataMember]
        public bool IsAssess { get; set; }

        /// <summary>
        /// 对照机构ID
        /// </summary>
        [DataMember]
        public string CtrlOrgID { get; set; }

        /// <summary>
        /// 对照指标ID
        /// </summary>
        [DataMember]
        public string CtrlBudgeIndicatorID { get; set; }

        /// <summary>
        /// 控制期间类型
        /// </summary>
        [DataMember]
        public string CtrlPeriod { get; set; }

        /// <summary>
        /// 按年叠加类型
        /// </summary>
        [DataMember]
        public string CtrlAllPeriod { get; set; }

        /// <summary>
        /// 控制力度
        /// </summary>
        [DataMember]
        public string CtrlIntensity { get; set; }

        /// <summary>
        /// 控制比例，大于0时有效
        /// </summary>
        [DataMember]
        public decimal CtrlRate { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public string Comments { get; set; }

        /// <summary>
        /// 是否最细级（是否包所在机构） 0否 1是
        /// </summary>
        [DataMember]
        public bool IsLowest { get; set; }
        /// <summary>
        /// 父机构ID
        /// </summary>
        [DataMember]
        public string POrgID { get; set; }

        /// <summary>
        /// 是否滚动控制 0否1每季度2每月3每周4每日
        /// </summary>
        [DataMember]
        public int IsRollPeriod { get; set; }

        /// <summary>
        /// 是否预警 0否 1是
        /// </summary>
        [DataMember]
        public int IsWarn { get; set; }

        /// <summary>
        /// 预警比例，大于0时有效
        /// </summary>
        [DataMember]
        public decimal WarnRate { get; set; }
    }
}
