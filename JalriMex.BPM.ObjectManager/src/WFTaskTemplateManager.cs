/*
 * Maps task template lookups and batch writes onto stored procedures run through DatabaseService.
 * Reads pass IDs, a template ID or a name as input parameters and return whatever ExecuteReader
 * yields. Writes either serialize a whole sequence into one string parameter or join IDs into one
 * comma list, so a batch is a single procedure call. The class holds no fields, so its methods
 * share no state and need no call order; the object-based delete only builds the ID string and
 * hands it to the string-based one.
 */
using System;
using System.Collections.Generic;
using JalriMex.BPM.DataAccess.Common;

namespace JalriMex.BPM.ObjectManager
{
    /// <summary>
    /// Business Logic Entry of BPM WFTaskTemplate Manager
    /// </summary>
    public class WFTaskTemplateManager
    {
        /// <summary>
        /// 根据环节模板ID数组获取环节信息
        /// </summary>
        /// <param name="wfTaskTemplateIds">环节模板ID数组。以“,”进行分割,需对应CYSoft.BPMObject.WFTaskTemplate中的WFTaskTemplateId属性</param>
        /// <returns>环节信息</returns>
        public IEnumerable<JalriMex.BPMObject.WFTaskTemplate> GetWFTaskTemplatesByIDs(string wfTaskTemplateIds)
        {
            // The array serves as a fixed-size IList, so adding a parameter means changing both
            // the length and the initializer. Array covariance also means only DefaultParameter
            // instances can be stored in it.
            IList<ParameterBase> parametrs = new DefaultParameter[1]
                                            {
                                                new DefaultParameter()
                                                {
                                                    // The comma-separated string goes in as one value,
                                                    // so "3,5" is passed untouched; this method neither
                                                    // splits nor checks it.
                                                    Name = "@p_WFTaskTemplateIDs",
                                                    Direction = Direction.Input,
                                                    Value = wfTaskTemplateIds
                                                }
                                            };

            // Returns the ExecuteReader result directly; nothing here filters, sorts or copies it.
            return DatabaseService.ExecuteReader<JalriMex.BPMObject.WFTaskTemplate>("P1GetWFTaskTemplateByID", parametrs);
        }

        /// <summary>
        /// 根据流程模板ID和环节名称获取环节信息
        /// </summary>
        /// <param name="wfTemplateId">流程模板ID</param>
        /// <param name="displayName">环节名称</param>
        /// <returns>环节信息</returns>
        public IEnumerable<JalriMex.BPMObject.WFTaskTemplate> GetWFTaskTemplatesByTemplateIDAndName(string wfTemplateId, string displayName)
        {
            IList<ParameterBase> parametrs = new DefaultParameter[2]
                                            {
                                                new DefaultParameter()
                                                {
                                                    Name = "@p_WFTemplateID",
                                                    Direction = Direction.Input,
                                                    Value = wfTemplateId
                                                },
                                                new DefaultParameter()
                                                {
                                                    Name = "@p_WFTaskTemplateName",
                                                    Direction = Direction.Input,
                                                    Value = displayName
                                                }
                                            };

            // Calls the same procedure as GetWFTaskTemplates below; the only difference is the
            // extra @p_WFTaskTemplateName parameter carrying displayName.
            return DatabaseService.ExecuteReader<JalriMex.BPMObject.WFTaskTemplate>("P1GetWFTaskTemplateByWFTemplateID", parametrs);
        }

        /// <summary>
        /// 根据流程模板ID获取环节信息
        /// </summary>
        /// <param name="wfTemplateIds">流程模板ID</param>
        /// <returns>环节信息</returns>
        public IEnumerable<JalriMex.BPMObject.WFTaskTemplate> GetWFTaskTemplates(string wfTemplateIds)
        {
            IList<ParameterBase> parametrs = new DefaultParameter[1]
                                            {
                                                new DefaultParameter()
                                                {
                                                    Name = "@p_WFTemplateID",
                                                    Direction = Direction.Input,
                                                    Value = wfTemplateIds
                                                }
                                            };

            // Shares its procedure with GetWFTaskTemplatesByTemplateIDAndName but sends only
            // @p_WFTemplateID, with no name parameter.
            return DatabaseService.ExecuteReader<JalriMex.BPMObject.WFTaskTemplate>("P1GetWFTaskTemplateByWFTemplateID", parametrs);
        }

