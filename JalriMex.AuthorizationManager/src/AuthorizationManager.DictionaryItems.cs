/*
 * Partial AuthorizationManager that reaches the database only through stored procedures: each
 * method builds a list of named input parameters and makes one DatabaseService call. The code
 * checks (employee, login name, budget indicator, business type, dictionary sort and item) return
 * the procedure's scalar result as text, so the procedure decides what that text means. Dictionary
 * sorts and items are read as typed lists and written by serializing the whole object to XML with
 * Utility.Serializer, sent as one parameter. Add, update and delete methods turn any exception
 * into false, so callers see only success or failure. The methods keep no state of their own and
 * need no call order.
 */
using System;
using System.Collections.Generic;
using JalriMex.AuthorizationObject;
using JalriMex.BPM.DataAccess.Common;
namespace JalriMex.AuthorizationManager
{
    /// <summary>
    /// 通用验证的类
    /// </summary>
    public partial class AuthorizationManager : IAuthorizationManager
    {
        /// <summary>
        /// 人员编号被引用或者人员编号重复则不能删除
        /// </summary>
        public string CheckEmployeeCodeIsRight(string employeeId, string employeeCode, string orgId, DateTime endDate)
        {
            // Employee ID, organization, code and endDate (sent as @p_BizDate) all go to the
            // procedure; the scalar it returns is turned into text by ToString and passed back for
            // the caller to interpret.
            List<ParameterBase> parameters = new List<ParameterBase>
            {
            new DefaultParameter{ Name = "@p_EmployeeID", Value = employeeId,  Direction = Direction.Input},

            new DefaultParameter { Name = "@p_OrgID", Value = orgId, Direction = Direction.Input },
            new DefaultParameter { Name = "@p_EmployeeCode", Value = employeeCode, Direction = Direction.Input },
            new DefaultParameter { Name = "@p_BizDate", Value = endDate, Direction = Direction.Input }
            };
            return DatabaseService.ExecuteScalar("P1EmployeeCodeChk", parameters).ToString();

        }

        /// <summary>
        /// 登录账号被引用或者登录账号重复则不能删除
        /// </summary>
        public string CheckUserNameIsRight(string userId, string userName)
        {
            // Only the user ID and login name are sent; unlike the employee check, there is no
            // organization or date.
            List<ParameterBase> parameters = new List<ParameterBase>
            {
            new DefaultParameter{ Name = "@p_UserID", Value = userId,  Direction = Direction.Input},
            new DefaultParameter { Name = "@p_UserName", Value = userName, Direction = Direction.Input }

            };
            return DatabaseService.ExecuteScalar("P1UserNameChk", parameters).ToString();
        }
        /// <summary>
        /// 验证被占用
        /// </summary>
        public string CheckBudgetIndicatorCodeIsRight(string budgetId, string budgetCode, DateTime endDate)
        {
            // Procedure parameters bind by name, so these strings must match the procedure's
            // declared names exactly, even where they differ from the C# parameter names.
            List<ParameterBase> parameters = new List<ParameterBase>
            {

            new DefaultParameter { Name = "@p_BudgeIndicatorID", Value =budgetId, Direction = Direction.Input},
            new DefaultParameter { Name = "@p_BudgeIndicatorCode", Value =budgetCode, Direction = Direction.Input},
            new DefaultParameter { Name = "@p_BizDate", Value = endDate, Direction = Direction.Input }
            };
            return DatabaseService.ExecuteScalar("P1BudgeIndicatorCodeChk", parameters).ToString();
        }

        /// <summary>
        /// 业务类型被引用或者业务类型编号重复则不能删除
        /// </summary>
        public string CheckbusinessCodeIsRight(string wFBisTypeID, string wFBisTypeCode)
        {
            // No date is sent, so this check depends only on the business type ID and its code.
            List<ParameterBase> parameters = new List<ParameterBase>
            {
            new DefaultParameter{ Name = "@p_WFBisTypeID", Value = wFBisTypeID,  Direction = Direction.Input},
            new DefaultParameter { Name = "@p_WFBisTypeCode", Value = wFBisTypeCode, Direction = Direction.Input }

            };
            // Square brackets are SQL Server identifier quoting; bracketed and bare procedure
            // names in this class are called the same way.
            return DatabaseService.ExecuteScalar("[P1WFBisTypeCodeChk]", parameters).ToString();
        }

        #region DictSort
        /// <summary>
        /// 获取全部的DictSort
        /// </summary>
        /// <returns>CYDictSort列表</returns>
        public IEnumerable<CYDictSort> GetDictSort()
        {
            // No parameters are sent: every row the procedure returns is mapped to a CYDictSort.
            return DatabaseService.ExecuteReader<CYDictSort>("P1GetDictSort");
        }

