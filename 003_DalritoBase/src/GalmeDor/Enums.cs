/*
 * Defines the int-backed option sets used across the namespace. Most enums give one underlying
 * value several names, so aliases compare equal, one switch cannot list two aliases of the same
 * value, and ToString on a shared value may return any of its names.
 */
namespace GalmeDor
{
    public enum TimeFmtType
    {
        tf_yyyymmdd = 0,
        tf_ymd = 1,
        /// <summary>
        /// Day is the value 0, so at runtime it cannot be told apart from tf_yyyymmdd.
        /// </summary>
        Day = tf_yyyymmdd,   // yyyy年m月d日（缺省）
        Month = 2,           // yyyy年m月
        Normal = 3,          // 数值列，非日期
        tfTimeDate = 4,      // 日期+时间
    };
    public enum ExportPosition
    {
        CurrentSheet=0,
        NewSheet=1,        
        epExport = NewSheet, // 导出到新表
    }
    public enum LangString
    {
        zh_CN = 0,
        en_US = 1,
        /// <summary>
        /// Only six distinct values exist, 0 to 5. The casing variants below just rename 0 and 1,
        /// so Enum.Parse of "EN" or "eng" yields 1.
        /// </summary>
        d4t =2,
        chs = zh_CN,
        Chs = zh_CN,
        Ch = zh_CN,
        en = en_US,
        En = en_US,
        EN = en_US,
        EN_US = en_US,
        eng = en_US,
        Cht = 3,   // 繁体中文
        KOR = 4,   // 韩文
        Any = 5,   // 未标明语言
    }
    public enum TimeCondType
    {
        timeAll = 0,
        timeBetween = 1,
        timeStart = 2,
        OnDate = timeAll,      // 起止都用条件占位
        Timezone = timeStart,  // 从开始日期至今
        tcStart = timeStart,
        tcPeriod = timeBetween,
    }
    public enum DataCalcType
    {
        normal = 0,
        /// <summary>
        /// Base values step by 10, from 0 to 50, so an int such as 15 casts to an undefined member.
        /// </summary>
        express = 10,
        frequency = 20,
        function = 30,
        relative = 40,
        period = 50,
        DataDirect = normal,        // 直接取数
        CALCTYPEEXTERNAL = normal,  // 直接取数的简短请求格式
    }
    public enum NullAs
    {
        nil = 0,
        previous = 1,
        Identical = nil,
        FillUp = previous,
    }
    public enum NullType {
        def4t=0,
        na=1,
        custom=2,
        Original = def4t,
        DefValue = def4t,
        ShowLine = na,
        CustomContent = custom,
    }
    
    public enum DataTypeMode
    {
        /// <summary>
        /// Each of the three values here has exactly one name.
        /// </summary>
        myQuota = 0,
        myGroup = 1,
        myEntQuota= 2,
    }
    public enum DataSrcType
    {
        std = 0,
        mtd = 1,
        SYS = std,    // 指标库
        Excel = std,  // 单元格内的指标库数据
        Meter = mtd,  // 企业库
        CUST = mtd,   // 企业库（自定义）
    }
    public enum ProValueType
    {
        dateType = 0,
        floatType = 1,
        stringType = 2,
        datetime = dateType,
        csNumeric = floatType,
        Numeric = floatType,
        String = stringType,
    }
    public enum SortType
    {
        NativeSort=0,
        RevertSort=1,
        /// <summary>
        /// Down and Desc share 0, and Up, Asc and Oldest share 1. Only stExport adds a third value,
        /// 2.
        /// </summary>
        Down = NativeSort,   // 服务器顺序
        Desc = NativeSort,   // 降序
        Up = RevertSort,     // 反转服务器顺序
        Asc = RevertSort,    // 升序
        Oldest = RevertSort, // 最早的在前
        stExport = 2,        // 导出时的排序
    }

}
