// Stand-in for Microsoft Excel (the program): opens a workbook file, loads the DataPro add-in, shows its ribbon and the active sheet as a grid.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Excel = NetOffice.ExcelApi;

namespace ExcelHost
{
    public static class Program
    {
        /// <summary>ExcelHost.exe [workbook.json]</summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new HostForm(args.FirstOrDefault()));
        }
    }

    public class HostForm : Form
    {
        private readonly Excel.Application app = new Excel.Application();
        private readonly Excel.Workbook book;
        private string path;
        private AddinHost host;
        private readonly DataGridView grid = new DataGridView();
        private readonly TabControl tabs = new TabControl { Dock = DockStyle.Bottom, Height = 24 };
        private readonly TextBox cellText = new TextBox { Dock = DockStyle.Fill };
        private readonly Label address = new Label { Dock = DockStyle.Left, Width = 70, TextAlign = ContentAlignment.MiddleCenter };
        private readonly TextBox comment = new TextBox { Dock = DockStyle.Right, Width = 260, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        private readonly ToolStripStatusLabel status = new ToolStripStatusLabel();
        private bool syncing;

        public HostForm(string file)
        {
            path = file == null ? null : Path.GetFullPath(file);
            Bounds = Screen.PrimaryScreen.WorkingArea;
            book = WorkbookFile.Open(app, path);
            app.Hwnd = Handle.ToInt32();

            var menu = new MenuStrip();
            var fileMenu = new ToolStripMenuItem("File");
            fileMenu.DropDownItems.Add(new ToolStripMenuItem("Save", null, (s, e) => Save(), Keys.Control | Keys.S));
            fileMenu.DropDownItems.Add(new ToolStripMenuItem("Exit", null, (s, e) => Close()));
            menu.Items.Add(fileMenu);

            var bar = new Panel { Dock = DockStyle.Top, Height = 24 };
            bar.Controls.Add(cellText);
            bar.Controls.Add(address);
            cellText.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) { Write(app.ActiveCell, cellText.Text); ShowSheet(); e.SuppressKeyPress = true; } };

            grid.Dock = DockStyle.Fill;
            grid.VirtualMode = true;
            grid.AllowUserToAddRows = grid.AllowUserToDeleteRows = grid.AllowUserToResizeRows = false;
            grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
            grid.RowHeadersWidth = 56;
            grid.CellValueNeeded += (s, e) => e.Value = Show(Sheet.Cells[e.RowIndex + 1, e.ColumnIndex + 1]);
            grid.CellValuePushed += (s, e) => Write(Sheet.Cells[e.RowIndex + 1, e.ColumnIndex + 1], Convert.ToString(e.Value));
            grid.CellPainting += PaintCommentMark;
            grid.SelectionChanged += (s, e) => SelectFromGrid();
            tabs.SelectedIndexChanged += (s, e) =>
            {
                if (syncing || tabs.SelectedIndex < 0) return;
                ((Excel.Worksheet)book.Worksheets[tabs.SelectedIndex + 1]).Activate();
                ShowSheet();
            };

            var strip = new StatusStrip();
            strip.Items.Add(status);
            Controls.Add(grid);
            Controls.Add(comment);
            Controls.Add(bar);
            Controls.Add(tabs);
            Controls.Add(strip);
            Controls.Add(menu);
            MainMenuStrip = menu;

            LoadAddin();
            ShowSheet();
            app.SheetSelectionChangeEvent += (sh, target) => { if (!syncing) BeginInvoke(new Action(ShowSheet)); };
            FormClosed += (s, e) => host?.Shutdown();
        }

        private Excel.Worksheet Sheet => (Excel.Worksheet)app.ActiveSheet;

        private void LoadAddin()
        {
            try
            {
                host = new AddinHost(app);
                var ribbon = new RibbonView(host) { Dock = DockStyle.Top };
                ribbon.Acted += (id, error) =>
                {
                    status.Text = error == null ? id : id + ": " + error.Message;
                    ShowSheet();
                };
                Controls.Add(ribbon);
                Controls.SetChildIndex(ribbon, Controls.Count - 2);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("add-in not loaded: " + ex);
                status.Text = "add-in not loaded: " + ex.Message;
            }
        }

        private void UpdateTitle() => Text = (app.ActiveWorkbook?.Name ?? "") + " - Excel (stand-in)";

        /// <summary>Shows the active workbook's sheets as tabs and the active sheet in the grid, with the selection of the stand-in Excel.</summary>
        private void ShowSheet()
        {
            if (app.Workbooks.Count == 0) app.Workbooks.Add();
            syncing = true;
            try
            {
                UpdateTitle();
                Excel.Sheets sheets = app.ActiveWorkbook.Worksheets;
                var names = sheets.Cast<Excel.Worksheet>().Select(w => w.Name).ToList();
                if (!names.SequenceEqual(tabs.TabPages.Cast<TabPage>().Select(p => p.Text)))
                {
                    tabs.TabPages.Clear();
                    foreach (string n in names) tabs.TabPages.Add(n);
                }
                tabs.SelectedIndex = names.IndexOf(Sheet.Name);
                Excel.Range used = Sheet.UsedRange;
                // The grid shows at least 100 rows and 26 columns, or else the used range plus 20
                // rows and 5 columns. An Excel sheet always spans its full grid.
                int rows = Math.Max(100, used.Row + used.Rows.Count + 20), cols = Math.Max(26, used.Column + used.Columns.Count + 5);
                grid.RowCount = 0;
                grid.ColumnCount = cols;
                for (int c = 0; c < cols; c++)
                {
                    grid.Columns[c].HeaderText = Sheet.Cells[1, c + 1].Address.Split('$')[1];
                    grid.Columns[c].SortMode = DataGridViewColumnSortMode.NotSortable;
                    // Width is ColumnWidth times a fixed 9 pixels, while Excel derives pixel width
                    // from the default font.
                    grid.Columns[c].Width = (int)(Convert.ToDouble(Sheet.Cells[1, c + 1].ColumnWidth) * 9);
                }
                grid.RowCount = rows;
                for (int r = 0; r < rows; r++) grid.Rows[r].HeaderCell.Value = (r + 1).ToString();
                Excel.Range act = app.ActiveCell;
                if (act != null && act.Row <= rows && act.Column <= cols) grid.CurrentCell = grid[act.Column - 1, act.Row - 1];
                grid.ClearSelection();
                if (app.Selection is Excel.Range sel)
                    for (int r = sel.Row; r < Math.Min(rows + 1, sel.Row + sel.Rows.Count); r++)
                        for (int c = sel.Column; c < Math.Min(cols + 1, sel.Column + sel.Columns.Count); c++) grid[c - 1, r - 1].Selected = true;
                ShowActiveCell();
                grid.Invalidate();
            }
            finally { syncing = false; }
        }

        private void ShowActiveCell()
        {
            Excel.Range act = app.ActiveCell;
            address.Text = act?.Address.Replace("$", "");
            cellText.Text = act == null ? "" : Convert.ToString(act.Formula);
            comment.Text = act?.Comment?.Text() ?? "";
        }

        /// <summary>The grid's selection becomes the stand-in Excel's selection (raising its selection event).</summary>
        private void SelectFromGrid()
        {
            if (syncing || grid.SelectedCells.Count == 0) return;
            var cells = grid.SelectedCells.Cast<DataGridViewCell>().ToList();
            Excel.Range first = Sheet.Cells[cells.Min(c => c.RowIndex) + 1, cells.Min(c => c.ColumnIndex) + 1];
            Excel.Range last = Sheet.Cells[cells.Max(c => c.RowIndex) + 1, cells.Max(c => c.ColumnIndex) + 1];
            syncing = true;
            try { Sheet.Range(first, last).Select(); }
            catch (Exception ex) { Console.Error.WriteLine("selection: " + ex.Message); }
            finally { syncing = false; }
            ShowActiveCell();
        }

        private static object Show(Excel.Range c)
        {
            // A formula with no value is shown as its formula text, where Excel shows the computed
            // result.
            if (c.HasFormula && c.Value == null) return c.Formula;
            object v = c.Value;
            string nf = System.Text.RegularExpressions.Regex.Replace(Convert.ToString(c.NumberFormat), @"\[[^\]]*\]", "");
            try
            {
                // Only the bracketed parts are removed, and the rest goes to .NET custom
                // formatting, which does not read every Excel number format the same way. A
                // FormatException falls back to the raw value.
                if (v is double d && nf != "General" && nf != "@") return d.ToString(nf.Replace("\"", ""));
                if (v is DateTime t) return t.ToString(nf == "General" ? "yyyy-MM-dd" : nf.Replace("m", "M").Replace("hh:MM", "HH:mm"));
            }
            catch (FormatException) { }
            return v;
        }

        private static void Write(Excel.Range c, string text)
        {
            if (c == null) return;
            if (text.StartsWith("=")) c.Formula = text;
            else if (double.TryParse(text, out double d)) c.Value = d;
            else c.Value = text == "" ? null : text;
        }

        private void PaintCommentMark(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || Sheet.Cells[e.RowIndex + 1, e.ColumnIndex + 1].Comment == null) return;
            e.Paint(e.CellBounds, DataGridViewPaintParts.All);
            var r = e.CellBounds;
            e.Graphics.FillPolygon(Brushes.Red, new[] { new Point(r.Right - 7, r.Top + 1), new Point(r.Right - 1, r.Top + 1), new Point(r.Right - 1, r.Top + 7) });
            e.Handled = true;
        }

        private void Save()
        {
            if (path == null)
            {
                using (var dlg = new SaveFileDialog { Filter = "Workbook (*.json)|*.json", FileName = "Book1.json" })
                {
                    if (dlg.ShowDialog(this) != DialogResult.OK) return;
                    path = dlg.FileName;
                }
                app.ActiveWorkbook.Name = Path.GetFileName(path);
            }
            WorkbookFile.Save(app.ActiveWorkbook, path);
            status.Text = "Saved " + path;
            UpdateTitle();
        }
    }
}
