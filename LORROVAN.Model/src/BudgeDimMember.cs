/*
 * Carries one member of a budget dimension, keyed by BudgeDimMemberID and tied to a dimension
 * through BudgeDimID; PID, Level, LevelCode and IsLowest are stored as given, with no checks
 * between them.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace LORROVAN.Model
{
    [XmlRoot("BudgeDimMember")]
    [DataContract]
    public class BudgeDimMember
    {
        [DataMember]
        public string BudgeDimMemberID { get; set; }

        [DataMember]
        public string BudgeDimID { get; set; }

        [DataMember]
        public string BudgeDimMemberCode { get; set; }

        [DataMember]
        public string BudgeDimMemberName { get; set; }

        [DataMember]
        public string PID { get; set; }

        /// <summary>
        /// Value type: an unset ListOrder serializes as 0, and Level, IsLowest and IsValid likewise
        /// fall back to 0 or false.
        /// </summary>
        [DataMember]
        public int ListOrder { get; set; }

        [DataMember]
        public string AsstItemNO { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public bool IsLowest { get; set; }

        [DataMember]
        public int Level { get; set; }

        [DataMember]
        public string LevelCode { get; set; }

        [DataMember]
        public bool IsValid { get; set; }
    }
}
