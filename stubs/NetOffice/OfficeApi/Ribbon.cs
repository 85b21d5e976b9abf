// Stand-in for NetOffice.OfficeApi (the Office ribbon interfaces the add-in implements or receives). Not the maker's code.
namespace NetOffice.OfficeApi
{
    /// <summary>宿主给加载项的功能区对象（onLoad 回调的参数）</summary>
    public partial interface IRibbonUI
    {
        void Invalidate();
        void InvalidateControl(string ControlID);
    }

    /// <summary>功能区回调的控件参数</summary>
    public partial interface IRibbonControl
    {
        string Id { get; }
    }

    /// <summary>加载项实现：返回功能区 XML</summary>
    public partial interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }
}
