/*
 * Describes one column of a header row: its index, a date marker, and the defObjMore definition
 * bound to it. The class is serialized with Newtonsoft.
 */
using Newtonsoft.Json;

public class headerDetail
{
    private int _iCol;
    private string _AlikeCol;
    private string _IsDate;
    private defObjMore _def;
    /// <summary>
    /// 列索引
    /// </summary>
    public int iCol
    {
        get => _iCol;
        set => _iCol = value;
    }
    /// <summary>
    /// 标题名称
    /// </summary>
    [JsonIgnore]
    public string AlikeCol
    {
        // AlikeCol is marked JsonIgnore, so a headerDetail read back from JSON has it null until
        // it is set again.
        get => _AlikeCol;
        set => _AlikeCol = value;
    }
    /// <summary>
    /// 是否是日期
    /// </summary>
    public string IsDate
    {
        get => _IsDate;
        set => _IsDate = value;
    }

    public defObjMore def
    {
        get => _def;
        set => _def = value;
    }
}
