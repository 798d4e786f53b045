/*
 * Describes one contract detail line for serialization: the ContractID it belongs to, an optional
 * PrimaryContractDtlID, its year, the receiving budget indicator and date, and money split into
 * early fee, project fund, maintenance, quality guarantee, line total and received amounts, with
 * no check that the parts match the total.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace LORROVAN.Model
{
    /// <summary>
    /// Serialized XML root element is ContractDtl.
    /// </summary>
    [XmlRoot("ContractDtl")]
    [DataContract]
    public class CYContractDtl
    {
        [DataMember]
        public string ContractDtlID { get; set; }

        [DataMember]
        public string ContractID { get; set; }

        [DataMember]
        public string PrimaryContractDtlID { get; set; }

        [DataMember]
        public int ContractDtlYear { get; set; }

        [DataMember]
        public string ReceivingBudgeIndicatorID { get; set; }

        [DataMember]
        public string BudgeIndicatorName { get; set; }

        [DataMember]
        public DateTime ReceivingDT { get; set; }

        [DataMember]
        public decimal EarlyFeeMoney { get; set; }

        [DataMember]
        public decimal ProjectFundMoney { get; set; }

        [DataMember]
        public decimal? MaintenanceMoney { get; set; }

        [DataMember]
        public decimal? QualityGuaranteeMoney { get; set; }
        /// <summary>
        /// Lets XmlSerializer omit QualityGuaranteeMoney while it is null.
        /// </summary>
        public bool ShouldSerializeQualityGuaranteeMoney() { return QualityGuaranteeMoney.HasValue; }

        [DataMember]
        public decimal ContractDtlMoney { get; set; }

        [DataMember]
        public decimal ReceivedMoney { get; set; }
    }
}
