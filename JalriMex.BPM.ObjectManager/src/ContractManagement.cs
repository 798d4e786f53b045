/*
 * Maps contract records, their line items and their payments to and from database stored
 * procedures, through one shared ContractManagement instance reached via Instance. Each method
 * builds a list of named parameters, calls DatabaseService.ExecuteReader or ExecuteNonQuery with a
 * procedure name, and returns the rows or the count unchanged. Writes pass a whole Contract,
 * ContractItem or ContractPayment as one string built by Utility.Serializer. Paged reads send
 * start row, page size, sort field and direction, and read the record total back from an
 * InputOutput parameter once the call returns.
 */
using System.Collections.Generic;
using System.Linq;
using JalriMex.ObjectBase;
using JalriMex.BPMObject;
using System.Data.SqlClient;
using JalriMex.BPM.DataAccess.Common;
using JalriMex.AuthorizationObject;

namespace JalriMex.BPM.ObjectManager
{
    /// <summary>
    /// 合同管理
    /// </summary>
    public class ContractManagement : IContractManager
    {
        #region member

       /// <summary>
       /// Backing field for Instance; it stays null until the first read of Instance.
       /// </summary>
       private static ContractManagement instance;
       /// <summary>
       /// Lock object for the first creation of the shared instance.
       /// </summary>
       private static object obj = new object();
       /// <summary>
       /// Callers share one object reached through this property, so any state set on it is seen by
       /// every caller.
       /// </summary>
       public static ContractManagement Instance
       {
           get
           {
               if (instance == null)
               {
                   // Only threads that see null on the first check take the lock, so later reads
                   // skip locking.
                   lock (obj)
                   {
                       // Checked again inside the lock, so a thread that waited while another
                       // thread created the instance returns that one rather than making a second.
                       if (instance == null)
                       {
                           instance = new ContractManagement();
                       }
                   }
               }
               return instance;
           }
       }

        /// <summary>
        /// Plain auto-property on the shared instance, so a value set here is read by every caller
        /// of Instance.
        /// </summary>
        public CYUser CurrentUser
        {
            get;
            set;
        }

        #region Contract操作

        /// <summary>
        /// 分页获取合同信息
        /// </summary>
        /// <param name="limit"></param>
        /// <param name="startRow"></param>
        /// <param name="dir"></param>
        /// <param name="sort"></param>
        /// <param name="total"></param>
        /// <returns></returns>
        public IEnumerable<Contract> GetPageContracts(int limit, int startRow, string dir, string sort, out int total)
        {
            // Order matters: @p_RecTotal must stay the last entry, because the total is read back
            // from the last index after the call.
            List<ParameterBase> paraList = new List<ParameterBase>()
            {
                new DefaultParameter(){ Name="@p_StartRow",Value=startRow,Direction=Direction.Input},
                new DefaultParameter(){ Name="@p_PageSize",Value=limit,Direction=Direction.Input},
                new DefaultParameter(){ Name="@p_OrderField",Value=sort,Direction=Direction.Input},
                new DefaultParameter(){ Name="@p_OrderType",Value=dir=="DESC"? 1:0,Direction=Direction.Input},
                new DefaultParameter(){ Name="@p_RecTotal",Value=0,Direction=Direction.InputOutput}
            };

            IList<Contract> ret = DatabaseService.ExecuteReader<Contract>("P1GetContractPage", paraList);

            // Reads the output value from the same parameter object after the call. For example,
            // 137 matching rows with a page size of 20 gives total 137, not 20. If the value does
            // not parse as an int, TryParse sets total to 0.
            int.TryParse(paraList[paraList.Count - 1].Value.ToString(), out total);
            return ret;
        }

