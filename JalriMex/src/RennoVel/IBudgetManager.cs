/*
 * Declares the budget service contract. It covers saving budget tasks with their values, reading
 * fiscal years, books and indicator values by year and optional organization, and finding
 * indicators by organization or parent indicator. It also covers reading, updating or versioning
 * values tied to workflow instances and task instances.
 */
using System;
using System.Collections.Generic;
using JalriMex.ObjectBase;
using JalriMex.FormObject;
using JalriMex.BPMObjectWrapper;
using JalriMex.BPMObject;
using JalriMex.Service.Utility;

namespace JalriMex.RennoVel
{
    public interface IBudgetManager
    {
        bool SaveBudgetAdjustTaskAndValue(BudgeTask bTask,IEnumerable<BudgetValue> bValues);
        bool SaveBudgetTaskAndValue(BudgeTask bTask, IEnumerable<BudgetValue> bValues);
        /// <summary>
        /// Years come back as Int16, while the queries that take a year expect an int.
        /// </summary>
        IEnumerable<Int16> GetBudgetFiscalYears();
        /// <summary>
        /// orgId may be left out, in which case null is passed.
        /// </summary>
        IEnumerable<BudgeBook> GetBudgeBookFiscalYearOrg(int year, string orgId=null);
        bool SaveBudgeBook(IEnumerable<BudgeBook> budgeBooks);
        IEnumerable<BudgeValueWrapper> GetBudgetFiscalYearOrgBudgetIndicators(int year,string orgId=null);
        /// <summary>
        /// Unlike the other year-based queries, this one takes the year as a string rather than an
        /// int.
        /// </summary>
        IEnumerable<BudgetAdjustmentQueryWrapper> GetBudgeAdjustmentQuery(string year,string budgeIndicator,string deptId);
        IEnumerable<BudgeIndicatorWrapper> GetBudgetIndicatorByOrgId(string orgId);
        IEnumerable<BudgeIndicatorWrapper> GetBudgetIndicatorByPBudgetIndicator(string pBudgetIndicator);
        bool CreateBudgeValueVer(string wfInstanceID);
        IEnumerable<BudgeValueWrapper> GetBudgetValueByDeptIDWFTaskInstanceId(string wfTaskInstanceId, string deptId);
        IEnumerable<BudgeTaskWrapper> GetBudgetTaskByWFTaskInstanceId(string wfTaskInstanceId);
        bool UpdateBudgeValue(IEnumerable<BudgeValueWrapper> budgetValues);
        IEnumerable<BudgeValueWrapper> GetBudgetSummaryValue(string wfInstanceId);
        IEnumerable<BudgeValueWrapper> GetBudgetValueByWFInstanceIDAndBudgetIndicatorID(string wfInstanceId, string budgetIndicatorID);
        string GetBudgetTaskId(int year);
    }
}
