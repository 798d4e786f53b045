using System.Xml.Serialization;

namespace JalriMex.AuthorizationObject
{
    /// <summary>
    /// Values through OtherOutsideCost are implicit from 0, and Country is pinned at 31, after
    /// which numbering runs on to 36. BizDept is 37 and ApproveIdea is 30, so ApproveIdea falls
    /// inside the implicit run. Inserting a member before Country shifts every implicit value.
    /// </summary>
    public enum ResourceType
    {
        /// <summary>
        /// 组织机构
        /// </summary>
        Organization,

        /// <summary>
        /// 员工
        /// </summary>
        Employee,
        
        /// <summary>
        /// 用户
        /// </summary>
        User,

        /// <summary>
        /// 功能项
        /// </summary>
        Function,

        /// <summary>
        /// 岗位
        /// </summary>
        Duty,

        /// <summary>
        /// 业务类型
        /// </summary>
        BusinessType,

        /// <summary>
        /// 工作流模板
        /// </summary>
        WorkFlowTemplate,

        /// <summary>
        /// 活动模板
        /// </summary>
        TaskTemplate,

        /// <summary>
        /// 工作流实例
        /// </summary>
        WorkFlowInstance,

        /// <summary>
        /// 任务实例需要解除锁用
        /// </summary>
        TaskInstance,

        /// <summary>
        /// 资源类型
        /// </summary>
        ResourceType,

        /// <summary>
        /// 预算核算项
        /// </summary>
        IndicatorType,

        /// <summary>
        /// 预算指标
        /// </summary>
        Indicator,

        /// <summary>
        /// 表单模板
        /// </summary>
        FormTemplate,

        /// <summary>
        /// 表单实例
        /// </summary>
        FormInstance,

        /// <summary>
        /// 预算核算项
        /// </summary>
         FormIndicator,

		 /// <summary>
		 /// 机构岗位
		 /// </summary>
		 OrgDuty,

		 /// <summary>
		 /// 部门
		 /// </summary>
		 Dept,

		 /// <summary>
		 /// 项目
		 /// </summary>
		 Project,

		 /// <summary>
		 /// 法人机构
		 /// </summary>
		 Corporation,

		 /// <summary>
		 /// 费用计算单元
		 /// </summary>
		 CalcUnit,

         /// <summary>
         /// 预算核算项
         /// </summary>
         BudgeIndicator,

         /// <summary>
         /// 出差业务--出差类型
         /// </summary>
         VisitPurpose,

         /// <summary>
         /// 出差业务--出差类型
         /// </summary>
         TravelExpense,

         /// <summary>
         /// 洲
         /// </summary>
         Continent,

         /// <summary>
         /// 出差职级
         /// </summary>
         ClassLevel,

         /// <summary>
         /// 证件类型-护照
         /// </summary>
         Passport,

         /// <summary>
         /// 结算方式
         /// </summary>
         SettlementMode,

         /// <summary>
         /// 交通工具
         /// </summary>
         TransportMode,

         /// <summary>
         /// 公杂费
         /// </summary>
         OtherOutsideCost,

         /// <summary>
         /// 国家
         /// </summary>
         Country = 31,

         /// <summary>
         /// 币种
         /// </summary>
         Currency,

         /// <summary>
         /// 费用项目列表
         /// </summary>
         ExpenseItemList,

         /// <summary>
         /// 费用项目明细
         /// </summary>
         ExpenseItemDetai,

         /// <summary>
         /// 辅助核算类别
         /// </summary>
         AssSort,

         /// <summary>
         /// 合同度汇总方式
         /// </summary>
         HTDJFS,

         /// <summary>
         /// 现金流项目
         /// </summary>
         XJLL = 101,

         /// <summary>
         /// 银行名称
         /// </summary>
         YHMC = 102,

         /// <summary>
         /// 客户往来
         /// </summary>
         KHWL = 103,

         /// <summary>
         /// 辅助业务类型
         /// </summary>
         YWLB = 104,

         /// <summary>
         /// 商品类型
         /// </summary>
         SPLB = 105,

         /// <summary>
         /// 在岗岗差
         /// </summary>
         ZGXC = 106,

         /// <summary>
         /// 职系类别
         /// </summary>
         ZXLB = 107,

