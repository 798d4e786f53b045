/*
 * Reply envelope: success and msg, with ResponseMsg<T> adding a Data payload.
 */
using System.Runtime.Serialization;

namespace LORROVAN.Model
{
    [DataContract]
    public class ResponseMsg
    {
        public ResponseMsg()
        {
            // New replies start successful; failures must set success to false.
            success = true;
        }
        [DataMember]
        public bool success { get; set; }
        [DataMember]
        public string msg { get; set; }
    }
    [DataContract]
    public class ResponseMsg<T> : ResponseMsg where T : class
    {
        [DataMember]
        public T Data { get; set; }
    }
}
