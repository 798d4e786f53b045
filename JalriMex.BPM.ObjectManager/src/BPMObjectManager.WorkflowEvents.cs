/*
 * Each public method wraps one stored procedure on the BPM database: it copies its arguments, or
 * the properties of an event object, into a fixed array of input-only DefaultParameter objects and
 * passes that array to DatabaseService by procedure name. The methods share no state beyond
 * DatabaseService and need no call order among themselves. One query returns WFInstance rows from
 * ExecuteReader. The Add methods that record events report success from the ExecuteNonQuery
 * result, while the others return true whenever the call does not throw.
 */
using System.Collections.Generic;
using JalriMex.ObjectBase;
using JalriMex.BPMObject;
using JalriMex.BPM.DataAccess.Common;
using System.Data.SqlClient;

namespace JalriMex.BPM.ObjectManager
{
    public partial class BPMObjectManager : IBPMObjectManager
    {
        /// <summary>
        /// 流程实例替换
        /// </summary>
        /// <param name="oldWFInstanceID">原实例ID</param>
        /// <param name="newWFInstanceID">新实例ID</param>
        public bool ReStartWF(string oldWFInstanceID, string newWFInstanceID)
        {
            // The DefaultParameter array is stored through an IList<ParameterBase> reference by
            // array covariance, so the list has a fixed size: Add or Remove on it throws
            // NotSupportedException, and storing a ParameterBase that is not a DefaultParameter
            // throws ArrayTypeMismatchException.
            IList<ParameterBase> paramsList = new DefaultParameter[]
            {
                new DefaultParameter()
                {
                    // These parameter names have no "p_" prefix, unlike most of the other calls
                    // here. Each name must match the procedure's own parameter name, so they
                    // cannot be made uniform on this side alone.
                    Name="@OldWFInstanceID",
                    Direction = Direction.Input,
                    Value=oldWFInstanceID
                },
                new DefaultParameter()
                {
                    Name="@NewWFInstanceID",
                    Direction = Direction.Input,
                    Value=newWFInstanceID
                }
            };
            // The ExecuteNonQuery result is dropped, so how many rows the replacement touched is
            // never checked here.
            DatabaseService.ExecuteNonQuery("P1WFInstanceReplace", paramsList);
            // True means only that the call completed without throwing; it is returned even when
            // neither ID matched any row.
            return true;
        }



        /// <summary>
        /// 取回流程实例集合
        /// </summary>
        /// <param name="wfInstanceName">流程实例名称</param>
        /// <param name="wfType">流程类型:true,进行中的流程</param>
        public IEnumerable<WFInstance> GetWFInstancesByMaintain(string wfInstanceName, bool wfType)
        {
            // Both values go straight to the procedure; the name is not trimmed or checked for
            // null or empty here, so any filtering on it happens inside
            // P1GetWFInstancePageByMaintain.
            IList<ParameterBase> paramsList = new DefaultParameter[] {  
                new DefaultParameter()
                {
                    Name="@p_WFInstanceName",
                    Value=wfInstanceName,
                    Direction = Direction.Input
                },new DefaultParameter()
                {
                    Name="@p_WFType",
                    Direction = Direction.Input,
                    Value=wfType
                }
            };
            // The procedure name is wrapped in square brackets, SQL Server identifier quoting,
            // while the other calls in this class pass bare names. Mapping the result rows to
            // WFInstance is left to ExecuteReader<T>.
            return DatabaseService.ExecuteReader<WFInstance>("[P1GetWFInstancePageByMaintain]", paramsList);

        }

        /// <summary>
        /// 管理员删除实例的任务实例
        /// </summary>
        /// <param name="wfInstanceIDs">实例ID</param>
        public bool RemainWFTaskInstanceByWFInstanceIDs(string wfInstanceIDs)
        {
            // All instance IDs travel as one string; this method neither splits nor validates it,
            // so its format is whatever P1RemainWFTaskInstanceByID accepts.
            IList<ParameterBase> paramsList = new DefaultParameter[]
                {
                    new DefaultParameter()
                    {
                        Name="@p_WFInstanceIDs",
                        Direction = Direction.Input,
                        Value=wfInstanceIDs
                    }
                };
            // The affected-row count is not read, so an ID string that matches nothing still
            // counts as success.
            DatabaseService.ExecuteNonQuery("P1RemainWFTaskInstanceByID", paramsList);
            // True is returned on every call that does not throw.
            return true;
        }

