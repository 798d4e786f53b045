/*
 * Maps a user to an account on an OA server. It holds the server, platform, module and URL
 * details, the OA user code and name, a department full name, a sort order and a modification
 * time.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;


namespace JalriMex.AuthorizationObject {
    [DataContract (Namespace = "http://JalriMex.Services/AuthorizationObject")]
    [XmlRoot ("OAUser")]
    public class CYOAUser {
        [DataMember]
        public string OAUserID { get; set; }

        [DataMember]
        public string OAUrl { get; set; }

        [DataMember]
        public string OAFromUserCode { get; set; }

        [DataMember]
        public string NetModuleID { get; set; }

        [DataMember]
        public string OAServer { get; set; }

        [DataMember]
        public string OAPlatID { get; set; }

        [DataMember]
        public string OAUserCode { get; set; }

        [DataMember]
        public string OAUserName { get; set; }

        [DataMember]
        public string DeptFName { get; set; }

        [DataMember()]
        public int ListOrder { get; set; }

        /// <summary>
        /// A non-nullable DateTime, so an unset value is DateTime.MinValue and is still serialized.
        /// </summary>
        [DataMember ()]
        public DateTime ModifyDate { get; set; }
    }
}
