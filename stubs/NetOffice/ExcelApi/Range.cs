// Stand-in for NetOffice.ExcelApi (the Excel object model): an in-memory Excel. Not the maker's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using NetOffice.ExcelApi.Enums;

namespace NetOffice.ExcelApi
{
    /// <summary>
    /// 区域：一个工作表上的一个或多个矩形（行列从1起）。
    /// Value/Value2 读多格区域时返回以1为下界的 object[,]，写入时接受任意下界的二维数组。
    /// </summary>
    public partial class Range : IEnumerable<Range>
    {
        internal readonly Worksheet _sheet;
        internal readonly List<int[]> _areas;   // 每个矩形 {r1, c1, r2, c2}
        private readonly int _kind;             // 0 单元格, 1 行, 2 列

        internal Range(Worksheet sheet, int r1, int c1, int r2, int c2, int kind = 0)
            : this(sheet, new List<int[]> { new[] { r1, c1, r2, c2 } }, kind) { }

        internal Range(Worksheet sheet, List<int[]> areas, int kind = 0)
        {
            _sheet = sheet;
            _areas = areas;
            _kind = kind;
        }

        #region 地址
        private static readonly Regex RefPattern = new Regex(@"^\$?([A-Za-z]{0,3})\$?(\d*)$");

        /// <summary>解析 "A1"、"$A$1"、"B2:D10"、"A:A"、"1:3"，多个区域以逗号分隔</summary>
        internal static Range Parse(Worksheet sheet, string address)
        {
            // Only A1-style references are read; a defined name throws ArgumentException here,
            // where Excel's Range resolves it.
            var areas = new List<int[]>();
            foreach (string part in address.Split(','))
            {
                string[] ends = part.Trim().Split(':');
                var a = ParseRef(ends[0], address);
                var b = ends.Length > 1 ? ParseRef(ends[1], address) : a;
                int r1 = a[0], c1 = a[1], r2 = b[0], c2 = b[1];
                if (r1 == 0 && r2 == 0) { r1 = 1; r2 = Worksheet.MaxRows; }          // 整列 A:C
                if (c1 == 0 && c2 == 0) { c1 = 1; c2 = Worksheet.MaxCols; }          // 整行 1:3
                if (r1 == 0 || r2 == 0 || c1 == 0 || c2 == 0) throw new ArgumentException("Invalid address: " + address);
                areas.Add(new[] { Math.Min(r1, r2), Math.Min(c1, c2), Math.Max(r1, r2), Math.Max(c1, c2) });
            }
            return new Range(sheet, areas);
        }

        private static int[] ParseRef(string s, string address)
        {
            var m = RefPattern.Match(s.Trim());
            if (!m.Success || (m.Groups[1].Value == "" && m.Groups[2].Value == ""))
                throw new ArgumentException("Invalid address: " + address);
            int row = m.Groups[2].Value == "" ? 0 : int.Parse(m.Groups[2].Value);
            return new[] { row, m.Groups[1].Value == "" ? 0 : ColumnNumber(m.Groups[1].Value) };
        }

        internal static int ColumnNumber(string letters)
        {
            int n = 0;
            foreach (char ch in letters.ToUpperInvariant()) n = n * 26 + (ch - 'A' + 1);
            return n;
        }

        internal static string ColumnLetters(int col)
        {
            string s = "";
            for (; col > 0; col = (col - 1) / 26) s = (char)('A' + (col - 1) % 26) + s;
            return s;
        }

        /// <summary>绝对地址，如 "$A$1"、"$A$1:$C$5"、"$A:$A"</summary>
        public string Address => string.Join(",", _areas.Select(a =>
        {
            if (a[0] == 1 && a[2] == Worksheet.MaxRows)
                return "$" + ColumnLetters(a[1]) + ":$" + ColumnLetters(a[3]);
            if (a[1] == 1 && a[3] == Worksheet.MaxCols)
                return "$" + a[0] + ":$" + a[2];
            string tl = "$" + ColumnLetters(a[1]) + "$" + a[0];
            return a[0] == a[2] && a[1] == a[3] ? tl : tl + ":$" + ColumnLetters(a[3]) + "$" + a[2];
        }));
        #endregion

