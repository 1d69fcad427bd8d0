namespace Core
{
    /// <summary>
    /// Named by a using alias only; nothing is drawn through it.
    /// </summary>
    public static class DrawingGrid
    {
    }
}
