/*
 * Holds one vehicle disposal record: registrar and date, the vehicle's ID, plate number and model,
 * its owning and using organization names, and the disposal date, type and income. It also records
 * the transactor and remarks. Each of the three nullable values has a ShouldSerialize method that
 * returns HasValue. XmlSerializer follows this naming convention, so a null value produces no
 * element at all.
 */
using System;
using System.Runtime.Serialization;

namespace LORROVAN.Model
{
    /// <summary>
    /// DataContractSerializer does not call the ShouldSerialize methods, so it still writes a null
    /// nullable value, as a nil element.
    /// </summary>
    [DataContract]
    public class D1VehicleDispose
    {
        /// <summary>
        /// 车辆报废ID
        /// </summary>
        [DataMember]
        public string VehicleDisposeID
        { get; set; }

        /// <summary>
        /// 机构ID
        /// </summary>
        [DataMember]
        public string OrgID
        { get; set; }

        /// <summary>
        /// 登记人
        /// </summary>
        [DataMember]
        public string Registrar
        { get; set; }

        /// <summary>
        /// 登记日期
        /// </summary>
        [DataMember]
        public DateTime? RegDate
        { get; set; }

        /// <summary>
        /// For example, a null RegDate returns false and XmlSerializer skips the element, while any
        /// date returns true.
        /// </summary>
        public bool ShouldSerializeRegDate()
        { return RegDate.HasValue; }

        /// <summary>
        /// 车辆ID
        /// </summary>
        [DataMember]
        public string VehicleID
        { get; set; }

        /// <summary>
        /// 正式报废日期
        /// </summary>
        [DataMember]
        public DateTime? DisposeTime
        { get; set; }

        /// <summary>
        /// Same rule as for RegDate, applied to DisposeTime.
        /// </summary>
        public bool ShouldSerializeDisposeTime()
        { return DisposeTime.HasValue; }

        /// <summary>
        /// 报废类型
        /// </summary>
        [DataMember]
        public string DisposeType
        { get; set; }

        /// <summary>
        /// 报废收入
        /// </summary>
        [DataMember]
        public decimal? DisposeIncome
        { get; set; }

        /// <summary>
        /// Only null is skipped. A DisposeIncome of 0 has a value, so this returns true and 0 is
        /// written.
        /// </summary>
        public bool ShouldSerializeDisposeIncome()
        { return DisposeIncome.HasValue; }

        /// <summary>
        /// 经手人
        /// </summary>
        [DataMember]
        public string Transactor
        { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public string Remark
        { get; set; }

        /// <summary>
        /// 车牌号
        /// </summary>
        [DataMember]
        public string VehicleNo
        { get; set; }

        /// <summary>
        /// 型号
        /// </summary>
        [DataMember]
        public string VehicleModel
        { get; set; }

        /// <summary>
        /// 车辆使用机构
        /// </summary>
        [DataMember]
        public string UseOrgName
        { get; set; }

        /// <summary>
        /// 车辆所属机构
        /// </summary>
        [DataMember]
        public string OwnOrgName
        { get; set; }
    }
}
