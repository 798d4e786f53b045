using System;
using System.Runtime.Serialization;

namespace LORROVAN.Model
{
    /// <summary>
    /// Vehicle register record, carried both by DataContractSerializer and by XmlSerializer; the
    /// ShouldSerialize methods below only affect XmlSerializer.
    /// </summary>
    [DataContract]
    public class D1Vehicle
    {

        /// <summary>
        /// 车辆ID
        /// </summary>
        [DataMember]
        public string VehicleID { get; set; }

        /// <summary>
        /// 组织ID
        /// </summary>
        [DataMember]
        public string OrgID { get; set; }

        /// <summary>
        /// 车牌号
        /// </summary>
        [DataMember]
        public string VehicleNo { get; set; }

        /// <summary>
        /// 车辆类型
        /// </summary>
        [DataMember]
        public string VehicleType { get; set; }

        /// <summary>
        /// 车辆类型名
        /// </summary>
        [DataMember]
        public string VehicleTypeName { get; set; }

        /// <summary>
        /// 品牌型号
        /// </summary>
        [DataMember]
        public string VehicleBrand { get; set; }

        /// <summary>
        /// 型号
        /// </summary>
        [DataMember]
        public string VehicleModel { get; set; }

        /// <summary>
        /// 是否进口
        /// </summary>
        [DataMember]
        public bool IsImport { get; set; }

        /// <summary>
        /// 乘坐人数
        /// </summary>
        [DataMember]
        public byte PassengerVolume { get; set; }

        /// <summary>
        /// 识别码
        /// </summary>
        [DataMember]
        public string VIN { get; set; }

        /// <summary>
        /// 发动机号
        /// </summary>
        [DataMember]
        public string EngineeNo { get; set; }

        /// <summary>
        /// 排量
        /// </summary>
        [DataMember]
        public decimal DeliveryCapacity { get; set; }

        /// <summary>
        /// 功率
        /// </summary>
        [DataMember]
        public Int16 VehiclePower { get; set; }

        /// <summary>
        /// 规格
        /// </summary>
        [DataMember]
        public string Specification { get; set; }

        /// <summary>
        /// 载重量
        /// </summary>
        [DataMember]
        public decimal Tonnage { get; set; }

        /// <summary>
        /// 总重量
        /// </summary>
        [DataMember]
        public Int32 TotalMass { get; set; }

        /// <summary>
        /// 车辆使用状态
        /// </summary>
        [DataMember]
        public byte VehicleStatus { get; set; }

        /// <summary>
        /// 车辆用途
        /// </summary>
        [DataMember]
        public string VehicleUsage { get; set; }

        /// <summary>
        /// 车辆用途名
        /// </summary>
        [DataMember]
        public string VehicleUsageName { get; set; }

        /// <summary>
        /// 车辆装备方式
        /// </summary>
        [DataMember]
        public byte EquippedWay { get; set; }

        /// <summary>
        /// 租赁起始日
        /// </summary>
        [DataMember]
        public DateTime? LeaseBegDate { get; set; }

        /// <summary>
        /// XmlSerializer calls ShouldSerialize + property name by convention, so a null lease start
        /// date writes no element at all instead of an xsi:nil one. Renaming the property without
        /// renaming this method silently drops the rule.
        /// </summary>
        public bool ShouldSerializeLeaseBegDate()
        {
            return LeaseBegDate.HasValue;
        }

        /// <summary>
        /// 租赁结束日
        /// </summary>
        [DataMember]
        public DateTime? LeaseEndDate { get; set; }

        /// <summary>
        /// Omits the element when the lease end date is null; the pattern holds for every nullable
        /// date in this class.
        /// </summary>
        public bool ShouldSerializeLeaseEndDate()
        {
            return LeaseEndDate.HasValue;
        }

        /// <summary>
        /// 月租金
        /// </summary>
        [DataMember]
        public decimal LeaseMoney { get; set; }

        /// <summary>
        /// 购车日期
        /// </summary>
        [DataMember]
        public DateTime? BoughtDate { get; set; }

        /// <summary>
        /// A missing purchase date is left out of the XML rather than written as empty.
        /// </summary>
        public bool ShouldSerializeBoughtDate()
        {
            return BoughtDate.HasValue;
        }

        /// <summary>
        /// 购车款
        /// </summary>
        [DataMember]
        public decimal BoughtMoney { get; set; }

        /// <summary>
        /// 下次年检日期
        /// </summary>
        [DataMember]
        public DateTime? NextExamDate { get; set; }

        /// <summary>
        /// Leaves the next inspection date out of the XML when it is not set.
        /// </summary>
        public bool ShouldSerializeNextExamDate()
        {
            return NextExamDate.HasValue;
        }

        /// <summary>
        /// 保险起始日
        /// </summary>
        [DataMember]
        public DateTime? InsrcBegDate { get; set; }

        /// <summary>
        /// Leaves the insurance start date out of the XML when it is null.
        /// </summary>
        public bool ShouldSerializeInsrcBegDate()
        {
            return InsrcBegDate.HasValue;
        }

        /// <summary>
        /// 保险截止日
        /// </summary>
        [DataMember]
        public DateTime? InsrcEndDate { get; set; }

        /// <summary>
        /// Leaves the insurance end date out of the XML when it is null.
        /// </summary>
        public bool ShouldSerializeInsrcEndDate()
        {
            return InsrcEndDate.HasValue;
        }

        /// <summary>
        /// 是否贷款购车
        /// </summary>
        [DataMember]
        public bool IsLoan { get; set; }

        /// <summary>
        /// 登记日期
        /// </summary>
        [DataMember]
        public DateTime? RegDate { get; set; }

        /// <summary>
        /// Leaves the registration date out of the XML when it is null. Non-nullable members such
        /// as LeaseMoney are always written, with 0 when unset.
        /// </summary>
        public bool ShouldSerializeRegDate()
        {
            return RegDate.HasValue;
        }

        /// <summary>
        /// 登记人
        /// </summary>
        [DataMember]
        public string Registrar { get; set; }

        /// <summary>
        /// 登记机构ID
        /// </summary>
        [DataMember]
        public string RegOrgID { get; set; }

        /// <summary>
        /// 登记机构名
        /// </summary>
        [DataMember]
        public string RegOrgName { get; set; }

        /// <summary>
        /// 车辆所属机构
        /// </summary>
        [DataMember]
        public string OwnOrgID { get; set; }

        /// <summary>
        /// 车辆所属机构名
        /// </summary>
        [DataMember]
        public string OwnOrgName { get; set; }

        /// <summary>
        /// 车辆使用机构
        /// </summary>
        [DataMember]
        public string UseOrgID { get; set; }

        /// <summary>
        /// 车辆使用机构
        /// </summary>
        [DataMember]
        public string UseOrgName { get; set; }

        /// <summary>
        /// 是否超标
        /// </summary>
        [DataMember]
        public bool IsOverProof { get; set; }

        /// <summary>
        /// 行驶证照片
        /// </summary>
        [DataMember]
        public string DrivingLicsPic { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public string Remark { get; set; }

        /// <summary>
        /// 是否有效
        /// </summary>
        [DataMember]
        public bool IsValid { get; set; }

        /// <summary>
        /// 项目组名称
        /// </summary>
        [DataMember]
        public string ProjectName { get; set; }

        /// <summary>
        /// 租赁公司
        /// </summary>
        [DataMember]
        public string LeaseCorp { get; set; }

    }
}
