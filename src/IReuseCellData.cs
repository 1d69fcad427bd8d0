/// <summary>
/// Data for a reusable cell, holding a settable Index for its position.
/// </summary>
public interface IReuseCellData
{
	int Index { get; set; }
}
