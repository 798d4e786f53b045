using System.Runtime.Serialization;

namespace LORROVAN.Model
{
    /// <summary>
    /// 预算校验返回数据
    /// </summary>
    public class BudgetVerification
    {
        /// <summary>
        /// 可编辑模式下改变预算值，如果校验结果为false，即预算不充足，则直接替换掉校验的预算数据即可。避免新电商重新计算每月额度。
        /// </summary>
        [DataMember]
        public decimal BeyondBudge { get; set; }

        /// <summary>
        /// 预算指标ID
        /// </summary>
        [DataMember]
        public string BudgeIndicatorID { get; set; }

        /// <summary>
        /// 预算指标名称
        /// </summary>
        [DataMember]
        public string BudgeIndicatorName { get; set; }

        /// <summary>
        /// 预算值
        /// </summary>
        [DataMember]
        public decimal BudgeValue { get; set; }

        /// <summary>
        /// 预算年份
        /// </summary>
        [DataMember]
        public int BudgeYear { get; set; }

        /// <summary>
        /// 电商端传递过提交的预算
        /// </summary>
        [DataMember]
        public decimal DataValue { get; set; }

        /// <summary>
        /// 校验部门ID
        /// </summary>
        [DataMember]
        public string DeptID { get; set; }

        /// <summary>
        /// 预算系统端表单的预算，主要是电商系统的页面自定义调用，用于计算预算值
        /// </summary>
        [DataMember]
        public decimal FormDataValue { get; set; }

        /// <summary>
        /// 是否开启预算校验功能
        /// </summary>
        [DataMember]
        public bool IsChecked { get; set; }

        /// <summary>
        /// 组织ID
        /// </summary>
        [DataMember]
        public string OrgID { get; set; }

        /// <summary>
        /// 组织名称
        /// </summary>
        [DataMember]
        public string OrgName { get; set; }

        /// <summary>
        /// 总预算
        /// </summary>
        [DataMember]
        public decimal TotalDataValue { get; set; }

        /// <summary>
        /// 返回值类型 0 电商端内部错误 1 预算系统报错 2 电商端校验预算不足 3 带回参数
        /// </summary>
        [DataMember]
        public string ErrorType { get; set; }
    }
}
