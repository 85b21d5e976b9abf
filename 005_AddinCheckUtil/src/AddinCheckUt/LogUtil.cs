/*
 * Appends log entries to a per-day file in a log folder under the application's base directory,
 * creating the folder when needed. Each entry is a timestamped [type] header line, then the
 * message or the JSON-serialized object, then a separator line. One static ReaderWriterLockSlim,
 * held in write mode, serializes writers across threads in this process. The exception overloads
 * write two entries, the message and then the stack trace. I/O failures are swallowed.
 */
using System;
using System.IO;

using System.Threading;

namespace AddinCheckUt
{
    public static class LogUtil
    {
        static string _logPath = AppDomain.CurrentDomain.BaseDirectory + @"\log";
        static ReaderWriterLockSlim readerWriterLock = new ReaderWriterLockSlim();

        /// <summary>
        /// 文件日志记录
        /// </summary>
        /// <param name="type">日志类型</param>
        /// <param name="msg">异常信息</param>
        public static void writeLog(string type, string msg)
        {
            try
            {
                readerWriterLock.EnterWriteLock();
                if (!Directory.Exists(_logPath))
                {
                    Directory.CreateDirectory(_logPath);
                }
                // The file name is "log" plus the current date in yyyy-MM-dd form, so each day
                // starts a new file. StreamWriter opens it in append mode.
                using (StreamWriter sw = new StreamWriter(_logPath + @"\log" + DateTime.Now.ToString("yyyy-MM-dd") + ".log", true))
                {
                    sw.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " [" + type + "] ");
                    sw.WriteLine(msg);
                    sw.WriteLine("============");
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                // Releasing the lock in finally means a failed write still frees it for the next
                // writer.
                readerWriterLock.ExitWriteLock();
            }
        }

        public static void writeLog<T>(string type, T t)
        {
            try
            {
                readerWriterLock.EnterWriteLock();
                if (!Directory.Exists(_logPath))
                {
                    Directory.CreateDirectory(_logPath);
                }
                string path = _logPath + @"\log" + DateTime.Now.ToString("yyyy-MM-dd") + ".log";
                // Serialized with Newtonsoft.Json default settings; empty output writes nothing.
                string content = Newtonsoft.Json.JsonConvert.SerializeObject(t);
                if (!string.IsNullOrEmpty(content))
                {
                    using (StreamWriter sw = new StreamWriter(path, true))
                    {
                        sw.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " [" + type + "] ");
                        sw.WriteLine(content);
                        sw.WriteLine("============");
                    }
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                readerWriterLock.ExitWriteLock();
            }
        }

        public static void writeLog(string type, Exception ex)
        {
            writeLog(type, "", ex);
        }

        /// <summary>
        /// When msg is given, it prefixes both entries on its own line.
        /// </summary>
        public static void writeLog(string type, string msg, Exception ex)
        {
            string _msg = "";
            if (!string.IsNullOrEmpty(msg))
                _msg = msg + "\r\n";
            writeLog(type, _msg + ex.Message);
            writeLog(type, _msg + ex.StackTrace);
        }
    }
}
