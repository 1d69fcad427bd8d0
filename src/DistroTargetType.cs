/// <summary>
/// Development builds open the developer settings; distributed builds do not.
/// </summary>
public enum DistroTargetType
{
	LocalDevelopment,
	Distribution,
}
