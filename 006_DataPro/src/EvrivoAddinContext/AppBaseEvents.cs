/*
 * Ties a ribbon button's enabled state to Excel's selection: Register keeps the add-in and hooks
 * the selection event, and the handler enables the button only when one cell with a qualifying
 * comment is selected.
 */
using App.Strings;
using DataProExcelFunc;
using GalmeDor;
using NetOffice.ExcelApi;

namespace EvrivoAddinContext
{
    /// <summary>
    /// Excel 应用程序事件：选区为单个带数据定义批注的单元格时启用“单元格查询”按钮，否则禁用
    /// </summary>
    public static class AppBaseEvents
    {
        private static DataPro addin;

        public static void Register(DataPro dataPro)
        {
            addin = dataPro;
            // Removing before adding means a second call to Register still leaves the handler
            // attached only once.
            Basis.ExcelApp.SheetSelectionChangeEvent -= Application_SheetSelectionChange;
            Basis.ExcelApp.SheetSelectionChangeEvent += Application_SheetSelectionChange;
        }

        private static void Application_SheetSelectionChange(object Sh, Range Target)
        {
            string cmt = Target.Cells.CountLarge == 1 ? Target.Comment?.Text()?.Replace(StringTable.CommentWpsPrefix(), StringTable.ConstBlank()) : null;
            // A comment qualifies when, after the prefix is removed, it has at least 13 characters
            // and starts with either key.
            bool isDefine = cmt != null && cmt.Length >= 13 && (cmt.StartsWith(StringTable.CommentKeyRowCol()) || cmt.StartsWith(StringTable.CommentKeyProBase()));
            addin.SetControlEnabled(StringTable.ConstButtonRegSingle(), isDefine);
        }
    }
}
