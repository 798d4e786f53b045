/*
 * Adapts a Certificate to CalnoRixBase: the item given to the constructor is returned by
 * OriginalCertificate, and ObjectType identifies the wrapper as Certificate.
 */
using JalriMex.BPMObject;
using JalriMex.ObjectBase;

namespace JalriMex.BPMObjectWrapper
{
    /// <summary>
    /// Certificate的包装类
    /// </summary>
    public partial class CertificateWrapper : CalnoRixBase
    {
        private Certificate item;

        public CertificateWrapper(Certificate pItem)
            : base()
        {
            this.item = pItem;
        }

        /// <summary>
        /// 返回原始的Certificate数据
        /// </summary>
        public Certificate OriginalCertificate
        {
            get
            {
                return this.item;
            }
        }
        /// <summary>
        /// 对象类型
        /// </summary>
        public override CalnoRixType ObjectType
        {
            // The override fixes the type code for this class and does not look at the wrapped
            // Certificate.
            get { return CalnoRixType.Certificate; }
        }
    }
}
