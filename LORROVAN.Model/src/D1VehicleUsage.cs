using System;
using System.Xml.Serialization;
using System.Transactions;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Runtime.Serialization;

namespace LORROVAN.Model
{
    /// <summary>
    /// 车辆用车登记对象
    /// </summary>
    [DataContract]
    public class D1VehicleUsage
    {
        /// <summary>
        /// ID
        /// </summary>
        [DataMember]
        public string VehicleUsageID { get; set; }

        /// <summary>
        /// 申请单位
        /// </summary>
        [DataMember]
        public string OrgID { get; set; }

        /// <summary>
        /// 登记人
        /// </summary>
        [DataMember]
        public string Registrar { get; set; }

        /// <summary>
        /// 登记日期
        /// </summary>
        [DataMember]
        public DateTime? RegDate { get; set; }
        /// <summary>
        /// XmlSerializer calls ShouldSerialize&lt;Name&gt; and leaves the element out when it
        /// returns false, so a null RegDate is omitted from the XML.
        /// </summary>
        public bool ShouldSerializeRegDate() { return RegDate.HasValue; }

        /// <summary>
        /// 车辆
        /// </summary>
        [DataMember]
        public string VehicleID { get; set; }

        /// <summary>
        /// 用途
        /// </summary>
        [DataMember]
        public string UseType { get; set; }

        /// <summary>
        /// 用车部门
        /// </summary>
        [DataMember]
        public string UseOrgID { get; set; }

        /// <summary>
        /// 用车部门名称
        /// </summary>
        [DataMember]
        public string UseOrgName { get; set; }

        /// <summary>
        /// 乘车人员
        /// </summary>
        [DataMember]
        public string Passenger { get; set; }

        /// <summary>
        /// 驾驶员ID
        /// </summary>
        [DataMember]
        public string DriverID { get; set; }

        /// <summary>
        /// 驾驶员
        /// </summary>
        [DataMember]
        public string DriverName { get; set; }

        /// <summary>
        /// 使用时间
        /// </summary>
        [DataMember]
        public DateTime? UseTime { get; set; }
        /// <summary>
        /// Omits UseTime from XmlSerializer output when null. The same pattern repeats for the
        /// other nullable members.
        /// </summary>
        public bool ShouldSerializeUseTime() { return UseTime.HasValue; }

        /// <summary>
        /// 出车地点
        /// </summary>
        [DataMember]
        public string OutSetAddr { get; set; }

        /// <summary>
        /// 目的地
        /// </summary>
        [DataMember]
        public string DestinationAddr { get; set; }

        /// <summary>
        /// 预计用车里程数
        /// </summary>
        [DataMember]
        public int ExpectedMileages { get; set; }

        /// <summary>
        /// 预计出车天数
        /// </summary>
        [DataMember]
        public decimal ExpectedDays { get; set; }

        /// <summary>
        /// 乘坐人数
        /// </summary>
        [DataMember]
        public int PassengerNo { get; set; }

        /// <summary>
        /// 具体用途
        /// </summary>
        [DataMember]
        public string Usage { get; set; }

        /// <summary>
        /// 具体用途名称
        /// </summary>
        [DataMember]
        public string UsageName { get; set; }

        /// <summary>
        /// 工作安排情况
        /// </summary>
        [DataMember]
        public string Contract { get; set; }

        /// <summary>
        /// 用车要求
        /// </summary>
        [DataMember]
        public string VehicleRequire { get; set; }

        /// <summary>
        /// 车牌号码
        /// </summary>
        [DataMember]
        public string VehicleNo { get; set; }

        /// <summary>
        /// 乘坐人数
        /// </summary>
        [DataMember]
        public byte PassengerVolume { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public string Remark { get; set; }

        /// <summary>
        /// Only properties marked DataMember are sent over WCF because the class has DataContract.
        /// A new property needs the attribute to travel.
        /// </summary>
        [DataMember]
        public string VehicleType { get; set; }

        [DataMember]
        public string VehicleTypeName { get; set; }
    }

}
