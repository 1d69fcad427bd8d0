/*
 * Cell data pairing a theme-shop blueprint row with its list index and an IsCompletePiece flag;
 * the constructor only copies its arguments.
 */
using System;
using QuavaRix;
using Blueprint = QuavaRix.Blueprint;

public class StoreThemeSetData : IReuseCellData
{
    public StoreThemeSetData(int index, Blueprint.ThemeShop themeShop, bool isCompletePiece)
    {
        Index = index;
        ThemeShop = themeShop;
        IsCompletePiece = isCompletePiece;
    }

    public int Index { get; set; }
    public Blueprint.ThemeShop ThemeShop { get; set; }
    public bool IsCompletePiece { get; set; }
}
