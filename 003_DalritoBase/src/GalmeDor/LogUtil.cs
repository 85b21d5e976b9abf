/*
 * Appends timestamped entries to a per-day text file under the add-in directory, sends messages
 * through a SharpRaven client, and mails zipped log files as feedback. Each file-writing overload
 * takes the same static write lock, creates the folder if it is missing, opens the day's file in
 * append mode and swallows any failure, so logging does not throw to the caller. The enum and
 * exception overloads format their input and pass it to the plain string overload. SendLogWithMail
 * zips the newest or all .txt logs into a temporary archive, emails it with the caller's details,
 * then deletes the archive.
 */
using System;
using System.Linq;
namespace GalmeDor
{
    //不要使用 PowerPoint 相关功能，如：PowerPointUtil
    //不要使用 NLog，有自已的定制机制
    public static class LogUtil
    {
        private static string DefaultAddinDir
        {
            get { return System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EvrivoAddin"); }
        }
        /// <summary>
        /// Computed once, when the type is first used, so a later change to the add-in directory
        /// does not move the logs.
        /// </summary>
        private static readonly string LogPath = Basis.AddInDir + "\\";
        /// <summary>
        /// One lock guards every file write, so concurrent callers cannot interleave lines within
        /// an entry. By default it does not allow recursion, so a writer must not call another
        /// writer while it holds the lock.
        /// </summary>
        private static readonly System.Threading.ReaderWriterLockSlim LogLocker = new System.Threading.ReaderWriterLockSlim();
        public static void WriteLog(string type, string msg)
        {
            try
            {
                LogLocker.EnterWriteLock();
                if (!System.IO.Directory.Exists(LogPath))
                {
                    System.IO.Directory.CreateDirectory(LogPath);
                }
                // The file name comes from the current date, so each day starts a new file (for
                // example 20240131.txt), and the true argument appends to it instead of
                // overwriting.
                using (var sw = new System.IO.StreamWriter
                    (LogPath + "\\" + DateTime.Now.ToString("yyyyMMdd") + ".txt", true))
                {
                    sw.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + type + "：");
                    sw.WriteLine(msg);
                    sw.WriteLine("--------------------------------------------------");
                }
            }
            catch (System.Exception ex)
            {//如果写入日志失败忽略该错误

            }
            finally
            {
                LogLocker.ExitWriteLock();
            }
        }
        public static void WriteLog(SharpRaven.Data.ErrorLevel errLevel, string type, string msg)
        {
            try
            {
                LogLocker.EnterWriteLock();
                if (!System.IO.Directory.Exists(LogPath))
                {
                    System.IO.Directory.CreateDirectory(LogPath);
                }
                using (var sw = new System.IO.StreamWriter
                    (LogPath + "\\" + DateTime.Now.ToString("yyyyMMdd") + ".txt", true))
                {
                    // Writes the whole entry on one line, as [level]: HH:mm:ss[type]: msg, with no
                    // separator line, unlike the other overloads.
                    sw.WriteLine("[" + errLevel.ToDescriptionOrString() + "]: " + DateTime.Now.ToString("HH:mm:ss") + "["
                        + type + "]: " + msg);
                }
            }
            catch (System.Exception ex)
            {//如果写入日志失败忽略该错误

            }
            finally
            {
                LogLocker.ExitWriteLock();
            }
        }
        public static void WriteLog(string sentryMsg, SharpRaven.Data.ErrorLevel errLevel)
        {
            try
            {
                // A new client is built and used for each call; any failure to capture is ignored.
                var sentry = new SharpRaven.RavenClient("YOUR_SENTRY_DSN");
                var sentryEvt = new SharpRaven.Data.SentryEvent(sentryMsg);
                sentryEvt.Level = errLevel;
                sentry.Capture(sentryEvt);
            }
            catch (System.Exception ex)
            {//如果推送消息失败忽略该错误

            }
        }
        public static void WriteLog<T>(string type, T t, bool isSentry)
        {
            try
            {
                LogLocker.EnterWriteLock();
                if (!System.IO.Directory.Exists(LogPath))
                {
                    System.IO.Directory.CreateDirectory(LogPath);
                }
                string LogFile = LogPath + "\\" + DateTime.Now.ToString("yyyyMMdd") + ".txt";
                // The object is serialized to JSON, and nothing is written if the result is null
                // or empty.
                string strContent = Newtonsoft.Json.JsonConvert.SerializeObject(t);
                if (!string.IsNullOrEmpty(strContent))
                {
                    using (var sw = new System.IO.StreamWriter(LogFile, true))
                    {
                        sw.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + type + "：");
                        sw.WriteLine(strContent);
                        sw.WriteLine("--------------------------------------------------");
                    }
                }
            }
            catch (System.Exception ex)
            {//如果写入日志失败忽略该错误

            }
            finally
            {
                LogLocker.ExitWriteLock();
            }
        }
        public static void WriteLog(LogLevel level, string msg)
        {
            // The enum member's name becomes the entry's type label.
            WriteLog(level.ToString(), msg);
        }
        public static void WriteLog(string type, Exception ex)
        {
            WriteLog(type, "", ex);
        }
        public static void WriteLog(string type, string msg, Exception ex)
        {
            string message = "";
            if (!string.IsNullOrEmpty(msg))
            {
                message = msg + "；";
            }
            // Message and stack trace go out as two separate entries, each with its own timestamp
            // and separator. The lock is released between them, so another thread's entry can land
            // in between.
            WriteLog(type, message + ex.Message);
            WriteLog(type, message + ex.StackTrace);
        }
        /// <summary>
        /// 用邮件方式发送日志
        /// </summary>
        /// <param name="contact">联系人</param>
        /// <param name="content">说明</param>
        /// <param name="bUpAllLog">是否上传所有的日志</param>
        /// <returns></returns>
        public static string SendLogWithMail(string contact, string content, bool bUpAllLog, string lgAccount, string lgToken)
        {
            string bizMail = "";
            string sendToMail = "";
            string sendMailAccount = "";
            string sendMailPwd = "";
            string rtnErrorMsg = "";
            // When no sender account or password is set, the fallback sender is used, and its
            // password is read from the FeedbackMailPwd app setting.
            if (string.IsNullOrEmpty(sendMailAccount) || string.IsNullOrEmpty(sendMailPwd))
            {
                WriteLog("USER", "学校邮箱不能使用，使用备用邮箱");
                bizMail = "feedback-sender@mailer.example";
                sendMailAccount = "feedback-sender";
                sendMailPwd = System.Configuration.ConfigurationManager.AppSettings["FeedbackMailPwd"];
            }
            //目标邮箱
            if (string.IsNullOrEmpty(sendToMail))
            {
                sendToMail = "feedback@support.example";
            }
            // Ticks make the archive name unique for each call, so two uploads do not collide on
            // the temporary file.
            string zipTempName = "EvrivoAddin" + DateTime.Now.Ticks.ToString() + ".zip";
            string zipTempPath = Basis.AddInDir + "\\" + zipTempName;
            var zip = new Ionic.Zip.ZipFile();
            try
            {
                WriteLog("USER", "开始压缩日志文件");
                if (bUpAllLog)
                {
                    zip.AddFiles(System.IO.Directory.GetFiles(LogPath, "*.txt"), "EvrivoAddin");
                }
                else
                {
                    // File names are yyyyMMdd dates, so a descending name sort puts the newest
                    // days first.
                    var files = new System.IO.DirectoryInfo(LogPath).EnumerateFiles("*.txt").OrderByDescending(t => t.Name);
                    int i = 0;
                    foreach (var file in files)
                    {
                        zip.AddFile(file.FullName, "EvrivoAddin");
                        i++;
                        // i reaches 1 after the first file and 2 after the second, which then
                        // breaks out of the loop, so at most the two newest logs are sent.
                        if (i > 1)
                        {
                            break;
                        }
                    }
                }
                // The archive must be saved to disk before it can be attached by path.
                zip.Save(zipTempPath);
                WriteLog("USER", "压缩日志文件完成");
                // 邮件信息
                var bodyStr = new System.Text.StringBuilder();
                bodyStr.AppendLine("反馈人：" + contact);
                bodyStr.AppendLine("反馈内容：" + content);
                bodyStr.AppendLine("");
                bodyStr.AppendLine("更多信息：" + lgAccount);
                bodyStr.AppendLine("服务器token：" + lgToken);
                using System.Net.Mail.SmtpClient client = new System.Net.Mail.SmtpClient();
                client.Host = "smtp.mailer.example";
                client.EnableSsl = true;
                client.Credentials = new System.Net.NetworkCredential(sendMailAccount, sendMailPwd);
                client.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network;
                // This using declaration disposes the message, and with it the attachment's file
                // handle, at the end of the try block. That happens before finally runs, so the
                // delete there can succeed.
                using var msg = new System.Net.Mail.MailMessage(bizMail, sendToMail, "SMM插件反馈", bodyStr.ToString());
                msg.Attachments.Add(new System.Net.Mail.Attachment(zipTempPath));
                client.Send(msg);
                WriteLog("USER", "日志上传成功");
            }
            catch (Exception e)
            {
                WriteLog("USER", "上传日志失败: " + e.ToString());
                // An empty return value means the mail was sent; otherwise the caller gets the
                // exception's message.
                rtnErrorMsg = e.Message;
            }
            finally
            {
                zip.Dispose();
                // Removes the temporary archive whether or not the send succeeded.
                if (System.IO.File.Exists(zipTempPath)) System.IO.File.Delete(zipTempPath);
            }
            return rtnErrorMsg;
        }
    }
}
