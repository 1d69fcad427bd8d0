/// <summary>
/// Selectable languages: System (0) comes first, then short codes such as ko and en.
/// </summary>
public enum Language
{
	System,
	ko,
	en,
	zh_s,
	zh_t,
	ja,
	th,
}
