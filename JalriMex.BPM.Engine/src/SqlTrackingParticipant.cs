/*
 * Workflow tracking participant that saves three kinds of tracking records through the object
 * manager. Workflow instance records become instance events, activity state records become task
 * instance events, and fault propagation records become extended task events. Each row gets a new
 * GUID key, the instance id as a string, the record number, the trace level and the event time in
 * local time. Track tests the types in that order and stops at the first match; any other record
 * type is ignored.
 */
using System;
using System.Activities.Tracking;
using System.Linq;
using JalriMex.BPMObject;
using JalriMex.BPM.ObjectManager;

namespace JalriMex.BPM.Engine
{
    /// <summary>
    /// 数据库跟踪器
    /// 将跟踪记录（实例事件、任务事件、错误传递）写入数据库
    /// </summary>
    public class SqlTrackingParticipant : TrackingParticipant
    {
        /// <summary>
        /// 写入一条跟踪记录
        /// </summary>
        /// <param name="record"></param>
        /// <param name="timeout"></param>
        protected override void Track(TrackingRecord record, TimeSpan timeout)
        {
            WorkflowInstanceRecord instanceRecord = record as WorkflowInstanceRecord;
            if (instanceRecord != null)
            {
                // Aborted and unhandled-exception records derive from WorkflowInstanceRecord, so
                // they enter this branch. These two casts pick out their extra details and leave
                // null for every other instance record.
                WorkflowInstanceAbortedRecord aborted = record as WorkflowInstanceAbortedRecord;
                WorkflowInstanceUnhandledExceptionRecord unhandled = record as WorkflowInstanceUnhandledExceptionRecord;
                // Annotations are flattened into key=value pairs joined by ';'. For example, {a:1,
                // b:2} becomes "a=1;b=2". EventTime is UTC in WF tracking, so it is converted to
                // local time before storing.
                BPMObjectManager.ManagerInstance().AddWFInstanceEvent(new WFInstanceEvent
                {
                    WFInstanceEventID = Guid.NewGuid().ToString(),
                    WFInstanceID = record.InstanceId.ToString(),
                    RecordNumber = record.RecordNumber,
                    EventState = instanceRecord.State,
                    TraceLevel = (short)record.Level,
                    Reason = aborted != null ? aborted.Reason : null,
                    ExceptionDetails = unhandled != null ? unhandled.UnhandledException.ToString() : null,
                    SerializedAnnotations = string.Join(";", record.Annotations.Select(a => a.Key + "=" + a.Value)),
                    CreateDT = record.EventTime.ToLocalTime()
                });
                return;
            }
            ActivityStateRecord stateRecord = record as ActivityStateRecord;
            if (stateRecord != null)
            {
                // Activity.Id is the activity's position id in the workflow definition (such as
                // "1.3"). It is not a per-instance key, so the same id repeats across instances.
                // Arguments and variables are flattened like the annotations above.
                BPMObjectManager.ManagerInstance().AddWFTaskInstanceEvent(new WFTaskInstanceEvent
                {
                    WFTaskInstanceEventID = Guid.NewGuid().ToString(),
                    WFTaskInstanceID = stateRecord.Activity.Id,
                    WFInstanceID = record.InstanceId.ToString(),
                    RecordNumber = record.RecordNumber,
                    EventState = stateRecord.State,
                    TraceLevel = (short)record.Level,
                    WFTaskInstanceName = stateRecord.Activity.Name,
                    SerializedArguments = string.Join(";", stateRecord.Arguments.Select(a => a.Key + "=" + a.Value)),
                    SerializedVariables = string.Join(";", stateRecord.Variables.Select(v => v.Key + "=" + v.Value)),
                    CreateDT = record.EventTime.ToLocalTime()
                });
                return;
            }
            FaultPropagationRecord faultRecord = record as FaultPropagationRecord;
            if (faultRecord != null)
            {
                // FaultHandler is null when no activity handled the fault, so both handler columns
                // stay null in that case.
                BPMObjectManager.ManagerInstance().AddExtendedTaskEvent(new ExtendedTaskEvent
                {
                    ExtendedTaskEventID = Guid.NewGuid().ToString(),
                    WFTaskInstanceID = faultRecord.FaultSource.Id,
                    WFInstanceID = record.InstanceId.ToString(),
                    RecordNumber = record.RecordNumber,
                    TraceLevel = (short)record.Level,
                    WFTaskInstanceName = faultRecord.FaultSource.Name,
                    FaultWFTaskInstanceID = faultRecord.FaultHandler != null ? faultRecord.FaultHandler.Id : null,
                    FaultWFTaskInstanceName = faultRecord.FaultHandler != null ? faultRecord.FaultHandler.Name : null,
                    FaultDetails = faultRecord.Fault.ToString(),
                    CreateDT = record.EventTime.ToLocalTime()
                });
            }
        }
    }
}
