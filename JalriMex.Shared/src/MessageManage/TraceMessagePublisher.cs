/*
 * Publishes messages by passing each report to a list of TraceListeners under one source name.
 * Every Report overload and ReportProgress funnel into the five-argument Report. That Report maps
 * the message type to a TraceEventType and calls TraceData on each listener while holding the list
 * lock. Adding, removing and clearing listeners take the same lock, so the list cannot change
 * during a broadcast.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace JalriMex.Shared.MessageManage
{
    /// <summary>
    /// 跟踪消息发布器：把消息交给各监听器的 TraceData 记录。
    /// </summary>
    public class TraceMessagePublisher : IMessagePublisher
    {
        private string source;

        private List<TraceListener> listeners = new List<TraceListener>();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="source">跟踪源名称</param>
        public TraceMessagePublisher(string source)
        {
            this.source = source;
        }

        public void ReportProgress(object reporter, int progress)
        {
            // Progress is sent as its decimal text, so 42 becomes "42", with type Progress at
            // Information level.
            Report(reporter, null, MessageType.Progress, progress.ToString(), null);
        }

        public void Report(object reporter, MessageType type, string message)
        {
            Report(reporter, null, type, message, null);
        }

        public void Report(object reporter, MessageType type, string message, Exception ex)
        {
            Report(reporter, null, type, message, ex);
        }

        /// <summary>
        /// 发布消息。监听器收到的数据依次为：消息类型、报告者、消息、异常（无异常时为空串）。
        /// </summary>
        public void Report(object reporter, object subreport, MessageType type, string message, Exception ex)
        {
            // Error and Warning keep their own levels; every other type, Progress included,
            // becomes Information.
            TraceEventType eventType = type == MessageType.Error ? TraceEventType.Error
                : type == MessageType.Warning ? TraceEventType.Warning : TraceEventType.Information;
            lock (listeners)
            {
                foreach (TraceListener listener in listeners)
                {
                    // A null ex is replaced by an empty string, so listeners always receive four
                    // data items. Each listener gets its own new TraceEventCache.
                    listener.TraceData(new TraceEventCache(), source, eventType, 0, type, reporter, message, (object)ex ?? string.Empty);
                }
            }
        }

        public void AddListener(TraceListener listener)
        {
            lock (listeners)
            {
                listeners.Add(listener);
            }
        }

        public void RemoveListener(TraceListener listener)
        {
            lock (listeners)
            {
                listeners.Remove(listener);
            }
        }

        public void RemoveListenerAt(int index)
        {
            lock (listeners)
            {
                // RemoveAt throws ArgumentOutOfRangeException when index is outside the list.
                listeners.RemoveAt(index);
            }
        }

        public void Clear()
        {
            lock (listeners)
            {
                listeners.Clear();
            }
        }
    }
}
