/// <summary>
/// Walk state: eye 3 and "walk01". On each update it either moves at walk speed or, once within
/// 0.0001 of the stop point, returns to idle.
/// </summary>
public class CowStateWalk : LivestockState
{
	public CowStateWalk()
		: base(E_LIVESTOCK_STATE.WALK)
	{
	}

	public override void Enter()
	{
		livestock.SetOutfit(0);
		livestock.SetEye(3);
		livestock.ChangeAnimation("walk01");
	}

	public override void Update()
	{
		if (livestock.DistanceToStop <= 0.0001f)
		{
			manager.ChangeState(new CowStateIdle());
		}
		else
		{
			livestock.Move(livestock.WalkSpeed);
		}
	}
}
