/*
 * Opens and closes a railroad crossing. When active, the TraitPropFixture on the railroad and
 * left-area grids is disabled and both crossbars rotate back to identity. When inactive, those
 * fixtures are enabled and the bars swing to +75 and -75 degrees about z. MoveCrossBar eases the
 * bars from their current rotation over about one second.
 */
using UnityEngine;
using System.Collections;

public class TrainStation : MonoBehaviour
{
	public PropGrids railroadGrids;
	public PropGrids leftAreaGrids;

	public Transform crossBar1;
	public Transform crossBar2;

	public void UpdateRailroad(bool active)
	{
		this.railroadGrids.GetComponent<TraitPropFixture>().enabled = !active;
		this.leftAreaGrids.GetComponent<TraitPropFixture>().enabled = !active;

		if (active)
		{
			StartCoroutine(this.MoveCrossBar(Quaternion.identity, Quaternion.identity));
		}
		else
		{
			StartCoroutine(this.MoveCrossBar(Quaternion.Euler(0.0f, 0.0f, 75.0f), Quaternion.Euler(0.0f, 0.0f, -75.0f)));
		}
	}

	IEnumerator MoveCrossBar(Quaternion targetRot1, Quaternion targetRot2)
	{
		Quaternion currentRot1 = this.crossBar1.transform.localRotation;
		Quaternion currentRot2 = this.crossBar2.transform.localRotation;

		float t = 0.0f;

		// t grows by frame time, so the swing lasts roughly one second; Quaternion.Lerp clamps t,
		// so an overshoot past 1 on the last frame lands exactly on the target.
		while (t < 1.0f)
		{
			t += Time.deltaTime;
			this.crossBar1.transform.localRotation = Quaternion.Lerp(currentRot1, targetRot1, t);
			this.crossBar2.transform.localRotation = Quaternion.Lerp(currentRot2, targetRot2, t);
			yield return null;
		}
	}
}
