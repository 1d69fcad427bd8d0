/*
 * Shows outfit 2 and plays "complete01" once. After the clip's length it forces UpdateState, which
 * picks the next state from the produce time.
 */
using System.Collections;

public class ChickenStateHarvest : LivestockState
{
	public ChickenStateHarvest()
		: base(E_LIVESTOCK_STATE.HARVEST)
	{
	}

	public override IEnumerator Run()
	{
		livestock.SetOutfit(2);
		float length = livestock.ChangeAnimation("complete01", reset: false);
		yield return new StateWaitForSeconds(length);
		livestock.UpdateState(forced: true);
	}
}
