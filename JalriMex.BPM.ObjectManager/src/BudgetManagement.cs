/*
 * Loads and saves budget data for a workflow-driven budgeting process. Each method pairs a stored
 * procedure name with a list of named parameters and hands both to DatabaseService, which maps
 * result rows to BudgetValue, BudgeTask, BudgeIndicator, BudgetAdjustmentQuery or BudgeBook
 * objects. Write methods first pass their entities through Utility.Serializer and send the result
 * as one parameter, so a whole task or collection reaches the procedure in a single call. The
 * class is reached through a lazily created shared Instance, and the only state it holds besides
 * that is CurrentUser, which none of the methods here read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalriMex.AuthorizationObject;
using JalriMex.BPM.DataAccess.Common;
using JalriMex.BPMObject;
using JalriMex.FormObject;

namespace JalriMex.BPM.ObjectManager
{
    public class BudgetManagement : IBudgetManagement
    {
        /// <summary>
        /// Stays null until the Instance getter is first read; after that every caller gets the
        /// same object.
        /// </summary>
        private static BudgetManagement instance;

        /// <summary>
        ///     单实例
        /// </summary>
        public static BudgetManagement Instance
        {
            get
            {
                // The unlocked check lets reads after the first creation skip taking the lock.
                if (instance == null)
                {
                    // obj is a static readonly field initialized with the class's static state, so
                    // it already exists before this getter first runs, even though it is declared
                    // at the bottom of the class.
                    lock (obj)
                    {
                        // The second check is needed because two threads can both pass the outer
                        // check; the one that gets the lock second must not replace the object the
                        // first one created.
                        if (instance == null) instance = new BudgetManagement();
                    }
                }
                return instance;
            }
        }

        #region IBudgetManagement member

        /// <summary>
        ///     获取当前用户
        /// </summary>
        public CYUser CurrentUser { get; set; }

        /// <summary>
        ///     获取预算会计年份
        /// </summary>
        public IEnumerable<short> GetBudgetFiscalYears()
        {
            // Takes BudgeTask rows from a procedure that has no parameters; only their BudgeYear
            // values are used.
            IList<BudgeTask> year = DatabaseService.ExecuteReader<BudgeTask>("P1GetBudgeYearOfBudgeTask");
            // Years come back in procedure order, and any duplicates the procedure returns are
            // kept; ToList makes the query run now rather than when the caller enumerates.
            return year.Select(d=>d.BudgeYear).ToList();
        }

        /// <summary>
        ///     获取预算年份对应部门预算指标
        /// </summary>
        /// <param name="year">年份</param>
        /// <param name="orgId">部门Id</param>
        public IEnumerable<BudgetValue> GetBudgetFiscalYearOrgBudgetIndicators(int year, string orgId = null)
        {
            // When orgId is left at its default of null, null is passed as the @p_OrgID value, and
            // the procedure decides what that means.
            var param = new List<ParameterBase>
            {
                new DefaultParameter{Name = "@p_BudgeYear", Value = year, Direction = Direction.Input},
                new DefaultParameter{Name = "@p_OrgID", Value = orgId, Direction = Direction.Input}
            };
            IList<BudgetValue> budgetValues = DatabaseService.ExecuteReader<BudgetValue>("P1GetBudgeValueByBudgeYear",
                                                                                         param);
            return budgetValues;
        }

        /// <summary>
        /// 获取预算调整界面数据
        /// </summary>
        /// <param name="year">年份</param>
        /// <param name="budgeIndicator">指标</param>
        /// <param name="deptId">部门</param>
        public IEnumerable<BudgetAdjustmentQuery> GetBudgeAdjustmentQuery(string year, string budgeIndicator, string deptId)
        {
            // The year arrives as a string here, unlike the int year taken by the other year-based
            // lookups, and is passed on unchanged.
            var param = new List<ParameterBase>
            {
                new DefaultParameter{Name = "@p_BudgeYear", Value = year, Direction = Direction.Input},
                new DefaultParameter{Name = "@p_BudgeIndicatorID", Value = budgeIndicator, Direction = Direction.Input},
                new DefaultParameter{Name = "@p_DeptID", Value = deptId, Direction = Direction.Input}
            };
            return DatabaseService.ExecuteReader<BudgetAdjustmentQuery>("P1GetBudgeAdjust", param);
        }

        /// <summary>
        ///     获取预算说明中的预算指标列表
        /// </summary>
        /// <param name="orgId">部门Id</param>
        public IEnumerable<BudgeIndicator> GetBudgetIndicatorByOrgId(string orgId)
        {
            // The organisation id is sent under the name @p_DeptID, the same name the department
            // filters of the other procedures use.
            var param = new List<ParameterBase>
            {
                new DefaultParameter{Name = "@p_DeptID", Value = orgId, Direction = Direction.Input}
            };
            IList<BudgeIndicator> indicators = DatabaseService.ExecuteReader<BudgeIndicator>("P1GetBudgeIndicatorByDeptID",
                                                                                             param);
            return indicators;
        }

        /// <summary>
        ///     获取没有预算的指标列表
        /// </summary>
        /// <param name="pBudgetIndicator">父级指标</param>
        public IEnumerable<BudgeIndicator> GetBudgetIndicatorByPBudgetIndicator(string pBudgetIndicator)
        {
            // The given indicator id is sent as the only filter; the procedure returns the
            // matching indicator rows.
            var param = new List<ParameterBase>
            {
                new DefaultParameter{Name = "@p_BudgeIndicatorID", Value = pBudgetIndicator, Direction = Direction.Input}
            };
            IList<BudgeIndicator> parentIndicators = DatabaseService.ExecuteReader<BudgeIndicator>(
                "P1GetBudgeIndicatorByBudgeIndicatorID", param);
            return parentIndicators;
        }

        /// <summary>
        ///     根据流程实例生成预算指标版本：岗位预算编制[将原指标预算数据复制一份,并添加版本信息]
        /// </summary>
        /// <param name="wfInstanceID">流程实例[预算申请流程]</param>
        public bool CreateBudgeValueVer(string wfInstanceID)
        {
            // Result stays false unless the procedure reports at least one row through its output
            // parameter.
            bool isSucceed = false;
            // Only sets the starting value and type of the output parameter; the procedure
            // overwrites it.
            var d = 0;
            // Typed as IList so that parameters[1] can be read after the call to get the output
            // value.
            IList<ParameterBase> parameters = new[]
            {
                new DefaultParameter{Name = "@p_WFInstanceID", Value = wfInstanceID, Direction = Direction.Input},
                new DefaultParameter{Name = "@p_RecTotal", Value = d, Direction = Direction.Output}
            };
            DatabaseService.ExecuteNonQuery("P1AddBudgeValueVerByWFInstanceID", parameters);
            // The output value is turned into text and parsed, so for example a reported count of
            // 3 yields true and 0 yields false; the text must be a valid integer or int.Parse
            // throws.
            if (int.Parse((parameters[1].Value).ToString()) > 0)
                isSucceed = true;
            return isSucceed;
        }

        /// <summary>
        ///     保存预算申请单
        /// </summary>
        /// <param name="bTask">预算编制单</param>
        /// <param name="bValues">预算指标明细</param>
        public bool SaveBudgetTaskAndValue(BudgeTask bTask, IEnumerable<BudgetValue> bValues)
        {
            // The task and its values are serialized separately and passed as two parameters of
            // the same call, so the procedure gets the header and the detail lines together.
            var budgetTask = Utility.Serializer(bTask);
            var budgeValue = Utility.Serializer(bValues);
            var param = new List<ParameterBase>
            {
                new DefaultParameter{Name = "@p_xmlBudgeTask", Value = budgetTask, Direction = Direction.Input},
                new DefaultParameter{Name = "@p_xmlBudgeValue", Value = budgeValue, Direction = Direction.Input}
            };
            // Exceptions from the call are not caught here and reach the caller.
            DatabaseService.ExecuteNonQuery("P1AddBudgeTaskInfo", param);
            // True is returned whenever the call completes without throwing; the procedure's own
            // result is not checked.
            return true;
        }

        /// <summary>
        ///     保存预算调整
        /// </summary>
        /// <param name="bTask">预算编制单</param>
        /// <param name="bValues">预算指标明细</param>
        public bool SaveBudgetAdjustTaskAndValue(BudgeTask bTask, IEnumerable<BudgetValue> bValues)
        {
            // Uses the same serialization and the same P1AddBudgeTaskInfo procedure as
            // SaveBudgetTaskAndValue; only the error handling differs.
            var budgetTask = Utility.Serializer(bTask);
            var budgeValue = Utility.Serializer(bValues);
            var param = new List<ParameterBase>
            {
                new DefaultParameter{Name = "@p_xmlBudgeTask", Value = budgetTask, Direction = Direction.Input},
                new DefaultParameter{Name = "@p_xmlBudgeValue", Value = budgeValue, Direction = Direction.Input}
            };
            // Any exception from the database call is caught and discarded, so callers only see
            // true or false.
            try
            {
                DatabaseService.ExecuteNonQuery("P1AddBudgeTaskInfo", param);
                return true;
            }
            catch (Exception)
            {
                // The exception is dropped without being logged or rethrown, so false is the only
                // sign of failure.
                return false;
            }
            
        }

        /// <summary>
        ///     获取预算实例中各部门的预算指标
        /// </summary>
        /// <param name="wfTaskInstanceId">预算实例表中节点实例</param>
        /// <param name="deptId">部门Id</param>
        public IEnumerable<BudgetValue> GetBudgetValueByDeptIDWFTaskInstanceId(string wfTaskInstanceId, string deptId)
        {
            var param = new List<ParameterBase>
            {
                new DefaultParameter{Name = "@p_WFTaskInstanceID", Value = wfTaskInstanceId, Direction = Direction.Input},
                new DefaultParameter{Name = "@p_DeptID", Value = deptId, Direction = Direction.Input}
            };
            // Results are filtered by both the task instance id and the department id.
            IEnumerable<BudgetValue> budgetValues = DatabaseService.ExecuteReader<BudgetValue>(
                "P1GetBudgeValueByDeptIDWFTaskInstanceID", param);
            return budgetValues;
        }

        /// <summary>
        ///     通过流程实例，获取某单据预算申请实体.
        /// </summary>
        /// <param name="wfTaskInstanceId">流程实例</param>
        public IEnumerable<BudgeTask> GetBudgetTaskByWFTaskInstanceId(string wfTaskInstanceId)
        {
            var param = new List<ParameterBase>
            {
                new DefaultParameter{Name = "@p_WFTaskInstanceID", Value = wfTaskInstanceId, Direction = Direction.Input}
            };
            // Returns every BudgeTask row the procedure finds for the task instance, not just a
            // single object.
            return DatabaseService.ExecuteReader<BudgeTask>("P1GetBudgeTaskByWFTaskInstanceId", param);
        }

        /// <summary>
        ///     修改预算指标
        /// </summary>
        /// <param name="budgetValues">预算指标</param>
        public bool UpdateBudgeValue(IEnumerable<BudgetValue> budgetValues)
        {
            // The whole collection is serialized into one value so all rows are updated in a
            // single procedure call.
            var budgeValue = Utility.Serializer(budgetValues);
            IList<ParameterBase> parameters = new[]
            {
                new DefaultParameter{Name = "@p_xmlBudgeValue", Direction = Direction.Input, Value = budgeValue}
            };
            DatabaseService.ExecuteNonQuery("P1UpdateBudgeValue", parameters);
            // As with SaveBudgetTaskAndValue, true only means no exception was thrown.
            return true;
        }

        /// <summary>
        ///     合计预算实例中的预算指标金额
        /// </summary>
        /// <param name="wfInstanceId">预算实例表中节点</param>
        public IEnumerable<BudgetValue> GetBudgetSummaryValue(string wfInstanceId)
        {
            IList<ParameterBase> parameters = new[]
            {
                new DefaultParameter{Name = "@p_WFInstanceID", Direction = Direction.Input, Value = wfInstanceId}
            };
            // The procedure does the totalling; this method only passes the workflow instance id
            // and maps the rows it gets back.
            IEnumerable<BudgetValue> budgetValues = DatabaseService.ExecuteReader<BudgetValue>(
                "P1GetAcctBudgeValueByWFInstanceID", parameters);
            return budgetValues;
        }

        /// <summary>
        ///     根据指标获取预算实例中的预算指标
        /// </summary>
        /// <param name="wfInstanceId">预算实例表的节点</param>
        /// <param name="budgetIndicatorID">预算指标</param>
        public IEnumerable<BudgetValue> GetBudgetValueByWFInstanceIDAndBudgetIndicatorID(string wfInstanceId,
                                                                                         string budgetIndicatorID)
        {
            IList<ParameterBase> parameters = new[]
            {
                new DefaultParameter{Name = "@p_WFInstanceID", Direction = Direction.Input, Value = wfInstanceId},
                new DefaultParameter{Name = "@p_BudgeIndicatorID", Direction = Direction.Input, Value = budgetIndicatorID}
            };
            // Narrows the workflow instance's values to a single indicator id.
            IEnumerable<BudgetValue> budgetValues = DatabaseService.ExecuteReader<BudgetValue>(
                "P1GetBudgeValueByWFInstanceIDBudgeIndicatorID", parameters);
            return budgetValues;
        }

        /// <summary>
        /// 获取顶级预算申请单ID
        /// </summary>
        /// <param name="year">年份</param>
        public string GetBudgetTaskId(int year)
        {
            // A task type of 0 is fixed here; it is the filter this method relies on to pick out
            // the top-level task for the year.
            IList<ParameterBase> param = new[]
            {
                new DefaultParameter{Name = "@p_BudgeYear", Direction = Direction.Input, Value = year},
                new DefaultParameter{Name = "@p_BudgeTaskType", Direction = Direction.Input, Value = 0}
            };
            DataTable dtTask = DatabaseService.ExecuteDataTable("P1GetBudgeTaskInfo", param);
            // A null table and an empty table are handled the same way.
            if (dtTask != null && dtTask.Rows.Count > 0)
            {
                // Only the first row is used when the procedure returns more than one; a database
                // null in BudgeTaskID comes back as null, not as an empty string.
                return dtTask.AsEnumerable().First().Field<string>("BudgeTaskID");
            }
            else
            {
                // Callers must treat an empty string as "no task for this year".
                return string.Empty;
            }
        }

        #endregion

        #region 分配配置

        /// <summary>
        ///     获取会计年度部门预算初始化
        /// </summary>
        /// <param name="year">年份</param>
        /// <param name="orgId">部门Id</param>
        public IEnumerable<BudgeBook> GetBudgeBookFiscalYearOrg(int year, string orgId = null)
        {
            // These parameter names have no @p_ prefix, unlike the other procedures in this class,
            // and must match P1BudgeInitSpendGet as written.
            IList<ParameterBase> parameter = new[]
            {
                new DefaultParameter{Name = "@BudgeYear", Direction = Direction.Input, Value = year},
                new DefaultParameter{Name = "@OrgID", Direction = Direction.Input, Value = orgId}
            };
            // A null orgId is passed through as the @OrgID value.
            return DatabaseService.ExecuteReader<BudgeBook>("P1BudgeInitSpendGet", parameter);
        }

        /// <summary>
        ///     保存预算书
        /// </summary>
        /// <param name="budgeBooks">预算书明细</param>
        public bool SaveBudgeBook(IEnumerable<BudgeBook> budgeBooks)
        {
            // The whole set of budget books is serialized once and sent as the single @xml
            // parameter.
            var budgeBookXml = Utility.Serializer(budgeBooks);
            IList<ParameterBase> parameter = new[]
            {
                new DefaultParameter{ Name="@xml", Direction = Direction.Input, Value = budgeBookXml}
            };
            DatabaseService.ExecuteNonQuery("P1BudgeBookUpdate", parameter);
            // True is returned whenever no exception is thrown; failures reach the caller as
            // exceptions.
            return true;
        }

        #endregion

        /// <summary>
        /// Lock object used only by the Instance getter.
        /// </summary>
        private static readonly object obj = new object();
    }
}
