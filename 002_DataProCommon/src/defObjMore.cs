/*
 * Extends defObj with column, type, latest-value, date, frequency, ordering, group and version
 * fields, all as plain properties with no logic. Newtonsoft serializes each property, including
 * the inherited defObj strings, under its own name, except the two marked JsonIgnore.
 */
using Newtonsoft.Json;

public class defObjMore : defObj
{
    private string _def_colName;
    private string _def_db_colName;
    private string _def_latest;
    private string _typeName;
    /// <summary>
    /// colindex, source_colindex and syncColIndex are kept as strings, so any numeric use requires
    /// parsing by the caller.
    /// </summary>
    private string _colindex;
    private string _source_colindex;
    private string _syncColIndex;
    private string _compareResult;
    private string _IsDate;
    private string _Frequency;
    private int _ApiOrder;
    private string _groupName;
    private int _mergeByDate;
    private string _dataVersion;
    private string _dataFingerPrint;
    public string def_colName
    {
        get => _def_colName;
        set => _def_colName = value;
    }
    public string def_db_colName
    {
        get => _def_db_colName;
        set => _def_db_colName = value;
    }
    public string def_latest
    {
        get => _def_latest;
        set => _def_latest = value;
    }
    public string typeName
    {
        get => _typeName;
        set => _typeName = value;
    }
    public string colindex
    {
        get => _colindex;
        set => _colindex = value;
    }
    public string source_colindex
    {
        get => _source_colindex;
        set => _source_colindex = value;
    }
    /// <summary>
    /// JsonIgnore keeps syncColIndex and compareResult out of saved JSON. After deserialization
    /// both are null, so they only carry values set during the current process.
    /// </summary>
    [JsonIgnore]
    public string syncColIndex
    {
        get => _syncColIndex;
        set => _syncColIndex = value;
    }

    [JsonIgnore]
    public string compareResult
    {
        get => _compareResult;
        set => _compareResult = value;
    }

    public string IsDate
    {
        get => _IsDate;
        set => _IsDate = value;
    }

    public string Frequency
    {
        get => _Frequency;
        set => _Frequency = value;
    }
    /// <summary>
    /// ApiOrder and mergeByDate are ints, so a missing key reads back as 0.
    /// </summary>
    public int ApiOrder
    {
        get => _ApiOrder;
        set => _ApiOrder = value;
    }

    public string groupName
    {
        get => _groupName;
        set => _groupName = value;
    }
    public int mergeByDate
    {
        get => _mergeByDate;
        set => _mergeByDate = value;
    }

    public string dataVersion
    {
        get => _dataVersion;
        set => _dataVersion = value;
    }

    public string dataFingerPrint 
    {
        get => _dataFingerPrint;
        set => _dataFingerPrint = value; 
    }
}
