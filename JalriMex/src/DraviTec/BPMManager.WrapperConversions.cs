/*
 * Supports BPMManager with private static helpers and declares that the class implements
 * IBPMManager. Most helpers convert between service entities and their wrapper classes, either
 * building one new wrapper or reading the original entity back out. Others take an IBPMService
 * client and return the result of one call on it. IsDynamicNextSignTask classifies task templates
 * by type and flags. A static lock object, shared by every BPMManager instance, is also declared
 * here.
 */
using System.Collections.Generic;
using System.Linq;
using JalriMex.DraviTec;
using System.ServiceModel;
using JalriMex.ApplicationServices;
using JalriMex.Service.Utility;
using JalriMex.BPMObject;
using JalriMex.AuthorizationObject;
using JalriMex.AuthorizationObjectWrapper;
using JalriMex.BPMObjectWrapper;
using JalriMex.FormObject;

namespace JalriMex.DraviTec
{
    /// <summary>
    /// 流程管理器
    /// </summary>
    public partial class BPMManager : IBPMManager
    {
        /// <summary>
        /// 同步锁对象
        /// </summary>
        private static object syncObj = new object();

        #region 转换列表类型

        /// <summary>
        /// 转换WFTaskTemplateWrapper
        /// </summary>
        /// <param name="template">待转换的WFTaskTemplate</param>
        /// <returns>转换成的WFTaskTemplateWrapper</returns>
        private static WFTaskTemplateWrapper TransformWFTaskTemplateWrapper(WFTaskTemplate template)
        {
            // A new wrapper is built on every call, so converting the same template twice gives
            // two distinct wrapper objects.
            return new WFTaskTemplateWrapper(template);
        }

        /// <summary>
        /// 转换WFTaskTemplate
        /// </summary>
        /// <param name="s">待转换的WFTaskTemplateWrapper</param>
        /// <returns>转换成的WFTaskTemplate</returns>
        private static WFTaskTemplate TransformWFTaskTemplate(WFTaskTemplateWrapper s)
        {
            // This reverses the method above: it returns the entity held by the wrapper without
            // making a new object. A null wrapper throws NullReferenceException.
            return s.OriginalWFTaskTemplate;
        }

        /// <summary>
        /// 不确定人员任务模板
        /// </summary>
        /// <param name="r">任务模板</param>
        /// <returns>是否是不确定人员任务模板</returns>
        private static bool IsDynamicNextSignTask(WFTaskTemplate r)
        {
            // Returns true only for General task templates with IsDynamicNext or IsDynamicSign
            // set. For example, a General template with only IsDynamicSign true gives true, while
            // any other type gives false whatever its flags.
            return r.WFTaskTemplateType == EnumWFTaskInstanceType.General && (r.IsDynamicNext || r.IsDynamicSign);
        }

        /// <summary>
        /// 转换FormInstanceAttachmentWrapper
        /// </summary>
        /// <param name="template">待转换的FormInstanceAttachment</param>
        /// <returns>转换成的FormInstanceAttachmentWrapper</returns>
        private static FormInstanceAttachmentWrapper TransformFormInstanceAttachmentWrapper(FormInstanceAttachment template)
        {
            // Wraps the attachment in a new FormInstanceAttachmentWrapper on each call.
            return new FormInstanceAttachmentWrapper(template);
        }

        /// <summary>
        /// 转换FormInstanceAttachmentWrapper
        /// </summary>
        /// <param name="template">待转换的FormInstanceAttachment</param>
        /// <returns>转换成的FormInstanceAttachmentWrapper</returns>
        private static FormInstanceAttachmentWrapper TransformFormInstanceAttachment(FormInstanceAttachment template)
        {
            // Builds the same wrapper as the method above; nothing is unwrapped.
            return new FormInstanceAttachmentWrapper(template);
        }
        #endregion

        #region 用户管理

        /// <summary>
        /// 转换CYUserWrapper
        /// </summary>
        /// <param name="template">待转换的CYUser</param>
        /// <returns>转换成的CYUserWrapper</returns>
        private static CYUserWrapper TransformCYUserWrapper(CYUser template)
        {
            // Each CYUser gets its own new CYUserWrapper.
            return new CYUserWrapper(template);
        }

        /// <summary>
        /// 转换CYUserWrapper
        /// </summary>
        /// <param name="template">待转换的CYUser</param>
        /// <returns>转换成的CYUserWrapper</returns>
        private static CYUserWrapper TransformCYUser(CYUser template)
        {
            // Behaves exactly like TransformCYUserWrapper and also wraps rather than unwraps.
            return new CYUserWrapper(template);
        }

        #endregion

        #region 流程实例管理

        /// <summary>
        /// 用于测试的工具
        /// </summary>
        /// <param name="client">接口类</param>
        /// <returns>流程实例列表</returns>
        private static List<WFInstance> GetTestWFInstance(IBPMService client)
        {
            // ToList copies the client's test instance list, so changing the returned list leaves
            // the service's sequence untouched.
            return client.GetTestWFInstanceList().ToList();
        }

