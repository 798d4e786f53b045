using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using JalriMex.BPMObject;

namespace LORROVAN.Model
{
    /// <summary>
    /// Voucher header sent between services; the split lines travel in JournalizingList.
    /// </summary>
    [DataContract]
    public class Certificates
    {
        /// <summary>
        /// 会计
        /// </summary>
        [DataMember]
        public string AccHandler { get; set; }

        /// <summary>
        /// 会计机构名称
        /// </summary>
        [DataMember]
        public string AccOrgName { get; set; }

        /// <summary>
        /// 附件数量
        /// </summary>
        [DataMember]
        public int Attachments { get; set; }

        /// <summary>
        /// 审核人
        /// </summary>
        [DataMember]
        public string Auditor { get; set; }

        /// <summary>
        /// 凭证摘要
        /// </summary>
        [DataMember]
        public string CSummary { get; set; }

        /// <summary>
        /// 表单记录ID
        /// </summary>
        [DataMember]
        public string FormInstanceID { get; set; }

        /// <summary>
        /// 分拆信息
        /// </summary>
        [DataMember]
        public Journalizing[] JournalizingList { get; set; }

        /// <summary>
        /// 机构ID
        /// </summary>
        [DataMember]
        public string OrgID { get; set; }

        /// <summary>
        /// 制单人
        /// </summary>
        [DataMember]
        public string Preparer { get; set; }

        /// <summary>
        /// 制单人ID
        /// </summary>
        [DataMember]
        public string PreparerID { get; set; }


        /// <summary>
        /// Has no summary like the other members; its meaning is not shown.
        /// </summary>
        [DataMember]
        public string TitleName { get; set; }
        /// <summary>
        /// 结算方式集合ID
        /// </summary>
        [DataMember]
        public string SettlementModesSetID { get; set; }

        /// <summary>
        /// 记账人/出纳员
        /// </summary>
        [DataMember]
        public string Tallier { get; set; }

        /// <summary>
        /// 凭证日期
        /// </summary>
        [XmlIgnore]
        [DataMember]
        public DateTime? VchDate { get; set; }

        /// <summary>
        /// Only XmlSerializer uses this text copy of VchDate, written under the element name
        /// "VchDate". DataContractSerializer uses the DateTime? property instead. The two are not
        /// linked, so the caller must keep them consistent.
        /// </summary>
        [XmlElement(ElementName = "VchDate")]
        [IgnoreDataMember]
        public string VchDateX { get; set; }

        /// <summary>
        /// 凭证ID
        /// </summary>
        [DataMember]
        public string VchID { get; set; }

        /// <summary>
        /// 凭证编号
        /// </summary>
        [DataMember]
        public int? VchNO { get; set; }

        /// <summary>
        /// 凭证类型名称
        /// </summary>
        [DataMember]
        public string VchSortName { get; set; }

        /// <summary>
        /// 凭证类型编号
        /// </summary>
        [DataMember]
        public string VchSortNO { get; set; }

        /// <summary>
        /// 工作流提交批注
        /// </summary>
        [DataMember]
        public string WFTaskInstanceID { get; set; }
    }
}
