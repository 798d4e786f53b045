/*
 * Reads accounts, an account tree and voucher entries. Each member builds a fixed array of named
 * input parameters and passes it, with a stored-procedure name, to DatabaseService.ExecuteReader.
 * The typed sequence that call produces is returned unchanged.
 */
using System.Transactions;
using LORROVAN.Model;
using System.Collections.Generic;
using System.Collections;
using JalriMex.AuthorizationObject;
using JalriMex.BPM.DataAccess.Common;
using JalriMex.FormObject;
using JalriMex.ObjectBase;
using JalriMex.FormObject_V2;

namespace LORROVAN.Manager
{
    public partial class RENREVANService : IRENREVANService
    {
        static object syncObj = new object();

        /// <summary>
        /// 获取科目信息
        /// </summary>
        public IEnumerable<Acct> GetOrgAcct(string AcctCodes, int year, string orgId)
        {
            // year goes to @FiscalYear as an int, while AcctTreeGet sends its year as a string.
            // The array lists orgId before year, although the method takes year first.
            IList<ParameterBase> dbParams = new DefaultParameter[] {
                 new DefaultParameter(){ Name="@AcctCodes", Value=AcctCodes, Direction= Direction.Input},
                new DefaultParameter(){ Name="@AccOrgID ", Value=orgId, Direction= Direction.Input},
                new DefaultParameter(){ Name="@FiscalYear", Value=year, Direction= Direction.Input },
            };
            return DatabaseService.ExecuteReader<Acct>("P1VchAcctGet", dbParams);
        }
        /// <summary>
        /// 获取科目信息（树状）
        /// </summary>
        public IEnumerable<FinancialAccounts> AcctTreeGet(string year, string userId, string orgId, string pId)
        {
            // No argument is checked here, so null or empty values reach the procedure as given.
            IList<ParameterBase> dbParams = new DefaultParameter[] {
                new DefaultParameter(){ Name="@Year", Value=year, Direction= Direction.Input},
                new DefaultParameter(){ Name="@UserID", Value=userId, Direction= Direction.Input},
                new DefaultParameter(){ Name="@OrgID", Value=orgId, Direction= Direction.Input},
                new DefaultParameter(){ Name="@PID", Value=pId, Direction= Direction.Input},
            };
            return DatabaseService.ExecuteReader<FinancialAccounts>("P1OrgAcctTreeGet", dbParams);
        }
        #region JalriMex.FormObject V1 凭证
        #region 凭证分录
        /// <summary>
        /// 获取分录信息
        /// </summary>
        /// <param name="wfInstanceId"></param>
        /// <returns></returns>
        public IEnumerable<ObjectVchGet> ObjectVchGetByWFInstanceID(string wfInstanceId)
        {
            // The workflow instance id is the only value the procedure receives.
            IList<ParameterBase> dbParams = new DefaultParameter[]{
                new DefaultParameter{ Name="@p_WFInstanceID", Value=wfInstanceId, Direction= Direction.Input}
            };
            return DatabaseService.ExecuteReader<ObjectVchGet>("PS1ObjectVchSetByWFInstanceID", dbParams);
        }
        #endregion
        #endregion
    }
}
