/*
 * Runs budget report queries against stored procedures through one shared BudgetReportManagement
 * instance. Each query method builds a list of named parameters from its arguments, passes the
 * list and a procedure name to DatabaseService.ExecuteReader, and returns the typed rows it gets
 * back. GetBudgetQuery and SearchBudgetCost both call P1ReportGenerateBudgeSummary, but with
 * different parameter sets. Callers reach the class through the Instance property, which creates
 * the object once under a lock. The class keeps no query state between calls apart from the
 * CurrentUser property.
 */
using System.Collections.Generic;
using JalriMex.AuthorizationObject;
using JalriMex.BPM.DataAccess.Common;
using JalriMex.ReportObject;

namespace JalriMex.BPM.ObjectManager
{
    /// <summary>
    /// 预算定制报表-数据库交互类
    /// </summary>
    public class BudgetReportManagement : IBudgetReportManager
    {

        //线程的基本初始化
        private static BudgetReportManagement instance;
        /// <summary>
        /// Lock object for the first creation of the instance. It is static so that every thread
        /// locks on the same object.
        /// </summary>
        private static object obj = new object();
        /// <summary>
        /// 获取IBudgetReportManager的唯一实例
        /// </summary>
        public static BudgetReportManagement Instance
        {
            get
            {
                // The first check skips the lock once the instance exists, so later reads take no
                // lock.
                if (instance == null)
                {
                    lock (obj)
                    {
                        // The second check runs inside the lock. Two threads can both pass the
                        // first check while the instance is still null; only the first to enter
                        // creates it, and the second then finds it set.
                        if (instance == null)
                        {
                            instance = new BudgetReportManagement();
                        }
                    }
                }
                return instance;
            }
        }

        #region IBudgetReportManager 成员

        /// <summary>
        /// Because Instance hands the same object to every caller, a value set here is seen by all
        /// users of Instance until it is set again.
        /// </summary>
        public CYUser CurrentUser
        {
            get;
            set;
        }

        /// <summary>
        /// 执行预算查询汇总类型报表
        /// </summary>
        /// <param name="countType">汇总类型</param>
        /// <param name="year">预算年份</param>
        /// <param name="orgIds">部门ID列表，用“，”隔开</param>
        /// <param name="total">数据条数</param>
        /// <returns>预算定制报表汇总数据列表</returns>
        public IEnumerable<BudgetCount> GetBudgetCount(string countType, string year, string orgIds, int limit, int startRow, string dir, string sort, out int total)
        {
            // Three inputs are sent, all with InputOutput direction: aggregate type, budget year
            // and the department ID string. The department string is passed through unchanged, so
            // a list such as "3,7" reaches the procedure as one value.
            var parameters = new List<ParameterBase>();
            parameters.Add(new DefaultParameter() { Name = "@p_AggregateType", Value = countType, Direction = JalriMex.BPM.DataAccess.Common.Direction.InputOutput });
            parameters.Add(new DefaultParameter() { Name = "@p_BudgeYear", Value = year, Direction = JalriMex.BPM.DataAccess.Common.Direction.InputOutput });
            parameters.Add(new DefaultParameter() { Name = "@p_DeptID", Value = orgIds, Direction = JalriMex.BPM.DataAccess.Common.Direction.InputOutput });

            IList<BudgetCount> list = DatabaseService.ExecuteReader<BudgetCount>("P1BudgeReportAggregate", parameters);
            // total is the number of rows the procedure returned, so it always equals the length
            // of the returned list.
            total = list.Count;
            return list;
        }

        /// <summary>
        /// 执行预算明细查询类型报表
        /// </summary>
        /// <param name="recordType">明细类型</param>
        /// <param name="year">预算年份</param>
        /// <param name="orgIds">部门ID列表，用“，”隔开</param>
        /// <param name="total">数据条数</param>
        /// <returns>预算定制报表明细数据列表</returns>
        public IEnumerable<BudgetRecord> GetBudgetRecord(string recordType, string year, string orgIds, int limit, int startRow, string dir, string sort, out int total)
        {
            var parameters = new List<ParameterBase>();
            // This builds the same parameter set as GetBudgetCount, except that the first
            // parameter is the accounting type under @p_AccountingType and not @p_AggregateType.
            parameters.Add(new DefaultParameter() { Name = "@p_AccountingType", Value = recordType, Direction = JalriMex.BPM.DataAccess.Common.Direction.InputOutput });
            parameters.Add(new DefaultParameter() { Name = "@p_BudgeYear", Value = year, Direction = JalriMex.BPM.DataAccess.Common.Direction.InputOutput });
            parameters.Add(new DefaultParameter() { Name = "@p_DeptID", Value = orgIds, Direction = JalriMex.BPM.DataAccess.Common.Direction.InputOutput });
            IList<BudgetRecord> list = DatabaseService.ExecuteReader<BudgetRecord>("P1BudgeReportAccounting", parameters);
            total = list.Count;
            return list;
        }

