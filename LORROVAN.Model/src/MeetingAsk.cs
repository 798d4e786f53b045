/*
 * Flat serializable meeting request holding a bill number, meeting details, an account number and
 * name, three decimal amounts, a closed flag, the requester and a date.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace LORROVAN.Model
{
    /// <summary>
    /// The explicit namespace sets the XML namespace of the serialized elements, so both sides of
    /// an exchange must use the same value.
    /// </summary>
    [DataContract(Namespace = "http://services.example/ModelObject")]
    public class MeetingAsk
    {
        [DataMember]
        public string BillNumber { get; set; }
        [DataMember]
        public string MeetingName { get; set; }
        [DataMember]
        public string MeetingType { get; set; }
        [DataMember]
        public string MeetingTypeName { get; set; }
        [DataMember]
        public string MeetingContent { get; set; }
        [DataMember]
        public string AcctNO { get; set; }
        [DataMember]
        public string AcctName { get; set; }
        [DataMember]
        public decimal AcctYsBln { get; set; }
        [DataMember]
        public decimal AskFee { get; set; }
        [DataMember]
        public decimal AskBln { get; set; }
        [DataMember]
        public bool Closed { get; set; }
        [DataMember]
        public string AskMan { get; set; }
        /// <summary>
        /// Held as a string, so no date format is checked or converted.
        /// </summary>
        [DataMember]
        public string AskDate { get; set; }
    }
}
