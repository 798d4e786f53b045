/*
 * Writes each message as one line to standard output, with nothing added to it.
 */
using System;

namespace JalriMex.Service.Utility
{
    /// <summary>
    /// 把日志显示在控制台上
    /// </summary>
    public class ConsoleLog
    {
        public void WriteLog(string message)
        {
            Console.WriteLine(message);
        }
    }
}
