/*
 * Shows a shop item on the player. Enter hides the dialog and side widgets, opens the TryOn widget
 * with the given display, and switches the camera to try-on. Leave closes the widget. Horizontal
 * drags rotate the player, and every touch handler returns Fallback.
 */
using QuavaRix;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

public class UIStateTryOn : UIStateBase
{
	/// <summary>
	/// Previous screen position, used to turn drag movement into per-move deltas.
	/// </summary>
	private Vector3 lastTouchPos;

	private ShopDisplay equipmentDP;

	public UIStateTryOn(ShopDisplay equipmentDP)
		: base(UIState.TryOn)
	{
		this.equipmentDP = equipmentDP;
	}

	public override bool HasCameraStateControl()
	{
		return true;
	}

	public override void Enter()
	{
		base.Enter();
		ManagerBase<WidgetManager>.Instance.HideWidget("Dialog Widget");
		ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget").ShrinkBottom(true);
		ManagerBase<UIManager>.Instance.HideSideWidgets(false, false);
		(ManagerBase<WidgetManager>.Instance.ShowWidget("TryOn Widget") as TryOnWidget).tryEquipmentDP = equipmentDP;
		ManagerBase<SoundManager>.Instance.PlayUI(-1, "2D-Pop-UP", 0.5f);
		ManagerBase<DialogManager>.Instance.ResetRangeEvents();
		ManagerBase<UIManager>.Instance.DeselectObject();
		GameManager.Scene.TownCamera.GetComponent<PlayerCamera>().ChangeState(new CameraStateTryOn());
	}

	public override void Leave()
	{
		base.Leave();
		ManagerBase<WidgetManager>.Instance.HideWidget("TryOn Widget");
		ManagerBase<SoundManager>.Instance.PlayUI(-1, "2D-Pop-UP", 0.5f);
	}

	public override InputResult OnTouchBegin(GameObject hitObject, Ray ray, Vector3 screenPos)
	{
		// Resets the reference point so the first move measures from this touch rather than from
		// the end of an earlier drag.
		lastTouchPos = screenPos;
		return InputResult.Fallback;
	}

	public override InputResult OnTouchMove(Ray ray, Vector3 screenPos)
	{
		float deltaX = screenPos.x - lastTouchPos.x;
		PlayerCharacter playerCharacter = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
		if (playerCharacter != null)
		{
			// Every 3 pixels of horizontal drag turn the angle by one unit, and dragging right
			// lowers it. Example: a 30-pixel drag to the right subtracts 10 from targetAngle.
			playerCharacter.targetAngle -= deltaX / 3f;
		}
		lastTouchPos = screenPos;
		return InputResult.Fallback;
	}

	public override InputResult OnTouchEnd(Ray ray, Vector3 screenPos)
	{
		return InputResult.Fallback;
	}
}
