// Stand-in for NetOffice.ExcelApi (the Excel object model): an in-memory Excel. Not the maker's code.
namespace NetOffice.ExcelApi
{
    public partial class Application
    {
    }

    public partial class Worksheet
    {
    }
}
