/*
 * Puts the UI into a screenshot mode. Entering hides the dialog, shrinks the HUD and side widgets,
 * shows the screenshot widget and turns off the widget camera. Leaving turns the camera back on
 * and hides the widget. Touches are swallowed only while the screenshot widget reports picture
 * mode.
 */
using UnityEngine;
using Core;
using QuavaRix.Blueprint;

public class UIStateScreenShot : UIStateBase
{
	public UIStateScreenShot() : base(UIState.ScreenShot)
	{
	}

	public override void Enter()
	{
		base.Enter();

		// 대사창 숨김
		ManagerBase<WidgetManager>.Instance.HideWidget("Dialog Widget");

		// HUD 축소
		ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget").ShrinkAll();

		ManagerBase<UIManager>.Instance.HideSideWidgets(false, false);

		// screenshot 위젯을 켠다
		ManagerBase<WidgetManager>.Instance.ShowWidget("Screen Shot Widget");

		// 위젯 카메라를 끈다
		ManagerBase<WidgetManager>.Instance.GetCamera().gameObject.SetActive(false);
	}

	public override void Leave()
	{
		// The widget camera is restored before base.Leave runs, the reverse of the order used in
		// Enter.
		ManagerBase<WidgetManager>.Instance.GetCamera().gameObject.SetActive(true);

		ManagerBase<WidgetManager>.Instance.HideWidget("Screen Shot Widget");

		base.Leave();
	}
	
	public override InputResult OnTouchBegin(GameObject hitObject, Ray ray, Vector3 screenPos)
	{
		ScreenShotWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<ScreenShotWidget>("Screen Shot Widget");
		if (widget.IsPictureMode() == true)
			return InputResult.OverrideAndReturn;

		// Outside picture mode the touch falls through to normal handling.
		return InputResult.Fallback;
	}
}
