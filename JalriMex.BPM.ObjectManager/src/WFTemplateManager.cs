/*
 * Looks up, adds, updates and deletes workflow templates, and sets their validity flag, by running
 * stored procedures through DatabaseService. Lookups pass a user ID with a flag, a comma list of
 * business type IDs, or a code and version, and return the ExecuteReader result as is. Writes turn
 * a whole sequence into one serialized string or one comma ID list, so a batch costs one procedure
 * call. ReleaseWFTemplate is the only method that returns the affected row count. The class keeps
 * no fields, so its methods share no state and can be called in any order.
 */
using System;
using System.Collections.Generic;
using JalriMex.BPM.DataAccess.Common;

namespace JalriMex.BPM.ObjectManager
{
    /// <summary>
    /// Business Logic Entry of BPM JalriMex.BPMObject.WFTemplate Manager
    /// </summary>
    public class WFTemplateManager
    {
        /// <summary>
        /// 根据用户ID取得流程模板信息
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="flag">标志</param>
        /// <returns>流程模板信息</returns>
        public IEnumerable<JalriMex.BPMObject.WFTemplate> GetWFTemplates(string userId, Int16 flag)
        {
            // The array doubles as a fixed-size IList, so adding a parameter means changing both
            // the length and the initializer. Covariance also limits its elements to
            // DefaultParameter.
            IList<ParameterBase> parametrs = new DefaultParameter[2]
                                            {
                                                new DefaultParameter()
                                                {
                                                    // Neither value is checked here; userId and the
                                                    // Int16 flag go to the procedure exactly as given.
                                                    Name = "@p_userid",
                                                    Value =userId, 
                                                    Direction = Direction.Input
                                                },
                                                new DefaultParameter()
                                                {
                                                    Name = "@p_IsAll",
                                                    Value = flag, 
                                                    Direction = Direction.Input
                                                }
                                            };

            // Returns the ExecuteReader result directly, without filtering or copying.
            return DatabaseService.ExecuteReader<JalriMex.BPMObject.WFTemplate>("p1GetWFTemplate", parametrs);
        }

        /// <summary>
        /// 根据业务ID数组获取流程模板信息
        /// </summary>
        /// <param name="wfbisID">业务ID数组。以“,”进行分割,需对应CYSoft.BPMObject.WFTemplate中的WFBisTypeID属性</param>
        /// <returns>流程模板信息</returns>
        public IEnumerable<JalriMex.BPMObject.WFTemplate> GetWFTemplatesByWBisID(string wfbisID)
        {
            IList<ParameterBase> parametrs = new DefaultParameter[1]
                                            {
                                                new DefaultParameter()
                                                {
                                                    // The comma-separated business type IDs travel as
                                                    // one string value; this method neither splits nor
                                                    // validates them.
                                                    Name = "@p_WFBisTypeIDs",
                                                    Value = wfbisID,
                                                    Direction = Direction.Input
                                                }
                                            };

            return DatabaseService.ExecuteReader<JalriMex.BPMObject.WFTemplate>("P1GetWFTemplateByWFBisTypeID", parametrs);
        }

        /// <summary>
        /// 更新流程模板信息
        /// </summary>
        /// <param name="wfTasks">流程模板信息</param>
        /// <returns>bool</returns>
        public bool UpdateWFTemplate(IEnumerable<JalriMex.BPMObject.WFTemplate> wfTasks)
        {
            // Serializing the whole sequence into one string means all templates are updated by a
            // single procedure call.
            string xmlWFTemplate = Utility.Serializer<JalriMex.BPMObject.WFTemplate>(wfTasks);

            IList<ParameterBase> parametrs = new DefaultParameter[1]
                                            {
                                                new DefaultParameter()
                                                {
                                                    Name = "@p_xmlWFTemplate",
                                                    Direction = Direction.Input,
                                                    Value = xmlWFTemplate
                                                }
                                            };

            DatabaseService.ExecuteNonQuery("P1UpdateWFTemplate", parametrs);

            // Returns true once ExecuteNonQuery returns and does not examine its row count, unlike
            // ReleaseWFTemplate, which returns it.
            return true;
        }


        /// <summary>
        /// 新增流程模板信息
        /// </summary>
        /// <param name="newTasks">流程模板信息</param>
        /// <returns>流程模板信息</returns>
        public IEnumerable<JalriMex.BPMObject.WFTemplate> AddWFTemplates(IEnumerable<JalriMex.BPMObject.WFTemplate> newTasks)
        {
            // Uses the same single-string batch pattern as UpdateWFTemplate, sent to the add
            // procedure instead.
            string xmlWFTemplate = Utility.Serializer<JalriMex.BPMObject.WFTemplate>(newTasks);

            IList<ParameterBase> parametrs = new DefaultParameter[1]
                                            {
                                                new DefaultParameter()
                                                {
                                                    Name = "@p_xmlWFTemplate",
                                                    Direction = Direction.Input,
                                                    Value = xmlWFTemplate
                                                }
                                            };

            DatabaseService.ExecuteNonQuery("P1AddWFTemplate", parametrs);

            // Returns the caller's own sequence instance; nothing is read back after the insert.
            return newTasks;
        }