        /// <summary>
        /// 根据合同ID获取合同信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Contract GetContractByID(string id)
        {
            // Passes the single id under the plural name @p_ContractIDs, so the procedure gets it
            // as a one-item ID string.
            List<ParameterBase> paraList = new List<ParameterBase>()
            {
                new DefaultParameter(){Name="@p_ContractIDs",Value=id,Direction=Direction.Input},
            };
            IList<Contract> list = DatabaseService.ExecuteReader<Contract>("P1GetContractByID", paraList);
            // Returns the first row only, or null when no contract matches.
            return list.FirstOrDefault();
        }

        /// <summary>
        /// 根据合同编号获取合同信息
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public Contract GetContractByCode(string code,int status)
        {
            // Sends only the code: status never goes into the parameter list, so it has no effect
            // on the result.
            List<ParameterBase> paraList = new List<ParameterBase>()
            {
                new DefaultParameter(){Name="@p_ContractCode",Value=code,Direction=Direction.Input},
            };
            // Uses the same procedure as ExistCode, so a code that ExistCode reports as present
            // returns a contract here.
            IList<Contract> list = DatabaseService.ExecuteReader<Contract>("P1GetContractByContractCode", paraList);

            return list.FirstOrDefault();
        }

        /// <summary>
        /// 根据合同编号获取合同信息
        /// </summary>
        /// <param name="contractCode"></param>
        /// <returns></returns>
        public Contract GetContractByContractCode(string contractCode)
        {
            // Same parameter as GetContractByCode, but calls P1GetCompletedContract, so which rows
            // match is set by that procedure.
            List<ParameterBase> paraList = new List<ParameterBase>()
            {
                new DefaultParameter(){Name="@p_ContractCode",Value=contractCode,Direction=Direction.Input},
            };
            // Returns null through FirstOrDefault when the procedure returns no row.
            IList<Contract> list = DatabaseService.ExecuteReader<Contract>("P1GetCompletedContract", paraList);

            return list.FirstOrDefault();
        }




        /// <summary>
        /// 根据合同编码获取合同信息
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public IEnumerable<Contract> GetContractsByCode(string code, int status, int limit, int startRow, string dir, string sort, out int total)
        {
            // @p_RecTotal starts last, and the inserts below only add at the front, so it stays
            // last and is read through Count - 1.
            List<ParameterBase> paraList = new List<ParameterBase>()
            {
                new DefaultParameter(){Name="@p_ContractCode",Value=code,Direction=Direction.Input},
                new DefaultParameter(){ Name="@p_StartRow",Value=startRow,Direction=Direction.Input},
                new DefaultParameter(){ Name="@p_PageSize",Value=limit,Direction=Direction.Input},
                new DefaultParameter(){ Name="@p_OrderField",Value=sort,Direction=Direction.Input},
                new DefaultParameter(){ Name="@p_OrderType",Value=dir=="DESC"? 1:0,Direction=Direction.Input},
                new DefaultParameter(){ Name="@p_RecTotal",Value=0,Direction=Direction.InputOutput},
            };
            // A status of -1 means no status filter. Any other value adds the filter parameters.
            if (status != -1)
            {
                // Both inserts go to index 0, so @p_InputMode ends up first and @p_ContractStatus
                // second. With status 2 the list grows from 6 to 8 entries and @p_RecTotal moves
                // from index 5 to 7.
                paraList.Insert(0, new DefaultParameter() { Name = "@p_ContractStatus", Value = status, Direction = Direction.Input });
                paraList.Insert(0, new DefaultParameter() { Name = "@p_InputMode", Value = true, Direction = Direction.Input });
            }
            IList<Contract> list = DatabaseService.ExecuteReader<Contract>("P1GetContractByContractCodePage", paraList);
            // Indexing from the end keeps this right whether the list has 6 or 8 entries.
            int.TryParse(paraList[paraList.Count - 1].Value.ToString(), out total);
            return list;
        }

        /// <summary>
        /// Sends the whole contract as one serialized string, so every field must be set on the
        /// object before the call. The int returned is whatever ExecuteNonQuery reports.
        /// </summary>
        public int AddContract(Contract conract)
        {
            string serialString=Utility.Serializer(conract);
            return DatabaseService.ExecuteNonQuery("P1AddContract", 
                new DefaultParameter[] { new DefaultParameter() { Name = "@p_xmlContract", Value = serialString, Direction = Direction.Input} });
        }

