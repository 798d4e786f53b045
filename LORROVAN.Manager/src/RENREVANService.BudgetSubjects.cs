/*
 * Runs vehicle disposal, vehicle usage, vehicle report and budget-subject operations against
 * stored procedures through DatabaseService. Read methods build arrays of input parameters and
 * either map rows to model lists with ExecuteReader or return raw DataTables. Write methods send a
 * whole record or collection as one XML string: the vehicle saves serialize it and run one
 * procedure inside ExecuteTransaction, the duty edit serializes and calls ExecuteNonQuery, and the
 * budget-info saves take XML already built by the caller. Failures are handled three ways: the
 * vehicle saves let exceptions propagate, the duty edit and delete throw a new Exception with only
 * the message, and the budget-info saves return a failed ResponseMsg.
 */
using System;
using System.Collections.Generic;
using System.Data;
using JalriMex.BPM.DataAccess.Common;
using LORROVAN.Model;

namespace LORROVAN.Manager
{
    /// <summary>
    /// 车辆管理/预算科目管理
    /// </summary>
    public partial class RENREVANService : IRENREVANService
    {
        /// <summary>
        /// 车辆处置
        /// </summary>
        /// <param name="OrgID">单位ID</param>
        /// <param name="BegDate">开始日期</param>
        /// <param name="EndDate">结束日期</param>
        /// <param name="VehicleNo">车辆名称</param>
        /// <param name="DisposeType">处置类型</param>
        /// <returns></returns>
        public IEnumerable<D1VehicleDispose> GetPD1VehicleDisposeGet(string OrgID, string BegDate, string EndDate, string VehicleNo, string DisposeType)
        {
            // The method does no checking of its own; all five strings, dates included, reach
            // PD1VehicleDisposeGet as given, null or empty.
            IList<ParameterBase> parms = new[]
				{
				    new DefaultParameter { Name = "@OrgID", Direction = Direction.Input, Value = OrgID },
					new DefaultParameter { Name = "@BegDate", Direction = Direction.Input, Value = BegDate },
					new DefaultParameter { Name = "@EndDate", Direction = Direction.Input, Value = EndDate },
					new DefaultParameter { Name = "@VehicleNo", Direction = Direction.Input, Value = VehicleNo },
                    new DefaultParameter { Name = "@DisposeType", Direction = Direction.Input, Value = DisposeType}
				};
            // ExecuteReader maps each result row onto a D1VehicleDispose, and the list is handed
            // back as the IEnumerable.
            IList<D1VehicleDispose> ReList = DatabaseService.ExecuteReader<D1VehicleDispose>("PD1VehicleDisposeGet", parms);
            return ReList;
        }

        /// <summary>
        /// 车辆处置  新增
        /// </summary>
        /// <param name="Dtl"></param>
        /// <returns></returns>

        public bool UpdateOrAddPD1VehicleDispose(IEnumerable<D1VehicleDispose> Dtl)
        {
            // ExecuteTransaction takes a list of procedure-name and parameter pairs; here the list
            // holds one entry, so the transaction wraps a single procedure call and its bool is
            // the method's result.
            IList<KeyValuePair<string, IList<ParameterBase>>> sqlAndParametersList = new List<KeyValuePair<string, IList<ParameterBase>>>();

            // The whole collection becomes one XML document, so new and changed rows travel
            // together in one parameter and this method never separates inserts from updates.
            string xml = Utility.Serializer<D1VehicleDispose>(Dtl);   // to xml
            IList<ParameterBase> parms = new[]
				{
					new DefaultParameter { Name = "@xml", Direction = Direction.Input, Value = xml }
				};
            // The procedure name is the key of the pair and the one-parameter array is its value.
            sqlAndParametersList.Add(new KeyValuePair<string, IList<ParameterBase>>("PD1VehicleDisposeUpdate", parms));
            return DatabaseService.ExecuteTransaction(sqlAndParametersList);
        }

