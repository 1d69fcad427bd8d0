/// <summary>
/// Panel layers from Forefront to Back, plus Surface, with Undefined last.
/// </summary>
public enum PanelType
{
	Forefront,
	Front,
	Back,
	Surface,
	Undefined,
}
