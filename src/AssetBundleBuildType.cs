/// <summary>
/// Three asset bundle build kinds; BuiltIn is the zero default.
/// </summary>
public enum AssetBundleBuildType
{
	BuiltIn,
	Full,
	OTA
}
