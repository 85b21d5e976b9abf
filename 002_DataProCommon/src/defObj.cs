/// <summary>
/// Base definition record whose id, update time, typeAccStr and start/end datetimes are all
/// strings, so no date parsing or checking happens here. defObjMore derives from it.
/// </summary>
public class defObj
{
    private string _def_id;
    private string _def_update_time;
    private string _typeAccStr;
    private string _sdatetime;
    private string _edatetime;
    public string def_id
    {
        get => _def_id;
        set => _def_id = value;
    }

    public string def_update_time
    {
        get => _def_update_time;
        set => _def_update_time = value;
    }

    public string typeAccStr
    {
        get => _typeAccStr;
        set => _typeAccStr = value;
    }

    public string sdatetime
    {
        get => _sdatetime;
        set => _sdatetime = value;
    }

    public string edatetime
    {
        get => _edatetime;
        set => _edatetime = value;
    }
}
