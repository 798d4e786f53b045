using System;

namespace JalriMex.AuthorizationObject
{
    /// <summary>
    /// Plain class with no DataContract or XmlRoot attribute. FiscalYear and AsstSortListOrder are
    /// strings here, while AssistSet holds them as int, so copying between the two needs a parse.
    /// </summary>
    public class SettlementModesSet
    {
        /// <summary>
        /// 结算方式辅助核算设定
        /// </summary>
        public String SettlementModesSetID { get; set; }
        /// <summary>
        /// 数据来源
        /// </summary>
        public String DataFrom { get; set; }
        /// <summary>
        /// 结算方式编码
        /// </summary>
        public String SettlementModesNO { get; set; }
        /// <summary>
        /// 结算方式名称
        /// </summary>
        public String SettlementModesName { get; set; }
        /// <summary>
        /// 会计科目ID
        /// </summary>
        public String FinancialAccountsID { get; set; }
        /// <summary>
        /// 会计科目编码
        /// </summary>
        public String FinancialAccountsNO { get; set; }
        /// <summary>
        /// 会计科目名称
        /// </summary>
        public String FinancialAccountsName { get; set; }
        /// <summary>
        /// 辅助核算类别ID
        /// </summary>
        public String AsstSortID { get; set; }
        /// <summary>
        /// 辅助核算类别编号
        /// </summary>
        public String AsstSortNO { get; set; }
        /// <summary>
        /// 辅助核算类别名称
        /// </summary>
        public String AsstSortName { get; set; }
        /// <summary>
        /// 辅助核算类别顺序
        /// </summary>
        public String AsstSortListOrder { get; set; }

        /// <summary>
        /// 辅助核算项ID
        /// </summary>
        public String AsstItemID { get; set; }
        /// <summary>
        /// 辅助核算项编号
        /// </summary>
        public String AsstItemNO { get; set; }
        /// <summary>
        /// 辅助核算项名称
        /// </summary>
        public String AsstItemName { get; set; }
        /// <summary>
        /// 会计年个数
        /// </summary>
        public String FiscalYear { get; set; }
        /// <summary>
        /// 隶属机构ID
        /// </summary>
        public String OrgID { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public String Description { get; set; }
    }   
 }
