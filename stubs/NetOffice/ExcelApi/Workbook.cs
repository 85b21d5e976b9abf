// Stand-in for NetOffice.ExcelApi (the Excel object model): an in-memory Excel. Not the maker's code.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace NetOffice.ExcelApi
{
    public partial class Workbooks
    {
        internal readonly Application.State _app;
        internal readonly List<Workbook> _items = new List<Workbook>();
        internal Workbooks(Application.State app) { _app = app; }

        public int Count => _items.Count;

        /// <summary>新建一个含一张工作表的工作簿，并设为活动工作簿</summary>
        public Workbook Add(object Template = null)
        {
            // Template is ignored here, unlike Excel, where it can name a template file or sheet
            // type.
            var wb = new Workbook(_app, "Book" + (_items.Count + 1));
            _items.Add(wb);
            wb.Worksheets.Add();
            wb.Activate();
            return wb;
        }
    }

    public partial class Workbook
    {
        internal readonly Application.State _app;
        internal Workbook(Application.State app, string name)
        {
            _app = app;
            Name = name;
            Worksheets = new Sheets(this);
        }

        public string Name { get; set; }
        public Sheets Worksheets { get; }
        public object ActiveSheet { get; internal set; }

        public void Activate() => _app.ActiveWorkbook = this;
    }

    public partial class Sheets : IEnumerable
    {
        internal readonly Workbook _book;
        internal readonly List<Worksheet> _items = new List<Worksheet>();
        internal Sheets(Workbook book) { _book = book; }

        /// <summary>按序号（从1起）或名称</summary>
        public object this[object index] =>
            index is string s ? _items.First(w => w.Name == s) : _items[System.Convert.ToInt32(index) - 1];

        /// <summary>在末尾加一张工作表（Sheet1, Sheet2, ...），并设为活动工作表</summary>
        public Worksheet Add()
        {
            // This stub always appends at the end, whereas Excel's Sheets.Add inserts before the
            // active sheet unless Before or After is given.
            int n = _items.Count + 1;
            while (_items.Any(w => w.Name == "Sheet" + n)) n++;
            var sh = new Worksheet(_book, "Sheet" + n);
            _items.Add(sh);
            _book.ActiveSheet = sh;
            return sh;
        }

        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }
}
