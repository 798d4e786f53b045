/*
 * Provides the print-template, settlement-mode, account-title and workflow-route operations of the
 * object manager as thin wrappers over stored procedures. Each method builds an array of named
 * DefaultParameter inputs and passes it to DatabaseService with a fixed procedure name. Writers
 * that take objects first serialize them into a single string parameter, and readers get typed
 * results back from ExecuteReader<T>. ExecuteProcedure and GetParameter form the one generic path,
 * turning any dictionary into '@'-prefixed input parameters for any named procedure.
 * GetWFInstanceWaitingCounts is the only method that reads a value back through an output
 * parameter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Transactions;
using System.Linq;
using System.Linq.Expressions;
using System.Data;
using System.Data.Sql;

using JalriMex.BPMObject;
using JalriMex.BPM.DataAccess.Common;
using JalriMex.AuthorizationObject;
using JalriMex.ReportObject;

namespace JalriMex.BPM.ObjectManager
{
    public partial class BPMObjectManager : IBPMObjectManager
    {
        /// <summary>
        /// Static, so one lock object is shared by every instance of the manager.
        /// </summary>
        private static object syncObj = new object();
        
        #region 模板设置之提供报表的模板表
        /// <summary>
        /// 打印模板新增
        /// </summary>
        /// <param name="template"></param>
        /// <returns></returns>
        public bool PrintTemplateAdd(PrintTemplate template)
        {
            // The whole template goes to the procedure as one serialized string in a single
            // parameter, so this parameter list stays the same when PrintTemplate gains fields.
            string data = DataAccess.Common.Utility.Serializer<PrintTemplate>(template);

            IList<ParameterBase> parms = new DefaultParameter[]
                {
                    new DefaultParameter(){ Name = "@p_xmlPrintTemplate", Direction = Direction.Input, Value = data }
                };

            DatabaseService.ExecuteNonQuery("P1PrintTemplateAdd", parms);

            // There is no false path: the method returns true once ExecuteNonQuery returns, and
            // any exception thrown by that call propagates to the caller.
            return true;
        }

        /// <summary>
        /// 打印模板修改
        /// </summary>
        /// <param name="template"></param>
        /// <returns></returns>
        public bool PrintTemplateUpdate(PrintTemplate template)
        {
            // Same as PrintTemplateAdd except for the procedure name, so the parameter name must
            // be kept in step with it.
            string data = DataAccess.Common.Utility.Serializer<PrintTemplate>(template);

            IList<ParameterBase> parms = new DefaultParameter[]
                {
                    new DefaultParameter(){ Name = "@p_xmlPrintTemplate", Direction = Direction.Input, Value = data }
                };

            DatabaseService.ExecuteNonQuery("P1PrintTemplateUpdate", parms);

            return true;
        }

       /// <summary>
        /// 打印模板删除
       /// </summary>
       /// <param name="templateId"></param>
       /// <returns></returns>
        public bool PrintTemplateDelete(string templateId)
        {
            IList<ParameterBase> parms = new DefaultParameter[]
                {
                    new DefaultParameter(){ Name = "@p_PrintTemplateID", Direction = Direction.Input, Value = templateId }
                };

            // Only the ID is sent, and the template is not loaded first. Like the other writers,
            // this returns true whenever the call completes.
            DatabaseService.ExecuteNonQuery("P1PrintTemplateDelete", parms);
            return true;
        }
        #endregion

        /// <summary>
        /// 获取已通过币种映射的会计主体
        /// </summary>
        /// <returns></returns>
        public IEnumerable<AccOrg> GetMappedAccOrg()
        {
            return DatabaseService.ExecuteReader<AccOrg>("P1GetMappedAccOrg");
        }

        /// <summary>
        /// 获取【资金结算方式类型维护】数据
        /// </summary>
        /// <returns></returns>
        public IEnumerable<SettlementModeItem> GetSettlementItem()
        {
            // Takes no parameters and returns the procedure's rows as SettlementModeItem objects.
            return DatabaseService.ExecuteReader<SettlementModeItem>("P1GetSettlementMode");   
        }

        /// <summary>
        /// 获取【资金结算方式科目维护】数据
        /// </summary>
        /// <param name="orgId"></param>
        /// <param name="fiscalYear"></param>
        /// <returns></returns>
        public IEnumerable<SettlementModeSet> GetMappedSettlementModeSet(string orgId, int fiscalYear)
        {
            // Results are scoped to one accounting organization and one fiscal year; fiscalYear is
            // sent as an int, not as text.
            IList<ParameterBase> parms = new DefaultParameter[] 
                { 
                   new DefaultParameter() { Name = "@OrgID", Direction = Direction.Input, Value = orgId} ,
                   new DefaultParameter() { Name = "@FiscalYear", Direction = Direction.Input, Value = fiscalYear } 
                };
            return DatabaseService.ExecuteReader<SettlementModeSet>("P1GetSettlementModeSet", parms);   
        }

        /// <summary>
        /// 删除【资金结算方式科目维护】数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool DeleteMappedSettlementMode(string id)
        {
            IList<ParameterBase> parms = new DefaultParameter[] 
                { 
                   new DefaultParameter() { Name = "@ID", Direction = Direction.Input, Value = id} 
                };
            // The single ID is sent unchanged, and true is returned whenever the call completes.
            DatabaseService.ExecuteNonQuery("P1DeleteMappedSettlementMode", parms);
            return true;
        }

        /// <summary>
        /// 根据PID、年份和会计主体获取会计科目
        /// </summary>
        /// <param name="pid"></param>
        /// <param name="year"></param>
        /// <param name="orgnId"></param>
        /// <returns></returns>
        public IEnumerable<AccountTitle> GetAccountTitle(string pid,int year,string orgnId)
        {
            // Narrows account titles by pid, year and organization together; all three values are
            // sent exactly as the caller supplied them.
            IList<ParameterBase> parms = new DefaultParameter[] 
                { 
                   new DefaultParameter() { Name = "@PID", Direction = Direction.Input, Value = pid} ,
                   new DefaultParameter() { Name = "@Year", Direction = Direction.Input, Value = year} ,
                   new DefaultParameter() { Name = "@OrgnID", Direction = Direction.Input, Value = orgnId} 
                };
            return DatabaseService.ExecuteReader<AccountTitle>("P1GetAccountTitle", parms);
        }
        
        /// <summary>
        /// 保存/更新【资金结算方式科目维护】数据
        /// </summary>
        /// <param name="settlementModeSets"></param>
        /// <returns></returns>
        public bool SaveSettlementMode(IEnumerable<SettlementModeSet> settlementModeSets)
        {
            // Serializes the whole collection into one @xml string, so a single procedure call
            // saves or updates every row in it, and an empty collection still makes one call.
            string xml = DataAccess.Common.Utility.Serializer<SettlementModeSet>(settlementModeSets);
            IList<ParameterBase> parms = new DefaultParameter[] 
                { 
                   new DefaultParameter() { Name = "@xml", Direction = Direction.Input, Value = xml } 
                };
            DatabaseService.ExecuteNonQuery("P1SettlementModeSetUpdate", parms);
            return true;
        }

        /// <summary>
        /// 根据工作流的模板ID获取在用的工作流实例数
        /// </summary>
        /// <param name="wfTemplateID"></param>
        /// <returns></returns>
        public int GetWFInstanceWaitingCounts(string wfTemplateID)
        {
            // Only seeds the output parameter's initial value; it is overwritten from paras[1]
            // after the call.
            int counts = 0;
            IList<ParameterBase> paras = new DefaultParameter[] 
            {
                new DefaultParameter() 
                    { Name = "@WFTemplateID", Value = wfTemplateID, Direction = Direction.Input }, 
                new DefaultParameter() { Name = "@Counts", Value = counts, Direction = Direction.Output }
            };
            
            DatabaseService.ExecuteNonQuery("P1WFInstanceInUseCountGet", paras);
            // The result is read back from the same parameter object after execution, so index 1
            // must stay the @Counts entry. If the procedure sets @Counts to 3, Value.ToString()
            // gives "3" and int.Parse yields 3.
            counts = int.Parse(paras[1].Value.ToString());
            return counts;
        }

        /// <summary>
        /// 更改wfinstance中的OStatus的值
        /// </summary>
        /// <param name="wfInstanceID"></param>
        /// <param name="taskTemplateID"></param>
        /// <returns></returns>
        bool IBPMObjectManager.IsCreateChildWF(string wfInstanceID, string taskTemplateID)
        {
            IList<ParameterBase> parms = new DefaultParameter[]
                {
                    new DefaultParameter(){ Name = "@p_WFInstanceID", Direction = Direction.Input, Value = wfInstanceID },
                    new DefaultParameter(){ Name = "@p_OStatus", Direction = Direction.Input, Value = taskTemplateID }
                };

            int errorCode = DatabaseService.ExecuteNonQuery("P1UpdateWFInstanceStatus", parms);

            // True only when ExecuteNonQuery returns 0; any other value, such as 1, yields false.
            if (errorCode == 0) return true;

            return false;
        }

        /// <summary>
        /// 通用执行查询
        /// </summary>
        /// <param name="procedure"></param>
        /// <param name="paramDict"></param>
        /// <returns></returns>
        public DataTable ExecuteProcedure(string procedure, IDictionary paramDict = null)
        {
            // A null or empty procedure name returns null without reaching the database, so
            // callers must handle a null table.
            if (string.IsNullOrEmpty(procedure))
                return null;

            // With no dictionary, null is passed as the parameter list. Otherwise ToList runs the
            // lazy GetParameter iterator fully before the query, so {OrgID: "A01", Year: 5}
            // becomes @OrgID = "A01" and @Year = 5, both as inputs.
            if (paramDict == null)
                return DatabaseService.ExecuteDataTable(procedure, null);
            else
                return DatabaseService.ExecuteDataTable(procedure, GetParameter(paramDict).ToList());
        }

        private static readonly object objLock = new object();

        /// <summary>
        /// Iterator that names each parameter by putting '@' before the key's string form; values
        /// pass through unchanged, in the dictionary's enumeration order.
        /// </summary>
        private IEnumerable<ParameterBase> GetParameter(IDictionary parameters)
        {
            if (parameters == null)
                yield return null;
            foreach (DictionaryEntry item in parameters)
            {
                yield return new DefaultParameter()
                {
                    Name = string.Format("@{0}", item.Key),
                    Value = item.Value,
                    Direction = Direction.Input
                };
            }
        }
        /// <summary>
        /// 工作流路由规则CRUD（update6表）
        /// </summary>
        /// <param name="wfRouteExpressions"></param>
        /// <returns></returns>
        public bool UpdateWFRouteExpressions(IEnumerable<WFRouteExpression> wfRouteExpressions)
        {
            bool result = false;
            try
            {
                // Uses the same single-string pattern as SaveSettlementMode, so every route
                // expression in the collection reaches P1WFRouteExpressionUpdate in one call.
                string xml = DataAccess.Common.Utility.Serializer<WFRouteExpression>(wfRouteExpressions);
                IList<ParameterBase> parms = new DefaultParameter[]
                {
                    new DefaultParameter() { Name = "@xml", Direction = Direction.Input, Value = xml } 
                };
                DatabaseService.ExecuteNonQuery("P1WFRouteExpressionUpdate", parms);
                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                // Rethrows as a plain Exception that carries only the message, so callers do not
                // see the original exception type; the false assignment above is never returned.
                throw new Exception(ex.Message);
            }
            return result;
        }


        /// <summary>
        /// 工作流路由规则CRUD（update6表）
        /// </summary>
        ///<param name="wfRouteExpressionIDs"></param>
        /// <returns></returns>
        public bool DeleteWFRouteExpressions(string wfRouteExpressionIDs)
        {
            bool result = false;
            try
            {
                // The IDs arrive as one string and are passed unchanged in the single @DeleteIDs
                // parameter.
                IList<ParameterBase> parms = new DefaultParameter[]
                {
                    new DefaultParameter() { Name = "@DeleteIDs", Direction = Direction.Input, Value = wfRouteExpressionIDs } 
                };
                DatabaseService.ExecuteNonQuery("P1WFRouteExpressionDelete", parms);
                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                // Same rethrow as UpdateWFRouteExpressions: failures reach the caller as a plain
                // Exception with the original message.
                throw new Exception(ex.Message);
            }
            return result;
        }


        /// <summary>
        ///  工作流路由规则CRUD（update6表）
        /// </summary>
        /// <param name="wfTaskTemplateID"></param>
        /// <returns></returns>
        public IEnumerable<WFRouteExpression> GetWFRouteExpressions(string wfTaskTemplateID)
        {
            IList<ParameterBase> parms = new DefaultParameter[] 
                { 
                   new DefaultParameter() { Name = "@WFTaskTemplateID", Direction = Direction.Input, Value = wfTaskTemplateID} 
                };
            // Fetches the route expressions for one task template and is the lookup counterpart of
            // the two writers above.
            return DatabaseService.ExecuteReader<WFRouteExpression>("P1WFRouteExpressionGetByWFTaskTemplateID", parms);   
        }
    }
}
