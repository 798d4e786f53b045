/*
 * Forwards dictionary, budget-code, budget-account-set, financial-account, auxiliary-mapping and
 * function requests of AuthorizationWrapperManager to IAuthorizationService. Each method makes one
 * call through ChannelPoolWrapper.Using, always with the name "AuthorizationService", the argument
 * 3 and a new ExceptionHit for CYSqlFault. Most read methods turn the service's sequence into a
 * list inside the delegate, then wrap each raw object in its matching wrapper type, keeping the
 * order. Dictionary writes unwrap their argument before sending it. Every write returns the
 * service's bool unchanged. The methods hold no state and need no call order; only
 * GetBudgetAccountSets passes data back through a parameter, copying the record count into the
 * caller's paging wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalriMex.Service.Utility;

namespace JalriMex.DraviTec
{
    public partial class AuthorizationWrapperManager : IAuthorizationWrapperManager
    {
        #region 检查预算指标编号是否重复

        /// <summary>
        /// 检查预算指标编号是否重复
        /// </summary>
        /// <param name="budgetId"></param>
        /// <param name="budgetCode"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public string CheckBudgetIndicatorCodeIsRight(string budgetId, string budgetCode, DateTime endDate)
        {
            // The lambda captures all three arguments and runs only when Using invokes it with a
            // service instance. The string the service returns is passed back untouched, with no
            // check or conversion here, so callers must read the service's own convention for that
            // string.
            string c = ChannelPoolWrapper<JalriMex.ApplicationServices.IAuthorizationService>.Using("AuthorizationService", 3, service => service.CheckBudgetIndicatorCodeIsRight(budgetId, budgetCode, endDate),
                                          new ExceptionHit<CYSqlFault>());
            return c;
        }

        #endregion
        #region 流程业务类型编码管理
        /// <summary>
        /// 检查业务类型编号是否重复
        /// </summary>
        /// <param name="wFBisTypeID"></param>
        /// <param name="wFBisTypeCode"></param>
        /// <returns></returns>
        public string CheckbusinessCodeIsRight(string wFBisTypeID, string wFBisTypeCode)
        {
            // Follows the same path as the budget-code check: the ID and code reach the service
            // unchanged, and its string result is returned as produced.
            string c = ChannelPoolWrapper<JalriMex.ApplicationServices.IAuthorizationService>.Using("AuthorizationService", 3, service => service.CheckbusinessCodeIsRight(wFBisTypeID, wFBisTypeCode),
                                          new ExceptionHit<CYSqlFault>());
            return c;
        }
        #endregion
        #region 字典管理
        /// <summary>
        /// 返回所有字典类型
        /// </summary>
        /// <returns></returns>
        public IEnumerable<JalriMex.AuthorizationObjectWrapper.CYDictSortWrapper> GetDictSort()
        {
            // ToList runs inside the delegate, so the whole sequence from GetDictSort is read
            // before Using returns, not later when the caller enumerates. A null sequence from the
            // service would make ToList throw ArgumentNullException inside the delegate.
            List<JalriMex.AuthorizationObject.CYDictSort> dictSortList = ChannelPoolWrapper<JalriMex.ApplicationServices.IAuthorizationService>.Using("AuthorizationService", 3, client => client.GetDictSort().ToList(),
                                                                                                                                                           new ExceptionHit<CYSqlFault>());
            // Each CYDictSort becomes exactly one wrapper, in the same order. The second ToList
            // fixes the result, so enumerating it twice builds no new wrappers. An empty service
            // result gives an empty list, not null.
            List<JalriMex.AuthorizationObjectWrapper.CYDictSortWrapper>  dictSortWrapperList=dictSortList.Select(template=>new JalriMex.AuthorizationObjectWrapper.CYDictSortWrapper(template)).ToList();  
            return dictSortWrapperList;
        }

        /// <summary>
        /// 检查字典类型编号是否重复
        /// </summary>
        /// <param name="DictSortID"></param>
        /// <param name="DictSortCode"></param>
        /// <returns></returns>
        public string CheckDictSortCodeIsRight(string DictSortID, string DictSortCode)
        {

            // Only the sort ID and sort code are sent. The string verdict is returned without
            // interpretation.
            string c = ChannelPoolWrapper<JalriMex.ApplicationServices.IAuthorizationService>.Using("AuthorizationService", 3, service => service.CheckDictSortCodeIsRight(DictSortID, DictSortCode),
                                          new ExceptionHit<CYSqlFault>());
            return c;
        }
        /// <summary>
        /// 检查字典编码是否重复
        /// </summary>
        /// <param name="DictSortID"></param>
        /// <param name="DictItemID"></param>
        /// <param name="DictItemCode"></param>
        /// <returns></returns>
        public string CheckDictItemCodeIsRight(string DictSortID, string DictItemID, string DictItemCode)
        {
            // Sends three values in the order the service method declares them: sort ID, item ID,
            // item code. Swapping the two ID arguments would compile, because both are strings,
            // but would query the wrong records.
            string c = ChannelPoolWrapper<JalriMex.ApplicationServices.IAuthorizationService>.Using("AuthorizationService", 3, service => service.CheckDictItemCodeIsRight(DictSortID, DictItemID, DictItemCode),
                                          new ExceptionHit<CYSqlFault>());
            return c;
        }
        /// <summary>
        /// 返回根据类型id或者Pid查询的字典
        /// </summary>
        /// <returns></returns>
        public IEnumerable<JalriMex.AuthorizationObjectWrapper.CYDictItemWrapper> GetDictItemsBySortIdOrPId(string dictSortId, string Pid, bool IsEnableOnly)
        {
            // dictSortId, Pid and IsEnableOnly go straight to the service. The choice between the
            // two IDs and the effect of the flag are decided there, not in this method. The list
            // is read in full inside the delegate.
            List<JalriMex.AuthorizationObject.CYDictItem> dictItemList = ChannelPoolWrapper<JalriMex.ApplicationServices.IAuthorizationService>.Using("AuthorizationService", 3, client => client.GetDictItemsBySortIdOrPId(dictSortId, Pid, IsEnableOnly).ToList(),
                                                                                                                                                           new ExceptionHit<CYSqlFault>());
            // Wraps each CYDictItem one to one, so the result has the same count and order as the
            // service's list.
            List<JalriMex.AuthorizationObjectWrapper.CYDictItemWrapper> dictItemWrapperList = dictItemList.Select(template => new JalriMex.AuthorizationObjectWrapper.CYDictItemWrapper(template)).ToList();
            return dictItemWrapperList;
        }
        

        /// <summary>
        /// 返回类型下所有的字典
        /// </summary>
        /// <returns></returns>
        public IEnumerable<JalriMex.AuthorizationObjectWrapper.CYDictItemWrapper> GetDictItem(string dictSortID, string isDtlStand)
        {
            // isDtlStand stays a string and is forwarded without parsing, so any accepted values
            // are set by the service.
            List<JalriMex.AuthorizationObject.CYDictItem> dictItemList = ChannelPoolWrapper<JalriMex.ApplicationServices.IAuthorizationService>.Using("AuthorizationService", 3, client => client.GetDictItem(dictSortID, isDtlStand).ToList(),
                                                                                                                                                           new ExceptionHit<CYSqlFault>());
            // Same eager wrapping as GetDictItemsBySortIdOrPId, so repeated enumeration reuses the
            // same wrapper instances.
            List<JalriMex.AuthorizationObjectWrapper.CYDictItemWrapper> dictItemWrapperList=dictItemList.Select(template => new JalriMex.AuthorizationObjectWrapper.CYDictItemWrapper(template)).ToList();
            return dictItemWrapperList;
        }
        /// <summary>
        /// 增加字典类型
        /// </summary>
        /// <param name="dicSort"></param>
        /// <returns></returns>
        public bool AddDictSort(JalriMex.AuthorizationObjectWrapper.CYDictSortWrapper dicSort)
        {
            // The delegate reads dicSort.OriginalCYDictSort only when Using runs it. A null
            // dicSort therefore fails inside Using rather than before the call. The service
            // receives the underlying object, not the wrapper.
            bool dictSortCount = ChannelPoolWrapper<JalriMex.ApplicationServices.IAuthorizationService>.Using("AuthorizationService", 3, client => client.AddDictSort(dicSort.OriginalCYDictSort),
                                                                                                                                                           new ExceptionHit<CYSqlFault>());

            // The service's bool is returned as is; this method adds no success check of its own.
            return dictSortCount;
        }
        
        /// <summary>
        /// 增加字典
        /// </summary>
        /// <param name="dicItem"></param>
        /// <returns></returns>
        public bool AddDictItem(JalriMex.AuthorizationObjectWrapper.CYDictItemWrapper dicItem)
        {
            // Item wrappers expose their raw object through OriginalDictItem. This property name
            // differs from the sort wrapper's OriginalCYDictSort, so the two must not be mixed
            // when editing these methods.
            bool dictItemCount = ChannelPoolWrapper<JalriMex.ApplicationServices.IAuthorizationService>.Using("AuthorizationService", 3, client => client.AddDictItem(dicItem.OriginalDictItem),
                                                                                                                                                           new ExceptionHit<CYSqlFault>());

            return dictItemCount;
        }
        /// <summary>
        /// 修改字典类型
        /// </summary>
        /// <param name="dicSort"></param>
        /// <returns></returns>
        public bool UpdateDictSort(JalriMex.AuthorizationObjectWrapper.CYDictSortWrapper dicSort)
        {
            // Sends the same underlying object that AddDictSort would send; only the service
            // method invoked differs.
            bool dictSortCount = ChannelPoolWrapper<JalriMex.ApplicationServices.IAuthorizationService>.Using("AuthorizationService", 3, client => client.UpdateDictSort(dicSort.OriginalCYDictSort),
                                                                                                                                                           new ExceptionHit<CYSqlFault>());

            return dictSortCount;
        }
        /// <summary>
        /// 修改字典
        /// </summary>
        /// <param name="dicItem"></param>
        /// <returns></returns>
        public bool UpdateDictItem(JalriMex.AuthorizationObjectWrapper.CYDictItemWrapper dicItem)
        {
            // Unwraps through OriginalDictItem exactly as AddDictItem does, and returns the
            // service's bool unchanged.
            bool dictItemCount = ChannelPoolWrapper<JalriMex.ApplicationServices.IAuthorizationService>.Using("AuthorizationService", 3, client => client.UpdateDictItem(dicItem.OriginalDictItem),
                                                                                                                                                         new ExceptionHit<CYSqlFault>());

            return dictItemCount;
        }
        /// <summary>
        /// 删除字典类型
        /// </summary>
        /// <param name="sortIds"></param>
        /// <returns></returns>
        public bool DelDictSort(string sortIds)
        {
            // sortIds is passed as one string, with no splitting, trimming or validation here.
            bool dictSortCount = ChannelPoolWrapper<JalriMex.ApplicationServices.IAuthorizationService>.Using("AuthorizationService", 3, client => client.DelDictSort(sortIds),
                                                                                                                                                           new ExceptionHit<CYSqlFault>());

            return dictSortCount;
        }
        /// <summary>
        /// Deletes dictionary items by handing the itemIDs string to the service's DelDictItem,
        /// then returns that call's bool unchanged.
        /// </summary>
        public bool DelDictItem(string itemIDs)
        {
            bool dictSortCount = ChannelPoolWrapper<JalriMex.ApplicationServices.IAuthorizationService>.Using("AuthorizationService", 3, client => client.DelDictItem(itemIDs),
                                                                                                                                                           new ExceptionHit<CYSqlFault>());

            return dictSortCount;
        }
        /// <summary>
        /// 添加共通组织设置
        /// </summary>
        /// <param name="orgID">组织ID</param>
        /// <param name="resourceTypeID">字典资源类型id</param>
        /// <param name="dicItemIds">当前组织，当前资源类型下的字典ID组合，以“，”隔开</param>
        public bool AddCommDictItemSet(string orgID, string resourceTypeID, string dicItemIds)
        {
            // All three strings, including the joined item IDs, are forwarded without checks, so
            // an empty or null dicItemIds also reaches the service.
            bool addCommDictItemSet = ChannelPoolWrapper<JalriMex.ApplicationServices.IAuthorizationService>.Using("AuthorizationService", 3, client => client.AddCommDictItemSet(orgID, resourceTypeID, dicItemIds),
                                                                                                                                                           new ExceptionHit<CYSqlFault>());
            return addCommDictItemSet;
        }
        /// <summary>
        /// 获取当前组织共通设置的字典数据
        /// </summary>
        /// <param name="orgid">组织ID</param>
        /// <param name="resourceTypeID">字典资源类型id</param>
        /// <returns></returns>
        public IEnumerable<JalriMex.AuthorizationObject.CYDictItem> GetCommDictItemSetByOrgID(string orgid, string resourceTypeID)
        {
            // Returns raw CYDictItem objects rather than wrappers, unlike GetDictItem. The list is
            // still built inside the delegate.
            List<JalriMex.AuthorizationObject.CYDictItem> cyDictItemlist = ChannelPoolWrapper<JalriMex.ApplicationServices.IAuthorizationService>.Using("AuthorizationService", 3, client => client.GetCommDictItemSetByOrgID(orgid, resourceTypeID).ToList(),
                                                                                                                                                           new ExceptionHit<CYSqlFault>());
            return cyDictItemlist;
        }
        /// <summary>
        /// 获取当前组织一级字典数据
        /// </summary>
        /// <param name="orgid">组织ID</param>
        /// <param name="resourceTypeID">字典资源类型id</param>
        /// <param name="pid">上级字典ID，如果为空读当前资源类型下所有字典数据,如果不为空，读当前资源类型下当前上级字典所属的数据</param>
        /// <returns></returns>
        public IEnumerable<JalriMex.AuthorizationObject.CYDictItem> GetAllDicItemByOrgID(string orgid, string resourceTypeID,string pid)
        {
            // No branching on pid happens here; null, empty and set values all reach the service
            // unchanged, and the service selects the read mode.
            List<JalriMex.AuthorizationObject.CYDictItem> cyDictItemlist = ChannelPoolWrapper<JalriMex.ApplicationServices.IAuthorizationService>.Using("AuthorizationService", 3, client => client.GetAllDicItemByOrgID(orgid, resourceTypeID,pid).ToList(),
                                                                                                                                                           new ExceptionHit<CYSqlFault>());
            return cyDictItemlist;
        }
        /// <summary>
        /// 返回所有资源类型
        /// </summary>
        /// <returns></returns>
        public IEnumerable<JalriMex.AuthorizationObject.ResourceTypeClass> GetAllResourceType()
        {
            // Returns raw ResourceTypeClass objects in a list built inside the delegate, with no
            // wrapping step.
            List<JalriMex.AuthorizationObject.ResourceTypeClass> resourceTypeList = ChannelPoolWrapper<JalriMex.ApplicationServices.IAuthorizationService>.Using("AuthorizationService", 3, client => client.GetAllResourceType().ToList(),
                                                                                                                                                           new ExceptionHit<CYSqlFault>());
            return resourceTypeList;
        }
        #endregion

        #region 财政账代码表
        /// <summary>
        /// 返回用户财务核算账
        /// </summary>
        /// <returns></returns>
        public IEnumerable<JalriMex.AuthorizationObjectWrapper.FinancialAccountWrapper> GetFinancialInfo(string pId, int year, string userId)
        {
            // year is forwarded as an int with no range check. userId and pId are forwarded
            // unchanged.
            List<JalriMex.AuthorizationObject.FinancialAccount> financialAccounts = ChannelPoolWrapper<JalriMex.ApplicationServices.IAuthorizationService>.Using(
                   "AuthorizationService", 3, client => client.GetFinancialInfo(pId, year, userId).ToList(),
                   new ExceptionHit<CYSqlFault>());
            // Wrapping happens in the return expression; ToList keeps it eager like the dictionary
            // readers.
            return financialAccounts.Select(f => new JalriMex.AuthorizationObjectWrapper.FinancialAccountWrapper(f)).ToList();
        }
        #endregion

        #region 预算帐套

        /// <summary>
        /// 查询预算账套
        /// </summary>
        /// <param name="year">年度</param>
        /// <param name="userId">用户ID</param>
        /// <param name="pageWrapper">分页信息实例</param>
        /// <returns></returns>
        public IEnumerable<JalriMex.AuthorizationObjectWrapper.BudgeAccountSetWrapper> GetBudgetAccountSets(int year, string userId, ref JalriMex.AuthorizationObjectWrapper.PagingClassWrapper pageWrapper)
        {
            // A C# lambda cannot capture a ref parameter, so the paging object is copied into a
            // local that the delegate can capture and pass by ref. pageWrapper is dereferenced
            // here, so a null wrapper throws NullReferenceException before any service call.
            JalriMex.AuthorizationObject.PagingClass pageInfo = pageWrapper.OriginalPagingClass;
            List<JalriMex.AuthorizationObject.BudgeAccountSet> budgeAccountSets = ChannelPoolWrapper<JalriMex.ApplicationServices.IAuthorizationService>.Using(
                   "AuthorizationService", 3, client =>
                    {
                      // Because the lambda captures the variable pageInfo itself, any change the
                      // service makes through ref, including assigning a new object, is visible to
                      // the method after Using returns.
                      List<JalriMex.AuthorizationObject.BudgeAccountSet> budgetAccountSet =  client.GetBudgetAccountSets(year, userId, ref pageInfo).ToList();
                      return budgetAccountSet;
                    },
                   new ExceptionHit<CYSqlFault>());
            // Wraps each BudgeAccountSet one to one, in the service's order.
            List<JalriMex.AuthorizationObjectWrapper.BudgeAccountSetWrapper> budgeAccountSetWrappper = budgeAccountSets.Select(org => new JalriMex.AuthorizationObjectWrapper.BudgeAccountSetWrapper(org)).ToList();
            // Only RecordCount flows back. If the service assigned a new PagingClass to pageInfo,
            // its other fields are not copied to the caller. Example: the service reports 57
            // records, so pageWrapper.OriginalPagingClass.RecordCount becomes 57, while the ref
            // pageWrapper still points to the same object. A null pageInfo at this point would
            // throw.
            pageWrapper.OriginalPagingClass.RecordCount = pageInfo.RecordCount;
            return budgeAccountSetWrappper;
        }

        /// <summary>
        /// 按节点查询预算帐套
        /// </summary>
        /// <param name="year"></param>
        /// <param name="userId"></param>
        /// <param name="pId"></param>
        /// <returns></returns>
        public IEnumerable<JalriMex.AuthorizationObjectWrapper.BudgeAccountSetWrapper> GetBudgetAccountSetsByPId(int year, string userId, string pId)
        {
            // Same service shape as GetBudgetAccountSets, but without paging and filtered by pId.
            // With no ref state involved, the delegate captures the parameters directly.
            List<JalriMex.AuthorizationObject.BudgeAccountSet> budgeAccountSets = ChannelPoolWrapper<JalriMex.ApplicationServices.IAuthorizationService>.Using(
                               "AuthorizationService", 3, client =>
                               {
                                   List<JalriMex.AuthorizationObject.BudgeAccountSet> budgetAccountSet = client.GetBudgetAccountSetsByPId(year, userId, pId).ToList();
                                   return budgetAccountSet;
                               },
                              new ExceptionHit<CYSqlFault>());
            // Eager wrapping, so the returned list is fixed before the method returns.
            List<JalriMex.AuthorizationObjectWrapper.BudgeAccountSetWrapper> budgeAccountSetWrappper = budgeAccountSets.Select(bi => new JalriMex.AuthorizationObjectWrapper.BudgeAccountSetWrapper(bi)).ToList();
            return budgeAccountSetWrappper;
        }


        /// <summary>
        /// 新增预算帐套
        /// </summary>
        /// <param name="budgetAccountSet"></param>
        /// <returns></returns>
        public bool AddBudgetAccountSet(JalriMex.AuthorizationObject.BudgeAccountSet budgetAccountSet)
        {

            // Unlike the dictionary writes, budget account sets arrive as raw BudgeAccountSet
            // objects and are sent with no unwrapping.
            bool result = ChannelPoolWrapper<JalriMex.ApplicationServices.IAuthorizationService>.Using("AuthorizationService", 3, client => client.AddBudgetAccountSet(budgetAccountSet),
                                                                         new ExceptionHit<CYSqlFault>());
            return result;
        }

        /// <summary>
        /// 更新预算帐套
        /// </summary>
        /// <param name="budgetAccountSet"></param>
        /// <returns></returns>
        public bool UpdateBudgetAccountSet(JalriMex.AuthorizationObject.BudgeAccountSet budgetAccountSet)
        {

            // Sends the raw object unchanged and returns the service's bool, matching
            // AddBudgetAccountSet.
            bool result = ChannelPoolWrapper<JalriMex.ApplicationServices.IAuthorizationService>.Using("AuthorizationService", 3, client => client.UpdateBudgetAccountSet(budgetAccountSet),
                                                                         new ExceptionHit<CYSqlFault>());
            return result;
        }


        /// <summary>
        /// 删除预算帐套
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public bool DeleteBudgetAccountSet(string Id)
        {
            // Id is forwarded as given, with no empty or null check here.
            bool result = ChannelPoolWrapper<JalriMex.ApplicationServices.IAuthorizationService>.Using("AuthorizationService", 3, client => client.DeleteBudgetAccountSet(Id),
                                                                         new ExceptionHit<CYSqlFault>());
            return result;
        }
        #endregion

        #region 财务辅助核算对应预算代码关系
        /// <summary>
        /// 根据预算帐套id获取预算辅助核算
        /// </summary>
        /// <param name="budgetAccountId">预算帐套ID</param>
        /// <returns></returns>
        public IEnumerable<JalriMex.AuthorizationObjectWrapper.AssistSetWrapper> GetExistAuxiliarySort(string budgetAccountId)
        {
            // No ToList here: the service's sequence leaves Using as it is. If that sequence is
            // lazy, it is read later, when the caller enumerates the result.
            IEnumerable<JalriMex.AuthorizationObject.AssistSet> assistSetWrapperList = ChannelPoolWrapper<JalriMex.ApplicationServices.IAuthorizationService>.Using(
                      "AuthorizationService", 3, c => c.GetExistAuxiliarySort(budgetAccountId)
                      , new ExceptionHit<CYSqlFault>());
            // Select is deferred, so new wrappers are created on every enumeration of the returned
            // sequence. Two passes yield different wrapper instances for the same AssistSet.
            IEnumerable<JalriMex.AuthorizationObjectWrapper.AssistSetWrapper> AssistSetp = assistSetWrapperList.Select(d => new JalriMex.AuthorizationObjectWrapper.AssistSetWrapper(d));
            return AssistSetp;
        }

        /// <summary>
        /// 获取财政辅助核算和预算帐套绑定对应关系
        /// </summary>
        /// <param name="year">年度</param>
        /// <param name="userId">用户id</param>
        /// <param name="budgetId">预算帐套id</param>
        /// <param name="pId"></param>
        /// <returns></returns>
        public IEnumerable<JalriMex.AuthorizationObjectWrapper.AssistSetWrapper> GetAuxiliaryList(int year, string userId, string budgetId, string pId)
        {
            // Forwards all four filters unchanged and, like GetExistAuxiliarySort, does not
            // materialize the sequence inside the delegate.
            IEnumerable<JalriMex.AuthorizationObject.AssistSet> assistSetWrapperList = ChannelPoolWrapper<JalriMex.ApplicationServices.IAuthorizationService>.Using(
                   "AuthorizationService", 3, c => c.GetAuxiliaryList(year, userId, budgetId, pId)
                   , new ExceptionHit<CYSqlFault>());
            // Deferred wrapping again: nothing is wrapped until the caller enumerates, and the
            // wrapping repeats on each pass.
            IEnumerable<JalriMex.AuthorizationObjectWrapper.AssistSetWrapper> AssistSetp = assistSetWrapperList.Select(d => new JalriMex.AuthorizationObjectWrapper.AssistSetWrapper(d));
            return AssistSetp;
        }

        /// <summary>
        /// 保存辅助核算和预算代码绑定关系
        /// </summary>
        /// <param name="assisetList">关系集合</param>
        /// <returns></returns>
        public bool SaveAuxiliaryBudgetMapping(IEnumerable<JalriMex.AuthorizationObject.AssistSet> assisetList)
        {
            // The caller's collection is passed to the service as the same IEnumerable, without
            // copying or checks; result holds the bool the service returns.
            var result = ChannelPoolWrapper<JalriMex.ApplicationServices.IAuthorizationService>.Using(
                "AuthorizationService", 3, client => client.SaveAuxiliaryBudgetMapping(assisetList),
                new ExceptionHit<CYSqlFault>());
            return result;
        }
        #endregion

        #region 业务授权管理

        /// <summary>
        /// 获取所有功能方法
        /// </summary>
        /// <returns></returns>
        public IEnumerable<JalriMex.AuthorizationObjectWrapper.CYFuncWrapper> GetGetAllFuncs()
        {
            // GetGetAllFuncs calls the service's GetAllFuncs, reading the full list inside the
            // delegate.
            List<JalriMex.AuthorizationObject.CYFunc> cyFuncs = ChannelPoolWrapper<JalriMex.ApplicationServices.IAuthorizationService>.Using(
                   "AuthorizationService", 3, client => client.GetAllFuncs().ToList(),
                   new ExceptionHit<CYSqlFault>());
            // Each CYFunc is wrapped into a CYFuncWrapper, and the list is built eagerly before
            // returning.
            return cyFuncs.Select(org => new JalriMex.AuthorizationObjectWrapper.CYFuncWrapper(org)).ToList();
        }
        #endregion
    }
}