        /// <summary>
        /// 更新环节信息
        /// </summary>
        /// <param name="wfTaskTemplates">环节信息</param>
        /// <returns>bool</returns>
        public bool UpdateWFTaskTemplates(IEnumerable<JalriMex.BPMObject.WFTaskTemplate> wfTaskTemplates)
        {
            // The whole sequence becomes one string, so all templates are sent in a single
            // procedure call rather than one call per item.
            string xmlWFTaskTemplate = Utility.Serializer<JalriMex.BPMObject.WFTaskTemplate>(wfTaskTemplates);

            IList<ParameterBase> parametrs = new DefaultParameter[1]
                                            {
                                                new DefaultParameter()
                                                {
                                                    Name = "@p_xmlWFTaskTemplate",
                                                    Direction = Direction.Input,
                                                    Value = xmlWFTaskTemplate
                                                }
                                            };

            DatabaseService.ExecuteNonQuery("P1UpdateWFTaskTemplate", parametrs);

            // Returns true once ExecuteNonQuery has returned, without looking at its row count.
            return true;
        }

        /// <summary>
        /// 新增环节信息
        /// </summary>
        /// <param name="newTaskTemplates">环节信息</param>
        /// <returns>环节信息</returns>
        public IEnumerable<JalriMex.BPMObject.WFTaskTemplate> AddWFTaskTemplates(IEnumerable<JalriMex.BPMObject.WFTaskTemplate> newTaskTemplates)
        {
            // Follows the same serialization and single-parameter pattern as
            // UpdateWFTaskTemplates, but against the add procedure.
            string xmlWFTaskTemplate = Utility.Serializer<JalriMex.BPMObject.WFTaskTemplate>(newTaskTemplates);

            IList<ParameterBase> parametrs = new DefaultParameter[1]
                                            {
                                                new DefaultParameter()
                                                {
                                                    Name = "@p_xmlWFTaskTemplate",
                                                    Direction = Direction.Input,
                                                    Value = xmlWFTaskTemplate
                                                }
                                            };

            DatabaseService.ExecuteNonQuery("P1AddWFTaskTemplate", parametrs);

            // Hands back the same sequence instance it was given; nothing is read back from the
            // database after the insert.
            return newTaskTemplates;
        }

        /// <summary>
        /// 删除任务模板信息
        /// </summary>
        /// <param name="wfTaskTemplates">任务模板信息</param>
        /// <returns>bool</returns>
        public bool DeleteWFTaskTemplates(IEnumerable<JalriMex.BPMObject.WFTaskTemplate> wfTaskTemplates)
        {
            string taskTemplateIds = String.Empty;

            // The sequence is enumerated once here; a null argument makes foreach throw
            // NullReferenceException before any database call.
            foreach (JalriMex.BPMObject.WFTaskTemplate item in wfTaskTemplates)
            {
                // Every ID gets a trailing comma, so IDs 7 and 9 give "7,9,". An empty sequence
                // gives an empty string, which is still sent to the delete procedure.
                taskTemplateIds += item.WFTaskTemplateID + ",";
            }
            return DeleteWFTaskTemplates(taskTemplateIds);
        }

        /// <summary>
        /// 删除任务模板信息
        /// </summary>
        /// <param name="taskTemplateIds">任务模板ID数组。以“,”进行分割,需对应CYSoft.BPMObject.WFTaskTemplate中的WFTaskTemplateId属性</param>
        /// <returns>bool</returns>
        public bool DeleteWFTaskTemplates(string taskTemplateIds)
        {
            IList<ParameterBase> parametrs = new DefaultParameter[1]
                                            {
                                                new DefaultParameter()
                                                {
                                                    // Uses the same parameter name as
                                                    // GetWFTaskTemplatesByIDs, and the string built by
                                                    // the object-based overload above arrives here
                                                    // unchanged.
                                                    Name = "@p_WFTaskTemplateIDs",
                                                    Direction = Direction.Input,
                                                    Value = taskTemplateIds
                                                }
                                            };

            // The row count from ExecuteNonQuery is not inspected, so the result is true whenever
            // this call returns.
            DatabaseService.ExecuteNonQuery("P1DeleteWFTaskTemplate", parametrs);

            return true;
        }
    }
}
