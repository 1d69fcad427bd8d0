/*
 * Coupon entry popup: shows a backscreen while expanding and hides it while shrinking, sets
 * placeholder text after expanding, and sends non-empty input to the server.
 */
using UnityEngine;
using QuavaRix;
using Core;

public class CouponWidget : PopupBaseType1 {

	public UIInput uiInput;

	protected override void Start() {
		base.Start();

		SetupViewTransform(transform.Find("Child"));
	}

	protected override void OnBeginExpand() {
		ManagerBase<WidgetManager>.Instance.ShowBackscreen(GetComponent<UIPanel>(), null, true, false);
	}

	protected override void OnBeginShrink() {
		ManagerBase<WidgetManager>.Instance.HideBackscreen();
	}

	protected override void OnEndExpand() {
		uiInput.defaultText = StringUtil.GetUIString("Coupon_Input_Default");
	}

	protected override void OnUpdateView() {
	}

	public void OnClickSubmit() {
		if(string.IsNullOrEmpty(uiInput.value))
			return;

		NetworkHelper.SendCouponRewardCollect(
			uiInput.value,
			GOAction.New(gameObject).OnLive(() => {
				Hide();
			}
			)
		);
	}

	public void OnClickClose() {
		Hide();
	}

	private void OnNavigateBack() {
		OnClickClose();
	}

}
