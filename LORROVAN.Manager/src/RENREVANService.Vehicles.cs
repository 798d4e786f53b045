/*
 * Wraps the service's cost-dimension, batch-delete and vehicle operations as thin calls to stored
 * procedures. Each read method passes its string arguments unchanged as input parameters and
 * returns rows through DatabaseService, either as typed objects or as a DataTable. Each save
 * method turns its object or collection into one @xml string with Utility.Serializer, so the
 * serialized property names are what the procedure receives. The allotment, vehicle, driver and
 * mileage saves put their single procedure call in a list and pass it to ExecuteTransaction, while
 * MemberUpdate and the batch delete call ExecuteNonQuery directly.
 */
using System;
using System.Collections.Generic;

using LORROVAN.Model;

using JalriMex.AuthorizationObject;
using JalriMex.BPM.DataAccess.Common;
using System.Data;

namespace LORROVAN.Manager
{
    /// <summary>
    /// CRPC服务端NAS服务接口
    /// </summary>
    public partial class RENREVANService : IRENREVANService
    {
        # region 成本科目维度维护
        /// <summary>
        /// 成本科目维度增加或保存
        /// </summary>
        /// <param name="BudgeDimMember"></param>
        /// <returns></returns>
        public bool MemberUpdate(BudgeDimMember BudgeDimMember)
        {
            // mBool is returned only after the procedure call succeeds, because any failure
            // throws, so the method in practice returns true or throws.
            bool mBool = false;
            try
            {
                // The whole member becomes one XML string that the procedure reads its fields
                // from, so renaming or removing properties on BudgeDimMember changes what the
                // procedure receives.
                string mXml = Utility.Serializer(BudgeDimMember);


                IList<ParameterBase> mParameters = new[] { new DefaultParameter()
                { Name = "@xml", Direction = Direction.Input, Value = mXml}};

                // This is the only call in the class that passes a schema-qualified name; the
                // others pass bare procedure names.
                DatabaseService.ExecuteNonQuery("dbo.P1BudgeDimMemberUpdate", mParameters);
                mBool = true;
            }
            catch (Exception ex)
            {
                mBool = false;
                // Callers receive a plain Exception that carries only the original message, not
                // the original exception type.
                throw new Exception(ex.Message);
            }

            return mBool;
        }

        /// <summary>
        /// 成本科目维度获取
        /// </summary>
        /// <param name="BudgeDimID">维度ID</param>
        /// <param name="OnlyPath">是否只获取工作票项目  ：传入（'Y'或者'N')</param>
        /// <returns></returns>
        public IEnumerable<BudgeDimMember> GetP1BudgeDimMember(string BudgeDimID, string OnlyPath)
        {
            // OnlyPath is forwarded unchanged; the summary expects 'Y' or 'N', but no value is
            // checked here.
            IList<ParameterBase> mParameters = new[] { new DefaultParameter()
            { Name = "@BudgeDimID", Direction = Direction.Input, Value = BudgeDimID}
            ,new DefaultParameter()
            { Name = "@OnlyPath ", Direction = Direction.Input, Value = OnlyPath}};

            // The list comes straight from ExecuteReader, and this method neither sorts nor
            // filters it.
            return DatabaseService.ExecuteReader<BudgeDimMember>("P1BudgeDimMemberGet", mParameters);
        }

        /// <summary>
        /// 成本科目维度获取(根据父ID)
        /// </summary>
        /// <param name="BudgeDimID">维度ID</param>
        /// <param name="PID">父ID</param>
        /// <returns></returns>
        public IEnumerable<BudgeDimMember> GetBudgeDimMemberByPId(string BudgeDimID, string PID)
        {
            // Both the dimension ID and the parent ID go to the procedure as strings, so an empty
            // or null PID is forwarded as is.
            IList<ParameterBase> mParameters = new[] { new DefaultParameter()
            { Name = "@BudgeDimID", Direction = Direction.Input, Value = BudgeDimID}
            ,new DefaultParameter()
            { Name = "@p_PID ", Direction = Direction.Input, Value = PID}};

            return DatabaseService.ExecuteReader<BudgeDimMember>("P1GetBudgeDimMemberByPId", mParameters);
        }

