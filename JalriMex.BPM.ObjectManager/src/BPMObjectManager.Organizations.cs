/*
 * Organization, calendar, task and print data are read and written through stored procedures, each
 * method building its own list of named parameters and handing it to DatabaseService. Results come
 * back in one of four shapes: a raw DataTable, a typed list mapped by ExecuteReader, a single
 * scalar turned into a string, or output parameters read back after ExecuteNonQuery. The methods
 * share no state beyond DatabaseService and can be called in any order. Most methods run one fixed
 * procedure; getPrintFooterGet runs whichever procedure its caller names.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;
using JalriMex.BPM.DataAccess.Common;
using JalriMex.BPMObject;
using JalriMex.AuthorizationObject;
namespace JalriMex.BPM.ObjectManager
{
	/// <summary>
	/// Manage system object
	/// </summary>
	public partial class BPMObjectManager : IBPMObjectManager
	{
        /// <summary>
        /// Returns the holiday dates that P1CalendarHolidayGet yields for the organization and date
        /// range, one date per result row.
        /// </summary>
        public IList<DateTime> GetHolidays(string orgId, DateTime startDate, DateTime endDate)
        {
            //构建参数
            List<ParameterBase> sqlParms = new List<ParameterBase>() {
                new DefaultParameter() {Name="@OrgID",Value=orgId,Direction=Direction.Input},
                new DefaultParameter() {Name="@StartDate",Value=startDate,Direction=Direction.Input},
                new DefaultParameter() {Name="@EndDate",Value=endDate,Direction=Direction.Input}
            };
            List<DateTime> ret = new List<DateTime>();

            // Only the first column of each row is used, so the procedure's first column must hold
            // a value Convert.ToDateTime accepts; if no rows come back, the list is empty.
            DataTable dt = DatabaseService.ExecuteDataTable("P1CalendarHolidayGet", sqlParms);
            foreach (DataRow row in dt.Rows)
            {
                ret.Add(Convert.ToDateTime(row[0]));
            }
            return ret;
        }

        /// <summary>
        /// Sends the range and the isWorkDay flag to P1CalendarUpdate and returns whatever
        /// ExecuteNonQuery reports, usually an affected-row count.
        /// </summary>
        public int UpdateHolidays(string orgId, DateTime startDate, DateTime endDate, bool isWorkDay)
        {
            //构建参数
            List<ParameterBase> sqlParms = new List<ParameterBase>() {
                new DefaultParameter() {Name="@OrgID",Value=orgId,Direction=Direction.Input},
                new DefaultParameter() {Name="@StartDate",Value=startDate,Direction=Direction.Input},
                new DefaultParameter() {Name="@EndDate",Value=endDate,Direction=Direction.Input},
                new DefaultParameter() {Name="@IsWorkDay",Value=isWorkDay,Direction=Direction.Input}
            };
            return DatabaseService.ExecuteNonQuery("P1CalendarUpdate", sqlParms);
        }
        /// <summary>
        /// get time out task
        /// </summary>
        public DataTable GetTimeOutTask(string orgId, bool isChild)
        {
            // Only orgId reaches the procedure; isChild is not added as a parameter.
            IList<ParameterBase> parms = new ParameterBase[] { 
                new DefaultParameter() { Name = "@OrgID", Value = orgId, Direction = Direction.Input }
            };

            return DatabaseService.ExecuteDataTable ("P1TimeOutTaskListGet",parms);
        }

        /// <summary>
        ///  query time out task
        /// </summary>
        public DataTable GetTimeOutTaskQuery(string OrgID, DateTime p_StartDate, DateTime p_EndDate)
        {
            // Parameter names keep the procedure's p_ prefix, so renaming them here breaks the
            // binding to P1TimeOutTaskQuery.
            IList<ParameterBase> parms = new ParameterBase[] {
                new DefaultParameter() {Name="@OrgID",Value=OrgID,Direction=Direction.Input},
                new DefaultParameter() {Name="@p_StartDate",Value=p_StartDate,Direction=Direction.Input},
                new DefaultParameter() {Name="@p_EndDate",Value=p_EndDate,Direction=Direction.Input}
            };
            return DatabaseService.ExecuteDataTable("P1TimeOutTaskQuery", parms);
        }
        /// <summary>
        /// keyWords is passed through as is; any filtering by keyword happens inside P2AccOrgGet.
        /// </summary>
        public IEnumerable<AccOrg> GetAccOrg(string pId, string keyWords)
        {
            List<ParameterBase> parms = new List<ParameterBase>()
            {
                new DefaultParameter(){Name="@PID", Value=pId, Direction=Direction.Input},
                new DefaultParameter(){Name ="@KeyWords", Value=keyWords,Direction=Direction.Input}
            };

            // ExecuteReader maps each result row to an AccOrg, and the list is returned without
            // further filtering.
            IList<AccOrg> result = DatabaseService.ExecuteReader<AccOrg>("P2AccOrgGet", parms);

            return result;
        }
        public IEnumerable<AccOrg> GetAccOrgByOrgId(string orgId)
        {
            // This goes to a different procedure, P1AccOrgGet, and binds the id as @POrgID rather
            // than @PID.
            List<ParameterBase> parms = new List<ParameterBase>()
            {
                new DefaultParameter(){Name="@POrgID", Value=orgId, Direction=Direction.Input}
            };

            IList<AccOrg> result = DatabaseService.ExecuteReader<AccOrg>("P1AccOrgGet", parms);
            
            return result;
        }
        public bool DeleteAccOrgMap(string ids)
        {
            List<ParameterBase> parms = new List<ParameterBase>()
            {
                new DefaultParameter(){Name = "@DeleteIDs", Value =ids,Direction=Direction.Input}
            };
            // The affected-row count is discarded, so a true result does not mean any rows were
            // removed.
            DatabaseService.ExecuteNonQuery("P1AccOrgDelete", parms);
            return true;
        }
        public bool SynchroOrg()
        {
            // Runs P1OrgSync with no parameters; any sync logic lives in the procedure.
            DatabaseService.ExecuteNonQuery("P1OrgSync");
            return true;
        }
        public bool SaveOrgAndAccOrgMap(AccOrg org)
        {
            // The whole AccOrg is serialized to XML and sent as one @xml parameter, so the
            // procedure reads the organization and its mapping from that document.
            string xml = JalriMex.BPM.DataAccess.Common.Utility.Serializer<AccOrg>(org);
            List<ParameterBase> parms = new List<ParameterBase>()
            {
                new DefaultParameter(){Name ="@xml", Value =xml, Direction=Direction.Input}
            };
            DatabaseService.ExecuteNonQuery("P1AccOrgUpdate", parms);
            return true;
        }
        /// <summary>
        /// 获取新单据编号
        /// </summary>
        public string GetBillNumber(string wfInstanceId)
        {
            List<ParameterBase> parms = new List<ParameterBase>()
            {
                new DefaultParameter(){Name ="@WFInstanceID", Value =wfInstanceId, Direction=Direction.Input}
            };
            // The new number comes from P0NewBillNumberGet as a scalar and is returned as its
            // string form.
            object obj = DatabaseService.ExecuteScalar("P0NewBillNumberGet", parms);
            return obj.ToString();
        }
        public string GetLegalOrgByOrgID(string orgId)
        {
            List<ParameterBase> parms = new List<ParameterBase>()
            {
                new DefaultParameter(){Name ="@OrgID", Value =orgId, Direction=Direction.Input}
            };
            // Same scalar-to-string pattern as GetBillNumber, here for the legal organization of
            // orgId.
            object obj = DatabaseService.ExecuteScalar("P1GetLegalOrgByOrgID", parms);
            return obj.ToString();
        }
        public IEnumerable<CYOrg> GetProjectList(string orgId, string keyWord ,int orgSort , int descendLevel)
        {
            // orgSort and descendLevel go to P1GetOrgChildrenBaseInfo as @OrgSort and
            // @DescendantsLevel; the procedure uses them to limit which children come back, and
            // each row is mapped to a CYOrg.
            List<ParameterBase> parms = new List<ParameterBase>()
            {
                new DefaultParameter(){Name = "@OrgID",Value = orgId, Direction = Direction.Input},
                new DefaultParameter(){Name = "@KeyWords",Value = keyWord, Direction = Direction.Input},
                new DefaultParameter(){Name = "@OrgSort",Value = orgSort, Direction = Direction.Input},
                new DefaultParameter(){Name = "@DescendantsLevel",Value = descendLevel, Direction = Direction.Input}
            };

            IList<CYOrg> result = DatabaseService.ExecuteReader<CYOrg>("P1GetOrgChildrenBaseInfo", parms);

            return result;
        }
        /// <summary>
        /// 结案并签
        /// </summary>
        public DataTable SettleMergeApprove(string wfTaskIds, string orgIds)
        {
            // Both arguments are single strings, so several task ids or org ids must arrive
            // already joined in the format P1SettleMergeApproveGet expects.
            ParameterBase[] parms = new DefaultParameter[] {
                new DefaultParameter() { Name = "@WFTaskInstanceIDs", Value = wfTaskIds, Direction = Direction.Input }, 
                new DefaultParameter() { Name = "@p_OrgID", Value = orgIds, Direction = Direction.Input }  
            };
            return DatabaseService.ExecuteDataTable("P1SettleMergeApproveGet", parms);
        }
        /// <summary>
        /// 获取用户部门信息
        /// </summary>
        public void GetUserOrgSortGet(string userId, out string orgId, out string orgName, out int orgSort)
        {
            // The three output parameters start as empty strings and 0 so the provider gets a type
            // for each; their values are filled in by P1UserOrgSortGet.
            List<ParameterBase> parms = new List<ParameterBase>()
            {
                new DefaultParameter(){Name ="@UserID", Direction =Direction.Input,Value=userId },
                new DefaultParameter(){Name="@OrgID", Direction =Direction.Output,Value=string.Empty },
                new DefaultParameter(){Name ="@OrgName",Direction =Direction.Output,Value = string.Empty},
                new DefaultParameter(){Name="@OrgSort",Direction=Direction.Output,Value=0}
            };

            DatabaseService.ExecuteNonQuery("P1UserOrgSortGet", parms);
            // Results are read back by position, so indexes 1, 2 and 3 must stay in step with the
            // order of the list above; inserting a parameter earlier in the list would shift them.
            orgId = parms[1].Value.ToString();
            orgName = parms[2].Value.ToString();
            // Convert.ToInt32 turns whatever the provider put into @OrgSort into an int.
            orgSort = Convert.ToInt32(parms[3].Value);
        }

        public System.Data.DataTable getPrintFooterGet(string p_WFInstanceID,string pro)
        {
            List<ParameterBase> parms = new List<ParameterBase>()
            {
                new DefaultParameter(){Name ="@p_WFInstanceID",Direction=Direction.Input,Value=p_WFInstanceID}
            };
            DataTable dt = DatabaseService.ExecuteDataTable(pro, parms);
            return dt;
        }

        public PrintTemplate PrintTemplateGet(string projectDepId, string templateCode)
        {
            ParameterBase[] parms = new DefaultParameter[] {
                new DefaultParameter() { Name = "@p_OrgID", Direction = Direction.Input, Value = projectDepId }, 
                new DefaultParameter() { Name = "@p_PrintTemplateCode", Direction = Direction.Input, Value = templateCode }
            };

            // Each row is mapped to a PrintTemplate for the organization and template code given.
            IList<PrintTemplate> reslt = DatabaseService.ExecuteReader<PrintTemplate>("P1PrintTemplateGet", parms);
            // Only the first template is returned when several match; an empty result gives null,
            // so callers must check for it.
            if (reslt.Count > 0)
            { 
                return reslt[0]; 
            }
            return null;
        }
	}
}
