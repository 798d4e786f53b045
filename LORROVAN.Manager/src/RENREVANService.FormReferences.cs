/*
 * Wraps stored procedures for form references, reference attributes, reference data-item
 * parameters, and browse objects with their tables and attributes, all run through the class's
 * DatabaseService. Reads pass scalar inputs to ExecuteReader and return the mapped rows. Writes
 * serialize a model to XML with Utility.Serializer and hand that one string to ExecuteNonQuery, so
 * the procedures take their field values from the XML. Two methods put two writes inside a
 * TransactionScope so that both commit or neither does. Those two report failure in a CYResponse,
 * while the bool-returning methods either return true or throw.
 */
using System.Collections.Generic;

using JalriMex.BPM.DataAccess.Common;

using LORROVAN.Model;
using JalriMex.ObjectBase;
using System;
using JalriMex.FormObject_V2;
using System.Transactions;

namespace LORROVAN.Manager
{
    public partial class RENREVANService : IRENREVANService
    {
        /// <summary>
        /// formTemplateID is passed through with no null or empty check, so whatever rows
        /// PS1Ref_FormRefMainGet yields for that value come back as S1Ref_FormRefMain objects.
        /// </summary>
        public IEnumerable<S1Ref_FormRefMain> GetPS1Ref_FormRefMain(string formTemplateID)
        {
            // Each parameter name, including the @ prefix, has to match what the procedure
            // declares; otherwise the call fails at run time rather than at compile time.
            IList<ParameterBase> parameterBaseCollection = new DefaultParameter[]
            {
                new DefaultParameter()
                {
                    Name="@p_FormTemplateID",
                    Direction= Direction.Input,
                    Value=formTemplateID
                    
                }
            };

            return DatabaseService.ExecuteReader<S1Ref_FormRefMain>("PS1Ref_FormRefMainGet", parameterBaseCollection);
        }


        /// <summary>
        /// The whole S1Ref_FormRefMain is sent as one XML document, so adding, renaming or dropping
        /// a serialized property changes what the update procedure receives.
        /// </summary>
        public bool PS1Ref_FormRefMainUpdate(S1Ref_FormRefMain s1Ref_FormRefMain)
        {
            bool result = false;
            try
            {
                string xml = Utility.Serializer<S1Ref_FormRefMain>(s1Ref_FormRefMain);
                IList<ParameterBase> parameterCollection = new DefaultParameter[]
                {
                    new DefaultParameter
                    {
                        Name="@xml",
                        Direction=Direction.Input,
                        Value=xml
                    }
                };
                DatabaseService.ExecuteNonQuery("PS1Ref_FormRefMainUpdate", parameterCollection);

                result = true;
            }
            catch (Exception err)
            {
                result = false;
                // Callers get a plain Exception carrying only the original message, so they cannot
                // catch by the original exception type or read its inner exception.
                throw new Exception(err.Message);
            }
            return result;
        }

        /// <summary>
        /// deleteIDs goes to the procedure as one unparsed string; no splitting or validation
        /// happens on this side.
        /// </summary>
        public bool PS1Ref_FormRefMainDelete(string deleteIDs)
        {
            bool result = false;
            try
            {
                IList<ParameterBase> parameterCollection = new DefaultParameter[]
                {
                    new DefaultParameter
                    {
                        Name="@DeleteIDs",
                        Direction=Direction.Input,
                        Value=deleteIDs
                    }
                };
                DatabaseService.ExecuteNonQuery("PS1Ref_FormRefMainDelete", parameterCollection);

                result = true;
            }
            catch (Exception err)
            {
                result = false;
                throw new Exception(err.Message);
            }
            return result;
        }


        /// <summary>
        /// Takes no filter and returns every row the definition procedure yields, mapped to
        /// S1Ref_RefDefine.
        /// </summary>
        public IEnumerable<S1Ref_RefDefine> GetPS1Ref_RefDefine()
        {
            return DatabaseService.ExecuteReader<S1Ref_RefDefine>("PS1Ref_RefDefineGet");
        }


        /// <summary>
        /// Both IDs are required inputs of the procedure and are passed as given, so a null ID
        /// reaches the database as the parameter's null value.
        /// </summary>
        public IEnumerable<S1Ref_FormRefAttr> GetPS1Ref_FormRefAttr_AllRefAttr(string formRefID, string refID)
        {
            IList<ParameterBase> parameterBaseCollection = new DefaultParameter[]
            {
                new DefaultParameter()
                {
                  Name="@P_FormRefID",
                  Direction= Direction.Input,
                  Value=formRefID
                },
                new DefaultParameter()
                {
                   Name="@P_RefID",
                   Direction= Direction.Input,
                   Value=refID
                }

            };

            return DatabaseService.ExecuteReader<S1Ref_FormRefAttr>("PS1Ref_FormRefAttrGet_AllRefAttr", parameterBaseCollection);
        }


