/*
 * Drives a town order board: per-slot ready or not-ready markers, a notification bird, a level
 * lock and curtain, and a delivery balloon that fills the order widget's gauge. World events set
 * it up: TOWN_CONFIGURED loads the player's avatar data in their own town or shows every slot as
 * not ready elsewhere, then refreshes balloon, curtain and lock, while level-ups refresh curtain
 * and lock only. Each frame Update rebuilds the slots when the storage change stamps or the
 * avatar's OrderBoardChanged flag differ from what was last seen, and a time trigger raises that
 * flag when the earliest order cooldown ends. A rebuild releases the combined slot mesh and a
 * coroutine recombines it once the child animation stops. SetOrderSupplied queues the balloon
 * coroutine, which times itself from the wall clock.
 */
using UnityEngine;
using Core;
using System.Collections;
using QuavaRix;
using System.Collections.Generic;
using System;
using QuavaRix.Blueprint;
using Vector3 = UnityEngine.Vector3;


[RequireComponent(typeof(TraitTimeTrigger))]
[RequireComponent(typeof(TraitTouchable))]
[RequireComponent(typeof(TraitCoroutineQ))]
[RequireComponent(typeof(CueBirdNest))]
public class OrderBoard : MonoBehaviour, EventListener
{
	/// <summary>
	/// UpdateSlots activates, for each order, either the entry here or the one at the same index in
	/// enoughSlots, never both; the index is SlotNo - 1, so slot 1 uses element 0.
	/// </summary>
	public List<Transform> notEnoughSlots;
	public List<Transform> enoughSlots;

	/// <summary>
	/// Released before any slot object is toggled and combined again by CombineSlot afterwards.
	/// </summary>
	public MeshCombiner slotPaperCombiner = null;

	/// <summary>
	/// True between a Release and the next Combine, so of several pending CombineSlot runs only the
	/// first combines. OnEnable clears it when no order is being delivered, which makes a
	/// still-pending CombineSlot skip its Combine.
	/// </summary>
	private bool slotPaperReleased = false;

	public Transform curtain;

	/// <summary>
	/// Storage stamps seen at the last UpdateSlots; Update compares them to detect changes.
	/// TOWN_CONFIGURED resets the stuff stamp to default, which forces a rebuild on the next
	/// own-town Update unless the storage stamp is itself default.
	/// </summary>
	public DateTime lastStuffChangedAt;

	public DateTime lastSeedChangedAt;

	public Transform balloonDRT;

	public Animation balloon;

	public Transform balloonBox;
	public Transform balloonCoin;

	/// <summary>
	/// Seconds elapsed since beginTime, sampled by PlayBalloonAnim each frame.
	/// </summary>
	private float progressTime = 0;
	/// <summary>
	/// Length of a full balloon run, start clip plus end clip; with clips of 2 s and 3 s it is 5 s,
	/// so 2.5 s elapsed gives progress 0.5.
	/// </summary>
	private float animTime = 0;
	/// <summary>
	/// Wall-clock start of the balloon run; SetRemainTime can move it.
	/// </summary>
	private DateTime beginTime = default(DateTime);

	/// <summary>
	/// Set only in the player's own town and null elsewhere, and Update does nothing while it is
	/// null.
	/// </summary>
	private MyAvatarData avatarData = null;
	private CueBirdNest birdNest;

	/// <summary>
	/// True when at least one ready order is special; every UpdateSlots recomputes it from false.
	/// </summary>
	public bool isSpecialOrderExist = false;
	/// <summary>
	/// Spawned under the scene's FX group rather than this object, so OnEnable and OnDisable copy
	/// this object's active state onto it by hand.
	/// </summary>
	private GameObject levLock = null;

	private void Awake()
	{
		birdNest = GetComponent<CueBirdNest>();
		// Both clips must exist on balloon; animTime is fixed here once.
		animTime = balloon.GetClip("start").length + balloon.GetClip("end").length;
	}