        /// <summary>
        /// 车辆使用情况
        /// </summary>
        /// <param name="OrgID">单位ID</param>
        /// <param name="BegDate">开始日期</param>
        /// <param name="EndDate">结束日期</param>
        /// <param name="VehicleNo">车辆名称</param>
        /// <returns></returns>
        public IEnumerable<D1VehicleUsage> GetPD1VehicleUsageGet(string OrgID, string BegDate, string EndDate, string VehicleNo)
        {
            // Same shape as the disposal query but with four inputs and no disposal type.
            IList<ParameterBase> parms = new[]
				{
				    new DefaultParameter { Name = "@OrgID", Direction = Direction.Input, Value = OrgID },
					new DefaultParameter { Name = "@BegDate", Direction = Direction.Input, Value = BegDate },
					new DefaultParameter { Name = "@EndDate", Direction = Direction.Input, Value = EndDate },
					new DefaultParameter { Name = "@VehicleNo", Direction = Direction.Input, Value = VehicleNo }
				};
            // Rows are mapped onto D1VehicleUsage and returned as the list.
            IList<D1VehicleUsage> ReList = DatabaseService.ExecuteReader<D1VehicleUsage>("PD1VehicleUsageGet", parms);
            return ReList;
        }

        /// <summary>
        /// 车辆使用情况  新增修改
        /// </summary>
        /// <param name="Dtl"></param>
        /// <returns></returns>

        public bool UpdateOrAddPD1VehicleUsage(IEnumerable<D1VehicleUsage> Dtl)
        {
            // As in the disposal save, a one-entry list makes ExecuteTransaction run a single
            // procedure.
            IList<KeyValuePair<string, IList<ParameterBase>>> sqlAndParametersList = new List<KeyValuePair<string, IList<ParameterBase>>>();

            // Every usage row is carried in this one XML string.
            string xml = Utility.Serializer<D1VehicleUsage>(Dtl);   // to xml
            IList<ParameterBase> parms = new[]
				{
					new DefaultParameter { Name = "@xml", Direction = Direction.Input, Value = xml }
				};
            // PD1VehicleUsageUpdate receives the XML as its only parameter.
            sqlAndParametersList.Add(new KeyValuePair<string, IList<ParameterBase>>("PD1VehicleUsageUpdate", parms));
            return DatabaseService.ExecuteTransaction(sqlAndParametersList);
        }


        /// <summary>
        /// 车辆报表报表
        /// </summary>
        /// <param name="OrgID">单位ID</param>
        /// <param name="BegDate">开始日期</param>
        /// <param name="EndDate">结束日期</param>
        /// <param name="VehicleNo">车辆名称</param>
        /// <param name="EquippedWay_DisposeType_VehicleUsage">车辆配置方式，按车辆处置方式，按车辆使用情况</param>
        /// <param name="VehicleType">车辆类型</param>
        /// <param name="UseOrgID">车辆使用单位</param>
        /// <returns></returns>
        public DataTable GetPD1ReportOfAllVehicles(string OrgID, string BegDate, string EndDate, string VehicleNo, string EquippedWay_DisposeType_VehicleUsage, string UseOrgID, string VehicleType, string Type)
        {
            // The fifth parameter's name comes from Type: with Type "DisposeType" it is
            // "@DisposeType" and carries the EquippedWay_DisposeType_VehicleUsage value, so each
            // report procedure gets that value under its own parameter name.
            IList<ParameterBase> parms = new[]
				{
				    new DefaultParameter { Name = "@OrgID", Direction = Direction.Input, Value = OrgID },
					new DefaultParameter { Name = "@BegDate", Direction = Direction.Input, Value = BegDate },
					new DefaultParameter { Name = "@EndDate", Direction = Direction.Input, Value = EndDate },
					new DefaultParameter { Name = "@VehicleNo", Direction = Direction.Input, Value = VehicleNo },
                    new DefaultParameter { Name = "@"+Type, Direction = Direction.Input, Value = EquippedWay_DisposeType_VehicleUsage },
                    new DefaultParameter { Name = "@UseOrgID", Direction = Direction.Input, Value = UseOrgID },
                    new DefaultParameter { Name = "@VehicleType", Direction = Direction.Input, Value = VehicleType }
				};
            // Type also picks the procedure, matched case-sensitively: "EquippedWay" runs
            // PD1ReportOfAllVehicles, "DisposeType" runs PD1ReportOfVehicleChange, "VehicleUsage"
            // runs PD1ReportOfSpecialVehicles, all with the same parms array.
            switch (Type)
            {
                case "EquippedWay":
                    DataTable ReList = DatabaseService.ExecuteDataTable("PD1ReportOfAllVehicles", parms);
                    return ReList;
                case "DisposeType":
                    DataTable ReList2 = DatabaseService.ExecuteDataTable("PD1ReportOfVehicleChange", parms);
                    return ReList2;
                case "VehicleUsage":
                    DataTable ReList3 = DatabaseService.ExecuteDataTable("PD1ReportOfSpecialVehicles", parms);
                    return ReList3;

            }
            // Any other Type, null included, makes no database call and returns null, so callers
            // must handle a null table.
            return null;




        }