        /// <summary>
        /// 管理员更新实例状态
        /// </summary>
        /// <param name="wfInstanceIDs">实例ID</param>
        /// <param name="newWFStatus">新状态</param>
        /// <param name="cmd">命令</param>
        public bool RemainWFInstanceStatus(string wfInstanceIDs, EnumWFStatus newWFStatus, string cmd)
        {
            // The three values are passed as given. The status goes in as the EnumWFStatus value
            // itself, and any conversion to a database type is left to DatabaseService.
            IList<ParameterBase> paramsList = new DefaultParameter[]
                {
                    new DefaultParameter()
                    {
                        Name="@p_WFInstanceIDs",
                        Direction = Direction.Input,
                        Value=wfInstanceIDs
                    },
                    new DefaultParameter()
                    {
                        Name="@p_NStatus",
                        Direction = Direction.Input,
                        Value=newWFStatus
                    },
                     new DefaultParameter()
                    {
                        Name="@p_cmd",
                        Direction = Direction.Input,
                        Value=cmd
                    }
                };
            // As in the other administrative calls, the row count from ExecuteNonQuery is
            // discarded.
            DatabaseService.ExecuteNonQuery("P1RemainUpdateWFInstanceStatus", paramsList);
            // True only signals that no exception was raised, not that any instance status
            // changed.
            return true;
        }


        /// <summary>
        /// 退回流程实例节点
        /// </summary>
        /// <param name="wfTaskInstanceID">任务实例ID</param>
        public bool BackWFTask(string wfTaskInstanceID)
        {
            // Only the task instance ID is sent, so the procedure must find the instance and the
            // step to return to from that ID alone.
            IList<ParameterBase> paramsList = new DefaultParameter[]
                {
                    new DefaultParameter()
                    {
                        Name="@p_WFTaskInstanceID",
                        Direction = Direction.Input,
                        Value=wfTaskInstanceID
                    }
                };
            // This procedure changes data, yet it is run through ExecuteNonQuery with its result
            // ignored, the same as the other write calls.
            DatabaseService.ExecuteNonQuery("P1GetBackWFTaskInstanceByID", paramsList);
            // Returned unconditionally once the call completes.
            return true;
        }


        /// <summary>
        /// 添加任务实例操作事件
        /// </summary>
        /// <param name="wfTaskInstanceEvent">任务实例事件</param>
        public bool AddWFTaskInstanceEvent(WFTaskInstanceEvent wfTaskInstanceEvent)
        {
            // Each of the ten WFTaskInstanceEvent properties maps to one input parameter. A null
            // wfTaskInstanceEvent throws NullReferenceException here, while the array is built and
            // before any database call.
            IList<ParameterBase> paramsList = new DefaultParameter[]
                {
                    new DefaultParameter()
                    {
                        Name="@p_WFTaskInstanceEventID",
                        Direction = Direction.Input,
                        Value=wfTaskInstanceEvent.WFTaskInstanceEventID
                    },
                     new DefaultParameter()
                    {
                        Name="@p_WFTaskInstanceID",
                        Direction = Direction.Input,
                        Value=wfTaskInstanceEvent.WFTaskInstanceID
                    },
                      new DefaultParameter()
                    {
                        Name="@p_WFInstanceID",
                        Direction = Direction.Input,
                        Value=wfTaskInstanceEvent.WFInstanceID
                    },
                      new DefaultParameter()
                    {
                        Name="@p_RecordNumber",
                        Direction = Direction.Input,
                        Value=wfTaskInstanceEvent.RecordNumber
                    },
                     new DefaultParameter()
                    {
                        Name="@p_EventState",
                        Direction = Direction.Input,
                        Value=wfTaskInstanceEvent.EventState
                    },
                      new DefaultParameter()
                    {
                        Name="@p_TraceLevel",
                        Direction = Direction.Input,
                        Value=wfTaskInstanceEvent.TraceLevel
                    },
                     new DefaultParameter()
                    {
                        Name="@p_WFTaskInstanceName",
                        Direction = Direction.Input,
                        Value=wfTaskInstanceEvent.WFTaskInstanceName
                    },
                     new DefaultParameter()
                    {
                        Name="@p_SerializedArguments",
                        Direction = Direction.Input,
                        Value=wfTaskInstanceEvent.SerializedArguments
                    },
                     new DefaultParameter()
                    {
                        Name="@p_SerializedVariables ",
                        Direction = Direction.Input,
                        Value=wfTaskInstanceEvent.SerializedVariables
                    },
                     new DefaultParameter()
                    {
                        Name="@p_CreateDT",
                        Direction = Direction.Input,
                        Value=wfTaskInstanceEvent.CreateDT
                    }
                };
            // Success is tied to ExecuteNonQuery returning exactly 0. If it reports 1 affected
            // row, the method returns false, so the result depends on what count
            // P1AddWFTaskInstanceEvent reports back, not merely on whether it ran.
            if (0 == DatabaseService.ExecuteNonQuery("P1AddWFTaskInstanceEvent", paramsList))
            { return true; }
            else { return false; }
        }


