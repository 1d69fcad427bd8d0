/*
 * Drives a street shop object in the town scene. It shows a level lock icon and a curtain while
 * the player's resident is below the level the RoadShop action needs, and shows a bird and a
 * locator widget as an action mark. The lock and curtain are refreshed on the town-configured and
 * player-level-up world events received through WorldEventManager. The mark is recomputed every
 * frame from the item states of the town's RoadShop.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using QuavaRix;
using Vector3 = UnityEngine.Vector3;

[RequireComponent(typeof(TraitTouchable))]
public class RoadShop : MonoBehaviour, EventListener
{
	public Transform curtain;

	private GameObject levLock;
	private CueBirdNest birdNest;

	void Awake()
	{
		// Outside the town scene the component disables itself, and Unity then does not run Start,
		// Update or OnEnable for it until it is enabled.
		if (GameManager.IsTownScene() == false)
		{
			this.enabled = false;
		}

		this.birdNest = this.GetComponent<CueBirdNest>();
	}

	void Start()
	{
		GOHelper.GetComponent<Identity>(this.gameObject).instanceID.idType = IdentifierType.RoadShop;
		ManagerBase<WorldEventManager>.Instance.AddEventListener(this);
	}

	void OnDestroy()
	{
		ManagerBase<WorldEventManager>.Instance.RemoveEventListener(this);
		this.DestroyLevelLock();
	}

	void OnEnable()
	{
		if (this.levLock != null)
		{
			this.levLock.gameObject.SetActive(true);
		}
	}

	void OnDisable()
	{
		if (GameManager.IsTownScene() == false)
			return;

		// 레벨 잠금 중이었으면 숨기기
		if (this.levLock != null)
		{
			this.levLock.gameObject.SetActive(false);
		}
		
		ManagerBase<WidgetManager>.Instance.HideWidget("Touch Arrow Back Widget");
	}

	void Update()
	{
		if (GameManager.IsTownActive() == false)
			return;

		if (GameManager.CurrentScene != SceneType.Outdoor)
			return;

		this.CheckActionMark();
	}
	
	void DestroyLevelLock()
	{
		if (this.levLock != null)
		{
			Destroy(this.levLock);
			this.levLock = null;
		}
	}

	void UpdateLevelLock()
	{
		// The lock is shown only in the player's own town; in any other town it is destroyed.
		if (ManagerBase<DataManager>.Instance.IsInMyTown() == false)
		{
			this.DestroyLevelLock();
			return;
		}

		// 주민 레벨이 낮기 때문에 조작 불가인 경우 레벨제한 FX 표시
		if (ManagerBase<DataManager>.Instance.GetResident().Level < BlueprintStorage.Instance.GetActionPermitLevel(QuavaRix.Blueprint.PermitActionType.RoadShop))
		{
			// The lock is created once and reused. It sits 3.5 units above the shop and is visible
			// only while the shop object itself is active.
			if (this.levLock == null)
			{
				this.levLock = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "ICON_3D_LockA01_Big01", GameManager.Scene.FXGroup.transform);
			}

			this.levLock.transform.position = this.transform.position + new Vector3(0.0f, 3.5f, 0.0f);
			this.levLock.gameObject.SetActive(this.gameObject.activeSelf);
		}
		else
		{
			this.DestroyLevelLock();
		}
	}
	
	void UpdateCurtain()
	{
		int requiredPlayerLevel = BlueprintStorage.Instance.GetActionPermitLevel(QuavaRix.Blueprint.PermitActionType.RoadShop);
		// The curtain is shown when the town ID is anything other than -1 and the resident's level
		// is below the required level; unlike the lock, this does not check whose town it is.
		this.curtain.gameObject.SetActive((ManagerBase<DataManager>.Instance.GetTown ().ID != -1L) && (ManagerBase<DataManager>.Instance.GetResident ().Level < requiredPlayerLevel));
	}

	void CheckActionMark()
	{
		if (GameManager.CurrentScene != SceneType.Outdoor)
			return;
		QuavaRix.RoadShop roadShop = ManagerBase<DataManager>.Instance.GetTown ().RoadShop;
		if ((roadShop == null) || (roadShop.RoadShopItemList == null))
			return;
		List<RoadShopItem> items = roadShop.RoadShopItemList;
		
		bool showMark = false;

		// In the player's own town, the mark means at least one item is SoldOut; in another town,
		// it means at least one item is still Selling. For example, items in the states Selling
		// and SoldOut show the mark in both cases.
		if (ManagerBase<DataManager>.Instance.IsInMyTown() == true)
		{
			// 판매된 물건이 있는지
			bool soldOut = false;
			
			for (int i = 0; i < items.Count; ++i)
			{
				if (items[i].SellingState == RoadShopItemState.SoldOut)
				{
					soldOut = true;
					break;
				}
			}
			
			showMark = soldOut;
			
		}
		else
		{
			// 팔수 있는 물건
			bool hasItem = false;
			
			for (int i = 0; i < items.Count; ++i)
			{
				if (items[i].SellingState == RoadShopItemState.Selling)
				{
					hasItem = true;
					break;
				}
			}
			
			showMark = hasItem;
		}

		UpdateActionMark(showMark);
	}

	private void UpdateActionMark(bool show)
	{
		// The bird's presence stands for the mark's current state, so nothing is redone when it
		// already matches the requested state.
		if (this.birdNest.HasBird() == show)
			return;

		WidgetHolder widgetHolder = GOHelper.GetComponent<WidgetHolder>(this.gameObject);

		if (show == true)
		{
			ObjectLocatorWidget widget = widgetHolder.Show("Object Locator Widget") as ObjectLocatorWidget;
			widget.attachTo = this.transform;
			this.birdNest.AppearBird(GOHelper.FindChild(this.gameObject, "NestSocket").transform);
		}
		else
		{
			widgetHolder.Hide("Object Locator Widget");
			this.birdNest.DisappearBird();
		}
	}

	public bool OnMessage(EventBase msg)
	{
		if (msg is WorldEvent)
		{
			E_WORLD_EVENT type = (E_WORLD_EVENT)msg.MsgType;

			if (type == E_WORLD_EVENT.TOWN_CONFIGURED)
			{
				UpdateLevelLock();
				UpdateCurtain();
			}
			else if (type == E_WORLD_EVENT.PLAYER_LEVEL_UP)
			{
				UpdateLevelLock();
				UpdateCurtain();
			}
		}
		return false;
	}
}