        #region 预算科目设置

        /// <summary>
        /// 预算科目设置---业主
        /// </summary>
        /// <returns></returns>
        public IEnumerable<BudgeMainDuty> GetBudgeMainDutyList(string budgeIndicatorID, string UserId)
        {
            // The indicator ID and user ID go in as @p_BudgeIndicatorID and @p_UserID.
            IList<ParameterBase> parms = new[]
				{
				    new DefaultParameter { Name = "@p_BudgeIndicatorID", Direction = Direction.Input, Value = budgeIndicatorID },
                    new DefaultParameter { Name = "@p_UserID", Direction = Direction.Input, Value = UserId }				
				};
            // Rows from P1BudgeDutyGet are mapped onto BudgeMainDuty.
            return DatabaseService.ExecuteReader<BudgeMainDuty>("P1BudgeDutyGet", parms);
        }
        /// <summary>
        /// 预算科目设置，业主编辑操作
        /// </summary>
        /// <param name="budgeMainDuty"></param>
        /// <returns></returns>
        public bool EditBudgeMainDuty(LORROVAN.Model.BudgeMainDuty budgeMainDuty)
        {
            // Because the catch block always throws, the method can only return true or throw;
            // false is never returned.
            bool isEdit = false;
            try
            {
                // A single BudgeMainDuty is serialized, unlike the collection-based vehicle saves.
                string xml = Utility.Serializer<LORROVAN.Model.BudgeMainDuty>(budgeMainDuty);   // to xml 

                IList<ParameterBase> parms = new[]
				{
					new DefaultParameter { Name = "@xml", Direction = Direction.Input, Value = xml }
				};
                // The affected-row count is ignored, so success means only that no exception was
                // thrown.
                DatabaseService.ExecuteNonQuery("P1BudgeDutyUpdate", parms);
                isEdit = true;
            }
            catch (Exception e)
            {
                isEdit = false;
                // The new Exception keeps only the message; the original exception type and stack
                // trace are not passed on.
                throw new Exception(e.Message);
            }
            return isEdit;
        }

        public bool DelBudgeMainDuty(string DelID)
        {
            bool isDel = false;
            try
            {

                IList<ParameterBase> parms = new[]
				{
					new DefaultParameter { Name = "@DeleteIDs", Direction = Direction.Input, Value = DelID }
				};
                DatabaseService.ExecuteNonQuery("P1BudgeDutyDelete", parms);
                isDel = true;
            }
            catch (Exception e)
            {
                isDel = false;
                // Same rethrow as the edit method, keeping only the message.
                throw new Exception(e.Message);
            }
            return isDel;
        }
        /// <summary>
        /// 预算科目设置----采集人
        /// </summary>
        /// <param name="pid"></param>
        /// <param name="UserID"></param>
        /// <param name="SortType"></param>
        /// <returns></returns>
        public IEnumerable<BudgeIndicatorChild> GetBudgeIndicatorProc(string pid, string UserID, string SortType)
        {
            // The parent item ID, user ID and sort type are all passed as given to
            // P1GetItemByPItemId.
            IList<ParameterBase> parms = new[]
				{
					new DefaultParameter { Name = "@p_PItemID", Direction = Direction.Input, Value = pid },
                    new DefaultParameter { Name = "@p_UserID", Direction = Direction.Input, Value =UserID },
                    new DefaultParameter { Name = "@p_SortType", Direction = Direction.Input, Value = SortType }
				};
            return DatabaseService.ExecuteReader<BudgeIndicatorChild>("P1GetItemByPItemId", parms);
        }

