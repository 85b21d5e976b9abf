// Stand-in for NetOffice.ExcelApi (the Excel object model): an in-memory Excel. Not the maker's code.
using System;
using System.Collections.Generic;

namespace NetOffice.ExcelApi
{
    /// <summary>选区变化事件（Sh 为工作表，Target 为新选区）</summary>
    public delegate void Application_SheetSelectionChangeEventHandler(object Sh, Range Target);

    /// <summary>
    /// 内存中的 Excel 应用。new Application(null, app) 与 app 共用同一份状态（工作簿、选区、事件），
    /// 如同 NetOffice 包装 Excel 传来的 COM 对象。
    /// </summary>
    public partial class Application : IDisposable
    {
        internal partial class State
        {
            internal readonly Workbooks Workbooks;
            internal Workbook ActiveWorkbook;
            internal int Hwnd;
            internal bool Ready = true, Interactive = true;
            internal double Left, Top, Width = 800;
            internal string Version = "16.0", ProductCode = "{DataPro-InMemory-Excel}";
            internal Application_SheetSelectionChangeEventHandler SelectionChange;
            internal State() { Workbooks = new Workbooks(this); }
            internal void OnSelectionChange(Worksheet sh, Range target) => SelectionChange?.Invoke(sh, target);
        }

        internal readonly State _state;
        private readonly List<Application_SheetSelectionChangeEventHandler> _handlers = new List<Application_SheetSelectionChangeEventHandler>();

        /// <summary>新建一个空的 Excel（没有工作簿）</summary>
        public Application() { _state = new State(); }

        /// <summary>包装另一个 Application（comProxy），与它共用状态；comProxy 不是 Application 时新建</summary>
        public Application(object parentObject, object comProxy)
        {
            _state = (comProxy as Application)?._state ?? new State();
        }

        public Workbooks Workbooks => _state.Workbooks;
        public Workbook ActiveWorkbook => _state.ActiveWorkbook;
        public Sheets Worksheets => _state.ActiveWorkbook?.Worksheets;
        public object ActiveSheet => _state.ActiveWorkbook?.ActiveSheet;
        public Range ActiveCell => (_state.ActiveWorkbook?.ActiveSheet as Worksheet)?._activeCell;
        public object Selection => (_state.ActiveWorkbook?.ActiveSheet as Worksheet)?._selection;

        /// <summary>主窗口句柄：由宿主程序设置</summary>
        public int Hwnd { get => _state.Hwnd; set => _state.Hwnd = value; }
        /// <summary>
        /// Ready can be set here, while in Excel it is read-only, as are Hwnd, Version and
        /// ProductCode, which Excel reports itself.
        /// </summary>
        public bool Ready { get => _state.Ready; set => _state.Ready = value; }
        public bool Interactive { get => _state.Interactive; set => _state.Interactive = value; }
        public double Left { get => _state.Left; set => _state.Left = value; }
        public double Top { get => _state.Top; set => _state.Top = value; }
        public double Width { get => _state.Width; set => _state.Width = value; }
        public string Version { get => _state.Version; set => _state.Version = value; }
        public string ProductCode { get => _state.ProductCode; set => _state.ProductCode = value; }

        /// <summary>任一工作表的选区改变（Range.Select）时触发</summary>
        public event Application_SheetSelectionChangeEventHandler SheetSelectionChangeEvent
        {
            add { _state.SelectionChange += value; _handlers.Add(value); }
            remove { _state.SelectionChange -= value; _handlers.Remove(value); }
        }

        /// <summary>释放这个包装：取消经它登记的事件，Excel 本身（共用的状态）不受影响</summary>
        public void Dispose()
        {
            foreach (var h in _handlers) _state.SelectionChange -= h;
            _handlers.Clear();
        }
    }
}