        #endregion

        #region 批量删除
        /// <summary>
        /// 根据ID进行删除(可以批量删除)
        /// </summary>
        /// <param name="ProcedureName">需要执行的存储过程名字</param>
        /// <param name="ids">需要删除的IDS</param>
        /// <returns></returns>
        public bool TYDeleteProcedureInID(string ProcedureName, string ids)
        {
            // All IDs travel in one string parameter, and this method does not split, count or
            // check them, so the caller's list format must be one the chosen procedure accepts.
            IList<ParameterBase> mParameters = new[] { new DefaultParameter()
            { Name = "@DeleteIDs", Direction = Direction.Input, Value = ids}};

            // The caller chooses the procedure, so any procedure that takes a single @DeleteIDs
            // input can be run through this method.
            DatabaseService.ExecuteNonQuery(ProcedureName, mParameters);
            // True is returned without checking how many rows were removed; an error reaches the
            // caller only as an exception from ExecuteNonQuery.
            return true;
        }

        #endregion

        #region 车辆档案-PD1VehicleDictGet
        /// <summary>
        /// 根据部门获取车辆档案
        /// </summary>
        /// <returns></returns>
        public DataTable GetD1VehicleDictGet(string OrgID, string IsContainChild, string IsDispose, string VehicleType)
        {
            // The four filters are forwarded as strings without conversion, so IsContainChild and
            // IsDispose must already be in the form the procedure expects.
            IList<ParameterBase> mParameters = new[] { new DefaultParameter()
            { Name = "@OrgID", Direction = Direction.Input, Value = OrgID}
            ,new DefaultParameter()
            { Name = "@IsContainChild", Direction = Direction.Input, Value = IsContainChild}
            ,new DefaultParameter()
            { Name = "@IsDispose", Direction = Direction.Input, Value = IsDispose}
            ,new DefaultParameter()
            { Name = "@VehicleType", Direction = Direction.Input, Value = VehicleType}
            };

            // Because a DataTable is returned rather than typed objects, its columns follow
            // whatever PD1VehicleDictGet selects.
            DataTable mDtl = DatabaseService.ExecuteDataTable("PD1VehicleDictGet", mParameters);

            return mDtl;
        }

        #endregion

        #region 字典数据-P1GetDictItem

        /// <summary>
        /// 获取字典数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetP1GetDictItem(string DictSortID, string pID)
        {
            // DictSortID and pID are passed as given, with no defaulting for null or empty values.
            IList<ParameterBase> mParameters = new[] { new DefaultParameter()
            { Name = "@DictSortID", Direction = Direction.Input, Value = DictSortID}
            ,new DefaultParameter()
            { Name = "@pID", Direction = Direction.Input, Value = pID}
            };

            DataTable mDtl = DatabaseService.ExecuteDataTable("P1GetDictItem", mParameters);

            return mDtl;
        }

        #endregion

        #region 车辆调配

        #region 车辆调配-PD1VehicleAllotGet
        /// <summary>
        /// 获取车辆调配
        /// </summary>
        /// <returns></returns>
        public IEnumerable<D1VehicleAllot> GetPD1VehicleAllotGet(string OrgID, string BegDate, string EndDate, string VehicleNo)
        {
            // BegDate and EndDate are strings, so no date parsing happens here, and the procedure
            // receives exactly what the caller sent.
            IList<ParameterBase> mParameters = new[] { new DefaultParameter()
            { Name = "@OrgID", Direction = Direction.Input, Value = OrgID}
            ,new DefaultParameter()
            { Name = "@BegDate", Direction = Direction.Input, Value = BegDate}
            ,new DefaultParameter()
            { Name = "@EndDate", Direction = Direction.Input, Value = EndDate}
            ,new DefaultParameter()
            { Name = "@VehicleNo", Direction = Direction.Input, Value = VehicleNo}
            };

            IList<D1VehicleAllot> mDtl = DatabaseService.ExecuteReader<D1VehicleAllot>("PD1VehicleAllotGet", mParameters);

            // The IList from ExecuteReader is returned as IEnumerable, so callers can enumerate it
            // more than once without re-running the query.
            return mDtl;
        }

