// Stand-in for NetOffice.ExcelApi (the Excel object model): an in-memory Excel. Not the maker's code.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace NetOffice.ExcelApi
{
    /// <summary>工作表：单元格存于内存（值、公式、数字格式、对齐、批注）</summary>
    public partial class Worksheet
    {
        public const int MaxRows = 1048576, MaxCols = 16384;

        internal partial class Cell
        {
            internal object Value;
            internal string Formula;
            internal object NumberFormat, HAlign, VAlign;
            internal Comment Comment;
        }
        internal partial class ColumnStyle
        {
            internal object NumberFormat, HAlign, VAlign;
            internal double? Width;
        }

        internal readonly Workbook _book;
        internal readonly ConcurrentDictionary<long, Cell> _cells = new ConcurrentDictionary<long, Cell>();
        internal readonly ConcurrentDictionary<int, ColumnStyle> _columns = new ConcurrentDictionary<int, ColumnStyle>();
        internal Range _selection, _activeCell;

        internal Worksheet(Workbook book, string name)
        {
            _book = book;
            Name = name;
            Names = new Names();
            Comments = new Comments(this);
            _activeCell = _selection = Cells[1, 1];
        }

        internal static long Key(int row, int col) => (long)row * (MaxCols + 1) + col;
        internal static int RowOf(long key) => (int)(key / (MaxCols + 1));
        internal static int ColOf(long key) => (int)(key % (MaxCols + 1));
        internal Cell Get(int row, int col) => _cells.TryGetValue(Key(row, col), out var c) ? c : null;
        internal Cell GetOrAdd(int row, int col) => _cells.GetOrAdd(Key(row, col), k => new Cell());
        internal ColumnStyle Column(int col) => _columns.GetOrAdd(col, k => new ColumnStyle());

        public string Name { get; set; }
        public bool EnableCalculation { get; set; } = true;
        public Names Names { get; }
        public Comments Comments { get; }

        /// <summary>整张表的单元格，Cells[row, col] 取单元格（从1起）</summary>
        public Range Cells => new Range(this, 1, 1, MaxRows, MaxCols);

        /// <summary>有内容（值、公式、格式或批注）的单元格所围的矩形；空表为 A1</summary>
        public Range UsedRange
        {
            get
            {
                var keys = _cells.Keys.ToList();
                if (keys.Count == 0) return Cells[1, 1];
                return new Range(this, keys.Min(RowOf), keys.Min(ColOf), keys.Max(RowOf), keys.Max(ColOf));
            }
        }

        /// <summary>按地址（"A1"、"$B$2:D10"、"A:A"、"1:3"）或 Range 取区域；两个参数时取两者所围的矩形</summary>
        public Range Range(object Cell1, object Cell2 = null)
        {
            Range r1 = ToRange(Cell1);
            if (Cell2 == null || Cell2 is System.Reflection.Missing) return r1;
            Range r2 = ToRange(Cell2);
            var a = r1._areas[0]; var b = r2._areas[0];
            return new Range(this, Math.Min(a[0], b[0]), Math.Min(a[1], b[1]), Math.Max(a[2], b[2]), Math.Max(a[3], b[3]));
        }

        private Range ToRange(object cell)
        {
            if (cell is Range r) return r;
            return ExcelApi.Range.Parse(this, Convert.ToString(cell));
        }

        /// <summary>设为活动工作表（其工作簿也设为活动工作簿）</summary>
        public void Activate()
        {
            if (_book == null) return;
            _book.ActiveSheet = this;
            _book.Activate();
        }
    }

    /// <summary>工作表级名称</summary>
    public partial class Names
    {
        internal readonly List<Name> _items = new List<Name>();
        internal Names() { }

        /// <summary>加一个名称（同名则返回已有的）</summary>
        public Name Add(object Name, object RefersTo)
        {
            // RefersTo is ignored in this stub. In Excel, Names.Add stores it as the name's
            // reference, and for an existing name it replaces the old reference.
            string n = Convert.ToString(Name);
            var nm = _items.FirstOrDefault(x => x.NameLocal == n);
            if (nm == null) { nm = new Name { NameLocal = n }; _items.Add(nm); }
            return nm;
        }
    }

    public partial class Name
    {
        /// <summary>名称本身（C# 中类不能有同名成员）</summary>
        public string NameLocal { get; set; }
        public string Comment { get; set; }
    }

    /// <summary>工作表中的批注集合</summary>
    public partial class Comments
    {
        internal readonly Worksheet _sheet;
        internal Comments(Worksheet sheet) { _sheet = sheet; }

        public int Count => _sheet._cells.Values.Count(c => c.Comment != null);
    }

    /// <summary>单元格批注</summary>
    public partial class Comment
    {
        private string _text;
        internal Comment(string text) { _text = text; }

        public string Text() => _text;

        /// <summary>改写批注内容，返回新内容</summary>
        public string Text(object Text)
        {
            // Excel's Comment.Text also takes Start and Overwrite, so it can insert text at a
            // position. This stub always replaces the whole text.
            _text = Convert.ToString(Text);
            return _text;
        }
    }
}
