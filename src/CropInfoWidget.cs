/*
 * Popup attached to a farm object that shows the crop name, remaining grow time and crystal cost
 * to finish now, refreshed every second by a coroutine. OnUpdateView resolves the farm controller
 * from the followed target's instance id and starts the timer only for a crop still growing.
 * OnClickCrystal locks that farm, disables the button and sends a finish-now request, and Unlock
 * releases the lock when the reply names the farm. stopCoroutine and currentFarmID end an older
 * coroutine on shrink or when another farm is shown.
 */
using UnityEngine;
using System;
using System.Collections;
using QuavaRix;
using Core;

public class CropInfoWidget : PopupBaseType0 {

	public UILabel name;
	public UILabel remainedTime;
	public UILabel crystalCount;

	public TButtonEnabler tButtonEnabler;

	bool stopCoroutine;
	long currentFarmID;

	FarmController farmCtrl;

	protected override void Awake () {
		base.Awake();

		SetupViewTransform(transform.Find("Child"));
	}

	protected override void OnUpdateView() {
		Transform target = GetComponent<TFollowObject>().target;

		InstanceID ins = target.GetComponent<Identity>().instanceID;

		farmCtrl = FarmManager.Instance.FindController(ins);

		if(farmCtrl != null && farmCtrl.GetData() != null) {
			// The button is enabled only while the farm has no pending request.
			tButtonEnabler.enableButton = !farmCtrl.Locked;
		}

		// A crop that has already grown, or a target with no farm, closes the popup instead of starting the timer.
		if(farmCtrl != null && farmCtrl.GetData() != null && farmCtrl.GetData().GrowAt >= NetworkManager.Instance.Now) {

			currentFarmID = farmCtrl.GetData().FarmID;
			StartCoroutine(UpdateViewForEverySec(farmCtrl.GetData()));

		} else {

			Shrink();
		}

	}

	IEnumerator UpdateViewForEverySec(FarmData farmData) {

		stopCoroutine = false;

		// The loop exits once the popup has shrunk or a newer view has set currentFarmID to a
		// different farm.
		while(stopCoroutine == false && farmData.FarmID == currentFarmID) {

			DateTime now = NetworkManager.Instance.Now;
			double dt = (farmData.GrowAt - now).TotalSeconds;

			// The int cast truncates, so 0.6 seconds remaining counts as done and the popup
			// shrinks.
			if((int)dt > 0) {			
				crystalCount.gameObject.SetActive(true);
				crystalCount.text = DataHelper.CalcCrystalOnSkipProductionTime(farmData.GrowAt).ToString();
				name.text = farmData.CropRef.L10N().ExtName;
				remainedTime.text = (farmData.GrowAt - now).GetFullTimeSpanString();
				// A realtime wait keeps ticking when Time.timeScale is changed.
				yield return new WaitForSecondsRealtime(1f);
			} else {
				Shrink();
				yield break;
			}
		}
	}

	protected override void OnEndShrink() {
		stopCoroutine = true;
	}

	public void OnClickCrystal() {
		// Ignored unless expanded; a locked farm also sends nothing.
		if(IsExpanded() == false)
			return;
		if(!farmCtrl.Locked) {
			farmCtrl.Locked = true;
			tButtonEnabler.enableButton = !farmCtrl.Locked;
			// The second callback opens the diamond shop, whose cancel handler returns to the
			// basic UI state and deselects.
			NetworkHelper.SendFarmCropFinishNow(
				(int) farmCtrl.GetData().FarmID,
				farmCtrl.GetData().CropRef.ID,
				DataHelper.CalcCrystalOnSkipProductionTime(farmCtrl.GetData().GrowAt),
				delegate(FarmResult result, long id) {
					Unlock(id);
					ManagerBase<UIManager>.Instance.DeselectObject();
				},
				delegate() {
					DiamondShopWidget diamondShopWidget = ManagerBase<UIManager>.Instance.ShowDiamondShopWidget() as DiamondShopWidget;
					if(diamondShopWidget != null) {
						diamondShopWidget.ackHandler = delegate() {
						};
						diamondShopWidget.cancelHandler = delegate() {
							ManagerBase<UIManager>.Instance.ChangeToBasicState();
							ManagerBase<UIManager>.Instance.DeselectObject();
						};
					}
				}
			);
		}
	}

	void Unlock(long id) {

		// The farm is looked up by the id in the reply. The button is recomputed only if that farm
		// is still shown: enabled when it has a crop that cannot yet be harvested.
		FarmController targetController = FarmManager.Instance.FindController(id);
		targetController.Locked = false;
		if(targetController == farmCtrl && tButtonEnabler != null)
			tButtonEnabler.enableButton = farmCtrl.GetData().HasCrop() && !farmCtrl.GetData().CanHavest();

	}

	/// <summary>
	/// Back navigation deselects the object rather than closing the popup directly.
	/// </summary>
	private void OnNavigateBack() {
		ManagerBase<UIManager>.Instance.DeselectObject();
	}

}
