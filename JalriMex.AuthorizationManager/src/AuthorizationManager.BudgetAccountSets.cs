/*
 * Wraps stored procedures for budget account sets, their auxiliary (assist) mappings and function
 * permissions, passing named parameters to DatabaseService and mapping the result rows to objects.
 * Writes serialize the entity or collection into one XML string and send it as a single parameter.
 * The budget and auxiliary writes and the auxiliary reads turn any exception into false or null,
 * while the paged read, the function queries and the permission update let exceptions through.
 * Every function query runs the same two steps afterwards: SetPFuncName fills each item's parent
 * name from the same list, then OrderFuncByParent rearranges the list so each parent is followed
 * by its children. The paged read returns its total count through an output parameter that is
 * written back into the caller's PagingClass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using JalriMex.AuthorizationObject;
using JalriMex.BPM.DataAccess.Common;

namespace JalriMex.AuthorizationManager
{
    public partial class AuthorizationManager : IAuthorizationManager
    {


        /// <summary>
        /// Paged read of budget account sets for a year and user, with p supplying page size,
        /// index, sort field and direction. On return p.RecordCount holds the total the procedure
        /// reported, not the number of rows in this page.
        /// </summary>
        public IEnumerable<BudgeAccountSet> GetBudgetAccountSets(int year, string userId, ref PagingClass p)
        {
            // The output parameter must stay seventh in this list, because the total is read back
            // by position as parms[6] after the call; adding or reordering entries would read the
            // wrong value.
            IList<ParameterBase> parms = new DefaultParameter[] 
            {
                new DefaultParameter{ Name="@Year", Value=year, Direction=Direction.Input},
                new DefaultParameter{ Name="@UserID", Value=userId, Direction=Direction.Input},
                new DefaultParameter{ Name="@p_PageSize", Value=p.PageSize, Direction=Direction.Input},
                new DefaultParameter{ Name="@p_StartRow", Value=p.PageIndex , Direction=Direction.Input},
                new DefaultParameter{ Name="@p_OrderField", Value=p.SortProperty, Direction=Direction.Input},
                new DefaultParameter{ Name="@p_OrderType", Value=p.Descending, Direction=Direction.Input},
                new DefaultParameter { Name="@p_RecTotal", Value=p.RecordCount, Direction=Direction.Output},
            };

            IList<BudgeAccountSet> rows = DatabaseService.ExecuteReader<BudgeAccountSet>("P1GetBudgeAccountSet", parms);

            int total = 0;

            // If the output value doesn't parse as an integer, total stays 0 and the caller sees a
            // zero record count; an output of "137" sets p.RecordCount to 137.
            int.TryParse(parms[6].Value.ToString(), out total);

            p.RecordCount = total;

            return rows;
        }

        /// <summary>
        /// Calls the same procedure as the paged read but filters by a parent indicator id, with no
        /// paging or output parameters, so all matching rows come back; database errors propagate
        /// to the caller.
        /// </summary>
        public IEnumerable<BudgeAccountSet> GetBudgetAccountSetsByPId(int year, string userId, string pId)
        {
            IList<ParameterBase> parms = new DefaultParameter[] 
            {
                new DefaultParameter{ Name="@Year", Value=year, Direction=Direction.Input},
                new DefaultParameter{ Name="@UserID", Value=userId, Direction=Direction.Input},
                new DefaultParameter{ Name="@p_PBudgeIndicatorID", Value=pId, Direction=Direction.Input},
            };

            IList<BudgeAccountSet> rows = DatabaseService.ExecuteReader<BudgeAccountSet>("P1GetBudgeAccountSet", parms);

            return rows;
        }

        public bool AddBudgetAccountSet(BudgeAccountSet budgetAccountSet)
        {   
            // The whole entity is serialized to an XML string and sent as the single @XML
            // parameter, so the procedure takes every field from that document.
            string xmlString = Utility.Serializer<BudgeAccountSet>(budgetAccountSet);
            
            IList<ParameterBase> parms = new DefaultParameter[] 
            {
                new DefaultParameter{ Name="@XML", Value=xmlString, Direction=Direction.Input},
            };
            // Any exception becomes false and its details are dropped; the affected-row count
            // isn't checked, so true also covers a call that changed no rows.
            try
            {
                int rowsEffected = DatabaseService.ExecuteNonQuery("P1AddBudgeAccountSet", parms);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool UpdateBudgetAccountSet(BudgeAccountSet budgetAccountSet)
        {
            // Uses the same XML-in-one-parameter pattern as the add, sent to the update procedure.
            string xmlString = Utility.Serializer<BudgeAccountSet>(budgetAccountSet);
            
            IList<ParameterBase> parms = new DefaultParameter[] 
            {
                new DefaultParameter{ Name="@xml", Value=xmlString, Direction=Direction.Input},
            };
            try
            {
                int rowsEffected = DatabaseService.ExecuteNonQuery("P1UpdateBudgeAccountSet", parms);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool DeleteBudgetAccountSet(string Id)
        {
            IList<ParameterBase> parms = new DefaultParameter[] 
            {
                new DefaultParameter{ Name="@DeleteIDs", Value=Id, Direction=Direction.Input},
            };
            try
            {
                int rowsEffected = DatabaseService.ExecuteNonQuery("P1DeleteBudgeAccountSet", parms);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the assist settings linked to one budget account set. On any failure it returns
        /// null rather than an empty sequence, so callers must check for null before enumerating.
        /// </summary>
        public IEnumerable<AssistSet> GetExistAuxiliarySort(string budgetAccountId)
        {

            IList<ParameterBase> parms = new DefaultParameter[] 
            {
                new DefaultParameter{ Name="@BudgeAccountSetID", Value=budgetAccountId, Direction=Direction.Input},
            };  

            try
            {
                IList<AssistSet> rows = DatabaseService.ExecuteReader<AssistSet>("P1GetSubsidiarySet", parms);
                return rows;
            }
            catch (Exception)
            {
                return null;
            }
        }
        
        /// <summary>
        /// Lists assist sorts for a user, year, budget indicator and parent id; as with the
        /// previous read, an exception yields null.
        /// </summary>
        public IEnumerable<AssistSet> GetAuxiliaryList(int year, string userId, string budgetId, string pId)
        {
             IList<ParameterBase> parms = new DefaultParameter[] 
            {
                new DefaultParameter{ Name="@UserID", Value=userId, Direction=Direction.Input},
                new DefaultParameter{ Name="@Year", Value=year, Direction=Direction.Input},
                new DefaultParameter{ Name="@BudgeIndicatorID", Value=budgetId, Direction=Direction.Input},
                new DefaultParameter{ Name="@PID", Value=pId, Direction=Direction.Input},               
            };        

             try
             {
                 IList<AssistSet> rows = DatabaseService.ExecuteReader<AssistSet>("P1GetCY02AsstSort", parms);
                 return rows;
             }
             catch (Exception)
             {
                 return null;
             }
        }
        
        public bool SaveAuxiliaryBudgetMapping(IEnumerable<AssistSet> assisetList)
        {
            // The whole collection is serialized into one XML document, so every mapping is saved
            // in a single procedure call; any exception returns false.
            string xmlString = Utility.Serializer<AssistSet>(assisetList);            
            
            IList<ParameterBase> parms = new DefaultParameter[] 
            {
                new DefaultParameter{ Name="@XML", Value=xmlString, Direction=Direction.Input},
            };
            try
            {
                int rowsEffected = DatabaseService.ExecuteNonQuery("P1UpdateSubsidiarySet", parms);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 获取所有可用的功能。
        /// </summary>
        /// <returns>所有可用的功能。</returns>
        public IEnumerable<CYFunc> GetAllFuncs()
        {
            // The procedure takes no parameters and returns every function. Parent names are
            // filled before reordering because SetPFuncName looks parents up in the full flat
            // list.
            IList<CYFunc> result = DatabaseService.ExecuteReader<CYFunc>("P1GetAllFunc");
            SetPFuncName(result);
            return OrderFuncByParent(result);
        }
        
        /// <summary>
        /// 根据指定的标识获取功能和操作权限
        /// </summary>
        /// <param name="identityId">主体的标识。</param>
        /// <param name="identityType">主体的类型。</param>
        /// <returns>包含了所有可用功能的集合，集合中的对象已附加了该主体的功能
        /// 和操作授权信息。</returns>
        public IEnumerable<CYFunc> GetFuncRightByIdentityIDAndType(
            string identityId, IdentityType identityType)
        {
            // The enum is sent as its integer value, so the procedure depends on the numeric
            // values of the IdentityType members.
            IList<ParameterBase> parms = new DefaultParameter[] 
            {
                new DefaultParameter{ Name="@IdentityID", Value=identityId, Direction=Direction.Input},
                new DefaultParameter{ Name="@IdentityType", Value=(int)identityType, Direction=Direction.Input},
            };

            IList<CYFunc> result = DatabaseService.ExecuteReader<CYFunc>("P1GetFunc", parms);
            SetPFuncName(result);
            return OrderFuncByParent(result);
        }

        /// <summary>
        /// 根据指定的用户获取可用功能和操作权限
        /// </summary>
        /// <param name="userId">用户的标识。</param>
        /// <param name="dutyId">职务的标识。</param>
        /// <param name="orgId">组织的标识。</param>
        /// <returns>包含了所有可用功能的集合，集合中的对象已附加了该用户的功能
        /// 和操作授权信息。</returns>
        public IEnumerable<UserFunc> GetFuncRightByUserIDAndOrgIDAndDutyID(
            string userId, string dutyId, string orgId)
        {
            IList<ParameterBase> parms = new DefaultParameter[] 
            {
                new DefaultParameter{ Name="@UserID", Value=userId, Direction=Direction.Input},
                new DefaultParameter{ Name="@OrgID", Value=orgId, Direction=Direction.Input},
                new DefaultParameter{ Name="@DutyID", Value=dutyId, Direction=Direction.Input},
            };

            // The result goes through the same parent-name and ordering steps as the other
            // function queries.
            IList<UserFunc> result = DatabaseService.ExecuteReader<UserFunc>(
                "P1UserFuncAuthorizeGet", parms);
            SetPFuncName(result);
            return OrderFuncByParent(result);
        }

        /// <summary>
        /// 根据用户ID和组织ID获取左边菜单
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="orgId">组织ID</param>
        public IEnumerable<UserFunc> GetFuncWestMenuByUserIDAndOrgID(string userId, string orgId, string dutyId = "")
        {
            IList<ParameterBase> parms = new DefaultParameter[] 
            {
                new DefaultParameter{ Name="@UserID", Value=userId, Direction=Direction.Input},
                new DefaultParameter{ Name="@OrgID", Value=orgId, Direction=Direction.Input},
                new DefaultParameter{ Name="@DutyID", Value=dutyId, Direction=Direction.Input},
            };

            IList<UserFunc> result = DatabaseService.ExecuteReader<UserFunc>(
                "P1UserFuncGet", parms);
            SetPFuncName(result);
            return OrderFuncByParent(result);
        }

        /// <summary>
        /// 为指定的用户所在的组织和职务集中更新对一组功能的操作权限信息。
        /// </summary>
        /// <param name="userFuncs">操作权限信息。</param>
        /// <returns>如果操作成功，则为真。</returns>
        public bool UpdateUserFuncAuthorize(IEnumerable<UserFunc> userFuncs)
        {
            // Unlike the other writes there is no try/catch. A database error propagates, and true
            // is returned whenever the call completes.
            string xmlString = Utility.Serializer<UserFunc>(userFuncs);
            IList<ParameterBase> parms = new List<ParameterBase> 
            {
                new DefaultParameter{ Name="@xml", Value=xmlString, Direction=Direction.Input},
            };
            DatabaseService.ExecuteNonQuery("P1UserFuncAuthorizeUpdate", parms);
            return true;
        }

        /// <summary>
        /// For each item with a parent id, searches the same list for the first item whose FuncID
        /// matches and copies its FuncName into PFuncName. Items whose parent isn't in the list
        /// keep their current PFuncName. Each lookup scans the whole list, so the cost grows with
        /// the square of the count. For example, an item with PFuncID "A" gets PFuncName "Settings"
        /// when the item with FuncID "A" is named "Settings".
        /// </summary>
        private void SetPFuncName(IList<UserFunc> funcs)
        {
            foreach (UserFunc item in funcs)
            {
                if (!string.IsNullOrEmpty(item.PFuncID))
                {
                    UserFunc pItem = funcs.FirstOrDefault(f => f.FuncID == item.PFuncID);
                    if (pItem != null)
                    {
                        item.PFuncName = pItem.FuncName;
                    }
                }
            }
        }
        /// <summary>
        /// Performs the same lookup as the UserFunc overload, for CYFunc lists.
        /// </summary>
        private void SetPFuncName(IList<CYFunc> funcs)
        {
            foreach (CYFunc item in funcs)
            {
                if (!string.IsNullOrEmpty(item.PFuncID))
                {
                    CYFunc pItem = funcs.FirstOrDefault(f => f.FuncID == item.PFuncID);
                    if (pItem != null)
                    {
                        item.PFuncName = pItem.FuncName;
                    }
                }
            }
        }
        /// <summary>
        /// Builds a new list in which each root or non-lowest item is followed, as a group, by all
        /// of its direct children. Leaf items that have a parent are added only during their
        /// parent's pass, so a leaf whose parent is missing from the list doesn't appear in the
        /// result.
        /// </summary>
        private IEnumerable<CYFunc> OrderFuncByParent(IList<CYFunc> funcs)
        {
            IList<CYFunc> newList = new List<CYFunc>(funcs.Count);
            foreach (CYFunc item in funcs)
            {
                // Only roots (empty PFuncID) and non-lowest items drive the walk.
                if (string.IsNullOrEmpty(item.PFuncID) || !item.IsLowest)
                {
                    // The first qualifying item is always added, since there is nothing yet to
                    // look up.
                    if (newList.Count == 0)
                    {
                        newList.Add(item);
                    }
                    else
                    {
                        // An item whose parent is already in newList was added during that
                        // parent's children pass, so it isn't added again; this relies on parents
                        // coming before their children in the input. For example, input R, M1, M2,
                        // L1, L2, with M1 and M2 under R, L1 under M1 and L2 under M2, gives R,
                        // M1, M2, L1, L2, so M1's children land after M2.
                        if (newList.Where(n => n.FuncID == item.PFuncID).Count() == 0)
                        {
                            newList.Add(item);
                        }
                    }
                    // Direct children are appended whether they are leaves or not; non-leaf
                    // children get their own children appended when the outer loop reaches them.
                    IEnumerable<CYFunc> children = funcs.Where(f => f.PFuncID == item.FuncID);
                    foreach (CYFunc f in children)
                    {
                        newList.Add(f);
                    }
                }
            }
            return newList;
        }
    }
}
