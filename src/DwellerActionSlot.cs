/*
 * Drives one dweller slot, which shows one of four child states (Owned, Empty, Unlockable, Locked)
 * by toggling them. It plays a grow-and-shrink pulse when something is dragged onto it. Capacity
 * and face clicks are forwarded to the Dweller Widget.
 */
using UnityEngine;
using QuavaRix;
using Vector3 = UnityEngine.Vector3;

public class DwellerActionSlot : MonoBehaviour {
	private DwellerData dwellerData;

	private int scaleTweenId;
	private bool playedScaleEffect;

	void OnDisable()
	{
		// An id of 0 means no stored tween, so hiding the slot cancels only a pulse that is still
		// recorded.
		if ( 0 != scaleTweenId )
		{
			LeanTween.cancel ( scaleTweenId );
			scaleTweenId = 0;
		}
	}

	public void UpdateDwellerView(DwellerData dwellerData) {
		this.dwellerData = dwellerData;

		transform.Find ("Owned").gameObject.SetActive (true);
		transform.Find ("Empty").gameObject.SetActive (false);
		transform.Find ("Unlockable").gameObject.SetActive (false);
		transform.Find ("Locked").gameObject.SetActive (false);
		transform.Find ("Owned/Name/Label").GetComponent<UILabel> ().text = dwellerData.NpcRef.L10N ().ExtName;
		// The face texture key joins the NPC name and the dweller grade with an underscore.
		transform.Find ("Owned/Face").GetComponent<UITexture> ().mainTexture = ResourceHelper.GetNpcIconTexture(dwellerData.NpcRef.Name + "_" + dwellerData.DwellerRef.Grade);

		// A newly shown dweller re-arms the drag pulse.
		playedScaleEffect = false;
	}

	public void UpdateEmptyDwellerView() {
		transform.Find ("Empty").gameObject.SetActive (true);
		transform.Find ("Unlockable").gameObject.SetActive (false);
		transform.Find ("Owned").gameObject.SetActive (false);
		transform.Find ("Locked").gameObject.SetActive (false);
	}

	public void UpdateUnlockableView ()
	{
		transform.Find ("Unlockable").gameObject.SetActive (true);
		transform.Find ("Owned").gameObject.SetActive (false);
		transform.Find ("Locked").gameObject.SetActive (false);
		transform.Find ("Empty").gameObject.SetActive (false);
	}

	public void UpdateLockedView(int interiorPoint) {
		transform.Find ("Locked").gameObject.SetActive (true);
		transform.Find ("Owned").gameObject.SetActive (false);
		transform.Find ("Unlockable").gameObject.SetActive (false);
		transform.Find ("Empty").gameObject.SetActive (false);
		transform.Find ("Locked/Label").GetComponent<UILabel> ().text = interiorPoint.ToNumberString ();
	}

	public void OnClickIncreaseCapacity() {
		var dwellerWidget = ManagerBase<WidgetManager>.Instance.GetWidget<DwellerWidget>("Dweller Widget");
		
		if(dwellerWidget != null) {
			// Uses the dweller widget's lock to ignore repeat clicks while a capacity request is
			// pending. Nothing is sent if the widget isn't found.
			if(dwellerWidget.isRequestLock) {
				return;
			}

			dwellerWidget.isRequestLock = true;
			NetworkHelper.SendDwellerActionCapacityIncrease ();
		}
	}

	public void OnClickReward() {
	}

	public void OnDragIn ()
	{
		// Plays once per drag: it scales to 1.2 over 0.2 s, then back to 1 over 0.2 s. Only the
		// first tween's id is stored, and the second tween resets it to 0 when done.
		if( !playedScaleEffect ) {
			scaleTweenId = LeanTween.scale ( gameObject, new Vector3 ( 1.2f, 1.2f, 1.2f ), 0.2f ).setEase ( LeanTweenType.linear ).setOnComplete ( () =>
				{
					LeanTween.scale ( gameObject, Vector3.one, 0.2f ).setEase ( LeanTweenType.linear ).setOnComplete ( () =>
						{
							scaleTweenId = 0;
						} );
				} ).id;

			playedScaleEffect = true;
		}
	}

	public void OnResetScaleEffect ()
	{
		playedScaleEffect = false;
	}

	public void OnDragRelease ( long dewellerId )
	{
		// Release, like OnResetScaleEffect, re-arms the pulse for the next drag. The dweller id is
		// not used here.
		playedScaleEffect = false;
	}

	public void OnClickDwellerFace ()
	{
		// A slot that was never given a dweller ignores face clicks.
		if( dwellerData == null )
			return;

		var dwellerWidget = ManagerBase<WidgetManager>.Instance.GetWidget<DwellerWidget>("Dweller Widget");

		if ( dwellerWidget != null )
		{
			dwellerWidget.TooltipActive ( true, dwellerData, transform );
		}
	}
}