        /// <summary>
        /// 添加流程实例事件
        /// </summary>
        /// <param name="wfInstanceEvent">流程实例事件</param>
        public bool AddWFInstanceEvent(WFInstanceEvent wfInstanceEvent)
        {
            // Nine WFInstanceEvent properties, from the event ID through CreateDT, become input
            // parameters. A null wfInstanceEvent fails on the first property read.
            IList<ParameterBase> paramsList = new DefaultParameter[]
                {new DefaultParameter()
                {
                    // The event ID comes from the caller's object and is passed as an input, not
                    // read back as an output, so the caller has to fill it in before calling.
                    Name="@p_WFInstanceEventID",
                    Direction = Direction.Input,
                    Value=wfInstanceEvent.WFInstanceEventID
                },
            new DefaultParameter()
                {
                    Name="@p_WFInstanceID",
                    Direction = Direction.Input,
                    Value=wfInstanceEvent.WFInstanceID
                }
            ,new DefaultParameter()
                {
                    Name="@p_RecordNumber",
                    Direction = Direction.Input,
                    Value=wfInstanceEvent.RecordNumber
                }
            ,new DefaultParameter()
                {
                    Name="@p_EventState",
                    Direction = Direction.Input,
                    Value=wfInstanceEvent.EventState
                }
            ,new DefaultParameter()
                {
                    Name="@p_TraceLevel",
                    Direction = Direction.Input,
                    Value=wfInstanceEvent.TraceLevel
                }
            ,new DefaultParameter()
                {
                    Name="@p_Reason",
                    Direction = Direction.Input,
                    Value=wfInstanceEvent.Reason
                }
            ,new DefaultParameter()
                {
                    Name="@p_ExceptionDetails",
                    Direction = Direction.Input,
                    Value=wfInstanceEvent.ExceptionDetails
                }
            ,new DefaultParameter()
                {
                    Name="@p_SerializedAnnotations",
                    Direction = Direction.Input,
                    Value=wfInstanceEvent.SerializedAnnotations
                }
            ,new DefaultParameter()
                {
                    Name="@p_CreateDT",
                    Direction = Direction.Input,
                    Value=wfInstanceEvent.CreateDT
                }
            };
            // As in AddWFTaskInstanceEvent, only a result of 0 gives true; any other value, such
            // as 1, gives false.
            if (0 == DatabaseService.ExecuteNonQuery("P1AddWFInstanceEvent", paramsList))
            { return true; }
            else { return false; }
        }

