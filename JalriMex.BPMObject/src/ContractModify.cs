/*
 * Records one adjustment to a contract line item, identified by ContractModifyID and tied to
 * ContractItemID and ContractID. For each of price, quantity and amount it stores three values:
 * before, after and the difference. It also records who made the change, the department and when.
 * None of these values is computed or cross-checked here. A price moving from 10.00 to 12.50 needs
 * ModifyPrice set to a difference of 2.50 by whoever builds the object, and nothing stops the
 * three values from disagreeing. The after values correspond to the AfterModify fields that
 * ContractItem carries.
 */
using System.Runtime.Serialization;


namespace JalriMex.BPMObject
{
    /// <summary>
    /// Every property below is a DataMember, so the full before/after/difference set is serialized
    /// together.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://JalriMex.Services/BPMObject")]
    public class ContractModify
    {
        /// <summary>
        /// 调价ID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContractModifyID { get; set; }

        /// <summary>
        /// 合同明细ID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContractItemID { get; set; }

        /// <summary>
        /// 合同ID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContractID { get; set; }

        /// <summary>
        /// 计量单位ID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CalcUnitID { get; set; }

        /// <summary>
        /// 变更内容
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ModifyContents { get; set; }

        /// <summary>
        /// 调价前的价格
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal BeforModifyPrice { get; set; }

        /// <summary>
        /// 调价后的价格
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal AfterModifyPrice { get; set; }

        /// <summary>
        /// 调价，调价前后两个价格的差额
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal ModifyPrice { get; set; }

        /// <summary>
        /// 调量前的数量
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal BeforModifyQty { get; set; }

        /// <summary>
        /// 调量后的数量
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal AfterModifyQty { get; set; }

        /// <summary>
        /// 调量，调量前后两个数量的差额
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal ModifyQty { get; set; }

        /// <summary>
        /// 调整前的金额
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal BeforModifyAmount { get; set; }

        /// <summary>
        /// 调整后的金额
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal AfterModifyAmount { get; set; }

        /// <summary>
        /// 调整，调整前后两个价格的差额
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal ModifyAmount { get; set; }

        /// <summary>
        /// 调整时间
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ModifyDT { get; set; }

        /// <summary>
        /// 操作员ID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OperatorID { get; set; }

        /// <summary>
        /// 操作员
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Operator { get; set; }

        /// <summary>
        /// 操作员所在部门ID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OperatorDeptID { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description { get; set; }
    }
}
