/*
 * Drives one action button. UpdateView binds an action and picks the sprites; it shows the arrow
 * and enables dragging only for draggable actions. It then fills the icon and label and refreshes
 * the state and the dot. Update re-runs UpdateState every frame until SwitchToDragView strips the
 * label, background and arrow. A tap on a draggable button only shows a tooltip; otherwise the
 * action is sent as a widget event when the player may act.
 */
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;

[RequireComponent(typeof(DragDropTargetActionItem))]
public class TargetActionButton: MonoBehaviour {

	public ITargetAction action;
	bool dragView = false;
	private TButtonEnabler buttonEnabler;
	private GameObject locked;

	private void Awake() {		
		// Cached once because UpdateState uses the enabler and the lock object every frame.
		buttonEnabler = GetComponent<TButtonEnabler>();
		locked = transform.Find("Lock").gameObject;
	}

	public void UpdateView(ITargetAction action, TargetAction targetActionRef)
	{
		this.action = action;
		UIButton btn = transform.GetComponent<UIButton>();

		if (action.GetDraggable() != null) {
			btn.normalSprite = "ActionIcon_NBg1On";
			btn.disabledSprite = "ActionIcon_NBg1Off";
			transform.Find("Arrow").gameObject.SetActive(true);
		} else {
			btn.normalSprite = "ActionIcon_NBg2On";
			btn.disabledSprite = "ActionIcon_NBg1Off";
			transform.Find("Arrow").gameObject.SetActive(false);
		}

		bool isDraggable = action != null && action.GetDraggable() != null;

		DragDropTargetActionItem drop = GetComponent<DragDropTargetActionItem>();
		drop.enabled = isDraggable;
		drop.cameraMoveAtEdge = true;

		Texture icon = ResourceHelper.GetActionButtonTexture(targetActionRef.Name);
		// Both branches set the label and the background; only the icon's visibility and texture
		// depend on whether a texture exists for the action name.
		if (icon != null) {
			var icont = transform.Find("Icon");
			icont.gameObject.SetActive(true);
			icont.GetComponent<UITexture>().mainTexture = icon;
			// Resizes the texture widget to the new texture's native size.
			icont.GetComponent<UITexture>().MakePixelPerfect();
			var labelt = transform.Find("Label");
			gameObject.SetActive(true);
			labelt.GetComponent<UILabel>().text = targetActionRef.L10N().Label;
			transform.Find("BG").gameObject.SetActive(true);
		} else {
			transform.Find("Icon").gameObject.SetActive(false);
			var labelt = transform.Find("Label");
			gameObject.SetActive(true);
			labelt.GetComponent<UILabel>().text = targetActionRef.L10N().Label;
			transform.Find("BG").gameObject.SetActive(true);
		}
		UpdateState();
		UpdateNewSign(targetActionRef.ID);
	}

	public void SwitchToDragView()
	{
		transform.Find("Label").gameObject.SetActive(false);
		transform.Find("BG").gameObject.SetActive(false);
		transform.Find("Arrow").gameObject.SetActive(false);
		dragView = true;
	}

	private void UpdateState() {
		// The action refreshes its own State and InactiveReason before they are read below.
		action.UpdateState();

		var labelTrans = transform.Find("Label");
		var comingSoon = transform.Find("ComingSoon");
		// Inactive buttons are disabled. A level shortfall replaces the label with a lock that
		// shows the required level, ComingSoon replaces it with the coming-soon marker, and any
		// other reason keeps the label.
		if (action.State == ActionState.Inactive) {
			buttonEnabler.enableButton = false;
			if (action.InactiveReason == ActionInactiveReason.NotEnoughLevel) {
				locked.SetActive(true);
				locked.transform.Find("Lv").GetComponent<UILabel>().text = StringUtil.GetLevel(action.LevLimit);
				labelTrans.gameObject.SetActive(false);
				comingSoon.gameObject.SetActive(false);
			} else if (action.InactiveReason == ActionInactiveReason.ComingSoon) {
				locked.SetActive(false);
				labelTrans.gameObject.SetActive(false);
				comingSoon.gameObject.SetActive(true);
			} else {
				locked.SetActive(false);
				labelTrans.gameObject.SetActive(true);
				comingSoon.gameObject.SetActive(false);
			}
		} else {
			buttonEnabler.enableButton = true;
			locked.SetActive(false);
			labelTrans.gameObject.SetActive(true);
			comingSoon.gameObject.SetActive(false);
		}
	}

	private void UpdateNewSign(string actionId)
	{
		bool showDot = false;
		MyAvatarData myAvatar = ManagerBase<DataManager>.Instance.GetMyAvatar();
		// Only these four action ids can show the dot, and any other id hides it. Achievement
		// needs a non-null list with at least one Closed entry. AllCategory needs a reward in
		// either collection.
		switch (actionId)  {
		case "Achievement":
			showDot = myAvatar.Achievements != null && myAvatar.Achievements.Exists(obj => obj.State == AchievementState.Closed);
			break;
		case "ClothCategory":
			showDot = myAvatar.EnableRewardClothCollection();
			break;
		case "FurnitureCategory":
			showDot = myAvatar.EnableRewardFurnitureCollection();
			break;
		case "AllCategory":
			showDot = myAvatar.EnableRewardClothCollection() || myAvatar.EnableRewardFurnitureCollection() ;
			break;
		default:
			break;
		}

		transform.Find("Dot").gameObject.SetActive(showDot);
	}

	private void Update() {
		// Skipped in drag view, because UpdateState would turn the label hidden by
		// SwitchToDragView back on.
		if (!dragView) {
			UpdateState();
		}
	}

	public void OnClick() {
		// A draggable action is used by dragging, so a tap shows the drag tooltip anchored at this
		// button and returns.
		if (GetComponent<DragDropTargetActionItem>().enabled) {
			(ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Message") as TooltipMessage).UpdateView("Tooltip_Drag", transform, 2);
			return;
		}

		// Checked after the tooltip branch, so the tooltip still appears when the player cannot
		// act.
		if (!ManagerBase<UIManager>.Instance.IsPlayerActionable()) return;

		ManagerBase<WorldEventManager>.Instance.SendEvent(E_WIDGET_EVENT.USER_ACTION_BUTTON_CLICKED, action);
	}	
	public void OnTargetActionPress() {
		// Pressing hides any open tooltip, including one left from an earlier tap.
		ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Message");
		if (action == null || action.GetDraggable() == null) return;
	}
	public void OnTargetActionRelease()
	{
		if (action == null || action.GetDraggable() == null) return;
	}
}
