/*
 * Forwards form template item, form data and budget indicator operations to a remote IBPMService.
 * Each method makes its own call through ChannelPoolWrapper under the endpoint name "BPMService"
 * and passes an ExceptionHit<CYSqlFault> along with it. Write methods unwrap the caller's wrapper
 * objects into their original service types before sending. Several read methods wrap the service
 * results back into FormTemplateItemWrapper, A1FormDataWrapper or BudgeIndicatorWrapper. The
 * generic indicator queries pick a DataSource from the type argument and cast each returned item
 * to that type. The methods here share no fields and need no particular call order.
 */
using System.Collections.Generic;
using System.Linq;
using JalriMex.FormObject;
using JalriMex.BPMObjectWrapper;
using JalriMex.Service.Utility;
using JalriMex.ApplicationServices;
using System.Data.SqlClient;

namespace JalriMex.DraviTec
{
    public partial class BPMManager : IBPMManager
    {
        #region IBPMManager 成员

        /// <summary>
        /// Projects each wrapper to its OriginalFormTemplateItem and sends them as one array,
        /// returning the service's bool unchanged. The projection and ToArray run inside the
        /// delegate, so a null sequence throws ArgumentNullException there before the service
        /// method is reached. An empty sequence is sent as an empty array.
        /// </summary>
        public bool UpdateFormTemplateItem(IEnumerable<FormTemplateItemWrapper> formTemplateItems)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                client => client.UpdateFormTemplateItem(formTemplateItems.Select(item => item.OriginalFormTemplateItem).ToArray()),
                 new ExceptionHit<CYSqlFault>()
                );

