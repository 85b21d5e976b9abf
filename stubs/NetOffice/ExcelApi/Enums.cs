// Stand-in for NetOffice.ExcelApi.Enums (the Excel constants the code uses). Not the maker's code.
namespace NetOffice.ExcelApi.Enums
{
    public enum XlCellType { xlCellTypeComments, xlCellTypeConstants, xlCellTypeFormulas, xlCellTypeLastCell }
    public enum XlDirection { xlDown, xlUp, xlToRight }
    public enum XlHAlign { xlHAlignGeneral, xlHAlignCenter }
    public enum XlVAlign { xlVAlignBottom, xlVAlignCenter }
    public enum XlInsertShiftDirection { xlShiftDown, xlShiftToRight }
    public enum XlInsertFormatOrigin { xlFormatFromLeftOrAbove }
}
