using System;
using System.Xml.Serialization;
using System.Transactions;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Runtime.Serialization;

namespace LORROVAN.Model
{
    /// <summary>
    /// 行驶公里登记对象
    /// </summary>
    [DataContract]
    public class D1VehicleMileage
    {
        /// <summary>
        /// ID
        /// </summary>
        [DataMember]
        public string VehicleMileageID { get; set; }

        /// <summary>
        /// 单位
        /// </summary>
        [DataMember]
        public string OrgID { get; set; }

        /// <summary>
        /// 登记人
        /// </summary>
        [DataMember]
        public string Registrar { get; set; }

        /// <summary>
        /// 申报日期
        /// </summary>
        [DataMember]
        public DateTime? RegDate { get; set; }
        /// <summary>
        /// Omits the element when RegDate is null.
        /// </summary>
        public bool ShouldSerializeRegDate() { return RegDate.HasValue; }

        /// <summary>
        /// 年月
        /// </summary>
        [DataMember]
        public string RegMonth { get; set; }

        /// <summary>
        /// 车牌号码
        /// </summary>
        [DataMember]
        public string VehicleID { get; set; }

        /// <summary>
        /// 起始里程
        /// </summary>
        [DataMember]
        public int MileageBegin { get; set; }

        /// <summary>
        /// 结束里程
        /// </summary>
        [DataMember]
        public int MileageEnd { get; set; }

        /// <summary>
        /// 品牌型号
        /// </summary>
        [DataMember]
        public string BrandModel { get; set; }

        /// <summary>
        /// 编制方式
        /// </summary>
        [DataMember]
        public byte? EquippedWay { get; set; }
        /// <summary>
        /// Omits EquippedWay from XML when null.
        /// </summary>
        public bool ShouldSerializeEquippedWay() { return EquippedWay.HasValue; }

        /// <summary>
        /// 车辆编号
        /// </summary>
        [DataMember]
        public string VehicleNo { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public string Remark { get; set; }
    }

}