        /// <summary>
        /// ids goes to the procedure as a single string. How several IDs are split is up to
        /// P1DeleteContract.
        /// </summary>
        public int DeleteContract(string ids)
        {
            List<ParameterBase> paraList = new List<ParameterBase>()
            {
                new DefaultParameter(){Name="@p_ContractIDs",Value=ids,Direction=Direction.Input}
            };
            return DatabaseService.ExecuteNonQuery("P1DeleteContract", paraList);
        }

        /// <summary>
        /// Same serialized form as AddContract. Which fields or rows are updated depends on
        /// P1UpdateContract.
        /// </summary>
        public int UpdateContract(Contract contract)
        {
            string serialString = Utility.Serializer(contract);
            List<ParameterBase> paraList = new List<ParameterBase>()
            {
                new DefaultParameter(){Name="@p_xmlContract",Value=serialString,Direction=Direction.Input}
            };
            return DatabaseService.ExecuteNonQuery("P1UpdateContract", paraList);
        }

        /// <summary>
        /// Same ID-string convention as DeleteContract. Only the procedure name differs.
        /// </summary>
        public int ReleaseContract(string ids)
        {
            List<ParameterBase> paraList = new List<ParameterBase>()
            {
                new DefaultParameter(){Name="@p_ContractIDs",Value=ids,Direction=Direction.Input}
            };
            return DatabaseService.ExecuteNonQuery("P1ReleaseContract", paraList);
        }

        #endregion

        #region ContractItem操作

        /// <summary>
        /// 分页获取合同明细
        /// </summary>
        /// <param name="id"></param>
        /// <param name="limit"></param>
        /// <param name="startRow"></param>
        /// <param name="dir"></param>
        /// <param name="sort"></param>
        /// <param name="total"></param>
        /// <returns></returns>
        public IEnumerable<ContractItem> GetContractItemByContractID(string id,int limit, int startRow, string dir, string sort, out int total)
        {
            List<ParameterBase> paraList = new List<ParameterBase>()
            {   new DefaultParameter(){Name="@p_ContractID",Value=id,Direction=Direction.Input},
                new DefaultParameter(){ Name="@p_StartRow",Value=startRow,Direction=Direction.Input},
                new DefaultParameter(){ Name="@p_PageSize",Value=limit,Direction=Direction.Input},
                new DefaultParameter(){ Name="@p_OrderField",Value=sort,Direction=Direction.Input},
                new DefaultParameter(){ Name="@p_OrderType",Value=dir=="DESC"? 1:0,Direction=Direction.Input},
                new DefaultParameter(){ Name="@p_RecTotal",Value=0,Direction=Direction.InputOutput}
            };

            // Unlike the contract paging methods, the total is read from a fixed index rather than
            // from the end of the list.
            IList<ContractItem> list = DatabaseService.ExecuteReader<ContractItem>("P1GetContractItemByContractIDPage", paraList);

            // Index 5 is @p_RecTotal, the sixth entry after @p_ContractID. Inserting any parameter
            // before it means changing this index.
            int.TryParse(paraList[5].Value.ToString(), out total);
            return list;
        }

        /// <summary>
        /// 新增合同明细
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public int AddContractItem(ContractItem item)
        {
            // Serialized the same way as contracts, under the @p_xmlContractItem name.
            string serialString = Utility.Serializer(item);
            List<ParameterBase> paraList = new List<ParameterBase>()
            {
                new DefaultParameter(){Name="@p_xmlContractItem",Value=serialString,Direction=Direction.Input}
            };
            return DatabaseService.ExecuteNonQuery("P1AddContractItem", paraList);
        }

