/*
 * Contract is a contract header: parties A and B with their bank details, original and current
 * amounts, status, pricing mode, budget indicator and a List of ContractItem lines. Each
 * ContractItem holds price, quantity and amount both before and after a change, and links to its
 * header by ContractID and by a Contract back-reference. Neither class computes or checks
 * anything, so ContractItemAmount is not derived from price times quantity, and the AfterModify
 * values are stored only as given. The back-reference carries XmlIgnore, so XmlSerializer does not
 * follow it from an item to its header and back into ContractItems. It also has no DataMember, so
 * DataContractSerializer leaves it out. ContractItem.PaymentStatus, documented as 0 or 1, likewise
 * has no DataMember.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace JalriMex.BPMObject
{
    /// <summary>
    /// The DataContract classes shown here share this namespace. If it changed on Contract alone,
    /// its ContractItem children would still be in the old one. SerializableAttribute opts the
    /// class into field-based formatters, but DataContractSerializer still follows
    /// DataContractAttribute, so only DataMember properties go over a data-contract channel.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://JalriMex.Services/BPMObject")]
    [System.SerializableAttribute()]
    public class Contract
    {
        /// <summary>
        /// 合同ID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContractID { get; set; }

        /// <summary>
        /// 流程实例ID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WFInstanceID { get; set; }
        /// <summary>
        /// 合同编号
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContractCode { get; set; }

        /// <summary>
        /// 合同名称
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContractName { get; set; }

        /// <summary>
        /// 合同种类
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContractType { get; set; }

        /// <summary>
        /// 合同金额
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal InitContractAmount { get; set; }

        /// <summary>
        /// 合同金额
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal ContractAmount { get; set; }

        /// <summary>
        /// 合同内容
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContractContent { get; set; }

        /// <summary>
        /// 合同预付款
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal ContractPrepayment { get; set; }

        /// <summary>
        /// 合同甲方ID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PartyAUnitsID { get; set; }

        /// <summary>
        /// 合同甲方单位编码
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PartyAUnitsCode { get; set; }

        /// <summary>
        /// 合同甲方单位名称
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PartyAUnitsName { get; set; }

        /// <summary>
        /// 合同甲方单位负责人
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PartyAUnitsMaster { get; set; }

        /// <summary>
        /// 合同甲方经办人
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PartyAUnitsOperator { get; set; }

        /// <summary>
        /// 合同乙方ID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PartyBUnitsID { get; set; }

        /// <summary>
        /// 合同乙方单位编码
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PartyBUnitsCode { get; set; }

        /// <summary>
        /// 合同乙方单位名称
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PartyBUnitsName { get; set; }

        /// <summary>
        /// 合同乙方单位负责人
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PartyBUnitsMaster { get; set; }

        /// <summary>
        /// 合同乙方开户银行 收款人开户银行
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PartyBUnitsBank { get; set; }

        /// <summary>
        /// 合同乙方开户银行名称 收款人开户银行名称
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PartyBUnitsBankName { get; set; }

        /// <summary>
        /// 合同乙方银行账户 收款人开户银行账号
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PartyBBankAccount { get; set; }

        /// <summary>
        /// 创建人ID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CreateUserID { get; set; }

        /// <summary>
        /// 创建人姓名
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Creator { get; set; }

        /// <summary>
        /// 创建日期
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime CreateDT { get; set; }

        /// <summary>
        /// 创建人所属部门
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CreateDeptID { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description { get; set; }

        /// <summary>
        /// 付款条件：结算方式中文
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PaymentCondition { get; set; }

        /// <summary>
        /// 付款条件ID,传回用友用
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DictItemID { get; set; }

        /// <summary>
        /// 付款条件
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DictItemName { get; set; }

        /// <summary>
        /// 合同科目（科目名称）
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AsstItemName { get; set; }

        /// <summary>
        /// 合同状态
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public short ContractStatus
        {
            // A raw short; no enum or validation here limits which status values it can hold.
            get;
            set;
        }

        /// <summary>
        /// 合同录入方式
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool InputMode { get; set; }

        /// <summary>
        /// 合同定价方式
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SetPriceMode { get; set; }

        /// <summary>
        /// 合同定价方式名称
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SetPriceModeName { get; set; }

        /// <summary>
        /// 合同明细
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<ContractItem> ContractItems { get; set; }

        /// <summary>
        /// 资金占用
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsFundsUse { get; set; }

        /// <summary>
        /// 可拨付进度大于合同金额
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsGreateIinterest { get; set; }
        /// <summary>
        /// 预算指标ID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BudgeIndicatorID { get; set; }

        /// <summary>
        /// 预算指标名称
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BudgeIndicatorName { get; set; }

        /// <summary>
        /// Has no DataMember attribute, so DataContractSerializer leaves this property out.
        /// XmlSerializer writes public read/write properties and includes it.
        /// </summary>
        public ContractPayment Payment { get; set; }
    }
    /// <summary>
    /// 合同结算单
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://JalriMex.Services/BPMObject")]
    public class ContractItem
    {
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
        /// 预算指标ID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BudgeIndicatorID { get; set; }
        /// <summary>
        /// 预算指标
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BudgeIndicatorName { get; set; }

        /// <summary>
        /// 合同货物名称
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContractItemName { get; set; }

        /// <summary>
        /// 计量单位ID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CalcUnitID { get; set; }

        /// <summary>
        /// 计量单位名称
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CalcUnitName { get; set; }

        /// <summary>
        /// 合同货物单价
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal ContractItemPrice { get; set; }

        /// <summary>
        /// 合同货物数量
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal ContractItemQty { get; set; }

        /// <summary>
        /// 合同货物金额
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal ContractItemAmount { get; set; }

        /// <summary>
        /// 变更后的单价,合同录入的时候使用变更后的单价、数量、金额
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal AfterModifyPrice { get; set; }

        /// <summary>
        /// 变更后的数量,合同录入的时候使用变更后的单价、数量、金额
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal AfterModifyQty { get; set; }

        /// <summary>
        /// 变更后的金额,合同录入的时候使用变更后的单价、数量、金额
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal AfterModifyAmount { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description { get; set; }

        /// <summary>
        /// 是否生成拨款
        /// 0-未生成 1-已生成
        /// </summary>
        public int PaymentStatus { get; set; }

        /// <summary>
        /// 合同
        /// </summary>
        [XmlIgnoreAttribute]
        public Contract Contract { get; set; }
    }
}
