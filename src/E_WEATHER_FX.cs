/// <summary>
/// Weather effects: None 0, then morning, day, night for four weather kinds.
/// </summary>
public enum E_WEATHER_FX
{
	None,
	ClearMorning,
	ClearDay,
	ClearNight,
	RainyMorning,
	RainyDay,
	RainyNight,
	SnowyMorning,
	SnowyDay,
	SnowyNight,
	SakuraMorning,
	SakuraDay,
	SakuraNight
}
