/*
 * One entry line of a financial voucher. It holds the summary, the account and account code, bill
 * details, the settlement mode, debit and credit amounts in the original currency (OCMoney,
 * ODMoney), currency, exchange rate and a Direction string. No code here relates Direction to the
 * two amounts or applies ExRate. The bill date sits in a nullable backing field, exposed both as
 * BillDate and as the get-only formatted string BillDateX.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System;

namespace JalriMex.BPMObject
{
    /// <summary>
    /// 财务凭证分录
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://JalriMex.Services/BPMObject")]
    public class Journalizing
    {
        /// <summary>
        /// Shared by BillDate and BillDateX; null means the entry has no bill date.
        /// </summary>
        private Nullable<DateTime> billDate;

        /// <summary>
        /// 摘要
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Summary { get; set; }
        /// <summary>
        /// 核算账户名称
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FinancialAccountName { get; set; }
        /// <summary>
        /// 核算账户编码
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FinancialAccountNO { get; set; }
        /// <summary>
        /// 核算账户ID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FinancialAccountID { get; set; }
        /// <summary>
        /// 科目代码
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Acct { get; set; }
        /// <summary>
        /// 票据种类
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BillType { get; set; }
        /// <summary>
        /// 交易号
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TransNo { get; set; }
        /// <summary>
        /// 票据号
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SettNO { get; set; }
        /// <summary>
        /// 结算方式ID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SettModeID { get; set; }
        /// <summary>
        /// 票据结算方式名称
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SettModeName { get; set; }
        /// <summary>
        /// 票据日期
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<DateTime> BillDate
        {
            get { return billDate; }
            set { billDate = value; }
        }
        /// <summary>
        /// 票据日期 字符串格式，便于序列化
        /// </summary>
        [XmlElement(ElementName = "VchDate")]
        [IgnoreDataMember]
        public String BillDateX
        {
            // The XML element name VchDate is the same one Certificate uses for its voucher date,
            // but here it carries the bill date.
            get
            {
                // A missing date yields an empty string rather than null. A date at 14:30 becomes
                // its yyyy-MM-dd part followed by 14:30:00, with fractional seconds dropped.
                if (billDate.HasValue)
                    return billDate.Value.ToString("yyyy-MM-dd HH:mm:ss");
                return String.Empty;
            }
        }
        /// <summary>
        /// 借方金额 原币
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal OCMoney { get; set; }
        /// <summary>
        /// 贷方金额 原币
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal ODMoney { get; set; }
        /// <summary>
        /// 币种ID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CurrencyID { get; set; }
        /// <summary>
        /// 汇率
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal ExRate { get; set; }
        /// <summary>
        /// 借贷方向
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Direction { get; set; }
        /// <summary>
        /// 凭证分录标识
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VchEntryID { get; set; }
        /// <summary>
        /// AcctCodes and AcctID are stored beside Acct; this class does not relate the three.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AcctCodes { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AcctID { get; set; }
    }
}
