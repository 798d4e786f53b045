/*
 * Pairs a string DataValue with a workflow instance name under the shared ModelObject contract
 * namespace.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace LORROVAN.Model
{
    [DataContract(Namespace = "http://JalriMex.Services/ModelObject")]
    public class TravelRequestInfo
    {
        [DataMember]
        public string DataValue { get; set; }

        [DataMember]
        public string WFInstanceName { get; set; }
    }
}