         /// <summary>
         /// 专家委员会
         /// </summary>
         ZJBD = 108,

         /// <summary>
         /// 管理费用
         /// </summary>
         GLFY = 109,

         /// <summary>
         /// 项目核算
         /// </summary>
         XMHS = 111,

         /// <summary>
         /// 投资核算（项目）
         /// </summary>
         TZHS_XM = 116,

         /// <summary>
         /// 投资核算（成本费用）
         /// </summary>
         TZHS_CBFY = 117,

         /// <summary>
         /// 部门
         /// </summary>
         FYXZ_EJ = 202,

         /// <summary>
         /// 区域类别
         /// </summary>
         Region1 = 1001,

         /// <summary>
         /// 行政区划
         /// </summary>
         Region2 = 1002,

         /// <summary>
         /// 计划地区
         /// </summary>
         Region3 = 1003,

         /// <summary>
         /// 客户
         /// </summary>
         Customer = 1004,

         /// <summary>
         /// 经费来源
         /// </summary>
         JFLY = 1005,

         /// <summary>
         /// 项目类型
         /// </summary>
         XMLX = 1006,

         /// <summary>
         /// 职称类别
         /// </summary>
         ZZLB = 1007,

         /// <summary>
         /// 所有组织机构
         /// </summary>
         AllOrganization = 1008,

         /// <summary>
         /// 机构员工
         /// </summary>
         OrgEmployee = 1009,

         /// <summary>
         /// 辅助核算
         /// </summary>
         AsstDept = 1010,

         /// <summary>
         /// 仓储申请
         /// </summary>
         CCSQ = 1011,

         /// <summary>
         /// 合同类别
         /// </summary>
         V1HTLB = 1012,

         /// <summary>
         /// 机构代码码
         /// </summary>
         JGDBM = 1019,

         /// <summary>
         /// 科研档次
         /// </summary>
         Region4 = 1088,

         /// <summary>
         /// 项目分类
         /// </summary>
         Region6 = 1089,

         /// <summary>
         /// 地震危害性分区
         /// </summary>
         Region7 = 1090,

         /// <summary>
         ///高校分支
         /// </summary>
         GSFZ = 1111,

         /// <summary>
         ///主查微服务使用，根据登录人得到所属部门的所有用户
         /// </summary>
         DepartAuthorUser = 1112,

         /// <summary>
         ///投资方式
         /// </summary>
         V1TZXMXZ = 1113,

         /// <summary>
         ///投资资金来源
         /// </summary>
         V1TZZJLY = 1114,

         /// <summary>
         ///投资工程
         /// </summary>
         V1TZGC = 1115,

         /// <summary>
         ///融资担保方式
         /// </summary>
         V1RZDBFS = 1116,

         /// <summary>
         ///融资担保类型
         /// </summary>
         V1RZDBLX = 1117,

         /// <summary>
         ///收款合同科目
         /// </summary>
         SKHTKM = 1200,

         /// <summary>
         ///付款合同科目
         /// </summary>
         FKHTKM = 1201,

         /// <summary>
         /// 职级
         /// </summary>
         PositionLevel = 1202,

         /// <summary>
         /// 地区类型
         /// </summary>
         RegionSort = 1203,

         /// <summary>
         /// 当前授权用户的对应部门员工
         /// </summary>
         UserAuthorDeptEmp = 1204,

         /// <summary>
         /// 差旅费报销科目
         /// </summary>
         CLFBXKM = 1205,

         /// <summary>
         /// 当前机构下的部门和人员
         /// </summary>
         DeptEmp = 1206,

         /// <summary>
         /// 限额费用报销
         /// </summary>
         XEFYBX = 1207,

         /// <summary>
         /// 费用报销标准
         /// </summary>
         ExpenseStand = 1208,

         /// <summary>
         /// 整笔会议费
         /// </summary>
         ZBHYF = 9999,

         /// <summary>
         /// 业务部门受权
         /// </summary>
         BizDept = 37,

         /// <summary>
         /// 意见版式
         /// </summary>
         ApproveIdea = 30,

        /// <summary>
        /// 表单数据维护分组，多条数据的明细
        /// </summary>
        FormItemGroup = -1
    }
}
