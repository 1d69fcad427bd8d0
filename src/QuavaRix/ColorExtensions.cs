/// <summary>
/// Conversion from the protocol's colour struct to the engine's colour.
/// </summary>
public static class ColorExtensions
{
    /// <summary>
    /// Channels are 0..255; the alpha channel is left opaque.
    /// </summary>
    public static UnityEngine.Color ToUnityRGB(this QuavaRix.Color c)
    {
        return new UnityEngine.Color(c.R / 255f, c.G / 255f, c.B / 255f, 1f);
    }
}
