/*
 * Drives the left HUD column of resource counters (water, feed, letter paper, package stamps,
 * specialty hand) and the letter, package and rose drop icons while visiting another town. Each
 * frame, Update refreshes the avatar data and rewrites a counter label only when its value differs
 * from the cached last value, so SetDirtyView forces a redraw by setting those caches to -1.
 * CheckDroppable watches the player's grid cell and hands any change of cell to
 * UpdateDroppableButtons, which cross-fades each icon's On and Off sprites with LeanTween.
 * OnEnable must run before Update because it caches the avatar and player objects that every
 * update reads.
 */
using UnityEngine;
using System;
using QuavaRix.Blueprint;

public class MainHUDLSideMenu : MonoBehaviour
{
	/// <summary>
	/// Avatar data cached in OnEnable and read by every quantity update.
	/// </summary>
	MyAvatarData avatarData;
	PlayerCharacter playerCharacter;
	/// <summary>
	/// The last* counts hold the value currently shown in each label, so a label is only rewritten
	/// when the live count differs from it.
	/// </summary>
	int lastWaterCount;
	int lastFeedCount;
	int lastPackageCount;
	int lastLetterCount;
	int lastSpecialtyCount;
	/// <summary>
	/// Cell last passed to UpdateDroppableButtons; null until the player first stands on a cell.
	/// </summary>
	Grid lastGrid = null;
	/// <summary>
	/// One flag stands for all three icons, because they always fade together.
	/// </summary>
	bool lastLetterDroppable = false;
	/// <summary>
	/// LeanTween ids of running fades, with 0 meaning none is running; each tween's completion
	/// callback sets its id back to 0.
	/// </summary>
	int lastLetterOnTweenID = 0;
	int lastLetterOffTweenID = 0;
	int lastPackageOnTweenID = 0;
	int lastPackageOffTweenID = 0;
	int lastRoseOnTweenID = 0;
	int lastRoseOffTweenID = 0;
	
	void OnEnable()
	{
		this.avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
		this.playerCharacter = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
	}
	
	public void SetDirtyView()
	{
		// -1 never equals a real count, so the next Update rewrites these four labels.
		// lastFeedCount is not reset here.
		this.lastLetterCount = -1;
		this.lastWaterCount = -1;
		this.lastPackageCount = -1;
		this.lastSpecialtyCount = -1;
	}
	
	public void ShowInMyTown(bool isInMyHouse)
	{
		// Hides all six counters whatever the argument is.
		this.GetWaterTarget().gameObject.SetActive(false);
		this.GetFeedTarget().gameObject.SetActive(false);
		this.GetLetterTarget().gameObject.SetActive(false);
		this.GetPackageTarget().gameObject.SetActive(false);
		this.GetRoseTarget().gameObject.SetActive(false);
		this.GetSpecialtyTarget().gameObject.SetActive(false);
	}
	
	public void ShowInResidentTown(bool isOutdoor, bool isAquarium)
	{
		// The five outdoor counters follow isOutdoor, and Feed shows only indoors in an aquarium.
		// For example, isOutdoor false with isAquarium true shows Feed alone.
		this.GetWaterTarget().gameObject.SetActive(isOutdoor);
		this.GetLetterTarget().gameObject.SetActive(isOutdoor);
		this.GetPackageTarget().gameObject.SetActive(isOutdoor);
		this.GetRoseTarget().gameObject.SetActive(isOutdoor);
		this.GetSpecialtyTarget().gameObject.SetActive(isOutdoor);
		this.GetFeedTarget().gameObject.SetActive(!isOutdoor && isAquarium);
	}
	
	public void Hide()
	{
		this.GetWaterTarget().gameObject.SetActive(false);
		this.GetFeedTarget().gameObject.SetActive(false);
		this.GetLetterTarget().gameObject.SetActive(false);
		this.GetPackageTarget().gameObject.SetActive(false);
		this.GetRoseTarget().gameObject.SetActive(false);
		this.GetSpecialtyTarget().gameObject.SetActive(false);
	}
	
	private void UpdateWaterQuantity()
	{
		// UpdateWaterBucket returns the refreshed bucket data whose count is compared with the
		// cached one; the label reads "count/MaxWaterCount", for example "3/5".
		var water = avatarData.UpdateWaterBucket();
        if (this.lastWaterCount != water.FarmWaterBucketCount)
		{
			this.GetWaterTarget().Find("Qty").GetComponent<UILabel>().text =  String.Format("{0}/{1}", water.FarmWaterBucketCount, BlueprintStorage.Const.MaxWaterCount);
            this.lastWaterCount = water.FarmWaterBucketCount;
		}
	}
    
	private void UpdateFeedQuantity()
	{
		// Same pattern as water, using the aquarium feed count against MaxFeedCount.
		var feed = avatarData.UpdateAquariumFeed();
        if (this.lastFeedCount != feed.AquariumFishFeedCount)
		{
			this.GetFeedTarget().Find("Qty").GetComponent<UILabel>().text = String.Format("{0}/{1}", feed.AquariumFishFeedCount, BlueprintStorage.Const.MaxFeedCount);
            this.lastFeedCount = feed.AquariumFishFeedCount;
		}
	}
	
