/*
 * Adapts a ContractPayment to CalnoRixBase, holds it for OriginalContractPayMent, and reports
 * CONTRACTPAYMENT as its kind.
 */
using JalriMex.BPMObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// ContractPayment包装对象
    /// </summary>
    public partial class ContractPaymentWrapper : JalriMex.ObjectBase.CalnoRixBase
    {
        /// <summary>
        /// The argument is stored without validation, so a null passes through to
        /// OriginalContractPayMent.
        /// </summary>
        public ContractPaymentWrapper(JalriMex.BPMObject.ContractPayment contractPayment)
        {
            this.contractPayment = contractPayment;
        }

        public JalriMex.BPMObject.ContractPayment OriginalContractPayMent
        {
            get
            {
                return this.contractPayment;
            }
        }

        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.CONTRACTPAYMENT; }
        }
    }
}
