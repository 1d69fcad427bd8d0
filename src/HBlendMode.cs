/// <summary>
/// Blend factors handed to GOHelper.EnableAlpha when a model is switched to alpha blending.
/// </summary>
public static class HBlendMode
{
    public static class SrcMode
    {
        public const int One = 1;
    }
}
