/// <summary>
/// Walk state: plays "walk01" and moves at walk speed on every update. Once the remaining distance
/// is 0.0001 or less, it asks the manager to return to idle.
/// </summary>
public class ChickenStateWalk : LivestockState
{
	public ChickenStateWalk()
		: base(E_LIVESTOCK_STATE.WALK)
	{
	}

	public override void Enter()
	{
		livestock.SetOutfit(0);
		livestock.ChangeAnimation("walk01");
	}

	public override void Update()
	{
		if (livestock.DistanceToStop <= 0.0001f)
		{
			manager.ChangeState(new ChickenStateIdle());
		}
		livestock.Move(livestock.WalkSpeed);
	}
}