        /// <summary>
        /// CheckDictSortCodeIsRight是否有字典分类编码
        /// </summary>
        /// <param name="DictSortID">字典分类编码ID</param>
        /// <param name="DictSortCode">字典分类编码</param>
        public string CheckDictSortCodeIsRight(string DictSortID, string DictSortCode)
        {
            // These names drop the @p_ prefix used by the checks above; each must still match the
            // procedure's own parameter names.
            List<ParameterBase> parameters = new List<ParameterBase>
            {
            new DefaultParameter{ Name = "@DictSortID", Value = DictSortID, Direction = Direction.Input},
            new DefaultParameter { Name = "@DictSortCode", Value = DictSortCode, Direction = Direction.Input }

            };
            return DatabaseService.ExecuteScalar("[P1DictSortCodeChk]", parameters).ToString();
        }

        /// <summary>
        /// CheckDictItemCodeIsRight是否有字典项目编码
        /// </summary>
        /// <param name="DictSortID">字典分类编码ID</param>
        /// <param name="DictItemID">字典项目编码ID</param>
        /// <param name="DictItemCode">字典项目编码</param>
        public string CheckDictItemCodeIsRight(string DictSortID, string DictItemID, string DictItemCode)
        {
            // All three values are passed unchanged; how the sort ID, item ID and code are
            // combined in the check is decided inside the procedure.
            List<ParameterBase> parameters = new List<ParameterBase>
            {
            new DefaultParameter{ Name = "@DictSortID", Value = DictSortID, Direction = Direction.Input},
            new DefaultParameter { Name = "@DictItemID", Value = DictItemID, Direction = Direction.Input },
            new DefaultParameter { Name = "@DictItemCode", Value = DictItemCode, Direction = Direction.Input }

            };
            return DatabaseService.ExecuteScalar("[P1DictItemCodeChk]", parameters).ToString();
        }
        /// <summary>
        /// GetDictItemsBySortIdOrPId根据分类编码和父项编码获取部门字典项目列表
        /// </summary>
        /// <param name="dictSortId">部门字典分类编码</param>
        /// <param name="PId">父项编码</param>
        /// <returns>部门字典项目列表</returns>
        public IEnumerable<CYDictItem> GetDictItemsBySortIdOrPId(string dictSortId, string PId, bool IsEnableOnly)
        {
            // IsEnableOnly is sent as a bool and PId as given; no null or empty handling happens
            // in C# before the call.
            List<ParameterBase> parameters = new List<ParameterBase>
            {
              new DefaultParameter{Name = "@DictSortID",Value =dictSortId,Direction = Direction.Input},
              new DefaultParameter{Name = "@PID",Value = PId,Direction = Direction.Input},
              new DefaultParameter{Name = "@IsEnableOnly",Value = IsEnableOnly,Direction = Direction.Input}
            };

            return DatabaseService.ExecuteReader<CYDictItem>("[P1GetDictItem]", parameters);
        }

        /// <summary>
        /// 查询全部字典信息
        /// 如果dictSortID为空则为字典分类，不为空则为细体项
        /// </summary>
        /// <param name="dictSortID">字典分类ID</param>
        /// <param name="isDtlStand">是否为标准化数据借用字段 1为新建</param>
        /// <returns>字典细项列表</returns>
        public IEnumerable<CYDictItem> GetDictItem(string dictSortID, string isDtlStand)
        {
            // No branching happens in C#: the empty-or-not choice for dictSortID described above
            // is made inside the procedure, and isDtlStand stays a string.
            List<ParameterBase> parameters = new List<ParameterBase> 
            { 
                new DefaultParameter { Name = "@DictSortID " ,Direction=Direction.Input,Value=dictSortID},
                 new DefaultParameter { Name = "@isDtlStand " ,Direction=Direction.Input,Value=isDtlStand}
            };

            return DatabaseService.ExecuteReader<CYDictItem>("[P1DictItemGet]", parameters);
        }

