namespace JalriMex.BPMObject
{
    /// <summary>
    /// 结算方式Set
    /// </summary>
    public class SettlementModeSet
    {
        /// <summary>
        /// 结算方式设置ID
        /// </summary>
        public string SettlementModeSetID { get; set; }
        /// <summary>
        /// 数据来源
        /// </summary>
        public string DataFrom { get; set; }
        /// <summary>
        /// 结算方式ID，BPM中的结算方式与财务中的结算方式进行了映射
        /// </summary>
        public string SettlementModeID { get; set; }
        /// <summary>
        /// 结算方式编码
        /// </summary>
        public string SettlementModeNO { get; set; }
        /// <summary>
        /// 结算方式名称
        /// </summary>
        public string SettlementModeName { get; set; }
        /// <summary>
        /// 付款账户类别
        /// </summary>
        public string CashBankType { get; set; }
        /// <summary>
        /// 付款账户ID
        /// </summary>
        public string FinancialAccountID { get; set; }
        /// <summary>
        /// 付款账户编码
        /// </summary>
        public string FinancialAccountNO { get; set; }
        /// <summary>
        /// 付款账户名称
        /// </summary>
        public string FinancialAccountName { get; set; }
        /// <summary>
        /// 年度
        /// </summary>
        public short FiscalYear { get; set; }
        /// <summary>
        /// 单位ID
        /// </summary>
        public string OrgID { get; set; }
        /// <summary>
        /// 说明
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 对照系统编码
        /// </summary>
        public string ContrastSysNO { get; set; }
        /// <summary>
        /// 对照系统名称
        /// </summary>
        public string ContrastSysName { get; set; }
        /// <summary>
        /// 凭证字编码
        /// </summary>
        public string VchSortCode { get; set; }
    }
}