        /// <summary>
        /// Saves the main-table and detail-table attribute sets as one unit, with ReadCommitted
        /// isolation and a 60-second timeout. Because the option is Required, the scope joins an
        /// ambient transaction if the caller already has one; otherwise it starts its own. On
        /// success the method returns a default CYResponse, and on any exception it returns
        /// success=false with the exception message.
        /// </summary>
        public CYResponse PS1Ref_FormRefAttrUpdate(IEnumerable<S1Ref_FormRefAttr> refFormRefAttrMain, IEnumerable<S1Ref_FormRefAttr> refFormRefAttrDetail)
        {
            TransactionOptions option = new TransactionOptions
            {
                Timeout = TimeSpan.FromSeconds(60.0),
                IsolationLevel = System.Transactions.IsolationLevel.ReadCommitted
            };

            using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required, option))
            {

                try
                {
                    // The main set is saved before the detail set. If the detail save throws,
                    // Complete is skipped, so the main save is rolled back as well.
                    SaveRefFormRefAttrMain(refFormRefAttrMain);
                    SaveRefFormRefAttrDetail(refFormRefAttrDetail);
                    // Complete has to run after both saves. Disposal at the end of the using block
                    // then commits, even though the return statement sits inside the block.
                    scope.Complete();
                    return new CYResponse();
                }
                catch (Exception ex)
                {
                    // Returning here, without completing the scope, makes disposal roll back
                    // whatever either save wrote; the error is reported only through msg.
                    return new CYResponse { success = false, msg = ex.Message };
                }
            }

        }

        /// <summary>
        /// 更改主表配置
        /// </summary>
        private void SaveRefFormRefAttrMain(IEnumerable<S1Ref_FormRefAttr> refFormRefAttrMain)
        {
            // The whole sequence becomes a single XML string, so all rows reach the procedure in
            // one call rather than one call per row.
            string xml = Utility.Serializer<S1Ref_FormRefAttr>(refFormRefAttrMain);
            IList<ParameterBase> parameterCollection = new DefaultParameter[]{
               new DefaultParameter{
                     Name="@xml",
                     Value=xml,
                     Direction= Direction.Input
               }
            };
            DatabaseService.ExecuteNonQuery("PS1Ref_FormRefAttrUpdate", parameterCollection);
        }

        /// <summary>
        /// 更改明细表配置
        /// </summary>
        private void SaveRefFormRefAttrDetail(IEnumerable<S1Ref_FormRefAttr> refFormRefAttrDetail)
        {
            // Uses the same procedure and parameter as the main-table save. Main and detail rows
            // can therefore be told apart only by the content of the serialized rows.
            string xml = Utility.Serializer<S1Ref_FormRefAttr>(refFormRefAttrDetail);
            IList<ParameterBase> parameterCollection = new DefaultParameter[]{
               new DefaultParameter{
                     Name="@xml",
                     Value=xml,
                     Direction= Direction.Input
               }
            };
            DatabaseService.ExecuteNonQuery("PS1Ref_FormRefAttrUpdate", parameterCollection);
        }



        #region 数据项配置

        /// <summary>
        /// Same pair of inputs as the attribute query, but it reads data-item parameter rows
        /// through the parameter procedure.
        /// </summary>
        public IEnumerable<S1RefFormRefParameter> GetS1RefFormRefParameter(string formRefID, string refID)
        {

            IList<ParameterBase> parameterBaseCollection = new DefaultParameter[]
            {
                new DefaultParameter()
                {
                  Name="@P_FormRefID",
                  Direction= Direction.Input,
                  Value=formRefID
                },
                new DefaultParameter()
                {
                   Name="@P_RefID",
                   Direction= Direction.Input,
                   Value=refID
                }

            };

            return DatabaseService.ExecuteReader<S1RefFormRefParameter>("PS1Ref_FormRefParameterGet_AllRefParameter", parameterBaseCollection);
        }



        /// <summary>
        /// Saves one parameter object without a transaction scope and turns any exception into a
        /// failed CYResponse instead of throwing.
        /// </summary>
        public CYResponse S1RefFormRefParameterUpdate(S1RefFormRefParameter s1RefFormRefParamter)
        {

            try
            {
                // Serialization happens inside the try block, so a serializer failure is also
                // reported as success=false rather than escaping.
                string xml = Utility.Serializer<S1RefFormRefParameter>(s1RefFormRefParamter);
                IList<ParameterBase> parameterCollection = new DefaultParameter[]
                {
                    new DefaultParameter
                    {
                        Name="@xml",
                        Direction=Direction.Input,
                        Value=xml
                    }
                };

                DatabaseService.ExecuteNonQuery("PS1Ref_FormRefParameterUpdate", parameterCollection);


                return new CYResponse();
            }
            catch (Exception ex)
            {
                return new CYResponse { success = false, msg = ex.Message };
            }
        }


        /// <summary>
        /// Saves the data-item parameter and the form template item's formula together in one
        /// ReadCommitted transaction with a 60-second timeout. If the formula update fails, the
        /// parameter save is undone too.
        /// </summary>
        public CYResponse S1RefMainFormRefParameterUpdate(S1RefFormRefParameter s1RefFormRefParamter, FormTemplateItem formTemplateItem)
        {
            TransactionOptions options = new TransactionOptions
            {
                Timeout = TimeSpan.FromSeconds(60.0),
                IsolationLevel = System.Transactions.IsolationLevel.ReadCommitted
            };
            using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required, options))
            {
                try
                {

                    SaveMainFormRefParameter(s1RefFormRefParamter);

                    SaveFormTemplateItemFomula(formTemplateItem);

                    // Reached only when both writes succeed; disposal of the scope then commits
                    // both together.
                    scope.Complete();
                    return new CYResponse();
                }
                catch (Exception ex)
                {
                    // The uncompleted scope is disposed as the method returns, which rolls back
                    // both writes.
                    return new CYResponse { success = false, msg = ex.Message };
                }
            }


        }


        /// <summary>
        /// 更改主表配置
        /// </summary>
        private void SaveMainFormRefParameter(S1RefFormRefParameter s1RefFormRefParamter)
        {

            // Calls the same procedure as S1RefFormRefParameterUpdate. The two paths differ only
            // in the enclosing transaction and the formula step that follows.
            string xml = Utility.Serializer<S1RefFormRefParameter>(s1RefFormRefParamter);
            IList<ParameterBase> parameterCollection = new DefaultParameter[]{
               new DefaultParameter{
                     Name="@xml",
                     Value=xml,
                     Direction= Direction.Input
               }
            };
            DatabaseService.ExecuteNonQuery("PS1Ref_FormRefParameterUpdate", parameterCollection);


        }

        /// <summary>
        /// 更新公式
        /// </summary>
        private void SaveFormTemplateItemFomula(FormTemplateItem formTemplateItem)
        {
            // The item is serialized whole, and its XML goes in under @p_xmlFormTemplateItem
            // rather than @xml, because this procedure declares a different parameter name.
            string xmlFormTemplateItem = Utility.Serializer<FormTemplateItem>(formTemplateItem);
            IList<ParameterBase> parameterCollection = new DefaultParameter[] {
                  
                  new DefaultParameter{Name="@p_xmlFormTemplateItem",Value=xmlFormTemplateItem,Direction= Direction.Input}
            };

            DatabaseService.ExecuteNonQuery("P1UpdateFormTemplateItemFormula", parameterCollection);
        }


        #endregion


        /// <summary>
        /// 获取浏览对象列表
        /// </summary>
        public IEnumerable<S1Object> GetPS1Object(string orgID, int bIncludeSys, string selfId, int isEnable = 0)
        {
            // orgID is bound to @SysBranch, the int flag bIncludeSys is passed as is, and isEnable
            // is bound to @Bindable with a default of 0. selfId goes to @SelfID, so callers pass
            // the same values under different names than the procedure uses.
            IList<ParameterBase> parameterBaseCollection = new DefaultParameter[]
            {
                 new DefaultParameter()
                {
                   Name="@SysBranch",
                   Direction= Direction.Input,
                   Value=orgID
                },
                new DefaultParameter()
                {
                   Name="@bIncludeSys",
                   Direction= Direction.Input,
                   Value=bIncludeSys
                },
                  new DefaultParameter()
                {
                   Name="@Bindable",
                   Direction= Direction.Input,
                   Value=isEnable
                },
                new DefaultParameter()
                { 
                  Name="@SelfID",
                  Direction= Direction.Input,
                  Value=selfId
                }
                
            };

            // The result is whatever PS1ObjectGet returns for these four inputs, mapped to
            // S1Object.
            return DatabaseService.ExecuteReader<S1Object>("PS1ObjectGet", parameterBaseCollection);
        }



        /// <summary>
        /// 更新浏览对象
        /// </summary>
        public bool PS1ObjectUpdate(S1Object s1object)
        {
            bool result = false;
            try
            {
                // The browse object is sent as one XML document, so its serialized property names
                // form the contract with PS1ObjectUpdate.
                string xml = Utility.Serializer<S1Object>(s1object);
                IList<ParameterBase> parameterCollection = new DefaultParameter[]
                {
                    new DefaultParameter
                    {
                        Name="@xml",
                        Direction=Direction.Input,
                        Value=xml
                    }
                };

                DatabaseService.ExecuteNonQuery("PS1ObjectUpdate", parameterCollection);

                result = true;
            }
            catch (Exception err)
            {
                result = false;
                throw new Exception(err.Message);
            }
            return result;
        }

        /// <summary>
        /// 删除浏览对象
        /// </summary>
        public bool PS1ObjectDelete(string orgId, string objectId)
        {
            bool result = false;
            try
            {
                // Both the organization and the object ID go in as strings. objectId is bound to
                // @DeleteIDs and passed unparsed.
                IList<ParameterBase> parameterCollection = new DefaultParameter[]
                {
                    new DefaultParameter
                    {
                        Name="@SysBranch",
                        Direction=Direction.Input,
                        Value=orgId
                    },
                    new DefaultParameter
                    {
                        Name="@DeleteIDs",
                        Direction=Direction.Input,
                        Value=objectId
                    }
                };

                DatabaseService.ExecuteNonQuery("PS1ObjectDelete", parameterCollection);

                result = true;
            }
            catch (System.Data.Common.DbException err)
            {
                result = false;
                // Only DbException is caught and rewrapped here. Any other exception thrown inside
                // the try block reaches the caller with its original type.
                throw new Exception(err.Message);
            }
            return result;
        }



        /// <summary>
        /// 获取对象依赖表列表
        /// </summary>
        public IEnumerable<S1Object_Table> PS1ObjectTableGet(string orgId, string objectId)
        {
            // Scopes the lookup by organization through @SysBranch and by the owning object
            // through @ObjectID, returning rows mapped to S1Object_Table.
            IList<ParameterBase> parameterBaseCollection = new DefaultParameter[]
            {
                
                 new DefaultParameter()
                {
                    Name="@SysBranch",
                   Direction= Direction.Input,
                   Value=orgId
                },
                new DefaultParameter()
                { 
                  Name="@ObjectID",
                  Direction= Direction.Input,
                  Value=objectId
                }
                
            };

            return DatabaseService.ExecuteReader<S1Object_Table>("PS1ObjectTableGet", parameterBaseCollection);
        }


        /// <summary>
        /// 更新对象依赖表对象
        /// </summary>
        public bool PS1ObjectTableUpdate(S1Object_Table objecttable)
        {
            bool result = false;
            try
            {
                // The table object is serialized whole, so its property names must stay in step
                // with what PS1ObjectTableUpdate reads from the XML.
                string xml = Utility.Serializer<S1Object_Table>(objecttable);
                IList<ParameterBase> parameterCollection = new DefaultParameter[]
                {
                    new DefaultParameter
                    {
                        Name="@xml",
                        Direction=Direction.Input,
                        Value=xml
                    }
                };

                DatabaseService.ExecuteNonQuery("PS1ObjectTableUpdate", parameterCollection);

                result = true;
            }
            catch (Exception err)
            {
                result = false;
                throw new Exception(err.Message);
            }
            return result;
        }

        /// <summary>
        /// 删除对象依赖表
        /// </summary>
        public bool PS1ObjectTableDelete(string orgId, string tableId)
        {
            bool result = false;
            try
            {
                // tableId is bound to @DeleteIDs along with the organization in @SysBranch. As
                // with the object delete, the ID string goes through unparsed.
                IList<ParameterBase> parameterCollection = new DefaultParameter[]
                {
                    new DefaultParameter
                    {
                        Name="@SysBranch",
                        Direction=Direction.Input,
                        Value=orgId
                    },
                    new DefaultParameter
                    {
                        Name="@DeleteIDs",
                        Direction=Direction.Input,
                        Value=tableId
                    }
                };

                DatabaseService.ExecuteNonQuery("PS1ObjectTableDelete", parameterCollection);

                result = true;
            }
            catch (Exception err)
            {
                result = false;
                // Unlike PS1ObjectDelete, this catch takes every exception type and rewraps it as
                // a plain Exception that keeps only the message.
                throw new Exception(err.Message);
            }
            return result;
        }





        public IEnumerable<S1Object_Attribute> PS1ObjectAttrGet(string orgId, string tableId, int Is_refDic)
        {
            IList<ParameterBase> parameterBaseCollection = new DefaultParameter[]
            {
                
                 new DefaultParameter()
                {
                   Name="@SysBranch",
                   Direction= Direction.Input,
                   Value=orgId
                },
                new DefaultParameter()
                { 
                  Name="@TableID",
                  Direction= Direction.Input,
                  Value=tableId
                },
                 new DefaultParameter()
                { 
                  Name="@Is_RefDic",
                  Direction= Direction.Input,
                  Value=Is_refDic
                }
                
            };

            // Rows come back mapped to S1Object_Attribute; there is no filtering or ordering on
            // this side.
            return DatabaseService.ExecuteReader<S1Object_Attribute>("PS1ObjectAttrGet", parameterBaseCollection);
        }
    }
}
