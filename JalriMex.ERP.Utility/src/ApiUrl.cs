/*
 * Holds the relative request paths for back-end service operations, one public static readonly
 * string per operation, each written as "/Service/Action". Fields are grouped by service, and
 * several groups repeat the same set of action names with only the service segment changed.
 * Because the fields are readonly rather than const, other assemblies read the text at run time
 * instead of copying it in at compile time, so editing a path here takes effect without rebuilding
 * its callers.
 */
namespace JalriMex.ERP.Utility
{
    public static class ApiUrl
    {
        /// <summary>
        /// The login path is under AccountService, while the three registration and lookup paths
        /// after it all use SystemService.
        /// </summary>
        public static readonly string SSOLogin = "/AccountService/ThirdLogin";
        public static readonly string LszdRegister = "/SystemService/LszdRegister";        
        public static readonly string GetPosLszd = "/SystemService/GetPosLszd";
        public static readonly string ShopRegister = "/SystemService/ShopRegister";

        /// <summary>
        /// ProcedureQuery and ProcedureOutQuery are separate BusinessService actions; both fields
        /// are plain strings, so choosing the wrong one still compiles and simply calls the other
        /// endpoint.
        /// </summary>
        public static readonly string BusinessService_ProcedureQuery = "/BusinessService/ProcedureQuery";
        public static readonly string BusinessService_ProcedureOutQuery = "/BusinessService/ProcedureOutQuery";
        public static readonly string ExchangeService_Get = "/ExchangeService/Get";
        public static readonly string GetShopspBynlast = "/ShopspService/GetShopspBynlast";
        public static readonly string UploadFilesWithTokenAPI = "/Utility/UploadFilesWithTokenAPI";

        public static readonly string CreateBarcodeAndBm = "/ShopspService/CreateBarcodeAndBm";

        /// <summary>
        /// CreateBarcode exists on both ShopspService and MircoSpService; these two fields differ
        /// only in the service segment, so the field a caller picks decides which service handles
        /// the request.
        /// </summary>
        public static readonly string CreateBarcode = "/ShopspService/CreateBarcode";
        public static readonly string CreateBarcodeFromMirco = "/MircoSpService/CreateBarcode";        
        public static readonly string GetShopspByBarcode = "/ShopspService/GetShopspByBarcode";
        /// <summary>
        /// Despite the Shopsp prefix in their names, the add, modify, delete, unit and category
        /// fields here point at MircoSpService, and only MultAddShopsp points at ShopspService.
        /// </summary>
        public static readonly string ShopspAdd = "/MircoSpService/AddSp";
        public static readonly string ShopspModify = "/MircoSpService/UpdateSp";
        public static readonly string MultAddShopsp = "/ShopspService/AddShopSpBatchNew";
        public static readonly string ShopspDelete = "/MircoSpService/DelSp";
        public static readonly string ShopspDwAdd = "/MircoSpService/AddDw";
        public static readonly string ShopspDwDelete = "/MircoSpService/DeleteDw";
        public static readonly string ShopspFlAdd = "/MircoSpService/UpdateSpflTree";
        public static readonly string ShopspFlDelete = "/MircoSpService/DeleteSpflTree";

        public static readonly string GysShopspDJ = "/MircoGysDjService/GetGysDJList";
        /// <summary>
        /// The field name suggests ShopspService, but the path is under AppSp; the same Sptj action
        /// also appears under MircoSpService further down.
        /// </summary>
        public static readonly string ShopspService_UpdateShopSpPrice = "/AppSp/Sptj";

        // 销售管理->商品管理
        public static readonly string BusinessService_GetSptjList = "/BusinessService/GetSptjList";
        public static readonly string BusinessService_GetShopSpTjList = "/BusinessService/GetShopSpTjList";
        public static readonly string MircoSpService_GetOneSptjData = "/MircoSpService/GetOneSptjData";
        public static readonly string MircoSpService_Sptj = "/MircoSpService/Sptj";

        /// <summary>
        /// The text is identical to MircoJhService_CreateDH, so despite the MircoSpService prefix
        /// in its name, this field reaches the MircoJhService endpoint.
        /// </summary>
        public static readonly string MircoSpService_CreateDH = "/MircoJhService/CreateDH";

