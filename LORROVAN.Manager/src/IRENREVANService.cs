/*
 * Declares the service contract callers use for contracts, budgets, vehicles, form templates,
 * references, object models and voucher accounts. Each member is a single request that takes plain
 * values, XML strings, untyped dictionaries or model objects. Results come back in mixed shapes: a
 * bare DataTable or DataSet, typed sequences, ResponseMsg or CYResponse wrappers, bool, or out
 * parameters. Each caller must therefore check the outcome in whatever way its member's return
 * type allows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LORROVAN.Model;
using JalriMex.AuthorizationObject;
using JalriMex.FormObject;
using JalriMex.FormObject_V2;
using System.Collections;
using JalriMex.ObjectBase;

namespace LORROVAN.Manager
{
    /// <summary>
    /// RENREVANService implements this contract as a partial class. The account and voucher-entry
    /// members at the end are backed by stored-procedure reads.
    /// </summary>
    public interface IRENREVANService
    {
        #region 基础测试接口
        /// <summary>
        /// 测试接口
        /// </summary>
        /// <param name="msg">hello</param>
        /// <returns>hello,xxx</returns>
        string HelloWord(string msg);
        #endregion
        bool IsContractNumberExist(string ContractNumber, string ContractID);
        /// <summary>
        /// isReceiving is a string rather than a bool, and timestamp is an int, so the contract
        /// itself places no limit on their values.
        /// </summary>
        DataSet GetContract(string departID, string contractID, int timestamp, string isReceiving);
        /// <summary>
        /// The name is fully qualified because both JalriMex.FormObject and JalriMex.FormObject_V2 are
        /// imported, and each defines FormTemplateItem. type may be omitted and then defaults to
        /// null.
        /// </summary>
        IEnumerable<JalriMex.FormObject.FormTemplateItem> GetFormtemplateItemByFormInsId(string formInsId, string typeId, IdentityType? type = null);
        IEnumerable<CYOrg> GetDepartByLegalOrgIdAndUserId(string orgId, string userId, int orgSort);
        DataTable GetApplyNumberInfo(string departId, ApplyType type);
        DataTable GetEntertainmentFormInfo(string currentFormId, string applyFormId);
        /// <summary>
        /// Unlike GetContractBillInfo and GetContractFormInfo, which return a bare DataTable, this
        /// wraps the table in ResponseMsg, so the caller must unwrap it.
        /// </summary>
        ResponseMsg<DataTable> GetContractPrimaryInfo(string contractId);
        IEnumerable<CYContractDtl> GetContractDetailsInfo(string contractId);
        /// <summary>
        /// The contract header and its detail rows travel as two separate XML strings in one call;
        /// this signature does not fix the XML layout.
        /// </summary>
        ResponseMsg SaveContractInfo(string primaryXml, string detailsXml);
        ResponseMsg UpdateContractPrimaryInfo(string xml);
        /// <summary>
        /// Ids are passed as one string rather than a collection, here and in the other delete
        /// members. Any list of ids must be packed into that string in the form the implementation
        /// expects.
        /// </summary>
        ResponseMsg DeleteContractPrimaryInfo(string contractIds);
        ResponseMsg DeleteContractDetailsInfo(string contractDtlIds);
        /// <summary>
        /// Hashtable is non-generic, so key names and value types are not checked at compile time.
        /// </summary>
        ResponseMsg<DataTable> GetContractList(Hashtable parameters);
        ResponseMsg<DataTable> GetGsCustomerList(string userOrOrgId, string pId, string keyWords, string wfInsId);
        /// <summary>
        /// When orgSort is omitted it defaults to OrgNature.法人单位.
        /// </summary>
        CYOrg GetParentOrg(string orgId, OrgNature orgSort = OrgNature.法人单位);
        DataTable GetGSAssItem(int year, string orgId, string assItemPId, string AsstSortNO);
        DataTable GetContractBillInfo(string contractId);
        ResponseMsg SaveContractBillInfo(string xml);
        ResponseMsg DeleteContractBillInfo(string billIds);
        DataTable GetContractFormInfo(string contractId);
        /// <summary>
        /// The result is an array of tables whose count and order the signature does not state.
        /// SaveContractSettleBillInfo takes the bill and its details back as two strings.
        /// </summary>
        DataTable[] GetContractSettleBillInfo(string wfInstanceId);
        ResponseMsg SaveContractSettleBillInfo(string contractBill, string billDetails);
        ResponseMsg DeleteContractSettleBillDetails(string detailIds);
        DataTable GSBankAssist(string orgId, string date);
        /// <summary>
        /// orgId is optional and defaults to null. The name is qualified because BudgetValue is
        /// looked up in JalriMex.FormObject.
        /// </summary>
        IEnumerable<JalriMex.FormObject.BudgetValue> GetBudgetFiscalYearOrgBudgetIndicators(int year, string orgId = null);
        string GetBudgetTaskId(int year);
        /// <summary>
        /// The period is given as DateTime here, while the vehicle members take dates as strings.
        /// orgIds packs the organisations into one string.
        /// </summary>
        ResponseMsg<DataTable> TravelExpenseSearch(DateTime startDT, DateTime endDT, string orgIds);
        ResponseMsg<DataTable> StaffSalarySearch(DateTime startDT, DateTime endDT, string orgIds);
        ResponseMsg<DataTable> GetUserByDuty(string orgId);
        IEnumerable<CYDuty> GetEmployeeDuties(string employeeId);
        /// <summary>
        /// Returns through two out parameters instead of a value, so callers must declare both.
        /// orgSort is a plain int defaulting to 0, unlike GetParentOrg, which takes the OrgNature
        /// enum.
        /// </summary>
        void GetOrgIdByUserId(string userId, out string orgId, out string orgName, int orgSort = 0);
        string GetOrgFileName_Att(string orgId);
        bool AddToCommonDictItem(IEnumerable<CommonDictItem> dictItems);
        IEnumerable<DictItemEx> GetResourceByResourceTypeIDEx(string resourceTypeId, string pid, string identityId, string formTemplateItemId);
        IEnumerable<TravelRequestInfo> GetTravelRequestCodeByEmployeeId(string employeeId);
        IEnumerable<TravelRequestInfo> GetMeetingAskRequest(string DeptID);
        IEnumerable<MeetingAsk> GetZbhysqWF();
        /// <summary>
        /// A closing flag is typed bool here, int in P1CloseFormUpdate and string in GetCloseForm,
        /// so callers must match each member's type.
        /// </summary>
        bool CloseWorkFlow(string wfInsId, bool isClose);
        IEnumerable<TravelRequestInfo> GetAbroadAskRequest();
        IEnumerable<CostStandardEntity> GetCostStandard(string countryId, string costTypeId);
        IEnumerable<S1Ref_FormRefMain> GetPS1Ref_FormRefMain(string formTemplateID);
        bool PS1Ref_FormRefMainUpdate(S1Ref_FormRefMain s1Ref_FormRefMain);
        bool PS1Ref_FormRefMainDelete(string deleteIDs);
        IEnumerable<S1Ref_RefDefine> GetPS1Ref_RefDefine();
        IEnumerable<S1Ref_FormRefAttr> GetPS1Ref_FormRefAttr_AllRefAttr(string formRefID, string refID);
        /// <summary>
        /// Main and detail attributes are passed as two separate collections in one call, and a
        /// CYResponse rather than a bool carries the outcome.
        /// </summary>
        CYResponse PS1Ref_FormRefAttrUpdate(IEnumerable<S1Ref_FormRefAttr> refFormRefAttrMain, IEnumerable<S1Ref_FormRefAttr> refFormRefAttrDetail);
        IEnumerable<S1RefFormRefParameter> GetS1RefFormRefParameter(string formRefID, string refID);
        CYResponse S1RefFormRefParameterUpdate(S1RefFormRefParameter s1RefFormRefParamter);
        /// <summary>
        /// Takes the FormObject_V2 FormTemplateItem, not the JalriMex.FormObject type returned by
        /// GetFormtemplateItemByFormInsId; the two names resolve to different namespaces.
        /// </summary>
        CYResponse S1RefMainFormRefParameterUpdate(S1RefFormRefParameter s1RefFormRefParamter, JalriMex.FormObject_V2.FormTemplateItem formTemplateItem);
        /// <summary>
        /// bIncludeSys and isEnable are int flags, and isEnable defaults to 0 when omitted.
        /// PS1ObjectAttrGet and PS1GetObjectAllAttr likewise take int flags.
        /// </summary>
        IEnumerable<S1Object> GetPS1Object(string orgID, int bIncludeSys, string selfId, int isEnable = 0);
        bool PS1ObjectUpdate(S1Object s1object);
        bool PS1ObjectDelete(string orgId, string objectId);
        IEnumerable<S1Object_Table> PS1ObjectTableGet(string orgId, string objectId);
        bool PS1ObjectTableUpdate(S1Object_Table objecttable);
        bool PS1ObjectTableDelete(string orgId, string tableId);
        IEnumerable<S1Object_Attribute> PS1ObjectAttrGet(string orgId, string tableId, int Is_refDic);
        bool PS1ObjectAttrUpdate(S1Object_Attribute objectAttr);
        bool PS1ObjectAttrDelete(string orgId, string attrId);
        IEnumerable<AttrType> PS1AttrTypeGet();
        bool CreateObject(string objectID);
        bool ObjectCopy(string oldobjectID, string newobjectID, string newTitleName);
        DataTable GetFormItemGroup(string formTemplateID);
        IEnumerable<S1Object_Attribute> PS1GetObjectAllAttr(string orgId, string objectId, int hasHidden);
        IEnumerable<ObjectGlbBizElemAttr> PS1ObjectGlbBizElemAttrGet(string objectId);
        bool PS1ObjectGlbBizElemAttrUpdate(IEnumerable<ObjectGlbBizElemAttr> objectglbBizAttr);
        CYResponse SetFormItemGroupMappingModel(JalriMex.FormObject_V2.FormItemGroup formItemGroup);
        DataTable GetFormTemplateItmeModelProperty(string formTemplateID, string formTemplateGroupID);
        DataTable GetObjectGlbGroupAttr(string ObjectIDs);
        DataTable GetModelPropertyList(string formTemplateID, string formItemGroupID, string tableID);
        CYResponse SetFormTemplateItemModelProperty(FormTemplateItemChild formTemplateItem);
        /// <summary>
        /// Like GetContractList, this takes a non-generic dictionary, so parameter names and value
        /// types go unchecked at compile time.
        /// </summary>
        CYResponse AddFormTemplate(IDictionary parameters);
        IEnumerable<JalriMex.FormObject_V2.FormTemplateItem> GetFormItemsByFormTemplateId(string formTemplateID);
        IEnumerable<BudgetVerification> CheckFormBudget(IEnumerable<JalriMex.FormObject_V2.FormData> FormDatas);
        BudgetApply GetBudgeInfoByDimension(DimParameter dimParameter);
        IEnumerable<BudgeDim> GetBudgeDim(string budgeIndicatorID);
        IEnumerable<BudgeDimMember> GetBudgeDimMember(string budgeDimID, string pID);
        IEnumerable<BudgeControl> GetBudgeControl(string budgeControlID, string userID, string pOrgID);
        ResponseMsg UpdateBudgeControl(IEnumerable<BudgeControl> budgeControls);
        /// <summary>
        /// budgeYear is a string in these budget members, whereas GetGSAssItem, GetBudgetTaskId and
        /// AssistSetGet take the year as an int.
        /// </summary>
        IEnumerable<BudgeIndicatorEA2> GetBudgeIndicatorEA2S(string pBudgeIndicatorID, string deptID, string budgeYear, string queryDim);
        CYResponse SaveBudgetValue(IEnumerable<BudgetValueEA2> budgetValues, string queryDim);
        CYResponse ClearBudgetValue(string deptID, string budgeYear, string queryDim);
        DataTable GetBudgeDimData(string budgeIndicatorID, string deptID, string budgeYear, string queryDim);
        CYResponse SaveBudgetDimValue(IEnumerable<BudgetDimValue> budgetDimValues, string budgeIndicatorID, string queryDim);
        CYResponse DeleteBudgetDimValue(BudgetDimValue budgetDimValue, string queryDim);
        DataTable GetBudgeBookEA2(string budgeYear, string deptID, string isDim, string pBudgeIndicatorID);
        CYResponse SaveBudgeBookEA2(IEnumerable<BudgeBookEA2> budgeBookEA2s, string isDim);
        CYResponse DeleteBudgeBookEA2Dim(BudgeBookEA2 budgeBookEA2);
        IEnumerable<DutyUserRelation> GetDutyUserRelation(string dutyName, string userID);
        bool DeleteFormTemplateInfo(string FormItemGroupID, string User, string ID);
        DataTable GetBudgetSearch(string UserID, string SummaryBy, string BudgeYear, string BudgeIndicatorID, string DeptID);
        DataTable GetBudgetSearchBy(string UserID, string SummaryBy, string BudgeYear, string BudgeIndicatorID, string DeptID);
        DataTable GetReportOfBudgeSpendSummaryby(string UserID, string SummaryBy, string BudgeYear, string BudgeIndicatorID, string DeptID);
        DataTable GetReportOfBudgeSpendDimSummary(string BudgeYear, string BudgeIndicatorID, string DeptID);
        /// <summary>
        /// Paging takes Size, Page and a separate IsPage bool, while GetCloseForm takes Size and
        /// Page with no such flag.
        /// </summary>
        DataTable GetReportOfBudgeSpendDetail(string DeptID, string BudgeindicatorID, string BudgeYear, string BeginMonth, string EndMonth, string BillType, string BillEmployee, int Size, int Page, bool IsPage);
        DataTable GetReportOfBudgeSpendSummaryByPeriod(string DeptID, string BudgeindicatorID, string BudgeYear);
        DataTable GetCloseForm(string UserID, int Size, int Page, string AppBillNumber, string AppEmployeeName, string BisLineName, string IsClose);
        bool P1CloseFormUpdate(string AppFormInstanceID, string SubmitFormInstanceID, int IsClose);
        DataTable GetP1ReportOfBudgeSpendDimSummary(string BudgeYear, string BudgeIndicatorID, string DeptID, string BeginMonth, string endMonth);
        /// <summary>
        /// The caller supplies both the procedure name and a name-to-value dictionary, so neither
        /// is checked at compile time.
        /// </summary>
        DataTable GetDictItemProc(string procName, Dictionary<string, object> parameters);
        ResponseMsg DeleteMemberById(string detailIds);
        bool MemberUpdate(BudgeDimMember BudgeDimMember);
        IEnumerable<BudgeDimMember> GetP1BudgeDimMember(string BudgeDimID, string OnlyPath);
        IEnumerable<BudgeDimMember> GetBudgeDimMemberByPId(string BudgeDimID, string PID);
        bool TYDeleteProcedureInID(string ProcedureName, string ids);
        /// <summary>
        /// The vehicle members pass dates, flags and months as strings, so the contract does not
        /// enforce their format.
        /// </summary>
        DataTable GetD1VehicleDictGet(string OrgID, string IsContainChild, string IsDispose, string VehicleType);
        DataTable GetP1GetDictItem(string DictSortID, string pID);
        IEnumerable<D1VehicleAllot> GetPD1VehicleAllotGet(string OrgID, string BegDate, string EndDate, string VehicleNo);
        /// <summary>
        /// Each UpdateOrAdd member takes a whole collection and reports a single bool, so the
        /// caller cannot tell from the result which item failed.
        /// </summary>
        bool UpdateOrAddD1VehicleAllot(IEnumerable<D1VehicleAllot> Dtl);
        IEnumerable<D1Vehicle> GetD1Vehicle(string EquippedWay, string OrgID, string BoughtBegDate, string BoughtEndDate, string RegOrgName, string VehicleNo);
        bool UpdateOrAddD1Vehicle(IEnumerable<D1Vehicle> Dtl);
        IEnumerable<D1VehicleDriver> GetVehicleDriver(string EquippedWay, string OrgID, string DriverName);
        bool UpdateOrAddD1VehicleDriver(IEnumerable<D1VehicleDriver> Dtl);
        IEnumerable<D1VehicleMileage> GetPD1VehicleMileageGet(string OrgID, string RegMonth);
        bool UpdateOrAddD1VehicleMileage(IEnumerable<D1VehicleMileage> Dtl);
        IEnumerable<D1VehicleDispose> GetPD1VehicleDisposeGet(string OrgID, string BegDate, string EndDate, string VehicleNo, string DisposeType);
        bool UpdateOrAddPD1VehicleDispose(IEnumerable<D1VehicleDispose> Dtl);
        IEnumerable<D1VehicleUsage> GetPD1VehicleUsageGet(string OrgID, string BegDate, string EndDate, string VehicleNo);
        bool UpdateOrAddPD1VehicleUsage(IEnumerable<D1VehicleUsage> Dtl);
        DataTable GetPD1ReportOfAllVehicles(string OrgID, string BegDate, string EndDate, string VehicleNo, string EquippedWay_DisposeType_VehicleUsage, string UseOrgID, string VehicleType, string Type);
        IEnumerable<BudgeMainDuty> GetBudgeMainDutyList(string budgeIndicatorID, string UserId);
        bool EditBudgeMainDuty(BudgeMainDuty budgeMainDuty);
        bool DelBudgeMainDuty(string DelID);
        IEnumerable<BudgeIndicatorChild> GetBudgeIndicatorProc(string pid, string UserID, string SortType);
        /// <summary>
        /// Budget info is sent as one XML string for both saving and editing, so at this level the
        /// two calls differ only by name.
        /// </summary>
        ResponseMsg SaveBudgetInfo(string BudgetInfoXML);
        ResponseMsg EditBudgetInfo(string BudgetInfoXML);
        DataTable GetS1Ref_FormItemRefMain(string formTemplateItemID);
        DataTable GetS1Ref_FormRefAttr(string formRefID, string refID);
        DataTable GetRefDataByRefDataID(string formRefID, string userID, int isDetailRef, string parameterXml, string selectedID);
        DataTable GetMainRefData(string formRefID, string userID, int isDetailRef, string parameterXml);
        IEnumerable<ObjectAttrVchDataItem> ObjectAttrVchDataItemGet(string sysBranch, string objectId);
        IEnumerable<S1ObjectIncomePaySet> ObjectIncomePayGet(string sysBranch);
        bool ObjectIncomePaySetUpdate(S1ObjectIncomePaySet objectIncomePayset);
        bool ObjectAttrVchDataItemUpdate(IEnumerable<ObjectAttrVchDataItem> objectAttrVchItemData, string sysBranch, string objectId);
        bool AssistSetUpdate(IEnumerable<GroupAndUserAssistSet> assist);
        IEnumerable<GroupAndUserAssistSet> AssistSetGet(string DataValue, string orgId, int year);
        /// <summary>
        /// AssistSetGet and AsstItemGet order year, orgId and DataValue differently, so positional
        /// arguments cannot be copied from one call to the other.
        /// </summary>
        IEnumerable<GroupAndUserAssistSet> AsstItemGet(string DateType, int year, string DataValue, string orgId);
        /// <summary>
        /// It has the same parameter list and return type as GetDepartByLegalOrgIdAndUserId, so the
        /// compiler cannot catch a call to the wrong one.
        /// </summary>
        IEnumerable<CYOrg> GetDeptByOrgIdAndUseId(string orgId, string userId, int orgSort);
        bool IsObjectNameExist(string WFInstanceID, string ObjectName);
        /// <summary>
        /// vchDate is a DateTime and isMerge a bool, and success is reported only as a bool, with
        /// no detail on what failed.
        /// </summary>
        bool CreateFormTmpVch(string formInstance, bool isMerge, string userId, DateTime vchDate);
        IEnumerable<Certificates> GetVchListByFormInstanceID(string formInstanceId);
        #region JalriMex.FormObject V1 凭证
        #region 科目
        /// <summary>
        /// 获取科目信息
        /// </summary>
        IEnumerable<Acct> GetOrgAcct(string AcctCodes, int year, string orgId);
        /// <summary>
        /// 获取科目信息（树状）
        /// </summary>
        IEnumerable<FinancialAccounts> AcctTreeGet(string year, string userId, string orgId, string pId);
        #endregion
        #region 凭证分录
        /// <summary>
        /// 获取分录信息
        /// </summary>
        /// <param name="wfInstanceId"></param>
        /// <returns></returns>
        IEnumerable<ObjectVchGet> ObjectVchGetByWFInstanceID(string wfInstanceId);
        #endregion
        #endregion
    }
}
