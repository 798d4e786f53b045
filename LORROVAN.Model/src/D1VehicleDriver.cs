/*
 * Holds one driver record for data-contract serialization: the owning OrgID, personal details,
 * licence data, employment and wage, registration and status, and a remark. Each nullable field
 * (EquippedWay, WorkDate, PartyTime, LicenseBegDate, RegDate, DriverStatus, IsValid) has a
 * matching ShouldSerialize method that returns HasValue, so serializers honoring that pattern drop
 * the field when it is null.
 */
using System;
using System.Xml.Serialization;
using System.Transactions;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Runtime.Serialization;

namespace LORROVAN.Model
{
    /// <summary>
    /// 驾驶员对象
    /// </summary>
    [DataContract]
    public class D1VehicleDriver
    {
        /// <summary>
        /// DriverID is a plain string; no format or uniqueness is enforced here.
        /// </summary>
        [DataMember]
        public string DriverID { get; set; }

        /// <summary>
        /// 单位
        /// </summary>
        [DataMember]
        public string OrgID { get; set; }

        /// <summary>
        /// 驾驶员名称
        /// </summary>
        [DataMember]
        public string DriverName { get; set; }

        /// <summary>
        /// 编制方式
        /// </summary>
        [DataMember]
        public byte? EquippedWay { get; set; }
        /// <summary>
        /// Returns EquippedWay.HasValue; a stored 0 is still a value and is written, only null is
        /// omitted.
        /// </summary>
        public bool ShouldSerializeEquippedWay() { return EquippedWay.HasValue; }

        /// <summary>
        /// 性别
        /// </summary>
        [DataMember]
        public string Sex { get; set; }

        /// <summary>
        /// 户籍地
        /// </summary>
        [DataMember]
        public string Hometown { get; set; }

        /// <summary>
        /// 身份证号
        /// </summary>
        [DataMember]
        public string IDNumber { get; set; }

        /// <summary>
        /// A null WorkDate stays out of output through the method below; any date, including
        /// DateTime.MinValue, is written.
        /// </summary>
        [DataMember]
        public DateTime? WorkDate { get; set; }
        public bool ShouldSerializeWorkDate() { return WorkDate.HasValue; }

        /// <summary>
        /// 入党时间
        /// </summary>
        [DataMember]
        public DateTime? PartyTime { get; set; }
        public bool ShouldSerializePartyTime() { return PartyTime.HasValue; }

        /// <summary>
        /// 驾驶证类型
        /// </summary>
        [DataMember]
        public string LicenseType { get; set; }

        /// <summary>
        /// 驾驶证编号
        /// </summary>
        [DataMember]
        public string LicenseNo { get; set; }

        /// <summary>
        /// 发证日期
        /// </summary>
        [DataMember]
        public DateTime? LicenseBegDate { get; set; }
        public bool ShouldSerializeLicenseBegDate() { return LicenseBegDate.HasValue; }

        /// <summary>
        /// 家庭地址
        /// </summary>
        [DataMember]
        public string Address { get; set; }

        /// <summary>
        /// 契合同
        /// </summary>
        [DataMember]
        public string Contract { get; set; }

        /// <summary>
        /// 雇佣
        /// </summary>
        [DataMember]
        public bool IsEmploye { get; set; }

        /// <summary>
        /// 工资
        /// </summary>
        [DataMember]
        public decimal Wage { get; set; }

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
        /// RegDate and the Registrar string are independent; a registrar can be set while the date
        /// is null and left out.
        /// </summary>
        public bool ShouldSerializeRegDate() { return RegDate.HasValue; }

        /// <summary>
        /// 状态
        /// </summary>
        [DataMember]
        public byte? DriverStatus { get; set; }
        /// <summary>
        /// DriverStatus is a byte code, so its range is 0 to 255; no meaning of the codes is given
        /// here.
        /// </summary>
        public bool ShouldSerializeDriverStatus() { return DriverStatus.HasValue; }

        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public string Remark { get; set; }

        /// <summary>
        /// IsValid is tri-state: true, false, or null, and only null is left out by the method that
        /// follows.
        /// </summary>
        [DataMember]
        public bool? IsValid { get; set; }
        public bool ShouldSerializeIsValid() { return IsValid.HasValue; }
    }

}
