/*
 * Wraps stored-procedure calls on DatabaseService for workflow business types, user authorizations
 * of business types, handled task instances, workflow and task status changes, sub-workflow
 * instances and indicator values. Each method builds a fixed array of DefaultParameter objects,
 * then calls one named procedure. ExecuteReader is used for row sets and ExecuteNonQuery for
 * writes, and the outcome is mapped to a list or a bool. Batch writes turn the whole entity
 * collection into one string with Utility.Serializer. Output parameters are read back from the
 * same array by index after the call, so parameter order inside those arrays is significant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalriMex.BPMObject;
using JalriMex.BPM.DataAccess.Common;

namespace JalriMex.BPM.ObjectManager
{
    /// <summary>
    /// 业务管理对象
    /// </summary>
    public partial class BPMObjectManager : IBPMObjectManager
    {
        #region WFTaskInstanceHoandledGet
        /// <summary>
        /// 获取经办人已经办任务实例
        /// </summary>
        /// <param name="userID">UserID</param>
        /// <param name="orgID">OrgID</param>
        /// <param name="wfBisTypeID">WFBisTypeID</param>
        /// <param name="recTotal">RecTotal</param>
        /// <param name="pageIndex">PageIndex</param>
        /// <param name="pageSize">PageSize</param>
        /// <param name="orderField">OrderField</param>
        /// <param name="orderType">OrderType</param>
        /// <returns></returns>
        public IList<WFTaskInstanceExt> WFTaskInstanceHandledGet(string userID, string orgID,string wfBisTypeID, out int recTotal, string dutyID = null, string startOrgID = null, DateTime? startDT = null, DateTime? endDT = null, string keyWords = "", int pageIndex = 1, int pageSize = 20, string orderField = "WFInstanceName", bool orderType = true)
        {
            // Every filter is passed exactly as given, including null dutyID, startOrgID, startDT
            // and endDT, so what a missing filter means is left to the procedure. orderType goes
            // in as a bool, and orderField defaults to WFInstanceName. The last entry is the only
            // output parameter and has to stay at index 12 for the read below.
            IList<ParameterBase> sqlPars = new DefaultParameter[] { 
                new DefaultParameter { Name = "@p_UserID",  Value = userID,  Direction = Direction.Input },
                new DefaultParameter { Name = "@p_OrgID",  Value = orgID,  Direction = Direction.Input },
                new DefaultParameter { Name = "@p_WFBisTypeID ",  Value = wfBisTypeID,  Direction = Direction.Input },
                new DefaultParameter { Name = "@p_DutyID",  Value = dutyID,  Direction = Direction.Input },
                new DefaultParameter { Name = "@p_StartOrgID",  Value = startOrgID,  Direction = Direction.Input },
                new DefaultParameter { Name = "@p_StartDT  ",  Value = startDT,  Direction = Direction.Input },
                new DefaultParameter { Name = "@p_EndDT ",  Value = endDT,  Direction = Direction.Input },
                new DefaultParameter { Name = "@p_strKeyWords ",  Value = keyWords,  Direction = Direction.Input },
                new DefaultParameter { Name = "@p_PageIndex ",  Value = pageIndex,  Direction = Direction.Input },
                new DefaultParameter { Name = "@p_PageSize ",  Value = pageSize,  Direction = Direction.Input },
                new DefaultParameter { Name = "@p_OrderField ",  Value = orderField,  Direction = Direction.Input },
                new DefaultParameter { Name = "@p_OrderType ",  Value = orderType,  Direction = Direction.Input },
                new DefaultParameter { Name = "@p_RecTotal",  Value = 0,  Direction = Direction.Output }
            };
            // Returns one page of rows mapped to WFTaskInstanceExt; the total across all pages
            // comes back separately through the output parameter.
            IList<WFTaskInstanceExt> lists = DatabaseService.ExecuteReader<WFTaskInstanceExt>("P1WFTaskInstanceHandledGet", sqlPars);

            // Reads the output by position, so inserting a parameter earlier in the array shifts
            // this index. If the value is still the initial 0, recTotal is 0. ToString on a null
            // Value throws, and int.Parse throws on a non-integer string.
            recTotal = int.Parse(sqlPars[12].Value.ToString());
            return lists;
        }
        #endregion

        #region GetAllWFBisTypes
        /// <summary>
        /// 获取业务类别
        /// </summary>
        /// <returns></returns>
        public IEnumerable<WFBisType> GetAllWFBisTypes()
        {
            // Takes no parameters, so the list is not narrowed to any user or role.
            return DatabaseService.ExecuteReader<WFBisType>("P1GetAllWFBisType");
        }
        #endregion

        #region GetWFBisTypes
        /// <summary>
        /// 根据用户或角色获取流程分类
        /// </summary>
        /// <param name="IdentityType"></param>
        /// <param name="IdentityID"></param>
        /// <returns></returns>
        public IEnumerable<WFBisType> GetWFBisTypes(JalriMex.AuthorizationObject.IdentityType IdentityType, string IdentityID)
        {
            // IdentityType is passed as the enum value itself, together with IdentityID, for the
            // procedure to select by.
            IList<ParameterBase> sqlPars = new DefaultParameter[] { 
                new DefaultParameter { Name = "@IdentityType",  Value = IdentityType,  Direction = Direction.Input },
               new DefaultParameter { Name = "@IdentityID",  Value = IdentityID,  Direction = Direction.Input }
            };

            return DatabaseService.ExecuteReader<WFBisType>("P1GetWFBisType",sqlPars);
        }
        #endregion

        #region 添加、修改、删除工作流业务分类

        /// <summary>
        /// 修改工作流业务分类
        /// </summary>
        /// <param name="wfBisTypes">修改实体集合</param>
        /// <returns></returns>
        public bool UpdateWFBisTypes(IEnumerable<JalriMex.BPMObject.WFBisType> wfBisTypes)
        {
            // The whole collection becomes one string, so every entity is updated through a single
            // procedure call rather than one call per entity.
            string xmlNode = Utility.Serializer(wfBisTypes);
            IList<ParameterBase> sqlPars = new DefaultParameter[] { 
                new DefaultParameter { Name = "@p_xmlWFBisType",  Value = xmlNode,  Direction = Direction.Input }
            };
            int resultValue = DatabaseService.ExecuteNonQuery("[P1UpdateWFBisType]", sqlPars);

            // Only a negative result counts as failure; zero or any positive value returns true.
            if (resultValue < 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 添加新的工作流业务分类
        /// </summary>
        /// <param name="newBisTypes">新的实体</param>
        /// <returns></returns>
        public IEnumerable<WFBisType> AddWFBisTypes(IEnumerable<WFBisType> newBisTypes)
        {
            // Uses the same single-string batching as UpdateWFBisTypes.
            string xmlNode = Utility.Serializer(newBisTypes);
            IList<ParameterBase> sqlPars = new DefaultParameter[] { 
                new DefaultParameter { Name = "@p_xmlWFBisType",  Value = xmlNode,  Direction = Direction.Input }
            };
            // Uses ExecuteReader, so the caller gets whatever rows the procedure selects after
            // inserting, not the objects that were passed in.
            return DatabaseService.ExecuteReader<WFBisType>("[P1AddWFBisType]", sqlPars);           
        }

        /// <summary>
        /// 删除工作流业务分类
        /// </summary>
        /// <param name="wfBisTypes">需要删除的工作流业务分类集合</param>
        /// <returns></returns>
        public bool DeleteWFBisTypes(IEnumerable<WFBisType> wfBisTypes)
        {
            // Builds a comma-separated ID list that keeps a trailing comma. For IDs A and B the
            // string is "A,B,". An empty collection yields an empty string, which is still sent
            // on.
            StringBuilder strIDs = new StringBuilder();
            foreach (JalriMex.BPMObject.WFBisType w in wfBisTypes)
            {
                strIDs.Append(w.WFBisTypeID).Append(",");
            }
            // The deletion itself is done only through DeleteWFBisTypesByIds, so both entry points
            // share the same failure rule.
            return DeleteWFBisTypesByIds(strIDs.ToString());
        }

        /// <summary>
        /// 删除工作流业务分类
        /// </summary>
        /// <param name="wfBisIds">需要删除的工作流业务分类ID集合</param>
        /// <returns></returns>
        public bool DeleteWFBisTypesByIds(string wfBisIds)
        {
            // wfBisIds is passed unchanged, so a caller building its own string should match the
            // format that DeleteWFBisTypes produces.
            IList<ParameterBase> sqlPars = new DefaultParameter[] { 
                new DefaultParameter { Name = "@p_WFBisTypeIDs",  Value = wfBisIds,  Direction = Direction.Input }
            };
            int resultValue = DatabaseService.ExecuteNonQuery("[P1DeleteWFBisType]", sqlPars);

            // As in UpdateWFBisTypes, only a negative result is reported as failure.
            if (resultValue < 0)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region UserBizTypeAuthorizeGet
        /// <summary>
        /// 根据用户ID、职责ID、组织ID获取授权的业务
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="dutyId"></param>
        /// <param name="orgId"></param>
        /// <returns></returns>
        public IEnumerable<UserBisType> GetUserBisTypeByUserIDAndOrgIDAndDutyID(string userId, string dutyId, string orgId)
        {
            // The array lists OrgID before DutyID, the reverse of the method's argument order.
            // Each value is paired with its own name.
            IList<ParameterBase> sqlPars = new DefaultParameter[] { 
                new DefaultParameter { Name = "@UserID",  Value = userId,  Direction = Direction.Input },
                new DefaultParameter { Name = "@OrgID",  Value = orgId,  Direction = Direction.Input },
                new DefaultParameter { Name = "@DutyID",  Value = dutyId,  Direction = Direction.Input }
            };
            return DatabaseService.ExecuteReader<UserBisType>("P1UserBizTypeAuthorizeGet", sqlPars);
        }
        #endregion

        #region UpdateUserBizTypeAuthorize
        /// <summary>
        /// 修改用户授权的业务
        /// </summary>
        /// <param name="userBisTypes">授权的业务集合</param>
        /// <returns></returns>
        public bool UpdateUserBizTypeAuthorize(IEnumerable<UserBisType> userBisTypes)
        {
            // The entire set of authorizations is serialized into one string and sent under @xml
            // in a single call.
            string xmlNode = Utility.Serializer(userBisTypes);
            IList<ParameterBase> sqlPars = new DefaultParameter[] { 
                new DefaultParameter { Name = "@xml",  Value = xmlNode,  Direction = Direction.Input }
            };
            int resultValue = DatabaseService.ExecuteNonQuery("[P1UserBizTypeAuthorizeUpdate]", sqlPars);

            // Only a negative result is reported as failure, the same rule the business-type
            // writes use.
            if (resultValue < 0)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region P1GetUserBizType
        /// <summary>
        /// 根据用户ID、组织ID、职能ID获取用户可以发起的流程
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="orgId">组织ID</param>
        /// <param name="dutyId">职能ID(可选)</param>
        /// <returns></returns>
        public IEnumerable<UserBisType> GetUserWFBisType(string userId, string orgId, string dutyId = "")
        {
            // dutyId defaults to an empty string rather than null, so when it is omitted the
            // procedure receives an empty value.
            IList<ParameterBase> sqlPars = new DefaultParameter[] { 
                new DefaultParameter { Name = "@UserID",  Value = userId,  Direction = Direction.Input },
                new DefaultParameter { Name = "@OrgID",  Value = orgId,  Direction = Direction.Input },
                new DefaultParameter { Name = "@DutyID",  Value = dutyId,  Direction = Direction.Input }
            };
            return DatabaseService.ExecuteReader<UserBisType>("P1UserWFBisTypeGet", sqlPars);
        }
        #endregion

        #region UpdateWFTaskInstanceStatus
        /// <summary>
        /// 更新流程实例任务状态
        /// 适用于：1.流程实例导航图中的任务状态在合并、转移时更新2.流程实例审批意见中的任务状态在合并、转移时更新
        /// </summary>
        /// <param name="wfInstanceID">流程实例ID</param>
        /// <param name="status">新状态</param>
        /// <returns></returns>
        public bool UpdateWFTaskInstanceStatus(string wfInstanceID, EnumWFStatus status)
        {
            // Only the new status is sent. Unlike UpdateWFInstanceStatus, there is no old status.
            IList<ParameterBase> sqlPars = new DefaultParameter[] { 
                new DefaultParameter { Name = "@p_WFInstanceID",  Direction = Direction.Input, Value = wfInstanceID }, 
                new DefaultParameter { Name = "@p_NStatus",  Direction = Direction.Input, Value = status }
            };
            int resultValue = DatabaseService.ExecuteNonQuery("P1UpdateWFTaskInstanceStatus", sqlPars);
            // Unlike the business-type writes, success here needs a result of exactly 0. Any other
            // value, positive or negative, returns false.
            if (resultValue == 0)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// 更新流程实例状态
        /// </summary>
        /// <param name="wfInstanceID">流程实例ID</param>
        /// <param name="oldStatus">旧状态</param>
        /// <param name="newStatus">新状态</param>
        /// <returns></returns>
        public bool UpdateWFInstanceStatus(string wfInstanceID, EnumWFStatus oldStatus, EnumWFStatus newStatus)
        {
            // Sends the expected old status as its own input next to the new one. Both are enum
            // values.
            IList<ParameterBase> sqlPars = new DefaultParameter[] { 
                new DefaultParameter { Name = "@p_WFInstanceID",  Direction = Direction.Input, Value = wfInstanceID },
                new DefaultParameter { Name = "@p_OStatus",  Direction = Direction.Input, Value = oldStatus },
                 new DefaultParameter { Name = "@p_NStatus",  Direction = Direction.Input, Value = newStatus }
            };
            int resultValue = DatabaseService.ExecuteNonQuery("P1UpdateWFInstanceStatus", sqlPars);
            // True only when ExecuteNonQuery returns exactly 0, as in UpdateWFTaskInstanceStatus.
            if (resultValue == 0)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region P1GetCurrentAndChildWFTaskCount
        /// <summary>
        /// 统计当前任务级别以下的办理中子工作流或任务数量
        /// </summary>
        /// <param name="wfTaskInstanceID">任务节点ID</param>
        /// <param name="parentWFTaskInstanceID">父任务节点ID</param>
        /// <param name="currentCount">当前任务级别下的数量</param>
        /// <param name="childCount">当前任务级别下的后续子任务数量</param>
        /// <returns>是否成功</returns>
        public bool GetCurrentAndChildWFTaskCount(String wfTaskInstanceID, String parentWFTaskInstanceID, ref int currentCount, ref int childCount)
        {
            // The two counts are output parameters at indexes 2 and 3. The incoming ref values are
            // only their starting values.
            IList<ParameterBase> sqlPars = new DefaultParameter[] {
               new DefaultParameter { Name = "@WFTaskInstanceID",  Direction = Direction.Input, Value = wfTaskInstanceID },
               new DefaultParameter { Name = "@ParentWFTaskInstanceID",  Direction = Direction.Input, Value =parentWFTaskInstanceID},
               new DefaultParameter { Name = "@CurrentCount",  Direction = Direction.Output, Value = currentCount},
               new DefaultParameter { Name = "@ChildCount",  Direction = Direction.Output, Value= childCount }
            };

            int resultValue = DatabaseService.ExecuteNonQuery("P1GetCurrentAndChildWFTaskCount", sqlPars);

            // The counts are read back by position and written into the ref arguments before the
            // result is checked, so callers get updated counts even when false is returned. A null
            // or non-integer output makes these reads throw.
            currentCount = int.Parse(sqlPars[2].Value.ToString());
            childCount = int.Parse(sqlPars[3].Value.ToString());

            // True only for a result of exactly 0.
            if (resultValue == 0)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region P1AddSubWFInstance
        private bool IsCreateChildWF(string wfInstanceID, string taskTemplateID)
        {
            return true;
        }

        public IEnumerable<SubWFInstance> AddSubWFInstance(IEnumerable<SubWFInstance> subWFInstance)
        {
            //构造XML节点
            string xmlNode = Utility.Serializer(subWFInstance);
            // The serialized collection travels in one parameter, so all sub-workflow instances
            // are written in one call.
            IList<ParameterBase> objEventPara = new DefaultParameter[] { 
                new DefaultParameter { Name = "@p_xmlSubWFInstance",  Direction = Direction.Input, Value = xmlNode }
             };
            // The value returned by ExecuteNonQuery is not checked.
            DatabaseService.ExecuteNonQuery("P1AddSubWFInstance", objEventPara);
            // Returns the same collection reference that was passed in, not rows read from the
            // database. Any values set by the procedure are therefore not reflected in it.
            return subWFInstance;
        }
        #endregion

        #region Common.P1GetIndicatorValueList
        /// <summary>
        /// 获取指标信息列表
        /// </summary>
        /// <param name="wfInstanceID">流程ID</param>
        /// <returns></returns>
        public IEnumerable<JalriMex.FormObject.IndicatorValues> GetIndicatorValueList(string wfInstanceID)
        {
            IList<ParameterBase> sqlPars = new DefaultParameter[] { 
                new DefaultParameter { Name = "@p_WFInstanceID",  Value = wfInstanceID,  Direction = Direction.Input }
            };
            // Rows for the given workflow instance are mapped to IndicatorValues from the
            // FormObject namespace.
            return DatabaseService.ExecuteReader<JalriMex.FormObject.IndicatorValues>("P1GetIndicatorByWFInstanceID", sqlPars);
        }
        #endregion
    }
}
