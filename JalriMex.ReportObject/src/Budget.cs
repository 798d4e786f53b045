using System;
using System.Runtime.Serialization;

namespace JalriMex.ReportObject 
{
    /// <summary>
    /// 预算报表
    /// 展示被授权组织的预算支出及收入
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://JalriMex.Services/Budget")]
    public class Budget
    {
        /// <summary>
        /// 预算数
        /// </summary>
        [DataMember]
        public virtual decimal BudgetMoney { get; set; }

        /// <summary>
        /// 组织名
        /// </summary>
        [DataMember]
        public virtual string OrgName { get; set; }

        /// <summary>
        /// 用户名
        /// </summary>
        [DataMember]
        public virtual string UserName { get; set; }

        /// <summary>
        /// 预算科目
        /// </summary>
        [DataMember]
        public virtual string BudgetSubject { get; set; }

        /// <summary>
        /// 事由
        /// </summary>
        [DataMember]
        public virtual string BizDescription { get; set; }
    }
}