        #endregion

        #region 车辆调配-PD1VehicleAllotUpdate

        /// <summary>
        /// 车辆调配-添加或保存
        /// </summary>
        /// <returns></returns>
        public bool UpdateOrAddD1VehicleAllot(IEnumerable<D1VehicleAllot> Dtl)
        {
            // The batch pairs a procedure name with its parameters, which is the form
            // ExecuteTransaction takes, even though only one entry is added here.
            IList<KeyValuePair<string, IList<ParameterBase>>> mPossParameters = new List<KeyValuePair<string, IList<ParameterBase>>>();

            // The whole collection becomes one XML document, so all allotments in Dtl reach the
            // procedure in a single call, not one call per item.
            string mXml = Utility.Serializer(Dtl);

            IList<ParameterBase> mParameters = new[] 
                { new DefaultParameter()
                { Name = "@xml", Direction = Direction.Input, Value = mXml}
                };

            mPossParameters.Add(new KeyValuePair<string, IList<ParameterBase>>("PD1VehicleAllotUpdate", mParameters));

            // The bool from ExecuteTransaction is returned unchanged.
            return DatabaseService.ExecuteTransaction(mPossParameters);
        }

        #endregion

        #endregion

        #region 车辆信息

        #region 车辆信息-PD1VehicleGet

        /// <summary>
        /// 车辆信息
        /// </summary>
        /// <returns></returns>
        public IEnumerable<D1Vehicle> GetD1Vehicle(string EquippedWay, string OrgID
            , string BoughtBegDate, string BoughtEndDate
            , string RegOrgName, string VehicleNo)
        {
            // BoughtBegDate and BoughtEndDate are sent as @StartDate and @EndDate, so keep this
            // mapping when renaming either side.
            IList<ParameterBase> mParameters = new[] 
            { new DefaultParameter()
            { Name = "@EquippedWay", Direction = Direction.Input, Value = EquippedWay}
            ,new DefaultParameter()
            { Name = "@OrgID", Direction = Direction.Input, Value = OrgID}
            ,new DefaultParameter()
            { Name = "@StartDate", Direction = Direction.Input, Value = BoughtBegDate}
            ,new DefaultParameter()
            { Name = "@EndDate", Direction = Direction.Input, Value = BoughtEndDate}
            ,new DefaultParameter()
            { Name = "@RegOrgName", Direction = Direction.Input, Value = RegOrgName}
            ,new DefaultParameter()
            { Name = "@VehicleNo", Direction = Direction.Input, Value = VehicleNo}
            };

            // Rows are mapped to D1Vehicle by ExecuteReader, so the columns the procedure returns
            // must match the properties of D1Vehicle.
            IList<D1Vehicle> mDtl = DatabaseService.ExecuteReader<D1Vehicle>("PD1VehicleGet", mParameters);

            return mDtl;
        }

        #endregion

        #region 车辆信息-PD1VehicleUpdate
        /// <summary>
        /// 添加或修改车辆
        /// </summary>
        /// <returns></returns>
        public bool UpdateOrAddD1Vehicle(IEnumerable<D1Vehicle> Dtl)
        {
            // This follows the same pattern as the allotment save: one serialized collection and
            // one procedure in a single-entry batch.
            IList<KeyValuePair<string, IList<ParameterBase>>> mPossParameters = new List<KeyValuePair<string, IList<ParameterBase>>>();

            // For example, three vehicles in Dtl produce one XML string holding all three, which
            // is sent in one PD1VehicleUpdate call.
            string mXml = Utility.Serializer(Dtl);

            IList<ParameterBase> mParameters = new[] 
                { new DefaultParameter()
                { Name = "@xml", Direction = Direction.Input, Value = mXml}
                };

            mPossParameters.Add(new KeyValuePair<string, IList<ParameterBase>>("PD1VehicleUpdate", mParameters));

            // Whether a row is added or updated is left to the procedure, because this method
            // sends the same XML either way.
            return DatabaseService.ExecuteTransaction(mPossParameters);
        }
        #endregion

        #endregion

