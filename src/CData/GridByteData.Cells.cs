namespace CData
{
  /// <summary>
  /// Cell access for the grid: cell x,y is entry y * Width + x of Data.
  /// </summary>
  public partial class GridByteData
  {
    /// <summary>
    /// Clears the grid to width by height zero cells.
    /// </summary>
    public void Initialize(int width, int height)
    {
      Width = width;
      Height = height;
      Data = new System.Collections.Generic.List<sbyte>(new sbyte[width * height]);
    }

    /// <summary>
    /// Cells outside the grid, or missing from a short list, read as 0.
    /// </summary>
    public byte Get(int x, int y)
    {
      int index = y * Width + x;
      if (x < 0 || y < 0 || x >= Width || y >= Height || Data == null || index >= Data.Count) { return 0; }
      return (byte)Data[index];
    }

    /// <summary>
    /// Writes outside the grid are ignored.
    /// </summary>
    public void Set(int x, int y, byte value)
    {
      if (x < 0 || y < 0 || x >= Width || y >= Height) { return; }
      if (Data == null) { Data = new System.Collections.Generic.List<sbyte>(); }
      while (Data.Count < Width * Height) { Data.Add(0); }
      Data[y * Width + x] = (sbyte)value;
    }
  }
}
