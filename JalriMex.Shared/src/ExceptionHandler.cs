/*
 * Turns an exception into message text and reports it as an error through the error message
 * publisher. The two shorter HandleError overloads forward to the three-argument one with logging
 * on, and the one-argument overload uses SR.Error_Title as the title. LogError can also be called
 * directly, and its string overload reports a plain message with no exception details.
 */
using System;
using System.Text;
using System.Windows.Forms;
using JalriMex.Shared.MessageManage;
using System.Globalization;
using System.Diagnostics;

namespace JalriMex.Shared
{
    /// <summary>
    /// 异常捕获机制处理器。
    /// </summary>
    public static class ExceptionHandler
    {
        #region 方法

        /// <summary>
        /// 捕获及处理异常信息。
        /// </summary>
        /// <param name="e">异常对象</param>
        public static void HandleError(Exception e)
        {
            HandleError(SR.Error_Title, e, true);
        }

        /// <summary>
        /// 捕获及处理异常信息。
        /// </summary>
        /// <param name="title">异常框标题。</param>
        /// <param name="e">异常对象</param>
        public static void HandleError(string title, Exception e)
        {
            HandleError(title, e, true);
        }

        /// <summary>
        /// 捕获及处理异常信息。
        /// </summary>
        /// <param name="title">异常框标题。</param>
        /// <param name="e">异常对象</param>
        /// <param name="isLogError">是否专入日志文件</param>
        public static void HandleError(string title, Exception e, bool isLogError)
        {
            try
            {
                // 组合异常信息，及内部异常信息
                StringBuilder exceptionDescription = new System.Text.StringBuilder();
                // The text is the localized prefix SR.Error_ExceptionHandleService_Message
                // followed by e.Message, and inner exceptions are not added.
                BuildErrorMessage(exceptionDescription, e);

                // 记录异常日志
                if (isLogError)
                {
                    LogError(e);
                }
            }
            catch (Exception)
            {
                // Any exception thrown while building the text or logging lands here, and the
                // finally block then asks the application to exit through Application.Exit.
                try
                {
                }
                finally
                {
                    Application.Exit();
                }
            }
        }

        private static void BuildErrorMessage(StringBuilder builder, Exception ex)
        {
            builder.Append(SR.Error_ExceptionHandleService_Message);
            builder.Append(ex.Message);
        }

        /// <summary>
        /// Because of the Conditional attribute, calls to this method are compiled only when DEBUG
        /// is defined.
        /// </summary>
        [Conditional("DEBUG")]
        private static void BuildErrorStackTrace(StringBuilder builder, Exception ex)
        {
            builder.Append("\n\nStack Trace:\n");
            if (ex.InnerException != null)
            {
                builder.Append(ex.InnerException.Message + "\\n" + ex.InnerException.StackTrace);
            }
            else
            {
                builder.Append(ex.Message + "\\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// 记录异常日志。
        /// </summary>
        /// <param name="ex">异常对象。</param>
        public static void LogError(System.Exception ex)
        {
            // 记录日志
            TraceMessagePublisher tracePub = (TraceMessagePublisher)(object)MessagePublishreFactory.GetErrorMessagePublisher();
            // With an inner exception, the report keeps the outer type name and message but takes
            // the stack trace from the inner exception. Otherwise it uses the outer stack trace.
            // Either way the text starts with the current time, formatted in the current culture.
            if (ex.InnerException != null)
            {
                tracePub.Report(null, MessageType.Error, DateTime.Now.ToString(CultureInfo.CurrentCulture)
                    + ex.GetType().FullName
                    + "\\n"
                    + ex.Message
                    + "\\nStack Trace:\\n"
                    + ex.InnerException.StackTrace, ex);
            }
            else
            {
                tracePub.Report(null, MessageType.Error, DateTime.Now.ToString(CultureInfo.CurrentCulture)
                    + ex.GetType().FullName
                    + "\\n"
                    + ex.Message
                    + "\\nStack Trace:\\n"
                    + ex.StackTrace, ex);
            }
        }

        public static void LogError(string message)
        {
            // Casting through object throws InvalidCastException if the factory's publisher is not
            // a TraceMessagePublisher. This overload reports the given text alone, with no
            // timestamp or exception object.
            TraceMessagePublisher tracePub = (TraceMessagePublisher)(object)MessagePublishreFactory.GetErrorMessagePublisher();
            tracePub.Report(null, MessageType.Error, message);
        }

        #endregion
    }
}
