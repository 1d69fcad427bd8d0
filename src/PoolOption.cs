/// <summary>
/// Pool settings: a pool type plus a count threshold and a time threshold in seconds.
/// </summary>
public struct PoolOption
{
	public E_POOL_TYPE poolType;
	public int ThresholdCount;
	public int ThresholdTimeInSec;
}
