/*
 * Holds a Contract behind CalnoRixBase, hands it back through OriginalContract, and reports the
 * CONTRACT kind.
 */
using JalriMex.BPMObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// 合同对象的包装器
    /// </summary>
    public partial class ContractWrapper : JalriMex.ObjectBase.CalnoRixBase
    {
        /// <summary>
        /// There is no null check, so a null contract is stored and returned as is.
        /// </summary>
        public ContractWrapper(JalriMex.BPMObject.Contract contract)
        {
            this.contract = contract;
        }

        public JalriMex.BPMObject.Contract OriginalContract
        {
            get {

                return this.contract; 
            }
        }

        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.CONTRACT; }
        }
    }
}
