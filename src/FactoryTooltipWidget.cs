/*
 * Fills in and places a tooltip for a selected factory recipe slot. It shows the recipe's name and
 * then either the level needed to unlock it or its process time and up to three material rows with
 * owned/required counts. The frame height and label positions switch between a small and a big
 * layout depending on whether any material exists. The tooltip is placed above the slot and pulled
 * into the widget manager's safe rect. ResetLayout runs on each view update and UpdateWidgetState
 * keeps the tooltip following the slot, but once UpdateTooltipPos has set isDragging, this class
 * never clears it.
 */
using UnityEngine;
using System;

public class FactoryTooltipWidget : PopupBaseTooltip {

	public FactoryRecipeSlot selectedSlot;
	/// <summary>
	/// Assigned in ResetLayout and read for size in GetAboveSlotLocalPosition, so a positioning
	/// call needs a prior ResetLayout that got past the null recipe check.
	/// </summary>
	UISprite toolTipSprite;
	Transform childView;

	/// <summary>
	/// Gap between the slot and the tooltip, also used as extra sideways shift when the tooltip is
	/// moved beside the slot.
	/// </summary>
	const float padding = 70;
	/// <summary>
	/// Small values apply when the recipe has no materials, big values when it has at least one.
	/// </summary>
	const int smallFrameY = 150;
	const float smallNameY = 30;
	const float smallTimeY = -10;
	const int bigFrameY = 318;
	const float bigNameY = 120;
	const float bigTimeY = 90;

	bool isDragging = false;
	
	protected override void Start ()
	{
		base.Start();
		// Looked up once here; every other method uses childView without a null check.
		childView = transform.FindChild("Child");
		SetupViewTransform(childView);
	}
	
	protected override void OnUpdateView ()
	{	
		ResetLayout();
	}

	void ResetLayout ()
	{
		// An empty slot leaves the previous layout and position unchanged.
		if (selectedSlot.recipe == null)
			return;

		toolTipSprite = childView.FindChild("Frame").GetComponent<UISprite>();
		StorageStuffData stuffStorage = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage;
		StorageStuffData seedStorage = ManagerBase<DataManager>.Instance.GetMyAvatar().SeedStorage;

		var stuff = BlueprintStorage.Instance.Tables.Stuff[selectedSlot.recipe.ID];

		if (stuff == null)
			return;
		
		var factoryRecipe = BlueprintStorage.Instance.Tables.FactoryRecipe[selectedSlot.recipe.ID];
		childView.FindChild("Name").GetComponent<UILabel>().text = stuff.L10N().ExtName;

		Transform needs = childView.FindChild ("Needs");
		Transform time = childView.FindChild ("Time");
		Transform lockView = childView.FindChild("Lock");
		// A locked slot shows only the level limit and returns before resizing or repositioning,
		// so the frame keeps its last height and place.
		if (selectedSlot.lockView.activeSelf)
		{
			time.gameObject.SetActive(false);
			needs.gameObject.SetActive(false);
			lockView.gameObject.SetActive(true);
			lockView.FindChild("Label").GetComponent<UILabel>().text = StringUtil.GetLevel(factoryRecipe.LevLimit);
			return;
		}
		else
		{
			time.gameObject.SetActive(true);
			needs.gameObject.SetActive(true);
			lockView.gameObject.SetActive(false);
		}

		TimeSpan tspan = TimeSpan.FromSeconds(selectedSlot.recipe.ProcessTime);
		time.GetComponent<UILabel>().text = StringUtil.GetShortTimeSpanString(tspan, false);

		Transform material1 = needs.FindChild ("01") ;
		Transform material2 = needs.FindChild ("02") ;
		Transform material3 = needs.FindChild ("03") ;
		Transform material4 = needs.FindChild ("04") ;

		material1.gameObject.SetActive(selectedSlot.recipe.Material1 != null);
		if (material1.gameObject.activeSelf)
		{
			var stuff1 = BlueprintStorage.Instance.Tables.Stuff[selectedSlot.recipe.Material1.ItemRef];
			material1.FindChild("Item").GetComponent<UITexture>().mainTexture = ResourceHelper.GetStuffIconTextureById(stuff1.ID);

			// Owned count comes from stuff storage first and falls back to seed storage only on
			// zero. For example, 0 in stuff and 4 in seeds with 3 required shows "4/3".
			int stuffCount = stuffStorage.FindItemByRefID(selectedSlot.recipe.Material1.ItemRef, null);
			if (stuffCount == 0) {
				stuffCount = seedStorage.FindItemByRefID(selectedSlot.recipe.Material1.ItemRef, null);
			}
			int requireCount = selectedSlot.recipe.Material1.Count;
			
			material1.FindChild("Name").GetComponent<UILabel>().text = stuff1.L10N().ExtName;
			material1.FindChild("Count").GetComponent<UILabel>().text = stuffCount + "/" + requireCount;
			// Red marks a shortfall; equal or more owned stays white.
			material1.FindChild ("Count").GetComponent<UILabel>().color = stuffCount < requireCount ? Color.red : Color.white;
		}

		material2.gameObject.SetActive(selectedSlot.recipe.Material2 != null);
		if (material2.gameObject.activeSelf)
		{
			var stuff2 = BlueprintStorage.Instance.Tables.Stuff[selectedSlot.recipe.Material2.ItemRef];
			material2.FindChild("Item").GetComponent<UITexture>().mainTexture = ResourceHelper.GetStuffIconTextureById(stuff2.ID);

			int stuffCount = stuffStorage.FindItemByRefID(selectedSlot.recipe.Material2.ItemRef, null);
			if (stuffCount == 0) {
				stuffCount = seedStorage.FindItemByRefID(selectedSlot.recipe.Material2.ItemRef, null);
			}
			int requireCount = selectedSlot.recipe.Material2.Count;
			
			material2.FindChild("Name").GetComponent<UILabel>().text = stuff2.L10N().ExtName;
			material2.FindChild("Count").GetComponent<UILabel>().text = stuffCount + "/" + requireCount;
			material2.FindChild ("Count").GetComponent<UILabel>().color = stuffCount < requireCount ? Color.red : Color.white;
		}

		material3.gameObject.SetActive(selectedSlot.recipe.Material3 != null);
		if (material3.gameObject.activeSelf)
		{
			var stuff3 = BlueprintStorage.Instance.Tables.Stuff[selectedSlot.recipe.Material3.ItemRef];
			material3.FindChild("Item").GetComponent<UITexture>().mainTexture = ResourceHelper.GetStuffIconTextureById(stuff3.ID);
			
			int stuffCount = stuffStorage.FindItemByRefID(selectedSlot.recipe.Material3.ItemRef, null);
			if (stuffCount == 0) {
				stuffCount = seedStorage.FindItemByRefID(selectedSlot.recipe.Material3.ItemRef, null);
			}
			int requireCount = selectedSlot.recipe.Material3.Count;
			
			material3.FindChild("Name").GetComponent<UILabel>().text = stuff3.L10N().ExtName;
			material3.FindChild("Count").GetComponent<UILabel>().text = stuffCount + "/" + requireCount;
			material3.FindChild ("Count").GetComponent<UILabel>().color = stuffCount < requireCount ? Color.red : Color.white;
		}

		// The fourth row is always hidden; recipes here carry at most three materials.
		material4.gameObject.SetActive (false);

		// No materials gives a 150-high frame with the name at 30 and the time at -10. Otherwise
		// the frame is 318 with the name at 120 and the time at 90.
		if (selectedSlot.recipe.Material1 == null && selectedSlot.recipe.Material2 == null && selectedSlot.recipe.Material3 == null) {
			toolTipSprite.height = smallFrameY;
			childView.FindChild("Name").localPosition = new Vector3 (0, smallNameY, 0);
			time.localPosition = new Vector3 (0, smallTimeY, 0);
		} else {
			toolTipSprite.height = bigFrameY;
			childView.FindChild("Name").localPosition = new Vector3 (0, bigNameY, 0);
			time.localPosition = new Vector3 (0, bigTimeY, 0);
		}

		// The slot's world position is converted to a UI screen point before placing the tooltip
		// above it.
		Vector2 uiPos = GUIUtil.UIWorldToUIScreenPoint (selectedSlot.transform.position);
		childView.localPosition = GetAboveSlotLocalPosition (uiPos);
	}
	
