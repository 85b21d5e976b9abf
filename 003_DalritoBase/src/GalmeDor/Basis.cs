/*
 * Holds process-wide static state for the add-in: the Excel application handle, the language pack,
 * the add-in configuration, directory paths, user and token strings, and flags for one-time error
 * messages. Each member is a plain static getter/setter, so values stay null or empty until a
 * caller assigns them, except AddinCfg, which starts with a default EVRIVOCfg. Writing AuthCode
 * splits a "number_message" string and, for two specific numbers, raises AuthChanged with the
 * message part. TransMsg routes text through the language pack when one is set and otherwise
 * returns it unchanged.
 */
using NetOffice.ExcelApi;
using System.Collections.Generic;
using Worksheet = NetOffice.ExcelApi.Worksheet;

namespace GalmeDor
{
    /// <summary>
    /// 插件基础设置类，包含插件通用的全局变量（如EXCEL对象、语言包对象）
    /// </summary>
    public static class Basis
    {
        /// <summary>
        /// The Basic value for AddPin.
        /// The Value changed in different outside client.Like Visual Studio or EXCEL
        /// </summary>
        public const bool IsVSTO = true;

        /// <summary>
        /// The  EXCEL Application Object
        /// </summary>
        private static NetOffice.ExcelApi.Application ExApp;

        /// <summary>
        /// Returns null until set, so any caller that touches Excel depends on something assigning
        /// it first.
        /// </summary>
        public static NetOffice.ExcelApi.Application ExcelApp
        {
            get
            {
                return ExApp;
            }

            set
            {
                ExApp = value;
            }
        }

        /// <summary>
        /// The Language pack object
        /// </summary>
        private static LangMan _LangSource;

        public static LangMan LangSource
        {
            get
            {
                return _LangSource;
            }

            set
            {
                _LangSource = value;
            }
        }

        /// <summary>
        /// Auto-property with no initializer, so it is null until some caller assigns a list.
        /// </summary>
        public static List<string> TempCache { get; set; }

        /// <summary>
        /// Raised only through UnInstall, which only the AuthCode setter calls; with no subscribers
        /// nothing happens.
        /// </summary>
        public static event AuthChangedEventHandler AuthChanged;

        /// <summary>
        /// Created eagerly so reads of AddinCfg get default options before any caller assigns a
        /// configuration.
        /// </summary>
        private static EVRIVOCfg AddCfg = new EVRIVOCfg();

        public static EVRIVOCfg AddinCfg
        {
            get
            {
                return AddCfg;
            }

            set
            {
                AddCfg = value;
            }
        }

        /// <summary>
        /// 是不是ET环境
        /// </summary>
        private static bool et = false;

        public static bool IsET
        {
            get
            {
                return et;
            }

            set
            {
                et = value;
            }
        }

        //不允许反复提醒同一出错因素
        private static bool once = false;

        public static bool IsOnceErr
        {
            get
            {
                return once;
            }

            set
            {
                once = value;
            }
        }

        /// <summary>
        /// Separate from IsOnceErr; both flags start false and change only when a caller sets them.
        /// </summary>
        private static bool oncepop = false;

        public static bool IsOnceMsgShowing
        {
            get
            {
                return oncepop;
            }

            set
            {
                oncepop = value;
            }
        }

        private static string addindir;

        public static string AddInDir
        {
            get
            {
                return addindir;
            }

            set
            {
                addindir = value;
            }
        }

        private static string basedir;

        public static string BaseDir
        {
            get
            {
                return basedir;
            }

            set
            {
                basedir = value;
            }
        }

        //单次提醒消息

        private static string onceerr = string.Empty;

        /// <summary>
        /// Starts as an empty string rather than null, so callers can read it before any message is
        /// stored.
        /// </summary>
        public static string OnceErrMsg
        {
            get
            {
                return onceerr;
            }

            set
            {
                onceerr = value;
            }
        }

        private static string tokensource;

        public static string TokenSource
        {
            get
            {
                return tokensource;
            }

            set
            {
                tokensource = value;
            }
        }



        private static string uname = string.Empty;

        public static string UName
        {
            get
            {
                return uname;
            }

            set
            {
                uname = value;
            }
        }

        /// <summary>
        /// Write-only. The value must contain an underscore: the text before the first "_" is
        /// parsed as a 16-bit integer and the text after it is the message. For example "10003_abc"
        /// raises AuthChanged with "abc", while "10001_abc" does nothing. A value with no
        /// underscore makes Substring throw, and non-numeric text or a number outside the Int16
        /// range makes Convert.ToInt16 throw.
        /// </summary>
        public static string AuthCode
        {
            set
            {
                string num = value.Substring(0, value.IndexOf("_"));
                string msg = value.Substring(value.IndexOf("_") + 1);
                // Only these two codes lead to UnInstall; every other number is ignored.
                switch (System.Convert.ToInt16(num))
                {
                    case 10003:
                        UnInstall(msg);
                        break;
                    case 10066:
                        UnInstall(msg);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Forwards the message to AuthChanged subscribers; the null-conditional call does nothing
        /// when none are attached.
        /// </summary>
        private static void UnInstall(string msg)
        {
            AuthChanged?.Invoke(msg);
        }

        /// <summary>
        /// Returns the language pack's translation when LangSource is set; otherwise the input
        /// comes back unchanged.
        /// </summary>
        public static string TransMsg(string msg)
        {
            if (LangSource != null)
            {
                return LangSource.TransText(msg);
            }
            else
            {
                return msg;
            }
        }
    }
}
