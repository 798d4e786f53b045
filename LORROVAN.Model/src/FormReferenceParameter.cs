/*
 * String triple of name, value and type for one form reference parameter, written under XML root
 * Parameters.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace LORROVAN.Model
{
    [XmlRoot("Parameters")]
    public class FormReferenceParameter
    {
        [DataMember]
        public string ParameterName { get; set; }

        [DataMember]
        public string ParameterValue { get; set; }

        [DataMember]
        public string ParameterType { get; set; }
    }
}