	private void UpdatePackageQuantity()
	{
		// The package stamp label shows only the ticket count, with no maximum.
		int packageStamp = avatarData.Ticket.FindItemByRefType(TicketType.PackageStamp);
		if (this.lastPackageCount != packageStamp)
		{
			this.GetPackageTarget().Find("Qty").GetComponent<UILabel>().text = packageStamp.ToNumberString();
            this.lastPackageCount = packageStamp;
		}
	}
    
	private void UpdateLetterQuantity()
	{
		// UpdateLetterPaper refreshes avatarData.LetterPaper in place, so the count is read from
		// the avatar after the call rather than from a return value.
		avatarData.UpdateLetterPaper();
        if (this.lastLetterCount != avatarData.LetterPaper.LetterPaperCount)
		{
			this.GetLetterTarget().Find("Qty").GetComponent<UILabel>().text = String.Format("{0}/{1}", avatarData.LetterPaper.LetterPaperCount, BlueprintStorage.Const.MaxLetterCount);
            this.lastLetterCount = avatarData.LetterPaper.LetterPaperCount;
		}
	}
    
	private void UpdateSpecialtyQuantity()
	{
		// Refreshes MyHandInfo, which is then shown against MaxHandCount.
		avatarData.UpdateSpecialtyCount();
        if (this.lastSpecialtyCount != avatarData.MyHandInfo.HandCount)
		{
			this.GetSpecialtyTarget().Find("Qty").GetComponent<UILabel>().text = String.Format("{0}/{1}", avatarData.MyHandInfo.HandCount, BlueprintStorage.Const.MaxHandCount);
            this.lastSpecialtyCount = avatarData.MyHandInfo.HandCount;
		}
	}

	private void CheckDroppable()
	{
		Grid currentGrid = playerCharacter.currentGrid;
		// Nothing changes while the player has no cell, for example between cells.
		if (currentGrid == null)
		{
			return;
		}
		// Cells are compared by GridX and GridY, not by reference, so moving within the same cell
		// does not restart the fades.
		if (lastGrid != null && currentGrid.GridX == lastGrid.GridX && currentGrid.GridY == lastGrid.GridY)
		{
			return;
		}
		lastGrid = currentGrid;
		UpdateDroppableButtons(currentGrid);
	}
	
