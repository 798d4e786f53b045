/*
 * Holds a ContractPayment as a CalnoRixBase, returning it through OriginalContractPayMent and
 * reporting ContractPayment from ObjectType.
 */
using JalriMex.BPMObject;
using JalriMex.ObjectBase;
namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// 合同付款单对象包装类
    /// </summary>
    public partial class ContractPaymentWrapper : CalnoRixBase
    {
        private ContractPayment contractPayment;

        public ContractPaymentWrapper(ContractPayment contractPayment)
        {
            this.contractPayment = contractPayment;
        }
        public ContractPayment OriginalContractPayMent
        {
            get { return contractPayment; }
        }
        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // This fixed code tells this wrapper apart from ContractPaymentItemWrapper, which
            // reports ContractPaymentItem.
            get { return CalnoRixType.ContractPayment; }

        }
    }
}
