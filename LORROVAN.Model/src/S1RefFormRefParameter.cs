/*
 * Row-shaped record of one parameter of a form reference: the reference and parameter it belongs
 * to, its display and parameter names, a value, a bound form item, a system parameter, an int
 * IsSysBind, list order and remark.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace LORROVAN.Model
{
    /// <summary>
    /// When this type is the root, XmlRoot sets its element name to S1Ref_FormRefParameter for
    /// XmlSerializer.
    /// </summary>
    [XmlRoot("S1Ref_FormRefParameter")]
    public class S1RefFormRefParameter
    {
        [DataMember]
        public string FormRefID { get; set; }

        [DataMember]
        public string RefID { get; set; }

        [DataMember]
        public string ParameterID { get; set; }

        [DataMember]
        public string DispName { get; set; }

        [DataMember]
        public string ParameterName { get; set; }

        [DataMember]
        public string ParameterValue { get; set; }

        [DataMember]
        public string FormItemID { get; set; }

        [DataMember]
        public string FormItemName { get; set; }

        [DataMember]
        public string SysParameter { get; set; }

        [DataMember]
        public int IsSysBind { get; set; }

        [DataMember]
        public int ListOrder { get; set; }

        [DataMember]
        public string Remark { get; set; }
    }
}