	public void UpdateDroppableButtons(Grid currentGrid)
	{
		bool isWalkable = true;
		// A cell counts as droppable only when it has the Droppable attribute, has no occupant and
		// is walkable.
		bool droppable = currentGrid.TestGridAttribute(GridAttributes.Droppable) && !currentGrid.HasOccupant() && currentGrid.IsWalkable() == isWalkable;
		
		// Tweens start only when droppability flips. lastLetterDroppable starts false, so a first
		// cell that is not droppable leaves the icons at their authored alpha.
		if (this.lastLetterDroppable != droppable)
		{
			Transform letterTransform = this.GetLetterTarget();
			UISprite onSprite = letterTransform.Find("IconOn").GetComponent<UISprite>();
	        UISprite offSprite = letterTransform.Find("IconOff").GetComponent<UISprite>();
			
			Transform packageTransform = this.GetPackageTarget();
			UISprite onPackageSprite = packageTransform.Find("IconOn").GetComponent<UISprite>();
			UISprite offPackageSprite = packageTransform.Find("IconOff").GetComponent<UISprite>();
			
			Transform roseTransform = this.GetRoseTarget();
			UISprite onRoseSprite = roseTransform.Find("IconOn").GetComponent<UISprite>();
			UISprite offRoseSprite = roseTransform.Find("IconOff").GetComponent<UISprite>();
			
			// Any fade still running is cancelled first, so the old and new tweens do not write
			// the same sprite alpha at once.
			if (lastLetterOnTweenID != 0 || lastPackageOnTweenID != 0 || lastRoseOnTweenID != 0)
			{
				LeanTween.cancel(lastLetterOnTweenID);
				LeanTween.cancel(lastPackageOnTweenID);
				LeanTween.cancel(lastRoseOnTweenID);
				lastLetterOnTweenID = 0;
				lastPackageOnTweenID = 0;
				lastRoseOnTweenID = 0;
			}
			
			if (lastLetterOffTweenID != 0 || lastPackageOffTweenID != 0 || lastRoseOffTweenID != 0)
			{
				LeanTween.cancel(lastLetterOffTweenID);
				LeanTween.cancel(lastPackageOffTweenID);
				LeanTween.cancel(lastRoseOffTweenID);
				lastLetterOffTweenID = 0;
				lastPackageOffTweenID = 0;
				lastRoseOffTweenID = 0;
			}
			
			// Each fade starts from the sprite's current alpha and lasts 0.3 s, so an interrupted
			// fade carries on smoothly. Droppable brings the On sprites to 1 and the Off sprites
			// to 0, and the else branch does the reverse.
			if (droppable)
			{
				lastLetterOnTweenID = LeanTween.value(this.gameObject, (float v) => {
					onSprite.alpha = v;
				}, onSprite.alpha, 1.0f, 0.3f).setOnComplete(() => {
					lastLetterOnTweenID = 0;
				}).id;
				
				lastLetterOffTweenID = LeanTween.value(this.gameObject, (float v) => {
					offSprite.alpha = v;
				}, offSprite.alpha, 0.0f, 0.3f).setOnComplete(() => {
					lastLetterOffTweenID = 0;
				}).id;
				
				lastPackageOnTweenID = LeanTween.value(this.gameObject, (float v) => {
					onPackageSprite.alpha = v;
				}, onPackageSprite.alpha, 1.0f, 0.3f).setOnComplete(() => {
					lastPackageOnTweenID = 0;
				}).id;
				
				lastPackageOffTweenID = LeanTween.value(this.gameObject, (float v) => {
					offPackageSprite.alpha = v;
				}, offPackageSprite.alpha, 0.0f, 0.3f).setOnComplete(() => {
					lastPackageOffTweenID = 0;
				}).id;
				
				lastRoseOnTweenID = LeanTween.value(this.gameObject, (float v) => {
					onRoseSprite.alpha = v;
				}, onRoseSprite.alpha, 1.0f, 0.3f).setOnComplete(() => {
					lastRoseOnTweenID = 0;
				}).id;
				
				lastRoseOffTweenID = LeanTween.value(this.gameObject, (float v) => {
					offRoseSprite.alpha = v;
				}, offRoseSprite.alpha, 0.0f, 0.3f).setOnComplete(() => {
					lastRoseOffTweenID = 0;
				}).id;
			}
			else
			{
				lastLetterOnTweenID = LeanTween.value(this.gameObject, (float v) => {
					onSprite.alpha = v;
				}, onSprite.alpha, 0.0f, 0.3f).setOnComplete(() => {
					lastLetterOnTweenID = 0;
				}).id;
				
				lastLetterOffTweenID = LeanTween.value(this.gameObject, (float v) => {
					offSprite.alpha = v;
				}, offSprite.alpha, 1.0f, 0.3f).setOnComplete(() => {
					lastLetterOffTweenID = 0;
				}).id;
				
				lastPackageOnTweenID = LeanTween.value(this.gameObject, (float v) => {
					onPackageSprite.alpha = v;
				}, onPackageSprite.alpha, 0.0f, 0.3f).setOnComplete(() => {
					lastPackageOnTweenID = 0;
				}).id;

				lastPackageOffTweenID = LeanTween.value(this.gameObject, (float v) => {
					offPackageSprite.alpha = v;
				}, offPackageSprite.alpha, 1.0f, 0.3f).setOnComplete(() => {
					lastPackageOffTweenID = 0;
				}).id;

				lastRoseOnTweenID = LeanTween.value(this.gameObject, (float v) => {
					onRoseSprite.alpha = v;
				}, onRoseSprite.alpha, 0.0f, 0.3f).setOnComplete(() => {
					lastRoseOnTweenID = 0;
				}).id;

				lastRoseOffTweenID = LeanTween.value(this.gameObject, (float v) => {
					offRoseSprite.alpha = v;
				}, offRoseSprite.alpha, 1.0f, 0.3f).setOnComplete(() => {
					lastRoseOffTweenID = 0;
				}).id;
			}
			
			lastLetterDroppable = droppable;
		}
	}
	
	void Update()
	{
		// Counters and drop icons update only in another player's town with a valid ID; -1 is
		// treated as no town loaded.
		if (ManagerBase<DataManager>.Instance.IsInMyTown() == false && ManagerBase<DataManager>.Instance.GetTown().ID != -1)
		{
			UpdateWaterQuantity();
			UpdateFeedQuantity();
			UpdateLetterQuantity();
			UpdatePackageQuantity();
			UpdateSpecialtyQuantity();
			CheckDroppable();
		}
	}
	
	/// <summary>
	/// Getters look up fixed child paths under LT/H on every call; the counter updates then find a
	/// "Qty" label below them.
	/// </summary>
	public Transform GetWaterTarget()
	{
		return transform.Find("LT/H/Water");
	}
	
	public Transform GetFeedTarget()
	{
		return transform.Find("LT/H/Feed");
	}

	public Transform GetLetterTarget()
	{
		return transform.Find("LT/H/Letter");
	}

	public Transform GetPackageTarget()
	{
		return transform.Find("LT/H/Package");
	}

	public Transform GetRoseTarget()
	{
		return transform.Find("LT/H/Rose");
	}

	public Transform GetSpecialtyTarget()
	{
		return transform.Find("LT/H/Specialty");
	}
}
