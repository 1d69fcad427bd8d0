/// <summary>
/// Produced state: outfit 1, and "produce01" started at a random offset between 0 and 0.8.
/// </summary>
public class ChickenStateProduced : LivestockState
{
	public ChickenStateProduced()
		: base(E_LIVESTOCK_STATE.PRODUCED)
	{
	}

	public override void Enter()
	{
		livestock.SetOutfit(1);
		livestock.ChangeAnimation("produce01", reset: false, UnityEngine.Random.Range(0f, 0.8f));
	}
}
