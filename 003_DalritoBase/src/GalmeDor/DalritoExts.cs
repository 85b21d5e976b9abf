/*
 * Extension helpers that turn keyword strings into typed values. ToDataSrcType maps a source-type
 * keyword onto DataSrcType, GetLangStr maps a column key onto a display label plus two flags, and
 * TryGetValueOrDefault reads a dictionary with a fallback. The keywords are private static
 * strings, compared by ordinal string equality in switch guards. Two data holders are also
 * defined: CallerCellInfo, for the workbook, sheet, parameter text and cell bounds of a call, and
 * FormulaCacheInfo, for a sheet, formula text and its two-dimensional result.
 */
using NetOffice.ExcelApi;
using NetOffice.ExcelApi.Enums;
using System;
using System.Collections.Generic;

namespace GalmeDor
{
    /// <summary>
    /// 清单系统扩展工具方法类
    /// </summary>
    public static class DalritoExts
    {
        static readonly string strStd = "standard";
        readonly static string strMtd = "methodology";
        static readonly string strDyn = "dynamic";
        private static string strEntitle = "entitlement";
        static readonly string strEnd = "$end";
        readonly static string strDollar = "$";
        readonly static string strOpen = "[";
        readonly static string strClose = "]";
        readonly static string strAt = "@";
        readonly static string strCell = "cell";
        readonly static string strCellData = "data";
        readonly static string strGroups = "groups";

        /// <summary>
        /// "standard" yields std, while "methodology" and "entitlement" both yield mtd. Any other
        /// text, including "dynamic" and null, falls through to std: the var pattern matches null,
        /// but every guard is false.
        /// </summary>
        public static DataSrcType ToDataSrcType(this string str)
        {
            switch (str)
            {
                case var value when value == strStd:
                    return DataSrcType.std;
                case var value when value == strMtd:
                    return DataSrcType.mtd;
                case var value when value == strEntitle:
                    return DataSrcType.mtd;
            }
            return DataSrcType.std;
        }


        /// <summary>
        /// Returns the label, whether the key is a select-style key, and whether it matched a known
        /// key. For example, "add12Week" gives ("12周新增量", false, true) and "reduce7DaySelect" gives
        /// ("7天新增量", true, true). An unknown key gives (null, starts-with-"$", false), so "$end"
        /// gives (null, true, false). A null key matches no guard and then throws at StartsWith.
        /// </summary>
        public static (string value, bool isSelect, bool isMtd) GetLangStr(this string str)
        {
            switch (str)
            {
                // Only the two add keys return isSelect false; the six other known keys return
                // true, and all eight share the two labels.
                case var value when value == addWeek:
                    return (strAddWeek, false, true);
                case var value when value == addDaySelect:
                    return (strAddDay, false, true);
                case var value when value == reduceWeeK:
                    return (strAddWeek, true, true);
                case var value when value == reduceDaySelect:
                    return (strAddDay, true, true);
                case var value when value == selectCN:
                    return (strAddWeek, true, true);
                case var value when value == selectQlt:
                    return (strAddDay, true, true);
                case var value when value == forecastSelect:
                    return (strAddWeek, true, true);
                case var value when value == forecastWaste:
                    return (strAddDay, true, true);
            }
            return (null, str.StartsWith(strDollar), false);
        }

        /// <summary>
        /// Returns defaultValue only when the key is absent; a stored value is returned even if it
        /// is itself null or default.
        /// </summary>
        public static TValue TryGetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue)
        {
            if (!dictionary.TryGetValue(key, out var value)) return defaultValue;
            return value;
        }

        #region private

        /// <summary>
        /// Static field initializers run before any static method of the class, so GetLangStr can
        /// compare against these fields even though they are declared after it.
        /// </summary>
        private static readonly string strEntity = "entity";
        private static string strCalendar = "CalendarWeekDays";
        private static readonly string addWeek = "add12Week";
        private static readonly string addDaySelect = "add7DaySelect";
        private static readonly string reduceWeeK = "reduce12Week";
        private static readonly string reduceDaySelect = "reduce7DaySelect";
        private static readonly string selectCN = "CostNodeSelect";
        private static readonly string selectQlt = "QltCtrlSelect";
        private static readonly string forecastSelect = "ForecastSelect";
        private static readonly string forecastWaste = "ForecastWasteSelect";

        /// <summary>
        /// These are the only labels GetLangStr returns; each is shared by four keys.
        /// </summary>
        private static readonly string strAddWeek = "12周新增量";
        private static readonly string strAddDay = "7天新增量";

        #endregion
    }

    /// <summary>
    /// 调用单元格对象
    /// </summary>
    public class CallerCellInfo
    {
        /// <summary>
        /// Plain holder whose strings start null and whose row and column bounds start at 0 until
        /// assigned; nothing here relates StartRow to EndRow or StartCol to EndCol.
        /// </summary>
        private string _WorkBookName;

        public virtual string WorkbookName
        {
            get { return _WorkBookName; }
            set { _WorkBookName = value; }
        }

        private string _SheetName;

        public virtual string SheetName
        {
            get { return _SheetName; }
            set { _SheetName = value; }
        }

        private string _ParamStr;

        public virtual string ParamStr
        {
            get { return _ParamStr; }
            set { _ParamStr = value; }
        }

        private string _CacheStr;

        public virtual string CacheStr
        {
            get { return _CacheStr; }
            set { _CacheStr = value; }
        }

        private int _StartRow;

        public virtual int StartRow
        {
            get { return _StartRow; }
            set { _StartRow = value; }
        }

        private int _StartCol;

        public virtual int StartCol
        {
            get { return _StartCol; }
            set { _StartCol = value; }
        }

        private int _EndRow;

        public virtual int EndRow
        {
            get { return _EndRow; }
            set { _EndRow = value; }
        }

        private int _EndCol;

        public virtual int EndCol
        {
            get { return _EndCol; }
            set { _EndCol = value; }
        }

        private Worksheet _CurrentSheet;

        public virtual Worksheet CurrentSheet
        {
            get { return _CurrentSheet; }
            set { _CurrentSheet = value; }
        }

    }

    /// <summary>
    /// 函数值缓存对象
    /// </summary>
    public class FormulaCacheInfo
    {
        /// <summary>
        /// Stores the sheet, formula text and result side by side; the setter keeps the array
        /// reference it is given.
        /// </summary>
        private string _SheetName;

        public virtual string SheetName
        {
            get { return _SheetName; }
            set { _SheetName = value; }
        }

        private string _Formula;

        public virtual string Formula
        {
            get { return _Formula; }
            set { _Formula = value; }
        }

        private object[,] _Result;

        public virtual object[,] Result
        {
            get { return _Result; }
            set { _Result = value; }
        }
    }

    
}
