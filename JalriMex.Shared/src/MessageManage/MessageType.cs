/*
 * Kinds of report message, numbered from zero in the order listed.
 */
using System;
using JalriMex.Shared.MessageManage;


namespace JalriMex.Shared.MessageManage {
    public enum MessageType {
        Information = 0,
        Progress,
        Warning,
        Error,
        BeginExecute,
        StopExecute,
        EndExecute,
        Success
    }


}