        /// <summary>
        /// 新增字典分类项
        /// </summary>
        /// <param name="dicSort">分类项</param>
        /// <returns>新增是否成功</returns>
        public bool AddDictSort(CYDictSort dicSort)
        {
            // The whole CYDictSort travels as one XML string, so any change to what
            // Utility.Serializer emits for this class changes what the procedure reads.
            string xml = Utility.Serializer<CYDictSort>(dicSort);

            List<ParameterBase> parameters = new List<ParameterBase>
            {
               new DefaultParameter { Name = "@XML",Value=xml, Direction = Direction.Input }
            };

            // Any exception from the call, database errors included, is caught and reported as
            // false; the cause does not reach the caller.
            try
            {
                DatabaseService.ExecuteNonQuery("[P1AddDictSort]", parameters);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 新增字典项
        /// </summary>
        /// <param name="dicItem">字典项</param>
        /// <returns>新增是否成功</returns>
        public bool AddDictItem(CYDictItem dicItem)
        {
            // Same pattern as AddDictSort, with a CYDictItem serialized instead.
            string xml = Utility.Serializer<CYDictItem>(dicItem);

            List<ParameterBase> parameters = new List<ParameterBase>
            {
               new DefaultParameter { Name = "@XML",Value=xml, Direction = Direction.Input }
            };

            // As in the other writes, a failure becomes false, so a caller cannot tell a rejected
            // item from a lost connection.
            try
            {
                DatabaseService.ExecuteNonQuery("[P1AddDictItem]", parameters);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 更新字典分类
        /// </summary>
        /// <param name="dicSort">字典分类</param>
        /// <returns>更新字典是否成功</returns>
        public bool UpdateDictSort(CYDictSort dicSort)
        {
            string xml = Utility.Serializer<CYDictSort>(dicSort);

            // Update methods send the XML as "@xml" in lower case, while the add methods use
            // "@XML"; each must match the name its own procedure declares.
            List<ParameterBase> parameters = new List<ParameterBase>
            {
               new DefaultParameter { Name = "@xml",Value=xml, Direction = Direction.Input }
            };

            try
            {
                DatabaseService.ExecuteNonQuery("[P1UpdateDictSort]", parameters);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 更新字典项目
        /// </summary>
        /// <param name="dicItem">字典项目</param>
        /// <returns>更新字典是否成功</returns>
        public bool UpdateDictItem(CYDictItem dicItem)
        {
            string xml = Utility.Serializer<CYDictItem>(dicItem);

            // The item is serialized the same way as in AddDictItem, so add and update send the
            // procedure the same XML layout.
            List<ParameterBase> parameters = new List<ParameterBase>
            {
               new DefaultParameter { Name = "@xml",Value=xml, Direction = Direction.Input }
            };

            // Exceptions are swallowed and returned as false, matching the other write methods.
            try
            {
                DatabaseService.ExecuteNonQuery("[P1UpdateDictItem]", parameters);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 删除字典分类项
        /// </summary>
        /// <param name="sortIds">分类项ID，多个以;分隔</param>
        /// <returns>删除是否成功</returns>
        public bool DelDictSort(string sortIds)
        {
            // The ID list is sent whole as @DeleteIDs; no splitting or checking is done here, so
            // an empty string is passed through as well.
            List<ParameterBase> parameters = new List<ParameterBase>
            {
              new DefaultParameter{Name = "@DeleteIDs",Value =sortIds,Direction = Direction.Input}
            };

            try
            {
                DatabaseService.ExecuteNonQuery("[P1DeleteDictSort]", parameters);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 删除字典项
        /// </summary>
        /// <param name="itemIDs">字典项ID，多个以;分隔</param>
        /// <returns>删除是否成功</returns>
        public bool DelDictItem(string itemIDs)
        {
            // Same single-string pass-through as DelDictSort, but sent to the item delete
            // procedure.
            List<ParameterBase> parameters = new List<ParameterBase>
            {
              new DefaultParameter{Name = "@DeleteIDs",Value =itemIDs,Direction = Direction.Input}
            };

            // A failed delete returns false with no detail.
            try
            {
                DatabaseService.ExecuteNonQuery("[P1DeleteDictItem]", parameters);
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        /// <summary>
        /// 获取财务科目
        /// </summary>
        /// <param name="pId">父科目Id</param>
        /// <param name="year">年度</param>
        /// <param name="userId">用户Id</param>
        public IEnumerable<FinancialAccount> GetFinancialInfo(string pId, int year, string userId)
        {
            // A fixed-size array serves as the parameter list; year is an int, so it is sent as a
            // number rather than text.
            IList<ParameterBase> parameters = new DefaultParameter[]{
                new DefaultParameter() { Name="@Year",Value =year ,Direction=Direction.Input
                },new DefaultParameter() { Name="@UserID",Value =userId,Direction=Direction.Input
                },new DefaultParameter() { Name="@PID",Value =pId,Direction=Direction.Input}
            };

            // The reader's result is held as an IList and returned unchanged as IEnumerable; no
            // filtering or sorting is done in C#.
            IList<FinancialAccount> financialAccount = DatabaseService.ExecuteReader<FinancialAccount>("P1GetOrgAcct", parameters);
            return financialAccount;
        }
    }
}