	void Start()
	{
		Identity thisIdentity = GOHelper.GetComponent<Identity>(this.gameObject);
		thisIdentity.instanceID.idType = IdentifierType.OrderBoard;
		// Registration lets OnMessage receive world events; OnDestroy removes it.
		ManagerBase<WorldEventManager>.Instance.AddEventListener(this);
	}

	private void OnEnable()
	{
		if (GameManager.IsMapToolMode())
			return;

		// While nothing is being delivered the balloon is idle, so the DRT animation that
		// PlayBalloonAnim switches off is turned back on.
		if (ManagerBase<DataManager>.Instance.GetMyAvatar().DeliveringOrder == null)
		{
			Animation balloonDrtAnim = balloonDRT.GetComponent<Animation>();
			if (balloonDrtAnim != null)
				balloonDrtAnim.enabled = true;

			slotPaperReleased = false;
		}

		if (levLock != null)
			levLock.gameObject.SetActive(true);

	}

	private void OnDisable()
	{
		if (levLock != null)
			levLock.gameObject.SetActive(false);

	}

	void OnDestroy()
	{
		ManagerBase<WorldEventManager>.Instance.RemoveEventListener(this);
	}

	/// <summary>
	/// Hides every marker in both lists; slots without an order stay hidden after UpdateSlots.
	/// </summary>
	void EmptySlots()
	{
		for (int i = 0; i < notEnoughSlots.Count; i++) {
			notEnoughSlots [i].gameObject.SetActive (false);
		}
		for (int i = 0; i < enoughSlots.Count; i++) {
			enoughSlots [i].gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Recomputes which slots are ready, notes the earliest cooldown end, stores the storage stamps
	/// so Update stops rebuilding, then updates the bird and queues the mesh recombine.
	/// </summary>
	void UpdateSlots(StorageStuffData seedData, StorageStuffData storageData)
	{
		slotPaperCombiner.Release();
		slotPaperReleased = true;
		EmptySlots();

		DateTime nextTriggeredAt = DateTime.MaxValue;
		DateTime now = ManagerBase<NetworkManager>.Instance.Now;
		List<BoardOrderItemData> orders = avatarData.Orders;
		bool foundEnoughOrder = false;
		isSpecialOrderExist = false;

		for (int i = 0; i < orders.Count; i++) {
			BoardOrderItemData boardItem = orders [i];

			// Orders with SlotNo 99 are left out of the markers, the ready check and the cooldown
			// search.
			if (boardItem.SlotNo == 99)
				continue;
			
			// An order still in cooldown is never ready, whatever materials are stored.
			bool isCooldown = now < boardItem.CoolEndAt;
			bool enough = !isCooldown && DataHelper.IsEnoughOrder (seedData, storageData, boardItem.MaterialList);

			// SlotNo must lie between 1 and the list counts; SlotNo 3 toggles element 2 in both
			// lists.
			enoughSlots [boardItem.SlotNo - 1].gameObject.SetActive (enough);
			notEnoughSlots [boardItem.SlotNo - 1].gameObject.SetActive (!enough);

			if (enough)
			{
				foundEnoughOrder = true;

				if (boardItem.SpecialOrder)
					isSpecialOrderExist = true;
			}

			// Keeps the earliest cooldown end: cooldowns ending in 30 s and in 12 s leave the
			// trigger at 12 s.
			if (isCooldown && nextTriggeredAt > boardItem.CoolEndAt)
				nextTriggeredAt = boardItem.CoolEndAt;
		}

		lastStuffChangedAt = avatarData.StuffStorage.ChangedAt;
		lastSeedChangedAt = avatarData.SeedStorage.ChangedAt;

		avatarData.OrderBoardChanged = false;

		// Schedules only when some order is still cooling down, and StopAll drops any earlier
		// trigger so just one is pending. When it fires, the raised flag makes the next Update
		// rebuild, so the order can turn ready.
		if (nextTriggeredAt != DateTime.MaxValue) {
			TraitTimeTrigger timeTrigger = GetComponent<TraitTimeTrigger> ();
			timeTrigger.StopAll();
			timeTrigger.Run (nextTriggeredAt, GOAction.New (this.gameObject).OnLive(() => { avatarData.OrderBoardChanged = true; })); // run trigger action
		}

		// The bird and locator appear exactly when at least one order is ready.
		UpdateActionMark(foundEnoughOrder);
		StartCoroutine(CombineSlot());
	}

	/// <summary>
	/// In another town every slot is shown as not ready and the bird is hidden.
	/// </summary>
	void UpdateOtherTownSlots()
	{
		slotPaperCombiner.Release();
		slotPaperReleased = true;
		EmptySlots();

		for (int i = 0; i < notEnoughSlots.Count; i++) {
			notEnoughSlots [i].gameObject.SetActive (true);
		}

		UpdateActionMark(false);
		StartCoroutine(CombineSlot());
	}

	/// <summary>
	/// Waits while the first active child Animation plays before recombining the slot meshes.
	/// </summary>
	IEnumerator CombineSlot()
	{
		Animation anim = GetComponentInChildren<Animation>(false);

		while (anim != null && anim.isPlaying == true)
			yield return null;

		if (slotPaperReleased == true)
		{
			slotPaperCombiner.Combine();
			slotPaperReleased = false;
		}
	}

	void Update()
	{
		if (avatarData == null)
			return;
		
		if(GameManager.IsTownActive() == false)
			return;
		
		if(GameManager.CurrentScene != SceneType.Outdoor)
			return;
		
		// Outside the own town the bird is hidden every frame and slots are not rebuilt.
		if (ManagerBase<DataManager>.Instance.IsInMyTown () == false) {
			UpdateActionMark (false);
			return;
		}
		
		if (avatarData.StuffStorage.ChangedAt != lastStuffChangedAt 
			|| avatarData.SeedStorage.ChangedAt != lastSeedChangedAt || avatarData.OrderBoardChanged == true) {
			// Seed storage is passed first and stuff storage second, matching UpdateSlots'
			// parameters.
			UpdateSlots (avatarData.SeedStorage, avatarData.StuffStorage);
		}
	}
	
	/// <summary>
	/// Fraction of the balloon run done, reaching 1 at animTime.
	/// </summary>
	public float GetAnimProgressValue()
	{
		return progressTime / animTime;
	}

	/// <summary>
	/// Puts beginTime animTime - time seconds in the past, leaving time seconds: with animTime 5
	/// and time 2, progress reads 0.6 at once. PlayBalloonAnim resets beginTime when it starts, so
	/// this only moves a run already under way.
	/// </summary>
	public void SetRemainTime(float time) {
		beginTime = System.DateTime.Now + TimeSpan.FromSeconds (-animTime + time);
	}

	float GetProgressTime()
	{
		return (float)(System.DateTime.Now - beginTime).TotalSeconds;
	}

	/// <summary>
	/// Plays the start clip with the box shown, swaps to the coin, plays the end clip from the
	/// matching offset, clears the delivering order and returns to idle, updating the gauge each
	/// frame.
	/// </summary>
	IEnumerator PlayBalloonAnim() {

		
		progressTime = 0;
		BoardOrderWidget boardWidget = ManagerBase<WidgetManager>.Instance.GetWidget<BoardOrderWidget>("Board Order Widget");

		if (boardWidget != null && boardWidget.deleverGage != null) {
			boardWidget.deleverGage.gameObject.SetActive(true);
			boardWidget.deleverGage.value = 0f;
		}

		balloonCoin.gameObject.SetActive(false);
		balloonBox.gameObject.SetActive(true);
		balloon.Play ("start");

		float startLength = balloon.GetClip("start").length;

		Animation balloonDRTAnim = balloonDRT.GetComponent<Animation>();

		// The DRT animation stays off for the whole run and is turned back on at its end.
		if (balloonDRTAnim != null)
			balloonDRTAnim.enabled = false;

		beginTime = System.DateTime.Now;
		progressTime = 0;
		
		UpdateProgress(GetAnimProgressValue());
		
		// Progress follows the wall clock, not the clip, so a dropped frame does not slow the
		// gauge.
		while(progressTime < startLength)
		{
			yield return null;
			progressTime = GetProgressTime();

			UpdateProgress(GetAnimProgressValue());
		}

		balloonCoin.gameObject.SetActive (true);
		balloonBox.gameObject.SetActive (false);

		MyAvatarData avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
		
		yield return null;

		progressTime = GetProgressTime();
		UpdateProgress(GetAnimProgressValue());
		bool allowEarlyRewardCollect = false;

		// The end clip starts at the time already past the start clip: with a 2 s start clip and
		// 2.1 s elapsed it begins at 0.1 s. If elapsed time already exceeds animTime, the end clip
		// is skipped.
		if(progressTime < animTime) {
			balloon["end"].time = progressTime - startLength;
			balloon.Play("end");

			while(progressTime < animTime)
			{
				yield return null;
				
				progressTime = GetProgressTime();
				float animProgress = GetAnimProgressValue();
				UpdateProgress(animProgress);

				//조기수령 허용 (UI가 보이는 상태 일 때. 90% 넘으면 기구 홈으로 넘어감)
				if (allowEarlyRewardCollect == false
				   && (avatarData.DeliveringOrder != null && animProgress > 0.9f))
				{
					avatarData.DeliveringOrder = null;
					allowEarlyRewardCollect = true;
				}
			}
		}
		yield return null;
		UpdateProgress(1f);

		// Clears the delivering order if the 90% step did not, so it is null after every run.
		if (allowEarlyRewardCollect == false && avatarData.DeliveringOrder != null)
		{
			avatarData.DeliveringOrder = null;
		}

		balloonDRTAnim = balloonDRT.GetComponent<Animation>();

		if (balloonDRTAnim != null)
			balloonDRTAnim.enabled = true;

		balloon.Play("idle01");

		// Looked up again so a widget opened during the run is also hidden and refreshed.
		boardWidget = ManagerBase<WidgetManager>.Instance.GetWidget<BoardOrderWidget>("Board Order Widget");

		if (boardWidget != null)
		{
			if (boardWidget.deleverGage != null)
				boardWidget.deleverGage.gameObject.SetActive(false);
			
			boardWidget.UpdateView(); // 보드 상세 정보 갱신.
		}
	}

	/// <summary>
	/// Looks the widget up on every call and does nothing when it or its gauge is missing.
	/// </summary>
	void UpdateProgress(float value){
		BoardOrderWidget boardWidget = ManagerBase<WidgetManager>.Instance.GetWidget<BoardOrderWidget>("Board Order Widget");
		
		if (boardWidget != null && boardWidget.deleverGage != null)
			boardWidget.deleverGage.value = value;
	}

	/// <summary>
	/// Only the own town sets the curtain; elsewhere it keeps its last state.
	/// </summary>
	void UpdateCurtain() {
		if (ManagerBase<DataManager>.Instance.IsInMyTown())
		{
			int permitLevel = BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.BoardOrder);
			curtain.gameObject.SetActive (ManagerBase<DataManager>.Instance.GetResident().Level < permitLevel);
		}
	}

	void UpdateBalloon() {
		if (ManagerBase<DataManager>.Instance.IsInMyTown()) {
			// The coin shows only while a delivered order is waiting to be collected.
			bool active = avatarData.GetDeliveredOrder() != null;

			balloonBox.gameObject.SetActive (false);
			balloonCoin.gameObject.SetActive (active);
			balloon.Play ("idle01");
		} else {
			balloonBox.gameObject.SetActive (false);
			balloonCoin.gameObject.SetActive (false);
			balloon.Play ("idle01");
		}
	}

	/// <summary>
	/// Acts only on a change: if the bird's presence already matches show, nothing happens. Showing
	/// attaches the locator widget to this board and seats the bird at the NestSocket child.
	/// </summary>
	void UpdateActionMark(bool show)
	{
		if (birdNest.HasBird() == show)
			return;

		WidgetHolder widgets = GOHelper.GetComponent<WidgetHolder> (this.gameObject);

		if (show) {
			ObjectLocatorWidget locator = widgets.Show ("Object Locator Widget") as ObjectLocatorWidget;
			locator.attachTo = this.transform;
			birdNest.AppearBird (GOHelper.FindChild (this.gameObject, "NestSocket", false).transform);

		} else {
			widgets.Hide ("Object Locator Widget");
			birdNest.DisappearBird ();
		}
	}

	public void SetOrderSupplied()
	{
		// The coroutine is handed to TraitCoroutineQ instead of being started here.
		GetComponent<TraitCoroutineQ>().Enqueue(PlayBalloonAnim());
	}

	public void SetOrderDelivered()
	{
		balloonCoin.gameObject.SetActive (false);
	}

	void DestroyLevelLock()
	{
		if (levLock != null)
		{
			GameObject.Destroy(levLock);
			levLock = null;
		}
	}

	/// <summary>
	/// Outside an active town nothing changes. In the own town below the BoardOrder permit level a
	/// lock is spawned once and kept 4.5 up and 0.6 back from the board; otherwise it is destroyed.
	/// </summary>
	void UpdateLevelLock()
	{
		if (GameManager.IsTownActive () == false) {
			return;
		}
		if (ManagerBase<DataManager>.Instance.IsInMyTown() == false)
		{
			DestroyLevelLock();
			return;
		}
		if (ManagerBase<DataManager>.Instance.GetResident().Level < BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.BoardOrder))
		{
			if (levLock == null)
			{
				levLock = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "ICON_3D_LockA01_Big01", GameManager.Scene.FXGroup.transform);
			}
			levLock.transform.position = this.transform.position + new Vector3(0, 4.5f, -0.6f);
			// Matches the lock to this object's own active flag, not its hierarchy state.
			levLock.gameObject.SetActive(this.gameObject.activeSelf);
		}
		else
		{
			DestroyLevelLock();
		}
	}

	public bool OnMessage(EventBase msg)
	{
		if (msg is WorldEvent)
		{
			E_WORLD_EVENT eventType = (E_WORLD_EVENT)msg.MsgType;
			
			if (eventType == E_WORLD_EVENT.TOWN_CONFIGURED)
			{
				if (ManagerBase<DataManager>.Instance.IsInMyTown())
				{
					avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
					// Only the stuff stamp is reset; that alone makes Update's comparison fail and
					// rebuild the slots.
					lastStuffChangedAt = default (DateTime);
				}
				else
				{
					avatarData = null;
					// With avatarData null, Update stops early and these not-ready slots stay as
					// set.
					UpdateOtherTownSlots();
				}

				// UpdateBalloon reads avatarData in the own town, so it must run after avatarData
				// is assigned.
				UpdateBalloon();

				UpdateCurtain();
				UpdateLevelLock();
			}
			else if (eventType == E_WORLD_EVENT.PLAYER_LEVEL_UP)
			{
				UpdateCurtain();
				UpdateLevelLock();
			}
			else if (eventType == E_WORLD_EVENT.SCENE_BEFORE_CHANGING)
			{
				TraitTimeTrigger timeTrigger = GetComponent<TraitTimeTrigger>();
				// Leaving the scene cancels the pending cooldown trigger.
				timeTrigger.StopAll();
			}
		}

		// Every message returns false.
		return false;
	}
}
