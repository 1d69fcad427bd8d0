/// <summary>
/// Seat kinds numbered 0 to 3, with Chair as the zero default.
/// </summary>
public enum SitType
{
	Chair = 0,
	Recliner = 1,
	Swing = 2,
	BenchTable = 3,	
}
