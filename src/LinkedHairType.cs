/// <summary>
/// Hair variant that a head accessory asks for (the suffix of the hair prefab name). None keeps
/// the plain hair.
/// </summary>
public static class LinkedHairType
{
    public const int None = 0;
}
