/*
 * Describes one contract for data-contract and XML serialization: identity, status, type, content
 * text, flags, money totals, the creating and signing organizations and people, the signing
 * customer and the key dates. The two money totals and HasAttachment are nullable and each is
 * paired with a ShouldSerialize method returning HasValue, so XML serializers that honor that
 * pattern leave a null one out instead of writing an empty element.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace LORROVAN.Model
{
    /// <summary>
    /// The XML root element is named Contract, not CYContract, so documents written or read by
    /// XmlSerializer must use that name.
    /// </summary>
    [XmlRoot("Contract")]
    [DataContract]
    public class CYContract
    {
        [DataMember]
        public string ContractID { get; set; }

        [DataMember]
        public string ContractStatus { get; set; }

        [DataMember]
        public string ContractName { get; set; }

        [DataMember]
        public string ContractNumber { get; set; }

        [DataMember]
        public string ContractTypeID { get; set; }

        [DataMember]
        public string ContractTypeName { get; set; }

        [DataMember]
        public string ContractContents { get; set; }

        [DataMember]
        public Boolean IsReceiving { get; set; }

        [DataMember]
        public Boolean IsValid { get; set; }

        [DataMember]
        public Boolean IsPrimary { get; set; }

        /// <summary>
        /// PrimaryContractID and IsPrimary are independent fields; nothing here keeps them
        /// consistent.
        /// </summary>
        [DataMember]
        public string PrimaryContractID { get; set; }

        [DataMember]
        public decimal? ContractAmountMoney { get; set; }
        /// <summary>
        /// Returns false while ContractAmountMoney is null, so the element is skipped; zero still
        /// counts as a value and is written.
        /// </summary>
        public bool ShouldSerializeContractAmountMoney() { return ContractAmountMoney.HasValue; }

        [DataMember]
        public decimal? ContractPaidMoney { get; set; }
        public bool ShouldSerializeContractPaidMoney() { return ContractPaidMoney.HasValue; }

        [DataMember]
        public string CreateOrgName { get; set; }

        [DataMember]
        public string CreateOrgID { get; set; }

        [DataMember]
        public string CreateUserID { get; set; }

        [DataMember]
        public string CreateEmployeeName { get; set; }

        [DataMember]
        public string SignCustCode { get; set; }

        [DataMember]
        public string SignCustName { get; set; }

        [DataMember]
        public string CustID { get; set; }

        [DataMember]
        public string SignedOrgID { get; set; }

        [DataMember]
        public string SignedOrgName { get; set; }

        [DataMember]
        public string SignedUserID { get; set; }

        [DataMember]
        public string SignedEmployeeName { get; set; }

        /// <summary>
        /// The four DateTime fields are not nullable: an unset date holds DateTime.MinValue and is
        /// serialized as such.
        /// </summary>
        [DataMember]
        public DateTime SignedDT { get; set; }

        [DataMember]
        public DateTime ProjStartDT { get; set; }

        [DataMember]
        public DateTime CreateDT { get; set; }

        [DataMember]
        public DateTime ProjCompletedDT { get; set; }

        [DataMember]
        public string CreateOrgLevelCode { get; set; }

        [DataMember]
        public string SignedOrgLevelCode { get; set; }

        [DataMember]
        public int? HasAttachment { get; set; }
        public bool ShouldSerializeHasAttachment() { return HasAttachment.HasValue; }
    }
}
