/*
 * Writes one contract header with a single detail line through the RENREVANService singleton, then
 * reads the header back by its id and prints every column that is not DBNull. Both records carry
 * the same generated GUID as ContractID. That GUID ties the detail to its header and is the key
 * for the read afterwards. The process exits with 0 on success, and with 1 as soon as the save or
 * the read reports failure, after writing the service's msg to standard error.
 */
using System;
using System.Data;
using JalriMex.BPM.DataAccess.Common;
using LORROVAN.Manager;
using LORROVAN.Model;

namespace LorrovanExample
{
    /// <summary>
    /// 示例程序：经 RENREVANService 保存一份合同（主表和一行明细），再读回主表并打印。
    /// 参数：合同名称（可省略）。
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string contractId = Guid.NewGuid().ToString();
            CYContract contract = new CYContract
            {
                ContractID = contractId,
                ContractNumber = "HT-" + DateTime.Now.ToString("yyyyMMddHHmmss") + "-" + contractId.Substring(0, 4),
                ContractName = args.Length > 0 ? args[0] : "示例合同",
                ContractStatus = "0",
                IsReceiving = true,
                IsValid = true,
                IsPrimary = true,
                ContractAmountMoney = 120000m,
                SignCustName = "示例客户",
                SignedDT = DateTime.Today,
                CreateDT = DateTime.Now
            };
            CYContractDtl line = new CYContractDtl
            {
                ContractDtlID = Guid.NewGuid().ToString(),
                ContractID = contractId,
                ContractDtlYear = DateTime.Today.Year,
                ReceivingDT = DateTime.Today,
                ContractDtlMoney = 120000m
            };

            RENREVANService service = RENREVANService.Instance;
            ResponseMsg saved = service.SaveContractInfo(Utility.Serializer(contract), Utility.Serializer<CYContractDtl>(new[] { line }));
            if (!saved.success)
            {
                Console.Error.WriteLine("保存失败: " + saved.msg);
                return 1;
            }

            ResponseMsg<DataTable> read = service.GetContractPrimaryInfo(contractId);
            // The || stops at an unsuccessful result before Data is touched, and an empty table
            // also counts as failure because Rows[0] below needs a row.
            if (!read.success || read.Data.Rows.Count == 0)
            {
                Console.Error.WriteLine("读取失败: " + read.msg);
                return 1;
            }
            DataRow row = read.Data.Rows[0];
            foreach (DataColumn column in read.Data.Columns)
            {
                if (row[column] != DBNull.Value)
                {
                    Console.WriteLine("{0}: {1}", column.ColumnName, row[column]);
                }
            }
            return 0;
        }
    }
}
