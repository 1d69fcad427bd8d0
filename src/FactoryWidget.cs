/*
 * Runs the factory popup, which lists the recipes a factory can make, its production queue and its
 * finished goods, and lets the player start, speed up, expand and collect production.
 * SetFactoryWidgetData must run first, because Start, OnUpdateView and every handler use
 * factoryData without a null check. OnUpdateView rebuilds the recipe list and its slots. Expanding
 * the popup splits the factory's products into a queue and a completed list and redraws both.
 * UpdateWidgetState watches touches, buffers tapped finished goods and sends them in one collect
 * request on release. Each server request locks factoryData, and most handlers return early while
 * it is locked.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using QuavaRix;
using QuavaRix.Blueprint;
using Core;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;
using Color = UnityEngine.Color;

/// <summary>
/// Behaviour hangs on the PopupBaseType1 hooks overridden below: Awake, Start, OnUpdateView, the
/// expand and shrink callbacks, and UpdateWidgetState.
/// </summary>
public class FactoryWidget : PopupBaseType1 {

	/// <summary>
	/// ResetProductsLayout sets COMPLETE on finished products, WORKING on the queued product with
	/// the lowest ProductNo, and NORMAL on the rest of the queue.
	/// </summary>
	public enum E_PRODUCT_STATE {
		NONE,
		COMPLETE,
		WORKING,
		NORMAL
	}

	/// <summary>
	/// Prefabs cloned with NGUITools.AddChild: one per recipe in SetSlotPosition, one per queue
	/// position in UpdateProduct, and one per finished product in ResetProductsLayout.
	/// </summary>
	public GameObject	recipeSlot;
	public GameObject	productSlot;
	public GameObject	completeSlot;

	public UnityEngine.Transform recipesView;
	public UnityEngine.Transform productsView;
	public UnityEngine.Transform tooltipView;

	public UIGrid		recipesGrid;
	public UIGrid		productGrid;
	public UIGrid		completeGrid;

	/// <summary>
	/// Loaded by SetFactoryWidgetData and read by nearly every method, so it must be assigned
	/// before the widget starts.
	/// </summary>
	private FactoryData 			factoryData;
	/// <summary>
	/// Head of the production queue, shown in the separate "Working" view rather than in
	/// productGrid; null when the queue is empty.
	/// </summary>
	private FactoryProductInfo		workingProduct;

	public bool						isRecipeDragging;

	/// <summary>
	/// Rebuilt by ResetData, and its order decides each recipe slot's name ("00", "01", ...), which
	/// GetButton relies on.
	/// </summary>
	private List<FactoryRecipe>		recipeList = new List<FactoryRecipe>();
	/// <summary>
	/// Queued products, sorted by ProductNo, with index 0 being the working product.
	/// </summary>
	private List<FactoryProductInfo>	productList = new List<FactoryProductInfo>();
	private List<FactoryProductInfo>	completeList = new List<FactoryProductInfo>();

	/// <summary>
	/// Set when a touch lands on a finished-goods slot, so that releasing the touch flushes the
	/// pending collection once.
	/// </summary>
	private bool					startCollect = false;
	/// <summary>
	/// Capacity at which the queue no longer shows a locked upgrade slot; also caps the recipe
	/// centering span in SetRecipeView.
	/// </summary>
	private const int				MaxProductCapacity = 6;
	/// <summary>
	/// The recipe arrows, side colliders and scrolling are turned on only when there are more than
	/// this many recipes.
	/// </summary>
	private const int				MinCountForArrow = 7;
	private const int				RecipeBGGap = 50;
	private string					tutorialRecipeSlotName;

	/// <summary>
	/// Products tapped but not yet sent, keyed by ProductNo with the slot's count; the key check in
	/// CollectProduct stops a product from being added twice.
	/// </summary>
	private Dictionary<long, int>	collectProducts = new Dictionary<long, int>();
	/// <summary>
	/// Collects the reward effects queued for the pending collection; it is handed to the collect
	/// request and then replaced with a fresh one.
	/// </summary>
	private AssetBasketData			assetBasket = new AssetBasketData();

	//expand
	public UnityEngine.Transform closeButton;
	public UnityEngine.Transform topAlignView;
	public UnityEngine.Transform bottomAlignView;
	public UnityEngine.Transform bgAlignView;

	//lightning
	private const int				LightningTicketRef = 3002;
	public UILabel 					curLightningCount;
	public Transform 				lightningEffect;

	//expandSlot
	private const int				defaultRightAlign = 500;
	private const int				slot5RightAlign = 100;
	private const int				slot6RightAlign = 250;
	/// <summary>
	/// ProductNo that should play an effect the next time its slot is drawn; each effect resets it
	/// to 0 so the effect plays once.
	/// </summary>
	private long					effectProductId = 0;

	/// <summary>
	/// Lets the staggered complete-slot effect play only on the first expand after Awake.
	/// </summary>
	private bool					isFirstUpdate;
	//arrow
	private int						tweenPosID;
	private int						tweenClipID;
	private TButtonEnabler			arrowButtonL;
	private TButtonEnabler			arrowButtonR;
	/// <summary>
	/// Distance in clip units that one arrow click scrolls the recipe strip.
	/// </summary>
	private const int				AutoDragX = 1030;

	/// <summary>
	/// Loop flag for UpdateTimeView; OnBeginShrink sets it so the countdown ends with the popup.
	/// </summary>
	private bool					stopCoroutine;

	/// <summary>
	/// Guard that keeps ShowPossibleSlot from drawing the preview again until HidePossibleSlot
	/// clears it.
	/// </summary>
	private bool					showPossible = false;

	protected override void Awake() {
		base.Awake();
		isFirstUpdate = true;
	}

	protected override void Start() {
		base.Start();
		SetupViewTransform(transform.FindChild("Child"));
		// Reads factoryData, so the factory has to be set before Start runs.
		transform.Find("Child/Info/Name").GetComponent<UILabel>().text = factoryData.FactoryRef.L10N ().ExtName;
		stopCoroutine = false;
	}

	/// <summary>
	/// Refreshes only the recipe side; the queue and finished goods are laid out when the popup
	/// begins expanding.
	/// </summary>
	protected override void OnUpdateView() {
		ResetData();
		ResetLayout();
	}

	protected override void OnBeginExpand() {
		ResetProductsLayout();
	}

	protected override void OnEndExpand() {
		if (isFirstUpdate) {
			StartCoroutine(FirstCompleteSlotEffect());
			isFirstUpdate = false;
		}
	}

	/// <summary>
	/// Plays the add effect on each finished-goods slot in turn, 0.2 seconds apart; with three
	/// slots the effects start at 0, 0.2 and 0.4 seconds.
	/// </summary>
	IEnumerator FirstCompleteSlotEffect() {
		for(int i=0; i<completeGrid.transform.childCount; i++) {
			var slot = completeGrid.transform.GetChild(i).GetComponent<FactoryCompleteSlot>();
			if(slot != null)
				slot.PlayAddFx();
			yield return new WaitForSeconds(0.2f);
		}
	}

	/// <summary>
	/// Stopping all coroutines ends the countdown and any running effects, and turning off the
	/// recipe colliders keeps slots from being pressed while the popup shrinks.
	/// </summary>
	protected override void OnBeginShrink() {
		stopCoroutine = true;
		StopAllCoroutines();
		for(int i=0;i<recipesView.childCount;i++)
			recipesView.GetChild(i).GetComponent<BoxCollider2D>().enabled = false;
	}

	/// <summary>
	/// Cancels any arrow scroll tween still running, so it does not keep moving the recipe panel
	/// after the popup has closed.
	/// </summary>
	protected override void OnEndShrink() {
		if (tweenPosID != 0) {
			LeanTween.cancel(tweenPosID);
		}
		if(tweenClipID != 0) {
			LeanTween.cancel(tweenClipID);
		}
		// In tutorial mode the touch hint widget is hidden along with the popup.
		if(ManagerBase<UIManager>.Instance.IsTutorialMode())
			ManagerBase<WidgetManager>.Instance.HideWidget("Touch Arrow Surface Widget");
	}

	public void SetFactoryWidgetData(long factoryId) {
		factoryData = ManagerBase<DataManager>.Instance.GetFactory(factoryId);
	}

	/// <summary>
	/// Status changes for other factories are ignored; a match rebuilds both the recipe side and
	/// the product side.
	/// </summary>
	public void ChangeFactoryStatus(long factoryId) {
		if(factoryData == null || factoryData.FactoryID != factoryId)	return;
		ResetData();
		ResetLayout();
		ResetProductsLayout();
	}

	public void SetEffectProductId(long effectProductId) {
		this.effectProductId = effectProductId;
	}

	/// <summary>
	/// Builds recipeList from the recipes of this factory's type that the avatar's level unlocks,
	/// plus every locked recipe at the lowest locked level as a preview. At level 10 with limits 5,
	/// 8, 12, 12 and 15, the list holds 5, 8 and both 12s, and leaves out 15. When FactoryRef is
	/// null it returns before clearing, so the previous list stays.
	/// </summary>
	private void ResetData() {
		if(factoryData.FactoryRef == null)
		{
			return;
		}

		recipeList.Clear();

		List<FactoryRecipe> lockRecipeList = new List<FactoryRecipe>();
		short myLevel = (short)ManagerBase<DataManager>.Instance.GetMyAvatar().Level;
		foreach (var info in BlueprintStorage.Instance.Tables.FactoryRecipe.Records) {
			if (factoryData.FactoryRef.Type == info.Value.Type) {
				if (info.Value.LevLimit <= myLevel) {
					recipeList.Add(info.Value);
				} else {
					lockRecipeList.Add(info.Value);
				}
			}
		}
		if (lockRecipeList.Count > 0) {
			lockRecipeList.Sort((obj1, obj2) => {
				return obj1.LevLimit - obj2.LevLimit;
			});

			// After the ascending sort, index 0 holds the lowest locked level, and the loop stops
			// at the first recipe above it.
			short minLevelLimit = lockRecipeList[0].LevLimit;
			
			for (int i=0; i<lockRecipeList.Count; ++i) {
				if (minLevelLimit == lockRecipeList[i].LevLimit) {
					recipeList.Add(BlueprintStorage.Instance.Tables.FactoryRecipe[lockRecipeList[i].ID]);
				} else {
					break;
				}
			}
		}
		if (recipeList.Count == 0) {
			return;
		}
		// The key LevLimit*100000+ID orders by level first and ID second while IDs stay below
		// 100000. For example, level 5 with ID 3 gives 500003, which comes before level 8 with ID
		// 1 at 800001.
		recipeList.Sort((obj2, obj1) => { return ((obj2.LevLimit * 100000) + obj2.ID) - ((obj1.LevLimit * 100000) + obj1.ID); });
	}

	private void ResetLayout() {
		SetRecipeView();
		SetSlotPosition();
		HideTooltipView();
	}

	/// <summary>
	/// Sizes the background to the recipe count plus a 50-unit gap, capped at the panel's view
	/// width. It then shifts the grid left by half the span of up to seven cells, so a short row
	/// sits centred. With three recipes and a cellWidth of 150, startPosX is 2*150/2 = 150 and the
	/// grid moves to -150.
	/// </summary>
	private void SetRecipeView() {
		float viewLength = Mathf.Min((recipeList.Count * recipesGrid.cellWidth) + RecipeBGGap,
			recipesGrid.transform.parent.GetComponent<UIPanel>().GetViewSize().x);

		viewTransform.Find("Background").GetComponent<UISprite>().width = (int) viewLength;
		float startPosX = Mathf.Min(recipeList.Count -1, MaxProductCapacity) * recipesGrid.cellWidth / 2f;
		recipesGrid.transform.localPosition = new Vector3(-startPosX, 0, 0);
	}

	/// <summary>
	/// Rebuilds every recipe slot when the child count no longer matches recipeList; otherwise it
	/// reuses the children by index and refreshes them in place. Slots are named by list index in
	/// "D2" format so GetButton can find them by name.
	/// </summary>
	private void SetSlotPosition() {
		UIScrollView scrollParent = recipesGrid.transform.parent.GetComponent<UIScrollView>();
		if (recipeList.Count != recipesView.childCount) {
			List<Transform> deleteslot = new List<Transform>();
			foreach (Transform slot in recipesView) {
				deleteslot.Add(slot);
			}

			for(int i=0; i<deleteslot.Count; i++) {
				// Destroy takes effect only at the end of the frame, so detaching first keeps
				// recipesGrid.Reposition from laying out slots that are about to go.
				deleteslot[i].parent = null;
				Destroy(deleteslot[i].gameObject);
				deleteslot[i] = null;
			}

			for (int i=0; i<recipeList.Count; i++) {
				if (recipeList[i] == null) continue;

				GameObject slot = NGUITools.AddChild(recipesView.gameObject, recipeSlot);
				slot.name = i.ToString("D2");
				slot.GetComponent<FactoryRecipeSlot>().UpdateView(scrollParent, 
				                                                  new EventDelegate(this, "OnPressSlot"), 
			                                                      new EventDelegate(this, "OnReleaseSlot"));
				slot.GetComponent<FactoryRecipeSlot>().SetSlotItem(recipeList[i], factoryData.FactoryID, factoryData.FactoryRef.ID);
			}
			recipesGrid.Reposition();
		} else {
			for (int i=0; i<recipeList.Count; i++) {
				GameObject slot = recipesView.GetChild(i).gameObject;
				if (recipeList[i] == null) {
					slot.SetActive(false);
				} else {
					slot.SetActive(true);
					slot.name = i.ToString("D2");
					slot.GetComponent<FactoryRecipeSlot>().UpdateView(scrollParent, 
					                                                      new EventDelegate(this, "OnPressSlot"), 
					                                                      new EventDelegate(this, "OnReleaseSlot"));
					slot.GetComponent<FactoryRecipeSlot>().SetSlotItem(recipeList[i], factoryData.FactoryID, factoryData.FactoryRef.ID);
				}
			}
		}
		// Fetched again on every layout pass; EnableArrow skips its work until both arrow buttons
		// exist and are active.
		arrowButtonL = viewTransform.FindChild("ArrowL").GetComponent<TButtonEnabler>();
		arrowButtonR = viewTransform.FindChild("ArrowR").GetComponent<TButtonEnabler>();

		viewTransform.FindChild("ArrowL").gameObject.SetActive(recipeList.Count > MinCountForArrow);
		viewTransform.FindChild("BGColliderL").gameObject.SetActive(recipeList.Count > MinCountForArrow);

		viewTransform.FindChild("ArrowR").gameObject.SetActive(recipeList.Count > MinCountForArrow);
		viewTransform.FindChild("BGColliderR").gameObject.SetActive(recipeList.Count > MinCountForArrow);
		scrollParent.enabled = recipeList.Count > MinCountForArrow;
	}

	private void OnPressSlot(GameObject slot) {
		FactoryRecipeSlot view = slot.GetComponent<FactoryRecipeSlot>();
		view.PressSlot();
		// Shows the tooltip unless cinematic mode and tutorial mode are both on.
		if(!ManagerBase<UIManager>.Instance.IsCinematicMode() || !ManagerBase<UIManager>.Instance.IsTutorialMode())
			ShowTooltipView(view);
	}

	private void OnReleaseSlot(GameObject slot) {
		slot.GetComponent<FactoryRecipeSlot>().ReleaseSlot();
		HideTooltipView();
	}

	public void OnDragStartFactorySlot() {
		this.isRecipeDragging = true;
		// During the tutorial, once a drag starts on an idle factory, the touch hint has done its
		// job and is hidden.
		if(ManagerBase<UIManager>.Instance.IsTutorialMode() &&
		   !factoryData.IsProcessing()) {
			ManagerBase<WidgetManager>.Instance.HideWidget("Touch Arrow Surface Widget");
		}
	}

	public void OnDragReleaseFactorySlot() {
		this.isRecipeDragging = false;
		HideTooltipView();
	}

	public void OnClickLeftArrow() {
		if(tweenPosID != 0 || tweenClipID != 0) return;
		SetRecipePosition(false);
	}

	public void OnClickRightArrow() {
		if(tweenPosID != 0 || tweenClipID != 0) return;
		SetRecipePosition(true);
	}

	/// <summary>
	/// Turns each arrow on only while there is room to scroll that way, with a 30-unit margin. With
	/// ten recipes and a cellWidth of 150, maxPosition is 1350, so the right arrow stays on while
	/// clipOffset.x is at most 1350-1030+150-30 = 440. The left arrow needs an offset of at least
	/// 30.
	/// </summary>
	private void EnableArrow() {
		if(recipesGrid == null)	return;
		if(arrowButtonL == null || arrowButtonR == null) return;
		if(arrowButtonL.gameObject.activeInHierarchy == false || arrowButtonR.gameObject.activeInHierarchy == false) return;

		UIPanel recipsPanel = recipesGrid.transform.parent.GetComponent<UIPanel>();
		arrowButtonL.enableButton = recipsPanel.clipOffset.x >= 30;
		float maxPosition = (recipeList.Count -1) * recipesGrid.cellWidth;
		arrowButtonR.enableButton = (maxPosition - AutoDragX + recipesGrid.cellWidth - 30 >= recipsPanel.clipOffset.x);
	}

	/// <summary>
	/// Scrolls the recipe strip by AutoDragX, clamped to the range 0 to
	/// maxLength-AutoDragX+cellWidth. With ten recipes and a cellWidth of 150 the right limit is
	/// 470, so one right click from 0 lands on min(470, 1030) = 470. The panel moves to -newOffset
	/// while its clipOffset tweens to +newOffset over the same 0.4 seconds, so the content stays
	/// under the clip. The spring is disabled first so the scroll view does not pull against the
	/// tweens.
	/// </summary>
	private void SetRecipePosition(bool isRight) {
		UIPanel panel = recipesGrid.transform.parent.GetComponent<UIPanel>();
		panel.transform.GetComponent<UIScrollView>().DisableSpring();
		int maxLength = (int)((recipeList.Count -1) * recipesGrid.cellWidth);
		float startClipOffset = panel.clipOffset.x;
		
		int newOffset = 0;
		if (isRight) {
			newOffset = Mathf.Min((int)(maxLength - AutoDragX + recipesGrid.cellWidth), (int)(startClipOffset + AutoDragX));
		} else {
			newOffset = Mathf.Max(0, (int)(startClipOffset - AutoDragX));
		}

		// 강제적으로 Grid 위치 조정.
		tweenPosID = LeanTween.moveLocalX(panel.gameObject, -newOffset, 0.4f).setEase(LeanTweenType.easeInOutQuad).setOnComplete(()=>{tweenPosID=0;}).id;

		tweenClipID = LeanTween.value(panel.gameObject, (float v)=>{panel.clipOffset = new Vector2(v, 0);},
		                              panel.clipOffset.x, newOffset, 0.4f).setEase(LeanTweenType.easeInOutQuad).setOnComplete(()=>{tweenClipID=0;}).id;
	}

	/// <summary>
	/// The order of checks is: lock, then a full queue (more products than capacity allows) with an
	/// alert, then a seed confirmation when the slot reports lastSeeds. Only after these does
	/// MakeStart run.
	/// </summary>
	public void OnMakeStart(FactoryRecipeSlot slot) {
		if(factoryData.IsLocked())	return;
		
		if (factoryData.Capacity <= productList.Count) {
			ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, "Alert_Factory_Full");
			return;
		}

		if (slot == null)	return;

		if (slot.lastSeeds.Count > 0) {
			ManagerBase<WidgetManager>.Instance.CropSeedConfirm(null, slot.lastSeeds, GOAction.New(gameObject).OnLive(new Core.Action(() => { MakeStart(slot); })), null);
		} else {
			MakeStart(slot);
		}
	}

	/// <summary>
	/// When materials are short, the recipe's non-null materials (up to three) go to the crystal
	/// payment dialog, and the start request is sent only if the payment callback fires.
	/// </summary>
	private void MakeStart(FactoryRecipeSlot slot) {
		if (slot.CheckMaterials()) {
			SendMakeStart(slot);
		} else {
			List<QuavaRix.MaterialItem> Materials = new List<MaterialItem>();
			if (slot.recipe.Material1 != null) {
				Materials.Add(slot.recipe.Material1);
			}
			if (slot.recipe.Material2 != null) {
				Materials.Add(slot.recipe.Material2);
			}
			if (slot.recipe.Material3 != null) {
				Materials.Add(slot.recipe.Material3);
			}			
			ManagerBase<WidgetManager>.Instance.CrystalPayment("CrystalPayment_LackGoods", Materials, 0, 0, GOAction.New (gameObject).OnLive(new Core.Action(() => {
				SendMakeStart(slot);
			})), null);
		}
	}

	private void SendMakeStart(FactoryRecipeSlot slot) {
		// Checked again because this can run from a dialog callback after another request has
		// locked the factory; the lock set after sending blocks further requests from this widget.
		if(factoryData.IsLocked())	return;

		NetworkHelper.SendFactoryProductAdd(factoryData.FactoryID, factoryData.FactoryRef.ID, slot.recipe.ID);
		factoryData.Lock(true);
	}

	private void ShowTooltipView(FactoryRecipeSlot slot) {
		if (slot.recipe == null) {
			return;
		}
		tooltipView.GetComponent<FactoryTooltipWidget>().selectedSlot = slot;
		tooltipView.GetComponent<FactoryTooltipWidget>().Show();
	}

	private void HideTooltipView() {
		tooltipView.GetComponent<FactoryTooltipWidget>().Hide();
	}

	public void UpdateTooltipPos(UnityEngine.Transform target) {
		// Only moves the tooltip while it is visible.
		if(!tooltipView.gameObject.activeSelf)	return;
		tooltipView.GetComponent<FactoryTooltipWidget>().UpdateTooltipPos(target);
	}

	public void CloseWidget() {
		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}

	public void FinishNow() {
		if(factoryData.IsLocked())	return;
		if (workingProduct != null) {
			// The crystal price comes from the working product's FinishAt; the callback passed
			// with the request opens the diamond shop.
			int crystal = DataHelper.CalcCrystalOnSkipProductionTime(workingProduct.product.FinishAt);
			factoryData.Lock(true);
			NetworkHelper.SendFactoryProductFinishNow(factoryData.FactoryID, factoryData.FactoryRef.ID, workingProduct.product.ProductNo, crystal, () => {
				ManagerBase<UIManager>.Instance.ShowDiamondShopWidget();
			});
		}
	}

	/// <summary>
	/// Rebuilds the product side from the factory's product data. Products listed in Locks are
	/// skipped. A product that is not on Hold and whose FinishAt has passed server time is
	/// complete; the rest form the queue, sorted by ProductNo. The first queued product becomes the
	/// working one and the others fill grid slots. The finished-goods slots are then recreated.
	/// </summary>
	private void ResetProductsLayout() {
		// Widens the frame and moves the close button for capacities of 4 and 5 or more; smaller
		// capacities keep the prefab's layout.
		if (factoryData.Capacity > 4) {
			closeButton.localPosition = new Vector3(510, closeButton.localPosition.y, 0);
			bgAlignView.GetComponent<UISprite>().width = 750;
			topAlignView.GetComponent<UISprite>().width = 780;
			bottomAlignView.GetComponent<UISprite>().width = 782;
		} else if (factoryData.Capacity > 3) {
			closeButton.localPosition = new Vector3(360, closeButton.localPosition.y, 0);
			bgAlignView.GetComponent<UISprite>().width = 600;
			topAlignView.GetComponent<UISprite>().width = 630;
			bottomAlignView.GetComponent<UISprite>().width = 632;
		}

		workingProduct = null;
		productList.Clear();
		completeList.Clear();
		collectProducts.Clear();
		
		FactoryProductData productData = ManagerBase<DataManager>.Instance.GetFactoryProduct(factoryData.FactoryID);
		if (productData != null) {
			 
			foreach(var product in productData.Products) {
				if(productData.Locks.Exists((lockProductId)=>{ return lockProductId == product.ProductNo;}))
					continue;

				var productInfo = new FactoryProductInfo();
				if (product.State != QuavaRix.FactoryProductState.Hold && (product.FinishAt <= ManagerBase<NetworkManager>.Instance.Now)) {
					productInfo.product = product;
					productInfo.state = E_PRODUCT_STATE.COMPLETE;
					completeList.Add(productInfo);
				} else {
					productInfo.product = product;

					productList.Add(productInfo);
				}
			}
		}

		if (productList.Count > 1) {
			productList.Sort((obj2, obj1) => { return (int)(obj2.product.ProductNo - obj1.product.ProductNo); });
		}

		for (int i=0; i<productList.Count; i++) {
			if (i == 0) {
				productList[i].state = E_PRODUCT_STATE.WORKING;
				workingProduct = productList[i];
			} else {
				productList[i].state = E_PRODUCT_STATE.NORMAL;
			}
		}

		// Grid slots run from 1 to capacity, because queue position 0 is the Working view. Slot
		// number Capacity is the upgrade slot, and the total is capped at 6. With capacity 4,
		// capcityCount is 5, so slots 1 to 3 hold queue items and slot 4 offers the upgrade.
		int capcityCount = Mathf.Min(factoryData.Capacity + 1, 6);	// 추가대기는 있기때문에 +1함 ,최대 6
		for (int i=1; i<capcityCount; i++) {
			if (i < productList.Count) {
				UpdateProduct(i, productList[i]);
			} else {
				UpdateProduct(i, null);
			}
		}
		productGrid.Reposition();

		ShowWorkingInfo();
		
		List<Transform> deleteSlot = new List<Transform>();
		foreach (Transform slot in completeGrid.transform) {
			deleteSlot.Add(slot);
		}
		for (int i=0; i<deleteSlot.Count; i++) {
			deleteSlot[i].parent = null;
			Destroy(deleteSlot[i].gameObject);
			deleteSlot[i] = null;
		}

		for (int i=0; i<completeList.Count; i++) {
			GameObject slot = NGUITools.AddChild(completeGrid.gameObject, completeSlot);
			slot.name = i.ToString();
			slot.GetComponent<FactoryCompleteSlot>().UpdateView(completeList[i].product);
			// Collection works by hitting this Icon collider; UpdateWidgetState finds the
			// FactoryCompleteSlot on the collider's parent.
			slot.transform.Find("Icon").GetComponent<BoxCollider2D>().enabled = true;
			if(effectProductId == completeList[i].product.ProductNo) {
				slot.GetComponent<FactoryCompleteSlot>().PlayAddFx();
				effectProductId = 0;
			}
		}
		completeGrid.Reposition();
	}

	/// <summary>
	/// Finds the queue slot by its numeric name and creates it on first use. It then shows one of
	/// three things: the locked upgrade slot with its crystal price when slotNo equals capacity and
	/// capacity is below 6, an empty slot, or the product's icon with an optional one-time scale
	/// effect.
	/// </summary>
	private void UpdateProduct(int slotNo, FactoryProductInfo info) {
		Transform slot = productGrid.transform.FindChild(slotNo.ToString());
		if (slot == null) {
			slot = NGUITools.AddChild(productGrid.gameObject, productSlot).transform;
			slot.name = slotNo.ToString();
			slot.Find("Child/Icon").GetComponent<UITexture>().mainTexture = null;
		}
		slot.gameObject.SetActive(true);

		if(slotNo == factoryData.Capacity) {
			if(factoryData.Capacity >= MaxProductCapacity) {
				slot.FindChild("Lock").gameObject.SetActive(false);
			} else {
				slot.FindChild("Lock").gameObject.SetActive(true);
				slot.Find("Lock/Crystal/Count").GetComponent<UILabel>().text = CalcCapacityUpgrade().ToString();
			}
		} else if(info == null || info.product == null) {
			slot.FindChild("Lock").gameObject.SetActive(false);
			slot.Find("Child/Icon").GetComponent<UITexture>().mainTexture = null;
		} else {
			slot.FindChild("Lock").gameObject.SetActive(false);
			slot.Find("Child/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetStuffIconTextureById(info.product.ItemRef);
			if(effectProductId == info.product.ProductNo) {
				StartCoroutine(PlaySacaleEffect(slot.Find("Child/Icon").gameObject));
				effectProductId = 0;
			}
		}
	}

	/// <summary>
	/// Sends every pending collection in one request. It needs completeList to still hold those
	/// products, since it looks up each ProductNo there. itemList counts products per ItemRef, so
	/// three products where two share ItemRef 7 give 7→2 and 1 for the other. It then locks the
	/// factory, resets the buffer and basket, and resets the factory controller's product state.
	/// </summary>
	private void SendCollectedProducts() {
		if (collectProducts.Count == 0)		return;
		if(factoryData.IsLocked())	return;

		List<long> pruductList = new List<long>();
		Dictionary<int, int> itemList = new Dictionary<int, int>();

		foreach (KeyValuePair<long, int> pair in collectProducts) {
			pruductList.Add(pair.Key);
			FactoryProductInfo info = completeList.Find((FactoryProductInfo obj) => { return obj.product.ProductNo == pair.Key; });
			int itemRefId = info.product.ItemRef;
			if (itemList.ContainsKey(itemRefId)) {
				itemList[itemRefId] = itemList[itemRefId] + 1;
			} else {
				itemList.Add(itemRefId, 1);
			}
		}

		factoryData.Lock(true);
		NetworkHelper.SendFactoryProductCollect(assetBasket, factoryData.FactoryID, factoryData.FactoryRef.ID, pruductList, itemList);
		collectProducts.Clear();
		assetBasket = new AssetBasketData();
		startCollect = false;
		ManagerBase<FactoryManager>.Instance.FindController(factoryData.FactoryID).ResetProductState();
	}

	/// <summary>
	/// Receives the Icon collider's object, whose parent is the FactoryCompleteSlot.
	/// </summary>
	private void CollectProduct(GameObject slot) {
		if (isRecipeDragging)	return;

		var slotInfo = slot.transform.parent.GetComponent<FactoryCompleteSlot>();
		if (collectProducts.ContainsKey(slotInfo.product.ProductNo))	return;

		// The storage check covers this slot plus everything already pending. With pending counts
		// 2 and 3 and a slot count of 4, it asks whether 9 can be stored. If not, it flushes what
		// is pending and shows the storage-full notice.
		int newCount = slotInfo.count;
		
		foreach (int count in collectProducts.Values) {
			newCount += count;
		}

		var myAvatar = ManagerBase<DataManager>.Instance.GetMyAvatar();
		if (myAvatar.StuffStorage.CanInsertToStorage(newCount) == false) {
			SendCollectedProducts();
			ManagerBase<UIManager>.Instance.StorageFullOnGUI(StuffType.Barn);
			return;
		}

		// Disabling the collider and destroying the slot keeps a held touch from collecting the
		// same slot again in later updates.
		slot.transform.GetComponent<BoxCollider2D>().enabled = false;
		collectProducts.Add(slotInfo.product.ProductNo, slotInfo.count);

		var stuffInfo = BlueprintStorage.Instance.Tables.Stuff[slotInfo.product.ItemRef];
		var point = GUIUtil.UIWorldToUIScreenPoint(slot.transform.parent.position);

		var skillBoostExp = myAvatar.GetSkillExpBoost(SkillType.Factory);
		ManagerBase<AssetChangesetManager>.Instance.EnqueueRewardEffectStuff(assetBasket, point, stuffInfo, slotInfo.count, 1, skillBoostExp);

		Destroy(slotInfo.gameObject);
	}

	/// <summary>
	/// Fills the Working view: an empty queue clears the icon, and a product on Hold shows only the
	/// icon. Otherwise it shows the lightning ticket count, red when there are none, and starts the
	/// countdown coroutine.
	/// </summary>
	private void ShowWorkingInfo() {
		Transform working = productsView.FindChild("Working");

		if (workingProduct == null || workingProduct.product == null) {
			working.FindChild("Icon").GetComponent<UITexture>().mainTexture = null;
			working.FindChild("Crystal").gameObject.SetActive(false);
			working.FindChild("Time").gameObject.SetActive(false);
			return;
		}

		working.FindChild("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetStuffIconTextureById(workingProduct.product.ItemRef);

		if(workingProduct.product.State == FactoryProductState.Hold) {
			working.FindChild("Crystal").gameObject.SetActive(false);
			working.FindChild("Time").gameObject.SetActive(false);
		} else {
			int myLightning = ManagerBase<DataManager>.Instance.GetMyAvatar().Ticket.FindItemByRefType(TicketType.Lightning, null);
			curLightningCount.text = myLightning.ToNumberString();

			working.FindChild("Crystal").gameObject.SetActive(true);
			working.FindChild("Time").gameObject.SetActive(true);
			working.FindChild("Time/Button").GetComponent<UIButton>().isEnabled = true;

			if( myLightning < 1 ) {
				working.Find("Time/Button/Count").GetComponent<UILabel>().color = Color.red;
			}
			else {
				working.Find("Time/Button/Count").GetComponent<UILabel>().color = Color.white;
			}
			StartCoroutine(UpdateTimeView(working.FindChild("Time"), working.Find("Crystal/Count")));
		}

		if(effectProductId == workingProduct.product.ProductNo) {
			StartCoroutine(PlaySacaleEffect(working.FindChild("Icon").gameObject));
			effectProductId = 0;
		}
	}

	/// <summary>
	/// Refreshes the countdown and finish-now price once per real-time second until it is stopped
	/// or its views or product disappear. At or below the constant level, finishing now shows as
	/// free. The int cast means a remainder such as 0.6 seconds leaves the display loop. That
	/// remainder is waited out before the product is marked for an effect and the layout is
	/// rebuilt, which moves it to finished goods.
	/// </summary>
	private IEnumerator UpdateTimeView(Transform timeView, Transform crystalView) {
		stopCoroutine = false;
		while (!stopCoroutine) {
			if (workingProduct == null || workingProduct.product == null || crystalView == null || timeView == null) {
				yield break;
			}

			TimeSpan spanTime = workingProduct.product.FinishAt - ManagerBase<NetworkManager>.Instance.Now;
			if ((int)spanTime.TotalSeconds > 0) {
				timeView.GetComponent<UILabel>().text = StringUtil.GetShortTimeSpanString(spanTime, false);

				if(ManagerBase<DataManager>.Instance.GetMyAvatar().Level <= BlueprintStorage.Instance.GetConstantInt(ConstantType.FreePlayFactoryProductFinishNowLevel)) {
					crystalView.gameObject.SetActive(false);
					crystalView.transform.parent.Find("Free").gameObject.SetActive(true);
				} else {
					crystalView.gameObject.SetActive(true);
					crystalView.transform.parent.Find("Free").gameObject.SetActive(false);
					int Crystal = DataHelper.CalcCrystalOnSkipProductionTime(workingProduct.product.FinishAt);
					crystalView.GetComponent<UILabel>().text = Crystal.ToNumberString();
				}
				yield return new WaitForSecondsRealtime(1);
			} else {
				long productID = workingProduct.product.ProductNo;
				if (spanTime.TotalSeconds > 0) {
					yield return new WaitForSecondsRealtime((float)spanTime.TotalSeconds);
				}
				SetEffectProductId(productID);
				ResetProductsLayout();
				yield break;
			}
		}
	}

	public void OnClickExpandSlot() {
		if(ManagerBase<UIManager>.Instance.IsTutorialMode()) {
			return;
		}

		if(factoryData.IsLocked())	return;
		factoryData.Lock(true);
		// Asks for Capacity+1, cast to short; the callback passed with it opens the diamond shop.
		NetworkHelper.SendFactoryCapacityUpgrade(factoryData.FactoryID, factoryData.FactoryRef.ID, (short)(factoryData.Capacity +1), () => {
			ManagerBase<UIManager>.Instance.ShowDiamondShopWidget();
		});
	}

	public void OnClickLightning() {
		if(factoryData.IsLocked())	return;
		if (workingProduct != null) {
			// This local value hides the curLightningCount label field inside this method.
			int curLightningCount = ManagerBase<DataManager>.Instance.GetMyAvatar().Ticket.FindItemByRefType(TicketType.Lightning, null);
			
			// With no lightning tickets, it hides the factory view and opens the ticket shop on
			// its lightning tab instead of sending a request.
			if( curLightningCount == 0  )
			{
				viewTransform.gameObject.SetActive(false);
				ManagerBase<UIManager>.Instance.ChangeToGUIView("Ticket Shop Widget", GUIViewOption.Default, (widget)=>{
					(widget as TicketShopWidget).ShopType = TicketShopType.Lightning;
				});
			}
			else
			{	
				factoryData.Lock(true);

				// On a successful time skip, the message label's alpha and position tweens rewind
				// and play again, so repeated skips each show the message.
				NetworkHelper.SendFactoryProductTimeSkip(factoryData.FactoryID, factoryData.FactoryRef.ID, workingProduct.product.ProductNo, LightningTicketRef, GOAction<bool>.New (gameObject).OnLive(new Core.Action<bool>((isSuccess)=> {
					if( isSuccess ) {
							lightningEffect.GetComponent<UILabel>().text = StringUtil.GetUIString("Lightning_Message");
							lightningEffect.GetComponent<TweenAlpha>().ResetToBeginning();
							lightningEffect.GetComponent<TweenPosition>().ResetToBeginning();
							lightningEffect.GetComponent<TweenAlpha>().PlayForward();
							lightningEffect.GetComponent<TweenPosition>().PlayForward();
					}
				})));
			}			
		}
	}

	public void OnClickClose() {
		if(IsExpanded() == false)	return;
		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}

	private void OnNavigateBack() {
		OnClickClose();
	}

	/// <summary>
	/// Returns the crystal price of the next slot, chosen by how far Capacity is above DefaultSlot.
	/// An offset of 0 maps to Slot1 and so on up to 6 for Slot7. Any other capacity costs 0. With
	/// DefaultSlot 2 and Capacity 3 the price is Slot2.
	/// </summary>
	private int CalcCapacityUpgrade() {
		if (factoryData.Capacity == factoryData.FactoryRef.DefaultSlot) {
			return factoryData.FactoryRef.Slot1;
		} else  if (factoryData.Capacity == factoryData.FactoryRef.DefaultSlot + 1) {
			return factoryData.FactoryRef.Slot2;
		} else if (factoryData.Capacity == factoryData.FactoryRef.DefaultSlot + 2) {
			return factoryData.FactoryRef.Slot3;
		} else if (factoryData.Capacity == factoryData.FactoryRef.DefaultSlot + 3) {
			return factoryData.FactoryRef.Slot4;
		} else if (factoryData.Capacity == factoryData.FactoryRef.DefaultSlot + 4) {
			return factoryData.FactoryRef.Slot5;
		} else if (factoryData.Capacity == factoryData.FactoryRef.DefaultSlot + 5) {
			return factoryData.FactoryRef.Slot6;
		} else if (factoryData.Capacity == factoryData.FactoryRef.DefaultSlot + 6) {
			return factoryData.FactoryRef.Slot7;
		}
		return 0;
	}

	/// <summary>
	/// Depends on SetSlotPosition naming slots by recipeList index, so the matching index's "D2"
	/// name finds the slot. The name is kept in tutorialRecipeSlotName; returns null when the
	/// recipe is not listed.
	/// </summary>
	public Transform GetButton(int refId) {
		for(int i=0; i<recipeList.Count; i++) {
			var slot = recipeList[i];
			if(slot.ID == refId) {
				tutorialRecipeSlotName = i.ToString("D2");
				return recipesView.Find(tutorialRecipeSlotName);
			}
		}
		return null;
	}

	public Transform GetSlot(int idx) {
		// Uses sibling order in productGrid, which can differ from the numeric slot names.
		return productGrid.transform.GetChild(idx);
	}

	/// <summary>
	/// Scales the target up to 1.2 over 0.2 seconds, then back to 1 over another 0.2 seconds.
	/// </summary>
	private IEnumerator PlaySacaleEffect(GameObject effectTarget) {
		LeanTween.scale(effectTarget, new Vector3(1.2f, 1.2f, 1.2f), 0.2f);
		yield return new WaitForSeconds(0.2f);
		LeanTween.scale(effectTarget, new Vector3(1, 1, 1), 0.2f);
	}

	/// <summary>
	/// Updates the arrow states, then handles collecting. Nothing is collected while a recipe is
	/// being dragged, the factory is locked or the crystal payment dialog is open. While a pointer
	/// is down, each update tests the touch point against the GUI layer and collects any
	/// finished-goods icon under it, so one swipe can gather several. Releasing after a collection
	/// sends them all together.
	/// </summary>
	protected override void UpdateWidgetState(){
		base.UpdateWidgetState();

		EnableArrow();

		if (isRecipeDragging) return;
		if(factoryData.IsLocked())	return;
		if(ManagerBase<WidgetManager>.Instance.IsWidgetActive("CrystalPayment Widget"))	return;

		if(UnityEngine.Input.GetMouseButton(0) || UnityEngine.Input.touchCount > 0) {			
			var v = Vector3.zero;
			Ray ray = new Ray();
			if(ManagerBase<InputManager>.Instance.GetCurrentDeveice().TouchInputRay(ManagerBase<WidgetManager>.Instance.GetCamera(), ref ray, ref v)) {
				var col = Physics2D.OverlapPoint(ray.origin, LayerDef.maskForGUI);
				if (col != null && col.transform.parent.GetComponent<FactoryCompleteSlot>() != null) {
					startCollect = true;
					CollectProduct(col.gameObject);
					return;
				}
			}
			return;
		}

		if (startCollect) {
			SendCollectedProducts();
		}
	}

	/// <summary>
	/// Previews the dragged recipe's icon at the next free queue position: the Working view when
	/// the queue is empty, otherwise the grid slot named after the queue length. It does nothing
	/// when the queue is full or a preview is already showing.
	/// </summary>
	public void ShowPossibleSlot(GameObject recipeSlot) {
		if(showPossible)	return;
		if (factoryData.Capacity <= productList.Count) return;
		int itemRef = recipeSlot.GetComponent<FactoryRecipeSlot>().recipe.ID;

		if (productList.Count == 0) {
			productsView.FindChild("Working/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetStuffIconTextureById(itemRef);
		} else {
			Transform slot = productGrid.transform.FindChild(productList.Count.ToString());
			if (slot == null)	return;

			slot.Find("Child/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetStuffIconTextureById(itemRef);
		}

		showPossible = true;
	}

	/// <summary>
	/// Clears the icon at the same position ShowPossibleSlot used, which matches only while
	/// productList is unchanged.
	/// </summary>
	public void HidePossibleSlot() {
		if (productList.Count == 0) {
			productsView.FindChild("Working/Icon").GetComponent<UITexture>().mainTexture = null;
		} else {
			Transform slot = productGrid.transform.FindChild(productList.Count.ToString());
			if (slot == null)	return;

			slot.Find("Child/Icon").GetComponent<UITexture>().mainTexture = null;
		}

		showPossible = false;
	}
}
