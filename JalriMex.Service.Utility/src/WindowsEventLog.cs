/*
 * Writes messages to the Windows event log under a source name taken from the ServiceLog app
 * setting, optionally echoing them to a ConsoleLog. Any exception raised while writing is
 * swallowed.
 */
using System.Diagnostics;
using System.Configuration;

namespace JalriMex.Service.Utility
{
    public class WindowsEventLog
    {
        /// <summary>
        /// Log显示的地方，用于测试代码状态
        /// </summary>
        public static ConsoleLog LogShow = null;       

        /// <summary>
        /// windows事件日志的Source
        /// </summary>
        public static string LogSource = ConfigurationManager.AppSettings["ServiceLog"];

        /// <summary>
        /// 把日志信息写入Windows事件日志       
        /// </summary>
        /// <param name="message">日志信息</param>
        /// <param name="logEntryType">EventLogEntryType</param>
        private static void WriteLog(string message, EventLogEntryType logEntryType)
        {
            try
            {
                // LogSource is read once when the class is initialised and is null if the
                // ServiceLog setting is missing. The event log is written first, so if that call
                // throws, the echo to LogShow is skipped too.
                EventLog.WriteEntry(LogSource, message, logEntryType);
                // A null LogShow turns the echo off.
                if (LogShow != null)
                {
                    LogShow.WriteLog(message);
                }
            }
            catch
            {

            }           
        }

        /// <summary>
        /// 写错误日志
        /// </summary>
        public static void WriteErrorLog(string message)
        {
            try
            {
                WriteLog(message, EventLogEntryType.Error);
            }
            catch
            {

            }
        }

        /// <summary>
        /// 正常日志
        /// </summary>
        public static void WriteInformationLog(string message)
        {
            try
            {
                WriteLog(message, EventLogEntryType.Information);
            }
            catch
            {

            }
        }
    }
}