        #region 车辆驾驶员
        /// <summary>
        /// 车辆驾驶员
        /// </summary>
        /// <param name="OrgID"></param>
        /// <returns></returns>
        public IEnumerable<D1VehicleDriver> GetVehicleDriver(string EquippedWay, string OrgID, string DriverName)
        {
            // EquippedWay, OrgID and DriverName are forwarded as strings in this order, with no
            // trimming or null handling.
            IList<ParameterBase> mParameters = new[] 
            { new DefaultParameter()
            { Name = "@EquippedWay", Direction = Direction.Input, Value = EquippedWay}
            ,new DefaultParameter()
            { Name = "@OrgID", Direction = Direction.Input, Value = OrgID}
            ,new DefaultParameter()
            { Name = "@DriverName", Direction = Direction.Input, Value = DriverName}
            };

            IList<D1VehicleDriver> mDtl = DatabaseService.ExecuteReader<D1VehicleDriver>("PD1VehicleDriverGet", mParameters);

            return mDtl;
        }
        /// <summary>
        /// 添加或修改车辆驾驶员
        /// </summary>
        /// <returns></returns>
        public bool UpdateOrAddD1VehicleDriver(IEnumerable<D1VehicleDriver> Dtl)
        {
            // The batch holds a single PD1VehicleDriverUpdate entry.
            IList<KeyValuePair<string, IList<ParameterBase>>> mPossParameters = new List<KeyValuePair<string, IList<ParameterBase>>>();

            // All drivers in Dtl go into one XML string, so the save for the whole collection is a
            // single procedure call.
            string mXml = Utility.Serializer(Dtl);

            IList<ParameterBase> mParameters = new[] 
                { new DefaultParameter()
                { Name = "@xml", Direction = Direction.Input, Value = mXml}
                };

            mPossParameters.Add(new KeyValuePair<string, IList<ParameterBase>>("PD1VehicleDriverUpdate", mParameters));

            return DatabaseService.ExecuteTransaction(mPossParameters);
        }


        #endregion

        #region 车辆月度加油里程统计
        /// <summary>
        /// 车辆月度加油里程统计-PD1VehicleMileageGet
        /// </summary>
        /// <param name="OrgID"></param>
        /// <param name="RegMonth"></param>
        /// <returns></returns>
        public IEnumerable<D1VehicleMileage> GetPD1VehicleMileageGet(string OrgID, string RegMonth)
        {
            // RegMonth is a string, so the caller's month format is passed through unchanged.
            IList<ParameterBase> mParameters = new[] 
            { new DefaultParameter()
            { Name = "@OrgID", Direction = Direction.Input, Value = OrgID}
            ,new DefaultParameter()
            { Name = "@RegMonth", Direction = Direction.Input, Value = RegMonth}
            };

            // Rows are mapped to D1VehicleMileage by ExecuteReader, so the returned columns must
            // match its properties.
            IList<D1VehicleMileage> mDtl = DatabaseService.ExecuteReader<D1VehicleMileage>("PD1VehicleMileageGet", mParameters);

            return mDtl;
        }

        /// <summary>
        /// 车辆月度加油里程统计-添加或修改-PD1VehicleMileageUpdate
        /// </summary>
        /// <returns></returns>
        public bool UpdateOrAddD1VehicleMileage(IEnumerable<D1VehicleMileage> Dtl)
        {
            IList<KeyValuePair<string, IList<ParameterBase>>> mPossParameters = new List<KeyValuePair<string, IList<ParameterBase>>>();

            // All mileage records in Dtl are serialized together and sent as one @xml value.
            string mXml = Utility.Serializer(Dtl);

            IList<ParameterBase> mParameters = new[] 
                { new DefaultParameter()
                { Name = "@xml", Direction = Direction.Input, Value = mXml}
                };

            mPossParameters.Add(new KeyValuePair<string, IList<ParameterBase>>("PD1VehicleMileageUpdate", mParameters));

            // The result is whatever ExecuteTransaction reports for the single
            // PD1VehicleMileageUpdate call.
            return DatabaseService.ExecuteTransaction(mPossParameters);
        }
        #endregion
    }
}
