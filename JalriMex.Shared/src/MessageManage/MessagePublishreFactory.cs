/*
 * Lazily builds one shared error publisher wired to the error log listener and hands that same
 * instance to every caller.
 */
namespace JalriMex.Shared.MessageManage
{
    /// <summary>
    /// 消息发布器工厂
    /// </summary>
    public static class MessagePublishreFactory
    {
        private static object syncObj = new object();

        private static IMessagePublisher errorPublisher;

        /// <summary>
        /// 获取错误消息发布器，它把消息写入错误日志（FileLogListener.ErrorListener）。
        /// </summary>
        public static IMessagePublisher GetErrorMessagePublisher()
        {
            // The lock lets only one of several concurrent first callers create and register the
            // publisher, so all callers get the same instance.
            lock (syncObj)
            {
                if (errorPublisher == null)
                {
                    errorPublisher = new TraceMessagePublisher("JalriMexErrorLog");
                    errorPublisher.AddListener(FileLogListener.ErrorListener);
                }
                return errorPublisher;
            }
        }
    }
}
