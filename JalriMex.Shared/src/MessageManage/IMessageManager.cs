/*
 * Declares two message contracts. One accepts progress and typed reports and manages TraceListener
 * subscribers; the other writes reports and refreshes progress.
 */
using System;
using System.Diagnostics;

namespace JalriMex.Shared.MessageManage {
    public interface IMessagePublisher {
        void ReportProgress(object reporter, int progress);
        void Report(object reporter, MessageType type, string message);
        void Report(object reporter, MessageType type, string message, Exception ex);
        /// <summary>
        /// The widest overload, which also carries a subreport object and an exception.
        /// </summary>
        void Report(object reporter, object subreport, MessageType type, string message, Exception ex);

        void AddListener(TraceListener listener);
        void RemoveListener(TraceListener listener);
        void RemoveListenerAt(int index);
        void Clear();
    }

    public interface IMessageReport {
        void ReportWrite(object reporter, object subreport,MessageType messageType, string message, Exception ex);
        void RefreshProgress(object reporter, int progress);
        void Clear();
    }
}
