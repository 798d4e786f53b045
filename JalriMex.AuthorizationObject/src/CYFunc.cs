/*
 * Describes one node in a hierarchical function tree, with parent ID and name, level, level code,
 * sort order and leaf flag. It also holds display data such as icon, URL and home image, and flags
 * recording whether it is authorized, authorizable, a system function, or assigned through a duty
 * or a user.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;


namespace JalriMex.AuthorizationObject
{
    [DataContract (Namespace = "http://JalriMex.Services/AuthorizationObject")]
    [XmlRoot ("Func")]
    public class CYFunc
    {
        [DataMember]
        public string FuncID { get; set; }

        [DataMember]
        public string FuncCode { get; set; }

        [DataMember]
        public string FuncName { get; set; }

        [DataMember]
        public string PFuncID { get; set; }

        [DataMember]
        public string PFuncName { get; set; }

        [DataMember]
        public int FuncSort { get; set; }

        /// <summary>
        /// Level is Int16, so it holds at most 32767, while FuncSort is a full int.
        /// </summary>
        [DataMember]
        public Int16 Level { get; set; }

        [DataMember]
        public bool IsLowest { get; set; }

        [DataMember]
        public string Remark { get; set; }

        [DataMember]
        public string LevelCode { get; set; }

        [DataMember]
        public bool IsAuthorize { get; set; }

        [DataMember]
        public string Icon { get; set; }

        [DataMember]
        public string Url { get; set; }

        [DataMember]
        public int FuncType { get; set; }

        [DataMember]
        public string HomeImg { get; set; }

        [DataMember]
        public bool IsDutyFunc { get; set; }
        [DataMember]
        public bool IsUserFunc { get; set; }

        /// <summary>
        /// Checked and NewChecked are independent flags; no code here derives one from the other or
        /// compares them.
        /// </summary>
        [DataMember]
        public bool Checked { get; set; }
        [DataMember]
        public bool NewChecked { get; set; }

        [DataMember]
        public bool IsSysFunc { get; set; }
        [DataMember]
        public bool IsAuthorizable { get; set; }

        [DataMember]
        public string DutyID { get; set; }
    }
}
