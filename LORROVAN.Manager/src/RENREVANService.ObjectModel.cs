/*
 * Wraps stored procedures for three areas: object-model attributes, links between form templates
 * and model properties, and budget checks and settings. Each method builds an array of input
 * DefaultParameter objects and hands it to one DatabaseService call: ExecuteReader for typed rows,
 * ExecuteDataTable for untyped rows, or ExecuteNonQuery for writes. Object and collection inputs
 * are first turned into one text value by Utility.Serializer and sent as a single parameter.
 * Methods returning bool rethrow failures as a plain Exception carrying only the message, while
 * methods returning CYResponse or ResponseMsg catch failures and report them in the response. The
 * methods keep no state between calls; they share only DatabaseService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalriMex.BPM.DataAccess.Common;
using LORROVAN.Model;
using System.Data;
using JalriMex.ObjectBase;
using JalriMex.FormObject_V2;

namespace LORROVAN.Manager
{
    public partial class RENREVANService : IRENREVANService
    {
        #region 属性自定义模型

        /// <summary>
        /// 获取模型下的所有属性列表
        /// </summary>
        /// <param name="orgId"></param>
        /// <param name="objectId"></param>
        /// <param name="hasHidden">是否包含隐藏字段</param>
        /// <returns></returns>
        public IEnumerable<LORROVAN.Model.S1Object_Attribute> PS1GetObjectAllAttr(string orgId, string objectId, int hasHidden)
        {
            // hasHidden is passed through as an integer, and the procedure decides how to use it;
            // orgId and objectId are also sent unchanged, with no null or empty check here.
            IList<ParameterBase> ps = new DefaultParameter[] { 
                      new DefaultParameter(){Name = "@P_sysbranch",Direction = Direction.Input,Value = orgId}
                    , new DefaultParameter() { Name = "@P_ObjectID ", Direction = Direction.Input, Value = objectId }
                    , new DefaultParameter() { Name = "@p_hasHidden", Direction = Direction.Input, Value = hasHidden }
            };

            // ExecuteReader maps each row the procedure returns onto an S1Object_Attribute.
            return DatabaseService.ExecuteReader<LORROVAN.Model.S1Object_Attribute>("PS1GetObjectAllAttr", ps);
        }

        /// <summary>
        /// 获取模型属性与全局属性的关系
        /// </summary>
        /// <param name="objectId"></param>
        /// <returns></returns>
        public IEnumerable<LORROVAN.Model.ObjectGlbBizElemAttr> PS1ObjectGlbBizElemAttrGet(string objectId)
        {
            IList<ParameterBase> ps = new DefaultParameter[] { 
                      new DefaultParameter(){Name = "@ObjectID", Direction = Direction.Input, Value = objectId}
            };

            // Returns one row for each link between an attribute of this object and a global
            // business-element attribute, keyed only by objectId.
            return DatabaseService.ExecuteReader<LORROVAN.Model.ObjectGlbBizElemAttr>("PS1ObjectGlbBizElemAttrGet", ps);
        }

        /// <summary>
        /// 修改模型属性
        /// </summary>
        /// <param name="objectAttr"></param>
        /// <returns></returns>
        public bool PS1ObjectAttrUpdate(LORROVAN.Model.S1Object_Attribute objectAttr)
        {
            // succ becomes true only after ExecuteNonQuery returns without throwing, and the catch
            // block always throws, so any value this method returns is true; callers detect
            // failure by catching, not by testing for false.
            bool succ = false;
            try 
            {
                // The whole attribute object is serialized into one value, so every field the
                // procedure reads has to be present on objectAttr before the call.
                string serializerData = JalriMex.BPM.DataAccess.Common.Utility.Serializer<LORROVAN.Model.S1Object_Attribute>(objectAttr);

                IList<ParameterBase> ps = new DefaultParameter[] { 
                      new DefaultParameter(){Name = "@xml", Direction = Direction.Input, Value = serializerData}
                };
                DatabaseService.ExecuteNonQuery("PS1ObjectAttrUpdate ", ps);
                succ = true;
            }
            catch(Exception ex)
            {
                succ = false;
                // The new Exception keeps only the message text, so callers see a base Exception
                // and not the type thrown by the data layer.
                throw new Exception(ex.Message);
            }
            return succ;
        }

        /// <summary>
        /// 删除模型字段
        /// </summary>
        /// <param name="orgId"></param>
        /// <param name="attrId"></param>
        /// <returns></returns>
        public bool PS1ObjectAttrDelete(string orgId, string attrId)
        {
            bool succ = false;
            try
            {
                // attrId is sent as @DeleteIDs exactly as given; this method does no splitting or
                // validation of it.
                IList<ParameterBase> ps = new DefaultParameter[] { 
                      new DefaultParameter(){Name = "@SysBranch", Direction = Direction.Input, Value = orgId}
                    , new DefaultParameter() { Name = "@DeleteIDs", Direction = Direction.Input, Value = attrId }
                };
                DatabaseService.ExecuteNonQuery("PS1ObjectAttrDelete ", ps);
                succ = true;
            }
            catch (Exception ex)
            {
                succ = false;
                // Same rethrow pattern as the update: on failure the caller gets an exception,
                // never a false result.
                throw new Exception(ex.Message);
            }
            return succ;
        }

        /// <summary>
        /// 关联模型属性与全局属性
        /// </summary>
        /// <param name="objectglbBizAttr"></param>
        /// <returns></returns>
        public bool PS1ObjectGlbBizElemAttrUpdate(IEnumerable<LORROVAN.Model.ObjectGlbBizElemAttr> objectglbBizAttr)
        {
            bool succ = false;
            try
            {
                // The whole collection goes into one serialized value and one procedure call, so
                // every link is sent together; an empty sequence is still serialized and sent.
                string serializerData = JalriMex.BPM.DataAccess.Common.Utility.Serializer<LORROVAN.Model.ObjectGlbBizElemAttr>(objectglbBizAttr);

                IList<ParameterBase> ps = new DefaultParameter[] { 
                      new DefaultParameter(){Name = "@xml", Direction = Direction.Input, Value = serializerData}
                };
                DatabaseService.ExecuteNonQuery("PS1ObjectGlbBizElemAttrUpdate", ps);
                succ = true;
            }
            catch (Exception ex)
            {
                succ = false;
                throw new Exception(ex.Message);
            }
            return succ;
        }

        /// <summary>
        /// 系统字段类型
        /// </summary>
        /// <returns></returns>
        public IEnumerable<LORROVAN.Model.AttrType> PS1AttrTypeGet()
        {
            // Passing null as the parameter list calls the procedure with no arguments; the rows
            // map onto AttrType.
            return DatabaseService.ExecuteReader<LORROVAN.Model.AttrType>("PS1AttrTypeGet",null);
        }

        /// <summary>
        /// 新建物理表
        /// </summary>
        /// <param name="objectID"></param>
        /// <returns></returns>
        public bool CreateObject(string objectID)
        {
            bool succ = false;
            try
            {
                IList<ParameterBase> ps = new DefaultParameter[] { 
                      new DefaultParameter(){Name = "@ObjectID", Direction = Direction.Input, Value = objectID}
                };
                // Runs the procedure that creates a physical table for the given object ID; its
                // success is known only by the absence of an exception.
                DatabaseService.ExecuteNonQuery("PS1ObjectCreateTable ", ps);
                succ = true;
            }
            catch (Exception ex)
            {
                succ = false;
                throw new Exception(ex.Message);
            }
            return succ;
        }
        #endregion

        #region 流程属性

        /// <summary>
        /// 获取全局属性分组
        /// </summary>
        /// <param name="formTemplateID"></param>
        /// <returns></returns>
        public DataTable GetFormItemGroup(string formTemplateID)
        {
            // Returns an untyped DataTable, so callers read group columns by name as the procedure
            // returns them.
            IList<ParameterBase> ps = new DefaultParameter[] { 
                      new DefaultParameter(){Name = "@FormTemplateID", Direction = Direction.Input, Value = formTemplateID}
            };

            return DatabaseService.ExecuteDataTable("P1FormItemGroupGet", ps);
        }

        /// <summary>
        /// Serializes the group object into one value for the procedure, and reports failure in the
        /// CYResponse instead of throwing; success is set to true explicitly on the normal path.
        /// </summary>
        public CYResponse SetFormItemGroupMappingModel(FormItemGroup formItemGroup)
        {
            try
            {
                string serializerData = JalriMex.BPM.DataAccess.Common.Utility.Serializer<FormItemGroup>(formItemGroup);
                IList<ParameterBase> ps = new DefaultParameter[] { 
                      new DefaultParameter(){Name = "@xml", Direction = Direction.Input, Value = serializerData}
                };
                DatabaseService.ExecuteNonQuery("PS1FTGroupRelateTable", ps);
                return new CYResponse() { success = true};
            }
            catch (Exception ex)
            {
                return new CYResponse() {  success = false, msg = ex.Message };
            }
        }

        /// <summary>
        /// 获取全局属性按分组列表
        /// </summary>
        /// <param name="formTemplateID"></param>
        /// <param name="formTemplateGroupID"></param>
        /// <returns></returns>
        public DataTable GetFormTemplateItmeModelProperty(string formTemplateID, string formTemplateGroupID)
        { 
            // The query is filtered only by the group ID, which is sent as @FormItemGroupID.
            IList<ParameterBase> ps = new DefaultParameter[] { 
                      new DefaultParameter() { Name = "@FormItemGroupID", Direction = Direction.Input, Value = formTemplateGroupID }
            }; 
            return DatabaseService.ExecuteDataTable("PS1FTItemAttrRelationGet", ps);
        }

        /// <summary>
        /// 获取表列表、属性列表
        /// </summary>
        /// <param name="formTemplateID"></param>
        /// <param name="formItemGroupID"></param>
        /// <param name="tableID"></param>
        /// <returns></returns>
        public DataTable GetModelPropertyList(string formTemplateID, string formItemGroupID, string tableID)
        {
            // Rows are selected only by tableID, sent as @TableID.
            IList<ParameterBase> ps = new DefaultParameter[] { 
                      new DefaultParameter() { Name = "@TableID", Direction = Direction.Input, Value = tableID }
            };
            return DatabaseService.ExecuteDataTable("PS1ObjectAttrGet", ps);
        }

        /// <summary>
        /// 获取全局分组字段属性
        /// </summary>
        /// <param name="ObjectIDs"></param>
        /// <returns></returns>
        public DataTable GetObjectGlbGroupAttr(string ObjectIDs)
        { 
            // ObjectIDs is passed as a single string in @P_ObjectIDs, with no splitting or checks
            // here.
            IList<ParameterBase> ps = new DefaultParameter[] { 
                      new DefaultParameter(){ Name = "@P_ObjectIDs", Direction = Direction.Input, Value = ObjectIDs}
            };
            return DatabaseService.ExecuteDataTable("PS1GetObjectGlbGroupAttr", ps);
        }

        /// <summary>
        /// 保存全局属性
        /// </summary>
        /// <param name="formTemplateItem"></param>
        /// <returns></returns>
        public CYResponse SetFormTemplateItemModelProperty(FormTemplateItemChild formTemplateItem)
        {
            try
            {
                string serializerData = JalriMex.BPM.DataAccess.Common.Utility.Serializer<FormTemplateItemChild>(formTemplateItem);
                IList<ParameterBase> ps = new DefaultParameter[] { 
                      new DefaultParameter(){Name = "@xml", Direction = Direction.Input, Value = serializerData}
                };
                DatabaseService.ExecuteNonQuery("PS1FTItemRelateAttr", ps);
                // success is left at CYResponse's default value here, while
                // SetFormItemGroupMappingModel sets it to true explicitly.
                return new CYResponse();
            }
            catch (Exception ex)
            {
                // Failures are turned into a response with success false and the exception
                // message, so this method does not throw for database errors.
                return new CYResponse() { success = false, msg = ex.Message };
            }
        }

        /// <summary>
        /// 专业属性配置, 将物理表组合到流程表单下
        /// </summary>
        /// <param name="parameters">FormTemplateID：流程表单ID；FormItemGroupIDs：分组ID列表，逗号分隔；FormitemIDs：字段ID列表，逗号分隔；</param>
        /// <returns></returns>
        public CYResponse AddFormTemplate(System.Collections.IDictionary parameters)
        {
            try
            {
                // The dictionary is handed to BuildParameter to produce the parameter list, so its
                // entries must fit what ps1objecttoformtemplate reads, as described in the summary
                // above.
                IList<ParameterBase> ps = BuildParameter(parameters);
                DatabaseService.ExecuteNonQuery("ps1objecttoformtemplate", ps);
                return new CYResponse();
            }
            catch (Exception ex)
            {
                return new CYResponse() { success = false, msg = ex.Message };
            }
        }

        /// <summary>
        /// 根据流程ID获取流程字段
        /// </summary>
        /// <param name="formTemplateID"></param>
        /// <returns></returns>
        public IEnumerable<FormTemplateItem> GetFormItemsByFormTemplateId(string formTemplateID)
        {
            // The single formTemplateID value is sent in the @p_FormTemplateIDs parameter.
            IList<ParameterBase> ps = new DefaultParameter[] { 
                new DefaultParameter() { Name = "@p_FormTemplateIDs", Value = formTemplateID, Direction = Direction.Input }
            };

            return DatabaseService.ExecuteReader<FormTemplateItem>("P1GetFormTemplateItemByFormTemplateID_NoSysHide", ps);
        }

        /// <summary>
        /// 复制模型
        /// </summary>
        /// <param name="oldobjectID"></param>
        /// <param name="newobjectID"></param>
        /// <param name="newTitleName"></param>
        /// <returns></returns>
        public bool ObjectCopy(string oldobjectID, string newobjectID, string newTitleName)
        {
            bool succ = false;
            try
            {
                // Only the source ID, the new ID and the new title come from the caller; both
                // branch parameters are fixed in code.
                IList<ParameterBase> ps = new DefaultParameter[] { 
                      new DefaultParameter(){Name = "@P_sysbranch", Direction = Direction.Input, Value = string.Empty}
                    , new DefaultParameter() { Name = "@P_ObjectID", Direction = Direction.Input, Value = oldobjectID }
                    , new DefaultParameter() { Name = "@P_NewObjectid ", Direction = Direction.Input, Value = newobjectID }
                    , new DefaultParameter() { Name = "@P_NewObjectTitleName", Direction = Direction.Input, Value = newTitleName }
                    , new DefaultParameter() { Name = "@P_Newsysbranch", Direction = Direction.Input, Value = string.Empty }
                };
                // The copy runs as one procedure call; as in the other bool methods, failure
                // reaches the caller as an exception.
                DatabaseService.ExecuteNonQuery("PS1ObjectCopy ", ps);
                succ = true;
            }
            catch (Exception ex)
            {
                succ = false;
                throw new Exception(ex.Message);
            }
            return succ;
        }
        #endregion

        #region 预算功能

        /// <summary>
        /// Unlike the save methods above, this method has no try block, so serialization or
        /// database errors pass straight to the caller; all FormDatas are serialized together into
        /// one budget request.
        /// </summary>
        public IEnumerable<BudgetVerification> CheckFormBudget(IEnumerable<FormData> FormDatas)
        {
            string serializerData = JalriMex.BPM.DataAccess.Common.Utility.Serializer<FormData>(FormDatas);

            IList<ParameterBase> ps = new DefaultParameter[] { 
                      new DefaultParameter() { Name = "@p_xmlBudgeRequest", Direction = Direction.Input, Value = serializerData }
            }; 
            // Each row the check procedure returns is mapped onto a BudgetVerification.
            return DatabaseService.ExecuteReader<BudgetVerification>("P1BudgeValueChk", ps);
        }

        /// <summary>
        ///  根据维度(申请人/申请组织/单据ID/部门ID)以及预算替代关系, 计算得到维度对应的组织ID(预算组织ID), 然后根据流程模板ID/预算组织ID/预算项/分摊维度, 查出预算指标值，进行比较
        /// </summary>
        /// <param name="dimParameter"></param>
        /// <returns></returns>
        public BudgetApply GetBudgeInfoByDimension(DimParameter dimParameter)
        {
            // The dimension parameters travel as one serialized value in @XML, so the procedure
            // gets applicant, organization, document and department values together.
            string serializerData = JalriMex.BPM.DataAccess.Common.Utility.Serializer<DimParameter>(dimParameter);
            IList<LORROVAN.Model.BudgetApply> results;
            IList<ParameterBase> ps = new DefaultParameter[] { 
                      new DefaultParameter() { Name = "@XML", Direction = Direction.Input, Value = serializerData }
            };
            results = DatabaseService.ExecuteReader<LORROVAN.Model.BudgetApply>("P1BudgeQuotaGet", ps);

            // Only the first returned row is used and any further rows are ignored; if the
            // procedure returns no rows, FirstOrDefault gives the type's default value.
            return results.FirstOrDefault();
        }

        /// <summary>
        /// 预算控制配置
        /// </summary>
        /// <param name="budgeControlID"></param>
        /// <param name="userID"></param>
        /// <param name="pOrgID"></param>
        /// <returns></returns>
        public IEnumerable<BudgeControl> GetBudgeControl(string budgeControlID, string userID, string pOrgID)
        {
            // budgeControlID is sent as @p_BudgeIndicatorID, along with the user and parent
            // organization IDs.
            IList<ParameterBase> ps = new DefaultParameter[] { 
                      new DefaultParameter() { Name = "@p_BudgeIndicatorID", Direction = Direction.Input, Value = budgeControlID }
                    , new DefaultParameter() { Name = "@p_UserID", Direction = Direction.Input, Value = userID }
                    , new DefaultParameter() { Name = "@p_POrgID", Direction = Direction.Input, Value = pOrgID }
            };
            return DatabaseService.ExecuteReader<BudgeControl>("P1BudgeControlGet", ps);
        }

        /// <summary>
        /// Saves all budget control entries in one serialized call; errors come back in the
        /// ResponseMsg with success false and the exception message, not as an exception.
        /// </summary>
        public ResponseMsg UpdateBudgeControl(IEnumerable<BudgeControl> budgeControls)
        {
            try
            {
                string serializerData = JalriMex.BPM.DataAccess.Common.Utility.Serializer<BudgeControl>(budgeControls);
                IList<ParameterBase> ps = new DefaultParameter[] { 
                    new DefaultParameter(){Name = "@xml", Direction = Direction.Input, Value = serializerData}
                };
                DatabaseService.ExecuteNonQuery("P1BudgeControlUpdate", ps);
                // The success value is left at ResponseMsg's default on the normal path.
                return new ResponseMsg();
            }
            catch (Exception ex)
            {
                return new ResponseMsg() { success = false, msg = ex.Message };
            }
        }

        /// <summary>
        /// 根据预算指指标ID获取预算指标维度关系数据
        /// </summary>
        /// <param name="budgeIndicatorID">预算指标ID</param>
        /// <returns></returns>
        public IEnumerable<BudgeDim> GetBudgeDim(string budgeIndicatorID)
        {
            IList<ParameterBase> ps = new DefaultParameter[] { 
                      new DefaultParameter() { Name = "@BudgeIndicatorID", Direction = Direction.Input, Value = budgeIndicatorID }
            };
            // Returns the indicator-to-dimension rows for one budget indicator, mapped onto
            // BudgeDim.
            return DatabaseService.ExecuteReader<BudgeDim>("P1GetBudgeIndicatorDimByBudgeIndicatorID", ps);
        }

        #endregion
    }
}
