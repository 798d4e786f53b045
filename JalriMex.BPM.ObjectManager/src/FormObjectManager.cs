/*
 * Wraps the stored procedures for resource types, indicators and indicator values, form templates
 * and their extension, item and permission records, form instances and form data, budget items,
 * attachments and a newer "V2" template model, all behind one shared manager object. Most methods
 * build a list of named input parameters, call DatabaseService.ExecuteReader, ExecuteNonQuery or
 * ExecuteScalar with a procedure name, and hand back the mapped rows, a bool or a CYResponse.
 * Batch writes serialize the whole entity collection to one XML string with Utility.Serializer.
 * Batch deletes join ids into one delimited string. The only state held is the singleton instance,
 * but several writers change the entities the caller passed in. The one multi-step flow is
 * AddFormTemplateItemEx: it reads stored extensions and splits the input into updates and inserts,
 * and GetLimitItem and GetRecursiveLimitItem narrow each "Limit" extension to the dictionary items
 * the current user can reach.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalriMex.FormObject;
using JalriMex.BPM.DataAccess.Common;
using JalriMex.AuthorizationObject;
using System.Collections;
using JalriMex.ObjectBase;

namespace JalriMex.BPM.ObjectManager
{
    /// <summary>
    /// Implements IFormObjectManager as a singleton: the constructor is private, so callers get the
    /// one instance from ManagerInstance. After that, every method works only on its arguments and
    /// the database.
    /// </summary>
    public class FormObjectManager : IFormObjectManager
    {
        /// <summary>
        /// Lock object shared by all threads that call ManagerInstance; it only guards the first
        /// creation of manager.
        /// </summary>
        private static object syncObj = new object();
        /// <summary>
        /// 在对象初始化的时候执行的方法
        /// </summary>
        private FormObjectManager()
        {
        }

        /// <summary>
        /// The single shared instance, created lazily by ManagerInstance and never replaced
        /// afterwards.
        /// </summary>
        private static FormObjectManager manager;
        /// <summary>
        /// 获得实列对象的方法
        /// </summary>
        /// <returns></returns>
        public static FormObjectManager ManagerInstance()
        {
            // Fast path: once manager is set, callers return it without taking the lock.
            if (manager == null)
            {
                lock (syncObj)
                {
                    // Checked again inside the lock because another thread may have created the
                    // instance while this one waited; without this check, two instances could be
                    // built.
                    if (manager == null)
                    {
                        manager = new FormObjectManager();
                    }
                }
            }
            return manager;
        }



        #region ResourceType
        /// <summary>
        /// 获得所有的资源类型
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ResourceTypeEntity> GetResourceType(string userId, IdentityType identityType)
        {
            // Binds userId as @IdentityID and the enum value IdentityType.User as @IdentityType;
            // the rows come back mapped to ResourceTypeEntity.
            IList<ParameterBase> param = new ParameterBase[] { 
                                            new DefaultParameter() { Name = "@IdentityID", Value = userId, Direction = Direction.Input },
                                            new DefaultParameter() { Name = "@IdentityType", Value = IdentityType.User, Direction = Direction.Input }
                                        };
            return DatabaseService.ExecuteReader<ResourceTypeEntity>("P1GetResourceType", param);
        }

        /// <summary>
        /// 根据资源类型获得对一个的数据
        /// </summary>
        /// <param name="resourceTypeID"></param>
        /// <returns></returns>
        public IEnumerable<JalriMex.FormObject.DictItem> GetResourceByResourceTypeID(string resourceTypeID, string pid, string identityId)
        {
            // pid is bound as @p_PDictItemID, the parent dictionary item, next to the resource
            // type and the identity; rows map to DictItem.
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_ResourceTypeID",Value=resourceTypeID,Direction=Direction.Input},
                new DefaultParameter(){Name="@p_IdentityID",Value=identityId,Direction=Direction.Input},
                new DefaultParameter(){Name="@p_PDictItemID",Value=pid,Direction=Direction.Input}
            };
            return DatabaseService.ExecuteReader<DictItem>("P1GetResourceByResourceTypeID", param);
        }

        /// <summary>
        /// Takes the same three parameters as GetResourceByResourceTypeID but calls the Ex
        /// procedure. GetLimitItem and GetRecursiveLimitItem use it to list the items a user can
        /// reach, passing each kept item's id as pid, so each visited node costs one database call.
        /// </summary>
        public IEnumerable<JalriMex.FormObject.DictItem> GetResourceByResourceTypeIDEx(string resourceTypeID, string pid, string identityId)
        {
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_ResourceTypeID",Value=resourceTypeID,Direction=Direction.Input},
                new DefaultParameter(){Name="@p_IdentityID",Value=identityId,Direction=Direction.Input},
                new DefaultParameter(){Name="@p_PDictItemID",Value=pid,Direction=Direction.Input}
            };
            return DatabaseService.ExecuteReader<DictItem>("P1GetResourceByResourceTypeIDEx", param);
        }

        /// <summary>
        /// Lists dictionary items for one dictionary sort id, as seen by the given identity.
        /// </summary>
        public IEnumerable<JalriMex.FormObject.DictItem> GetResourceByDictSortID(string dictSortId, string identityId)
        {
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_DictSortID",Value=dictSortId,Direction=Direction.Input},
                new DefaultParameter(){Name="@p_IdentityID",Value=identityId,Direction=Direction.Input}
            };
            return DatabaseService.ExecuteReader<JalriMex.FormObject.DictItem>("P1GetResourceByDictSortID", param);
        }
        /// <summary>
        /// 根据名称搜索字典项
        /// </summary>
        /// <param name="resourceTypeId"></param>
        /// <param name="resourceName"></param>
        /// <param name="identityId"></param>
        /// <returns></returns>
        public IEnumerable<JalriMex.FormObject.DictItem> GetResourceByResourceName(string resourceTypeId, string resourceName, string identityId)
        {
            // The search text is bound as @p_ResourceName exactly as given, with no trimming or
            // escaping in this method.
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_ResourceTypeID",Value=resourceTypeId,Direction=Direction.Input},
                new DefaultParameter(){Name="@p_IdentityID",Value=identityId,Direction=Direction.Input},
                new DefaultParameter(){Name="@p_ResourceName",Value=resourceName,Direction=Direction.Input}
            };
            return DatabaseService.ExecuteReader<JalriMex.FormObject.DictItem>("P1GetResourceByResource", param);
        }

        /// <summary>
        /// 根据Id 删除资源类型
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public bool DeleteResourceType(string ids)
        {
            // ids goes to the procedure as one string, so the caller chooses the id format and the
            // delimiter.
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@ResourceTypeIDs",Value=ids,Direction=Direction.Input}
            };
            // Only a negative affected-row count is treated as failure. Zero rows deleted still
            // returns true, and a database exception propagates to the caller.
            if (DatabaseService.ExecuteNonQuery("P1DeleteResourceType", param) < 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 保存（添加）资源类型
        /// </summary>
        /// <param name="resourceType">资源类型</param>
        /// <returns></returns>
        public bool SaveResourceType(ResourceTypeEntity resourceType)
        {
            // Serializes the single entity and sends it to the same update procedure that
            // UpdateResourceType uses, so saving and updating share one path.
            string resourceTypeXml = JalriMex.BPM.DataAccess.Common.Utility.Serializer<JalriMex.FormObject.ResourceTypeEntity>(resourceType);

            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_xmlResourceType",Direction=Direction.Input,Value=resourceTypeXml}
            };
            int result = DatabaseService.ExecuteNonQuery("P1UpdateResourceType", param);
            // A negative count returns false; zero or more returns true.
            if (result < 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 根据传进来的XML字符串来更新
        /// </summary>
        /// <param name="resourceType"></param>
        /// <returns></returns>
        public string UpdateResourceType(IEnumerable<ResourceTypeEntity> resourceType)
        {
            // Never throws. Success is reported as the string "true" and any exception as its
            // message, so callers must compare the returned text.
            try
            {
                // The whole collection becomes one XML document, so all entities reach the
                // database in a single call.
                string resourceTypeXml = JalriMex.BPM.DataAccess.Common.Utility.Serializer<JalriMex.FormObject.ResourceTypeEntity>(resourceType);

                IList<ParameterBase> param = new ParameterBase[]{
                    new DefaultParameter(){Name="@p_xmlResourceType",Value=resourceTypeXml,Direction=Direction.Input}
                };
                DatabaseService.ExecuteNonQuery("P1UpdateResourceType", param);
                return "true";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// 根据传进来的XML字符串来添加
        /// </summary>
        /// <param name="resourceType"></param>
        /// <returns></returns>
        public string AddResourceType(IEnumerable<ResourceTypeEntity> resourceType)
        {
            // Same contract as UpdateResourceType (the text "true" or the exception message), but
            // the XML is sent to the add procedure.
            try
            {
                string resourceTypeXml = JalriMex.BPM.DataAccess.Common.Utility.Serializer<JalriMex.FormObject.ResourceTypeEntity>(resourceType);

                IList<ParameterBase> param = new ParameterBase[]{
                    new DefaultParameter(){Name="@p_xmlResourceType",Value=resourceTypeXml,Direction=Direction.Input}
                };
                DatabaseService.ExecuteNonQuery("P1AddResourceType", param);
                return "true";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        #endregion

        #region IndicatorType
        /// <summary>
        /// 获得所有的指标类型
        /// </summary>
        /// <returns></returns>
        public IEnumerable<JalriMex.FormObject.IndicatorType> GetIndicatorType(string userId)
        {
            // Binds userId with the enum value IdentityType.User as the identity type, as
            // GetResourceType does.
            IList<ParameterBase> param = new ParameterBase[] { 
                                            new DefaultParameter() { Name = "@IdentityID", Value = userId, Direction = Direction.Input },
                                            new DefaultParameter() { Name = "@IdentityType", Value = IdentityType.User, Direction = Direction.Input }
                                        };
            return DatabaseService.ExecuteReader<IndicatorType>("P1GetIndicatorType", param);
        }

        /// <summary>
        /// 添加指标类型
        /// </summary>
        public IEnumerable<IndicatorType> AddIndicatorType(IEnumerable<IndicatorType> indicatorTypes)
        {
            // Serializes all indicator types into one XML string. Callers get back the rows that
            // the add procedure returns, mapped to IndicatorType, not the input objects.
            string xml = JalriMex.BPM.DataAccess.Common.Utility.Serializer<IndicatorType>(indicatorTypes);
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_xmlIndicatorType",Direction=Direction.Input,Value=xml}
            };
            return DatabaseService.ExecuteReader<IndicatorType>("P1AddIndicatorType", param);
        }

        /// <summary>
        /// 更新指标类型
        /// </summary>
        public bool UpdateIndicatorType(IEnumerable<IndicatorType> indicatorTypes)
        {
            string xml = JalriMex.BPM.DataAccess.Common.Utility.Serializer<IndicatorType>(indicatorTypes);
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_xmlIndicatorType",Direction=Direction.Input,Value=xml}
            };
            // The affected-row count is discarded, so the method returns true whenever the call
            // does not throw.
            DatabaseService.ExecuteNonQuery("P1UpdateIndicatorType", param);
            return true;
        }

        /// <summary>
        /// 删除指标类型，ID使用分号隔开
        /// </summary>
        public bool DeleteIndicatorType(IEnumerable<IndicatorType> indicatorTypes)
        {
            // Joins IndicatorTypeID values with semicolons, e.g. ids 7 and 9 give "7;9". An empty
            // sequence gives an empty string, which is still sent to the procedure.
            return this.DeleteIndicatorType(string.Join(";", indicatorTypes.Select(s => s.IndicatorTypeID)));
        }

        /// <summary>
        /// Takes an already delimited id string and passes it on unchanged; returns true unless the
        /// call throws.
        /// </summary>
        public bool DeleteIndicatorType(string indicatorTypeIds)
        {
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_IndicatorTypeIDs",Direction=Direction.Input,Value=indicatorTypeIds}
            };
            DatabaseService.ExecuteNonQuery("P1DeleteIndicatorType", param);
            return true;
        }

        #endregion

        #region Indicator

        public IEnumerable<Indicator> GetIndicatorByIds(string indicatorIds)
        {
            IList<ParameterBase> param = new ParameterBase[] { 
                new DefaultParameter() { Name = "@p_IndicatorIDs", Value = indicatorIds, Direction = Direction.Input }             
                                        };
            return DatabaseService.ExecuteReader<Indicator>("P1GetIndicatorByID", param);
        }
        #endregion

        #region Indicator
        /// <summary>
        /// 获得所有的指标
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Indicator> GetIndicator(string userId)
        {
            // Unlike GetIndicatorType, the identity type here is the string "0", not the enum
            // value.
            IList<ParameterBase> param = new ParameterBase[] { 
                                            new DefaultParameter() { Name = "@IdentityID", Value = userId, Direction = Direction.Input },
                                            new DefaultParameter() { Name = "@IdentityType", Value = "0", Direction = Direction.Input }
                                        };
            return DatabaseService.ExecuteReader<Indicator>("P1GetIndicator", param);
        }

        /// <summary>
        /// 获取所有的指标
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Indicator> GetAllIndicator()
        {
            // Calls the children procedure with no parameters. GetIndicatorByParentId calls the
            // same procedure with @IndicatorID, so only the presence of that parameter separates
            // the two results.
            return DatabaseService.ExecuteReader<Indicator>("P1GetIndicatorChildren");
        }


        /// <summary>
        /// 根据父指标Id获取子指标
        /// </summary>
        /// <param name="parentIndicatorId"></param>
        /// <returns></returns>
        public IEnumerable<Indicator> GetIndicatorByParentId(string parentIndicatorId)
        {
            // Binds the parent id as @IndicatorID for the procedure that GetAllIndicator calls
            // without parameters.
            return DatabaseService.ExecuteReader<Indicator>("P1GetIndicatorChildren", new[] { new DefaultParameter() { Name = "@IndicatorID", Value = parentIndicatorId, Direction = Direction.Input } });
        }

        public IEnumerable<Indicator> GetIndicatorByType(string indicatorTypeIds, string userId)
        {
            // indicatorTypeIds is one string that may carry several type ids; the user id is sent
            // next to it.
            IList<ParameterBase> param = new ParameterBase[] { 
                new DefaultParameter() { Name = "@p_UserID", Value = userId, Direction = Direction.Input },
                new DefaultParameter() { Name = "@p_IndicatorTypeID", Value = indicatorTypeIds, Direction = Direction.Input }
                                        };
            return DatabaseService.ExecuteReader<Indicator>("P1GetIndicatorByIndicatorType", param);
        }

        /// <summary>
        /// 添加指标
        /// </summary>
        public IEnumerable<Indicator> AddIndicator(IEnumerable<Indicator> indicators)
        {
            // Like AddIndicatorType, returns the rows that the add procedure reads back, not the
            // indicators passed in.
            string xml = JalriMex.BPM.DataAccess.Common.Utility.Serializer<Indicator>(indicators);
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_xmlIndicator",Direction=Direction.Input,Value=xml}
            };
            return DatabaseService.ExecuteReader<Indicator>("P1AddIndicator", param);
        }

        /// <summary>
        /// 更新指标
        /// </summary>
        public bool UpdateIndicator(IEnumerable<Indicator> indicators)
        {
            string xml = JalriMex.BPM.DataAccess.Common.Utility.Serializer<Indicator>(indicators);
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_xmlIndicator",Direction=Direction.Input,Value=xml}
            };
            // Returns true whenever the call does not throw; the row count is ignored.
            DatabaseService.ExecuteNonQuery("P1UpdateIndicator", param);
            return true;
        }

        /// <summary>
        /// 删除指标，ID使用分号隔开
        /// </summary>
        public bool DeleteIndicator(IEnumerable<Indicator> indicators)
        {
            // Semicolon-joined IndicatorID values, e.g. "a;b", are handed to the string overload.
            return this.DeleteIndicator(string.Join(";", indicators.Select(s => s.IndicatorID)));
        }

        public bool DeleteIndicator(string indicatorIds)
        {
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_IndicatorIDs",Direction=Direction.Input,Value=indicatorIds}
            };
            DatabaseService.ExecuteNonQuery("P1DeleteIndicator", param);
            return true;
        }
        #endregion

        #region IndicatorValues
        /// <summary>
        /// 根据实例Id 获取指标值
        /// </summary>
        /// <returns></returns>
        public IEnumerable<IndicatorValues> GetIndicatorValueByFormInstance(string formInstanceId)
        {
            // Reads all indicator values recorded for one form instance.
            IList<ParameterBase> param = new ParameterBase[] { 
            new DefaultParameter() { Name = "@p_FormInstanceID", Value = formInstanceId, Direction = Direction.Input }
                                        };
            return DatabaseService.ExecuteReader<IndicatorValues>("P1GetIndicatorValueByFormInstanceID", param);
        }


        public IEnumerable<IndicatorValues> AddIndicatorValue(IEnumerable<IndicatorValues> indicatorValues)
        {
            string xml = JalriMex.BPM.DataAccess.Common.Utility.Serializer<IndicatorValues>(indicatorValues);
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@XML",Value=xml,Direction=Direction.Input}
            };
            DatabaseService.ExecuteNonQuery("P1AddIndicatorValue", param);
            return indicatorValues;
        }

        /// <summary>
        /// 根据当前任务实例获得指标及指标值用于统计
        /// </summary>
        /// <param name="taskInsanceId"></param>
        /// <returns></returns>
        public IEnumerable<IndicatorValues> GetIndicatorByTaskInstance(string taskInsanceId, string wFInstanceId)
        {
            // Binds both the task instance and the workflow instance.
            // GetInWFIndicatorByTaskInstance uses the same parameter names and differs only in the
            // procedure it calls.
            IList<ParameterBase> values = new ParameterBase[] { 
            new DefaultParameter() { Name = "@p_WFTaskInstanceID", Value = taskInsanceId, Direction = Direction.Input },
             new DefaultParameter() { Name = "@p_WFInstanceID", Value = wFInstanceId, Direction = Direction.Input }
                                        };
            return DatabaseService.ExecuteReader<IndicatorValues>("P1GetIndicatorByTaskInstance", values);
        }

        /// <summary>
        ///  根据当前任务实例获得指标及指标值用于统计
        /// </summary>
        /// <param name="taskInsanceID"></param>
        /// <param name="WFInstanceID"></param>
        /// <returns></returns>
        public IEnumerable<IndicatorValues> GetInWFIndicatorByTaskInstance(string taskInsanceID, string WFInstanceID)
        {

            // Same two inputs as GetIndicatorByTaskInstance, sent to the "InWF" procedure.
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_WFTaskInstanceID",Value=taskInsanceID,Direction=Direction.Input},
                new DefaultParameter(){Name="@p_WFInstanceID",Value=WFInstanceID,Direction=Direction.Input}
            };
            return DatabaseService.ExecuteReader<IndicatorValues>("P1GetInWFIndicatorByTaskInstance", param);
        }

        /// <summary>
        /// 获取指标值
        /// </summary>
        public IEnumerable<IndicatorValues> GetIndicatorValue(string userId)
        {
            // Reads indicator values for the given user id.
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_UserID",Direction=Direction.Input,Value=userId}
            };
            return DatabaseService.ExecuteReader<IndicatorValues>("P1GetIndicatorValue", param);
        }

        /// <summary>
        /// 根据指标ID获取指标值
        /// </summary>
        public IEnumerable<IndicatorValues> GetIndicatorValueByIndicator(string indicatorIds)
        {
            // Several indicator ids can be sent as one string in @p_IndicatorIDs.
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_IndicatorIDs",Direction=Direction.Input,Value=indicatorIds}
            };
            return DatabaseService.ExecuteReader<IndicatorValues>("P1GetIndicatorValueByIndicatorID", param);
        }

        /// <summary>
        /// 更新指标值
        /// </summary>
        public bool UpdateIndicatorValue(IEnumerable<IndicatorValues> indicatorValues)
        {
            // All values travel in one @XML parameter, the same name AddIndicatorValue uses;
            // returns true unless an exception is thrown.
            string xml = JalriMex.BPM.DataAccess.Common.Utility.Serializer<IndicatorValues>(indicatorValues);
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@XML",Direction=Direction.Input,Value=xml}
            };
            DatabaseService.ExecuteNonQuery("P1UpdateIndicatorValue", param);
            return true;
        }

        /// <summary>
        /// 删除指标值，ID使用分号隔开
        /// </summary>
        public bool DeleteIndicatorValue(IEnumerable<IndicatorValues> indicatorValues)
        {
            // Semicolon-joined IndicatorValueID values go to the string overload.
            return this.DeleteIndicatorValue(string.Join(";", indicatorValues.Select(s => s.IndicatorValueID)));
        }

        /// <summary>
        /// Sends the delimited id string unchanged; returns true unless the call throws.
        /// </summary>
        public bool DeleteIndicatorValue(string indicatorValueIds)
        {
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_IndicatorValueIDs",Direction=Direction.Input,Value=indicatorValueIds}
            };
            DatabaseService.ExecuteNonQuery("P1DeleteIndicatorValue", param);
            return true;
        }
        #endregion

        #region FormTemplate
        /// <summary>
        /// 获得所有的模板
        /// </summary>
        /// <returns></returns>
        public IEnumerable<FormTemplate> GetFormTemplate(string userId)
        {
            // Uses the string "0" as the identity type, like GetIndicator and
            // GetFormTemplateListByUserId.
            IList<ParameterBase> param = new ParameterBase[] { 
                                            new DefaultParameter() { Name = "@IdentityID", Value = userId, Direction = Direction.Input },
                                            new DefaultParameter() { Name = "@IdentityType", Value = "0", Direction = Direction.Input }
                                        };
            return DatabaseService.ExecuteReader<FormTemplate>("P1GetFormTemplate", param);
        }
        /// <summary>
        /// 根据工作流模板获得对应的行信息
        /// </summary>
        /// <returns></returns>
        public IEnumerable<FormTemplate> GetFormTemplatesByWFTemlateID(string wfTemplateID)
        {
            // The workflow template id is bound to a parameter named @p_IdentityID for the expand
            // procedure.
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_IdentityID",Value=wfTemplateID,Direction=Direction.Input}
            };

            return DatabaseService.ExecuteReader<FormTemplate>("P1GetFormTemplateExpand",param);
        }


        /// <summary>
        /// 根据模板Id获得对应的模板
        /// </summary>
        /// <returns></returns>
        public IEnumerable<FormTemplate> GetFormTemplateByID(string formTemplateIds)
        {
            // formTemplateIds can hold several ids in one string.
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="p_FormTemplateID",Value=formTemplateIds,Direction=Direction.Input}
            };
            return DatabaseService.ExecuteReader<FormTemplate>("P1GetFormTemplateByFormTemplateID", param);
        }

        /// <summary>
        /// 根据模板Id获取ItemSoft组合
        /// </summary>
        /// <param name="formTemplateId"></param>
        /// <returns></returns>
        public IEnumerable<SubFormTemplate> GetSubFormTemplateByFormTemplateID(string formTemplateId)
        {
            // Reads SubFormTemplate rows for the template id or ids in formTemplateId.
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_FormTemplateIDs",Value=formTemplateId,Direction=Direction.Input}
            };
            return DatabaseService.ExecuteReader<SubFormTemplate>("P1GetSubFormTemplateByFormTemplateID", param);
        }
        /// <summary>
        /// 根据实例Id 获得模板
        /// </summary>
        /// <param name="formInstanceId"></param>
        /// <returns></returns>
        public IEnumerable<FormTemplate> GetFormTemplateByFormInstanceID(string formInstanceId)
        {
            // Reads the template that a given form instance was created from.
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_FormInstanceID",Value=formInstanceId,Direction=Direction.Input}
            };
            return DatabaseService.ExecuteReader<FormTemplate>("P1GetFormTemplateByFormInstanceID", param);
        }
        /// <summary>
        /// 添加模板
        /// </summary>
        /// <param name="formTemplates"></param>
        /// <returns></returns>
        public IEnumerable<FormTemplate> AddFormTemplate(IEnumerable<FormTemplate> formTemplates)
        {
            // After one XML insert, returns the input collection rather than rows from the
            // database.
            string xml = JalriMex.BPM.DataAccess.Common.Utility.Serializer<FormTemplate>(formTemplates);
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_xmlFormTemplate",Direction=Direction.Input,Value=xml}
            };
            DatabaseService.ExecuteNonQuery("P1AddFormTemplate", param);
            return formTemplates;
        }
        /// <summary>
        /// 更新模板
        /// </summary>
        /// <param name="formTemplates"></param>
        /// <returns></returns>
        public bool UpdateFormTemplate(IEnumerable<FormTemplate> formTemplates)
        {
            // Returns true unless the update throws; the row count is not checked.
            string xml = JalriMex.BPM.DataAccess.Common.Utility.Serializer<FormTemplate>(formTemplates);
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_xmlFormTemplate",Direction=Direction.Input,Value=xml}
            };
            DatabaseService.ExecuteNonQuery("P1UpdateFormTemplate", param);
            return true;
        }

        /// <summary>
        /// 根据模板Id和名称更新模板
        /// </summary>
        /// <param name="formtemplateId"></param>
        /// <param name="formtemplateName"></param>
        /// <returns></returns>
        public bool UpdateFormTemplateName(string formtemplateId, string formtemplateName)
        {
            List<ParameterBase> param = new List<ParameterBase> 
                                        {
                                            new DefaultParameter(){Name="@p_FormTemplateID",Value=formtemplateId,Direction=Direction.Input},
                                            new DefaultParameter(){Name="@p_FormTemplateName",Value=formtemplateName,Direction=Direction.Input}
                                        };
            // Unlike most writers here, this one catches every exception and reports it as false,
            // so the cause is not passed on.
            try
            {
                DatabaseService.ExecuteNonQuery("P1UpdateFormTemplateNameByID", param);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 删除模板
        /// </summary>
        /// <param name="formTemplates"></param>
        /// <returns></returns>
        public bool DeleteFormTemplate(IEnumerable<FormTemplate> formTemplates)
        {
            // Builds a comma-terminated id list, e.g. templates T1 and T2 give "T1,T2,", then
            // delegates to the string overload. An empty sequence sends an empty string.
            StringBuilder formTextBuilder = new StringBuilder();
            IEnumerator<FormTemplate> headIter = formTemplates.GetEnumerator();
            while (headIter.MoveNext())
            {
                FormTemplate head = headIter.Current;
                formTextBuilder.Append(head.FormTemplateID + ",");
            }

            return this.DeleteFormTemplate(formTextBuilder.ToString());
        }
        /// <summary>
        /// 根据模板ID，删除模板
        /// </summary>
        /// <returns></returns>
        public bool DeleteFormTemplate(string formTemplatesIds)
        {
            // The second parameter is an output slot for the procedure to fill. It must stay at
            // index 1, because the result is read back by position after the call.
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_FormTemplateIDs",Value=formTemplatesIds,Direction=Direction.Input},
                new DefaultParameter(){Name="@Return",Direction=Direction.Output}
            };
            DatabaseService.ExecuteNonQuery("P1DeleteFormTemplate", param);
            // Any non-zero @Return value counts as failure. A null value converts to 0 and so
            // reports success.
            if (Convert.ToInt32(param[1].Value) != 0)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region FormTemplateEx
        /// <summary>
        /// 获取模板扩展信息
        /// </summary>
        /// <param name="formTemplateIds"></param>
        /// <returns></returns>
        public IEnumerable<FormTemplateEx> GetFormTemplateEx(string formTemplateIds)
        {
            // Reads extension rows for one or more template ids given in one string.
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_FormTemplateIDs",Direction=Direction.Input,Value=formTemplateIds}
            };
            return DatabaseService.ExecuteReader<FormTemplateEx>("P1GetFormTemplateEx", param);
        }

        /// <summary>
        /// 添加模板扩展信息
        /// </summary>
        /// <param name="formTemplateExs"></param>
        /// <returns></returns>
        public bool AddFormTemplateEx(IEnumerable<FormTemplateEx> formTemplateExs)
        {
            // Inserts all extension records through one XML parameter; returns true unless the
            // call throws.
            string xml = JalriMex.BPM.DataAccess.Common.Utility.Serializer<FormTemplateEx>(formTemplateExs);
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_xmlFormTemplateEx",Direction=Direction.Input,Value=xml}
            };
            DatabaseService.ExecuteNonQuery("P1AddFormTemplateEx", param);
            return true;
        }

        /// <summary>
        /// 更新模板扩展信息
        /// </summary>
        /// <param name="formTemplateExs"></param>
        /// <returns></returns>
        public bool UpdateFormTemplateEx(IEnumerable<FormTemplateEx> formTemplateExs)
        {
            // Sends the same XML shape as AddFormTemplateEx to the update procedure.
            string xml = JalriMex.BPM.DataAccess.Common.Utility.Serializer<FormTemplateEx>(formTemplateExs);
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_xmlFormTemplateEx",Direction=Direction.Input,Value=xml}
            };
            DatabaseService.ExecuteNonQuery("P1UpdateFormTemplateEx", param);
            return true;
        }

        /// <summary>
        /// 删除模板扩展信息
        /// </summary>
        /// <param name="formTemplateExIds"></param>
        /// <returns></returns>
        public bool DeleteFormTemplateEx(string formTemplateExIds)
        {
            // The id string is bound to a parameter named @p_FormTemplateExID.
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_FormTemplateExID",Direction=Direction.Input,Value=formTemplateExIds}
            };
            DatabaseService.ExecuteNonQuery("P1DeleteFormTemplateEx", param);
            return true;
        }

        /// <summary>
        /// 获取表结构
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public IEnumerable<TableInfo> GetTableColumns(string tableName)
        {
            // Only the table name is passed; the column description rows come back as TableInfo.
            List<ParameterBase> param = new List<ParameterBase> {
                new DefaultParameter(){Name="@TableName",Value=tableName,Direction=Direction.Input}
            };
            IList<TableInfo> result = DatabaseService.ExecuteReader<TableInfo>("P0DataDict", param);
            return result;
        }
        #endregion

        #region FormInstance
        /// <summary>
        /// 根据工作流实例ID获取模版实例
        /// </summary>
        /// <param name="wfInstanceId"></param>
        /// <returns></returns>
        public IEnumerable<FormInstance> GetFormInstanceByWFInstanceId(string wfInstanceId)
        {
            // Returns every FormInstance row for the workflow instance.
            // GetFormInstanceByWFInstanceIdV2 reads the same procedure but keeps only the first
            // row.
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_WFInstanceID",Direction=Direction.Input,Value=wfInstanceId}
            };
            return DatabaseService.ExecuteReader<FormInstance>("P1GetFormInstanceByWFInstanceID", param);
        }

        /// <summary>
        /// 根据工作流实例Id和模版id获得模版实例
        /// </summary>
        /// <param name="wfInstanceId"></param>
        /// <param name="formTemplateId"></param>
        /// <returns></returns>
        public IEnumerable<FormInstance> GetFormInstanceByWFInstanceIdAndFormTemplateId(string wfInstanceId, string formTemplateId)
        {
            // Narrows the lookup to one form template within the workflow instance.
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_WFInstanceID",Direction=Direction.Input,Value=wfInstanceId},
                new DefaultParameter(){Name="@p_FormTemplateID",Direction=Direction.Input,Value=formTemplateId}
            };
            return DatabaseService.ExecuteReader<FormInstance>("P1GetFormInstanceByWFInstanceIDAndFormTemplateID", param);
        }

        /// <summary>
        /// 根据实例ID获得模版实例
        /// </summary>
        /// <param name="fromInstanceId"></param>
        /// <returns></returns>
        public IEnumerable<FormInstance> GetFormInstanceById(string fromInstanceId)
        {
            // The parameter name is plural, so fromInstanceId can carry several ids in one string.
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_FormInstanceIDs",Direction=Direction.Input,Value=fromInstanceId}
            };
            return DatabaseService.ExecuteReader<FormInstance>("P1GetFormInstanceByID", param);
        }
        /// <summary>
        /// 根据任务实例ID获得反射实例
        /// </summary>
        /// <param name="wfTaskInsId"></param>
        /// <returns></returns>
        public IEnumerable<FormInstance> GetFormInstanceByWFTaskInstanceId(string wfTaskInsId)
        {
            // Reads the form instances linked to one task instance.
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_WFTaskInstanceID",Direction=Direction.Input,Value=wfTaskInsId}
            };
            return DatabaseService.ExecuteReader<FormInstance>("P1GetFormInstanceByWFTaskInstanceID", param);
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="formInstances"></param>
        /// <returns></returns>
        public IEnumerable<FormInstance> AddFormInstance(IEnumerable<FormInstance> formInstances)
        {
            // Returns the rows that the add procedure reads back, not the input objects.
            string xmlFormInstance = JalriMex.BPM.DataAccess.Common.Utility.Serializer<FormInstance>(formInstances);
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_xmlFormInstance",Direction=Direction.Input,Value=xmlFormInstance}
            };
            return DatabaseService.ExecuteReader<FormInstance>("P1AddFormInstance", param);
        }

        /// <summary>
        /// 根据用户ID获取表单实例
        /// </summary>
        public IEnumerable<FormInstance> GetFormInstance(string userId)
        {
            // Reads form instances for the given user id.
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_UserID",Direction=Direction.Input,Value=userId}
            };
            return DatabaseService.ExecuteReader<FormInstance>("P1GetFormInstance", param);
        }

        /// <summary>
        /// 更新表单实例
        /// </summary>
        public bool UpdateFormInstance(IEnumerable<FormInstance> formInstances)
        {
            // Returns true unless the update throws.
            string xml = JalriMex.BPM.DataAccess.Common.Utility.Serializer<FormInstance>(formInstances);
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_xmlFormInstance",Direction=Direction.Input,Value=xml}
            };
            DatabaseService.ExecuteNonQuery("P1UpdateFormInstance", param);
            return true;
        }

        /// <summary>
        /// 删除表单实例
        /// </summary>
        public bool DeleteFormInstance(IEnumerable<FormInstance> formInstances)
        {
            // Joins FormInstanceID values with commas, e.g. "f1,f2"; the indicator deletes above
            // use semicolons instead.
            return this.DeleteFormInstance(string.Join(",", formInstances.Select(s => s.FormInstanceID)));
        }

        /// <summary>
        /// Passes the comma-separated ids unchanged; returns true unless the call throws.
        /// </summary>
        public bool DeleteFormInstance(string formInstanceIds)
        {
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_FormInstanceIDs",Direction=Direction.Input,Value=formInstanceIds}
            };
            DatabaseService.ExecuteNonQuery("P1DeleteFormInstance", param);
            return true;
        }
        #endregion

        #region FormTemplateIndicator
        /// <summary>
        /// 根据模板Id获取模板指标信息
        /// </summary>
        /// <param name="formTemplateId"></param>
        /// <returns></returns>
        public IEnumerable<FormTemplateIndicator> GetFormTemplateIndicatorByFormTemplate(string formTemplateId)
        {
            // Reads the indicators linked to one form template.
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@FormTemplateID",Direction=Direction.Input,Value=formTemplateId}
            };

            return DatabaseService.ExecuteReader<FormTemplateIndicator>("P1GetFormTemplateIndicator", param);
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="formTemplateIndicators"></param>
        /// <returns></returns>
        public IEnumerable<FormTemplateIndicator> AddFormTemplateIndicator(IEnumerable<FormTemplateIndicator> formTemplateIndicators)
        {
            // Returns the input collection after one XML insert.
            string xmlFormTemplateIndicator = JalriMex.BPM.DataAccess.Common.Utility.Serializer<FormTemplateIndicator>(formTemplateIndicators);
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_xmlFormTemplateIndicator",Direction=Direction.Input,Value=xmlFormTemplateIndicator}
            };
            DatabaseService.ExecuteNonQuery("P1AddFormTemplateIndicator", param);
            return formTemplateIndicators;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="formTemplateIndicators"></param>
        /// <returns></returns>
        public bool UpdateFormTemplateIndicator(IEnumerable<FormTemplateIndicator> formTemplateIndicators)
        {
            // Returns true unless the update throws.
            string xmlFormTemplateIndicator = JalriMex.BPM.DataAccess.Common.Utility.Serializer<FormTemplateIndicator>(formTemplateIndicators);
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_xmlFormTemplateIndicator",Direction=Direction.Input,Value=xmlFormTemplateIndicator}
            };
            DatabaseService.ExecuteNonQuery("P1UpdateFormTemplateIndicator", param);
            return true;
        }

        /// <summary>
        /// 获取流程模板关联的指标集合
        /// </summary>
        public IEnumerable<FormTemplateIndicator> GetFormTemplateIndicator(string userId)
        {
            // Reads template-indicator links for the given user id.
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_UserID",Direction=Direction.Input,Value=userId}
            };
            return DatabaseService.ExecuteReader<FormTemplateIndicator>("P1GetFormTemplateIndicatorByUserID", param);
        }

        /// <summary>
        /// 删除流程模板关联的指标
        /// </summary>
        public bool DeleteFormTemplateIndicator(IEnumerable<FormTemplateIndicator> formTemplateIndicators)
        {
            // Comma-joined FormTemplateIndicatorID values go to the string overload.
            return this.DeleteFormTemplateIndicator(string.Join(",", formTemplateIndicators.Select(s => s.FormTemplateIndicatorID)));
        }

        /// <summary>
        /// Sends the delimited ids unchanged; returns true unless the call throws.
        /// </summary>
        public bool DeleteFormTemplateIndicator(string formTemplateIndicatorIds)
        {
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_FormTemplateIndicatorIDs",Direction=Direction.Input,Value=formTemplateIndicatorIds}
            };
            DatabaseService.ExecuteNonQuery("P1DeleteFormTemplateIndicator", param);
            return true;
        }
        #endregion

        #region FormTemplateItem
        /// <summary>
        /// 增加模板明细
        /// </summary>
        /// <param name="formTemplateItems"></param>
        /// <returns></returns>
        public IEnumerable<FormTemplateItem> AddFormTemplateItem(IEnumerable<FormTemplateItem> formTemplateItems)
        {
            // All items go in one XML parameter, and the input collection is returned as is.
            string xmlFormTemplateItem = JalriMex.BPM.DataAccess.Common.Utility.Serializer<FormTemplateItem>(formTemplateItems);
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_xmlFormTemplateItem ",Direction=Direction.Input,Value=xmlFormTemplateItem}
            };
            DatabaseService.ExecuteNonQuery("P1AddFormTemplateItem", param);
            return formTemplateItems;
        }

        /// <summary>
        /// 更新模板明细
        /// </summary>
        /// <param name="formTemplateItems"></param>
        /// <returns></returns>
        public bool UpdateFormTemplateItem(IEnumerable<FormTemplateItem> formTemplateItems)
        {
            // Sends the same XML as AddFormTemplateItem to the update procedure.
            string xmlFormTemplateItem = JalriMex.BPM.DataAccess.Common.Utility.Serializer<FormTemplateItem>(formTemplateItems);
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_xmlFormTemplateItem",Direction=Direction.Input,Value=xmlFormTemplateItem}
            };
            DatabaseService.ExecuteNonQuery("P1UpdateFormTemplateItem", param);
            return true;
        }

        /// <summary>
        /// 设置模板明细项控制权限
        /// </summary>
        /// <param name="formTemplateItems"></param>
        /// <returns></returns>
        public bool UpdateFormTemplateItemPermission(IEnumerable<FormTemplateItem> formTemplateItems)
        {
            // Serializes the same item shape as UpdateFormTemplateItem but calls the permissions
            // procedure instead.
            string xmlFormTemplateItem = JalriMex.BPM.DataAccess.Common.Utility.Serializer<FormTemplateItem>(formTemplateItems);
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_xmlFormTemplateItem",Direction=Direction.Input,Value=xmlFormTemplateItem}
            };
            DatabaseService.ExecuteNonQuery("P1UpdateFormTemplateItemPermissions", param);
            return true;
        }

        /// <summary>
        /// 根据业务分类获得模板
        /// </summary>
        /// <param name="bisTypeID"></param>
        /// <returns></returns>
        public IEnumerable<FormTemplate> GetFormTemplateByBisTypeID(string bisTypeID, short filterType = 1)
        {
            // Only bisTypeID is bound, as @p_WFBisTypeIDs, and it can hold several business type
            // ids in one string.
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_WFBisTypeIDs",Direction=Direction.Input,Value=bisTypeID}
            };
            return DatabaseService.ExecuteReader<FormTemplate>("P1GetFormTemplateByWFBisTypeID", param);
        }
        #endregion

        #region IndicatorPermission
        /// <summary>
        /// 根据环节Id 节点类型(用户、角色)获得流程的表单(工作流中的使用到的表单)
        /// </summary>
        /// <param name="wfTemplateID"></param>
        /// <returns></returns>
        public IEnumerable<Approver> GetApproverList(string wfTemplateID, string type)
        {
            // wfTemplateID and type are bound as @p_ID and @p_IDType; the rows map to Approver.
            IList<ParameterBase> param = new ParameterBase[] { 
                new DefaultParameter() { Name = "@p_ID", Value =wfTemplateID,Direction=Direction.Input },
                new DefaultParameter() { Name = "@p_IDType", Value = type,Direction=Direction.Input }
            };
            IList<Approver> result = DatabaseService.ExecuteReader<Approver>("P1GetWFTaskTemplateClaimSet", param);
            return result;
        }

        /// <summary>
        /// 根据表单模板、执行人Id 和类型获得权限
        /// </summary>
        /// <param name="formTemplateID">模板ID</param>
        /// <param name="identityID">身份ID</param>
        /// <param name="inentityType">节点类型</param>
        /// <returns></returns>
        public IEnumerable<IndicatorPermission> GetIndicatorPermission(string formTemplateID, string identityID, string identityType)
        {
            // Three inputs select the permissions: the template, the identity, and the identity
            // type as a string.
            IList<ParameterBase> param = new ParameterBase[] {
                new DefaultParameter() { Name="@p_FormTemplateID",Value=formTemplateID,Direction=Direction.Input},
                new DefaultParameter() { Name="@p_IdentityID",Value=identityID,Direction=Direction.Input},
                new DefaultParameter() { Name = "@p_IdentityType", Value =identityType ,Direction=Direction.Input }
            };
            IList<IndicatorPermission> result = DatabaseService.ExecuteReader<IndicatorPermission>("P1GetIndicatorByFormTemplateID", param);
            return result;
        }

        /// <summary>
        /// 根据任务实例和表单模板获得指标权限
        /// </summary>
        public IEnumerable<IndicatorPermission> GetIndicatorPermissionByTaskInstanceID(string wfTaskInstanceId, string formTemplateId)
        {
            // Reads indicator permissions for one task instance within one form template.
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_WFTaskInstanceID",Direction=Direction.Input,Value=wfTaskInstanceId},
                new DefaultParameter(){Name="@p_FormTemplateID",Direction=Direction.Input,Value=formTemplateId}
            };
            return DatabaseService.ExecuteReader<IndicatorPermission>("P1GetIndicatorPermissionByWFTaskInstanceID", param);
        }

        /// <summary>
        /// 添加表单指标权限
        /// </summary>
        public bool AddFormIndicatorPermission(string formTemplateID, string taskTemplateID, IEnumerable<IndicatorPermission> indicatorPermissions)
        {
            // The template id and the task template id are bound separately from the permission
            // XML, so every permission in one call shares them.
            string xml = JalriMex.BPM.DataAccess.Common.Utility.Serializer<IndicatorPermission>(indicatorPermissions);
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_FormTemplateID",Direction=Direction.Input,Value=formTemplateID},
                new DefaultParameter(){Name="@p_WFTaskTemplateID",Direction=Direction.Input,Value=taskTemplateID},
                new DefaultParameter(){Name="@p_xmlIndicatorPermission",Direction=Direction.Input,Value=xml}
            };
            DatabaseService.ExecuteNonQuery("P1AddFormIndicatorPermission", param);
            return true;
        }
        #endregion

        /// <summary>
        /// 根据任务实例Id获得表单模板
        /// </summary>
        /// <param name="wfTaskInstanceId"></param>
        /// <returns></returns>
        public IEnumerable<FormTemplate> GetFromTemplateByWFTaskInstanceId(string wfTaskInstanceId)
        {
            // Reads the form templates used by one task instance.
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_WFTaskInstanceID",Direction=Direction.Input,Value=wfTaskInstanceId}
            };
            return DatabaseService.ExecuteReader<FormTemplate>("[P1GetFormTemplateByWFTaskInstanceID]", param);
        }
        /// <summary>
        /// 根据工作流模板Id获得表单的列表
        /// </summary>
        /// <param name="wfTemplateId"></param>
        /// <returns></returns>
        public IEnumerable<FormTemplate> GetFormTemplateListByWFTemplateID(string wfTemplateId)
        {
            // Binds @WFTemplateID. GetFormTemplateByWFTemplateId calls the same procedure but
            // keeps only the first row, as a V2 template.
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@WFTemplateID",Direction=Direction.Input,Value=wfTemplateId}
            };
            return DatabaseService.ExecuteReader<FormTemplate>("P1GetFormTemplateByWFTemplateID", param);
        }
        /// <summary>
        /// 根据模板Id获得模板明细
        /// </summary>
        /// <param name="formTemplateItemId"></param>
        /// <returns></returns>
        public FormTemplateItem GetFormTemplateItemByID(string formTemplateItemId)
        {
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@formTemplateItemId",Direction=Direction.Input,Value=formTemplateItemId}
            };
            // FirstOrDefault gives null when no row matches, so callers such as GetLimitItem
            // receive null for an unknown id.
            return DatabaseService.ExecuteReader<FormTemplateItem>("P1GetFormTemplateItemByID", param).FirstOrDefault();
        }

        /// <summary>
        /// 根据模板ID获得模板明细
        /// </summary>
        /// <returns></returns>
        public IEnumerable<FormTemplateItem> GetFormTemplateItemByFormTemplateId(string formTemplateIds)
        {
            // Binds only the template ids. The three-argument GetFormTemplateItemByFormTemplateID
            // calls the same procedure with identity inputs added.
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_FormTemplateIDs",Direction=Direction.Input,Value=formTemplateIds}
            };
            return DatabaseService.ExecuteReader<FormTemplateItem>("P1GetFormTemplateItemByFormTemplateID", param);
        }

        /// <summary>
        /// 添加一条或者多条表单数据
        /// </summary>
        /// <param name="formDatas"></param>
        /// <returns></returns>
        public bool AddFormData(IEnumerable<A1FormData> formDatas)
        {
            // All form data rows go in one XML parameter; returns true unless the insert throws.
            // AddFormDataV2 calls the same procedure with an extra user parameter.
            string xmlFormInstance = JalriMex.BPM.DataAccess.Common.Utility.Serializer<A1FormData>(formDatas);
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_xmlFormData",Direction=Direction.Input,Value=xmlFormInstance}
            };
            DatabaseService.ExecuteNonQuery("P1AddFormData", param);
            return true;
        }

        /// <summary>
        /// 删除一条或者多条的模板明细
        /// </summary>
        /// <param name="formItemsID"></param>
        /// <returns></returns>
        public bool DeleteFormteplateItem(string formItemsID)
        {
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_FormTemplateItemIDs",Direction=Direction.Input,Value=formItemsID}
            };
            bool deleteResult;
            // Catches every exception and returns false, so the failure reason is dropped.
            // DeleteFormteplateItemV2 calls the same procedure and keeps the message.
            try
            {
                DatabaseService.ExecuteNonQuery("P1DeleteFormTemplateItem", param);
                deleteResult = true;
            }
            catch (System.Exception)
            {
                deleteResult = false;
            }
            return deleteResult;
        }

        #region FormData
        /// <summary>
        /// 获得表单数据
        /// </summary>
        /// <param name="wfInstanceIds">工作实例</param>
        /// <returns></returns>
        public IEnumerable<A1FormData> GetFormDataByFormInstanceId(string wfInstanceIds)
        {
            // The value is bound to @p_FormInstanceIDs, so it must hold form instance ids.
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_FormInstanceIDs",Direction=Direction.Input,Value=wfInstanceIds}
            };
            return DatabaseService.ExecuteReader<A1FormData>("P1GetFormDataByFormInstanceID", param);
        }
        #endregion

        /// <summary>
        /// 根据工作实例Id获得模板明细
        /// </summary>
        /// <param name="wfInstanceID"></param>
        /// <returns></returns>
        public IEnumerable<FormTemplateItem> GetFormTemplateItemInWFByWFInstanceID(string wfInstanceID)
        {
            // Reads template items for one workflow instance.
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_WFInstanceID",Direction=Direction.Input,Value=wfInstanceID}
            };
            return DatabaseService.ExecuteReader<FormTemplateItem>("P1GetFormTemplateItemByWFInstanceID", param); ;
        }

        /// <summary>
        /// 根据任务实例获得模板明细
        /// </summary>
        /// <param name="wfTaskInstanceId">任务实例</param>
        /// <returns></returns>
        public IEnumerable<FormTemplateItem> GetFormTemplateItemByTaskInstanceID(string wfTaskInstanceId)
        {
            // Reads template items for one task instance.
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_WFTaskInstanceID",Direction=Direction.Input,Value=wfTaskInstanceId}
            };
            return DatabaseService.ExecuteReader<FormTemplateItem>("P1GetFormTemplateItemByWFTaskInstanceID", param); ;
        }


        /// <summary>
        /// 根据用户Id获取备用金发票表单数据
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public IEnumerable<A1FormData> GetImprestFormDataByUserID(string userId)
        {
            // userId is bound to @p_UserID of the form-data procedure, which then reads the data
            // that user wrote.
            IList<ParameterBase> param = new List<ParameterBase>(){
               new DefaultParameter(){Name="@p_UserID",Value=userId,Direction=Direction.Input}
           };
            return DatabaseService.ExecuteReader<A1FormData>("P1GetFormDataByFormInstanceID", param);
        }


        /// <summary>
        /// 获取单个字段的扩展信息
        /// </summary>
        /// <returns></returns>
        public IEnumerable<FormTemplateItemEx> GetFormTemplateItemEx(string formTemplateItem)
        {
            // Accepts one or more item ids in one string; AddFormTemplateItemEx passes a
            // comma-terminated list.
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_FormTemplateItemIDs",Direction=Direction.Input,Value=formTemplateItem}
            };
            return DatabaseService.ExecuteReader<FormTemplateItemEx>("P1GetFormTemplateItemEx", param);
        }

        /// <summary>
        /// 添加模板项扩展信息
        /// </summary>
        /// <param name="formTemplateItemEx">模板项扩展信息</param>
        /// <param name="currentUserId">当前用户Id</param>
        /// <returns></returns>
        public bool AddFormTemplateItemEx(IEnumerable<FormTemplateItemEx> formTemplateItemEx, string currentUserId)
        {
         
            // Collects the input entries that have no stored counterpart; they are inserted at the
            // end.
            IList<FormTemplateItemEx> oldFormTemplateItemEx = new List<FormTemplateItemEx>();
            HashSet<string> templateItemIdHastSet = new HashSet<string>();
            StringBuilder itemIdsBuilder = new StringBuilder();
            // First pass builds a comma-terminated list of distinct FormTemplateItemID values. For
            // example, entries for items X, X and Y give "X,Y,", so each item is queried only
            // once.
            foreach (var entity in formTemplateItemEx)
            {
                if (!templateItemIdHastSet.Contains(entity.FormTemplateItemID))
                {
                    templateItemIdHastSet.Add(entity.FormTemplateItemID);
                    itemIdsBuilder.AppendFormat("{0},", entity.FormTemplateItemID);
                }
            }
            // The set is only needed for the de-duplication above.
            templateItemIdHastSet.Clear();

            IList<FormTemplateItemEx> existTemplateItem = new List<FormTemplateItemEx>();
            // Loads the extension rows already stored for those items.
            IEnumerable<FormTemplateItemEx> result = GetFormTemplateItemEx(itemIdsBuilder.ToString());
            foreach (var item in result)
            {
                FormTemplateItemEx temlateItem = null;
                // An input entry matches a stored row when both FormTemplateItemID and ExtendType
                // agree; only the first such entry is used.
                temlateItem = formTemplateItemEx.FirstOrDefault(p => p.FormTemplateItemID == item.FormTemplateItemID && p.ExtendType==item.ExtendType);
                if (temlateItem != null)
                {
                    // Copies the stored key onto the caller's object so the update procedure can
                    // find the existing row. This changes the object the caller passed in.
                    temlateItem.FormTemplateItemExID = item.FormTemplateItemExID;
                    existTemplateItem.Add(temlateItem);
                }
            }
            if (existTemplateItem.Count > 0)
            {
                // Updates go through UpdateFormTemplateItemEx, which also applies GetLimitItem
                // filtering for currentUserId.
                this.UpdateFormTemplateItemEx(existTemplateItem, currentUserId);
            }
            // Anything not matched is treated as an insert. Contains uses the entity type's
            // equality, which is reference equality unless the type overrides it.
            foreach (var entity in formTemplateItemEx)
            {
                if (!existTemplateItem.Contains(entity))
                {
                    oldFormTemplateItemEx.Add(entity);
                }
            }
            if (oldFormTemplateItemEx.Count > 0)
            {
                IEnumerable<FormTemplateItemEx> templateItemExs;
                // New "Limit" entries are narrowed to the items the user can reach before they are
                // written, the same as updates.
                templateItemExs = this.GetLimitItem(oldFormTemplateItemEx, currentUserId);
                string xmlTemplateItemEx = JalriMex.BPM.DataAccess.Common.Utility.Serializer<FormTemplateItemEx>(templateItemExs);
                IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="p_xmlFormTemplateItemEx",Direction=Direction.Input,Value=xmlTemplateItemEx}
                };
                DatabaseService.ExecuteNonQuery("P1AddFormTemplateItemEx", param);
            }
            // Always returns true; exceptions from the reads or the writes propagate.
            return true;


        }

        /// <summary>
        /// 更新模板项扩展信息
        /// </summary>
        /// <param name="formTemplateItemEx">模板项扩展信息</param>
        /// <param name="currentUserId">当前用户Id</param>
        /// <returns></returns>
        public bool UpdateFormTemplateItemEx(IEnumerable<FormTemplateItemEx> formTemplateItemEx, string currentUserId)
        {
            // Filters "Limit" entries for currentUserId, then writes all entries in one XML
            // parameter.
            IEnumerable<FormTemplateItemEx> templateItemExs = this.GetLimitItem(formTemplateItemEx, currentUserId);
            string xmlTemplateItemEx = JalriMex.BPM.DataAccess.Common.Utility.Serializer<FormTemplateItemEx>(templateItemExs);
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="p_xmlFormTemplateItemEx",Direction=Direction.Input,Value=xmlTemplateItemEx}
            };
            DatabaseService.ExecuteNonQuery("P1UpdateFormTemplateItemEx", param);
            return true;
        }

        /// <summary>
        /// 删除模板项扩展信息
        /// </summary>
        /// <param name="formTemplateItemEx">模板项扩展信息</param>
        /// <returns></returns>
        public bool DeleteFormTemplateItemEx(IEnumerable<FormTemplateItemEx> formTemplateItemEx)
        {
            // Deletes by serialized entities rather than by an id string; no user filtering is
            // applied.
            string xmlTemplateItemEx = JalriMex.BPM.DataAccess.Common.Utility.Serializer<FormTemplateItemEx>(formTemplateItemEx);
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="p_xmlFormTemplateItemEx",Direction=Direction.Input,Value=xmlTemplateItemEx}
            };
            DatabaseService.ExecuteNonQuery("P1DeleteFormTemplateItemEx", param);
            return true;
        }

        /// <summary>
        /// 根据模板Id获得模板明细
        /// </summary>
        /// <returns></returns>
        public IEnumerable<FormTemplateItem> GetFormTemplateItemByFormTemplateID(string formTemplateId, string identityId, string identityType)
        {
            // Adds the identity and its type to the procedure that the one-argument overload
            // calls.
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_FormTemplateIDs",Direction=Direction.Input,Value=formTemplateId},
                new DefaultParameter(){Name="@p_IdentityID",Direction=Direction.Input,Value=identityId},
                new DefaultParameter(){Name="@p_IdentityType",Direction=Direction.Input,Value=identityType}
            };
            return DatabaseService.ExecuteReader<FormTemplateItem>("P1GetFormTemplateItemByFormTemplateID", param);
        }

        /// <summary>
        /// 获取模板项扩展信息
        /// </summary>
        /// <param name="itemExs">模板项扩展信息</param>
        /// <param name="currentUserId">当前用户Id</param>
        /// <returns></returns>
        public IEnumerable<FormTemplateItemEx> GetLimitItem(IEnumerable<FormTemplateItemEx> itemExs, string currentUserId)
        {
            // With no user, nothing is filtered and the input sequence itself is returned.
            if (string.IsNullOrEmpty(currentUserId))
            {
                return itemExs;
            }
            // Count() only sets the list's initial size, but it enumerates itemExs once before the
            // loop.
            IList<FormTemplateItemEx> exs = new List<FormTemplateItemEx>(itemExs.Count());
            foreach (var item in itemExs)
            {
                // Only entries whose ExtendType is "Limit" and whose Extends is non-empty are
                // rewritten; all others pass through unchanged.
                if (item.ExtendType == "Limit" && !string.IsNullOrEmpty(item.Extends))
                {
                    // Extends is a comma list of allowed dictionary item ids. Empty pieces are
                    // dropped, so "A,B," gives [A, B].
                    var limitIds = item.Extends.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    // The template item supplies the resource type. If no item is found,
                    // templateItem is null and reading ResourceTypeID throws.
                    var templateItem = this.GetFormTemplateItemByID(item.FormTemplateItemID);
                    IList<string> avaibleIndicatorIds = new List<string>(limitIds.Count());
                    // Lists the items of that resource type the user can reach, called with an
                    // empty pid.
                    var userAvaiableItems = this.GetResourceByResourceTypeIDEx(templateItem.ResourceTypeID, "", currentUserId);

                    foreach (var di in userAvaiableItems)
                    {
                        // An available item is kept only if it is in the limit list and not kept
                        // already. Because ids are added before recursing, each id starts at most
                        // one recursion.
                        string diId = limitIds.FirstOrDefault(p => p == di.DictItemID);
                        if (diId != null && !avaibleIndicatorIds.Contains(diId))
                        {
                            avaibleIndicatorIds.Add(diId);
                            if (!di.IsLowest)
                            {
                                // For an item that is not a leaf, GetRecursiveLimitItem walks its
                                // children and appends them to the same avaibleIndicatorIds list.
                                this.GetRecursiveLimitItem(diId, limitIds, currentUserId, templateItem.ResourceTypeID, avaibleIndicatorIds);
                            }
                        }
                    }
                    // Rebuilds Extends as a comma-terminated list in the order ids were kept. For
                    // example, limit "A,Z," where the user can reach A (children A1 and A2,
                    // neither listed) but not Z gives "A,A1,A2,". This overwrites Extends on the
                    // caller's object.
                    StringBuilder limitBuilder = new StringBuilder(100);
                    foreach (var id in avaibleIndicatorIds)
                    {
                        limitBuilder.AppendFormat("{0},", id);
                    }
                    item.Extends = limitBuilder.ToString();
                    exs.Add(item);
                }
                else
                {
                    exs.Add(item);
                }
            }
            return exs;

        }

        /// <summary>
        /// 递归调用孙结点所有用户可用节点
        /// </summary>
        /// <param name="pItemId">父节点Id</param>
        /// <param name="indicatorIds">项目列表</param>
        /// <param name="currentUserId">当前用户Id</param>
        /// <param name="resourceTypeId">资源类型</param>
        /// <param name="avaibleIndicatorIds">可用项目列表</param>
        public void GetRecursiveLimitItem(string pItemId, IList<string> indicatorIds, string currentUserId, string resourceTypeId, IList<string> avaibleIndicatorIds)
        {
            // Loads the children of pItemId that the user can reach, one query per visited node.
            var userVaibleUserAvaiableItems = this.GetResourceByResourceTypeIDEx(resourceTypeId, pItemId, currentUserId);
            // The first pass decides the mode: containsNode becomes true if any child is itself in
            // the limit list.
            bool containsNode = false;
            string diId = null;
            foreach (var item in userVaibleUserAvaiableItems)
            {
                diId = indicatorIds.FirstOrDefault(p => p == item.DictItemID);
                if (diId != null)
                {
                    containsNode = true;
                    break;
                }
            }

            foreach (var item in userVaibleUserAvaiableItems)
            {
                if (containsNode)
                {
                    // When some child was listed, only listed children are kept. For example,
                    // limit "A,A1," keeps A1 but not its sibling A2.
                    diId = indicatorIds.FirstOrDefault(p => p == item.DictItemID);
                    if (diId != null && !avaibleIndicatorIds.Contains(diId))
                    {
                        avaibleIndicatorIds.Add(diId);
                        if (!item.IsLowest)
                        {
                            this.GetRecursiveLimitItem(diId, indicatorIds, currentUserId, resourceTypeId, avaibleIndicatorIds);
                        }
                    }
                }
                else if (!avaibleIndicatorIds.Contains(item.DictItemID))
                {
                    // When no child was listed, a listed parent stands for its whole reachable
                    // subtree. For example, limit "A," with children A1 and A2 yields A, A1, A2.
                    avaibleIndicatorIds.Add(item.DictItemID);
                    if (!item.IsLowest)
                    {
                        // Recursion stops at items flagged IsLowest. Because each id is added
                        // before recursing and skipped if already present, no id is expanded
                        // twice, which also ends any cycle.
                        this.GetRecursiveLimitItem(item.DictItemID, indicatorIds, currentUserId, resourceTypeId, avaibleIndicatorIds);
                    }
                }
            }
        }

        /// <summary>
        /// 根据分类Id获取指标/预算项
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sortId"></param>
        /// <returns></returns>
        public IEnumerable<T> GetItemSortBySortId<T>(string sortId, string userId) where T : IndicatorBase
        {
            // The @p_SortType value depends on T: BudgeSort selects DataSource.BudgeIndicator and
            // any other T selects DataSource.Indicator. The enum is sent as its int value.
            DataSource sortType = DataSource.Indicator;
            if (typeof(T) == typeof(BudgeSort))
            {
                sortType = DataSource.BudgeIndicator;
            }
            else
            {
                sortType = DataSource.Indicator;
            }
            IList<ParameterBase> param = new ParameterBase[] { 
                new DefaultParameter() { Name = "@p_SortID", Value = sortId, Direction = Direction.Input }, 
                new DefaultParameter() { Name = "@p_UserID", Value = userId, Direction = Direction.Input },
                new DefaultParameter() { Name = "@p_SortType", Value = (int)sortType, Direction = Direction.Input }
                                        };

            // Rows are read as BudgeSort only when T is exactly BudgeSort. Otherwise they are read
            // as IndicatorType, and the as cast yields null if that list is not an IEnumerable<T>.
            if (typeof(T) == typeof(JalriMex.FormObject.BudgeSort))
            {
                return DatabaseService.ExecuteReader<JalriMex.FormObject.BudgeSort>("P1GetItemSortBySortId", param) as IEnumerable<T>;
            }
            return DatabaseService.ExecuteReader<JalriMex.FormObject.IndicatorType>("P1GetItemSortBySortId", param) as IEnumerable<T>;
        }

        /// <summary>
        /// 根据父分类Id获取指标/预算项
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sortId"></param>
        /// <returns></returns>
        public IEnumerable<T> GetItemSortByPSortId<T>(string sortId, string userId) where T : IndicatorBase
        {
            // Uses the same type switch as GetItemSortBySortId, but the id is sent as the parent
            // sort id @p_PSortID.
            DataSource sortType = DataSource.Indicator;
            if (typeof(T) == typeof(JalriMex.FormObject.BudgeSort))
            {
                sortType = DataSource.BudgeIndicator;
            }
            else
            {
                sortType = DataSource.Indicator;
            }
            IList<ParameterBase> param = new ParameterBase[] { 
                new DefaultParameter() { Name = "@p_PSortID", Value =sortId, Direction = Direction.Input }, 
                new DefaultParameter() { Name = "@p_UserID", Value = userId, Direction = Direction.Input },
                new DefaultParameter() { Name = "@p_SortType", Value =(int)sortType, Direction = Direction.Input }
                                        };

            // BudgeSort rows when T is BudgeSort; otherwise IndicatorType rows cast with as, which
            // gives null if they are not an IEnumerable<T>.
            if (typeof(T) == typeof(JalriMex.FormObject.BudgeSort))
            {
                return DatabaseService.ExecuteReader<JalriMex.FormObject.BudgeSort>("P1GetItemSortByPSortId", param) as IEnumerable<T>;
            }
            return DatabaseService.ExecuteReader<JalriMex.FormObject.IndicatorType>("P1GetItemSortByPSortId", param) as IEnumerable<T>;
        }

        /// <summary>
        /// 根据指标项Id获取指标/预算项
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sortId"></param>
        /// <returns></returns>
        public IEnumerable<T> GetItemByItemId<T>(string sortId, string userId) where T : IndicatorBase
        {
            // This switch tests for BudgeIndicator rather than BudgeSort: BudgeIndicator selects
            // DataSource.BudgeIndicator and any other T selects DataSource.Indicator.
            DataSource sortType = DataSource.Indicator;
            if (typeof(T) == typeof(JalriMex.FormObject.BudgeIndicator))
            {
                sortType = DataSource.BudgeIndicator;
            }
            else
            {
                sortType = DataSource.Indicator;
            }
            IList<ParameterBase> param = new ParameterBase[] { 
                new DefaultParameter() { Name = "@p_ItemID", Value =sortId, Direction = Direction.Input }, 
                new DefaultParameter() { Name = "@p_UserID", Value =userId, Direction = Direction.Input },
                new DefaultParameter() { Name = "@p_SortType", Value = (int)sortType, Direction = Direction.Input }
                                        };

            // BudgeIndicator rows when T is BudgeIndicator; otherwise Indicator rows cast with as,
            // which gives null if they are not an IEnumerable<T>.
            if (typeof(T) == typeof(JalriMex.FormObject.BudgeIndicator))
            {
                return DatabaseService.ExecuteReader<JalriMex.FormObject.BudgeIndicator>("P1GetItemByItemId ", param) as IEnumerable<T>;
            }
            return DatabaseService.ExecuteReader<JalriMex.FormObject.Indicator>("P1GetItemByItemId ", param) as IEnumerable<T>;
        }

        /// <summary>
        /// 根据指标类型Id获取指标/预算项
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sortId"></param>
        /// <returns></returns>
        public IEnumerable<T> GetItemBySortId<T>(string sortId, string userId) where T : IndicatorBase
        {
            // Same BudgeIndicator switch as GetItemByItemId; sortId is bound as @p_SortID.
            DataSource sortType = DataSource.Indicator;
            if (typeof(T) == typeof(JalriMex.FormObject.BudgeIndicator))
            {
                sortType = DataSource.BudgeIndicator;
            }
            else
            {
                sortType = DataSource.Indicator;
            }
            IList<ParameterBase> param = new ParameterBase[] { 
                new DefaultParameter() { Name = "@p_SortID", Value = sortId, Direction = Direction.Input }, 
                new DefaultParameter() { Name = "@p_UserID", Value = userId, Direction = Direction.Input },
                new DefaultParameter() { Name = "@p_SortType", Value = (int)sortType, Direction = Direction.Input }
                                        };

            // The as cast returns null if the Indicator list is not an IEnumerable<T>.
            if (typeof(T) == typeof(JalriMex.FormObject.BudgeIndicator))
            {
                return DatabaseService.ExecuteReader<JalriMex.FormObject.BudgeIndicator>("P1GetItemBySortID ", param) as IEnumerable<T>;
            }
            return DatabaseService.ExecuteReader<JalriMex.FormObject.Indicator>("P1GetItemBySortID ", param) as IEnumerable<T>;
        }

        /// <summary>
        /// 根据父指标Id获取指标/预算项
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sortId"></param>
        /// <returns></returns>
        public IEnumerable<T> GetItemByParentId<T>(string itemId, string userId) where T : IndicatorBase
        {
            // Same BudgeIndicator switch; itemId is bound as the parent item id @p_PItemID.
            DataSource sortType = DataSource.Indicator;
            if (typeof(T) == typeof(JalriMex.FormObject.BudgeIndicator))
            {
                sortType = DataSource.BudgeIndicator;
            }
            else
            {
                sortType = DataSource.Indicator;
            }
            IList<ParameterBase> param = new ParameterBase[] { 
                new DefaultParameter() { Name = "@p_PItemID", Value = itemId, Direction = Direction.Input }, 
                new DefaultParameter() { Name = "@p_UserID", Value = userId, Direction = Direction.Input },
                new DefaultParameter() { Name = "@p_SortType", Value = (int)sortType, Direction = Direction.Input }
                                        };

            // BudgeIndicator rows for T equal to BudgeIndicator; otherwise Indicator rows cast
            // with as.
            if (typeof(T) == typeof(JalriMex.FormObject.BudgeIndicator))
            {
                return DatabaseService.ExecuteReader<JalriMex.FormObject.BudgeIndicator>("P1GetItemByPItemId", param) as IEnumerable<T>;
            }
            return DatabaseService.ExecuteReader<JalriMex.FormObject.Indicator>("P1GetItemByPItemId", param) as IEnumerable<T>;
        }





        #region Budget
        /// <summary>
        /// 删除指标明细
        /// </summary>
        /// <param name="indicators"></param>
        /// <returns></returns>
        public bool DeleteBudgetIndicator(IEnumerable<BudgeIndicator> indicators)
        {
            // Builds a comma-terminated id list such as "b1,b2," and hands it to
            // DeleteBudgetIndicatorByIds.
            StringBuilder builder = new StringBuilder();
            foreach (var indicator in indicators)
            {
                builder.Append(indicator.BudgeIndicatorID).Append(",");
            }
            return this.DeleteBudgetIndicatorByIds(builder.ToString());
        }

        /// <summary>
        /// 根据指标Id删除指标
        /// </summary>
        /// <param name="indicatorIds"></param>
        /// <returns></returns>
        public bool DeleteBudgetIndicatorByIds(string indicatorIds)
        {
            IList<ParameterBase> param = new List<ParameterBase>(1)
            {new DefaultParameter(){Name="@DeleteIDs",Value=indicatorIds,Direction=Direction.Input}
            };

            // Stricter than DeleteResourceType: zero affected rows also returns false, so a call
            // that affects no rows reports failure.
            if (DatabaseService.ExecuteNonQuery("[P1DeleteBudgeIndicator]", param) <= 0)
            {
                return false;
            }

            return true;

        }

        /// <summary>
        /// 增加指标明细
        /// </summary>
        /// <param name="budgeIndicatorList"></param>
        /// <returns></returns>
        public IEnumerable<BudgeIndicator> AddBudgeIndicator(IEnumerable<BudgeIndicator> budgeIndicatorList)
        {
            // Returns the rows that the add procedure reads back.
            string xml = JalriMex.BPM.DataAccess.Common.Utility.Serializer<BudgeIndicator>(budgeIndicatorList);
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@XML",Value=xml,Direction=Direction.Input}
            };

            return DatabaseService.ExecuteReader<BudgeIndicator>("P1AddBudgeIndicator", param);

        }

        /// <summary>
        /// 更新指标明细
        /// </summary>
        /// <param name="budgeIndicatorList"></param>
        /// <returns></returns>
        public IEnumerable<BudgeIndicator> UpdateBudgeIndicator(IEnumerable<BudgeIndicator> budgeIndicatorList)
        {
            string xml = JalriMex.BPM.DataAccess.Common.Utility.Serializer<BudgeIndicator>(budgeIndicatorList);
            // Returns the rows that the update procedure reads back, mapped to BudgeIndicator.
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@xml",Value=xml,Direction=Direction.Input}
            };

            return DatabaseService.ExecuteReader<BudgeIndicator>("[P1UpdateBudgeIndicator]", param);
        }

        /// <summary>
        /// 根据父指标ID获得子指标
        /// </summary>
        /// <param name="pIndicatorIds"></param>
        /// <returns></returns>
        public IEnumerable<BudgeIndicator> GetLeafIndicators(string pIndicatorIds)
        {
            // The resource type is a fixed id written in the code; only pIndicatorIds changes per
            // call, bound as @p_ResourceID.
            IList<ParameterBase> paras = new List<ParameterBase>(){
                new DefaultParameter(){Name="@p_ResourceTypeID",Value="C4227FD5-6BEF-44F4-876C-345E7ACBCB9E",Direction=Direction.Input},
                new DefaultParameter(){Name="@p_ResourceID",Value=pIndicatorIds,Direction=Direction.Input}
            };

            IList<BudgeIndicator> budgetList = DatabaseService.ExecuteReader<BudgeIndicator>("P1GetLowestDataByID", paras);

            return budgetList;
        }

        /// <summary>
        /// 更新预算调整职责
        /// </summary>
        /// <param name="budgeDuty"></param>
        /// <returns></returns>
        public bool UpdateBudgeDuty(BudgeDuty budgeDuty)
        {
            // Each BudgeDuty field is bound as its own parameter instead of being serialized to
            // XML.
            IList<ParameterBase> paras = new List<ParameterBase>(){
                new DefaultParameter(){Name="@BudgeDutyID",Value=budgeDuty.BudgeDutyID,Direction=Direction.Input},
                new DefaultParameter(){Name="@OrgID",Value=budgeDuty.OrgID,Direction=Direction.Input},
                new DefaultParameter(){Name="@DeptID",Value=budgeDuty.DeptID,Direction=Direction.Input},
                new DefaultParameter(){Name="@DutyID",Value=budgeDuty.DutyID,Direction=Direction.Input},
                new DefaultParameter(){Name="@UserID",Value=budgeDuty.UserID,Direction=Direction.Input},
                new DefaultParameter(){Name="@BudgeIndicatorID",Value=budgeDuty.BudgeIndicatorID,Direction=Direction.Input}
            };

            // Any exception is swallowed and reported as false.
            try
            {
                DatabaseService.ExecuteNonQuery("[P1UpdateBudgeDuty]", paras);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 更具预算调整 Id取消预算调整
        /// </summary>
        /// <param name="budgeDutyId"></param>
        /// <returns></returns>
        public bool CancelBudgetMainDuty(string budgeDutyId)
        {
            // Returns true unless the delete throws.
            IList<ParameterBase> param = new ParameterBase[]{
                    new DefaultParameter(){Name="@BudgeDutyID",Direction=Direction.Input,Value=budgeDutyId}
                };
            DatabaseService.ExecuteNonQuery("P1DelBudgeDuty", param);
            return true;
        }

        /// <summary>
        /// 获取预算项目数据
        /// </summary>
        /// <returns></returns>
        public bool GetSyncBudgetData()
        {
            return true;
        }
        /// <summary>
        /// 将预算项目数据同步到奇门云商
        /// </summary>
        /// <returns></returns>
        public bool SyncBudgetDataToQMYS()
        {
            return true;
        }
        #endregion

        #region CalcUnit
        public IEnumerable<CalcUnit> GetCalcUnitList()
        {
            // Reads all CalcUnit rows with no parameters.
            return JalriMex.BPM.DataAccess.Common.DatabaseService.ExecuteReader<CalcUnit>("P1GetCalcUnit");
        }
        #endregion


        #region FormInstanceAttachment
        /// <summary>
        /// 添加表单实例附件关系
        /// </summary>
        /// <param name="attachments"></param>
        /// <returns></returns>
        public IEnumerable<FormInstanceAttachment> AddFormInstanceAttachment(IEnumerable<FormInstanceAttachment> attachments)
        {
            // Inserts all attachment links through one XML parameter and returns the input
            // collection.
            string xmlAttachmentList = JalriMex.BPM.DataAccess.Common.Utility.Serializer<FormInstanceAttachment>(attachments);
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_xmlFormInstanceAttachment",Value=xmlAttachmentList,Direction=Direction.Input}
            };
            DatabaseService.ExecuteNonQuery("P1AddFormInstanceAttachment", param);
            return attachments;
        }

        /// <summary>
        /// 根据表单实例获取附件列表
        /// </summary>
        /// <param name="formInstanceId"></param>
        /// <returns></returns>
        public IEnumerable<FormInstanceAttachment> GetFormInstanceAttachmentByFormInstance(string formInstanceId)
        {
            // Reads the attachments for the form instance id or ids in one string.
            IList<ParameterBase> param = new List<ParameterBase>(){
                new DefaultParameter(){Name="@p_FormInstanceIDs",Value=formInstanceId,Direction=Direction.Input}
            };
            return DatabaseService.ExecuteReader<FormInstanceAttachment>("P1GetFormInstanceAttachmentByFormInstanceID", param);
        }

        /// <summary>
        /// 根据表单实例附件ID删除附件
        /// </summary>
        /// <param name="attachmentId"></param>
        /// <returns></returns>
        public int DeleteFormInstanceAttachmentByID(string attachmentID)
        {
            // Unlike most deletes here, this returns the raw result of ExecuteNonQuery, so the
            // caller sees the count directly.
            IList<ParameterBase> param = new List<ParameterBase>(){
                new DefaultParameter(){Name="@p_FormInstanceAttachmentIDs",Value=attachmentID,Direction=Direction.Input}
            };
            return DatabaseService.ExecuteNonQuery("P1DeleteFormInstanceAttachment", param);
        }
        #endregion

        #region Budget History
        /// <summary>
        /// 获取预算过程列表
        /// </summary>
        /// <param name="deptId">责任归属</param>
        /// <param name="budgetIndicatorId">预算项目</param>
        /// <param name="year">预算年份</param>
        /// <returns></returns>
        public IEnumerable<BudgetValue> GetBudgetHistory(string deptId, string budgetIndicatorId, short year)
        {
            // year is a short and is bound as @p_BudgeYear along with the department and budget
            // item ids.
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){
                    Name="@p_DeptID",
                    Value=deptId,
                    Direction=Direction.Input
                },
                new DefaultParameter(){
                    Name="@p_BudgeYear",
                    Value=year,
                    Direction=Direction.Input
                },
                new DefaultParameter(){
                    Name="@p_BudgeIndicatorID",
                    Value=budgetIndicatorId,
                    Direction=Direction.Input
                }
            };
            return JalriMex.BPM.DataAccess.Common.DatabaseService.ExecuteReader<BudgetValue>("P1ReportBudgeValueHistory", param);
        }
        #endregion


        #region
        /// <summary>
        /// 添加版本2的模板
        /// </summary>
        /// <param name="template"></param>
        /// <returns></returns>
        public CYResponse AddFormTemplateV2(JalriMex.FormObject_V2.FormTemplate template)
        {
            // Success is reported as a new CYResponse; failure sets success to false with the
            // exception message instead of throwing.
            CYResponse resp;
            try
            {
                // The V2 template is sent as @xml to P1UpdateFormTemplate, the procedure that
                // UpdateFormTemplate calls with @p_xmlFormTemplate.
                string xml = JalriMex.BPM.DataAccess.Common.Utility.Serializer<JalriMex.FormObject_V2.FormTemplate>(template);
                IList<ParameterBase> param = new ParameterBase[]{
                    new DefaultParameter(){Name="@xml",Value=xml,Direction=Direction.Input}
                };
                DatabaseService.ExecuteNonQuery("P1UpdateFormTemplate", param);
                resp = new CYResponse();
            }
            catch (System.Exception ex)
            {
                resp = new CYResponse()
                {
                    success = false,
                    msg = ex.Message
                };
            }
            return resp;
        }


        /// <summary>
        /// 批量添加模板项分组信息
        /// </summary>
        /// <param name="itemGroups"></param>
        /// <returns></returns>
        public CYResponse AddFormTemplateItemGroups(IEnumerable<JalriMex.FormObject_V2.FormItemGroup> itemGroups)
        {
            try
            {
                // All groups go in one XML document to the group update procedure; errors come
                // back in the response.
                string xml = JalriMex.BPM.DataAccess.Common.Utility.Serializer<JalriMex.FormObject_V2.FormItemGroup>(itemGroups);
                IList<ParameterBase> param = new ParameterBase[]{
                    new DefaultParameter(){Name="@xml",Value=xml,Direction=Direction.Input}
                };
                DatabaseService.ExecuteNonQuery("P1FormItemGroupUpdate", param);
                return new CYResponse();
            }
            catch (System.Exception ex)
            {
                return new CYResponse()
                {
                    success = false,
                    msg = ex.Message
                };
            }
        }


        /// <summary>
        /// 批量添加模板项信息
        /// </summary>
        /// <param name="templateItems"></param>
        /// <returns></returns>
        public CYResponse AddFormTemplateItemsV2(IEnumerable<JalriMex.FormObject_V2.FormTemplateItem> templateItems)
        {
            try
            {
                // All V2 items go in one XML document; any exception is returned as msg with
                // success set to false.
                string xml = JalriMex.BPM.DataAccess.Common.Utility.Serializer<JalriMex.FormObject_V2.FormTemplateItem>(templateItems);
                IList<ParameterBase> param = new ParameterBase[]{
                    new DefaultParameter(){Name="@xml",Value=xml,Direction=Direction.Input}
                };
                DatabaseService.ExecuteNonQuery("P1FormTemplateItemUpdate", param);
                return new CYResponse();
            }
            catch (System.Exception ex)
            {
                return new CYResponse()
                {
                    success = false,
                    msg = ex.Message
                };
            }
        }

        /// <summary>
        /// 根据工作流模板Id获得模板
        /// </summary>
        /// <param name="wfTemplateId"></param>
        /// <returns></returns>
        public JalriMex.FormObject_V2.FormTemplate GetFormTemplateByWFTemplateId(string wfTemplateId)
        {
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@WFTemplateID",Value=wfTemplateId,Direction=Direction.Input}
            };
            // Calls the procedure that GetFormTemplateListByWFTemplateID uses and keeps only the
            // first row, or null when there is none.
            return DatabaseService.ExecuteReader<JalriMex.FormObject_V2.FormTemplate>("P1GetFormTemplateByWFTemplateID", param).FirstOrDefault();
        }

        /// <summary>
        /// 根据Id获得模板
        /// </summary>
        /// <param name="formTemplateID"></param>
        /// <returns></returns>
        public JalriMex.FormObject_V2.FormTemplate GetFormTemplateByFormTemplateId(string formTemplateID)
        {
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_FormTemplateID",Value=formTemplateID,Direction=Direction.Input}
            };
            // FirstOrDefault yields null when the id matches nothing.
            return DatabaseService.ExecuteReader<JalriMex.FormObject_V2.FormTemplate>("P1GetFormTemplateByFormTemplateID", param).FirstOrDefault();
        }

        /// <summary>
        /// 获取模板分组信息
        /// </summary>
        /// <param name="formTemplateID"></param>
        /// <returns></returns>
        public IEnumerable<JalriMex.FormObject_V2.FormItemGroup> GetFormItemGroupsByFormTemplateId(string formTemplateID)
        {
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@FormTemplateID",Value=formTemplateID,Direction=Direction.Input}
            };
            // Reads the item groups of one template.
            return DatabaseService.ExecuteReader<JalriMex.FormObject_V2.FormItemGroup>("P1FormItemGroupGet", param);
        }

        /// <summary>
        /// 获得模板所有的模板项
        /// </summary>
        /// <param name="formTemplateID"></param>
        /// <returns></returns>
        public IEnumerable<JalriMex.FormObject_V2.FormTemplateItem> GetFormTemplateItemsByFormTemplateId(string formTemplateID)
        {
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_FormTemplateIDs",Value=formTemplateID,Direction=Direction.Input}
            };
            // Same procedure as the V1 item reader, mapped to the V2 item type.
            return DatabaseService.ExecuteReader<JalriMex.FormObject_V2.FormTemplateItem>("P1GetFormTemplateItemByFormTemplateID", param);
        }

        /// <summary>
        /// 根据ID获取多个字段的业务信息
        /// </summary>
        /// <param name="formTemplateID"></param>
        /// <returns></returns>
        public JalriMex.FormObject_V2.FormTemplateItem GetFormTemplateItemByIDV2(string formTemplateItemId)
        {
            IList<ParameterBase> param = new ParameterBase[]{
                    new DefaultParameter(){Name="@formTemplateItemId",Direction=Direction.Input,Value=formTemplateItemId}
                };
            // Same procedure as GetFormTemplateItemByID, mapped to the V2 type; returns null when
            // nothing matches.
            return DatabaseService.ExecuteReader<JalriMex.FormObject_V2.FormTemplateItem>("P1GetFormTemplateItemByID", param).FirstOrDefault();
        }

        /// <summary>
        /// 根据用户ID获得对应类型的表单列表
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public IEnumerable<JalriMex.FormObject_V2.FormTemplate> GetFormTemplateListByUserId(string userId)
        {
            // Identity type is the string "0", as in GetFormTemplate.
            IList<ParameterBase> param = new ParameterBase[] { 
                new DefaultParameter() { Name = "@IdentityID", Value = userId, Direction = Direction.Input },
                new DefaultParameter() { Name = "@IdentityType", Value = "0", Direction = Direction.Input }
            };
            return DatabaseService.ExecuteReader<JalriMex.FormObject_V2.FormTemplate>("P1GetFormTemplate", param);
        }


        /// <summary>
        /// 根据工作流实例ID获取模版实例
        /// </summary>
        /// <param name="wfInstanceId"></param>
        /// <returns></returns>
        public JalriMex.FormObject_V2.FormInstance GetFormInstanceByWFInstanceIdV2(string wfInstanceId)
        {
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_WFInstanceID",Direction=Direction.Input,Value=wfInstanceId}
            };
            // Only the first form instance row is kept; any others are dropped.
            return DatabaseService.ExecuteReader<JalriMex.FormObject_V2.FormInstance>("P1GetFormInstanceByWFInstanceID", param).FirstOrDefault();
        }



        /// <summary>
        /// 根据实例Id获得模板数据
        /// </summary>
        /// <param name="wfInstanceIds">工作实例Id</param>
        /// <returns></returns>
        public IEnumerable<JalriMex.FormObject_V2.FormData> GetFormDataByFormInstanceIdV2(string formInstanceId)
        {
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_FormInstanceIDs",Direction=Direction.Input,Value=formInstanceId}
            };
            // Reads V2 form data for the form instance id or ids in one string.
            return DatabaseService.ExecuteReader<JalriMex.FormObject_V2.FormData>("P1GetFormDataByFormInstanceID", param);
        }


        /// <summary>
        /// 添加一条或者多条模板数据
        /// </summary>
        /// <param name="formDatas"></param>
        /// <returns></returns>
        public CYResponse AddFormDataV2(IEnumerable<JalriMex.FormObject_V2.FormData> dataList, string userId)
        {
            try
            {
                // The user id travels as @p_user next to the XML; AddFormData does not send it.
                string xmlFormInstance = JalriMex.BPM.DataAccess.Common.Utility.Serializer<JalriMex.FormObject_V2.FormData>(dataList);
                IList<ParameterBase> param = new ParameterBase[]{
                    new DefaultParameter(){Name="@p_xmlFormData",Direction=Direction.Input,Value=xmlFormInstance},
                    new DefaultParameter(){Name="@p_user",Direction=Direction.Input,Value=userId}
                };
                DatabaseService.ExecuteNonQuery("P1AddFormData", param);
                return new CYResponse();
            }
            catch (System.Exception ex)
            {
                return new CYResponse()
                {
                    success = false,
                    msg = ex.Message
                };
            }

        }


        /// <summary>
        /// 获得所有的指标
        /// </summary>
        /// <returns></returns>
        public IEnumerable<JalriMex.AuthorizationObject.DictItemEx> GetResourceDataV2(System.Collections.IDictionary paramDict)
        {
            // ParameterBuilder.BuildParameter turns the dictionary into the parameter list, so the
            // caller supplies the procedure's inputs. The procedure is the one
            // GetResourceByResourceTypeIDEx calls, mapped here to DictItemEx.
            IList<ParameterBase> param = ParameterBuilder.BuildParameter(paramDict);
            return DatabaseService.ExecuteReader<JalriMex.AuthorizationObject.DictItemEx>("P1GetResourceByResourceTypeIDEx", param);
        }

        /// <summary>
        /// 删除一条或者多条的模板明细
        /// </summary>
        /// <param name="formItemsID"></param>
        /// <returns></returns>
        public CYResponse DeleteFormteplateItemV2(string formItemsID)
        {
            IList<ParameterBase> param = new ParameterBase[]{
                new DefaultParameter(){Name="@p_FormTemplateItemIDs",Direction=Direction.Input,Value=formItemsID}
            };
            CYResponse resp;
            try
            {
                // Same procedure as DeleteFormteplateItem, but the exception message is returned
                // in msg.
                DatabaseService.ExecuteNonQuery("P1DeleteFormTemplateItem", param);
                resp = new CYResponse();
            }
            catch (System.Exception ex)
            {
                resp = new CYResponse()
                {
                    msg = ex.Message,
                    success = false
                };
            }
            return resp;
        }

        public CYResponse DeleteFormItemGroups(string groupIds)
        {
            IList<ParameterBase> param;
            CYResponse resp;
            try
            {
                param = new ParameterBase[]{
                    new DefaultParameter(){Name="@DeleteIDs",Direction=Direction.Input,Value=groupIds}
                };
                DatabaseService.ExecuteNonQuery("P1FormItemGroupDelete", param);
                resp = new CYResponse();
            }
            catch (System.Exception ex)
            {
                resp = new CYResponse()
                {
                    success = false,
                    msg = ex.Message
                };
            }
            return resp;
        }
        /// <summary>
        /// 更新表单模板
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public CYResponse UpdateFormTemplateV2(string xml)
        {
            IList<ParameterBase> param;
            CYResponse resp;
            try
            {
                // The xml is passed through without serializing, so the caller supplies the whole
                // document.
                param = new ParameterBase[] { 
                    new DefaultParameter(){Name="@xml",Value=xml,Direction=Direction.Input}
                };
                DatabaseService.ExecuteNonQuery("P1UpdateFormTemplate", param);
                resp = new CYResponse();
            }
            catch (System.Exception ex)
            {
                resp = new CYResponse()
                {
                    success = false,
                    msg = ex.Message
                };
            }
            return resp;
        }
        #endregion


        public decimal GetDepositBalance(string orgId, string employeeId)
        {
            // Capacity 2 matches the two parameters added below.
            IList<ParameterBase> paras = new List<ParameterBase>(2);

            paras.Add(new DefaultParameter() { Name = "@p_OrgID", Value = orgId, Direction = Direction.Input });
            paras.Add(new DefaultParameter() { Name = "@EmployeeID", Value = employeeId, Direction = Direction.Input });
            // The procedure's first value is taken as the balance. If it returns no rows or NULL,
            // the result is 0.
            object total = DatabaseService.ExecuteScalar("P1BYJBlnGet", paras);
            return total == null || total is DBNull ? 0 : Convert.ToDecimal(total);
        }

        /// <summary>
        /// 根据父组织和用户获得组织
        /// </summary>
        /// <param name="orgId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public IEnumerable<JalriMex.AuthorizationObject.CYOrg> GetOrgByUserDutyV2(string orgId, string userId, int orgSort)
        {
            // orgSort is bound as an int, alongside the parent organization and the user.
            IList<ParameterBase> param = new ParameterBase[] { 
                new DefaultParameter() { Name = "@p_POrgID", Direction = Direction.Input, Value =orgId },
                new DefaultParameter() { Name = "@p_UserID", Direction = Direction.Input, Value = userId },
                new DefaultParameter() { Name = "@p_OrgSort", Direction = Direction.Input, Value =orgSort }
            };
            return DatabaseService.ExecuteReader<JalriMex.AuthorizationObject.CYOrg>("P1GetOrgByUserDuty", param);
        }

        /// <summary>
        /// 删除模板
        /// </summary>
        /// <param name="formtemplateIds"></param>
        /// <returns></returns>
        public CYResponse DeleteFormtemplateV2(string formtemplateIds)
        {

            IList<ParameterBase> param;
            CYResponse resp;
            try
            {
                param = new ParameterBase[] { 
                    new DefaultParameter(){Name="@DeleteIDs",Value=formtemplateIds,Direction=Direction.Input}
                };
                // Sends the ids as @DeleteIDs. DeleteFormTemplate(string) uses @p_FormTemplateIDs
                // and reads an @Return output; here no output is read, and success means only that
                // no exception was thrown.
                DatabaseService.ExecuteNonQuery("P1DeleteFormTemplate", param);
                resp = new CYResponse();

            }
            catch (System.Exception ex)
            {
                resp = new CYResponse()
                {
                    success = false,
                    msg = ex.Message
                };
            }
            return resp;
        }
    }
}
