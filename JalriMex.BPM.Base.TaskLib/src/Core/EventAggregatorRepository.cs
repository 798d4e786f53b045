/*
 * Provides one process-wide Prism event aggregator, created lazily on first access, and declares a
 * string-payload event published after a template is selected.
 */
using Microsoft.Practices.Prism.Events;

namespace JalriMex.BPM.Base.TaskLib.Core
{
    /// <summary>
    /// 事件（模板选择之后发布）
    /// </summary>
    class FormTemplateIDEvent:CompositePresentationEvent<string>
    {
    }

    /// <summary>
    /// 事件队列
    /// </summary>
    public class EventAggregatorRepository
    {
        private static readonly object syncObj = new object();
        private static IEventAggregator _eventAggregator;

        public static IEventAggregator EventAggregator
        {
            get
            {
                if (_eventAggregator == null)
                {
                    // The lock and second null check stop two threads that both saw null from each
                    // creating their own aggregator.
                    lock (syncObj)
                    {
                        if (_eventAggregator == null)
                        {
                            _eventAggregator = new EventAggregator();
                        }
                    }
                }
                return _eventAggregator;
            }
        }
    }
}
