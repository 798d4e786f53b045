/*
 * Task-template, task-option and to-do queries for the BPM object manager, mostly as thin wrappers
 * over stored procedures. Methods that talk to the database build an array of named input
 * parameters and hand it to the DatabaseService member: ExecuteReader maps result rows onto the
 * requested type, and ExecuteNonQuery runs writes. The other template methods create a fresh
 * WFTaskTemplateManager on every call and delegate to it, so no manager state carries over between
 * calls. Task options are sent to the database as one XML string, and the to-do query reads an
 * output parameter back from the same array after the reader call returns.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;

using JalriMex.BPMObject;
using JalriMex.ReportObject;
using JalriMex.FormObject;

using JalriMex.BPM.DataAccess.Common;

namespace JalriMex.BPM.ObjectManager
{
    /// <summary>
    /// BPM对象管理
    /// </summary>
    public partial class BPMObjectManager
    {

        #region IBPMObjectManager 成员

        /// <summary>
        /// Looks up the form template items tied to one task template; isInWF is passed to the
        /// procedure as a boolean next to the template ID, and the rows are mapped onto
        /// FormTemplateItem.
        /// </summary>
        public IEnumerable<JalriMex.FormObject.FormTemplateItem> GetFormTemplateItemsByWFTaskTemplateID(string wfTaskTemplateId, bool isInWF)
        {
            IList<ParameterBase> parameters = new ParameterBase[]{  
                    new DefaultParameter {
                        Name="@WFTaskTemplateID", Value = wfTaskTemplateId, Direction =  Direction.Input},
                     new DefaultParameter
                    {
                        Name="@IsInWF", Value = isInWF, Direction = Direction.Input}               
             };

            // The returned sequence is whatever ExecuteReader produces; no filtering or ordering
            // is added here.
            return DatabaseService.ExecuteReader<FormTemplateItem>("P1GetFormTemplateItemByWFTaskTemplateID", parameters);
        }



        /// <summary>
        /// Despite the singular name, this returns a sequence of templates found through a task
        /// instance ID.
        /// </summary>
        public IEnumerable<WFTaskTemplate> GetWFTaskTemplate(string wfTaskInstanceID)
        {
            IList<ParameterBase> parameters = new ParameterBase[]{  
                    new DefaultParameter {
                        Name="@p_WFTaskInstanceID", Value = wfTaskInstanceID, Direction =  Direction.Input}               
             };

            // Rows from the procedure are mapped onto WFTaskTemplate by ExecuteReader.
            return DatabaseService.ExecuteReader<WFTaskTemplate>("P1GetWFTaskTemplateByWFTaskInstanceID", parameters);
        }



        /// <summary>
        /// 任务模板查找
        /// </summary>
        public IEnumerable<WFTaskTemplate> GetWFTaskTemplates(string wfTemplateIds)
        {
            // A new manager is created for each call and dropped afterwards, so this method caches
            // nothing.
            WFTaskTemplateManager wfTaskTempMan = new WFTaskTemplateManager();
            return wfTaskTempMan.GetWFTaskTemplates(wfTemplateIds);
        }

        /// <summary>
        /// 根据环节模板ID数组获取环节信息
        /// </summary>
        public IEnumerable<WFTaskTemplate> GetWFTaskTemplatesByIDs(string wfTaskTemplateIds)
        {
            // The string of template IDs is passed to the manager unchanged; this method neither
            // splits nor checks it.
            WFTaskTemplateManager wfTaskTempMan = new WFTaskTemplateManager();
            return wfTaskTempMan.GetWFTaskTemplatesByIDs(wfTaskTemplateIds);
        }

        public IEnumerable<WFTaskTemplate> GetWFTaskTemplatesByTemplateIDAndName(string wfTemplateId, string displayName)
        {
            // Both the template ID and the display name go to the manager as given.
            WFTaskTemplateManager wfTaskTempMan = new WFTaskTemplateManager();
            return wfTaskTempMan.GetWFTaskTemplatesByTemplateIDAndName(wfTemplateId, displayName);
        }

        /// <summary>
        /// 更新任务模板信息
        /// </summary>
        public bool UpdateWFTaskTemplates(IEnumerable<WFTaskTemplate> wfTaskTemplates)
        {
            // The boolean result comes straight from the manager; this wrapper adds no handling of
            // its own.
            WFTaskTemplateManager wfTaskTempMan = new WFTaskTemplateManager();
            return wfTaskTempMan.UpdateWFTaskTemplates(wfTaskTemplates);
        }

        public bool UpdateNewWFTaskTemplateByID(string wfTaskTemplateID, string orgID, string dutyID, string userID, string dynamicOrgIds)
        {
            try
            {
                IList<ParameterBase> parameters = new ParameterBase[]{  
                    new DefaultParameter {
                        Name="@p_WFTaskTemplateID", Value = wfTaskTemplateID, Direction =  Direction.Input},
                    new DefaultParameter {
                        Name="@p_OrgID", Value = orgID, Direction = Direction.Input},                 
                     new DefaultParameter
                    {
                        Name="@p_DutyID", Value = dutyID, Direction = Direction.Input},
                    new DefaultParameter
                    {
                        Name="@p_UserID", Value = userID, Direction = Direction.Input},
                        new DefaultParameter
                    {
                        Name="@p_OrgFormItems", Value = dynamicOrgIds, Direction = Direction.Input}                    
             };
                // The procedure's result is ignored; reaching the next line is taken as success.
                DatabaseService.ExecuteNonQuery("P1UpdateWFTaskTemplateByID", parameters);
                // The method either returns true or throws, so callers never see false.
                return true;
            }
            catch (Exception e)
            {
                // Any failure comes back as a plain Exception whose message is the original
                // message followed directly by its stack trace.
                throw new Exception(e.Message + e.StackTrace);
            }



            


        }


        /// <summary>
        /// 更改任务模板的角色归属
        /// </summary>
        public bool UpdateWFTaskTemplateByID(string wfTaskTemplateID, string orgID, string dutyID, string userID)
        {
            // Same pattern as UpdateNewWFTaskTemplateByID, but with only the four ownership
            // parameters: template, organization, duty and user.
            try
            {
                IList<ParameterBase> parameters = new ParameterBase[]{  
                    new DefaultParameter {
                        Name="@p_WFTaskTemplateID", Value = wfTaskTemplateID, Direction =  Direction.Input},
                    new DefaultParameter {
                        Name="@p_OrgID", Value = orgID, Direction = Direction.Input},                 
                     new DefaultParameter
                    {
                        Name="@p_DutyID", Value = dutyID, Direction = Direction.Input},
                    new DefaultParameter
                    {
                        Name="@p_UserID", Value = userID, Direction = Direction.Input}                    
             };
                // Runs the same procedure as UpdateNewWFTaskTemplateByID, with no @p_OrgFormItems
                // parameter.
                DatabaseService.ExecuteNonQuery("P1UpdateWFTaskTemplateByID", parameters);
                return true;
            }
            catch (Exception e)
            {
                // As in the other update, the error is rethrown as a new Exception with the
                // message and stack trace joined into one string.
                throw new Exception(e.Message + e.StackTrace);
            }
        }

        /// <summary>
        /// 添加任务模板
        /// </summary>
        public IEnumerable<WFTaskTemplate> AddWFTaskTemplates(IEnumerable<WFTaskTemplate> newTaskTemplates)
        {
            // Whatever collection the manager returns is passed back to the caller unchanged.
            WFTaskTemplateManager wfTaskTempMan = new WFTaskTemplateManager();
            return wfTaskTempMan.AddWFTaskTemplates(newTaskTemplates);
        }

        /// <summary>
        /// 删除任务模板信息
        /// </summary>
        /// <param name="wfTaskTemplates">WF任务模板对象集合</param>
        public bool DeleteWFTaskTemplates(IEnumerable<WFTaskTemplate> wfTaskTemplates)
        {
            // This overload takes template objects and passes them to the manager as objects, not
            // as an ID string.
            WFTaskTemplateManager wfTaskTempMan = new WFTaskTemplateManager();
            return wfTaskTempMan.DeleteWFTaskTemplates(wfTaskTemplates);
        }

        /// <summary>
        /// This overload takes the template IDs as one string and passes it to the manager's string
        /// overload.
        /// </summary>
        public bool DeleteWFTaskTemplates(string taskTemplateIds)
        {
            WFTaskTemplateManager wfTaskTempMan = new WFTaskTemplateManager();
            return wfTaskTempMan.DeleteWFTaskTemplates(taskTemplateIds);
        }

        /// <summary>
        /// 获取任务选项信息
        /// </summary>
        public IEnumerable<WFTaskOption> GetTaskOptions(string taskTempId)
        {
            // The single taskTempId value is bound to a parameter named for several IDs, so the
            // procedure receives whatever string the caller supplies.
            IList<ParameterBase> parameters = new ParameterBase[]{  
                    new DefaultParameter {
                        Name="@p_WFTaskTemplateIDs", Value =  taskTempId, Direction =  Direction.Input}               
             };

            // Rows are mapped onto WFTaskOption.
            return DatabaseService.ExecuteReader<WFTaskOption>("P1GetWFTaskOption", parameters);
        }

        public IEnumerable<WFTaskOption> GetWFTaskOptionByWFTaskInstanceID(string taskInstanceID)
        {
            // Finds options by task instance ID rather than by template ID.
            IList<ParameterBase> parameters = new ParameterBase[]{  
                    new DefaultParameter {
                        Name="@p_WFTaskInstanceID", Value =  taskInstanceID, Direction =  Direction.Input}               
             };

            return DatabaseService.ExecuteReader<WFTaskOption>("P1GetWFTaskOptionByWFTaskInstanceID", parameters);
        }
        /// <summary>
        /// 更新任务选项
        /// </summary>
        public bool UpdateTaskOptions(IEnumerable<WFTaskOption> wfTaskOptions)
        {
            // The whole option collection is serialized into one XML string, so the procedure
            // receives every option in a single parameter.
            string xmlTaskOptions = JalriMex.BPM.DataAccess.Common.Utility.Serializer(wfTaskOptions);
            IList<ParameterBase> parameters = new ParameterBase[]
            {                     
                new DefaultParameter{
                 Name="@p_xmlWFTaskOption", Direction =  Direction.Input,Value = xmlTaskOptions}
            };

            // Update runs the same procedure as AddTaskOptions with the same single XML parameter;
            // the two methods differ only in what they return.
            DatabaseService.ExecuteNonQuery("P1AddWFTaskOption", parameters);
            // Returns true whenever the call does not throw.
            return true;
        }

        /// <summary>
        /// 添加任务选项
        /// </summary>
        public IEnumerable<WFTaskOption> AddTaskOptions(string taskTempId, IEnumerable<WFTaskOption> newTaskOptions)
        {
            // Serializes the new options to XML the same way UpdateTaskOptions does; taskTempId
            // does not go into the parameters.
            string xmlTaskOptions = JalriMex.BPM.DataAccess.Common.Utility.Serializer(newTaskOptions);
            IList<ParameterBase> parameters = new ParameterBase[]
            {                     
                new DefaultParameter{
                 Name="@p_xmlWFTaskOption", Direction =  Direction.Input,Value = xmlTaskOptions}
            };

            // Nothing is read back from the procedure, so generated keys or other changes are not
            // applied to the objects.
            DatabaseService.ExecuteNonQuery("P1AddWFTaskOption", parameters);
            // Returns the same collection the caller passed in.
            return newTaskOptions;
        }

        /// <summary>
        /// 删除任务选项信息
        /// </summary>
        /// <param name="wfTaskOptions">WF任务选项对象集合</param>
        public bool DeleteWFTaskOptions(IEnumerable<WFTaskOption> wfTaskOptions)
        {
            // Builds a comma-separated ID list with a trailing comma: options with IDs "a" and "b"
            // give "a,b,". An empty collection gives an empty string, and a null collection throws
            // when the foreach starts.
            string taskOptionIds = string.Empty;
            foreach (WFTaskOption op in wfTaskOptions)
            {
                taskOptionIds += op.WFTaskOptionID + ",";
            }

            // Hands off to the string overload, so both delete paths end in the same procedure
            // call.
            return DeleteWFTaskOptions(taskOptionIds);
        }

        /// <summary>
        /// 删除任务选项信息
        /// </summary>
        /// <param name="taskOptionIds">WF任务选项对象集合(ID用，分开)</param>
        public bool DeleteWFTaskOptions(string taskOptionIds)
        {
            // Expects the IDs already joined with commas, as the object overload builds them.
            IList<ParameterBase> parameters = new ParameterBase[]
            {                     
                new DefaultParameter{
                 Name="@p_WFTaskOptionIDs", Direction =  Direction.Input,Value = taskOptionIds}
            };

            // Returns true whenever the procedure call does not throw.
            DatabaseService.ExecuteNonQuery("P1DeleteWFTaskOption", parameters);
            return true;
        }

        #endregion


        #region 待办工作
        /// <summary>
        /// 获取待办工作
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="orgID">部门ID</param>
        /// <param name="wfBisTypeID">流程业务分类ID</param>
        /// <param name="dutyID">角色ID</param>
        /// <param name="startDT">待办开始时间</param>
        /// <param name="endDT">待办结束时间</param>
        /// <param name="keyWords">流程名称</param>
        /// <param name="recTotal">流程总数</param>
        /// <param name="pageIndex">当前页数</param>
        /// <param name="pageSize">每页数据</param>
        /// <param name="orderField">排序字段</param>
        /// <param name="orderType">升序还是降序</param>
        /// <returns>待办工作集合</returns>
        public IList<WFTaskInstanceExt> WFTaskInstanceTodoGet(
            string userID,
            string orgID,
            string wfBisTypeID,
            out int recTotal,
            string dutyID = null,
            string startOrgID = null, DateTime? startDT = null, DateTime? endDT = null, string keyWords = "",
            int pageIndex = 1, int pageSize = 20, string orderField = "WFInstanceName", bool orderType = true
            )
        {

            // The order of this array matters: the total-count output parameter must stay at index
            // 12, because it is read back by position after the query.
            IList<ParameterBase> parameters = new ParameterBase[]
            {
                new DefaultParameter{
                 Name="@p_UserID", Direction =  Direction.Input,Value = userID},
                 new DefaultParameter{
                 Name="@p_OrgID", Direction =  Direction.Input,Value = orgID},
                 new DefaultParameter{
                 Name="@p_WFBisTypeID ", Direction =  Direction.Input,Value = wfBisTypeID},
                 new DefaultParameter{
                 Name="@p_DutyID", Direction =Direction.Input,Value = dutyID},
                 new DefaultParameter{
                 Name="@p_StartOrgID", Direction =  Direction.Input,Value = startOrgID},
                 new DefaultParameter{
                 Name="@p_StartDT  ", Direction =  Direction.Input,Value = startDT},
                 new DefaultParameter{
                 Name="@p_EndDT ", Direction =  Direction.Input,Value = endDT},
                 new DefaultParameter{
                 Name="@p_strKeyWords ", Direction =  Direction.Input,Value = keyWords},
                 new DefaultParameter{
                 Name="@p_PageIndex ", Direction =Direction.Input,Value = pageIndex},
                 new DefaultParameter{
                 Name="@p_PageSize ", Direction =  Direction.Input,Value = pageSize},
                 new DefaultParameter{
                 Name="@p_OrderField ", Direction =  Direction.Input,Value = orderField},
                 new DefaultParameter{
                 Name="@p_OrderType ", Direction =  Direction.Input,Value = orderType},
                 new DefaultParameter{
                 Name="@p_RecTotal", Direction =  Direction.Output,Value = 0}
             };

            // The paged rows come back from the reader; the total row count arrives separately
            // through the output parameter.
            IList<WFTaskInstanceExt> wfTaskInstances = DatabaseService.ExecuteReader<WFTaskInstanceExt>("P1WFTaskInstanceTodoGet", parameters);

            // Index 12 is @p_RecTotal, the thirteenth entry after the twelve inputs. Adding or
            // removing a parameter before it shifts the index, and int.Parse throws if the
            // returned value is not an integer string.
            recTotal = int.Parse(parameters[12].Value.ToString());
            // With the defaults, this is page 1 with 20 rows sorted on WFInstanceName, while
            // recTotal holds the count across all pages.
            return wfTaskInstances;
        }
        #endregion
    }
}
