/*
 * Forwards BPM operations to a remote IBPMService: each method runs one service call inside
 * ChannelPoolWrapper.Using, always with the endpoint name "BPMService", the argument 3 and a
 * CYSqlFault exception hit. None of these methods reads or writes a field, so they need no call
 * order. They differ in how failures reach the caller. GetDepositBalance, UpdateFormTemplateV2,
 * DeleteFormtemplateV2 and ExecuteProcedure turn any exception into a response with success false
 * and the exception message. GetOrgByUserDutyV2 rethrows, and the route-expression and form-item
 * methods let exceptions propagate unchanged.
 */
namespace JalriMex.DraviTec
{
    using JalriMex.ApplicationServices;
    using JalriMex.AuthorizationObject;
    using JalriMex.BPMObject;
    using JalriMex.BPMObjectWrapper;
    using JalriMex.FormObject;
    using JalriMex.ObjectBase;
    using JalriMex.Service.Utility;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;

    public partial class BPMManager : IBPMManager
    {
        public CYResponse<decimal> GetDepositBalance(string orgId, string employeeId)
        {
            CYResponse<decimal> response;
            decimal num = 0M;
            try
            {
                // The balance is read first and only then wrapped, so a failed call never yields a
                // response carrying a partial value.
                num = ChannelPoolWrapper<IBPMService>.Using<decimal>("BPMService", 3, c => c.GetDepositBalance(orgId, employeeId), new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
                // Success is not assigned on this path, so its value comes from how CYResponse is
                // constructed.
                response = new CYResponse<decimal>();
                response.Data = num;
            }
            catch (Exception exception)
            {
                // On failure Data is never set; callers should check success before reading it.
                response = new CYResponse<decimal>();
                response.success = false;
                response.msg = exception.Message;
            }
            return response;
        }

        public CYResponse UpdateFormTemplateV2(string xml)
        {
            CYResponse response;
            try
            {
                // The service's own CYResponse is returned as is, so its success and msg come from
                // the remote side.
                return ChannelPoolWrapper<IBPMService>.Using<CYResponse>("BPMService", 3, c => c.UpdateFormTemplateV2(xml), new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
            }
            catch (Exception exception)
            {
                // The failure object is a CYResponse<decimal> returned through the non-generic
                // CYResponse type, so callers of this method see only success and msg.
                response = new CYResponse<decimal>();
                response.success = false;
                response.msg = exception.Message;
            }
            return response;
        }

        public IEnumerable<CYOrg> GetOrgByUserDutyV2(string orgId, string userId, int orgSort)
        {
            try
            {
                return ChannelPoolWrapper<IBPMService>.Using<IEnumerable<CYOrg>>("BPMService", 3, c => c.GetOrgByUserDutyV2(orgId, userId, orgSort), new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
            }
            catch (Exception exception)
            {
                // Unlike the response-returning methods, a failure here reaches the caller as an
                // exception, not as a flagged result.
                throw exception;
            }
        }

        public CYResponse DeleteFormtemplateV2(string formtemplateIds)
        {
            try
            {
                // formtemplateIds is passed through as one string without being split or checked
                // here.
                return ChannelPoolWrapper<IBPMService>.Using<CYResponse>("BPMService", 3, c => c.DeleteFormtemplateV2(formtemplateIds), new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
            }
            catch (Exception exception)
            {
                CYResponse response = new CYResponse();
                response.success = false;
                response.msg = exception.Message;
                return response;
            }
        }

        public CYResponse<DataTable> ExecuteProcedure(string procedure, IDictionary paramDict = null)
        {
            CYResponse<DataTable> response;
            DataTable data = null;
            try
            {
                // paramDict defaults to null and is forwarded unchanged, so a procedure with no
                // parameters is called by omitting it.
                data = ChannelPoolWrapper<IBPMService>.Using<DataTable>("BPMService", 3, c => c.ExecuteProcedure(procedure, paramDict), new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
                response = new CYResponse<DataTable>();
                response.Data = data;
            }
            catch (Exception exception)
            {
                // Any exception, including a CYSqlFault, ends up as success false with the
                // message, and Data is left unset.
                response = new CYResponse<DataTable>();
                response.success = false;
                response.msg = exception.Message;
            }
            return response;
        }

        public bool UpdateWFRouteExpressions(IEnumerable<WFRouteExpression> wfRouteExpressions)
        {
            // No catch here, so both a false result and an exception can signal failure to the
            // caller.
            bool flag = ChannelPoolWrapper<IBPMService>.Using<bool>("BPMService", 3, client => client.UpdateWFRouteExpressions(wfRouteExpressions), new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
            return flag;
        }

        public bool DeleteWFRouteExpressions(string wfRouteExpressionIDs)
        {
            bool flag = ChannelPoolWrapper<IBPMService>.Using<bool>("BPMService", 3, client => client.DeleteWFRouteExpressions(wfRouteExpressionIDs), new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
            return flag;
        }

        public IEnumerable<WFRouteExpression> GetWFRouteExpressions(string wfTaskTemplateID)
        {
            IEnumerable<WFRouteExpression> enumerable = ChannelPoolWrapper<IBPMService>.Using<IEnumerable<WFRouteExpression>>("BPMService", 3, client => client.GetWFRouteExpressions(wfTaskTemplateID), new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
            return enumerable;
        }

        public IEnumerable<FormTemplateItem> GetFormTemplateItemsByWFTaskTemplateID(string wfTaskTemplateId, bool isInWF)
        {
            // isInWF is forwarded unchanged; this method does no filtering of its own.
            IEnumerable<FormTemplateItem> enumerable = ChannelPoolWrapper<IBPMService>.Using<IEnumerable<FormTemplateItem>>("BPMService", 3, client => client.GetFormTemplateItemsByWFTaskTemplateID(wfTaskTemplateId, isInWF), new IExceptionHit[] { new ExceptionHit<CYSqlFault>() });
            return enumerable;
        }
    }
}
