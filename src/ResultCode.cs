/// <summary>
/// Success in every result enum of the protocol is 0, and a constant 0 compares with any enum.
/// </summary>
public static class ResultCode
{
	public const int Ok = 0;
}