        /// <summary>
        /// 执行预算明细业务过程报表
        /// </summary>
        /// <param name="usersID">人员ID列表，用“，”隔开</param>
        /// <param name="startDate">查询开始时间</param>
        /// <param name="endDate">查询结束时间</param>
        /// <param name="orgIds">部门ID列表，用“，”隔开</param>
        /// <param name="total">数据条数</param>
        public IEnumerable<BudgetDetail> GetBudgetDetail(string usersID, string startDate, string endDate, string orgIds, int limit, int startRow, string dir, string sort, out int total)
        {
            // Each 'T' becomes a space, so an input like yyyy-MM-ddTHH:mm:ss reaches the procedure
            // as yyyy-MM-dd HH:mm:ss. Every 'T' in the string is replaced, not just the first. A
            // null startDate or endDate throws a NullReferenceException here, before any database
            // call.
            startDate = startDate.Replace('T', ' ');
            endDate = endDate.Replace('T', ' ');
            var parameters = new List<ParameterBase>();
            parameters.Add(new DefaultParameter() { Name = "@p_UserID", Value = usersID, Direction = JalriMex.BPM.DataAccess.Common.Direction.InputOutput });
            parameters.Add(new DefaultParameter() { Name = "@p_BeginDT", Value = startDate, Direction = JalriMex.BPM.DataAccess.Common.Direction.InputOutput });
            parameters.Add(new DefaultParameter() { Name = "@p_EndDT", Value = endDate, Direction = JalriMex.BPM.DataAccess.Common.Direction.InputOutput });
            parameters.Add(new DefaultParameter() { Name = "@p_DeptID", Value = orgIds, Direction = JalriMex.BPM.DataAccess.Common.Direction.InputOutput });

            // total is set from the row count, as in the other query methods.
            IList<BudgetDetail> list = DatabaseService.ExecuteReader<BudgetDetail>("P1BudgeReportBizDetail", parameters);
            total = list.Count;
            return list;
        }

        /// <summary>
        /// 获取报表对象
        /// </summary>
        /// <param name="par">查询定制条件</param>
        /// <returns>预算定制报表</returns>
        public Report GetBudgetReport(ReportParameter par)
        {
            Report x = new Report();

            return x;
        }

        /// <summary>
        /// 获取部门业务预算
        /// </summary>
        /// <param name="budget">预算科目</param>
        /// <param name="year">预算年份</param>
        public IEnumerable<BudgetQuery> GetBudgetQuery(
            string orgID,
            string year, string budget, int limit, int startRow, string dir, string sort, out int total, string userId = "")
        {
            var parameters = new List<ParameterBase>();
            // These parameters are sent in the order budget indicator, year, department. The
            // optional user ID is appended last.
            parameters.Add(new DefaultParameter() { Name = "@p_BudgeIndicatorID", Value = budget, Direction = JalriMex.BPM.DataAccess.Common.Direction.InputOutput });//预算科目
            parameters.Add(new DefaultParameter() { Name = "@p_BudgeYear", Value = year, Direction = JalriMex.BPM.DataAccess.Common.Direction.InputOutput });//年份

            parameters.Add(new DefaultParameter() { Name = "@p_DeptID", Value = orgID, Direction = JalriMex.BPM.DataAccess.Common.Direction.InputOutput });//部门
            // @p_UserID is added only when userId is neither null nor empty. With the default "",
            // the procedure is called with three parameters and no user filter passed from here.
            if (!string.IsNullOrEmpty(userId))
            {
                parameters.Add(new DefaultParameter() { Name = "@p_UserID", Value = userId, Direction = JalriMex.BPM.DataAccess.Common.Direction.InputOutput });//人员
            }


            // total counts the rows returned by P1ReportGenerateBudgeSummary.
            IList<BudgetQuery> list = DatabaseService.ExecuteReader<BudgetQuery>("P1ReportGenerateBudgeSummary", parameters);
            total = list.Count;
            return list;
        }


