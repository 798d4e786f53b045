/*
 * Trace listener that buffers trace records in memory and appends them to a text file in the
 * application's base directory. TraceData formats each accepted record into UTF-16 bytes in a
 * MemoryStream; a three-second timer calls WriteLog, which decodes the buffer, appends it to the
 * file through a temporary StreamWriter and discards it. Two lazily created shared instances write
 * to EventLog.txt and ErrorLog.txt. All instances serialize buffering and writing through one
 * static lock.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.ComponentModel;
using System.Diagnostics;
using System.Timers;

namespace JalriMex.Shared.MessageManage
{
    /// <summary>
    /// 文件系统事件日志记录监听类
    /// </summary>
    public class FileLogListener : TextWriterTraceListener
    {
        private static object lockEventObj = new object();

        private static object lockErrorObj = new object();

        /// <summary>
        /// Static, so the event and error listeners share it: a flush in one blocks buffering in
        /// the other.
        /// </summary>
        private static object syncObj = new object();


        private static FileLogListener eventListener;
        private static FileLogListener errorListener;

        private const string log = "log";
        private string path;

        /// <summary>
        /// Null means nothing is pending; TraceData creates it on the first record after a flush,
        /// and WriteLog closes and clears it.
        /// </summary>
        private volatile MemoryStream reportCache = null;

        /// <summary>
        /// 定时器
        /// </summary>
        Timer timer;

        /// <summary>
        /// 事件日志单件模式
        /// </summary>
        public static FileLogListener EventListener
        {
            get
            {
                if (eventListener == null)
                {
                    // 确保只有一个控制器创建成功
                    lock (lockEventObj)
                    {
                        // Checked again inside the lock so that two threads passing the outer
                        // check together create only one listener; ErrorListener uses the same
                        // double check.
                        if (eventListener == null)
                        {
                            eventListener = new FileLogListener("JalriMexEventLog", "EventLog.txt");
                        }
                    }
                }
                return eventListener;
            }
        }

        /// <summary>
        /// 错误日志单件模式
        /// </summary>
        public static FileLogListener ErrorListener
        {
            get
            {
                if (errorListener == null)
                {
                    // 确保只有一个控制器创建成功
                    lock (lockErrorObj)
                    {
                        if (errorListener == null)
                        {
                            errorListener = new FileLogListener("JalriMexErrorLog", "ErrorLog.txt");
                        }
                    }
                }
                return errorListener;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="folder">应用程序目录</param>
        /// <param name="fileName">文件名</param>
        public FileLogListener(string folder, string fileName)
        {
            string log = fileName;

            // Fires every 3000 ms on a thread-pool thread and repeats, because AutoReset keeps its
            // default of true; each tick flushes whatever has been buffered.
            timer = new Timer(3000);
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
            timer.Enabled = true;

            CreateWriter(folder, log);
            // SourceLevels.All lets every event type through, so TraceData buffers every call.
            Filter = new EventTypeFilter(SourceLevels.All);
        }

        void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            WriteLog();
        }

        /// <summary>
        /// 向文件中写出Cache记录
        /// </summary>
        [Browsable(false)]
        public void WriteLog()
        {
            lock (syncObj)
            {
                // A null cache means no records since the last flush, so no file is opened.
                if (reportCache != null)
                {


                    try
                    {

                        using (StreamWriter swe = new StreamWriter(path, true))
                        {
                            // The base listener writes through Writer, so it points at the file
                            // stream only for this flush and is reset to null in finally.
                            Writer = swe;
                            UnicodeEncoding uniEncoding = new UnicodeEncoding();
                            byte[] bytestream = reportCache.ToArray();
                            // The bytes were produced with the same UnicodeEncoding, so decoding
                            // restores the text; WriteLine adds one more newline after the last
                            // record's own.
                            WriteLine(uniEncoding.GetString(bytestream));
                            Flush();
                        }
                    }
                    catch (IOException ex)
                    {
                        throw ex;
                    }
                    finally
                    {
                        // Runs even when the write fails, so a failed flush drops the buffered
                        // records and the next TraceData starts a fresh cache.
                        reportCache.Close();
                        reportCache = null;
                        Writer = null;
                    }
                }
            }
        }

        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, params object[] data)
        {
            lock (syncObj)
            {
                if ((this.Filter == null) || this.Filter.ShouldTrace(eventCache, source, eventType, id, null, null, null, data))
                {
                    if (reportCache == null)
                    {
                        reportCache = new MemoryStream();
                    }
                    UnicodeEncoding convert = new UnicodeEncoding();
                    // Reads data[0], data[2] and data[3], so each call must pass at least four
                    // items; for example data of ("Load", x, "ok", 5) buffers "Load:ok:5" followed
                    // by a newline.
                    byte[] reportMess = convert.GetBytes(data[0].ToString()
                    + ":" + data[2].ToString()
                    + ":" + data[3].ToString() + Environment.NewLine);
                    int i = 0;
                    while (i < reportMess.Length)
                    {
                        reportCache.WriteByte(reportMess[i++]);
                    }
                }
            }
        }

        void CreateWriter(string folder, string fileName)
        {
            string userpath = AppDomain.CurrentDomain.BaseDirectory;
            string path2 = AppDomain.CurrentDomain.BaseDirectory;
            if (!string.IsNullOrEmpty(path2))
            {
                // The log path is the file name combined with the application base directory,
                // which both branches read.
                path = Path.Combine(path2, fileName);
            }
            else
            {
                path = Path.Combine(userpath, fileName);
            }

        }
    }
}
