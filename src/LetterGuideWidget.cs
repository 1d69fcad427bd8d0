/*
 * Guide popup for placing a letter, package or posy. SetMode stores the type and sets the
 * description. OnClickGoToWrite finds a nearby droppable cell, walks the player there, then opens
 * the writer widget that matches the stored type.
 */
using UnityEngine;


public class LetterGuideWidget : PopupBaseType1
{
	/// <summary>
	/// Set only by SetMode; if it was never set, it keeps its default value when the arrival
	/// callback reads it.
	/// </summary>
	UILetterType letterType;

	protected override void Start()
	{
		base.Start();
		
		SetupViewTransform(transform.FindChild("Child"));
	}

	public void OnClickGoToWrite()
	{
		PlayerCharacter ownPlayer = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
		var grid = ownPlayer.currentGrid;

		// 근처의 드랍가능한 그리드를 찾는다.
		Grid target = ManagerBase<GridSystem>.Instance.SearchLetterDroppableGrid(true, grid.GridX, grid.GridY);
		// The UI returns to the basic state whether or not a cell was found; without one, the
		// player does not move.
		ManagerBase<UIManager>.Instance.ChangeToBasicState();

		// 있으면 그리드 방향으로 이동
		if (target != null)
		{
			// Converts the grid cell to a world position with a ground raycast that depends on
			// whether the player is outdoors.
			Vector3 targetPos = MathFunctions.GetRayCastPhysicPosByGridPos(ManagerBase<DataManager>.Instance.IsOutdoor(), new GridPos(target.GridX, target.GridY) , LayerDef.maskForGroundHeight);
			GameManager.Scene.CameraController.SetLookAtTarget(targetPos);
			ownPlayer.MoveTo(targetPos, 0.0f,
				() =>
				{
					if (letterType == UILetterType.Letter)
						ManagerBase<UIManager>.Instance.ChangeToGUIView<LetterWidget>("Letter Widget", GUIViewOption.Default,
							(LetterWidget widget) =>
							{
								widget.SetWriteMode();
							}
						);
					else if (letterType == UILetterType.Package)
						ManagerBase<UIManager>.Instance.ChangeToGUIView<PackageWidget>("Package Widget", GUIViewOption.Default,
							(PackageWidget widget) =>
							{
								widget.SetWriteMode();
							}
						);
					else
						ManagerBase<UIManager>.Instance.ChangeToGUIView<RoseGiftWidget>("Rose Gift Widget", GUIViewOption.Default,
							(RoseGiftWidget widget) =>
							{
								widget.SetWriteMode();
							}
						);
				}
			);
		}
	}

	public void SetMode(UILetterType type)
	{
		letterType = type;
		string desc;
		if (letterType == UILetterType.Letter)
			desc = StringUtil.GetUIString("Letter_GuideToWrite");
		else if (letterType == UILetterType.Package)
			desc = StringUtil.GetUIString("HudParcel_GuideToWrite");
		else
			desc = StringUtil.GetUIString("Rose_GuideToWrite");

		// The label is reached through transform instead of viewTransform, so this works before
		// Start has run.
		transform.Find("Child/Desc").GetComponent<UILabel>().text = desc;
	}

	public void OnClickClose()
	{
		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}

	private void OnNavigateBack()
	{
		OnClickClose();
	}
}