        /// <summary>
        /// 转换WFInstanceWrapper
        /// </summary>
        /// <param name="template">待转换的WFInstance</param>
        /// <returns>转换成的WFInstanceWrapper</returns>
        private static WFInstanceWrapper TransformFormInstanceWrapper(WFInstance template)
        {
            // Although the name says FormInstance, this wraps a WFInstance into a new
            // WFInstanceWrapper.
            return new WFInstanceWrapper(template);
        }
        #endregion

        #region

        /// <summary>
        /// 转换CYExosystemUserWrapper
        /// </summary>
        /// <param name="template">待转换的CYExosystemUser</param>
        /// <returns>转换成的CYExosystemUserWrapper</returns>
        private static CYExosystemUserWrapper TransformCYExosystemUserWrapper(CYExosystemUser template)
        {
            // Wraps one CYExosystemUser, creating a new wrapper per call.
            return new CYExosystemUserWrapper(template);
        }
        /// <summary>
        /// 获得用户映射类型
        /// </summary>
        /// <param name="client">接口类</param>
        /// <returns>IEnumerable<CYUserMappingType></returns>
        private static IEnumerable<CYUserMappingType> GetUserMappingTypes(IBPMService client)
        {
            // The client's sequence is returned as is, without copying, so callers see exactly
            // what the service gave.
            return client.GetUserMappingTypes();
        }
        /// <summary>
        /// 转换CYUserMappingWrapper
        /// </summary>
        /// <param name="template">CYUserMapping</param>
        /// <returns>转换成的CYUserMappingWrapper</returns>
        private static CYUserMappingWrapper TransformUserMappingWrapper(CYUserMapping template)
        {
            // Wraps one user mapping in a new CYUserMappingWrapper.
            return new CYUserMappingWrapper(template);
        }
        /// <summary>
        /// 转换CYUserMappingWrapper
        /// </summary>
        /// <param name="template">CYUserMapping</param>
        /// <returns>转换成的CYUserMappingWrapper</returns>
        private static CYUserMappingWrapper TransformUserMapping(CYUserMapping template)
        {
            // Produces the same wrapper as the method above.
            return new CYUserMappingWrapper(template);
        }

        /// <summary>
        /// 转换DictItemExWrapper
        /// </summary>
        /// <param name="template">DictItemEx</param>
        /// <returns>转换成的DictItemExWrapper</returns>
        private static DictItemExWrapper TransformDictItemExWrapper(DictItemEx template)
        {
            // Wraps one DictItemEx in a new DictItemExWrapper.
            return new DictItemExWrapper(template);
        }

        /// <summary>
        /// 转换EmployeeWrapper
        /// </summary>
        /// <param name="template">Employee</param>
        /// <returns>转换成的EmployeeWrapper</returns>
        private static EmployeeWrapper TransformEmployeeWrapper(Employee template)
        {
            // Wraps one Employee in a new EmployeeWrapper.
            return new EmployeeWrapper(template);
        }

        /// <summary>
        ///同步组织机构
        /// </summary>
        /// <param name="client">接口类</param>
        /// <returns></returns>
        private static bool SynchroOrg(IBPMService client)
        {
            // The bool from the service's SynchroOrg call is passed back unchanged; nothing here
            // retries or checks it.
            return client.SynchroOrg();
        }

        /// <summary>
        /// 转换AccOrgWrapper
        /// </summary>
        /// <param name="template">AccOrg</param>
        /// <returns>转换成的AccOrgWrapper</returns>
        private static AccOrgWrapper TransformAccOrgWrapper(AccOrg template)
        {
            // Wraps one AccOrg in a new AccOrgWrapper.
            return new AccOrgWrapper(template);
        }
        
        /// <summary>
        /// 转换AccOrgWrapper
        /// </summary>
        /// <param name="template">AccOrg</param>
        /// <returns>转换成的AccOrgWrapper</returns>
        private static AccOrgWrapper TransformAccOrg(AccOrg template)
        {
            // Has the same effect as TransformAccOrgWrapper: it wraps rather than unwraps.
            return new AccOrgWrapper(template);
        }
        /// <summary>
        /// 获取映射部门
        /// </summary>
        /// <param name="client">客户端</param>
        /// <returns></returns>
        private static AccOrg[] GetMappedAccOrg(IBPMService client)
        {
            // Returns the service's array itself, not a copy.
            return client.GetMappedAccOrg();
        }

        /// <summary>
        /// 获取流程-结算方式映射表
        /// </summary>
        /// <param name="client">客户端</param>
        /// <returns></returns>
        private static SettlementModeItem[] GetSettlementItem(IBPMService client)
        {
            // Like GetMappedAccOrg, this hands back the service's array as received.
            return client.GetSettlementItem();
        }
        #endregion
    }
}
