/// <summary>
/// Sky states grouped in runs of eight: Indoor members take 1 to 8, Outdoor 9 to 16, WizardHouse 17
/// to 24; CameraBooth jumps to 40, SceneAvatar 50, and Max 51.
/// </summary>
public enum E_SKY_STATE
{
	None,
	Indoor_ClearDay,
	Indoor_ClearNight,
	Indoor_RainyDay,
	Indoor_RainyNight,
	Indoor_SnowyDay,
	Indoor_SnowyNight,
	Indoor_SakuraDay,
	Indoor_SakuraNight,
	Outdoor_ClearDay,
	Outdoor_ClearNight,
	Outdoor_RainyDay,
	Outdoor_RainyNight,
	Outdoor_SnowyDay,
	Outdoor_SnowyNight,
	Outdoor_SakuraDay,
	Outdoor_SakuraNight,
	WizardHouse_ClearDay,
	WizardHouse_ClearNight,
	WizardHouse_RainyDay,
	WizardHouse_RainyNight,
	WizardHouse_SnowyDay,
	WizardHouse_SnowyNight,
	WizardHouse_SakuraDay,
	WizardHouse_SakuraNight,
	CameraBooth = 40,
	SceneAvatar = 50,
	Max = 51
}
