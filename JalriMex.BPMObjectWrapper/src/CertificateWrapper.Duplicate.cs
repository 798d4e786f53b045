/*
 * Adapts a BPMObject Certificate to CalnoRixBase; the constructor stores it and
 * OriginalCertificate returns it.
 */
using JalriMex.BPMObject;


namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// Certificate对象包装类
    /// </summary>
    public partial class CertificateWrapper : JalriMex.ObjectBase.CalnoRixBase
    {

        public CertificateWrapper(JalriMex.BPMObject.Certificate pItem)
        {
            item = pItem;
        }

        #region 公有属性

        public JalriMex.BPMObject.Certificate OriginalCertificate
        {
            get {

                return item;
            }
        }
        #endregion

        #region 公共方法

        /// <summary>
        /// Returns the Certificate kind as a constant, so the value stays the same even when item
        /// is null.
        /// </summary>
        public override JalriMex.ObjectBase.CalnoRixType ObjectType
        {
            get { return JalriMex.ObjectBase.CalnoRixType.Certificate; }
        }


        #endregion
    }
}
