/*
 * Plain data holders for the option form. SettingGroup pairs a section name with its keys, and
 * each key is a ModelSetKey name/value pair. ChoiceItem is a name/value pair deserialized from
 * JSON for combo box entries.
 */
using System.Collections.Generic;

internal class ChoiceItem
{
    private string sValue;
    private string sName;

    public virtual string Value
    {
        get { return this.sValue; }
        set { this.sValue = value; }
    }

    public virtual string Name
    {
        get { return this.sName; }
        set { this.sName = value; }
    }
}

internal class SettingGroup
{
    private string sSecName;
    private List<ModelSetKey> lsKeys;

    public virtual string SecName
    {
        get { return this.sSecName; }
        set { this.sSecName = value; }
    }

    /// <summary>
    /// Null until assigned; FrmOption leaves it unset for sections with no key list.
    /// </summary>
    public virtual List<ModelSetKey> KeyList
    {
        get { return this.lsKeys; }
        set { this.lsKeys = value; }
    }
}

internal class ModelSetKey
{
    private string sName;
    private string sData;

    public virtual string Name
    {
        get { return this.sName; }
        set { this.sName = value; }
    }

    public virtual string Data
    {
        get { return this.sData; }
        set { this.sData = value; }
    }
}
