/// <summary>
/// Idle state: plays "idle01" and switches to walking as soon as a target leaves more than 0.0001
/// of distance to travel.
/// </summary>
public class ChickenStateIdle : LivestockState
{
	public ChickenStateIdle()
		: base(E_LIVESTOCK_STATE.IDLE)
	{
	}

	public override void Enter()
	{
		livestock.SetOutfit(0);
		livestock.ChangeAnimation("idle01");
	}

	public override void Update()
	{
		if (livestock.DistanceToStop > 0.0001f)
		{
			manager.ChangeState(new ChickenStateWalk());
		}
	}
}
