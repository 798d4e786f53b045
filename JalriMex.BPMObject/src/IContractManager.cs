using System.Collections.Generic;

namespace JalriMex.BPMObject
{
    /// <summary>
    /// 合同管理
    /// </summary>
    public interface IContractManager
    {
        /// <summary>
        /// 分页查询合同
        /// </summary>
        /// <param name="limit"></param>
        /// <param name="startRow"></param>
        /// <param name="dir"></param>
        /// <param name="sort"></param>
        /// <param name="total"></param>
        /// <returns></returns>
        IEnumerable<Contract> GetPageContracts(int limit, int startRow, string dir, string sort, out int total);

        /// <summary>
        /// 根据合同ID查询合同
        /// </summary>
        /// <param name="id">合同ID</param>
        /// <returns>返回查询结果</returns>
        Contract GetContractByID(string id);
        
        /// <summary>
        /// 根据合同编码查询合同
        /// </summary>
        /// <param name="code">合同编码</param>
        /// <returns>返回查询结果</returns>
        Contract GetContractByCode(string code, int status);

        /// <summary>
        /// 根据合同编码查询合同
        /// </summary>
        /// <param name="contractCode">合同编号</param>
        /// <returns>返回查询结果</returns>
        Contract GetContractByContractCode(string contractCode);

        /// <summary>
        /// 根据合同编码查询合同（分页）
        /// </summary>
        /// <param name="code">合同编码</param>
        /// <param name="limit"></param>
        /// <param name="startRow"></param>
        /// <param name="dir"></param>
        /// <param name="sort"></param>
        /// <param name="total"></param>
        /// <returns>返回查询结果</returns>
        IEnumerable<Contract> GetContractsByCode(string code, int status, int limit, int startRow, string dir, string sort, out int total);

        /// <summary>
        /// 判断合同编码是否存在
        /// </summary>
        /// <param name="code">合同编码</param>
        /// <returns>返回查询结果</returns>
        bool ExistCode(string code);

        /// <summary>
        /// 添加合同
        /// </summary>
        /// <param name="conract"></param>
        /// <returns></returns>
        int AddContract(Contract conract);

        /// <summary>
        /// 删除合同
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        int DeleteContract(string ids);
  
        /// <summary>
        /// 修改合同
        /// </summary>
        /// <param name="contract"></param>
        /// <returns></returns>
        int UpdateContract(Contract contract);

        /// <summary>
        /// 发布合同
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        int ReleaseContract(string ids);

        /// <summary>
        /// 查询合同条目
        /// </summary>
        /// <param name="id"></param>
        /// <param name="limit"></param>
        /// <param name="startRow"></param>
        /// <param name="dir"></param>
        /// <param name="sort"></param>
        /// <param name="total"></param>
        /// <returns></returns>
        IEnumerable<ContractItem> GetContractItemByContractID(string id, int limit, int startRow, string dir, string sort, out int total);

        /// <summary>
        /// 添加合同条目
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        int AddContractItem(ContractItem item);

        /// <summary>
        /// 删除合同条目
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        int DeleteContractItem(string ids);

        /// <summary>
        /// 修改合同条目
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        int UpdateContractItem(ContractItem item);

        /// <summary>
        /// 合同付款
        /// </summary>
        /// <param name="contractItemID">合同条目ID</param>
        /// <param name="paymoney">付款金额</param>
        /// <returns></returns>
        bool PayMentContractItem(string contractItemID, decimal paymoney);

        /// <summary>
        /// 添加合同付款
        /// </summary>
        /// <param name="payment"></param>
        /// <returns></returns>
        int AddPayment(ContractPayment payment); 

        /// <summary>
        /// 查询合同付款记录
        /// </summary>
        /// <param name="contractId"></param>
        /// <returns></returns>
        IEnumerable<ContractPayment> GetContractPayMents(string contractId);

        /// <summary>
        /// 查询付款条目
        /// </summary>
        /// <param name="contractPayMentID"></param>
        /// <returns></returns>
        IEnumerable<ContractPaymentItem> GetContractPayMentItems(string contractPayMentID);

        /// <summary>
        /// 合同支付
        /// </summary>
        /// <returns></returns>
        int ContractPayment(ContractPayment payment);

        /// <summary>
        /// 删除合同支付
        /// </summary>
        /// <param name="id">合同支付ID</param>
        /// <returns></returns>
        int DeletePayment(string id);

        /// <summary>
        /// 删除合同支付条目
        /// </summary>
        /// <param name="id">支付条目ID</param>
        /// <returns></returns>
        int DeletePaymentItem(string id);

        /// <summary>
        /// 根据工作流实例ID取合同档案
        /// </summary>
        /// <param name="wfInstanceId">工作流实例ID</param>
        /// <returns></returns>
        IEnumerable<Contract> GetContractByWFInstanceID(string wfInstanceId);

        /// <summary>
        /// 根据工作流实例ID获取支付合同档案实体信息
        /// </summary>
        /// <param name="wfInstanceId">工作流实例ID</param>
        /// <returns></returns>
        IEnumerable<ContractPayment> GetContractPaymentByWFInstanceID(string wfInstanceId);

        /// <summary>
        /// 根据工作流实例ID获取支付合同档案实体条目信息
        /// </summary>
        /// <param name="wfInstanceId">工作流实例ID</param>
        /// <returns></returns>
        IEnumerable<ContractPaymentItem> GetContractPaymentItemByWFInstanceID(string wfInstanceId);

        /// <summary>
        /// 通过合同Id得到付款金额
        /// </summary>
        /// <param name="id">合同Id</param>
        /// <returns></returns>
        IEnumerable<ContractPaymentItem> GetPaymentItemsByContractID(string id);
    }
}
