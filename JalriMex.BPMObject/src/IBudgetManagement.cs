using System.Collections.Generic;
using JalriMex.FormObject;

namespace JalriMex.BPMObject
{
    /// <summary>
    /// 预算管理
    /// </summary>
    public interface IBudgetManagement
    {
        /// <summary>
        /// 获取预算年份的方法
        /// </summary>
        /// <returns></returns>
        IEnumerable<short> GetBudgetFiscalYears();

        /// <summary>
        /// 查询年度预算指标
        /// </summary>
        /// <param name="year">预算年份</param>
        /// <returns></returns>
        IEnumerable<BudgetValue> GetBudgetFiscalYearOrgBudgetIndicators(int year, string orgId = null);

        /// <summary>
        /// 保存或修改预算指标
        /// </summary>
        /// <returns></returns>
        bool SaveBudgetTaskAndValue(BudgeTask bTask, IEnumerable<BudgetValue> bValues);

        /// <summary>
        /// 保存通过工作流修改的追加鉴定单
        /// </summary>
        /// <returns></returns>
        bool SaveBudgetAdjustTaskAndValue(BudgeTask bTask, IEnumerable<BudgetValue> bValues);


        /// <summary>
        /// 查询预算指标
        /// </summary>
        /// <param name="year">预算年份</param>
        /// <returns></returns>
        IEnumerable<BudgeBook> GetBudgeBookFiscalYearOrg(int year, string orgId = null);

        /// <summary>
        /// 保存预算指标
        /// </summary>
        /// <param name="budgeBooks">预算指标</param>
        /// <returns></returns>
        bool SaveBudgeBook(IEnumerable<BudgeBook> budgeBooks);

        /// <summary>
        /// 查询预算变更流水
        /// </summary>
        /// <param name="year">预算年份</param>
        /// <param name="budgeIndicator">预算指标</param>
        /// <param name="deptId">部门</param>
        /// <returns></returns>
        IEnumerable<BudgetAdjustmentQuery> GetBudgeAdjustmentQuery(string year, string budgeIndicator, string deptId);

        /// <summary>
        /// 查询预算指标
        /// </summary>
        /// <param name="wfTaskInstanceId"></param>
        /// <param name="deptId">部门</param>
        /// <returns></returns>
        IEnumerable<BudgetValue> GetBudgetValueByDeptIDWFTaskInstanceId(string wfTaskInstanceId, string deptId);

        /// <summary>
        /// 生成预算版本V0
        /// </summary>
        /// <returns></returns>
        bool CreateBudgeValueVer(string wfInstanceID);

        /// <summary>
        /// 查询指定预算变更申请任务
        /// </summary>
        /// <param name="wfTaskInstanceId"></param>
        /// <returns></returns>
        IEnumerable<BudgeTask> GetBudgetTaskByWFTaskInstanceId(string wfTaskInstanceId);

        /// <summary>
        /// 直接更新预算指标金额
        /// </summary>
        /// <param name="budgetValues"></param>
        /// <returns></returns>
        bool UpdateBudgeValue(IEnumerable<BudgetValue> budgetValues);

        /// <summary>
        /// 查询预算指标
        /// </summary>
        /// <param name="wfInstanceId"></param>
        /// <returns></returns>
        IEnumerable<BudgetValue> GetBudgetSummaryValue(string wfInstanceId);

        /// <summary>
        /// 查询预算指标
        /// </summary>
        /// <returns></returns>
        IEnumerable<BudgetValue> GetBudgetValueByWFInstanceIDAndBudgetIndicatorID(string wfInstanceId, string budgetIndicatorID);

        /// <summary>
        /// 生成预算年份序列号
        /// </summary>
        /// <returns></returns>
        string GetBudgetTaskId(int year);
    }
}