            return result;
        }

        /// <summary>
        /// Takes the same unwrap, send and return path as UpdateFormTemplateItem, but calls the
        /// service's permission update instead.
        /// </summary>
        public bool UpdateFormTemplateItemPermission(IEnumerable<FormTemplateItemWrapper> formTemplateItems)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                client => client.UpdateFormTemplateItemPermission(formTemplateItems.Select(item => item.OriginalFormTemplateItem).ToArray()),
                 new ExceptionHit<CYSqlFault>()
                );

            return result;
        }

        /// <summary>
        /// ToList inside the delegate materialises the service result during the pooled call. The
        /// wrapping then happens after Using returns, giving one FormTemplateItemWrapper per item
        /// in service order; an empty result gives an empty list.
        /// </summary>
        public IEnumerable<FormTemplateItemWrapper> GetFormTemplateItemByTaskInstanceID(string wfTaskInstanceId)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                 "BPMService",
                 client => client.GetFormTemplateItemByTaskInstanceID(wfTaskInstanceId).ToList(),
                 new ExceptionHit<CYSqlFault>()
                 );

            var wrappers = result.Select(template => new FormTemplateItemWrapper(template)).ToList();

            return wrappers;
        }

        /// <summary>
        /// The string is forwarded to the service as is, with no splitting or checking here.
        /// </summary>
        public IEnumerable<FormTemplateItemWrapper> GetFormTemplateItemByFormTemplateId(string formTemplateIds)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                 "BPMService",
                 client => client.GetFormTemplateItemByFormTemplateId(formTemplateIds).ToList(),
                 new ExceptionHit<CYSqlFault>()
                 );

            var wrappers = result.Select(template => new FormTemplateItemWrapper(template)).ToList();

            return wrappers;
        }

        /// <summary>
        /// FormTemplateItemEx objects have no wrapper, so they are sent directly together with
        /// currentUserId. Callers that omit the user id send the parameter's default through
        /// unchanged.
        /// </summary>
        public bool AddFormTemplateItemEx(IEnumerable<FormTemplateItemEx> formTemplateItemEx, string currentUserId = "")
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                client => client.AddFormTemplateItemEx(formTemplateItemEx.ToArray(), currentUserId),
                 new ExceptionHit<CYSqlFault>()
                );

            return result;
        }

        /// <summary>
        /// Mirrors AddFormTemplateItemEx but calls the service's update; the bool comes straight
        /// from the service.
        /// </summary>
        public bool UpdateFormTemplateItemEx(IEnumerable<FormTemplateItemEx> formTemplateItemEx, string currentUserId = "")
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                client => client.UpdateFormTemplateItemEx(formTemplateItemEx.ToArray(), currentUserId),
                 new ExceptionHit<CYSqlFault>()
                );

            return result;
        }

        /// <summary>
        /// Unlike the add and update calls, no user id is sent with the delete.
        /// </summary>
        public bool DeleteFormTemplateItemEx(IEnumerable<FormTemplateItemEx> formTemplateItemEx)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                client => client.DeleteFormTemplateItemEx(formTemplateItemEx.ToArray()),
                 new ExceptionHit<CYSqlFault>()
                );

            return result;
        }

        /// <summary>
        /// No ToList or wrapping is applied, so the caller gets the client call's return value
        /// itself, typed as IEnumerable.
        /// </summary>
        public IEnumerable<FormTemplateItemEx> GetFormTemplateItemEx(string formTemplateItem)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                client => client.GetFormTemplateItemEx(formTemplateItem),
                 new ExceptionHit<CYSqlFault>()
                );

            return result;
        }

        /// <summary>
        /// Returns raw FormTemplateItem objects rather than wrappers. identityId and identityType
        /// are forwarded unchanged alongside the template id.
        /// </summary>
        public IEnumerable<FormTemplateItem> GetFormTemplateItemByFormTemplateID(
string formTemplateId,
string identityId,
string identityType
            )
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                client => client.GetFormTemplateItemByFormTemplateID(formTemplateId, identityId, identityType),
                 new ExceptionHit<CYSqlFault>()
                );

            return result;
        }

        /// <summary>
        /// Unwraps each A1FormDataWrapper to its OriginalA1FormData and sends them in one array, as
        /// UpdateFormTemplateItem does for template items.
        /// </summary>
        public bool AddFormData(IEnumerable<A1FormDataWrapper> formDatas)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                client => client.AddFormData(formDatas.Select(data => data.OriginalA1FormData).ToArray()),
                 new ExceptionHit<CYSqlFault>()
                );

            return result;
        }

        /// <summary>
        /// Same materialise-then-wrap pattern as GetFormTemplateItemByTaskInstanceID, keyed by a
        /// workflow instance id.
        /// </summary>
        public IEnumerable<FormTemplateItemWrapper> GetFormTemplateItemInWFByWFInstanceID(string wfInstanceID)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                 "BPMService",
                 client => client.GetFormTemplateItemInWFByWFInstanceID(wfInstanceID).ToList(),
                 new ExceptionHit<CYSqlFault>()
                 );

            var wrappers = result.Select(template => new FormTemplateItemWrapper(template)).ToList();

            return wrappers;
        }

        /// <summary>
        /// The id string is forwarded unchanged. Each returned record is wrapped in an
        /// A1FormDataWrapper after the pooled call, in service order.
        /// </summary>
        public IEnumerable<A1FormDataWrapper> GetFormDataByFormInstanceId(string wfInstanceIds)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                 "BPMService",
                 client => client.GetFormDataByFormInstanceId(wfInstanceIds).ToList(),
                 new ExceptionHit<CYSqlFault>()
                 );

            var wrappers = result.Select(template => new A1FormDataWrapper(template)).ToList();

            return wrappers;
        }

        /// <summary>
        /// Same materialise-then-wrap pattern, keyed only by the user id.
        /// </summary>
        public IEnumerable<A1FormDataWrapper> GetImprestFormDataByUserID(string userId)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                 "BPMService",
                 client => client.GetImprestFormDataByUserID(userId).ToList(),
                 new ExceptionHit<CYSqlFault>()
                 );

            var wrappers = result.Select(template => new A1FormDataWrapper(template)).ToList();

            return wrappers;
        }

        /// <summary>
        /// Returns the service's CYResponse as is, instead of a bool, so the caller sees whatever
        /// the service puts in it. DeleteFormteplateItem below is the bool-returning call for the
        /// same argument.
        /// </summary>
        public ObjectBase.CYResponse DeleteFormteplateItemV2(string formItemsID)
        {
            return ChannelPoolWrapper<IBPMService>.Using(
                 "BPMService",
                 c => c.DeleteFormteplateItemV2(formItemsID),
                 new ExceptionHit<CYSqlFault>()
                 );
        }

        public bool DeleteFormteplateItem(string formItemsID)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                 "BPMService",
                 client => client.DeleteFormteplateItem(formItemsID),
                 new ExceptionHit<CYSqlFault>()
                 );

            return result;
        }


        public IEnumerable<T> GetItemSortBySortId<T>(string sortId, string userId) where T:IndicatorBase
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                 "BPMService",
                 client =>
                 {
                     // The requested type picks the data source: asking for BudgeSort reads
                     // uploaded indicators, and any other IndicatorBase subtype reads workflow
                     // indicators, so adding a new subtype means it falls into the WorkFlow
                     // branch.
                     DataSource ds = typeof (T) == typeof (BudgeSort)
                                         ? DataSource.BudgeIndicator
                                         : DataSource.Indicator;

                     // ToArray runs inside the pooled call, so every row is fetched before the
                     // cast loop starts.
                     var budgeIndicatorArray = client.GetItemSortBySortId(sortId, userId, ds).ToArray();
                     var wrappers = new List<T>();

                     foreach (var budgeIndicator in budgeIndicatorArray)
                     {
                         // The cast through object compiles for any T. At run time it succeeds
                         // only when the element really is a T or derives from it; otherwise
                         // InvalidCastException is thrown inside the delegate.
                         wrappers.Add((T) (object) budgeIndicator);
                     }

                     return wrappers;
                 },
                 new ExceptionHit<CYSqlFault>()
                 );

            return result;
        }

        /// <summary>
        /// Works exactly like GetItemSortBySortId, using the service's PSortId query instead.
        /// </summary>
        public IEnumerable<T> GetItemSortByPSortId<T>(string sortId, string userId) where T : IndicatorBase
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                 "BPMService",
                 client =>
                 {
                     // T = BudgeSort selects DataSource.BudgeIndicator, and every other type
                     // selects DataSource.Indicator.
                     DataSource ds = typeof(T) == typeof(BudgeSort)
                                         ? DataSource.BudgeIndicator
                                         : DataSource.Indicator;

                     var budgeIndicatorList = client.GetItemSortByPSortId(sortId, userId, ds).ToList();
                     var wrappers = new List<T>();

                     foreach (var budgeIndicator in budgeIndicatorList)
                     {
                         // Items are appended in the order the service returned them, and each is
                         // checked by the same run-time cast as in GetItemSortBySortId.
                         wrappers.Add((T)(object)budgeIndicator);
                     }

                     return wrappers;
                 },
                 new ExceptionHit<CYSqlFault>()
                 );

            return result;
        }


        public IEnumerable<T> GetItemByItemId<T>(string itemId, string userId) where T : IndicatorBase
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                 "BPMService",
                 client =>
                 {
                     // This test is against BudgeIndicator, not BudgeSort.
                     // GetItemByItemId<BudgeIndicator> reads DataSource.BudgeIndicator, while
                     // GetItemByItemId<BudgeSort> falls to DataSource.Indicator. In the two sort
                     // queries above, BudgeSort is the type that selects BudgeIndicator.
                     DataSource ds = typeof(T) == typeof(BudgeIndicator)
                                         ? DataSource.BudgeIndicator
                                         : DataSource.Indicator;

                     // ToList materialises the rows inside the pooled call before they are cast.
                     var budgeIndicatorList = client.GetItemByItemId(itemId, userId, ds).ToList();
                     var wrappers = new List<T>();

                     foreach (var budgeIndicator in budgeIndicatorList)
                     {
                         wrappers.Add((T)(object)budgeIndicator);
                     }

                     return wrappers;
                 },
                 new ExceptionHit<CYSqlFault>()
                 );

            return result;
        }

        /// <summary>
        /// Follows GetItemByItemId, querying the service by sort id instead of item id.
        /// </summary>
        public IEnumerable<T> GetItemBySortId<T>(string sortId, string userId) where T : IndicatorBase
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                 "BPMService",
                 client =>
                 {
                     // Uses the same BudgeIndicator-based choice of data source as
                     // GetItemByItemId.
                     DataSource ds = typeof(T) == typeof(BudgeIndicator)
                                         ? DataSource.BudgeIndicator
                                         : DataSource.Indicator;

                     var budgeIndicatorList = client.GetItemBySortId(sortId, userId, ds).ToList();
                     var wrappers = new List<T>();

                     foreach (var budgeIndicator in budgeIndicatorList)
                     {
                         wrappers.Add((T)(object)budgeIndicator);
                     }
                     return wrappers;
                 },
                 new ExceptionHit<CYSqlFault>()
                 );

            return result;
        }

        /// <summary>
        /// Follows GetItemByItemId but asks the service for items by parent id. The argument is
        /// named itemId and is passed as the service's first parameter.
        /// </summary>
        public IEnumerable<T> GetItemByParentId<T>(string itemId, string userId) where T:IndicatorBase
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                 "BPMService",
                 client =>
                 {
                     // Uses the same BudgeIndicator-based choice of data source as
                     // GetItemByItemId.
                     DataSource ds = typeof(T) == typeof(BudgeIndicator)
                                         ? DataSource.BudgeIndicator
                                         : DataSource.Indicator;

                     var budgeIndicatorList = client.GetItemByParentId(itemId, userId, ds).ToList();
                     var wrappers = new List<T>();

                     foreach (var budgeIndicator in budgeIndicatorList)
                     {
                         wrappers.Add((T)(object)budgeIndicator);
                     }

                     return wrappers;
                 },
                 new ExceptionHit<CYSqlFault>()
                 );

            return result;
        }

        /// <summary>
        /// Unwraps each BudgeIndicatorWrapper to its OriginalBudgeIndicator and deletes them in one
        /// call. DeleteBudgetIndicatorByIds below takes a single id string instead of objects.
        /// </summary>
        public bool DeleteBudgetIndicator(IEnumerable<BudgeIndicatorWrapper> indicators)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                client => client.DeleteBudgetIndicator(indicators.Select(bi => bi.OriginalBudgeIndicator).ToArray()),
                 new ExceptionHit<CYSqlFault>()
                );

            return result;
        }

        /// <summary>
        /// The id string is forwarded unchanged, with no parsing here.
        /// </summary>
        public bool DeleteBudgetIndicatorByIds(string indicatorIds)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                client => client.DeleteBudgetIndicatorByIds(indicatorIds),
                 new ExceptionHit<CYSqlFault>()
                );

            return result;
        }

        /// <summary>
        /// Sends the unwrapped indicators, then wraps the objects the service returns rather than
        /// the inputs. The caller therefore sees the service's versions, and this method does not
        /// change the input wrappers.
        /// </summary>
        public IEnumerable<BudgeIndicatorWrapper> AddBudgeIndicator(IEnumerable<BudgeIndicatorWrapper> budgeIndicatorList)
        {
            var result = ChannelPoolWrapper<IBPMService>.Using(
                "BPMService",
                client => client.AddBudgeIndicator(budgeIndicatorList.Select(bi => bi.OriginalBudgeIndicator).ToArray()).ToList(),
                 new ExceptionHit<CYSqlFault>()
                );

            // Wrapping runs after Using returns, on the list materialised inside the call; an
            // empty service result gives an empty list.
            var wrappers = result.Select(template => new BudgeIndicatorWrapper(template)).ToList();

            return wrappers;
        }

        #endregion
    }
}
