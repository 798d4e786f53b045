/*
 * Adapts a CYIdentityObj to CalnoRixBase: the constructor sets identityObj, OriginalCYIdentityObj
 * reads it back, and ObjectType reports CYIdentityObj.
 */
using JalriMex.BPMObject;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// CYIdentityObj对象包装类
    /// </summary>
    public partial class CYIdentityObjWrapper : JalriMex.ObjectBase.CalnoRixBase
    {
        /// <summary>
        /// A null argument is accepted and later returned as null.
        /// </summary>
        public CYIdentityObjWrapper(JalriMex.BPMObject.CYIdentityObj pCYIdentityObj)
        {
            this.identityObj = pCYIdentityObj;
        }

        public JalriMex.BPMObject.CYIdentityObj OriginalCYIdentityObj
        {
            get
            {
                return this.identityObj;
            }
        }
        

        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.CYIdentityObj; }
        }
    }
}
