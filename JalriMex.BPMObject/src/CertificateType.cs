/*
 * Pairs a voucher type's display name with its code; the only constructor is the two-argument one.
 */
namespace JalriMex.BPMObject
{
    /// <summary>
    /// 凭证类型
    /// </summary>
    public class CertificateType
    {
        /// <summary>
        /// The arguments come in the order name, then code, which is the reverse of the order of
        /// the properties they fill.
        /// </summary>
        public CertificateType(string name, string code)
        {
            this.CertificateTypeCode = code;
            this.CertificateTypeName = name;
        }
        /// <summary>
        /// 类型名称
        /// </summary>
        public string CertificateTypeName { get; set; }
        /// <summary>
        /// 类型编码
        /// </summary>
        public string CertificateTypeCode { get; set; }

    }
}
