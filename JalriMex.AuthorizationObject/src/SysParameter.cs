/*
 * Configuration record of code, name, value, remark and a 16-bit DataType. GetSystemConfig returns
 * these, AddSystemConfig takes them, and DelSystemConfig deletes by code.
 */
using System;
using System.Runtime.Serialization;
namespace JalriMex.AuthorizationObject
{
     [DataContract]
    public class  SysParameter
    {
         [DataMember]
        public string  SysParameterCode { get; set; }
         [DataMember]
        public string SysParameterName { get; set; }
         [DataMember]
        public string  SysParameterValue { get; set; }
         [DataMember]
        public string  Remark { get; set; }
         [DataMember]
        public Int16 DataType { get; set; }

    }
}
