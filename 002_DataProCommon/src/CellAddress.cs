/// <summary>
/// Mutable row and column indexes plus the AlikeCol string, with no validation and no link between
/// the three values.
/// </summary>
public class CellAddress
{
    private string _AlikeCol;
    private int _iCol;
    private int _iRow;
    public string AlikeCol
    {
        get => _AlikeCol;
        set => _AlikeCol = value;
    }

    public int iCol
    {
        get => _iCol;
        set => _iCol = value;
    }

    public int iRow
    {
        get => _iRow;
        set => _iRow = value;
    }
}
