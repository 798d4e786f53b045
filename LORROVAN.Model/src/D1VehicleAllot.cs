using System;
using System.Runtime.Serialization;

namespace LORROVAN.Model
{
    [DataContract]
    public class D1VehicleAllot
    {

        /// <summary>
        /// 车辆调度id
        /// </summary>
        [DataMember]
        public string VehicleAllotID { get; set; }

        /// <summary>
        /// 机构id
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
        /// XmlSerializer omits the element when RegDate is null.
        /// </summary>
        public bool ShouldSerializeRegDate()
        {
            return RegDate.HasValue;
        }

        /// <summary>
        /// 车辆id
        /// </summary>
        [DataMember]
        public string VehicleID { get; set; }

        /// <summary>
        /// 车牌号
        /// </summary>
        [DataMember]
        public string VehicleNo { get; set; }

        /// <summary>
        /// 调出机构Id
        /// </summary>
        [DataMember]
        public string AllotOutOrgID { get; set; }

        /// <summary>
        /// 调出机构名字
        /// </summary>
        [DataMember]
        public string AllotOutOrgName { get; set; }

        /// <summary>
        /// 调入机构Id
        /// </summary>
        [DataMember]
        public string AllotInOrgID { get; set; }

        /// <summary>
        /// 调入机构名字
        /// </summary>
        [DataMember]
        public string AllotInOrgName { get; set; }

        /// <summary>
        /// 调出人
        /// </summary>
        [DataMember]
        public string AllotOutMan { get; set; }

        /// <summary>
        /// 调入人
        /// </summary>
        [DataMember]
        public string AllotInMan { get; set; }

        /// <summary>
        /// 调度时间
        /// </summary>
        [DataMember]
        public DateTime AllotDate { get; set; }

        /// <summary>
        /// 车辆里程
        /// </summary>
        [DataMember]
        public int VehicleMileage { get; set; }

        /// <summary>
        /// 车辆状况
        /// </summary>
        [DataMember]
        public string VehicleCondition { get; set; }

        /// <summary>
        /// 批准文号
        /// </summary>
        [DataMember]
        public string AllotNo { get; set; }

        /// <summary>
        /// 车辆转交地点
        /// </summary>
        [DataMember]
        public string AllotAddr { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public string Remark { get; set; }

        /// <summary>
        /// 是否有效
        /// </summary>
        [DataMember]
        public bool? IsValid { get; set; }

        /// <summary>
        /// IsValid is nullable, and a null value is left out of the XML rather than written as
        /// false. AllotDate is not nullable and is always written.
        /// </summary>
        public bool ShouldSerializeIsValid()
        {
            return IsValid.HasValue;
        }
    }
}
