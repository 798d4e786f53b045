/*
 * Runs stored procedures through DatabaseService for form references, object attribute and
 * income/pay settings, auxiliary accounting settings, departments, and form vouchers. Each method
 * builds an array of named input parameters, passes it with a procedure name, and returns a
 * DataTable, a typed sequence from ExecuteReader, or a bool. Save methods first turn a model
 * object or a whole sequence of models into XML with Utility.Serializer and send that XML as one
 * parameter, so the procedure must parse it. The methods keep no fields of their own and share
 * only DatabaseService and Utility. IsObjectNameExist also reads an output parameter back from the
 * same array after the call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using JalriMex.AuthorizationObject;
using JalriMex.FormObject;
using JalriMex.BPM.DataAccess.Common;
using LORROVAN.Model;
namespace LORROVAN.Manager
{
    public partial class RENREVANService : IRENREVANService
    {
        /// <summary>
        /// 取参照值
        /// </summary>
        /// <param name="formRefID"></param>
        /// <param name="userID"></param>
        /// <param name="isDetailRef"></param>
        /// <param name="parameterXml"></param>
        /// <param name="selectedID"></param>
        /// <returns></returns>
        public DataTable GetRefDataByRefDataID(string formRefID, string userID, int isDetailRef, string parameterXml, string selectedID)
        {
            // A value of exactly 0 sends selectedID as a fifth parameter to the procedure keyed by
            // selected ID. Any other value, such as 1 or -1, takes the else branch and drops
            // selectedID. isDetailRef itself is still passed, so the first procedure always
            // receives 0 for it.
            if (isDetailRef == 0)
            {
                IList<ParameterBase> localparms = new DefaultParameter[]{
                new DefaultParameter{Name = "@p_FormRefID",Direction = Direction.Input,Value = formRefID},
                new DefaultParameter{Name = "@p_UserID",Direction = Direction.Input,Value = userID},
                new DefaultParameter{Name = "@p_IsDetailRef",Direction = Direction.Input,Value =isDetailRef},
                new DefaultParameter{Name = "@P_ParameterXml",Direction = Direction.Input,Value =parameterXml},
                new DefaultParameter{Name = "@p_SelectedID",Direction = Direction.Input,Value =selectedID}
                };
                return DatabaseService.ExecuteDataTable("PS1Ref_GetRefDataBYSelectedID", localparms);
            }
            else
            {
                // Same list as the branch above minus @p_SelectedID, so a selectedID given here
                // has no effect on the result.
                IList<ParameterBase> localparms = new DefaultParameter[]{
                new DefaultParameter{Name = "@p_FormRefID",Direction = Direction.Input,Value = formRefID},
                new DefaultParameter{Name = "@p_UserID",Direction = Direction.Input,Value = userID},
                new DefaultParameter{Name = "@p_IsDetailRef",Direction = Direction.Input,Value =isDetailRef},
                new DefaultParameter{Name = "@P_ParameterXml",Direction = Direction.Input,Value =parameterXml}
                };

                return DatabaseService.ExecuteDataTable("PS1Ref_GetRefDataBYFormRefID", localparms);
            }
        }

        /// <summary>
        /// 参照
        /// </summary>
        /// <param name="formRefID"></param>
        /// <param name="userID"></param>
        /// <param name="isDetailRef"></param>
        /// <param name="parameterXml"></param>
        /// <returns></returns>
        public DataTable GetMainRefData(string formRefID, string userID, int isDetailRef, string parameterXml)
        {
            // Sends the same four parameters as the non-zero branch of GetRefDataByRefDataID but
            // calls a different procedure. isDetailRef is forwarded unchanged rather than choosing
            // a branch.
            IList<ParameterBase> localparms = new DefaultParameter[]{
                new DefaultParameter{Name = "@p_FormRefID",Direction = Direction.Input,Value = formRefID},
                new DefaultParameter{Name = "@p_UserID",Direction = Direction.Input,Value = userID},
                new DefaultParameter{Name = "@p_IsDetailRef",Direction = Direction.Input,Value =isDetailRef},
                new DefaultParameter{Name = "@P_ParameterXml",Direction = Direction.Input,Value =parameterXml}
                };
            return DatabaseService.ExecuteDataTable("PS1Ref_GetRefDataBYFormRefID_IDName", localparms);
        }

        /// <summary>
        /// 获取供应商或物料
        /// </summary>
        /// <param name="sysBranch"></param>
        /// <param name="objectId"></param>
        /// <returns></returns>
        public IEnumerable<ObjectAttrVchDataItem> ObjectAttrVchDataItemGet(string sysBranch, string objectId)
        {
            // Branch and object ID are the same pair that ObjectAttrVchDataItemUpdate sends when
            // saving these items back.
            IList<ParameterBase> localparms = new DefaultParameter[]{
                    new DefaultParameter{Name = "@p_SysBranch",Direction = Direction.Input,Value = sysBranch},
                    new DefaultParameter{Name = "@p_ObjectID ",Direction = Direction.Input,Value =objectId}
                };
            // Rows are mapped by ExecuteReader onto ObjectAttrVchDataItem instances; the sequence
            // is returned directly without further filtering.
            return DatabaseService.ExecuteReader<ObjectAttrVchDataItem>("PS1ObjectAttrVchDataItemGet", localparms);
        }

        /// <summary>
        /// 获取供应商或物料收受款设置
        /// </summary>
        /// <param name="sysBranch"></param>
        /// <returns></returns>
        public IEnumerable<S1ObjectIncomePaySet> ObjectIncomePayGet(string sysBranch)
        {
            // Filters only by branch; unlike the attribute items, no object ID narrows the result.
            IList<ParameterBase> localparms = new DefaultParameter[]{
                    new DefaultParameter{Name = "@p_SysBranch",Direction = Direction.Input,Value = sysBranch}
                };
            return DatabaseService.ExecuteReader<S1ObjectIncomePaySet>("PS1ObjectIncomePaySetGet", localparms);
        }

        /// <summary>
        /// 收受款设置更新
        /// </summary>
        /// <param name="objectIncomePayset"></param>
        /// <returns></returns>
        public bool ObjectIncomePaySetUpdate(S1ObjectIncomePaySet objectIncomePayset)
        {
            bool flag = false;
            try
            {
                // The whole record travels as one XML string in @XML, so adding a property to the
                // model changes what the procedure receives.
                string xml = Utility.Serializer<S1ObjectIncomePaySet>(objectIncomePayset);
                IList<ParameterBase> localparms = new DefaultParameter[]{
                    new DefaultParameter{Name = "@XML",Direction = Direction.Input,Value = xml}
                };
                // Whatever ExecuteNonQuery returns is discarded; success here means only that no
                // exception was thrown.
                DatabaseService.ExecuteNonQuery("PS1ObjectIncomePaySetUpdate", localparms);
                // Set only after the procedure returns. Because the catch rethrows, the false
                // assigned there never reaches a caller: the method either returns true or throws.
                flag = true;
            }
            catch (Exception err)
            {
                flag = false;
                // The new Exception carries only the message. The original exception type, stack
                // trace and inner exception are not kept, so callers can only catch Exception.
                throw new Exception(err.Message);
            }
            return flag;
        }

        /// <summary>
        /// 供应商或物料表头其它项保存
        /// </summary>
        /// <param name="objectAttrVchItemData"></param>
        /// <param name="sysBranch"></param>
        /// <param name="objectId"></param>
        /// <returns></returns>
        public bool ObjectAttrVchDataItemUpdate(IEnumerable<ObjectAttrVchDataItem> objectAttrVchItemData, string sysBranch, string objectId)
        {
            bool flag = false;
            try
            {
                // The entire sequence becomes one XML document, while branch and object ID go as
                // separate parameters, so a single call saves every item for one object.
                string xml = Utility.Serializer<ObjectAttrVchDataItem>(objectAttrVchItemData);
                IList<ParameterBase> localparms = new DefaultParameter[]{
                    new DefaultParameter{Name = "@XML",Direction = Direction.Input,Value = xml},
                    new DefaultParameter{Name = "@p_SysBranch",Direction = Direction.Input,Value =sysBranch},
                    new DefaultParameter{Name = "@p_ObjectID",Direction = Direction.Input,Value =objectId}
                };
                // As in the income/pay update, success is judged only by the absence of an
                // exception.
                DatabaseService.ExecuteNonQuery("PS1ObjectAttrVchDataItemUpdate", localparms);
                flag = true;
            }
            catch (Exception err)
            {
                flag = false;
                throw new Exception(err.Message);
            }
            return flag;
        }

        /// <summary>
        /// 辅助核算保存
        /// </summary>
        /// <param name="assist"></param>
        /// <returns></returns>
        public bool AssistSetUpdate(IEnumerable<GroupAndUserAssistSet> assist)
        {
            // No try/catch here: failures from serialization or the procedure propagate with their
            // original type and stack trace, unlike the other save methods.
            string xml = Utility.Serializer<GroupAndUserAssistSet>(assist);
                  IList<ParameterBase> localparms = new DefaultParameter[]{
                    new DefaultParameter{Name = "@xml",Direction = Direction.Input,Value = xml}
                };
            DatabaseService.ExecuteNonQuery("P1AssistSetUpdate", localparms);
                  
            // Returned unconditionally once the procedure call completes without throwing.
            return true;
        }

        /// <summary>
        /// 查询已设置的辅助核算的值
        /// </summary>
        /// <param name="DataValue"></param>
        /// <param name="orgId"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        public IEnumerable<GroupAndUserAssistSet> AssistSetGet(string DataValue, string orgId, int year)
        {
            // Results are narrowed by data value, organization and fiscal year together; the year
            // is sent as an int.
            IList<ParameterBase> localparms = new DefaultParameter[]{
                    new DefaultParameter{Name = "@DataValue",Direction = Direction.Input,Value = DataValue},
                    new DefaultParameter{Name = "@OrgID",Direction = Direction.Input,Value = orgId},
                    new DefaultParameter{Name = "@FiscalYear",Direction = Direction.Input,Value =year}
                };
            return DatabaseService.ExecuteReader<GroupAndUserAssistSet>("P1AssistSetGet", localparms);
        }

        /// <summary>
        /// 查询辅助核算各类型各科目代码
        /// </summary>
        /// <param name="DateType"></param>
        /// <param name="year"></param>
        /// <param name="DataValue"></param>
        /// <param name="orgId"></param>
        /// <returns></returns>
        public IEnumerable<GroupAndUserAssistSet> AsstItemGet(string DateType, int year, string DataValue, string orgId)
        {
            // The parameters are built in the order DataType, Year, OrgID, DataValue, which
            // differs from the method's argument order.
            IList<ParameterBase> localparms = new DefaultParameter[]{
                    new DefaultParameter{Name = "@DataType",Direction = Direction.Input,Value = DateType},
                    new DefaultParameter{Name = "@Year",Direction = Direction.Input,Value = year},
                    new DefaultParameter{Name = "@OrgID ",Direction = Direction.Input,Value = orgId},
                     new DefaultParameter{Name = "@DataValue",Direction = Direction.Input,Value = DataValue}
                };
            // Returns the same model type as AssistSetGet, so both lists can be handled by the
            // same code.
            return DatabaseService.ExecuteReader<GroupAndUserAssistSet>("P2CY02AsstItemGet", localparms);
            }

        /// <summary>
        /// 获取部门
        /// </summary>
        /// <param name="orgId"></param>
        /// <param name="userId"></param>
        /// <param name="orgSort"></param>
        /// <returns></returns>
        public IEnumerable<CYOrg> GetDeptByOrgIdAndUseId(string orgId, string userId, int orgSort)
        {
            // orgId is sent under the name @p_POrgID and orgSort as an integer.
            IList<ParameterBase> localparms = new DefaultParameter[]{
                    new DefaultParameter{Name = "@p_POrgID",Direction = Direction.Input,Value =orgId},
                    new DefaultParameter{Name = "@p_UserID",Direction = Direction.Input,Value =userId},
                    new DefaultParameter{Name = "@p_OrgSort",Direction = Direction.Input,Value =orgSort}
                };
            return DatabaseService.ExecuteReader<CYOrg>("P1GetOrgByUserDuty", localparms);
        }


        public bool IsObjectNameExist(string WFInstanceID, string ObjectName)
        {
            bool flag = false;
            try
            {
                // The third entry is an output parameter with no initial value; the procedure
                // fills it during the call.
                IList<ParameterBase> localparms = new DefaultParameter[]{
                    new DefaultParameter{Name = "@p_WFInstanceID",Direction = Direction.Input,Value =WFInstanceID},
                    new DefaultParameter{Name = "@p_ObjectName",Direction = Direction.Input,Value =ObjectName},
                    new DefaultParameter{Name = "@Exists",Direction = Direction.Output}
                    };
                // The output value is only available after this call, so the check below must
                // follow it.
                DatabaseService.ExecuteNonQuery("P1GetFormObjectInstanceExists", localparms);
                // Reads the output by index 2, so @Exists must stay third in the array. The value
                // is compared as text: 1 gives true, 0 or any other value gives false. A null
                // Value throws inside the try and is rewrapped by the catch.
                flag = (localparms[2].Value.ToString() == "1") ? true : false;
            }
            catch (Exception err)
            {
                // Rewraps with the message only, so the original exception type is lost.
                throw new Exception(err.Message);
            }
            return flag;
        }

        public bool CreateFormTmpVch(string formInstance, bool isMerge, string userId, DateTime vchDate)
        {
            bool flag = false;
            try
            {
                // isMerge is passed as a bool and vchDate as a DateTime, leaving the conversion to
                // database types to DatabaseService.
                IList<ParameterBase> localparms = new DefaultParameter[]{
                    new DefaultParameter{Name = "@FormInstanceID",Direction = Direction.Input,Value =formInstance},
                    new DefaultParameter{Name = "@IsMerge",Direction = Direction.Input,Value =isMerge},
                    new DefaultParameter{Name = "@UserID",Direction = Direction.Input,Value =userId},
                    new DefaultParameter{Name = "@VchDate  ",Direction = Direction.Input,Value =vchDate}
                    };
                DatabaseService.ExecuteNonQuery("P1FormTmpVchCreate", localparms);
                // True means only that the procedure ran without throwing; nothing here checks
                // what it wrote.
                flag= true;
            }
            catch (Exception err)
            {
                flag = false;
                throw new Exception(err.Message);
            }
            return flag;
        }

        public IEnumerable<Certificates> GetVchListByFormInstanceID(string formInstanceId)
        {
            // Takes a single form instance ID and nothing else narrows the query.
            IList<ParameterBase> localparms = new DefaultParameter[]{
                    new DefaultParameter{Name = "@p_FormInstanceID",Direction = Direction.Input,Value =formInstanceId}
                };
            // Rows are mapped onto Certificates and returned as the sequence from ExecuteReader.
            return DatabaseService.ExecuteReader<Certificates>("P1GetVchListByFormInstanceID", localparms);
        }
    }
}
