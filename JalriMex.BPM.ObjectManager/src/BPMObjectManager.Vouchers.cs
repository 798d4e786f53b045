/*
 * Wraps stored procedure calls for workflow task templates, budget checks, sequence and contract
 * numbers, copying form data, and voucher templates and vouchers. Most methods build a
 * DefaultParameter array, pass it with a procedure name to DatabaseService, and return the mapped
 * rows or turn the result into a bool or string. Methods that read an output parameter take the
 * value back from the same array after ExecuteNonQuery, by its index. CopyFormData works through
 * FormObjectManager to move field values between two form instances. GetSequenceNumber builds on
 * the private GetCount property, which fetches a counter under the class's objLock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalriMex.BPMObject;
using JalriMex.BPM.DataAccess.Common;
using System.Data.SqlClient;
using JalriMex.FormObject;
using JalriMex.ReportObject;

namespace JalriMex.BPM.ObjectManager
{
    public partial class BPMObjectManager : IBPMObjectManager
    {
        /// <summary>
        /// 获取已跳过的环节定义
        /// </summary>
        public IEnumerable<WFTaskTemplate> GetJumpTaskWFTemplate(string wfInstanceID)
        {
            // The lookup is keyed by workflow instance, while GetIgnoreWFTaskTelates below keys a
            // similar template lookup by task instance.
            IList<ParameterBase> parameters = new DefaultParameter[] {
                new DefaultParameter {
                    Name="@p_WFInstanceID",
                    Value = wfInstanceID,
                    Direction= Direction.Input
                }
            };

            return DatabaseService.ExecuteReader<WFTaskTemplate>("P1GetIgnoreWFTaskTemplateByWFInstanceID ", parameters);
        }

        /// <summary>
        /// Returns the task templates that P1GetIgnoreWFTaskTemplate yields for one task instance,
        /// mapped to WFTaskTemplate rows.
        /// </summary>
        public IEnumerable<WFTaskTemplate> GetIgnoreWFTaskTelates(string wfTaskInstanceID)
        {
            IList<ParameterBase> parameters = new DefaultParameter[] {
            new DefaultParameter
            {
                Name = "@p_WFTaskInstanceID",
                Value = wfTaskInstanceID,
                Direction = Direction.Input
            }};

            return DatabaseService.ExecuteReader<WFTaskTemplate>("P1GetIgnoreWFTaskTemplate", parameters);
        }

        public string GetSignSummaryResult(string pwfTaskInstanceID, string wfTaskTemplateID)
        {
            // The empty string is only the initial value of the output parameter; the real code is
            // read back after the procedure runs.
            string retCode = "";

            IList<ParameterBase> parameters = new DefaultParameter[]{
                new DefaultParameter
                {
                    Name="@p_PWFTaskInstanceID",
                    Value=pwfTaskInstanceID,
                    Direction=Direction.Input
                },
                new DefaultParameter
                {
                    Name="@p_WFTaskTemplateID",
                    Value=wfTaskTemplateID,
                    Direction=Direction.Input
                },
                new DefaultParameter
                {
                    Name="@p_RetCode",
                    Value=retCode,
                    Direction=Direction.Output
                }
            };

            // The check runs for the parent task instance against one task template and reports
            // its outcome only through @p_RetCode.
            DatabaseService.ExecuteNonQuery("P1WFTaskInstanceChk", parameters);

            // Index 2 is the @p_RetCode entry, so the parameter order above must not change. The
            // value must be non-null here, or ToString throws.
            retCode = ((Object)parameters[2].Value).ToString();

            return retCode;
        }

        /// <summary>
        /// Budget verification rows for one form instance come from P1BudgeValueChk, read through
        /// ExecuteSecondResultReader rather than ExecuteReader.
        /// </summary>
        public IEnumerable<BudgetVerification> CheckFormBudget(string formInstanceId)
        {
            IList<ParameterBase> parameters = new DefaultParameter[] {
                new DefaultParameter
                {
                    Name="@p_FormInstanceID",
                    Value=formInstanceId,
                    Direction=Direction.Input
                }
            };

            return DatabaseService.ExecuteSecondResultReader<BudgetVerification>("P1BudgeValueChk", parameters);
        }

        public IEnumerable<Approver> GetMainDepartmentDuty(string formInstanceId, bool type)
        {
            IList<ParameterBase> parameters = new DefaultParameter[] {
                new DefaultParameter
                {
                    Name="@p_ID",
                    Value=formInstanceId,
                    Direction=Direction.Input
                },
                new DefaultParameter
                {
                    Name="@p_IDType",
                    Value=type,
                    Direction=Direction.Input
                }
            };

            return DatabaseService.ExecuteReader<Approver>("P1GetBudgeDutyByID", parameters);
        }

        public bool GetIsLump(string wfInstanceID)
        {
            // False is only the seed value of the output parameter; the result comes from the
            // procedure.
            bool returnIsLump = false;

            IList<ParameterBase> parameters = new DefaultParameter[] {
                new DefaultParameter
                {
                    Name="@p_WFInstanceID",
                    Value=wfInstanceID,
                    Direction=Direction.Input
                },
                new DefaultParameter
                {
                    Name="@p_IsOverallRationing",
                    Value=returnIsLump,
                    Direction=Direction.Output
                }
            };

            DatabaseService.ExecuteNonQuery("P1GetBudgeOverallRationingByWFInstanceID", parameters);

            // Index 1 is @p_IsOverallRationing. bool.Parse accepts only "True" or "False" text
            // (any case, surrounding whitespace allowed), so any other value, such as "1", throws
            // FormatException.
            returnIsLump = bool.Parse(((Object)parameters[1].Value).ToString());

            return returnIsLump;
        }

        public List<string> GetBudgetIndicatorPath(string budgetIndicatorId)
        {
            List<ParameterBase> parameters = new List<ParameterBase>()
            {
                new DefaultParameter
                {
                    Name = "@p_BudgeIndicatorID",
                    Value = budgetIndicatorId,
                    Direction=Direction.Input
                }
            };

            // Each returned row is one indicator on the path of the given indicator.
            IEnumerable<BudgeIndicator> budgeIndicatorList =  DatabaseService.ExecuteReader<BudgeIndicator>("P1GetBudgeIndicatorPathByID", parameters);
 
            List<string> path = new List<string>();
             
            // Only the IDs are kept, in the order the procedure returned them; an empty result
            // gives an empty list, not null.
            budgeIndicatorList.ToList().ForEach(b=>{path.Add(b.BudgeIndicatorID);});

             return path;
        }

        /// <summary>
        /// Copies field values from the form of one workflow instance into an existing form
        /// instance, matching fields by display name. Returns false when the source task, the
        /// source form or the destination form is missing, and true otherwise, even if no field
        /// matched.
        /// </summary>
        public bool CopyFormData(string sourceWFInstanceId, string destFormInstanceId)
        {
            //  获取源数据流实例
            IEnumerable<WFTaskInstance> wfTaksInstanceList = GetWFTasksByWFInstanceId(sourceWFInstanceId); 

            // Only the first task instance of the source workflow is used to locate the source
            // form.
            WFTaskInstance wfTaskInstance = wfTaksInstanceList.FirstOrDefault(); 

            if (wfTaskInstance==null) {
                return false;
            }

            IFormObjectManager formObjectManager  =   FormObjectManager.ManagerInstance();

            var sourceFormInstanceList = formObjectManager.GetFormInstanceByWFTaskInstanceId(wfTaskInstance.WFTaskInstanceID);

            FormInstance sourceFormInstance = sourceFormInstanceList.FirstOrDefault();

            if (sourceFormInstance==null)
            {
                return false;
            }

            IEnumerable<FormInstance> destFormInstanceList = formObjectManager.GetFormInstanceById(destFormInstanceId);

            FormInstance destFormInstance = destFormInstanceList.FirstOrDefault();

            if (destFormInstance==null)
            {
                return false;
            }

            // The two forms may use different templates, so both item lists are loaded and matched
            // by name rather than by item ID.
            IEnumerable<FormTemplateItem> sourceFormTemplateItemList =  formObjectManager.GetFormTemplateItemByFormTemplateId(sourceFormInstance.FormTemplateID);
            IEnumerable<FormTemplateItem> destFormTemlateItemList   =  formObjectManager.GetFormTemplateItemByFormTemplateId(destFormInstance.FormTemplateID);

            IEnumerable<A1FormData> sourceFormDataList = formObjectManager.GetFormDataByFormInstanceId(sourceFormInstance.FormInstanceID);
            List<A1FormData> destFormData = new List<A1FormData>();

            // Each destination item is taken in turn. When several source items share its
            // DisplayName, only the first is used. Items with no match, or whose matched item
            // holds no data, are skipped.
            foreach (var item in destFormTemlateItemList)
            {
                
                FormTemplateItem sourceFormTemplateItem =  sourceFormTemplateItemList.FirstOrDefault(p => p.DisplayName == item.DisplayName);
                
                if (sourceFormTemplateItem!=null)
                {
                     A1FormData sourceFormData =  sourceFormDataList.FirstOrDefault(p => p.FormTemplateItemID ==sourceFormTemplateItem.FormTemplateItemID);

                     if (sourceFormData != null)
                    {
                         A1FormData newFormData = null;
                         // Source fields of control type "日期" are not copied as is: the copy gets
                         // the current date in yyyy-MM-dd form, with a four-digit year and
                         // two-digit month and day. Every other field keeps the source DataValue.
                         if (sourceFormTemplateItem.ControlType=="日期")
                         {
                             newFormData = sourceFormData.Copy(destFormInstance.FormInstanceID, item.FormTemplateItemID,DateTime.Now.ToString("yyyy-MM-dd"));
                         }else
                         {
                             newFormData = sourceFormData.Copy(destFormInstance.FormInstanceID, item.FormTemplateItemID, sourceFormData.DataValue);
                         }
                        destFormData.Add(newFormData);
                    }
                }
            }

             // All new rows are saved in one AddFormData call, which runs even when the list is
             // empty.
             formObjectManager.AddFormData(destFormData);

             return true; 
        }

        /// <summary>
        /// Draws the next value of the "SequenceNumber" counter from P0GetNewFlowNumber. The whole
        /// fetch runs inside objLock, so calls through this instance take turns. First throws
        /// InvalidOperationException if the procedure returns no row.
        /// </summary>
        private string GetCount
        {
            get
            {
                string returnStr = string.Empty;

                lock (objLock)
                {
                    IList<ParameterBase> parameters = new DefaultParameter[] {
                        new DefaultParameter() {
                            Name = "@p_sCode",
                            Value = "SequenceNumber",
                            Direction =  Direction.Input
                        }
                    };

                    IList<ContractNumber> contractNoList = DatabaseService.ExecuteReader<ContractNumber>("P0GetNewFlowNumber", parameters);

                    returnStr = contractNoList.First().SheetNo;
                }

                return returnStr;
            }
        }
        

        /// <summary>
        /// Builds a number from today's date, the org code and the counter. For example, org code
        /// "A01" and counter "7" give the eight date digits, then "A01", then "0007". PadLeft only
        /// widens, so a counter longer than four characters is kept whole.
        /// </summary>
        public string GetSequenceNumber(string orgCode)
        {
            // A null or empty org code throws before the counter is drawn, so no number is spent
            // on a call that fails.
            if (string.IsNullOrEmpty(orgCode))
            {
                throw new ArgumentNullException("orgCode不能为空字符串或空引用");
            }
            string returnStr  =string.Empty;
            returnStr = DateTime.Now.ToString("yyyyMMdd") + orgCode + GetCount.ToString().PadLeft(4, '0');
              
            return returnStr;
        }

        /// <summary>
        /// Uses the same P0GetNewFlowNumber procedure as GetCount but with the "HSWHTBH" code and
        /// without taking objLock. First throws if no row comes back.
        /// </summary>
        public string  GenerateContractNumber()
        {   
            IList<ParameterBase> parameters = new DefaultParameter[] {
                new DefaultParameter() {
                    Name = "@p_sCode",
                    Value = "HSWHTBH",
                    Direction =  Direction.Input
                }
            };

            IList<ContractNumber> contractNumberList = DatabaseService.ExecuteReader<ContractNumber>("P0GetNewFlowNumber", parameters);
            
            return  contractNumberList.First().SheetNo;
        }

        /// <summary>
        /// 生成凭证
        /// </summary>
        public bool CreateCertificate(string wfTaskInstanceID, string formInstanceID,string name)
        {
            IList<ParameterBase> parameters = new DefaultParameter[] {
                new DefaultParameter() {
                    Name="@WFTaskInstanceID",
                    Value=wfTaskInstanceID,
                    Direction=Direction.Input
                },
                new DefaultParameter() {
                    Name="@FormInstanceID",
                    Value=formInstanceID,
                    Direction=Direction.Input
                },
                new DefaultParameter() {
                    Name="@Preparer",
                    Value=name,
                    Direction=Direction.Input
                }
            };

            // Only a negative return counts as failure; zero affected rows still returns true.
            if (DatabaseService.ExecuteNonQuery("[P1CreateTmpVch]", parameters) < 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 创建正式凭证
        /// </summary>
        public bool CreateVoucher(string vchID)
        {
            // The voucher ID is the only input, sent to P1CreateA2Vch.
            IList<ParameterBase> parameters = new DefaultParameter[] {
                new DefaultParameter() {
                    Name="@p_VchID",
                    Value=vchID,
                    Direction=Direction.Input
                }
            };

            // As in CreateCertificate, only a negative return is treated as failure.
            if (DatabaseService.ExecuteNonQuery("[P1CreateA2Vch]", parameters) < 0)
            {
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// 预览凭证
        /// </summary>
        public IEnumerable<Certificate> PreviewCertificate(string formInstanceID)
        {
            IList<ParameterBase> parameters = new DefaultParameter[] {
                new DefaultParameter() {
                    Name="@p_FormInstanceID",
                    Value=formInstanceID,
                    Direction=Direction.Input
                }
            };

            // Returns the voucher rows that P1GetVchListByFormInstanceID yields for one form
            // instance, mapped to Certificate.
            return DatabaseService.ExecuteReader<Certificate>("P1GetVchListByFormInstanceID", parameters);
        }

        public bool AddFormTemplateVch(IEnumerable<FormTemplateVch> formTemplateVch)
        {
            // The whole collection is serialized into one string and sent as the single @p_xml
            // parameter, so the batch is added in one procedure call.
            string vchItems = Utility.Serializer<FormTemplateVch>(formTemplateVch);

            IList<ParameterBase> parameters = new DefaultParameter[] {
                new DefaultParameter {
                    Name="@p_xml",
                    Direction=Direction.Input,
                    Value= vchItems
                }
            };

            // Returns false only for a negative result, as the other write methods do.
            if (DatabaseService.ExecuteNonQuery("P1AddFormTemplateVch", parameters) < 0 ) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// All IDs travel together in one string parameter, so their format must be one that
        /// P1DeleteFormTemplateVch can split.
        /// </summary>
        public bool DeleteFormTemplateVch(string formTemplateVchIDs)
        {
            IList<ParameterBase> parameters = new DefaultParameter[] {
                new DefaultParameter {
                    Name="@p_IDs",
                    Direction=Direction.Input,
                    Value=formTemplateVchIDs
                }
            };

            if (DatabaseService.ExecuteNonQuery("P1DeleteFormTemplateVch", parameters) < 0)
            {
                return false;
            }

            return true; 
        }

        public IEnumerable<FormTemplateVch> GetFormTemplateVchList(string formTemlateID, string taskTempalteID)
        {
            

            // The parameters are listed task template first, the reverse of the method's argument
            // order; they bind by name, not position.
            IList<ParameterBase> parameters = new DefaultParameter[] {
                new DefaultParameter{
                    Name="@p_WFTaskTemplateID",
                    Value=taskTempalteID,
                    Direction =  Direction.Input
                },
                new DefaultParameter{
                    Name="@p_FormTemplateID",
                    Value=formTemlateID,
                    Direction =  Direction.Input
                }
            };

            return DatabaseService.ExecuteReader<FormTemplateVch>("P1GetFormTemplateVch", parameters);
        }

        /// <summary>
        /// 获取凭证分录
        /// </summary>
        public IEnumerable<FormTemplateVch> GetCertificateItems(string workInstanceID, string formTemlateID, string taskTempalteID)
        {   
            // Only the task template ID and the workflow instance ID are sent, as
            // @p_WFTaskTemplateID and @p_WFInstanceID.
            IList<ParameterBase> parameters = new DefaultParameter[] {
                new DefaultParameter{
                    Name="@p_WFTaskTemplateID",
                    Value=taskTempalteID,
                    Direction =  Direction.Input
                },
                new DefaultParameter{
                    Name="@p_WFInstanceID",
                    Value=workInstanceID,
                    Direction =  Direction.Input
                }
            };
            
            // The voucher entry rows are mapped onto FormTemplateVch, the same type the template
            // list uses.
            return DatabaseService.ExecuteReader<FormTemplateVch>("P1GetVchDataItem", parameters);
        }
    }
}
