/// <summary>
/// Ranch build stages with the same names and numbers as FactoryBuildState, but without the
/// Serializable attribute.
/// </summary>
public enum RanchBuildState
{
	NONE = 0,
	FIRSTPLACE = 1,
	CONSTRUCTSTART = 2,
	COMPLETEAUTO = 3,
	COMPLETECLICKED = 4,
	COMPLETENOW = 5,
}
