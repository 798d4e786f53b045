using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace JalriMex.AuthorizationObject
{
    /// <summary>
    /// The XML root is "UserFuncAuthorize", not "UserFunc". The data contract shares its namespace
    /// with UserDutyOrg.
    /// </summary>
    [XmlRoot("UserFuncAuthorize")]
    [DataContract(Namespace = "http://JalriMex.Services/AuthorizationObject")]
    public class UserFunc
    {
        /// <summary>
        /// 功能ID
        /// </summary>
        [DataMember]
        public string FuncID { get; set; }
        /// <summary>
        /// 功能编码
        /// </summary>
        [DataMember]
        public string FuncCode { get; set; }
        /// <summary>
        /// 功能名称
        /// </summary>
        [DataMember]
        public string FuncName { get; set; }
        /// <summary>
        /// 父功能ID
        /// </summary>
        [DataMember]
        public string PFuncID { get; set; }
        /// <summary>
        /// 父功能名称
        /// </summary>
        [DataMember]
        public string PFuncName { get; set; }
        /// <summary>
        /// 功能排序
        /// </summary>
        [DataMember]
        public int FuncSort { get; set; }
        /// <summary>
        /// 层次
        /// </summary>
        [DataMember]
        public Int16 Level { get; set; }

        /// <summary>
        /// 是否明细功能
        /// </summary>
        [DataMember]
        public bool IsLowest { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public string Remark { get; set; }

        /// <summary>
        /// 层次码
        /// </summary>
        [DataMember]
        public string LevelCode { get; set; }

        /// <summary>
        /// 是否授权
        /// </summary>
        [DataMember]
        public bool IsAuthorize { get; set; }
        /// <summary>
        /// 图标
        /// </summary>
        [DataMember]
        public string Icon { get; set; }

        /// <summary>
        /// URL
        /// </summary>
        [DataMember]
        public string Url { get; set; }

        /// <summary>
        /// 模块类型
        /// </summary>
        [DataMember]
        public int FuncType { get; set; }

        /// <summary>
        /// 主页图标
        /// </summary>
        [DataMember]
        public string HomeImg { get; set; }

        /// <summary>
        /// 是否业务功能
        /// </summary>
        [DataMember]
        public bool IsDutyFunc { get; set; }

        /// <summary>
        /// 是否用户功能
        /// </summary>
        [DataMember]
        public bool IsUserFunc { get; set; }


        /// <summary>
        /// checked
        /// </summary>
        [DataMember]
        public bool Checked { get; set; }


        /// <summary>
        /// checked
        /// </summary>
        [DataMember]
        public bool NewChecked { get; set; }



        /// <summary>
        /// Carries no summary, unlike the other members. It still round-trips as a DataMember.
        /// </summary>
        [DataMember]
        public string UserDutyID { get; set; }
    }
}
