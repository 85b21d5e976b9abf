/*
 * Describes one header row: its row number, the headerDetail columns, a base defObjMore, and group
 * settings. groupName and mergeByDate also exist on defObjMore, and nothing here keeps the two
 * copies in step.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

public class headerInfo
{
    private int _iRow;
    private List<headerDetail> _cols;
    private defObjMore _baseDef;
    private string _groupName;
    private int _mergeByDate;
    private bool _iChecked;
    private string _groupApiName;
    public int iRow
    {
        get => _iRow;
        set => _iRow = value;
    }

    public List<headerDetail> cols
    {
        get => _cols;
        set => _cols = value;
    }

    public defObjMore baseDef
    {
        get => _baseDef;
        set => _baseDef = value;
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

    /// <summary>
    /// iChecked and groupApiName are marked JsonIgnore, so every read from JSON resets them to
    /// false and null.
    /// </summary>
    [JsonIgnore]
    public bool iChecked
    {
        get => _iChecked;
        set => _iChecked = value;
    }

    [JsonIgnore]
    public string groupApiName
    {
        get => _groupApiName; 
        set => _groupApiName = value;
    }
}
