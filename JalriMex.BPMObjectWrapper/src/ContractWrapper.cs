/*
 * Wraps a Contract in a CalnoRixBase; the constructor stores it and OriginalContract returns it.
 */
using JalriMex.BPMObject;
using JalriMex.ObjectBase;
namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// 合同对象包装类
    /// </summary>
    public partial class ContractWrapper : CalnoRixBase
    {
        private Contract contract;

        public ContractWrapper(Contract contract)
        {
            this.contract = contract;
        }
        public Contract OriginalContract
        {
            get { return contract; }
        }
        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // Returns the same code for every instance, independent of the wrapped contract.
            get { return CalnoRixType.Contract; }

        }
    }
}
