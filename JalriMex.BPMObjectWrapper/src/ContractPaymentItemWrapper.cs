/*
 * Wraps a ContractPaymentItem in a CalnoRixBase; the value passed in is stored and returned by
 * OriginalContractPayMentItem, and ObjectType reports ContractPaymentItem.
 */
using JalriMex.BPMObject;
using JalriMex.ObjectBase;
namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// 合同付款单明细对象包装类
    /// </summary>
    public partial class ContractPaymentItemWrapper : CalnoRixBase
    {
        private ContractPaymentItem contractPayMentItem;

        public ContractPaymentItemWrapper(ContractPaymentItem contractPayMentItem)
        {
            // Null is not rejected here and would simply be stored.
            this.contractPayMentItem = contractPayMentItem;
        }
        public ContractPaymentItem OriginalContractPayMentItem
        {
            get { return contractPayMentItem; }
        }
        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            get { return CalnoRixType.ContractPaymentItem; }

        }
    }
}
