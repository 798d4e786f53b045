/*
 * Declares the budget reporting service. GetBudgetReport builds a Report from a ReportParameter,
 * and the other methods return BudgetCount, BudgetRecord, BudgetDetail or BudgetQuery rows. The
 * four Get methods that take limit, startRow, dir and sort also hand back a count through out
 * total.
 */
using System.Collections.Generic;
using JalriMex.ReportObject;
namespace JalriMex.ReportObject
{
    public interface IBudgetReportManager
    {
        Report GetBudgetReport(ReportParameter par);
        IEnumerable<BudgetCount> GetBudgetCount(
             string countType,
             string year,
             string orgIds,
             int limit,
             int startRow,
             string dir,
             string sort,
             out int total);
        IEnumerable<BudgetRecord> GetBudgetRecord(
            string recordType,
            string year,
            string orgIds,

            int limit,
            int startRow,
            string dir,
            string sort,
            out int total);
        IEnumerable<BudgetDetail> GetBudgetDetail(
            string usersID,
            string startDate,
            string endDate,
            string orgIds,

            int limit,
            int startRow,
            string dir,
            string sort,
            out int total);
        /// <summary>
        /// userId is optional and defaults to an empty string, so callers may leave it out.
        /// </summary>
        IEnumerable<BudgetQuery> GetBudgetQuery(
            string orgID,
            string year,              
            string budget,
            int limit,
            int startRow,
            string dir,
            string sort,
            out int total,
            string userId="");
        IEnumerable<BudgetQuery> SearchBudgetCost(string userId,  short year);//根据部门ID查，获取当年的额度数据

        /// <summary>
        /// When only the first four arguments are passed, dimensionTime is "Year" and
        /// dimensionEmployee is null. beginMonth and endMonth are also null, because new int?()
        /// yields an int? with no value.
        /// </summary>
        IEnumerable<BudgetQuery> SearchDepartMonthCostBudget(string userId, string departIds, string budgetIds, int year, string dimensionTime = "Year", string dimensionEmployee = null, int? beginMonth = new int?(), int? endMonth = new int?());
    
        }
}
