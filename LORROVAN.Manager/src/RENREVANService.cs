/*
 * Gives the program one shared service that reads and writes form, organisation and contract data
 * by calling named stored procedures through DatabaseService. Each public method builds its own
 * list of @-prefixed DefaultParameter objects, in the order the procedure expects, and passes it
 * to ExecuteReader, ExecuteDataTable, ExecuteScalar or ExecuteNonQuery. Lookups return typed
 * sequences or DataTables directly. The contract writes catch exceptions and report them through
 * ResponseMsg instead of throwing. Saving a contract runs the header and detail procedures inside
 * one transaction, so both are kept or neither is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using JalriMex.BPM.DataAccess.Common;
using JalriMex.AuthorizationObject;
using JalriMex.FormObject;
using System.Collections;
using System.Data;
using LORROVAN.Model;

namespace LORROVAN.Manager
{
    public partial class RENREVANService : IRENREVANService
    {
        #region 实例
        /// <summary>
        /// Holds the single instance handed out by Instance. It stays null until the property is
        /// first read.
        /// </summary>
        private static RENREVANService instance = null;
        public static RENREVANService Instance
        {
            get
            {
                // The outer null check lets every call after creation return without taking the
                // lock. The second check, inside the lock, stops a thread that was waiting on the
                // lock from building another instance after a different thread has already set it.
                if (instance == null)
                {
                    lock (syncObj)
                    {
                        if (instance == null)
                        {
                            instance = new RENREVANService();
                        }
                    }
                }
                return instance;
            }
        }
        #endregion
        #region 参数
        private IList<ParameterBase> BuildParameter(IDictionary parameters)
        {
            if (parameters == null) return null;
            IList<ParameterBase> list = new List<ParameterBase>();
            foreach (DictionaryEntry entry in parameters)
            {
                list.Add(new DefaultParameter
                {
                    Name = string.Format("@{0}", entry.Key),
                    Value = entry.Value,
                    Direction = Direction.Input,

                });
            }
            return list;
        }
        /// <summary>
        /// Applies the same mapping as the non-generic overload to a string-keyed dictionary. The
        /// result is an array, so callers can read and replace items but cannot add or remove any.
        /// </summary>
        private IList<ParameterBase> BuildParameter(IDictionary<string,object> parameters)
        {
            if (parameters == null) return null;
            IList<ParameterBase> list = parameters.Select(p => new DefaultParameter
            {
                Name = string.Format("@{0}", p.Key),
                Value = p.Value,
                Direction = Direction.Input,
            }).ToArray();
            return list;

        }
        #endregion


        /// <summary>
        /// Wraps the message in a fixed prefix, so "hi" returns "Your Said : hi".
        /// </summary>
        public string HelloWord(string msg)
        {
            return String.Format("Your Said : {0}", msg);
        }


        public IEnumerable<FormTemplateItem> GetFormtemplateItemByFormInsId(string formInsId, string typeId, IdentityType? type = null)
        {
            // When type is omitted, @p_IdentityType is sent with a null value alongside the form
            // instance and identity ids.
            IList<ParameterBase> parameters = new DefaultParameter[]
                {
                   new DefaultParameter
                        {
                            Name = "@p_FormInstanceID",
                             Direction = Direction.Input,
                             Value = formInsId,
                        },
                    new DefaultParameter
                        {
                            Name = "@p_IdentityID",
                             Direction = Direction.Input,
                            Value = typeId,
                        },new DefaultParameter
                        {
                            Name = "@p_IdentityType",
                             Direction = Direction.Input,
                            Value = type,
                        },
                };
            return DatabaseService.ExecuteReader<FormTemplateItem>("P1GetFormTemplateItemByFormInstanceID", parameters);

        }

        public IEnumerable<CYOrg> GetDepartByLegalOrgIdAndUserId(string orgId, string userId, int orgSort)
        {
            // orgSort is passed through unchanged as @p_OrgSort, next to the parent org and user
            // ids. Each row the procedure returns is mapped to a CYOrg.
            IList<ParameterBase> parameters = new DefaultParameter[]
                {
                   new DefaultParameter
                        {
                            Name = "@p_POrgID",
                             Direction = Direction.Input,
                             Value = orgId,
                        },
                    new DefaultParameter
                        {
                            Name = "@p_UserID",
                             Direction = Direction.Input,
                            Value = userId,
                        },new DefaultParameter
                        {
                            Name = "@p_OrgSort",
                             Direction = Direction.Input,
                            Value = orgSort,
                        },
                };
            return DatabaseService.ExecuteReader<CYOrg>("P1GetOrgByUserDuty", parameters);
        }

        public DataTable GetApplyNumberInfo(string departId, ApplyType type)
        {
            // Chooses the procedure by application type. The two known types go to procedures
            // whose names differ only in their suffix. Any other ApplyType value returns null
            // rather than throwing, so callers must check for null.
            switch (type)
            { 
                case ApplyType.招待费申请单号:
                    return GetZhaoDaiFeiApplyNumberInfo(departId);
                case ApplyType.会议费申请单号:
                    return GetHuiYiFeiApplyNumberInfo(departId);
                default:
                    return null;
            }

           
        }

        private DataTable GetZhaoDaiFeiApplyNumberInfo(string departId)
        {
            IList<ParameterBase> parameters = new DefaultParameter[]
                {
                   new DefaultParameter
                        {
                            Name = "@p_orgID",
                             Direction = Direction.Input,
                             Value = departId,
                        }
                };
            // Both helpers send the department id as @p_orgID and differ only in the procedure
            // name. Supporting another type means adding a helper and a matching case in the
            // switch above.
            return DatabaseService.ExecuteDataTable("P1GetDataValueByUsage_1141_zhaodaifei", parameters);
        }

        private DataTable GetHuiYiFeiApplyNumberInfo(string departId)
        {
            IList<ParameterBase> parameters = new DefaultParameter[]
                {
                   new DefaultParameter
                        {
                            Name = "@p_orgID",
                             Direction = Direction.Input,
                             Value = departId,
                        }
                };
            return DatabaseService.ExecuteDataTable("P1GetDataValueByUsage_1141_huiyifei", parameters);
        }

        public DataTable GetEntertainmentFormInfo(string currentFormId, string applyFormId)
        {
            IList<ParameterBase> parameters = new DefaultParameter[]
                {
                   new DefaultParameter
                        {
                            Name = "@p_FormInstanceID",
                             Direction = Direction.Input,
                             Value = currentFormId,
                        },
                    new DefaultParameter
                        {
                            Name = "@p_MappingFormInstanceID",
                             Direction = Direction.Input,
                            Value = applyFormId,
                        }
                };
            // Sends the current form instance and the mapped apply form instance together. The
            // table returned is whatever P1GetDataValueByMapping selects for that pair.
            return DatabaseService.ExecuteDataTable("P1GetDataValueByMapping", parameters);
        }


        public void GetOrgIdByUserId(string userId, out string orgId, out string orgName, int orgSort = 0)
        {
            // The two output parameters must stay at indexes 1 and 2, because their values are
            // read back by position after the call. Inserting a parameter before them would return
            // the wrong values. They start as empty strings so they carry a string value before
            // execution.
            IList<ParameterBase> parameters = new DefaultParameter[]
                {
                   new DefaultParameter
                        {
                            Name = "@UserID",
                             Direction = Direction.Input,
                             Value = userId,
                        },
                    new DefaultParameter
                        {
                            Name = "@OrgID",
                            Direction = Direction.Output,
                            Value = string.Empty,
                        },
                    new DefaultParameter
                        {
                            Name = "@OrgName",
                            Direction = Direction.Output,
                            Value = string.Empty,
                        },
                    new DefaultParameter
                        {
                            Name = "@OrgSort",
                             Direction = Direction.Input,
                            Value = orgSort,
                        }
                };
            DatabaseService.ExecuteNonQuery("P1UserOrgGet", parameters);
            // These values are read only after ExecuteNonQuery, once the procedure has filled in
            // the output parameters.
            orgId = parameters[1].Value.ToString();
            orgName = parameters[2].Value.ToString();

        }

        public string GetOrgFileName_Att(string orgId)
        {
            IList<ParameterBase> parameters = new List<ParameterBase>
            {
                new DefaultParameter { Name = "@OrgID", Value = orgId, Direction = Direction.Input }
            };
            // The scalar result is converted to text with ToString.
            var result = DatabaseService.ExecuteScalar("P1OrgFullNameGet", parameters);
            return result.ToString();
        }

        public bool IsContractNumberExist(string ContractNumber, string ContractID)
        {
            bool b = false;
            try
            {
                IList<ParameterBase> p = new DefaultParameter[]
                {
                    new DefaultParameter
                    {
                        Name = "@ContractNumber",
                        Direction = Direction.Input,
                        Value = ContractNumber,
                    },
                    new DefaultParameter
                    {
                        Name = "@ContractID",
                        Direction = Direction.Input,
                        Value = ContractID,
                    }
                };
                DataTable dt = DatabaseService.ExecuteDataTable("P1A1ContractJudge", p);
                // An empty result counts as not existing. Otherwise only a first cell whose text
                // is exactly "True" sets the flag, and the comparison is case-sensitive. A boolean
                // true or the string "True" matches; "true" or the number 1 does not.
                if (dt.Rows.Count > 0)
                {
                    if (dt.Rows[0][0].ToString() == "True")
                    {
                        b = true;
                    }
                }
            }
            catch (Exception ex)
            {
                b = false;
                // Rethrows as a plain Exception that carries only the message. Callers see the
                // text but not the original exception type or stack trace.
                throw new Exception(ex.Message);
            }
            return b;
        }
        public DataSet GetContract(string departID, string contractID, int timestamp, string isReceiving)
        {
            DataTable dt = new DataTable();
            IList<ParameterBase> p = new DefaultParameter[]
            {
                new DefaultParameter
                {
                    Name="@P_OrgID",
                    Direction=Direction.Input,
                    Value=departID
                },
                new DefaultParameter
                {
                    Name="@p_ContractID",
                    Direction=Direction.Input,
                    Value=contractID
                },
                new DefaultParameter
                {
                    Name="@p_Timestamp",
                    Direction=Direction.Input,
                    Value=timestamp
                },
                new DefaultParameter
                {
                    Name="@p_IsReceiving",
                    Direction=Direction.Input,
                    Value=isReceiving
                }
            };
            DataSet dataSet;
            try
            {
                dt = DatabaseService.ExecuteDataTable("PWebService_Contract", p);
                // DataTable.DataSet is the set that owns the table. A table that is not held in a
                // DataSet gives null here.
                dataSet = dt.DataSet;
            }
            catch (Exception)
            {
                // Any failure also yields null, so a null result does not tell an error apart from
                // a table without a DataSet.
                dataSet = null;
            }
            return dataSet;
        }

        public ResponseMsg<DataTable> GetContractPrimaryInfo(string contractId)
        {
            IList<ParameterBase> p = new DefaultParameter[]
            {
                new DefaultParameter
                {
                    Name="@p_ContractID",
                    Direction=Direction.Input,
                    Value=contractId,
                },
            };
            try
            {
                DataTable dt = DatabaseService.ExecuteDataTable("P1ContractGet", p);
                // On success only Data is set. The failure branch sets success to false and
                // carries the exception message, so callers should check success before reading
                // Data.
                return new ResponseMsg<DataTable> { Data = dt };
            }
            catch (Exception ex)
            {
                return new ResponseMsg<DataTable> { success = false, msg = ex.Message };
            }
        }

        public IEnumerable<CYContractDtl> GetContractDetailsInfo(string contractId)
        {
            IList<ParameterBase> p = new DefaultParameter[]
            {
                new DefaultParameter
                {
                    Name="@p_ContractID",
                    Direction=Direction.Input,
                    Value=contractId,
                },
            };
            // Unlike the primary lookup, there is no try block here, so database errors reach the
            // caller as exceptions instead of a ResponseMsg.
            return DatabaseService.ExecuteReader<CYContractDtl>("P1ContractDtlGet", p);
        }

        public ResponseMsg SaveContractInfo(string primaryXml, string detailsXml)
        {
            // The header XML and the detail XML each get their own list even though both use the
            // name @XML, because each procedure call takes one list.
            IList<ParameterBase> p = new DefaultParameter[]
            {
                new DefaultParameter
                {
                    Name="@XML",
                    Direction=Direction.Input,
                    Value=primaryXml,
                },
            };
            IList<ParameterBase> p1 = new DefaultParameter[]
            {
                new DefaultParameter
                {
                    Name="@XML",
                    Direction=Direction.Input,
                    Value=detailsXml,
                },
            };
            // Uses read-committed isolation with a 60-second timeout. If the two procedures
            // together run longer than that, the scope aborts and the save fails.
            TransactionOptions txOptions = new TransactionOptions
            {
                Timeout = TimeSpan.FromSeconds(60),
                IsolationLevel = System.Transactions.IsolationLevel.ReadCommitted
            };
            // Required joins an ambient transaction if the caller already has one. In that case
            // the outer scope decides the final commit.
            using (var tx = new TransactionScope(TransactionScopeOption.Required, txOptions))
            {
                try
                {
                    DatabaseService.ExecuteNonQuery("P1ContractAdd", p);
                    DatabaseService.ExecuteNonQuery("P1ContractDtlAdd", p1);
                    // Complete is reached only after both procedures succeed. If P1ContractDtlAdd
                    // throws, the scope is disposed without being completed, and the header
                    // written by P1ContractAdd is rolled back as well.
                    tx.Complete();
                    // Returning inside the using still disposes the scope afterwards. For a root
                    // scope, that disposal is when a completed transaction actually commits.
                    return new ResponseMsg();
                }
                catch (Exception ex)
                {
                    return new ResponseMsg {success = false, msg = ex.Message };
                }
            }
        }

        public ResponseMsg UpdateContractPrimaryInfo(string xml)
        {
            IList<ParameterBase> p = new DefaultParameter[]
            {
                new DefaultParameter
                {
                    Name="@XML",
                    Direction=Direction.Input,
                    Value=xml,
                }
            };
            try
            {
                // This is a single procedure call, so no transaction scope is opened. Failures
                // come back as a ResponseMsg with success set to false.
                DatabaseService.ExecuteNonQuery("P1ContractUpdate", p);
                return new ResponseMsg();
            }
            catch (Exception ex)
            {
                return new ResponseMsg { success = false, msg = ex.Message };
            }
        }

        public ResponseMsg DeleteContractPrimaryInfo(string contractIds)
        {
            IList<ParameterBase> p = new DefaultParameter[]
            {
                new DefaultParameter
                {
                    // The ids arrive as one string and are passed to the procedure as a single
                    // value, without being split here.
                    Name="@DeleteIDs",
                    Direction=Direction.Input,
                    Value=contractIds,
                }
            };
            try
            {
                DatabaseService.ExecuteNonQuery("P1ContractDelete", p);
                return new ResponseMsg();
            }
            catch (Exception ex)
            {
                return new ResponseMsg { success = false, msg = ex.Message };
            }
        }

        public ResponseMsg DeleteContractDetailsInfo(string contractDtlIds)
        {
            IList<ParameterBase> p = new DefaultParameter[]
            {
                new DefaultParameter
                {
                    Name="@DeleteIDs",
                    Direction=Direction.Input,
                    Value=contractDtlIds,
                }
            };
            try
            {
                // Removes detail rows only. Header rows are removed by DeleteContractPrimaryInfo
                // in a separate call, and the two deletes share no common transaction.
                DatabaseService.ExecuteNonQuery("P1ContractDtlDelete", p);
                return new ResponseMsg();
            }
            catch (Exception ex)
            {
                return new ResponseMsg { success = false, msg = ex.Message };
            }
        }
    }
}