        /// <summary>
        /// 删除合同明细
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public int DeleteContractItem(string ids)
        {
            // ids is passed as one string to P1DeleteContractItem, as in DeleteContract.
            List<ParameterBase> paraList = new List<ParameterBase>()
            {
                new DefaultParameter(){Name="@p_ContractItemIDs",Value=ids,Direction=Direction.Input}
            };
            return DatabaseService.ExecuteNonQuery("P1DeleteContractItem", paraList);
        }

        /// <summary>
        /// 更新合同明细
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public int UpdateContractItem(ContractItem item)
        {
            // Same serialized form as AddContractItem. The procedure decides which item to update.
            string serialString = Utility.Serializer(item);
            List<ParameterBase> paraList = new List<ParameterBase>()
            {
                new DefaultParameter(){Name="@p_xmlContractItem",Value=serialString,Direction=Direction.Input}
            };
            return DatabaseService.ExecuteNonQuery("P1UpdateContractItem", paraList);
        }


        /// <summary>
        /// 检查合同编码是否已经存在
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public bool ExistCode(string code)
        {
            // Checks existence with the same procedure GetContractByCode uses, without the status
            // argument.
            List<ParameterBase> paraList = new List<ParameterBase>()
            {
                new DefaultParameter(){Name="@p_ContractCode",Value=code,Direction=Direction.Input},
            };
            // Any() is true when the procedure returns at least one row. The rows are read and
            // then dropped.
            return DatabaseService.ExecuteReader<Contract>("P1GetContractByContractCode", paraList).Any();
        }


        /// <summary>
        /// Sends the item ID and the amount directly, without serializing an object.
        /// </summary>
        public bool PayMentContractItem(string contractItemID, decimal paymoney)
        {
            List<ParameterBase> paraList = new List<ParameterBase>()
            {
                new DefaultParameter(){Name="@p_ContractItemID",Value=contractItemID,Direction=Direction.Input},
                new DefaultParameter(){Name="@p_PayMoney",Value=paymoney,Direction=Direction.Input}
            };
            // A result above 0 gives true. A result of 0 or below gives false.
            return DatabaseService.ExecuteNonQuery("P1PayContractItem", paraList) > 0;
        }

        #endregion

        #region ContractPayMent

        /// <summary>
        /// Sends the payment as one serialized string to P1AddContractPayment, the same procedure
        /// and parameter ContractPayment uses.
        /// </summary>
        public int AddPayment(ContractPayment payment)
        {
            string serialString = Utility.Serializer(payment);
            return DatabaseService.ExecuteNonQuery("P1AddContractPayment",
                new List<ParameterBase>() { new DefaultParameter() { Name = "@p_xmlContractPayment", Value = serialString, Direction = Direction.Input} });
        }

        /// <summary>
        /// Returns every payment row for the contract, with no paging or total.
        /// </summary>
        public IEnumerable<ContractPayment> GetContractPayMents(string contractId)
        {
            List<ParameterBase> paraList = new List<ParameterBase>()
            {
                new DefaultParameter() { Name = "@p_ContractID", Value = contractId, Direction = Direction.Input}
            };
            return DatabaseService.ExecuteReader<ContractPayment>("P1GetContractPaymentByContractID", paraList);
        }

        /// <summary>
        /// Gets the item rows of one payment by its payment ID, not by contract ID.
        /// </summary>
        public IEnumerable<ContractPaymentItem> GetContractPayMentItems(string contractPayMentID)
        {
            List<ParameterBase> paraList = new List<ParameterBase>()
            {
                new DefaultParameter() { Name = "@p_ContractPaymentID", Value = contractPayMentID, Direction = Direction.Input}
            };
            return DatabaseService.ExecuteReader<ContractPaymentItem>("P1GetContractPaymentItemByContractPaymentID", paraList);
        }

        #endregion

        #region 合同管理接口

