using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace JalriMex.Presentation
{
    /// <summary>
    /// 当试图向向页面展示设备重复添加单例页面展示服务时引发的异常。
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    public class SingletonDuplicatedException : ApplicationException
    {
        /// <summary>
        /// 初始化“SingletonDuplicatedException”的新实例。
        /// </summary>
        public SingletonDuplicatedException()
        {
        }

        /// <summary>
        /// 使用指定的错误消息初始化“SingletonDuplicatedException”的新实例。
        /// </summary>
        /// <param name="message">
        /// 描述错误的消息。
        /// </param>
        public SingletonDuplicatedException(string message) : base(message)
        {
        }

        /// <summary>
        /// 使用序列化数据初始化“SingletonDuplicatedException”的新实例。
        /// </summary>
        /// <param name="info">
        /// 保存序列化对象数据的对象(与类一起传输时)或存储在名称值对表中(当在内部保存类时)。
        /// </param>
        /// <param name="context">
        /// 包含有关序列化流的源或目标的上下文信息的对象。
        /// </param>
        protected SingletonDuplicatedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// 使用指定的错误消息和对作为此异常原因的内部异常的引用初始化“SingletonDuplicatedException”的新实例。
        /// </summary>
        /// <param name="message">
        /// 描述错误的消息。
        /// </param>
        /// <param name="inner">
        /// 内部异常。
        /// </param>
        public SingletonDuplicatedException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
