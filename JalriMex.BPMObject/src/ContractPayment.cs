/*
 * ContractPayment is one disbursement header for a contract, and its Items list holds
 * ContractPaymentItem lines. Each line repeats the header's ContractPaymentID and the ContractID,
 * and can reach the header object through Payment. A line stores the payable amount, the converted
 * amount, charges, retentions, tax and the amount actually paid as separate decimals. No code here
 * derives one from the others or keeps the IDs in step. The header and its lines are tied by ID
 * rather than by object reference, because the Payment reference does not survive serialization.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;


namespace JalriMex.BPMObject
{
    /// <summary>
    /// Opt-in data contract: only the DataMember properties are serialized. Payment on the item
    /// class is not one of them.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://JalriMex.Services/BPMObject")]
    public class ContractPayment
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ContractPayment()
        {
            // Runs only for ordinary construction, so new instances can Add to Items without a
            // null check. DataContractSerializer creates objects without calling constructors, so
            // a deserialized payload that lacks Items leaves this list null.
            Items = new List<ContractPaymentItem>();
        }

        /// <summary>
        /// Without an explicit Order, DataContractSerializer writes members alphabetically, so
        /// where this property sits in the source has no effect on the wire format.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public List<ContractPaymentItem> Items { get; set; }         

        /// <summary>
        /// The header key. Items added to the list do not get this value copied into their own
        /// ContractPaymentID automatically.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContractPaymentID { get; set; }

        /// <summary>
        /// 合同ID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContractID { get; set; }

        /// <summary>
        /// 拨款编码
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContractPaymentCode { get; set; }

        /// <summary>
        /// 拨款日期
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime PaymentDt { get; set; }

        /// <summary>
        /// 操作人ID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OperatorID { get; set; }

        /// <summary>
        /// 操作人
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Operator { get; set; }

        /// <summary>
        /// 操作员所属部门
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OperatorDeptID { get; set; }

        /// <summary>
        /// 拨款日期
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime CreateDT { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description { get; set; }

        /// <summary>
        /// 流程实例ID 用于查询合同拨款和其流程的关系
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WFInstanceID { get; set; }
    }


    /// <summary>
    /// KnownType lists ContractPayment as a type the DataContractSerializer accepts while handling
    /// this class.
    /// </summary>
    [KnownType(typeof(ContractPayment))]
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://JalriMex.Services/BPMObject")]
    public class ContractPaymentItem
    {
        /// <summary>
        /// XmlIgnore stops XmlSerializer from walking from item to header, back to Items and round
        /// again. Without a DataMember it is also dropped by DataContractSerializer, so after
        /// deserialization it stays null until something reattaches it.
        /// </summary>
        [XmlIgnore]
        public ContractPayment Payment { get; set; }               

        /// <summary>
        /// The ID link back to the header. Unlike Payment, it survives both serializers.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContractPaymentID { get; set; }

        /// <summary>
        /// 拨款明细ID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContractPaymentItemID { get; set; }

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
        /// 类型字典ID 
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string  DictItemID { get; set; }
        /// <summary>
        /// 类型字典名称
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DictItemName { get; set; }

        /// <summary>
        /// 拨款种类名称
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Memo { get; set; }

        /// <summary>
        /// 拨款金额
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PayableAmount { get; set; }

        /// <summary>
        /// 本次折算金额
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal DenominatedAmount { get; set; }

        /// <summary>
        /// 本次收费金额
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal ChargeAmount { get; set; }

        /// <summary>
        /// 本次拨款实收金额
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PayActullyAmount { get; set; }

        /// <summary>
        /// 扣回保留金
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal DebitRetentions { get; set; }

        /// <summary>
        /// 扣税
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal DebitTax { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description { get; set; }

        /// <summary>
        /// 拨款日期
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime PaymentDt { get; set; }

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
    }
}