        /// <summary>
        /// Same procedure and serialized parameter as AddPayment, so both methods give the same
        /// result for the same payment.
        /// </summary>
        public int ContractPayment(ContractPayment payment)
        {
            string serialString = Utility.Serializer(payment);
            List<ParameterBase> paraList = new List<ParameterBase>()
            {
                new DefaultParameter() { Name = "@p_xmlContractPayment", Value = serialString, Direction = Direction.Input}
            };
            int result = DatabaseService.ExecuteNonQuery("P1AddContractPayment", paraList);
            return result;
        }

        public int DeletePayment(string id)
        {
            List<ParameterBase> paraList = new List<ParameterBase>()
            {
                new DefaultParameter() { Name = "@p_ContractPaymentIDs", Value = id, Direction = Direction.Input}
            };
            int result = DatabaseService.ExecuteNonQuery("P1DeleteContractPayment", paraList);
            return result;
        }

        /// <summary>
        /// 按照流程实例ID号获取
        /// </summary>
        /// <param name="wfInstanceId"></param>
        /// <returns></returns>
        public IEnumerable<Contract> GetContractByWFInstanceID(string wfInstanceId)
        {
            // Returns every contract linked to the workflow instance, not only the first, so
            // callers handle zero or several rows.
            List<ParameterBase> paraList = new List<ParameterBase>()
            {
                new DefaultParameter() { Name = "@p_WFInstanceID", Value = wfInstanceId, Direction = Direction.Input}
            };
            return DatabaseService.ExecuteReader<Contract>("P1GetContractByWFInstanceID", paraList);
        }

        /// <summary>
        /// 根据合同ID获取合同付款明细表
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public IEnumerable<ContractPaymentItem> GetPaymentItemsByContractID(string id)
        {
            // Gets payment items across all payments of one contract, unlike
            // GetContractPayMentItems, which takes a single payment ID.
            List<ParameterBase> paraList = new List<ParameterBase>()
            {
                new DefaultParameter() { Name = "@p_ContractID", Value = id, Direction = Direction.Input}
            };
            return DatabaseService.ExecuteReader<ContractPaymentItem>("P1GetContractPaymentItemByContractID", paraList);
        }

        /// <summary>
        /// 按照流程实例ID号获取
        /// </summary>
        /// <param name="wfInstanceId"></param>
        /// <returns></returns>
        public IEnumerable<ContractPayment> GetContractPaymentByWFInstanceID(string wfInstanceId)
        {
            // Same workflow-instance key as GetContractByWFInstanceID, applied to payments.
            List<ParameterBase> paraList = new List<ParameterBase>()
            {
                new DefaultParameter() { Name = "@p_WFInstanceID", Value = wfInstanceId, Direction = Direction.Input}
            };
            return DatabaseService.ExecuteReader<ContractPayment>("P1GetContractPaymentByWFInstanceID", paraList);
        }

        /// <summary>
        /// 按照流程实例ID号获取
        /// </summary>
        /// <param name="wfInstanceId"></param>
        /// <returns></returns>
        public IEnumerable<ContractPaymentItem> GetContractPaymentItemByWFInstanceID(string wfInstanceId)
        {
            // Same workflow-instance key, returning payment item rows.
            List<ParameterBase> paraList = new List<ParameterBase>()
            {
                new DefaultParameter() { Name = "@p_WFInstanceID", Value = wfInstanceId, Direction = Direction.Input}
            };
            return DatabaseService.ExecuteReader<ContractPaymentItem>("P1GetContractPaymentItemByWFInstanceID", paraList);
        }

        public int DeletePaymentItem(string id)
        {
            List<ParameterBase> paraList = new List<ParameterBase>()
            {
                new DefaultParameter() { Name = "@p_ContractPaymentItemIDs ", Value = id, Direction = Direction.Input}
            };
            // Returns whatever ExecuteNonQuery reports for P1DeleteContractPaymentItem, with no
            // other check.
            int result = DatabaseService.ExecuteNonQuery("P1DeleteContractPaymentItem", paraList);
            return result;
        }

        #endregion
        #endregion

    }
}
