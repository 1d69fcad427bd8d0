/// <summary>
/// Build stages of a factory: the same stages and numbers as FacilityBuildState, plus COMPLETENOW
/// as 5.
/// </summary>
[System.Serializable]
public enum FactoryBuildState
{
	NONE = 0,
	FIRSTPLACE = 1,
	CONSTRUCTSTART = 2,
	COMPLETEAUTO = 3,
	COMPLETECLICKED = 4,
	COMPLETENOW = 5,
}
