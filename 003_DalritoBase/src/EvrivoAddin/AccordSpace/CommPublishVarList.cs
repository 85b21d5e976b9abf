using ExcelApi;
using System.Collections.Concurrent;
namespace GalmeDor
{
    public enum TimeFmtType
    {
        tf_yyyymmdd = 0,
        tf_ymd = 1,
    };
    public enum ExportPosition
    {
        CurrentSheet=0,
        NewSheet=1,        
    }
    public enum LangString
    {
        zh_CN = 0,
        en_US = 1,
        d4t =2,
    }
    public enum TimeCondType
    {
        timeAll = 0,
        timeBetween = 1,
        timeStart = 2,
    }
    public enum DataCalcType
    {
        normal = 0,
        express = 10,
        frequency = 20,
        function = 30,
        relative = 40,
        period = 50,
    }
    public enum NullAs
    {
        nil = 0,
        previous = 1,
    }
    public enum NullType {
        def4t=0,
        na=1,
        custom=2,
    }
    
    public enum DataTypeMode
    {
        myQuota = 0,
        myGroup = 1,
        myEntQuota= 2,
    }
    public enum DataSrcType
    {
        std = 0,
        mtd = 1,
    }
    public enum ProValueType
    {
        dateType = 0,
        floatType = 1,
        stringType = 2,
    }
    public enum SortType
    {
        NativeSort=0,
        RevertSort=1,
    }

}
