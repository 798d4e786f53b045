/*
 * Wraps a ContractPaymentItem behind CalnoRixBase; its getter is named
 * OriginalContractPayMentItem, and the kind it reports is CONTRACTPAYMENT_ITEM.
 */
using JalriMex.BPMObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// ContractPaymentItem包装对象
    /// </summary>
    public partial class ContractPaymentItemWrapper : JalriMex.ObjectBase.CalnoRixBase
    {
        /// <summary>
        /// The argument is kept as passed, with no null check.
        /// </summary>
        public ContractPaymentItemWrapper(JalriMex.BPMObject.ContractPaymentItem contractPayMentItem)
        {
            this.contractPayMentItem = contractPayMentItem;
        }

        public JalriMex.BPMObject.ContractPaymentItem OriginalContractPayMentItem
        {
            get
            {
                return this.contractPayMentItem;
            }
        }
        /// <summary>
        /// This differs from CONTRACTPAYMENT, which ContractPaymentWrapper reports, so payment
        /// items and payments can be told apart.
        /// </summary>
        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.CONTRACTPAYMENT_ITEM; }
        }
    }
}
