/// <summary>
/// Produced state: plain outfit and eye 3, with "produce01" started at a random offset up to 0.8.
/// </summary>
public class CowStateProduced : LivestockState
{
	public CowStateProduced()
		: base(E_LIVESTOCK_STATE.PRODUCED)
	{
	}

	public override void Enter()
	{
		livestock.SetOutfit(0);
		livestock.SetEye(3);
		livestock.ChangeAnimation("produce01", reset: false, UnityEngine.Random.Range(0f, 0.8f));
	}
}
