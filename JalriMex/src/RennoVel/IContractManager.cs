/*
 * Declares the contract service contract. It covers paged listing and lookup of contracts, their
 * items and their payments, plus add, update, delete and release calls that return int. It also
 * covers lookups by workflow instance ID that return wrapper types.
 */
using System.Collections.Generic;
using JalriMex.ObjectBase;
using JalriMex.BPMObjectWrapper;
using JalriMex.BPMObject;
using JalriMex.Service.Utility;

namespace JalriMex.RennoVel
{
    public interface IContractManager
    {
        /// <summary>
        /// In this paged query, limit and startRow select the page and dir and sort give the
        /// ordering; total comes back through the out parameter alongside the page.
        /// </summary>
        IEnumerable<Contract> GetPageContracts(int limit, int startRow, string dir, string sort, out int total);
        Contract GetContractByID(string id);
        Contract GetContractByCode(string code, int status);
        Contract GetContractByContractCode(string contractCode);
        IEnumerable<Contract> GetContractsByCode(string code, int status, int limit, int startRow, string dir, string sort, out int total);
        bool ExistCode(string code);
        int AddContract(Contract conract);
        /// <summary>
        /// Takes ids as one string rather than as a collection.
        /// </summary>
        int DeleteContract(string ids);
        int UpdateContract(Contract contract);
        int ReleaseContract(string ids);

        IEnumerable<ContractItem> GetContractItemByContractID(string id, int limit, int startRow, string dir, string sort, out int total);
        int AddContractItem(ContractItem item);
        int DeleteContractItem(string ids);
        int UpdateContractItem(ContractItem item);

        IEnumerable<ContractWrapper> GetContractByWFInstanceID(string wfInstanceId);

        /// <summary>
        /// Unlike the other item operations, this one returns bool and takes the payment amount as
        /// a decimal.
        /// </summary>
        bool PayMentContractItem(string contractItemID, decimal paymoney);
        //合同付款
        int AddPayment(ContractPayment payment);
        IEnumerable<ContractPayment> GetContractPayMents(string contractId);
        IEnumerable<ContractPaymentItem> GetContractPayMentItems(string contractPayMentID);
        /// <summary>
        /// Shares its name with the ContractPayment type it takes as its argument.
        /// </summary>
        int ContractPayment(ContractPayment payment);
        int DeletePayment(string id);
        int DeletePaymentItem(string id);


        IEnumerable<ContractPaymentWrapper> GetContractPaymentByWFInstanceID(string wfInstanceId);
        IEnumerable<ContractPaymentItemWrapper> GetContractPaymentItemByWFInstanceID(string wfInstanceId);

        IEnumerable<ContractPaymentItem> GetPaymentItemsByContractID(string id);
    }
}
