// Stand-in for NetOffice.ExcelApi.Enums (the Excel constants the code uses). Not the maker's code.
namespace NetOffice.ExcelApi.Enums
{
    public enum XlCellType { xlCellTypeComments, xlCellTypeConstants, xlCellTypeFormulas, xlCellTypeLastCell }
    public enum XlDirection { xlDown, xlUp, xlToLeft, xlToRight }
    public enum XlHAlign { xlHAlignGeneral, xlHAlignLeft, xlHAlignCenter, xlHAlignRight }
    public enum XlVAlign { xlVAlignBottom, xlVAlignCenter, xlVAlignTop }
    public enum XlInsertShiftDirection { xlShiftDown, xlShiftToRight }
    public enum XlInsertFormatOrigin { xlFormatFromLeftOrAbove, xlFormatFromRightOrBelow }
}
