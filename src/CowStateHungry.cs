/// <summary>
/// Hungry state: plain outfit and eye 2, with "hungry01" started at a random offset.
/// </summary>
public class CowStateHungry : LivestockState
{
	public CowStateHungry()
		: base(E_LIVESTOCK_STATE.HUNGRY)
	{
	}

	public override void Enter()
	{
		livestock.SetOutfit(0);
		livestock.SetEye(2);
		livestock.ChangeAnimation("hungry01", reset: false, UnityEngine.Random.Range(0f, 0.8f));
	}
}
