/// <summary>
/// Distribution targets numbered 0 to 2, then TK_Production jumps to 10.
/// </summary>
public enum DistributionTarget
{
	TK_Dev,
	TK_QA_Inhouse,
	TK_QA_Ixnelix,
	TK_Production = 10
}
