/// <summary>
/// Harvest state: outfit 1, eye 3, then "complete01". After about 0.47 s (14/30) it switches to eye
/// 2, and after 1 s to eye 0. Once stateTime passes the clip length, a forced UpdateState picks the
/// next state.
/// </summary>
public class CowStateHarvest : LivestockState
{
	private const float EyeFrame0 = 14f;

	private const float EyeFrame1 = 30f;

	private float length;

	private AnimalEye animalEye;

	public CowStateHarvest()
		: base(E_LIVESTOCK_STATE.HARVEST)
	{
	}

	public override void Enter()
	{
		livestock.SetOutfit(1);
		livestock.SetEye(3);
		length = livestock.ChangeAnimation("complete01", reset: false);
	}

	public override void Update()
	{
		if (stateTime > 1f)
		{
			if (livestock.GetEye() != 0)
			{
				livestock.SetEye(0);
			}
		}
		else if (stateTime > 14f / 30f && livestock.GetEye() != 2)
		{
			livestock.SetEye(2);
		}
		if (length < stateTime)
		{
			livestock.UpdateState(forced: true);
		}
	}
}
