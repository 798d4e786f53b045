using System.Runtime.Serialization;
using System.Xml.Serialization;
using System;


namespace JalriMex.BPMObject
{
    /// <summary>
    /// 财务凭证
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://JalriMex.Services/BPMObject")]
    public class Certificate
    {
        /// <summary>
        /// Backing field shared by VchDate and VchDateX, so both views always reflect the same
        /// value.
        /// </summary>
        private Nullable<DateTime> vchDate;

        /// <summary>
        /// 财务凭证ID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VchID { get; set; }
        /// <summary>
        /// 凭证序号
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> VchNO { get; set; }
        /// <summary>
        /// 表单填写时的FormInstanceID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FormInstanceID { get; set; }
        /// <summary>
        /// 取任务的WFTaskInstanceID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WFTaskInstanceID { get; set; }

        /// <summary>
        /// 机构ID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrgID { get; set; }
        /// <summary>
        /// 凭证字ID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VchSortNO { get; set; }
        /// <summary>
        /// 凭证字名称
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VchSortName { get; set; }
        /// <summary>
        /// 凭证日期
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]        
        [XmlIgnore]
        public Nullable<DateTime> VchDate
        {
            // Null means no voucher date. DataContract serialization sends it as a nullable
            // DateTime, while XML serialization skips this property entirely because of XmlIgnore.
            get { return vchDate; }
            set { vchDate = value; }
        }
        /// <summary>
        /// 凭证日期 字符串格式，便于序列化
        /// </summary>
        [XmlElement(ElementName = "VchDate")]
        [IgnoreDataMember]
        public String VchDateX
        {
            // The setter reads back the same format, so XmlSerializer both writes and reads the
            // VchDate element.
            get
            {
                // Fixed 24-hour format, for example 2015-03-07 14:05:09. The format uses the
                // current culture's calendar and digits, with no InvariantCulture given.
                if (vchDate.HasValue)
                    return vchDate.Value.ToString("yyyy-MM-dd HH:mm:ss");
                // An empty element stands for null, so readers must treat an empty VchDate as no
                // date.
                return String.Empty;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                    vchDate = null;
                else
                    vchDate = DateTime.ParseExact(value, "yyyy-MM-dd HH:mm:ss", null);
            }
        }
        /// <summary>
        /// 核算单位
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AccOrgName { get; set; }
        /// <summary>
        /// 附单据数
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Attachments { get; set; }
        /// <summary>
        /// 制单人
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Preparer { get; set; }
        /// <summary>
        /// 制单人ID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PreparerID { get; set; }
        /// <summary>
        /// 审核人
        /// </summary>
        public string Auditor { get; set; }
        /// <summary>
        /// 记账人
        /// </summary>
        public string Tallier { get; set; }
        /// <summary>
        /// 出纳人
        /// </summary>
        public string AccHandler { get; set; }
        /// <summary>
        /// 结算方式
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SettlementModesSetID { get; set; }
        /// <summary>
        /// 凭证摘要
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CSummary { get; set; }
        /// <summary>
        /// 分录
        /// </summary>
        public Journalizing[] JournalizingList { get; set; }
    }
}