        /// <summary>
        /// 删除模板信息
        /// </summary>
        /// <param name="wfTasks">模板信息</param>
        /// <returns>bool</returns>
        public bool DeleteWFTemplates(IEnumerable<JalriMex.BPMObject.WFTemplate> wfTasks)
        {
            string templateIds = String.Empty;

            // Enumerates the sequence once; a null argument throws NullReferenceException from
            // foreach before any database work.
            foreach (JalriMex.BPMObject.WFTemplate item in wfTasks)
            {
                // Each ID is followed by a comma, so templates 12 and 15 give "12,15,". An empty
                // sequence yields an empty string, which is still passed to the delete procedure.
                templateIds += item.WFTemplateID + ",";
            }
            // Delegates to the string overload, so both delete paths end in the same procedure
            // call.
            return DeleteWFTemplates(templateIds);
        }

        /// <summary>
        /// 删除模板信息
        /// </summary>
        /// <param name="templateIds">模板ID数组。以“,”进行分割</param>
        /// <returns>bool</returns>
        public bool DeleteWFTemplates(string templateIds)
        {
            IList<ParameterBase> parametrs = new DefaultParameter[1]
                                            {
                                                new DefaultParameter()
                                                {
                                                    // Matches the parameter pattern of
                                                    // DeleteWFTaskTemplates in the task template
                                                    // manager: one comma-separated string under a single
                                                    // name.
                                                    Name = "@p_WFTemplateIDs",
                                                    Value = templateIds, 
                                                    Direction = Direction.Input
                                                }
                                            };

            // The row count is ignored, and true is returned whenever this call comes back.
            DatabaseService.ExecuteNonQuery("P1DeleteWFTemplate", parametrs);

            return true;
        }

        /// <summary>
        /// 根据编码和版本获取模板信息
        /// </summary>
        /// <param name="wfTemplateCode">模板编码</param>
        /// <param name="wfTemplateVer">模板版本</param>
        /// <returns>模板信息</returns>
        public IEnumerable<JalriMex.BPMObject.WFTemplate> GetWFTemplate(string wfTemplateCode, string wfTemplateVer)
        {
            // Code and version are both sent as strings exactly as given; no parsing or
            // normalizing of the version happens here.
            IList<ParameterBase> parametrs = new DefaultParameter[2]
                                            {
                                                new DefaultParameter()
                                                {
                                                    Name = "@p_WFTemplateCode",
                                                    Value = wfTemplateCode,
                                                    Direction = Direction.Input
                                                },
                                                new DefaultParameter()
                                                {
                                                    Name = "@p_WFTemplateVer",
                                                    Value = wfTemplateVer,
                                                    Direction = Direction.Input
                                                }
                                            };

            // The result is a sequence even though a code and a version are given; an empty or
            // multi-row result is passed on as is.
            return DatabaseService.ExecuteReader<JalriMex.BPMObject.WFTemplate>("P1GetWFTemplateByCodeVer", parametrs);
        }

        /// <summary>
        /// 发布/取消发布流程
        /// </summary>
        /// <param name="wfTemplateIds">流程ID</param>
        /// <param name="isValid">取消发布标志。true为发布处理。</param>
        /// <returns>变更行数</returns>
        public int ReleaseWFTemplate(string wfTemplateIds, bool isValid)
        {
            IList<ParameterBase> parametrs = new DefaultParameter[2]
                                            {
                                                new DefaultParameter()
                                                {
                                                    // Although the argument is named wfTemplateIds, it
                                                    // goes in as one string under the singular
                                                    // @p_WFTemplateID name, followed by isValid as a
                                                    // bool input.
                                                    Name = "@p_WFTemplateID",
                                                    Direction = Direction.Input,
                                                    Value = wfTemplateIds
                                                },
                                                new DefaultParameter()
                                                {
                                                    Name = "@p_IsValid",
                                                    Direction = Direction.Input,
                                                    Value = isValid
                                                }
                                            };

             // Unlike the other writes, this one returns the row count from ExecuteNonQuery, so a
             // caller can see how many rows the procedure reports as changed.
             return DatabaseService.ExecuteNonQuery("P1UpdateWFTemplateValidByWFTemplateID", parametrs);
        }
    }
}