        /// <summary>
        /// 添加预算科目
        /// </summary>
        /// <param name="BudgetInfoXML"></param>
        /// <returns></returns>
        public ResponseMsg SaveBudgetInfo(string BudgetInfoXML)
        {
            // The caller supplies finished XML, so the XML's shape is set outside this method and
            // no Utility.Serializer call happens here.
            DefaultParameter[] parms = new[]
				{
					new DefaultParameter { Name = "@XML", Direction = Direction.Input, Value = BudgetInfoXML }
				};

            try
            {
                DatabaseService.ExecuteNonQuery("P1AddBudgeIndicator", parms);
                // No fields are set on the success response, so its success and msg values come
                // from ResponseMsg's own defaults.
                return new ResponseMsg();
            }
            catch (Exception e)
            {
                // Errors are turned into a response with success false and the exception message
                // instead of being thrown, so callers must check success rather than catch.
                return new ResponseMsg()
                {
                    success = false,
                    msg = e.Message,
                };
            }
        }
        /// <summary>
        /// 预算更新保存
        /// </summary>
        /// <param name="BudgetInfoXML"></param>
        /// <returns></returns>
        public ResponseMsg EditBudgetInfo(string BudgetInfoXML)
        {
            // Same pattern as SaveBudgetInfo, differing only in the procedure called.
            DefaultParameter[] parms = new[]
				{
					new DefaultParameter { Name = "@XML", Direction = Direction.Input, Value = BudgetInfoXML }
				};

            try
            {
                // P1UpdateBudgeIndicator receives the caller's XML unchanged.
                DatabaseService.ExecuteNonQuery("P1UpdateBudgeIndicator", parms);
                return new ResponseMsg();
            }
            catch (Exception e)
            {
                // A failure returns success false with the message, as in the add path.
                return new ResponseMsg()
                {
                    success = false,
                    msg = e.Message,
                };
            }

        }


        /// <summary>
        /// 获取字段对应的所依赖库--2014-10-24
        /// </summary>
        /// <param name="formTemplateItemID"></param>
        /// <returns></returns>
        public DataTable GetS1Ref_FormItemRefMain(string formTemplateItemID)
        {
            // The form template item ID is the only input, and the result comes back as an untyped
            // DataTable.
            IList<ParameterBase> parms = new[]
				{
					new DefaultParameter { Name = "@p_FormTemplateItemID", Direction = Direction.Input, Value = formTemplateItemID }
				};
            return DatabaseService.ExecuteDataTable("PS1Ref_FormItemRefMainGet", parms);
        }

        /// <summary>
        /// 获取表里的引用--2014-10-24
        /// </summary>
        /// <param name="formRefID"></param>
        /// <param name="refID"></param>
        /// <returns></returns>
        public DataTable GetS1Ref_FormRefAttr(string formRefID, string refID)
        {
            // Two inputs, the form reference ID and the reference ID, are sent to
            // PS1Ref_FormRefAttrGet.
            IList<ParameterBase> parms = new[]
				{
					new DefaultParameter { Name = "@p_FormRefID", Direction = Direction.Input, Value = formRefID },
                    new DefaultParameter { Name = "@P_RefID", Direction = Direction.Input, Value = refID }
				};
            // Columns of the returned DataTable are whatever the procedure selects; no model
            // mapping is done.
            return DatabaseService.ExecuteDataTable("PS1Ref_FormRefAttrGet", parms);
        }
        #endregion

    }
}
