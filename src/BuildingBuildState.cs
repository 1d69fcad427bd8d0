/// <summary>
/// Six building build stages; NONE comes first and is the default value.
/// </summary>
public enum BuildingBuildState
{
	NONE,
	FIRSTPLACE,
	CONSTRUCTSTART,
	COMPLETEAUTO,
	COMPLETECLICKED,
	COMPLETENOW
}
