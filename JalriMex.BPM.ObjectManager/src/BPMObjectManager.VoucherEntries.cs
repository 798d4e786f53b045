/*
 * Wraps stored procedures for voucher entries, budget reports, approvers, workflow users and
 * external-system users, and stores uploaded files on disk. Most methods build a parameter set,
 * pass it to DatabaseService with a procedure name, and return the rows as typed objects, a
 * DataTable or a bool. The file methods resolve every path against the root of the drive holding
 * the application's base directory. SaveFile calls CheckFolder before opening the stream, and
 * FileExist uses the same root so it finds files written by SaveFile. No fields are shared, only
 * DatabaseService and that path root.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using JalriMex.BPM.DataAccess.Common;
using JalriMex.BPMObject;
using JalriMex.ObjectBase;
using System.Collections;
using JalriMex.ReportObject;
using JalriMex.AuthorizationObject;
using JalriMex.FormObject;


namespace JalriMex.BPM.ObjectManager
{
    /// <summary>
    /// BPM内部对象管理器
    /// </summary>
    public partial class BPMObjectManager : IBPMObjectManager
    {
        #region 凭证分录

        /// <summary>
        /// 凭证分录列表
        /// </summary>
        /// <param name="workInstanceID"></param>
        /// <param name="wfTaskTemplateID"></param>
        /// <returns></returns>
        public IEnumerable<Journalizing> GetJournalizingList(string workInstanceID, string wfTaskTemplateID)
        {
            // Both ids go to P1GetWFEntryInfo as given, with no empty or null check, so the
            // procedure alone decides what an empty id matches.
            IList<ParameterBase> paras = new DefaultParameter[]
            {
                new DefaultParameter(){Name = "@p_WFInstanceID", Value = workInstanceID, Direction = Direction.Input},
                new DefaultParameter(){Name = "@p_WFTaskTempleteID", Value = wfTaskTemplateID, Direction = Direction.Input}
            };

            return DatabaseService.ExecuteReader<Journalizing>("P1GetWFEntryInfo", paras);
        }

        /// <summary>
        /// 字典对象-凭证分录明细
        /// </summary>
        /// <param name="certificateID">凭证表ID</param>

        public IEnumerable<Journalizing> GetCertificateJournalizingList(string certificateID)
        {
            // The single voucher id selects the entry rows of one voucher through P1GetVchEntry.
            IList<ParameterBase> paras = new DefaultParameter[]
            {
                new DefaultParameter(){Name = "@p_VchID", Value = certificateID, Direction = Direction.Input}
            };
            return DatabaseService.ExecuteReader<Journalizing>("P1GetVchEntry", paras);
        }

        /// <summary>
        /// 修改临时凭证分录
        /// </summary>
        /// <param name="journalizing"></param>
        /// <returns></returns>
        public bool UpdateJournalizing_(Journalizing journalizing)
        {
            // The entry is serialized to XML, and every occurrence of "Journalizing" is then
            // replaced with "TmpA2VchEntry" so the element names match the XML the procedure
            // reads; this is a plain text replace, so the same text inside a property value is
            // rewritten too.
            string xmlString = Utility.Serializer<Journalizing>(journalizing);
            xmlString = xmlString.Replace("Journalizing", "TmpA2VchEntry");
            IList<ParameterBase> paras = new DefaultParameter[]
            {
               new DefaultParameter(){Name = "@p_TmpA2VchEntry", Direction = Direction.Input, Value = xmlString}
            };
            DatabaseService.ExecuteNonQuery("P1UpdateTmpA2VchEntry", paras);
            // Returns true whenever ExecuteNonQuery returns without throwing; a database failure
            // reaches the caller as an exception, not as false.
            return true;
        }

        /// <summary>
        /// 员工内部交易情况表
        /// </summary>
        /// <param name="id">凭证分录ID</param>
        /// <returns></returns>
        public DataTable GetAssetEntryByVchEntryID(string id)
        {
            IList<ParameterBase> paras = new DefaultParameter[]
            {
                new DefaultParameter(){Name = "@p_VchEntryID", Value = id, Direction = Direction.Input}
            };
            // The procedure name is wrapped in SQL identifier brackets; the result is an untyped
            // DataTable, so callers read columns by name.
            return DatabaseService.ExecuteDataTable("[P1GetAsstEntry]", paras);
        }

        /// <summary>
        /// 打印凭证表
        /// </summary>
        /// <param name="workInstanceID"></param>
        /// <param name="taskTempalteID"></param>
        /// <returns></returns>
        public IEnumerable<Certificate> GetPrintCertificate(string workInstanceID, string taskTempalteID)
        {
            // The second argument is bound to @WFTaskInstanceID, the same binding
            // GetPrintJournalizing uses, so one pair of ids fetches both the voucher header and
            // its entry rows for printing.
            IList<ParameterBase> paras = new DefaultParameter[]
            {
                new DefaultParameter(){Name = "@WFInstanceID", Value = workInstanceID, Direction = Direction.Input},
                new DefaultParameter(){Name = "@WFTaskInstanceID", Value = taskTempalteID, Direction = Direction.Input}
            };
            return DatabaseService.ExecuteReader<Certificate>("P1PrintVch", paras);
        }

        /// <summary>
        /// 打印凭证分录
        /// </summary>
        /// <param name="workInstanceID"></param>
        /// <param name="taskTempalteID"></param>
        /// <returns></returns>
        public IEnumerable<Journalizing> GetPrintJournalizing(string workInstanceID, string taskTempalteID)
        {
            // Same parameters as GetPrintCertificate; only the procedure and the row type differ.
            IList<ParameterBase> paras = new DefaultParameter[]
            {
                new DefaultParameter(){Name = "@WFInstanceID", Value = workInstanceID, Direction = Direction.Input},
                new DefaultParameter(){Name = "@WFTaskInstanceID", Value = taskTempalteID, Direction = Direction.Input}
            };
            return DatabaseService.ExecuteReader<Journalizing>("P1PrintVchEntry", paras);
        }


        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="asstEntryID">资产ID</param>
        /// <param name="colName">列名</param>
        /// <param name="asstItemID">员工ID</param>
        /// <returns></returns>
        public bool SaveAsst(string asstEntryID, string colName, string asstItemID)
        {
            // The column name is sent as a value, not spliced into SQL here, so the procedure
            // decides which entry column receives asstItemID.
            IList<ParameterBase> paras = new DefaultParameter[]{
                new DefaultParameter(){Name = "@AsstEntryID", Direction = Direction.Input, Value = asstEntryID},
                new DefaultParameter(){Name = "@ColName" , Direction = Direction.Input, Value = colName},
                new DefaultParameter(){Name = "@AsstItemID", Direction = Direction.Input, Value = asstItemID}};
            // As with UpdateJournalizing_, the true result only means no exception was thrown.
            DatabaseService.ExecuteNonQuery("P1UpdateTmpA2AsstEntry", paras);
            return true;
        }
        #endregion

        /// <summary>
        /// 报表预算期间金额
        /// </summary>
        /// <param name="deptId">部门ID</param>
        /// <param name="budgetIndicatorId">预算内容ID</param>
        /// <param name="employeeId">员工ID</param>
        /// <param name="year">预算年份</param>
        /// <returns></returns>
        public IEnumerable<BudgetReport> GetBudgetReport(string deptId, string budgetIndicatorId, string employeeId, Int16 year)
        {
            // The year is passed as a 16-bit integer, not a string, unlike the other three
            // parameters.
            List<ParameterBase> paras = new List<ParameterBase>();
            paras.Add(new DefaultParameter() { Name = "@p_DeptID", Value = deptId, Direction = Direction.Input });
            paras.Add(new DefaultParameter() { Name = "@p_BudgeYear", Value = year, Direction = Direction.Input });
            paras.Add(new DefaultParameter() { Name = "@p_BudgeIndicatorID", Value = budgetIndicatorId, Direction = Direction.Input });
            paras.Add(new DefaultParameter() { Name = "@p_EmployeeID", Value = employeeId, Direction = Direction.Input });
            return DatabaseService.ExecuteReader<BudgetReport>("P1ReportGenerateBudgeStage", paras);
        }

        /// <summary>
        /// 根据工作项模板ID获取审批意见
        /// </summary>
        /// <param name="wfTaskTemplateID">工作项模板ID</param>
        /// <returns></returns>
        public IEnumerable<CYUser> GetApprovalInfoByWFTaskTemplateID(string wfTaskTemplateID, string wfInstanceID)
        {
            // The template id and the workflow instance id together select the approval opinions
            // of one task in one run.
            List<ParameterBase> paras = new List<ParameterBase>();
            paras.Add(new DefaultParameter() { Name = "@p_WFTaskTemplateID", Value = wfTaskTemplateID, Direction = Direction.Input });
            paras.Add(new DefaultParameter() { Name = "@p_WFInstanceID", Value = wfInstanceID, Direction = Direction.Input });
            return DatabaseService.ExecuteReader<CYUser>("P1GetApprovalInfoByWFTaskTemplateID", paras);
        }

        /// <summary>
        /// 获取审批人
        /// </summary>
        /// <param name="orgID">机构ID</param>
        /// <param name="dutyID">职责ID</param>
        /// <param name="userID">用户ID</param>
        /// <returns></returns>
        public IEnumerable<CYUser> GetApprover(string orgID, string dutyID, string userID)
        {
            // Organization, duty and user ids are all passed as inputs; empty values go through
            // unchanged.
            List<ParameterBase> paras = new List<ParameterBase>();
            paras.Add(new DefaultParameter() { Name = "@p_OrgID", Value = orgID, Direction = Direction.Input });
            paras.Add(new DefaultParameter() { Name = "@p_DutyID", Value = dutyID, Direction = Direction.Input });
            paras.Add(new DefaultParameter() { Name = "@p_UserID", Value = userID, Direction = Direction.Input });
            return DatabaseService.ExecuteReader<CYUser>("P1GetApprover", paras);
        }

        /// <summary>
        /// 获取工作流实例发起人用户信息
        /// </summary>
        /// <param name="wfInstanceID">工作流实例ID</param>
        /// <returns></returns>
        public CYUser GetStartUser(string wfInstanceID)
        {
            List<ParameterBase> paras = new List<ParameterBase>();
            paras.Add(new DefaultParameter() { Name = "@p_WFInstanceID", Value = wfInstanceID, Direction = Direction.Input });
            var users = DatabaseService.ExecuteReader<CYUser>("P1GetStartUserInfoByWFInstanceID", paras);
            // Only the first row is kept: null when the procedure returns no rows, and any extra
            // rows are dropped.
            return users.FirstOrDefault();
        }

        /// <summary>
        /// 获取测试工作流实例列表
        /// </summary>
        /// <returns></returns>
        public IEnumerable<WFInstance> GetTestWFInstanceList()
        {
            // Uses the ExecuteReader overload without parameters, since this procedure takes none.
            return DatabaseService.ExecuteReader<WFInstance>("sp_TestTaskInstance");
        }

        /// <summary>
        /// 通过外部系统的用户编码获取本地用户编码
        /// </summary>
        /// <param name="externalUserCode"></param>
        /// <returns></returns>
        public string GetUserCodeBYExternalUserCode(string externalUserCode, string userMappingTypeCode)
        {
            string userId = "";
            string employeeName = "";

            // The last two entries are output parameters seeded with empty strings; after the call
            // they are read back by position, so index 2 must stay @UserID and index 3
            // @EmployeeName.
            IList<ParameterBase> paras = new DefaultParameter[4]{
                        new DefaultParameter(){Name="@ExternalUserCode",Value=externalUserCode,Direction=Direction.Input},
                        new DefaultParameter(){Name="@UserMappingTypeCode",Value=userMappingTypeCode,Direction=Direction.Input},
                        new DefaultParameter(){Name="@UserID",Value=userId,Direction=Direction.Output},
                        new DefaultParameter(){Name="@EmployeeName",Value=employeeName,Direction=Direction.Output},
                    };
            DatabaseService.ExecuteNonQuery("P1ExternalUserGet", paras);
            // Convert.ToString turns both null and DBNull into an empty string, so an unmatched
            // user leaves both values empty.
            userId = Convert.ToString(paras[2].Value);
            employeeName = Convert.ToString(paras[3].Value);
            // Both values must be non-empty, so a user id of 42 with employee name N yields
            // "42,N", while an empty id or name yields null.
            if (!string.IsNullOrEmpty(userId) && !string.IsNullOrEmpty(employeeName))
                return userId +","+employeeName;
            else
                return null;
        }
        /// <summary>
        /// 获取代办任务处理详情
        /// </summary>
        /// <param name="wfTaskInstanceID">WFTaskInstanceID</param>
        /// <returns></returns>
        public DataTable GetDoTaskInfo(string wfTaskInstanceID)
        {
            // The task instance id selects the processing details of one to-do task, returned as a
            // DataTable.
            IList<ParameterBase> paras = new DefaultParameter[]
            {
                 new DefaultParameter(){Name = "@WFTaskInstanceID", Value = wfTaskInstanceID, Direction = Direction.Input}
            };
            return DatabaseService.ExecuteDataTable("[P1WFTaskInstanceInfoGet]", paras);
        }

        /// <summary>
        /// 获取借款人部门
        /// </summary>
        /// <param name="wfInstanceID"></param>
        /// <returns></returns>
        public IEnumerable<JalriMex.FormObject.Approver> GetAdvanceholderDept(string wfInstanceID)
        {
            // The workflow instance id is the only input; rows are mapped to the Approver type
            // from the FormObject namespace.
            IList<ParameterBase> paras = new DefaultParameter[]
            {
                 new DefaultParameter(){Name = "@WFInstanceID", Value = wfInstanceID, Direction = Direction.Input}
            };
            return DatabaseService.ExecuteReader<JalriMex.FormObject.Approver>("[P1AdvanceholderDeptGet]", paras);
        }

        /// <summary>
        /// 保存文件
        /// </summary>
        /// <param name="path"></param>
        /// <param name="pos"></param>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public bool SaveFile(string path, int pos, byte[] buffer)
        {
            try
            {
                // The folder is created first so the FileStream below does not fail on a missing
                // directory.
                CheckFolder(path);
                // GetPathRoot keeps only the drive root, so with a base directory of C:\app\bin\
                // and path docs\a.pdf the file becomes C:\docs\a.pdf.
                string serverPath = Path.GetPathRoot(AppDomain.CurrentDomain.BaseDirectory);
                // Only pos 0 creates or truncates the file; any other value appends, and pos is
                // never used as a seek offset, so chunks must arrive in order: chunks at 0, 4096
                // and 8192 give Create, Append, Append.
                FileMode mode = pos == 0 ? FileMode.Create : FileMode.Append;
                using (FileStream fs = new FileStream(serverPath + path, mode))
                {
                    // The whole buffer is written; a null buffer throws and falls into the catch
                    // below.
                    fs.Write(buffer, 0, buffer.Length);
                }
                return true;
            }
            catch (Exception)
            {
                // Any exception, whether from folder creation, access rights or a bad path, is
                // swallowed and reported only as false.
                return false;
            }

        }

        /// <summary>
        /// 判断是否有文件夹，如果没有则创建文件夹
        /// </summary>
        /// <param name="path"></param>
        private void CheckFolder(string path)
        {
            // Uses the same drive root as SaveFile so both resolve a relative path to the same
            // location.
            string serverPath = Path.GetPathRoot(AppDomain.CurrentDomain.BaseDirectory);
            string folder = Path.GetDirectoryName(serverPath + path);
            // CreateDirectory also creates any missing parent folders, so nested paths need no
            // extra steps.
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
        }

        /// <summary>
        /// 判断文件是否存在
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public bool FileExist(string filePath)
        {
            // The relative path is joined to the drive root exactly as in SaveFile.
            string serverPath = Path.GetPathRoot(AppDomain.CurrentDomain.BaseDirectory);
            filePath = serverPath + filePath;

            // File.Exists returns false for a directory and for a file the process cannot access,
            // not only for a missing file.
            if (File.Exists(filePath)) return true;
            return false;
        }

        /// <summary>
        /// Picks one of four stored procedures by external system type and reads users under the
        /// item given by pId.
        /// </summary>
        public IEnumerable<CYExosystemUser> GetExosystemUsers(JalriMex.AuthorizationObject.ExosystemTypeCode type,string pId)
        {
            IList<CYExosystemUser> list = null;
            var paras = new List<ParameterBase>();
            // The same single parameter, named PItemFName, is sent to whichever procedure the
            // switch picks.
            paras.Add(new DefaultParameter() { Name = "PItemFName", Value = pId, Direction = Direction.Input });

            // Each case only selects a procedure name; the parameter list and row type stay the
            // same.
            switch (type)
            {
                case JalriMex.AuthorizationObject.ExosystemTypeCode.OA:
                    list = DatabaseService.ExecuteReader<CYExosystemUser>("P1GetUserFromOA", paras);
                    break;
                case JalriMex.AuthorizationObject.ExosystemTypeCode.Domain:
                    list = DatabaseService.ExecuteReader<CYExosystemUser>("P1GetUserFromDomian", paras);
                    break;
                case JalriMex.AuthorizationObject.ExosystemTypeCode.CRECFIS:
                    list = DatabaseService.ExecuteReader<CYExosystemUser>("P1GetUserFromCRECFIS", paras);
                    break;
                case JalriMex.AuthorizationObject.ExosystemTypeCode.WeiXin:
                    list = DatabaseService.ExecuteReader<CYExosystemUser>("P1WeChatUserTreeGet", paras);
                    break;
            }
            // For a type value not listed in the switch, list is never assigned and null is
            // returned, not an empty sequence.
            return list;
        }



    }
}
