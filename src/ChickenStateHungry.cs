/// <summary>
/// Hungry state: plain outfit, with "hungry01" started at a random offset so that chickens do not
/// move in sync.
/// </summary>
public class ChickenStateHungry : LivestockState
{
	public ChickenStateHungry()
		: base(E_LIVESTOCK_STATE.HUNGRY)
	{
	}

	public override void Enter()
	{
		livestock.SetOutfit(0);
		livestock.ChangeAnimation("hungry01", reset: false, UnityEngine.Random.Range(0f, 0.8f));
	}
}
