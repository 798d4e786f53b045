/*
 * Holds one value for one indicator in a form instance, carrying both the IndicatorID string and
 * an Indicator object. XmlRoot names the element IndicatorValue only when an instance is the XML
 * document root.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace JalriMex.FormObject
{
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    [XmlRoot("IndicatorValue")]
    public class IndicatorValues
    {
        [DataMember]
        public string IndicatorValueID { get; set; }

        [DataMember]
        public string IndicatorID { get; set; }

        [DataMember]
        public Indicator Indicator { get; set; }

        [DataMember]
        public string FormInstanceID { get; set; }

        [DataMember]
        public string IndicatorValue { get; set; }

        [DataMember]
        public string IndicatorName { get; set; }
    }
}
