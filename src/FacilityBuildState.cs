/// <summary>
/// Build stages of a facility, from none through first placement, construction and completion.
/// </summary>
[System.Serializable]
public enum FacilityBuildState
{
	NONE = 0,
	FIRSTPLACE = 1,
	CONSTRUCTSTART = 2,
	COMPLETEAUTO = 3,
	COMPLETECLICKED = 4,
}
