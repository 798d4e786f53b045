using System.Globalization;

namespace JalriMex.Shared
{
    /// <summary>
    /// 本程序集的界面字符串。
    /// </summary>
    public class SR
    {
        /// <summary>
        /// 字符串的区域性，由 LocalizationEngine 设置。
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// 异常框标题。
        /// </summary>
        public static string Error_Title
        {
            get { return "错误"; }
        }

        /// <summary>
        /// 异常信息的开头，其后接异常消息。
        /// </summary>
        public static string Error_ExceptionHandleService_Message
        {
            get { return "系统发生异常："; }
        }

        /// <summary>
        /// 加载中提示。
        /// </summary>
        public static string LoadingMessage
        {
            get { return "正在加载，请稍候..."; }
        }
    }
}