	protected override void UpdateWidgetState ()
	{
		base.UpdateWidgetState();
		// While dragging, the position set by UpdateTooltipPos is kept instead of re-anchoring to
		// the slot each update.
		if(!isDragging)
			if(selectedSlot != null)
			{
				if(!childView.gameObject.activeInHierarchy){
					return;
				}
				
				Vector2 uiPos = GUIUtil.UIWorldToUIScreenPoint (selectedSlot.transform.position);
				childView.localPosition = GetAboveSlotLocalPosition(uiPos);
			}
	}
	
	/// <summary>
	/// Uses the target's local position as given, with no screen-point conversion, and switches off
	/// slot following.
	/// </summary>
	public void UpdateTooltipPos(Transform target)
	{
		if (!childView.gameObject.activeInHierarchy){
			return;
		}
		
		childView.localPosition = GetAboveSlotLocalPosition(target.localPosition);
		isDragging = true;
	}
	
	Vector3 GetAboveSlotLocalPosition (Vector3 target)
	{
		// Raises the point by half the frame height plus padding. For a 318-high frame that is 159
		// + 70 = 229.
		Vector3 aboveSlotLocalPosition = target + new Vector3 (0, toolTipSprite.height / 2f + padding, 0);
		
		// The rect's x is the left edge, centred on the point, and its y is the raised point's y.
		Rect tooltipRect = new Rect (
			aboveSlotLocalPosition.x - toolTipSprite.width / 2f, 
			aboveSlotLocalPosition.y, 
			toolTipSprite.width, toolTipSprite.height);
		Rect safeRect = ManagerBase<WidgetManager>.Instance.GetSafeRect(tooltipRect);
		
		// Nothing changes when the point is inside the safe rect. If the rect's y is above the
		// safe top, the tooltip is moved sideways by half its width plus padding: right when its
		// left edge is past the safe left, otherwise left, with y clamped. In any other case both
		// coordinates are clamped.
		if (!safeRect.Contains (aboveSlotLocalPosition)) {
			
			if (tooltipRect.y > safeRect.yMax) {
				if (tooltipRect.x < safeRect.xMin) {
					aboveSlotLocalPosition.x += toolTipSprite.width / 2f + padding;
					aboveSlotLocalPosition.y = Mathf.Clamp (aboveSlotLocalPosition.y, safeRect.yMin, safeRect.yMax);
				} else {
					aboveSlotLocalPosition.x -= toolTipSprite.width / 2f + padding;
					aboveSlotLocalPosition.y = Mathf.Clamp (aboveSlotLocalPosition.y, safeRect.yMin, safeRect.yMax);
				}
			} else {
				aboveSlotLocalPosition.x = Mathf.Clamp (aboveSlotLocalPosition.x, safeRect.xMin, safeRect.xMax);
				aboveSlotLocalPosition.y = Mathf.Clamp (aboveSlotLocalPosition.y, safeRect.yMin, safeRect.yMax);
			}
		}
		
		return aboveSlotLocalPosition;
	}
}
