/*
 * Gives callers one shared entry point for reading and changing workflow templates, workflow
 * instances and task instances. Template calls mostly delegate to a new WFTemplateManager made per
 * call, while the instance and task calls build a DefaultParameter list and run a stored procedure
 * through DatabaseService. Writes serialize the whole collection into one string and send it in a
 * single procedure call. The paged queries read the total row count back from an output parameter,
 * found by its position in the list. The single instance comes from ManagerInstance under a
 * double-checked lock, and CurrentUser is state held on that shared instance.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.Serialization;
using JalriMex.AuthorizationObject;
using JalriMex.BPMObject;
using JalriMex.BPM.DataAccess.Common;
using JalriMex.BPM.ObjectManager;

namespace JalriMex.BPM.ObjectManager
{
    public partial class BPMObjectManager : IBPMObjectManager
    {
        /// <summary>
        /// Private, so the only way to get an instance is ManagerInstance, which keeps the class to
        /// one object per process.
        /// </summary>
        private BPMObjectManager()
        {

        }

        /// <summary>
        /// Holds the one shared instance; it stays null until the first ManagerInstance call
        /// creates it.
        /// </summary>
        private static BPMObjectManager manager;
        public static BPMObjectManager ManagerInstance()
        {

            // This first check skips the lock once the instance exists, so later calls only read
            // the field.
            if (manager == null)
            {
                // syncObj serializes creation, so threads that all saw null on the first check
                // take turns here.
                lock (syncObj)
                {
                    // This second check runs inside the lock, so if two threads both passed the
                    // outer check, only the first creates the manager and the second gets that
                    // same object.
                    if (manager == null)
                        manager = new BPMObjectManager();
                }
            }

            return manager;
        }

        /// <summary>
        /// Lives on the shared singleton, so a value set by one caller is what every other holder
        /// of ManagerInstance() sees.
        /// </summary>
        public CYUser CurrentUser { get; set; }

        /// <summary>
        /// 类别：M1
        /// 方法名称：GetWFTemplates
        /// 描述：按条件 接收流程模板存储过程
        /// 创建日期：2011-05-03
        /// </summary>
        /// <param name="userId">用户编号 </param>
        /// <returns>流程模板内容</returns>
        public IEnumerable<WFTemplate> GetWFTemplates(string userId, short flag)
        {
            // A new WFTemplateManager is made on every call and dropped afterwards, so this class
            // keeps no template state between calls; userId and flag pass through unchanged.
            WFTemplateManager wfManager = new WFTemplateManager();
            return wfManager.GetWFTemplates(userId, flag);
        }

        public IEnumerable<WFTemplate> GetWFTemplatesByUserID(string userId)
        {
            // Unlike GetWFTemplates, this goes straight to the database: one input parameter, with
            // the rows returned by P1WFTemplateGet mapped to WFTemplate objects.
            IList<ParameterBase> parameters = new[]{
                    new DefaultParameter {Name = "@UserID", Value = userId, Direction = Direction.Input},
                };
            return DatabaseService.ExecuteReader<WFTemplate>("P1WFTemplateGet", parameters);
        }

        public IEnumerable<WFTemplate> GetWFTemplatesByID(string wfTemplateId)
        {
            // The id is sent as a single string under @p_WFTemplateIDs, whatever text the caller
            // puts in it.
            IList<ParameterBase> parameters = new[]
                    {
                        new DefaultParameter {Name = "@p_WFTemplateIDs", Value = wfTemplateId, Direction = Direction.Input},
                    };
            return DatabaseService.ExecuteReader<WFTemplate>("P1GetWFTemplateByID", parameters);
        }

        /// <summary>
        /// 类别：M1
        /// 方法名称：GetWFTemplatesByCode
        /// 描述：按条件 接收流程模板存储过程
        /// 创建日期：2011-05-03
        /// </summary>
        /// <param name="wfTemplateCode">流程模板编号</param>
        /// <returns>流程模板的内容</returns>
        public IEnumerable<WFTemplate> GetWFTemplatesByCode(string wfTemplateCode)
        {
            // Passes a null version to GetWFTemplate, so how a missing version is matched is left
            // to WFTemplateManager.GetWFTemplate.
            return GetWFTemplate(wfTemplateCode, null);
        }

        public IEnumerable<WFTemplate> GetWFTemplatesByTaskID(string taskId)
        {
            // Looks the template up from a task instance id through
            // P1GetWFTemplateByWFTaskInstanceID, without first loading the task.
            IList<ParameterBase> parameters = new[]
                    {
                        new DefaultParameter {Name = "@p_WFTaskInstanceID", Value = taskId, Direction = Direction.Input},
                    };
            return DatabaseService.ExecuteReader<WFTemplate>("P1GetWFTemplateByWFTaskInstanceID", parameters);

        }

        public IEnumerable<WFTemplate> GetWFTemplatesByWFInstanceID(string wfInstanceId)
        {
            // Looks the template up from a workflow instance id through
            // P1GetWFTemplateByWFInstanceID.
            IList<ParameterBase> parameters = new[]
            {
                new DefaultParameter {Name = "@p_WFInstanceID", Value = wfInstanceId, Direction = Direction.Input},
            };
            return DatabaseService.ExecuteReader<WFTemplate>("P1GetWFTemplateByWFInstanceID",
                                                             parameters);
        }

        public IEnumerable<WFTemplate> GetWFTemplatesByWBisID(string wfBussinessTypeId)
        {
            // Delegates the business-type lookup to a fresh WFTemplateManager, like the other
            // delegating template calls.
            WFTemplateManager wfManager = new WFTemplateManager();
            return wfManager.GetWFTemplatesByWBisID(wfBussinessTypeId);
        }

        /// <summary>
        /// 类别：M1
        /// 方法名称：GetWFTemplate
        /// 描述：按条件 接收流程模板存储过程
        /// 创建日期：2011-05-03
        /// </summary>
        /// <param name="wfTemplateCode">模板编号 </param>
        /// <param name="wfTemplateVer">模板版本 </param>
        /// <returns>流程模板内容</returns>
        public IEnumerable<WFTemplate> GetWFTemplate(string wfTemplateCode, string wfTemplateVer)
        {
            // Code and version are passed through unchanged; GetWFTemplatesByCode reaches here
            // with a null version.
            WFTemplateManager wfManager = new WFTemplateManager();
            return wfManager.GetWFTemplate(wfTemplateCode, wfTemplateVer);
        }

        /// <summary>
        /// 类别：M1
        /// 方法名称：UpdateWFTemplate
        /// 描述：按条件 修改流程模板存储过程
        /// 创建日期：2011-05-03
        /// </summary>
        /// <param name="wfTasks">流程模版对象</param>
        /// <returns>是否成功</returns>
        public bool UpdateWFTemplate(IEnumerable<WFTemplate> wfTasks)
        {
            // The boolean result comes from WFTemplateManager.UpdateWFTemplate; this method adds
            // nothing to it.
            WFTemplateManager wfManager = new WFTemplateManager();
            return wfManager.UpdateWFTemplate(wfTasks);
        }

        /// <summary>
        /// 类别：M1
        /// 方法名称：AddWFTemplates
        /// 描述：按条件添加流程模板
        /// 创建日期：2009-05-03
        /// </summary>
        /// <param name="newTasks">流程模板对象</param>
        /// <returns>流程模板</returns>
        public IEnumerable<WFTemplate> AddWFTemplates(IEnumerable<WFTemplate> newTasks)
        {
            // Returns whatever collection WFTemplateManager.AddWFTemplates returns.
            WFTemplateManager wfManager = new WFTemplateManager();
            return wfManager.AddWFTemplates(newTasks);
        }

        /// <summary>
        /// 类别：M1
        /// 方法名称：DeleteWFTemplates
        /// 描述：删除流程模板
        /// 创建日期：2009-05-03
        /// </summary>
        /// <param name="wfTasks">流程模板集合</param>
        /// <returns>是否成功</returns>
        public bool DeleteWFTemplates(IEnumerable<WFTemplate> wfTasks)
        {
            // This overload takes template objects; the string overload below takes the ids as one
            // string. Each goes to its own WFTemplateManager overload.
            WFTemplateManager wfManager = new WFTemplateManager();
            return wfManager.DeleteWFTemplates(wfTasks);
        }

        public bool DeleteWFTemplates(string templateIds)
        {
            // The id string is passed as is, so its format is whatever
            // WFTemplateManager.DeleteWFTemplates(string) accepts.
            WFTemplateManager wfManager = new WFTemplateManager();
            return wfManager.DeleteWFTemplates(templateIds);
        }

        /// <summary>
        /// 类别：M1
        /// 方法名称：ReleaseWFTemplate
        /// 描述：发布流程模板
        /// 创建日期：2011-05-03
        /// </summary>
        /// <param name="wfTemplateIds">流程模版Id</param>
        /// <returns>返回是否成功</returns>
        public int ReleaseWFTemplate(string wfTemplateIds, bool isValid)
        {
            // Returns an int from WFTemplateManager.ReleaseWFTemplate rather than a bool; isValid
            // is passed through unchanged.
            WFTemplateManager wfManager = new WFTemplateManager();
            return wfManager.ReleaseWFTemplate(wfTemplateIds, isValid);
        }

        #region 流程实例
        /// <summary>
        /// 类别：M1
        /// 方法名称：GetWFInstances
        /// 描述：按条件查询流程实例
        /// 创建日期：2011-05-03
        /// </summary>
        /// <param name="userId">用户编号 </param>
        /// <returns>流程实例内容</returns>
        public IEnumerable<WFInstance> GetWFInstances(string userId)
        {

            // Reads the user's workflow instances through P1GetWFInstance with the user id as the
            // only input.
            IList<ParameterBase> parameters = new[]
                    {
                        new DefaultParameter {Name = "@p_UserID ", Value = userId, Direction = Direction.Input},
                    };
            return DatabaseService.ExecuteReader<WFInstance>("P1GetWFInstance",
                                                             parameters);
        }

        /// <summary>
        /// 类别：M1
        /// 方法名称：GetWFInstancesBywfInstanceID
        /// 描述：按条件GetWFInstances历史 查询流程实例
        /// 创建日期：2011-05-03
        /// </summary>
        /// <param name="wfInstanceIDs">流程实例ID集合 </param>
        /// <returns>流程实例</returns>
        public IEnumerable<WFInstance> GetWFInstancesBywfInstanceID(string wfInstanceIDs)
        {
            // The ids travel as one string under @p_WFInstanceIDs.
            IList<ParameterBase> parameters = new[]
                    {
                        new DefaultParameter {Name = "@p_WFInstanceIDs", Value = wfInstanceIDs, Direction = Direction.Input},
                    };
            return DatabaseService.ExecuteReader<WFInstance>("P1GetWFInstanceByWFInstanceID",
                                                             parameters);
        }

        /// <summary>
        /// 类别：M1
        /// 方法名称：GetWFInstanceAndWFtemplateData
        /// 描述：按条件 根据流程instanceID查询：流程以及其模板流程实例存储过程
        /// 创建日期：2011-06-16
        /// </summary>
        /// <param name="wfInstanceID">流程实例ID </param>
        /// <returns>流程实例及其模板数据</returns>
        public IEnumerable<WFInstance> GetWFInstanceAndWFtemplateData(string wfInstanceID)
        {
            IList<ParameterBase> parameters = new[]
                    {
                        new DefaultParameter {Name = "@p_WFInstanceID", Value = wfInstanceID, Direction = Direction.Input},
                    };
            // Uses P1GetWFByWFInstanceID, a different procedure from GetWFInstancesBywfInstanceID,
            // though the rows are still mapped to WFInstance.
            return DatabaseService.ExecuteReader<WFInstance>("P1GetWFByWFInstanceID",
                                                             parameters);
        }

        /// <summary>
        /// 类别：M1
        /// 方法名称：GetWFInstancesWithPaging
        /// 描述：按条件 分页查询流程实例存储过程
        /// 创建日期：2011-05-03
        /// </summary>
        /// <param name="userId">用户编号 </param>
        /// <param name="pc">分页对象</param>
        /// <returns>流程实例分页对象</returns>
        public IEnumerable<WFInstance> GetWFInstancesWithPaging(string userId, ref PagingClass pc)
        {
            // The parameters are added in a fixed order because the record total is read back
            // later by index 6. Inserting or reordering an entry above @p_RecTotal would make that
            // read pick up the wrong parameter.
            List<ParameterBase> parameters = new List<ParameterBase>();
            parameters.Add(new DefaultParameter
            {
                Name = "@p_UserID",
                Value = userId,
                Direction = Direction.Input
            });
            // Page index, size, sort field, direction and filter all come from pc, so the caller
            // must fill pc before the call.
            parameters.Add(new DefaultParameter
                               {
                                   Name = "@p_PageIndex",
                                   Value = pc.PageIndex,
                                   Direction = Direction.Input
                               });
            parameters.Add(new DefaultParameter
                               {
                                   Name = "@p_PageSize",
                                   Value = pc.PageSize,
                                   Direction = Direction.Input
                               });
            parameters.Add(new DefaultParameter
                               {
                                   Name = "@p_OrderField",
                                   Value = pc.SortProperty,
                                   Direction = Direction.Input
                               });
            // pc.Descending is sent as the order type, so its boolean meaning is passed to the
            // procedure unchanged.
            parameters.Add(new DefaultParameter
                               {
                                   Name = "@p_OrderType",
                                   Value = pc.Descending,
                                   Direction = Direction.Input
                               });
            // pc.Filter is passed through as @p_strWhere exactly as given.
            parameters.Add(new DefaultParameter
                               {
                                   Name = "@p_strWhere",
                                   Value = pc.Filter,
                                   Direction = Direction.Input
                               });
            // Declared InputOutput and seeded with pc.RecordCount; after the call its Value is
            // read back as the total number of matching rows.
            parameters.Add(new DefaultParameter
                               {
                                   Name = "@p_RecTotal",
                                   Value = pc.RecordCount,
                                   Direction = Direction.InputOutput
                               });
            // Rows for the requested page only; the total is read separately from parameters[6]
            // below.
            var iEnumerable = DatabaseService.ExecuteReader<WFInstance>("P1GetWFInstancePage",
                                                                        parameters);
            int outInt = 0;

            // TryParse leaves outInt at 0 when the returned text is not an integer, so a bad total
            // makes RecordCount 0 instead of throwing.
            int.TryParse(parameters[6].Value.ToString(), out outInt);
            pc.RecordCount = outInt;
            // The caller gets the page of rows as the return value and the total through the ref
            // pc; for example, 45 matches with PageSize 20 returns up to 20 rows and sets
            // pc.RecordCount to 45.
            return iEnumerable;
        }

        /// <summary>
        /// 类别：M1
        /// 方法名称：UpdateWFInstances
        /// 描述：按条件 修改流程实例存储过程
        /// 创建日期：2011-05-03
        /// </summary>
        /// <param name="wfInstances">流程模版实例</param>
        /// <returns>是否成功</returns>
        public bool UpdateWFInstances(IEnumerable<WFInstance> wfInstances)
        {
            // All instances are serialized into one string, so the whole set is updated in a
            // single P1UpdateWFInstance call.
            string xmlformat = Utility.Serializer<WFInstance>(wfInstances);
            IList<ParameterBase> parameters = new[]
                    {
                        new DefaultParameter { Name = "@p_xmlWFInstance", Direction = Direction.Input, Value = xmlformat }
                    };
            DatabaseService.ExecuteNonQuery("P1UpdateWFInstance", parameters);

            // Returns true once ExecuteNonQuery has returned; no row count or procedure result is
            // examined.
            return true;
        }

        /// <summary>
        /// 类别：M1
        /// 方法名称：AddWFInstance
        /// 描述：按条件 增加流程实例存储过程
        /// 创建日期：2011-05-03
        /// </summary>
        /// <param name="wfInstance">流程实例</param>
        /// <returns>流程实例</returns>
        public WFInstance AddWFInstance(WFInstance wfInstance)
        {
            // The single instance is serialized on its own and sent as @p_xmlWFInstance to
            // P1AddWFInstance.
            string xmlformat = Utility.Serializer(wfInstance);
            IList<ParameterBase> parameters = new[]
                    {
                        new DefaultParameter { Name = "@p_xmlWFInstance", Direction = Direction.Input, Value = xmlformat }
                    };
            DatabaseService.ExecuteNonQuery("P1AddWFInstance", parameters);

            // Returns the same object that was passed in; nothing is read back from the database
            // into it.
            return wfInstance;
        }

        /// <summary>
        /// 类别：M1
        /// 方法名称：DeleteWFInstances
        /// 描述：按条件 删除流程实例集合
        /// 创建日期：2011-05-03
        /// </summary>
        /// <param name="wfInstances">流程实例集合</param>
        /// <returns>是否成功</returns>
        public bool DeleteWFInstances(IEnumerable<WFInstance> wfInstances)
        {
            // Builds a comma-separated id list, with a comma after every id including the last:
            // instances A and B give "A,B,". An empty collection gives an empty string, and the
            // string overload is still called with it.
            string wfInstanceIds = string.Empty;
            foreach (var wfInstance in wfInstances)
            {
                wfInstanceIds += wfInstance.WFInstanceID + ",";
            }

            // Hands the built list to the string overload, so both overloads end in the same
            // P1DeleteWFInstance call.
            return DeleteWFInstances(wfInstanceIds);
        }

        /// <summary>
        /// 类别：M1
        /// 方法名称：DeleteWFInstances
        /// 描述：按条件 删除流程实例
        /// 创建日期：2011-05-03
        /// </summary>
        /// <param name="wfInstanceIds">wfInstanceIds</param>
        /// <returns>是否成功</returns>
        public bool DeleteWFInstances(string wfInstanceIds)
        {
            // The id list is sent as one value; splitting it on commas is left to
            // P1DeleteWFInstance.
            IList<ParameterBase> parameters = new[]
                    {
                        new DefaultParameter {Name = "p_WFInstanceIDs", Value = wfInstanceIds, Direction = Direction.Input},
                    };
            DatabaseService.ExecuteNonQuery("P1DeleteWFInstance", parameters);
            return true;
        }

        /// <summary>
        /// 类别：业务流程引擎
        /// 名称：P1WFInstanceInitiatedGet
        /// 描述：获取用户本月过滤并分页后发起的流程实例
        /// 参数：@p_UserID 发起人userID，
        ///       @p_OrgID 公司ID
        ///       @p_WFBisTypeID 流程实例业务分组GUID,
        ///       @p_DutyID 工作场景GUID
        ///       @p_WFInstanceStatus 流程实例状态（1：等待审批；2：完成）
        ///       @p_StartDT 开始时间
        ///       @p_EndDT 结束时间
        ///       @p_strKeyWords 关键字
        ///       @p_PageIndex 当页页码
        ///       @p_PageSize 当页记录数
        ///       @p_OrderField 排序字段
        ///       @p_OrderType 是否升序
        ///       @p_RecTotal OUTPUT 满足条件的记录总数
        /// 创建日期：2011.06.09
        /// </summary>
        /// <param name="recTotal">满足条件的记录总数</param>
        /// <returns>用户本月满足条件且当页的流程实例</returns>
        public IList<WFInstance> WFInstanceInitiatedGet(string userID, string orgID, string wfBisTypeID, out int recTotal,  string dutyID = null, int? wfInstanceStatus = null, DateTime? startDT = null, DateTime? endDT = null, string keyWords = "", int pageIndex = 1, int pageSize = 20, string orderField = "WFInstanceName", bool orderType = true)
        {
            // Thirteen parameters in a fixed order, with @p_RecTotal last at index 12, which is
            // where the total is read from below. Optional arguments left at their defaults send
            // null filters, an empty keyword, page 1, 20 rows, sort by WFInstanceName, and
            // orderType true.
            IList<ParameterBase> parameters = new[]
                    {
                        new DefaultParameter {Name = "@p_UserID", Value = userID, Direction = Direction.Input},
                        new DefaultParameter {Name = "@p_OrgID", Value = orgID, Direction = Direction.Input},
                        new DefaultParameter {Name = "@p_WFBisTypeID ", Value = wfBisTypeID, Direction = Direction.Input},
                        new DefaultParameter {Name = "@p_DutyID", Value = dutyID, Direction = Direction.Input},
                        new DefaultParameter {Name = "@p_WFInstanceStatus", Value = wfInstanceStatus, Direction = Direction.Input},
                        new DefaultParameter {Name = "@p_StartDT  ", Value = startDT, Direction = Direction.Input},
                        new DefaultParameter {Name = "@p_EndDT ", Value = endDT, Direction = Direction.Input},
                        new DefaultParameter {Name = "@p_strKeyWords ", Value = keyWords, Direction = Direction.Input},
                        new DefaultParameter {Name = "@p_PageIndex ", Value = pageIndex, Direction = Direction.Input},
                        new DefaultParameter {Name = "@p_PageSize ", Value = pageSize, Direction = Direction.Input},
                        new DefaultParameter {Name = "@p_OrderField ", Value = orderField, Direction = Direction.Input},
                        new DefaultParameter {Name = "@p_OrderType ", Value = orderType, Direction = Direction.Input},
                        new DefaultParameter {Name = "@p_RecTotal", Value = 0, Direction = Direction.Output}
                    };
            // The rows come back for the requested page only; the total arrives through the output
            // parameter.
            var result= DatabaseService.ExecuteReader<WFInstance>("P1WFInstanceInitiatedGet", parameters);
            // Uses int.Parse rather than TryParse, so a non-integer total throws here instead of
            // turning into 0 as in GetWFInstancesWithPaging.
            recTotal = int.Parse(parameters[12].Value.ToString());
            return result;
        }

        #endregion

        #region 任务实例
        /// <summary>
        /// 分别查询得到工作流任务实例
        /// </summary>
        public IEnumerable<WFTaskInstance> GetWFTasks(string userId)
        {
            // All task instances for one user through P1GetWFTaskInstance.
            IList<ParameterBase> parameters = new[]
                    {
                        new DefaultParameter {Name = "@p_UserID", Value = userId, Direction = Direction.Input},
                    };
            return DatabaseService.ExecuteReader<WFTaskInstance>("P1GetWFTaskInstance", parameters);
        }

        /// <summary>
        /// 根据ID，查询指定任务
        /// </summary>
        public IEnumerable<WFTaskInstance> GetWFTasksById(string wfTaskInstanceId)
        {
            // Returns a sequence even for a single id, so a caller must handle zero rows when the
            // id has no match.
            IList<ParameterBase> parameters = new[]
                    {
                        new DefaultParameter {Name = "@p_WFTaskInstanceID", Value = wfTaskInstanceId, Direction = Direction.Input},
                    };
            return DatabaseService.ExecuteReader<WFTaskInstance>("P1GetWFTaskInstanceByID", parameters);
        }

        /// <summary>
        /// 根据工作流实例ID，查询其全部任务
        /// </summary>
        public IEnumerable<WFTaskInstance> GetWFTasksByWFInstanceId(string wfInstanceId)
        {
            IList<ParameterBase> parameters = new[]
                    {
                        new DefaultParameter {Name = "@p_WFInstanceID", Value = wfInstanceId, Direction = Direction.Input},
                    };
            // All tasks of one workflow instance through P1GetWFTaskInstanceByWFInstanceID.
            return DatabaseService.ExecuteReader<WFTaskInstance>("P1GetWFTaskInstanceByWFInstanceID", parameters);
        }

        /// <summary>
        /// 查询当前用户的工作流任务实例(包括启动的、待办的、已办的)
        /// </summary>
        public IEnumerable<WFTaskInstanceExt> GetWFTasksExt(string userId)
        {
            IList<ParameterBase> parameters = new[]
                    {
                        new DefaultParameter {Name = "@p_UserID", Value = userId, Direction = Direction.Input},
                    };
            // Returns the extended WFTaskInstanceExt rows rather than WFTaskInstance, from
            // P1GetWFTaskInstanceExt.
            return DatabaseService.ExecuteReader<WFTaskInstanceExt>("P1GetWFTaskInstanceExt", parameters);
        }

        /// <summary>
        /// 分页查询待办事项
        /// </summary>
        public IEnumerable<WFTaskInstanceExt> GetWFTasksExt(string userId, int pageSize, int pageRow, string orderField, bool orderType, string strWhere, out int total)
        {
            // Seven parameters with @p_RecTotal at index 6, which the line after the call reads.
            // pageRow is sent as @p_PageRow next to @p_PageSize, and strWhere is passed through
            // unchanged.
            IList<ParameterBase> parameters = new[]
                    {
                        new DefaultParameter {Name = "@p_UserID", Value = userId, Direction = Direction.Input},
                        new DefaultParameter {Name = "@p_PageSize", Value = pageSize, Direction = Direction.Input},
                        new DefaultParameter {Name = "@p_PageRow", Value = pageRow, Direction = Direction.Input},
                        new DefaultParameter {Name = "@p_OrderField", Value = orderField, Direction = Direction.Input},
                        new DefaultParameter {Name = "@p_OrderType", Value = orderType, Direction = Direction.Input},
                        new DefaultParameter {Name = "@p_strWhere", Value = strWhere, Direction = Direction.Input},
                        new DefaultParameter {Name = "@p_RecTotal", Value = 0, Direction = Direction.Output}
                    };
            var result = DatabaseService.ExecuteReader<WFTaskInstanceExt>("P1GetWFTaskInstanceExtPage", parameters);
            // int.Parse throws if the returned total is not an integer text.
            total = int.Parse(parameters[6].Value.ToString());
            return result;
        }

        /// <summary>
        /// 分页查询待办事项(包括关键字查询)
        /// </summary>
        public IEnumerable<WFTaskInstanceExt> GetWFTasksExtByPage(string userId, int pageSize, int pageRow, string orderField, bool orderType, string strWhere, string keyWords, out int total)
        {
            // Same layout as the paged GetWFTasksExt plus @p_strKeyWords, which moves @p_RecTotal
            // to index 7; the read below depends on that position.
            IList<ParameterBase> parameters = new[]
                    {
                        new DefaultParameter {Name = "@p_UserID", Value = userId, Direction = Direction.Input},
                        new DefaultParameter {Name = "@p_PageSize", Value = pageSize, Direction = Direction.Input},
                        new DefaultParameter {Name = "@p_PageRow", Value = pageRow, Direction = Direction.Input},
                        new DefaultParameter {Name = "@p_OrderField", Value = orderField, Direction = Direction.Input},
                        new DefaultParameter {Name = "@p_OrderType", Value = orderType, Direction = Direction.Input},
                        new DefaultParameter {Name = "@p_strWhere", Value = strWhere, Direction = Direction.Input},
                        new DefaultParameter {Name = "@p_strKeyWords", Value = keyWords, Direction = Direction.Input},
                        new DefaultParameter {Name = "@p_RecTotal", Value = 0, Direction = Direction.Output}
                    };
            var result = DatabaseService.ExecuteReader<WFTaskInstanceExt>("P1GetWFTaskInstanceExtPageByKeyWords", parameters);
            // Index 7 is @p_RecTotal only because keyWords sits just before it in the array.
            total = int.Parse(parameters[7].Value.ToString());
            return result;
        }

        /// <summary>
        /// 任务更新
        /// </summary>
        public bool UpdateWFTasks(IEnumerable<WFTaskInstance> wfTasks)
        {
            // The whole task collection is serialized into one string and updated in a single
            // P1UpdateWFTaskInstance call.
            string xmlformat = Utility.Serializer<WFTaskInstance>(wfTasks);
            IList<ParameterBase> parameters = new[]
                    {
                        new DefaultParameter { Name = "@p_xmlWFTaskInstance", Direction = Direction.Input, Value = xmlformat }
                    };
            DatabaseService.ExecuteNonQuery("P1UpdateWFTaskInstance", parameters);
            // Returns true after the call without checking any result from the procedure.
            return true;
        }

        /// <summary>
        /// 工作流任务添加。IsType：true为系统、加签、会签、传阅、等待子流程等附加任务，false(默认)为环节本身的任务
        /// </summary>
        public IEnumerable<WFTaskInstance> AddTasks(IEnumerable<WFTaskInstance> newTasks, bool IsType = false)
        {
            // All new tasks go in one serialized string, and IsType is sent alongside so the
            // procedure can tell attached tasks from the step's own tasks.
            string xmlformat = Utility.Serializer<WFTaskInstance>(newTasks);
            IList<ParameterBase> parameters = new[]
                    {
                        new DefaultParameter { Name = "@p_xmlWFTaskInstance", Direction = Direction.Input, Value = xmlformat },
                        new DefaultParameter { Name = "@p_IsType", Direction = Direction.Input, Value = IsType }
                    };
            DatabaseService.ExecuteNonQuery("P1AddWFTaskInstance", parameters);
            // Returns the same collection it was given; nothing is read back from the database.
            return newTasks;
        }

        /// <summary>
        /// 任务删除
        /// </summary>
        public bool DeleteWFTasks(IEnumerable<WFTaskInstance> wfTasks)
        {
            // Same list building as DeleteWFInstances: task ids T1 and T2 give "T1,T2,", and an
            // empty input still calls the string overload with an empty string.
            string taskIds = string.Empty;
            foreach (var wfTask in wfTasks)
            {
                taskIds += wfTask.WFTaskInstanceID + ",";
            }
            return DeleteWFTasks(taskIds);
        }

        public bool DeleteWFTasks(string taskIds)
        {
            // The whole comma-separated id string goes to P1DeleteWFTaskInstance as one value.
            IList<ParameterBase> parameters = new[]
                    {
                        new DefaultParameter {Name = "@p_WFTaskInstanceIDs", Value = taskIds, Direction = Direction.Input},
                    };
            DatabaseService.ExecuteNonQuery("P1DeleteWFTaskInstance", parameters);
            return true;
        }

        /// <summary>
        /// 更新单个任务实例状态
        /// </summary>
        public bool UpdateTaskInstanceStatus(string taskInsId, EnumWFStatus status)
        {
            // Updates one task by id; the enum value is placed directly in the parameter's Value.
            IList<ParameterBase> parameters = new[]
                    {
                        new DefaultParameter {Name = "@p_WFTaskInstanceID", Value = taskInsId, Direction = Direction.Input},
                        new DefaultParameter {Name = "@p_NStatus", Value = status, Direction = Direction.Input}
                    };
            DatabaseService.ExecuteNonQuery("P1UpdateWFTaskInstanceStatusByID", parameters);
            // Returns true once the call returns, whatever the procedure did.
            return true;
        }

        /// <summary>
        /// 获取任务实例的审批记录
        /// </summary>
        public IEnumerable<JalriMex.FormObject.ApproveHistory> GetApproveHistoryByTaskInstanceId(string taskInstanceId)
        {
            // Reads approval history rows for one task instance through
            // P1GetApproveHistoryByWFTaskInstanceID, mapped to JalriMex.FormObject.ApproveHistory.
            IList<ParameterBase> parameters = new[]
                    {
                        new DefaultParameter {Name = "@p_WFTaskInstanceID", Value = taskInstanceId, Direction = Direction.Input},
                    };
            return DatabaseService.ExecuteReader<JalriMex.FormObject.ApproveHistory>("P1GetApproveHistoryByWFTaskInstanceID", parameters);
        }

        /// <summary>
        /// 跳转校验：环节模板允许来往跳转(IsJumpSelf)且该组织、职务、用户已在本流程实例中发起或办理过时返回true，环节自动通过
        /// </summary>
        public bool JumpPersonCHK(string wfTaskTemplateID, string wfInstanceID, string orgID, string dutyID, string userID)
        {
            // All five values identify the step template, the running instance and the org, duty
            // and user being checked.
            IList<ParameterBase> parameters = new[]
                    {
                        new DefaultParameter {Name = "@p_WFTaskTemplateID", Value = wfTaskTemplateID, Direction = Direction.Input},
                        new DefaultParameter {Name = "@p_WFInstanceID", Value = wfInstanceID, Direction = Direction.Input},
                        new DefaultParameter {Name = "@p_OrgID", Value = orgID, Direction = Direction.Input},
                        new DefaultParameter {Name = "@p_DutyID", Value = dutyID, Direction = Direction.Input},
                        new DefaultParameter {Name = "@p_UserID", Value = userID, Direction = Direction.Input}
                    };
            // Convert.ToBoolean turns the scalar into the answer: a null result gives false, a
            // nonzero number gives true, and a string is parsed as "True" or "False", with any
            // other text throwing FormatException.
            return Convert.ToBoolean(DatabaseService.ExecuteScalar("P1JumpPersonChk", parameters));
        }
        #endregion
    }
}