        /// <summary>
        /// 添加扩展任务实例事件
        /// </summary>
        /// <param name="extenedTaskEvent">扩展任务事件</param>
        public bool AddExtendedTaskEvent(ExtendedTaskEvent extenedTaskEvent)
        {
            // Thirteen ExtendedTaskEvent properties are sent, covering the task, its child task
            // and its fault task IDs and names, plus annotations and creation time; a null
            // argument throws while this array is built.
            IList<ParameterBase> paramsList = new DefaultParameter[]
                {
                    new DefaultParameter()
                    {
                        // The parameter names here must match P1AddExtendedTaskEvent's declared
                        // parameters exactly, character for character.
                        Name="@p_ExtendedTaskEventID",
                        Direction = Direction.Input,
                        Value=extenedTaskEvent.ExtendedTaskEventID
                    },  
                    new DefaultParameter()
                    {
                        Name="@p_WFTaskInstanceID",
                        Direction = Direction.Input,
                        Value=extenedTaskEvent.WFTaskInstanceID
                    },  
                    new DefaultParameter()
                    {
                        Name="@p_WFInstanceID",
                        Direction = Direction.Input,
                        Value=extenedTaskEvent.WFInstanceID
                    },  
                    new DefaultParameter()
                    {
                        Name="@p_RecordNumber",
                        Direction = Direction.Input,
                        Value=extenedTaskEvent.RecordNumber
                    },  
                    new DefaultParameter()
                    {
                        Name="@p_TraceLevel",
                        Direction = Direction.Input,
                        Value=extenedTaskEvent.TraceLevel
                    },  
                    new DefaultParameter()
                    {
                        Name="@p_WFTaskInstanceName ",
                        Direction = Direction.Input,
                        Value=extenedTaskEvent.WFTaskInstanceName
                    },  
                    new DefaultParameter()
                    {
                        Name="@p_ChildWFTaskInstanceID",
                        Direction = Direction.Input,
                        Value=extenedTaskEvent.ChildWFTaskInstanceID
                    },  
                    new DefaultParameter()
                    {
                        Name="@p_ChildWFTaskInstanceName",
                        Direction = Direction.Input,
                        Value=extenedTaskEvent.ChildWFTaskInstanceName
                    },  
                    new DefaultParameter()
                    {
                        Name="@p_FaultWFTaskInstanceID",
                        Direction = Direction.Input,
                        Value=extenedTaskEvent.FaultWFTaskInstanceID
                    },  
                    new DefaultParameter()
                    {
                        Name="@p_FaultWFTaskInstanceName",
                        Direction = Direction.Input,
                        Value=extenedTaskEvent.FaultWFTaskInstanceName
                    },  
                    new DefaultParameter()
                    {
                        Name="@p_FaultDetails",
                        Direction = Direction.Input,
                        Value=extenedTaskEvent.FaultDetails
                    },  
                    new DefaultParameter()
                    {
                        Name="@p_SerializedAnnotations",
                        Direction = Direction.Input,
                        Value=extenedTaskEvent.SerializedAnnotations
                    },  
                    new DefaultParameter()
                    {
                        Name="@p_CreateDT",
                        Direction = Direction.Input,
                        Value=extenedTaskEvent.CreateDT
                    }  
                };
            // The same rule applies here: true only when ExecuteNonQuery returns 0, and false for
            // any nonzero count.
            if (0 == DatabaseService.ExecuteNonQuery("P1AddExtendedTaskEvent", paramsList))
            { return true; }
            else { return false; }
        }

        /// <summary>
        /// 流程实例结束后事件
        /// </summary>
        /// <param name="wfInstanceID">实例ID</param>
        public bool WFInstanceEndAfter(string wfInstanceID)
        {
            // A single instance ID is the only input; whatever happens after the instance ends is
            // done inside P1WFInstanceEndAfter.
            IList<ParameterBase> paramsList = new DefaultParameter[]
                {
                    new DefaultParameter()
                    {
                        // This name lacks the "p_" prefix, like the pair in ReStartWF.
                        Name="@WFInstanceID",
                        Direction = Direction.Input,
                        Value=wfInstanceID
                    }  
                };
            // The result is ignored, so a missing or already processed instance is not reported to
            // the caller.
            DatabaseService.ExecuteNonQuery("P1WFInstanceEndAfter", paramsList);
            // True is returned on every call that does not throw.
            return true;
        }
    }
}