        #region 位置与子区域
        public Worksheet Worksheet => _sheet;
        public int Row => _areas[0][0];
        public int Column => _areas[0][1];
        public Range Cells => new Range(_sheet, _areas, 0);
        public Range Rows => new Range(_sheet, _areas, 1);
        public Range Columns => new Range(_sheet, _areas, 2);

        public int Count => (int)CountLarge;
        /// <summary>单元格数（Rows/Columns 上为行数/列数）</summary>
        public long CountLarge => _areas.Sum(a => _kind == 1 ? a[2] - a[0] + 1L
            : _kind == 2 ? a[3] - a[1] + 1L : (a[2] - a[0] + 1L) * (a[3] - a[1] + 1L));

        /// <summary>相对本区域左上角的单元格（从1起）</summary>
        public Range this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int r = Row + Convert.ToInt32(RowIndex) - 1, c = Column + Convert.ToInt32(ColumnIndex) - 1;
                return new Range(_sheet, r, c, r, c);
            }
        }

        /// <summary>第 n 个单元格（按行）；在 Rows/Columns 上为第 n 行/列</summary>
        public Range this[object Index]
        {
            get
            {
                int i = Convert.ToInt32(Index) - 1;
                var a = _areas[0];
                if (_kind == 1) return new Range(_sheet, a[0] + i, a[1], a[0] + i, a[3]);
                if (_kind == 2) return new Range(_sheet, a[0], a[1] + i, a[2], a[1] + i);
                int w = a[3] - a[1] + 1;
                return this[i / w + 1, i % w + 1];
            }
        }

        public IEnumerator<Range> GetEnumerator()
        {
            foreach (var a in _areas)
            {
                if (_kind == 1)
                    for (int r = a[0]; r <= a[2]; r++) yield return new Range(_sheet, r, a[1], r, a[3]);
                else if (_kind == 2)
                    for (int c = a[1]; c <= a[3]; c++) yield return new Range(_sheet, a[0], c, a[2], c);
                else
                    for (int r = a[0]; r <= a[2]; r++)
                        for (int c = a[1]; c <= a[3]; c++) yield return new Range(_sheet, r, c, r, c);
            }
        }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private bool Contains(long key)
        {
            int r = Worksheet.RowOf(key), c = Worksheet.ColOf(key);
            return _areas.Any(a => r >= a[0] && r <= a[2] && c >= a[1] && c <= a[3]);
        }

        /// <summary>区域内已存在的单元格（按行排序）</summary>
        private List<KeyValuePair<long, Worksheet.Cell>> StoredCells() =>
            _sheet._cells.Where(kv => Contains(kv.Key)).OrderBy(kv => kv.Key).ToList();

        private IEnumerable<(int r, int c)> Positions()
        {
            foreach (var a in _areas)
                for (int r = a[0]; r <= a[2]; r++)
                    for (int c = a[1]; c <= a[3]; c++) yield return (r, c);
        }
        #endregion

        #region 值与公式
        private static bool HasContent(Worksheet.Cell x) => x != null && (x.Value != null || x.Formula != null);

        private void SetCell(int r, int c, object v)
        {
            if (v == null || (v is string e && e == ""))
            {
                var old = _sheet.Get(r, c);
                if (old != null) { old.Value = null; old.Formula = null; }
                return;
            }
            var cell = _sheet.GetOrAdd(r, c);
            // Other text is stored as text, while Excel turns text that looks like a number or
            // date into that number or date.
            if (v is string s && s.Length > 1 && s[0] == '=') { cell.Formula = s; cell.Value = null; }
            else { cell.Value = v; cell.Formula = null; }
        }

        private object GetValue()
        {
            var a = _areas[0];
            int rows = a[2] - a[0] + 1, cols = a[3] - a[1] + 1;
            if (rows == 1 && cols == 1) return _sheet.Get(a[0], a[1])?.Value;
            var arr = (object[,])Array.CreateInstance(typeof(object), new[] { rows, cols }, new[] { 1, 1 });
            foreach (var kv in _sheet._cells)
            {
                int r = Worksheet.RowOf(kv.Key), c = Worksheet.ColOf(kv.Key);
                if (r >= a[0] && r <= a[2] && c >= a[1] && c <= a[3]) arr[r - a[0] + 1, c - a[1] + 1] = kv.Value.Value;
            }
            return arr;
        }

        private void SetValue(object value)
        {
            if (value is Array arr && arr.Rank <= 2)
            {
                bool two = arr.Rank == 2;
                int n0 = two ? arr.GetLength(0) : 1, n1 = two ? arr.GetLength(1) : arr.GetLength(0);
                foreach (var a in _areas)
                    for (int i = 0; i <= a[2] - a[0]; i++)
                        for (int j = 0; j <= a[3] - a[1]; j++)
                        {
                            int ii = n0 == 1 ? 0 : i, jj = n1 == 1 ? 0 : j;   // 单行/单列数组按 Excel 的方式重复
                            object v = ii >= n0 || jj >= n1 ? "#N/A"
                                : two ? arr.GetValue(ii + arr.GetLowerBound(0), jj + arr.GetLowerBound(1))
                                : arr.GetValue(jj + arr.GetLowerBound(0));
                            SetCell(a[0] + i, a[1] + j, v);
                        }
            }
            else if (value == null)
                foreach (var kv in StoredCells()) { kv.Value.Value = null; kv.Value.Formula = null; }
            else
                foreach (var (r, c) in Positions()) SetCell(r, c, value);
        }

        public object Value { get => GetValue(); set => SetValue(value); }
        /// <summary>
        /// Value2 is the same as Value here, while Excel's Value gives dates and currency as
        /// DateTime and decimal and Value2 gives them as double.
        /// </summary>
        public object Value2 { get => GetValue(); set => SetValue(value); }

        /// <summary>左上角单元格的公式；无公式时为其值的文本（空格为 ""）。写入不以 "=" 开头的文本即写入值</summary>
        public object Formula
        {
            get
            {
                // Only the top-left cell is read, while Excel's Formula on a multi-cell range
                // returns an array of formulas.
                var x = _sheet.Get(Row, Column);
                return x?.Formula ?? Convert.ToString(x?.Value) ?? "";
            }
            set { foreach (var (r, c) in Positions()) SetCell(r, c, value == null ? null : Convert.ToString(value)); }
        }

        /// <summary>与 Formula 共用同一份公式文本（本替身不做 A1/R1C1 转换，也不计算公式）</summary>
        public object FormulaR1C1 { get => Formula; set => Formula = value; }

        /// <summary>
        /// False when only some cells hold formulas, where Excel returns null for such a mixed
        /// range.
        /// </summary>
        public bool HasFormula => Positions().All(p => _sheet.Get(p.r, p.c)?.Formula != null);

        /// <summary>清除值与公式，保留格式与批注</summary>
        public object ClearContents()
        {
            foreach (var kv in StoredCells()) { kv.Value.Value = null; kv.Value.Formula = null; }
            return true;
        }
        #endregion

        #region 格式
        /// <summary>
        /// Like ColumnWidth, these read only the top-left cell, falling back to its column, while
        /// Excel returns null when the cells of the range differ.
        /// </summary>
        private object GetStyle(Func<Worksheet.Cell, object> cellGet, Func<Worksheet.ColumnStyle, object> colGet, object def)
        {
            var x = _sheet.Get(Row, Column);
            object v = x == null ? null : cellGet(x);
            if (v == null && _sheet._columns.TryGetValue(Column, out var cs)) v = colGet(cs);
            return v ?? def;
        }

        /// <summary>整列区域记在列上（并覆盖列中已有单元格），其余逐格记</summary>
        private void SetStyle(object v, Action<Worksheet.Cell, object> cellSet, Action<Worksheet.ColumnStyle, object> colSet)
        {
            foreach (var a in _areas)
            {
                if (a[0] == 1 && a[2] == Worksheet.MaxRows)
                {
                    for (int c = a[1]; c <= a[3]; c++) colSet(_sheet.Column(c), v);
                    foreach (var kv in _sheet._cells)
                    {
                        int c = Worksheet.ColOf(kv.Key);
                        if (c >= a[1] && c <= a[3]) cellSet(kv.Value, v);
                    }
                }
                else
                    for (int r = a[0]; r <= a[2]; r++)
                        for (int c = a[1]; c <= a[3]; c++) cellSet(_sheet.GetOrAdd(r, c), v);
            }
        }

        public object NumberFormat
        {
            get => GetStyle(x => x.NumberFormat, s => s.NumberFormat, "General");
            set => SetStyle(value, (x, v) => x.NumberFormat = v, (s, v) => s.NumberFormat = v);
        }
        /// <summary>本替身中与 NumberFormat 相同</summary>
        public object NumberFormatLocal { get => NumberFormat; set => NumberFormat = value; }

        public object HorizontalAlignment
        {
            get => GetStyle(x => x.HAlign, s => s.HAlign, XlHAlign.xlHAlignGeneral);
            set => SetStyle(value, (x, v) => x.HAlign = v, (s, v) => s.HAlign = v);
        }
        public object VerticalAlignment
        {
            get => GetStyle(x => x.VAlign, s => s.VAlign, XlVAlign.xlVAlignBottom);
            set => SetStyle(value, (x, v) => x.VAlign = v, (s, v) => s.VAlign = v);
        }

        public const double StandardWidth = 8.43;
        public object ColumnWidth
        {
            get => _sheet._columns.TryGetValue(Column, out var cs) && cs.Width.HasValue ? cs.Width.Value : StandardWidth;
            set { foreach (var a in _areas) for (int c = a[1]; c <= a[3]; c++) _sheet.Column(c).Width = Convert.ToDouble(value); }
        }
        #endregion

        #region 批注
        /// <summary>左上角单元格的批注，没有则为 null</summary>
        public Comment Comment => _sheet.Get(Row, Column)?.Comment;

        /// <summary>给左上角单元格加批注；已有批注时出错（同 Excel）</summary>
        public Comment AddComment(object Text = null)
        {
            var cell = _sheet.GetOrAdd(Row, Column);
            if (cell.Comment != null) throw new COMException("The cell already has a comment.");
            cell.Comment = new Comment(Convert.ToString(Text) ?? "");
            return cell.Comment;
        }
        #endregion

        #region 查找与移动
        /// <summary>区域内带批注 / 常量 / 公式的单元格，或最后一个用到的单元格；一个也没有时出错（同 Excel）</summary>
        public Range SpecialCells(XlCellType Type, object Value = null)
        {
            if (Type == XlCellType.xlCellTypeLastCell)
            {
                var used = _sheet.UsedRange._areas[0];
                return new Range(_sheet, used[2], used[3], used[2], used[3]);
            }
            Func<Worksheet.Cell, bool> match;
            switch (Type)
            {
                case XlCellType.xlCellTypeComments: match = x => x.Comment != null; break;
                case XlCellType.xlCellTypeConstants: match = x => x.Value != null && x.Formula == null; break;
                case XlCellType.xlCellTypeFormulas: match = x => x.Formula != null; break;
                default: throw new NotSupportedException(Type.ToString());
            }
            // The search is limited to this range even when it is a single cell, while Excel then
            // searches the sheet's used range.
            var found = StoredCells().Where(kv => match(kv.Value))
                .Select(kv => { int r = Worksheet.RowOf(kv.Key), c = Worksheet.ColOf(kv.Key); return new[] { r, c, r, c }; })
                .ToList();
            if (found.Count == 0) throw new COMException("No cells were found.");
            return new Range(_sheet, found);
        }

        /// <summary>Ctrl+方向键：连续数据块的末端，或下一个有数据的单元格，或表的边缘</summary>
        public Range End(XlDirection Direction)
        {
            int dr = 0, dc = 0;
            switch (Direction)
            {
                case XlDirection.xlDown: dr = 1; break;
                case XlDirection.xlUp: dr = -1; break;
                case XlDirection.xlToRight: dc = 1; break;
                default: dc = -1; break;
            }
            int r = Row, c = Column;
            bool Inside(int rr, int cc) => rr >= 1 && rr <= Worksheet.MaxRows && cc >= 1 && cc <= Worksheet.MaxCols;
            bool Has(int rr, int cc) => HasContent(_sheet.Get(rr, cc));
            if (Inside(r + dr, c + dc))
            {
                if (Has(r, c) && Has(r + dr, c + dc))
                    while (Inside(r + dr, c + dc) && Has(r + dr, c + dc)) { r += dr; c += dc; }
                else
                {
                    int r0 = r, c0 = c;
                    var ahead = _sheet._cells.Where(kv => HasContent(kv.Value)).Select(kv => kv.Key)
                        .Select(k => (rr: Worksheet.RowOf(k), cc: Worksheet.ColOf(k)))
                        .Where(p => dr != 0 ? p.cc == c0 && (p.rr - r0) * dr > 0 : p.rr == r0 && (p.cc - c0) * dc > 0)
                        .Select(p => dr != 0 ? p.rr : p.cc).ToList();
                    int edge = dr > 0 ? Worksheet.MaxRows : dc > 0 ? Worksheet.MaxCols : 1;
                    int next = ahead.Count == 0 ? edge : (dr + dc > 0 ? ahead.Min() : ahead.Max());
                    if (dr != 0) r = next; else c = next;
                }
            }
            return new Range(_sheet, r, c, r, c);
        }

        /// <summary>插入同样大小的空白单元格，原有单元格下移（缺省）或右移</summary>
        public object Insert(object Shift = null, object CopyOrigin = null)
        {
            var a = _areas[0];
            // An omitted Shift always shifts down here, while Excel picks the direction from the
            // range's shape; CopyOrigin is ignored.
            bool right = Shift is XlInsertShiftDirection d && d == XlInsertShiftDirection.xlShiftToRight;
            int n = right ? a[3] - a[1] + 1 : a[2] - a[0] + 1;
            var moving = _sheet._cells.Keys
                .Where(k => right ? Worksheet.ColOf(k) >= a[1] && Worksheet.RowOf(k) >= a[0] && Worksheet.RowOf(k) <= a[2]
                                  : Worksheet.RowOf(k) >= a[0] && Worksheet.ColOf(k) >= a[1] && Worksheet.ColOf(k) <= a[3])
                .OrderByDescending(k => right ? Worksheet.ColOf(k) : Worksheet.RowOf(k)).ToList();
            // Moved cells keep their contents as they are: formulas elsewhere are not adjusted to
            // the new addresses, and cells pushed past the sheet's edge are dropped, where Excel
            // refuses the insert.
            foreach (long k in moving)
            {
                _sheet._cells.TryRemove(k, out var cell);
                int r = Worksheet.RowOf(k) + (right ? 0 : n), c = Worksheet.ColOf(k) + (right ? n : 0);
                if (r > Worksheet.MaxRows || c > Worksheet.MaxCols) continue;
                _sheet._cells[Worksheet.Key(r, c)] = cell;
            }
            return true;
        }

        /// <summary>选中本区域：其工作表成为活动表，左上角为活动单元格，触发 SheetSelectionChangeEvent</summary>
        public object Select()
        {
            // The range's sheet is activated first, while Excel's Range.Select fails when that
            // sheet is not the active one.
            _sheet.Activate();
            _sheet._selection = this;
            _sheet._activeCell = new Range(_sheet, Row, Column, Row, Column);
            _sheet._book?._app.OnSelectionChange(_sheet, this);
            return true;
        }
        #endregion
    }
}