        /// <summary>
        /// 查找预算费用
        /// </summary>
        /// <param name="userId">用户主键</param>
        /// <param name="year">年份</param>
        /// <returns>部门月预算费用集合</returns>
        public IEnumerable<BudgetQuery> SearchBudgetCost(string userId, short year)
        {
            var parameters = new List<ParameterBase>();
            // This calls the same procedure as GetBudgetQuery with a different set of inputs: a
            // fixed "Summary" value for @p_DimensionOrg, a flag of 1 for @p_IsBudgeDuty and the
            // user ID. No department or budget indicator is passed.
            parameters.Add(new DefaultParameter() { Name = "@p_DimensionOrg", Value = "Summary", Direction = JalriMex.BPM.DataAccess.Common.Direction.InputOutput });
            // year is a short here, so the value is boxed as a short rather than being passed as a
            // string as in GetBudgetQuery.
            parameters.Add(new DefaultParameter() { Name = "@p_BudgeYear", Value = year, Direction = JalriMex.BPM.DataAccess.Common.Direction.InputOutput });
            parameters.Add(new DefaultParameter() { Name = "@p_IsBudgeDuty", Value = 1, Direction = JalriMex.BPM.DataAccess.Common.Direction.InputOutput });
            parameters.Add(new DefaultParameter() { Name = "@p_UserID", Value = userId, Direction = JalriMex.BPM.DataAccess.Common.Direction.InputOutput });

            // This returns the list without a total count, unlike the paged query methods above.
            IList<BudgetQuery> list = DatabaseService.ExecuteReader<BudgetQuery>("P1ReportGenerateBudgeSummary", parameters);
            return list;
        }

        /// <summary>
        /// 月预算阶段查询
        /// </summary>
        /// <param name="userId">用户主键</param>
        /// <param name="departIds">部门集合</param>
        /// <param name="budgetIds">预算科目</param>
        /// <param name="year">年份</param>
        /// <param name="dimensionTime">Year 按年查询  月度查询时，传递月份</param>
        /// <param name="dimensionEmployee">人员维度</param>
        /// <param name="beginMonth">开始月份</param>
        /// <param name="endMonth">结束月份</param>
        /// <returns>月预算阶段集合</returns>
        public IEnumerable<BudgetQuery> SearchDepartMonthCostBudget(string userId,
            string departIds,
            string budgetIds,
            int year, string dimensionTime = "Year", string dimensionEmployee = null, int? beginMonth = null, int? endMonth = null)
        {
            var parameters = new List<ParameterBase>();
            // The user ID is sent as @p_EmployeeID, not @p_UserID as in the methods above.
            parameters.Add(new DefaultParameter() { Name = "@p_EmployeeID", Direction = JalriMex.BPM.DataAccess.Common.Direction.InputOutput, Value = userId });
            parameters.Add(new DefaultParameter() { Name = "@p_DeptID", Direction = JalriMex.BPM.DataAccess.Common.Direction.InputOutput, Value = departIds });
            parameters.Add(new DefaultParameter() { Name = "@p_BudgeYear", Value = year, Direction = JalriMex.BPM.DataAccess.Common.Direction.InputOutput });
            // beginMonth and endMonth are nullable. When the caller omits them, the Value is null
            // and is passed to the data layer as is.
            parameters.Add(new DefaultParameter() { Name = "@p_BudgeStartMonth", Value = beginMonth, Direction = JalriMex.BPM.DataAccess.Common.Direction.InputOutput });
            parameters.Add(new DefaultParameter() { Name = "@p_BudgeEndMonth", Direction = JalriMex.BPM.DataAccess.Common.Direction.InputOutput, Value = endMonth });
            parameters.Add(new DefaultParameter() { Name = "@p_DimensionEmployee", Direction = JalriMex.BPM.DataAccess.Common.Direction.InputOutput, Value = dimensionEmployee });
            // dimensionTime defaults to "Year". According to the parameter notes, a month is
            // passed here for monthly queries instead.
            parameters.Add(new DefaultParameter() { Name = "@p_DimensionTime", Direction = JalriMex.BPM.DataAccess.Common.Direction.InputOutput, Value = dimensionTime });
            parameters.Add(new DefaultParameter() { Name = "@p_BudgeIndicatorID", Direction = JalriMex.BPM.DataAccess.Common.Direction.InputOutput, Value = budgetIds });
            // All eight parameters are always added, whether or not the optional arguments were
            // supplied, and the rows come from P1ReportGenerateBudgeStage.
            IList<BudgetQuery> list = DatabaseService.ExecuteReader<BudgetQuery>("P1ReportGenerateBudgeStage", parameters);
            return list;
        }

        #endregion
    }
}
