/*
 * Partial AuthorizationManager that wraps stored procedures for user mappings, identity types and
 * paged identity lists, the expense dictionary, travel expense forms and OA servers. Each method
 * builds a list of named parameters, each name starting with "@", and hands it with a procedure
 * name to DatabaseService. Reads return typed sequences or DataTables, and writes return true once
 * ExecuteNonQuery returns. Entities are sent to writes as one XML string made by
 * Utility.Serializer. Output parameters are read back from the same list after the call.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using JalriMex.AuthorizationObject;
using JalriMex.BPM.DataAccess.Common;


namespace JalriMex.AuthorizationManager
{
    public partial class AuthorizationManager : IAuthorizationManager
    {

        /// <summary>
        /// 获取人员映射信息
        /// </summary>
        public IEnumerable<CYUserMappingEntity> GetUserMapping(string userId, string mappingTypeCode)
        {
            IList<ParameterBase> paramList = new List<ParameterBase>(){
                new DefaultParameter(){Name="@UserID",Value=userId,Direction = Direction.Input},
                new DefaultParameter(){Name="@UserMappingTypeCode",Value=mappingTypeCode,Direction = Direction.Input}
            };

            return DatabaseService.ExecuteReader<CYUserMappingEntity>("P1GetUserMapping", paramList);
        }

        /// <summary>
        /// 更新人员映射信息
        /// </summary>
        public bool UpdateUserMapping(IEnumerable<CYUserMappingEntity> userMappings)
        {
            // The whole sequence is serialized into one XML document, so every mapping reaches
            // P1UpdateUserMapping in a single @xml value.
            string xml = Utility.Serializer<CYUserMappingEntity>(userMappings);

            IList<ParameterBase> paramList = new List<ParameterBase>(){
                new DefaultParameter(){Name="@xml",Value=xml,Direction = Direction.Input}
            };

            DatabaseService.ExecuteNonQuery("P1UpdateUserMapping", paramList);
            return true;
        }

        /// <summary>
        /// 获取标识类型
        /// </summary>
        /// <param name="identityTypeCode">标识类型</param>
        public IEnumerable<IdentityTypeEntity> GetIdentityTypeByIdentityTypeCode(string identityTypeCode = "")
        {
            // A DefaultParameter array is used as the IList, so this list has a fixed size. The
            // default "" is sent as the @IdentityTypeCode value.
            IList<ParameterBase> paramList = new DefaultParameter[]{
                new DefaultParameter(){Name="@IdentityTypeCode",Value=identityTypeCode,Direction = Direction.Input}
            };

            return DatabaseService.ExecuteReader<IdentityTypeEntity>("P1IdentityTypeGet", paramList);
        }

        #region 查询清单
        /// <summary>
        /// 获取标识列表
        /// </summary>
        /// <param name="resourceTypeID">标识类型</param>
        public IEnumerable<IdentityList> GetIdentityListByIdentityType(string resourceTypeID,ref PagingClass p, string keyWords = "")
        {
            // Paging input comes from p. @PageCount must stay at index 4, because the output value
            // is read back by that position below. It is declared as an output and starts from the
            // current p.RecordCount.
            IList<ParameterBase> paramList = new DefaultParameter[]{
                new DefaultParameter(){Name="@IdentityType",Value=resourceTypeID,Direction = Direction.Input},
                new DefaultParameter(){Name="@KeyWords",Value=keyWords,Direction = Direction.Input},
                new DefaultParameter(){Name="@Page",Value=p.PageIndex,Direction = Direction.Input},
                new DefaultParameter(){Name="@RowsPerPage",Value=p.PageSize,Direction = Direction.Input},
                new DefaultParameter(){Name="@PageCount",Value=p.RecordCount,Direction = Direction.Output},
            };

            var result = DatabaseService.ExecuteReader<IdentityList>("P1IdentityListGet", paramList);
            //另一种获得存储过程输出参数的值
            int i = 0;
            // This reads the output value DatabaseService left in the parameter object. If the
            // text doesn't parse, i stays 0. For example, "37" sets p.RecordCount to 37, and "abc"
            // sets it to 0.
            Int32.TryParse(paramList[4].Value.ToString(), out i);
            
            // The record count goes back to the caller through the ref parameter, while the page
            // rows are the return value.
            p.RecordCount = i;
            return result;
        }
        #endregion

        #region 费用字典维护

        /// <summary>
        /// 获取费用项树
        /// </summary>
        public IEnumerable<CYDictItem> GetExpenseTree(string pID)
        {
            // pID is sent as @PID to the procedure that reads expense items.
            IList<ParameterBase> paramList = new List<ParameterBase>(){
                new DefaultParameter(){Name="@PID",Value=pID,Direction = Direction.Input}
            };

            return DatabaseService.ExecuteReader<CYDictItem>("[P1ExpenseItemGet]", paramList);
        }

        /// <summary>
        /// 获取费用项案例
        /// </summary>
        public IEnumerable<ExpenseItemCase> GetExpenseItemCase(string expenseItemID,string orgID)
        {
            // GetExpenseStand uses the same two-parameter shape below; only the procedure differs.
            List<ParameterBase> paramList = new List<ParameterBase>(){
                new DefaultParameter(){Name="@ExpenseItemID",Direction = Direction.Input,Value=expenseItemID},
                new DefaultParameter(){Name="@Orgid",Direction = Direction.Input,Value=orgID}
            };

            return DatabaseService.ExecuteReader<ExpenseItemCase>("[P1ExpenseItemCaseGet]", paramList);
        }

        /// <summary>
        /// 新增费用项案例
        /// </summary>
        public bool AddExpenseItemCase(ExpenseItemCase expenseItemCase)
        {
            // A single case is serialized to XML and sent as @xml to P1ExpenseItemCaseUpdate; no
            // other fields are passed.
            string xml=Utility.Serializer<ExpenseItemCase>(expenseItemCase);
            List<ParameterBase> paramList = new List<ParameterBase>(){
                new DefaultParameter(){Name="@xml",Direction = Direction.Input,Value=xml}
            };
            DatabaseService.ExecuteNonQuery("[P1ExpenseItemCaseUpdate]", paramList);
            return true;
        }

        /// <summary>
        /// 删除费用项案例
        /// </summary>
        public bool DeleteExpenseItemCase(string ids)
        {

            // All ids go in one string as @DeleteIDs, and P1ExpenseItemCaseDelete does the
            // splitting. The method returns true whenever ExecuteNonQuery returns.
            List<ParameterBase> paramList = new List<ParameterBase>(){
                new DefaultParameter(){Name="@DeleteIDs",Direction = Direction.Input,Value=ids}
            };
            DatabaseService.ExecuteNonQuery("[P1ExpenseItemCaseDelete]", paramList);
            return true;
        }

        /// <summary>
        /// 获取费用项标准
        /// </summary>
        public IEnumerable<ExpenseStand> GetExpenseStand(string expenseItemID, string orgID)
        {
            List<ParameterBase> paramList = new List<ParameterBase>(){
                new DefaultParameter(){Name="@ExpenseItemID",Direction = Direction.Input,Value=expenseItemID},
                new DefaultParameter(){Name="@Orgid",Direction = Direction.Input,Value=orgID}
            };

            return DatabaseService.ExecuteReader<ExpenseStand>("[P1ExpenseStandGet]", paramList);
        }

        /// <summary>
        /// 新增费用项标准
        /// </summary>
        public bool AddExpenseStand(ExpenseStand expenseStand)
        {
            // This follows the same pattern as AddExpenseItemCase: one entity goes into the XML,
            // and the update procedure gets it as @xml.
            string xml = Utility.Serializer<ExpenseStand>(expenseStand);
            List<ParameterBase> paramList = new List<ParameterBase>(){
                new DefaultParameter(){Name="@xml",Direction = Direction.Input,Value=xml}
            };
            DatabaseService.ExecuteNonQuery("[P1ExpenseStandUpdate]", paramList);
            return true;
        }

        /// <summary>
        /// 删除费用项标准
        /// </summary>
        public bool DeleteExpenseStand(string ids)
        {

            // The ids string is sent as it is; its format is defined by P1ExpenseStandDelete.
            List<ParameterBase> paramList = new List<ParameterBase>(){
                new DefaultParameter(){Name="@DeleteIDs",Direction = Direction.Input,Value=ids}
            };
            DatabaseService.ExecuteNonQuery("[P1ExpenseStandDelete]", paramList);
            return true;
        }

        #endregion

        #region 出差申请

        public DataTable GetTravelStandard(IDictionary parameters)
        {
            IList<ParameterBase> paramList = BuildParameter(parameters);
            return DatabaseService.ExecuteDataTable("P1DictItemTravelGet", paramList);
        }

        /// <summary>
        /// The non-generic overload returns null for a null dictionary. Otherwise it makes one
        /// input parameter per DictionaryEntry, in enumeration order, named "@" plus the key's
        /// string form.
        /// </summary>
        private IList<ParameterBase> BuildParameter(IDictionary parameters)
        {
            if (parameters == null)
                return null;

            IList<ParameterBase> paramList = new List<ParameterBase>();

            // Keys in a dictionary are unique, so each built parameter name is unique too.
            foreach (DictionaryEntry parameter in parameters)
            {
                paramList.Add(new DefaultParameter()
                {
                    Name = string.Format("@{0}", parameter.Key),
                    Value = parameter.Value,
                    Direction = Direction.Input
                });
            }
            return paramList;
        }

        /// <summary>
        /// The generic overload uses the same naming rule, but returns an array, so the caller gets
        /// a fixed-size list.
        /// </summary>
        private IList<ParameterBase> BuildParameter(IDictionary<string, object> parameters)
        {
            if (parameters == null)
                return null;
            return parameters.Select<KeyValuePair<string, object>, DefaultParameter>(p => new DefaultParameter()
            {
                Name = string.Format("@{0}", p.Key),
                Value = p.Value,
                Direction = Direction.Input
            }).ToArray();
        }

        public bool DeleteTravelDetails(string ids)
        {
            // This follows the same delete pattern as the expense dictionary: one ids string is
            // sent as @DeleteIDs to P1TravelExpenseDtlDelete.
            List<ParameterBase> paramList = new List<ParameterBase>(){
                new DefaultParameter(){Name="@DeleteIDs",Direction = Direction.Input,Value=ids}
            };
            DatabaseService.ExecuteNonQuery("[P1TravelExpenseDtlDelete]", paramList);
            return true;
        }

        /// <summary>
        /// 保存表单
        /// </summary>
        public bool SaveTravelInfo(ref string checkResult, params string[] formInfo)
        {
            // formInfo must hold at least three XML strings: base, details and sums, in that
            // order. With fewer, the missing index throws only after the earlier saves have
            // already run. For example, with one element the base is saved and then formInfo[1]
            // throws.
            SaveTravelBaseInfo(formInfo[0]);
            // The details step is the only one whose result comes back, and that report is handed
            // to the caller through checkResult.
            checkResult = SaveTravelDetailsInfo(formInfo[1]);
            SaveTravelDetailsSumInfo(formInfo[2]);
            return true;
        }
        /// <summary>
        /// 保存基本信息
        /// </summary>
        /// <param name="xml">xml</param>
        private void SaveTravelBaseInfo(string xml)
        {
            List<ParameterBase> paramList = new List<ParameterBase>(){
                new DefaultParameter(){Name="@xml",Value=xml,Direction = Direction.Input}
            };
            DatabaseService.ExecuteNonQuery("P1TravelExpenseBillUpdate", paramList);
        }
        /// <summary>
        /// 保存表单信息
        /// </summary>
        /// <param name="xml">xml</param>
        private string SaveTravelDetailsInfo(string xml)
        {
            // @Report is an output whose starting value is the input xml. Its value is read at
            // index 1 after the call, so this order must stay.
            List<ParameterBase> paramList = new List<ParameterBase>(){
                new DefaultParameter(){Name="@xml",Value=xml,Direction = Direction.Input},
                new DefaultParameter(){Name="@Report",Value=xml,Direction = Direction.Output}
            };

            DatabaseService.ExecuteNonQuery("P1TravelExpenseDtlUpdate", paramList);

            // Calling ToString on the output Value gives the report text that
            // P1TravelExpenseDtlUpdate set.
            return paramList[1].Value.ToString();

        }
        /// <summary>
        /// 保存计算信息
        /// </summary>
        /// <param name="xml">xml</param>
        private void SaveTravelDetailsSumInfo(string xml)
        {
            List<ParameterBase> paramList = new List<ParameterBase>(){
                new DefaultParameter(){Name="@xml",Value=xml,Direction = Direction.Input}
            };
            DatabaseService.ExecuteNonQuery("P1TravelExpenseSumUpdate", paramList);
        }

        /// <summary>
        /// 获取出差表单信息
        /// </summary>
        /// <returns>DataTable</returns>
        public IList<DataTable> GetTravelFormInfo(IDictionary parameters)
        {
            // A null dictionary gives a null list, which is then passed to all three procedures.
            IList<ParameterBase> paramList = BuildParameter(parameters);
            // The same parameter list is reused for three procedures, so each must accept the same
            // parameter names.
            DataTable dtBase = DatabaseService.ExecuteDataTable("P1TravelExpenseBillGet", paramList);
            DataTable dtInfo = DatabaseService.ExecuteDataTable("P1TravelExpenseDtlGet", paramList);
            DataTable dtSum = DatabaseService.ExecuteDataTable("P1TravelExpenseSumGet", paramList);
            // The tables are in the order base, details and sums, the same order SaveTravelInfo
            // expects for formInfo.
            IList<DataTable> dtList = new List<DataTable>();
            dtList.Add(dtBase);
            dtList.Add(dtInfo);
            dtList.Add(dtSum);
            return dtList;
        }

        #endregion 出差申请

        #region oa接口

        public IEnumerable<OAServer> GetOAServer(string oaPlatID = null)
        {
            IList<ParameterBase> paramList = new List<ParameterBase>(){
                new DefaultParameter(){Name="@OAPlatID",Value=oaPlatID,Direction = Direction.Input}
            };

            return DatabaseService.ExecuteReader<OAServer>("P1OAServerGet", paramList);
        }

        #endregion

    }
}