        public static readonly string MircoGysService_AddGys = "/MircoGysService/AddGys";
        public static readonly string MircoGysService_EditGys = "/MircoGysService/EditGys";
        public static readonly string MircoGysService_DelGys = "/MircoGysService/DelGys";
        public static readonly string MircoGysService_GetGysflListData = "/MircoGysService/GetGysflListData";

        /// <summary>
        /// The Dh, Th and Pssq groups share the action names list, detail, add, edit, delete, stop
        /// and Sh, differing in the service segment and entity suffix; the create action is spelled
        /// CreateDh for Dh and Th but CreateDH for Pssq.
        /// </summary>
        public static readonly string MircoDhService_CreateDh = "/MircoDhService/CreateDh";
        public static readonly string MircoDhService_GetDhListData = "/MircoDhService/GetDhListData";
        public static readonly string MircoDhService_GetDhDetailData = "/MircoDhService/GetDhDetailData";
        public static readonly string MircoDhService_AddDh = "/MircoDhService/AddDh";
        public static readonly string MircoDhService_EditDh = "/MircoDhService/EditDh";
        public static readonly string MircoDhService_DelDh = "/MircoDhService/DelDh";
        public static readonly string MircoDhService_StopDh = "/MircoDhService/StopDh";
        public static readonly string MircoDhService_ShDh = "/MircoDhService/ShDh";
        
        public static readonly string MircoJhService_CreateDH = "/MircoJhService/CreateDH";
        public static readonly string BusinessService_PurchaseReceipt = "/BusinessService/PurchaseReceipt"; //采购收货和新增采购退货用这个路径
        public static readonly string MircoJhService_ModifyPurchaseReceipt = "/MircoJhService/AddJh";         //编辑采购收货和退货
        public static readonly string MircoJhService_ShJhPurchaseReceipt = "/MircoJhService/ShJh";              //采购收货和退货审核
        public static readonly string MircoJhService_StopJhPurchaseReceipt = "/MircoJhService/StopJh";         //删除收货和退货订单

        public static readonly string BusinessService_AddCgTh = "/BusinessService/AddCgTh";

        /// <summary>
        /// Both Cg order fields are named with a MircoJhService prefix, yet their paths are under
        /// MircoDhService.
        /// </summary>
        public static readonly string MircoJhService_CgOrderSearch = "/MircoDhService/Search";                 //采购订单界面，顶部显示的搜索列表
        public static readonly string MircoJhService_CgOrderDetail = "/MircoDhService/GetDhDetailList";        //采购订单列表详细列表
        public static readonly string MircoThService_CreateDh = "/MircoThService/CreateDh";
        public static readonly string MircoThService_GetThListData = "/MircoThService/GetThListData";
        public static readonly string MircoThService_GetThDetailData = "/MircoThService/GetThDetailData";
        public static readonly string MircoThService_AddTh = "/MircoThService/AddTh";
        public static readonly string MircoThService_EditTh = "/MircoThService/EditTh";
        public static readonly string MircoThService_DelTh = "/MircoThService/DelTh";
        public static readonly string MircoThService_StopTh = "/MircoThService/StopTh";
        public static readonly string MircoThService_ShTh = "/MircoThService/ShTh";

        /// <summary>
        /// These BusinessService sale actions have no matching edit, delete or review paths in this
        /// class.
        /// </summary>
        public static readonly string BusinessService_AddSaleOrder = "/BusinessService/AddSaleOrder";
        public static readonly string BusinessService_GetSpKc_SaleData = "/BusinessService/GetSpKc_SaleData";

        public static readonly string MircoPssqService_CreateDh = "/MircoPssqService/CreateDH";
        public static readonly string MircoPssqService_GetPssqListData = "/MircoPssqService/GetPssqListData";
        public static readonly string MircoPssqService_GetPssqDetailData = "/MircoPssqService/GetPssqDetailData";
        public static readonly string MircoPssqService_AddPssq = "/MircoPssqService/AddPssq";
        public static readonly string MircoPssqService_EditPssq = "/MircoPssqService/EditPssq";
        public static readonly string MircoPssqService_DelPssq = "/MircoPssqService/DelPssq";
        public static readonly string MircoPssqService_StopPssq = "/MircoPssqService/StopPssq";
        public static readonly string MircoPssqService_ShPssq = "/MircoPssqService/ShPssq";
        /// <summary>
        /// CopyPssq has no counterpart in the Dh or Th groups.
        /// </summary>
        public static readonly string MircoPssqService_CopyPssq = "/MircoPssqService/CopyPssq";
    }
}
