/*
 * Turns a quest shortcut type and its string parameter into one in-game guidance action: moving
 * the camera to a matching scene object, selecting it, or opening a HUD menu tab. DoShortCut
 * parses the parameter into a reference ID where the type needs one and hands it to one static
 * helper per type; the helper's true or false result becomes the call's result. Most helpers act
 * only when DataManager reports the player is outdoors. The menu helpers set a tab on UIManager,
 * toggle the Main HUD menu, then run ShowArrowOnShopMenu on the HUD widget, which waits for the
 * PropSelect grid to fill, scrolls to the wanted item and shows a touch arrow on it for three
 * seconds. The class keeps no per-call state; buildingCameraPos is the one shared value, used as
 * the camera target by several menu helpers.
 */
using UnityEngine;
using System.Collections;
using Core;
using System;
using System.Collections.Generic;

public class ShortCutHelper
{
	/// <summary>
	/// The notEnoughItem flag is read only by the NPC case. Parameter parsing differs by case: NPC
	/// uses TryParse and logs an error when it fails, while every other case that takes an ID maps
	/// a null or empty string to 0 and calls int.Parse otherwise, so non-numeric text throws
	/// FormatException there. Cases that ignore the parameter accept any string.
	/// </summary>
	public static bool DoShortCut(QuavaRix.Blueprint.QuestShortCutType type, string param, bool notEnoughItem = false)
	{
		switch (type)
		{
			case QuavaRix.Blueprint.QuestShortCutType.NPC:
				// With notEnoughItem set, the NPC shortcut is skipped entirely and the call
				// reports false.
				if (notEnoughItem)
					return false;

				int npcRefID = 0;
				// An empty or non-numeric parameter is logged rather than thrown, and control
				// falls through to the final false.
				if (int.TryParse(param, out npcRefID) == false)
					DCon.LogError("QuestShortCut NPC has no param");
				else
				{
					if (Npc(npcRefID))
						return true;
				}
				break;
			case QuavaRix.Blueprint.QuestShortCutType.Factory:
				// Null or empty becomes 0, and several helpers read 0 as "any match" or "no
				// specific item". Other non-numeric text throws from int.Parse. The same pattern
				// repeats in each ID case below.
				int factoryRefID = string.IsNullOrEmpty(param) ? 0 : int.Parse(param);
				if (Factory(factoryRefID))
					return true;
				break;
			case QuavaRix.Blueprint.QuestShortCutType.UI_Social:
				if (UiSocial())
					return true;
				break;
			case QuavaRix.Blueprint.QuestShortCutType.Site:
				if (Site())
					return true;
				break;
			case QuavaRix.Blueprint.QuestShortCutType.Tree:
				int treeRefID = string.IsNullOrEmpty(param) ? 0 : int.Parse(param);
				if (Tree(treeRefID))
					return true;
				break;
			case QuavaRix.Blueprint.QuestShortCutType.UI_Factory:
				int uiFactoryRefID = string.IsNullOrEmpty(param) ? 0 : int.Parse(param);
				if (UiFactory(uiFactoryRefID))
					return true;
				break;
			case QuavaRix.Blueprint.QuestShortCutType.UI_Tree:
				int uiTreeRefID = string.IsNullOrEmpty(param) ? 0 : int.Parse(param);
				if (UiTree(uiTreeRefID))
					return true;
				break;
			case QuavaRix.Blueprint.QuestShortCutType.Pond:
				if (Pond())
					return true;
				break;
			case QuavaRix.Blueprint.QuestShortCutType.WildObject:
				if (WildObject())
					return true;
				break;
			// This case takes no action and returns false; UiPopupFind is not called from here.
			case QuavaRix.Blueprint.QuestShortCutType.UI_Popup_Find:
				break;
			case QuavaRix.Blueprint.QuestShortCutType.Farm:
				if (Farm())
					return true;
				break;
			case QuavaRix.Blueprint.QuestShortCutType.Crop:
				int cropRefID = string.IsNullOrEmpty(param) ? 0 : int.Parse(param);
				if (Crop(cropRefID))
					return true;
				break;
			case QuavaRix.Blueprint.QuestShortCutType.Animal:
				int animalRefID = string.IsNullOrEmpty(param) ? 0 : int.Parse(param);
				if (Animal(animalRefID))
					return true;
				break;
			case QuavaRix.Blueprint.QuestShortCutType.Ranch:
				int ranchRefID = string.IsNullOrEmpty(param) ? 0 : int.Parse(param);
				if (Ranch(ranchRefID))
					return true;
				break;
			case QuavaRix.Blueprint.QuestShortCutType.Shop:
				int shopRefID = string.IsNullOrEmpty(param) ? 0 : int.Parse(param);
				if (Shop(shopRefID))
					return true;
				break;
			case QuavaRix.Blueprint.QuestShortCutType.UI_Ranch:
				int uiRanchRefID = string.IsNullOrEmpty(param) ? 0 : int.Parse(param);
				if (UiRanch(uiRanchRefID))
					return true;
				break;
			case QuavaRix.Blueprint.QuestShortCutType.UI_Livestock:
				int uiLivestockRefID = string.IsNullOrEmpty(param) ? 0 : int.Parse(param);
				if (UiLivestock(uiLivestockRefID))
					return true;
				break;
			case QuavaRix.Blueprint.QuestShortCutType.Livestock:
				int livestockRefID = string.IsNullOrEmpty(param) ? 0 : int.Parse(param);
				if (Livestock(livestockRefID))
					return true;
				break;
			case QuavaRix.Blueprint.QuestShortCutType.BoardOrder:
				if (BoardOrder())
					return true;
				break;
			case QuavaRix.Blueprint.QuestShortCutType.UI_Artifact:
				int uiArtifactRefID = string.IsNullOrEmpty(param) ? 0 : int.Parse(param);
				if (UiArtifact(uiArtifactRefID))
					return true;
				break;
			case QuavaRix.Blueprint.QuestShortCutType.RoadShop:
				if (RoadShop())
					return true;
				break;
			case QuavaRix.Blueprint.QuestShortCutType.Fishing:
				if (Fishing())
					return true;
				break;
			case QuavaRix.Blueprint.QuestShortCutType.Raft:
				if (Raft())
					return true;
				break;
			case QuavaRix.Blueprint.QuestShortCutType.House:
				if (House())
					return true;
				break;
			case QuavaRix.Blueprint.QuestShortCutType.UI_SocialHelp:
				if (UiSocialHelp())
					return true;
				break;
			case QuavaRix.Blueprint.QuestShortCutType.BoatOrder:
				if (BoatOrder())
					return true;
				break;
			case QuavaRix.Blueprint.QuestShortCutType.BuildFacility:
				int buildFacilityRefID = string.IsNullOrEmpty(param) ? 0 : int.Parse(param);
				if (BuildFacility(buildFacilityRefID))
					return true;
				break;
			case QuavaRix.Blueprint.QuestShortCutType.UseFacility:
				int useFacilityRefID = string.IsNullOrEmpty(param) ? 0 : int.Parse(param);
				if (UseFacility(useFacilityRefID))
					return true;
				break;
			case QuavaRix.Blueprint.QuestShortCutType.Facility:
				int facilityRefID = string.IsNullOrEmpty(param) ? 0 : int.Parse(param);
				if (Facility(facilityRefID))
					return true;
				break;
			case QuavaRix.Blueprint.QuestShortCutType.UI_Facility:
				int uiFacilityRefID = string.IsNullOrEmpty(param) ? 0 : int.Parse(param);
				if (UiFacility(uiFacilityRefID))
					return true;
				break;
		}
		// Reached when the chosen helper returned false, the NPC parameter failed to parse, or the
		// type has no case.
		return false;
	}

	/// <summary>
	/// Coroutine that takes a decimal reference ID string. It waits for the PropSelect widget to
	/// become active, then polls once per frame until its grid holds items, ending quietly if the
	/// widget is gone. It then finds the cell whose data refId matches, scrolls the grid near it,
	/// waits one frame, and points a touch arrow at the slot object for three seconds. It must run
	/// on a MonoBehaviour, so callers start it on the Main HUD widget.
	/// </summary>
	public static IEnumerator ShowArrowOnShopMenu(string item)
	{
		// Callers pass int.ToString output, so the text always parses back to the same number.
		int itemRef = int.Parse(item);

		// If the widget never becomes active, the coroutine stays parked here until its host stops
		// it.
		yield return new WaitUntil(() => ManagerBase<WidgetManager>.Instance.IsWidgetActive("PropSelect Widget"));

		while (true)
		{
			PropSelectWidget wnd = ManagerBase<WidgetManager>.Instance.GetWidget<PropSelectWidget>("PropSelect Widget");
			if (wnd == null)
				yield break;

			// Leaves the polling loop only once the grid has at least one item; a null widget ends
			// the whole coroutine instead.
			if (wnd.uiGrid.Items != null && wnd.uiGrid.Items.Count > 0)
				break;

			yield return null;
		}

		PropSelectWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<PropSelectWidget>("PropSelect Widget");
		// Each grid item is cast to PropCellData and compared by refId; Find returns the first
		// match or null.
		IReuseCellData slotData = widget.uiGrid.Items.Find((IReuseCellData obj) =>
		{
			PropCellData item1 = obj as PropCellData;
			if (item1.Data.refId == itemRef)
				return true;
			
			return false;
		});

		UIReuseScrollView scroll = widget.uiGrid.m_ReuseScrollView;
		scroll.ResetPosition();
		// Keeps two cells above the target in view, clamped at the top: a match at Index 5 scrolls
		// to position 3, and a match at Index 1 scrolls to 0.
		widget.uiGrid.SetPosition(Mathf.Max(0, slotData.Index - 2));
		// One frame lets the grid lay out the cells for the new position before FindSlot looks for
		// the target slot.
		yield return null;

		GameObject slot = widget.FindSlot(itemRef);
		// If the slot is not among the laid-out cells, no arrow is shown.
		if(slot != null )
		{
			// The arrow widget follows the slot's transform through TFollowTransform, so it tracks
			// the slot as the view moves.
			var arrow = ManagerBase<WidgetManager>.Instance.ShowWidget("Touch Arrow Surface Widget").GetComponent<TFollowTransform>();
			arrow.target = slot.transform;

			// The arrow is hidden after three seconds.
			yield return new WaitForSeconds(3f);

			ManagerBase<WidgetManager>.Instance.HideWidget("Touch Arrow Surface Widget");
		}
	}

	/// <summary>
	/// First tries the live NPC object: when it exists and is active, the camera looks at it and it
	/// is selected. Otherwise, outdoors, the NPC's data is looked up and, if it is tied to a
	/// building (BuildingID &gt; 0), the camera moves to that building without selecting it.
	/// Indoors, the player is pointed at the exit warp instead, and that also counts as success.
	/// </summary>
	public static bool Npc(int npcRefID)
	{

		var npcInfo = ManagerBase<NPCManager>.Instance.GetNPC(npcRefID);
		if (npcInfo != null && npcInfo.gameObject.activeSelf)
		{
			GameManager.Scene.CameraController.SetLookAtTarget(npcInfo.transform);
			ManagerBase<UIManager>.Instance.SelectTarget(npcInfo.gameObject);
			return true;
		}
		else
		{
			if (ManagerBase<DataManager>.Instance.IsOutdoor())
			{
				var npc = ManagerBase<NPCManager>.Instance.GetData(new InstanceID(IdentifierType.Npc, npcRefID));
				if (npc.npcRef.BuildingID > 0)
				{
					BuildingController building = null;
                    // An NPC whose default agent state is the hair-designer state is mapped to the
                    // beauty shop controller; any other NPC is mapped to the Shop controller with
                    // the NPC's BuildingID.
                    if (npc.npcRef.DefaultAgentState == NTAgentStateHairDesigner_Default.StateID)
                    {
                        building = ManagerBase<BuildingManager>.Instance.FindBeautyShopController();
                    }
                    else
                    {
                        building = ManagerBase<BuildingManager>.Instance.FindControllerByRefID(IdentifierType.Shop, npc.npcRef.BuildingID);
                    }

					if (building != null)
					{
						GameManager.Scene.CameraController.SetLookAtTarget(building.GetGameObject().transform);
						return true;
					}
				}
			}
			else
			{
				// Indoors the NPC cannot be reached from the current scene, so the arrow points at
				// the exit and true is returned without checking further.
				ShowArrowAtWarp();
				return true;
			}
		}
		// Reached outdoors when the NPC has no building or no controller was found for it.
		return false;
	}

	/// <summary>
	/// Reuses the back-arrow widget if it is already open; otherwise it creates the widget attached
	/// to the exit warp's transform. Either way it sets the follow height to zero and the arrow
	/// timer to three seconds. An existing widget is not re-attached to the warp.
	/// </summary>
	public static void ShowArrowAtWarp()
	{
		Warp warp = SceneHelper.FindExitWarp();

		ArrowWidget wnd = ManagerBase<WidgetManager>.Instance.GetWidget<ArrowWidget> ("Touch Arrow Back Widget");
		if (wnd == null) {
			wnd = ManagerBase<WidgetManager>.Instance.ShowWidget ("Touch Arrow Back Widget", warp.gameObject.transform) as ArrowWidget;
		}

		wnd.GetComponent<TFollowObject> ().height = 0;
		wnd.GetComponent<ArrowWidget> ().timer = 3f;
	}

	/// <summary>
	/// Outdoors only, finds the factory controller for the reference ID, then moves the camera to
	/// it and selects it.
	/// </summary>
	public static bool Factory(int factoryRefID)
	{
		// IsOutdoor아니면 따라가기 불가.
		if (ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			FactoryController factory = ManagerBase<FactoryManager>.Instance.FindControllerByRefID(factoryRefID);
			if (factory != null)
			{
                GameManager.Scene.CameraController.SetLookAtTarget(factory.GetGameObject().transform);
                ManagerBase<UIManager>.Instance.SelectTarget(factory.GetGameObject());
                return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Works indoors and outdoors. The Social tab is set to index 0 and the panel offset is cleared
	/// before OnClickFriend opens the friend panel. It always returns true.
	/// </summary>
	public static bool UiSocial()
	{
		ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.Social, 0);
		ManagerBase<UIManager>.Instance.SetPanelOffset(Vector2.zero);
		MainHUDWidget wnd = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
		wnd.OnClickFriend();
		return true;
	}

	/// <summary>
	/// Outdoors only, moves the camera to the site returned by GetNotOpenSite, without selecting
	/// anything.
	/// </summary>
	public static bool Site()
	{
		if (ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			GameObject site = ManagerBase<SiteManager>.Instance.GetNotOpenSite();
			if (site != null)
			{
				GameManager.Scene.CameraController.SetLookAtTarget(site.transform);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Outdoors only, finds the tree controller for the reference ID, then moves the camera to it
	/// and selects it.
	/// </summary>
	public static bool Tree(int treeRefID)
	{

		if (ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			TreeController tree = ManagerBase<TreeManager>.Instance.FindControllerByRefID(treeRefID);
			if (tree != null)
			{
				GameObject tobj = tree.GetGameObject();
				GameManager.Scene.CameraController.SetLookAtTarget(tobj.transform);				
				ManagerBase<UIManager>.Instance.SelectTarget(tobj);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Outdoors only, opens the Props tab at index 3 on the HUD menu, restarts the arrow coroutine
	/// for the given factory ID, and moves the camera to buildingCameraPos.
	/// </summary>
	public static bool UiFactory(int factoryRefID)
	{
		// IsOutdoor아니면 제작소 표시 안함
		if (ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.Props, 3);
			ManagerBase<UIManager>.Instance.SetPanelOffset(Vector2.zero);
			MainHUDWidget wnd = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
			wnd.OnToggleMenu(wnd.GetFieldDecoTarget().gameObject);

			// The coroutine is hosted on the HUD widget because this static class cannot run
			// coroutines itself.
			wnd.StopCoroutine("ShowArrowOnShopMenu");
			wnd.StartCoroutine(ShowArrowOnShopMenu(factoryRefID.ToString() ));
			GameManager.Scene.CameraController.SetLookAtTarget(buildingCameraPos);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Same flow as UiFactory, but with Props tab index 1 and the tree reference ID.
	/// </summary>
	public static bool UiTree(int treeRefID)
	{
		// IsOutdoor아니면 제작소 표시 안함
		if (ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.Props, 1);
			ManagerBase<UIManager>.Instance.SetPanelOffset(Vector2.zero);
			MainHUDWidget wnd = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
			wnd.OnToggleMenu(wnd.GetFieldDecoTarget().gameObject);

			wnd.StopCoroutine("ShowArrowOnShopMenu");
			wnd.StartCoroutine(ShowArrowOnShopMenu(treeRefID.ToString()));
			GameManager.Scene.CameraController.SetLookAtTarget(buildingCameraPos);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Outdoors only, moves the camera to the pond held by the Ground component, then switches to
	/// the pond fishing view with startTab set to 1 through the setup callback.
	/// </summary>
	public static bool Pond()
	{
		if (ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			Pond pond = GameManager.Scene.Ground.GetComponent<Ground>().pond;
			if (pond != null)
			{
				GameManager.Scene.CameraController.SetLookAtTarget(pond.transform);

				ManagerBase<UIManager>.Instance.ChangeToGUIView<PondFishingWidget>("Pond Fishing Widget", GUIViewOption.Default, (PondFishingWidget a) =>
				{
					a.startTab = 1;
				});
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Outdoors only, asks ShellfishManager for every controller inside a fixed grid rectangle
	/// bounded by -100 and 100, then focuses on and selects the first one that still has a game
	/// object.
	/// </summary>
	public static bool WildObject()
	{
		if (ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			var info = ManagerBase<ShellfishManager>.Instance.FindAllController(new GridRect(-100, 100, -100, 100));
			if (info != null && info.Count > 0)
			{
				foreach (var item in info)
				{
					if (item.GetGameObject() != null)
					{
						GameManager.Scene.CameraController.SetLookAtTarget(item.GetGameObject().transform);
						ManagerBase<UIManager>.Instance.SelectTarget(item.GetGameObject());
						return true;
					}
				}
			}
		}
		return false;
	}

	public static bool UiPopupFind()
	{
		return false;
	}

	/// <summary>
	/// Outdoors only, looks for farm plots around the player's current position, preferring empty
	/// ones (no CropRef), and focuses on and selects the first in the returned list. When there are
	/// no plots at all, it opens Props tab 1 and points the arrow at the fixed menu reference 1009,
	/// with the camera at buildingCameraPos. It therefore returns true whenever the player is
	/// outdoors.
	/// </summary>
	public static bool Farm()
	{
		if (ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			var info = ManagerBase<FarmManager>.Instance.FindControllers(PlayerHelper.GetPlayer().currentPosition, 
				(obj) =>
				{
					return obj.GetData().CropRef == null;
				}
			);
			
			// If no empty plot exists, the query is repeated with a filter that accepts every
			// plot.
			if(info == null || info.Count == 0)
			{
				info = ManagerBase<FarmManager>.Instance.FindControllers(PlayerHelper.GetPlayer().currentPosition, 
					(obj) =>
					{
						return true;
					}
				);
			}

			if (info != null && info.Count > 0)
			{
				// The camera follows GetObject's transform while selection uses GetGameObject.
				GameManager.Scene.CameraController.SetLookAtTarget(info[0].GetObject().transform);
				ManagerBase<UIManager>.Instance.SelectTarget(info[0].GetGameObject());
				return true;
			}
			else
			{
				// No plot exists at all, so the props menu is opened instead.
				ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.Props, 1);
				ManagerBase<UIManager>.Instance.SetPanelOffset(Vector2.zero);
				MainHUDWidget wnd = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
				wnd.OnToggleMenu(wnd.GetFieldDecoTarget().gameObject);

				wnd.StopCoroutine("ShowArrowOnShopMenu");
				wnd.StartCoroutine(ShowArrowOnShopMenu(1009.ToString()));
				GameManager.Scene.CameraController.SetLookAtTarget(buildingCameraPos);
				return true;
			}
		}	
		return false;
	}

	/// <summary>
	/// Outdoors only, focuses on and selects the first plot near the player that holds a crop of
	/// the requested reference ID.
	/// </summary>
	public static bool Crop(int cropRefID)
	{
		// IsOutdoor아니면 따라가기 불가.
		if (ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			var info = ManagerBase<FarmManager>.Instance.FindControllers(PlayerHelper.GetPlayer().currentPosition, 
				(obj) =>
				{
					// The crop-object check comes first and short-circuits, so CropRef.ID is read
					// only on plots that hold a crop.
					return obj.GetCropObject() != null && obj.GetData().CropRef.ID == cropRefID;
				}
			);

			if(info != null && info.Count > 0)
			{
				GameManager.Scene.CameraController.SetLookAtTarget(info[0].GetObject().transform);
				ManagerBase<UIManager>.Instance.SelectTarget(info[0].GetGameObject());
				return true;
			}
		}	
		return false;
	}

	/// <summary>
	/// Outdoors only. An ID of 0 means the animal object of the manager's current controller; any
	/// other value is looked up with FindAnimalObject. Only the camera moves, and nothing is
	/// selected.
	/// </summary>
	public static bool Animal(int animalRefID)
	{
		// IsOutdoor아니면 따라가기 불가.
		if (ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			GameObject go = null;
			if (animalRefID == 0)
			{
				var controller = ManagerBase<AnimalManager>.Instance.GetAnimalController();
				if (controller != null)
					go = ManagerBase<AnimalManager>.Instance.GetAnimalController().AnimalObject;
			}
			else
				go = ManagerBase<AnimalManager>.Instance.FindAnimalObject(animalRefID);
			
			if(go != null)
			{
				GameManager.Scene.CameraController.SetLookAtTarget(go.transform);
				return true;
			}
		}	
		return false;
	}

	/// <summary>
	/// Outdoors only, focuses on and selects the first ranch controller whose RanchRef ID equals
	/// the requested one.
	/// </summary>
	public static bool Ranch(int ranchRefID)
	{
		// IsOutdoor일때만 따라가기 가능.
		if (ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			var info = ManagerBase<RanchManager>.Instance.FindController((obj) => { return obj.GetData().RanchRef.ID == ranchRefID; });
			if(info != null)
			{
				GameObject go = info.GetGameObject();
				GameManager.Scene.CameraController.SetLookAtTarget(go.transform);
				ManagerBase<UIManager>.Instance.SelectTarget(go);
				return true;
			}
		}	
		return false;
	}

	/// <summary>
	/// Outdoors, walks the owned building list; Shop entries are compared by group with the Shop
	/// table row for shopRefID, and BeautyShop entries with the BeautyShop table row. The first
	/// group match ends the search: its building is focused and selected, or false is returned if
	/// it has no controller. Indoors, it moves nothing and returns true only when the current
	/// building's shop group equals the group of the requested shop.
	/// </summary>
	public static bool Shop(int shopRefID)
	{
		// IsOutdoor일때와 InDoor일때 처리 분리. 
		if (ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			var buildingData = ManagerBase<DataManager>.Instance.GetBuildingList();
			foreach(var bdata in buildingData)
			{
				// 일반 상점 체크.
				if (bdata.Key.idType == IdentifierType.Shop)
				{
					// The row depends only on shopRefID, so each Shop entry repeats the same
					// lookup.
					var shop = BlueprintStorage.Instance.Tables.Shop[shopRefID];
					if(shop != null)
					{
						var shopData = bdata.Value as ShopData;
						if(shop.GroupID == shopData.ShopRef.GroupID)
						{
							var building = ManagerBase<BuildingManager>.Instance.FindController(shopData.BuildingId);
							if(building != null)
							{
								GameManager.Scene.CameraController.SetLookAtTarget(building.GetGameObject().transform);
                                ManagerBase<UIManager>.Instance.SelectTarget(building.GetGameObject());
                                return true;
							}
							// The first building of a matching group ends the loop even when its
							// controller is missing.
							break;
						}
					}
				}
				// 미용실 체크.
				else if (bdata.Key.idType == IdentifierType.BeautyShop)
				{
					var shop = BlueprintStorage.Instance.Tables.BeautyShop[shopRefID];
					if(shop != null)
					{
						var beautyData = bdata.Value as BeautyShopData;
						if(shop.GroupID == beautyData.BeautyShopRef.GroupID)
						{
							var building = ManagerBase<BuildingManager>.Instance.FindController(beautyData.BuildingId);
							if(building != null)
							{
								GameManager.Scene.CameraController.SetLookAtTarget(building.GetGameObject().transform);
                                ManagerBase<UIManager>.Instance.SelectTarget(building.GetGameObject());
                                return true;
							}
							break;
						}
					}
				}
			}

		}	
		else
		{
			// 현재 인도어에 있고, 디즈니 샵에 있는데, 필요한 아이템이 unisex shop에서 나온다거나.
			// 현재 인도어에 있고, Unisex 내부에 있는데, 필요한 아이템이 gap에서 나가는 거라거나 할 경우를 처리.

			int itemShopRef = 0;
			// Both values hold shop group IDs, each resolved through the Shop table first and the
			// BeautyShop table second; if either cannot be resolved, false is returned.
			int curShopRef = 0;

			// 필요한 아이템이 상점에서 나오는 것인가?
			var shop = BlueprintStorage.Instance.Tables.Shop[shopRefID];
			if(shop != null)
				itemShopRef = shop.GroupID;
			else
			{
				var beautyShop = BlueprintStorage.Instance.Tables.BeautyShop[shopRefID];
				if(beautyShop != null)
					itemShopRef = beautyShop.GroupID;
				else
					return false;
			}

			// 현재 인도어의 상점인가?
			var shop2 = BlueprintStorage.Instance.Tables.Shop[ManagerBase<DataManager>.Instance.GetWorldScene().BuildingRefID];
			if(shop2 != null)
				curShopRef = shop2.GroupID;
			else
			{
				var beautyShop2 = BlueprintStorage.Instance.Tables.BeautyShop[ManagerBase<DataManager>.Instance.GetWorldScene().BuildingRefID];
				if(beautyShop2 != null)
					curShopRef = beautyShop2.GroupID;
				else
					return false;
			}

			// Example: a required group of 7 inside a building of group 7 returns true; a building
			// of group 9 falls through to false.
			if(itemShopRef == curShopRef)
				return true;
		}

		return false;
	}

	/// <summary>
	/// Outdoors only, opens Props tab index 2 and points the arrow at the ranch reference ID.
	/// Unlike UiFactory, it does not move the camera.
	/// </summary>
	public static bool UiRanch(int ranchRefID)
	{
		if (ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.Props, 2);
			ManagerBase<UIManager>.Instance.SetPanelOffset(Vector2.zero);
			MainHUDWidget wnd = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
			wnd.OnToggleMenu(wnd.GetFieldDecoTarget().gameObject);

			wnd.StopCoroutine("ShowArrowOnShopMenu");
			wnd.StartCoroutine(ShowArrowOnShopMenu(ranchRefID.ToString()));

			return true;
		}	

		return false;
	}

	/// <summary>
	/// Outdoors only, picks an owned ranch of the livestock blueprint's Type and prefers one with
	/// room for more animals. With such a ranch, the camera moves to its controller and the arrow
	/// targets livestockRefID. With no owned ranch of that type, the arrow targets the first Ranch
	/// table record of that type and the camera moves to buildingCameraPos. Either way it opens
	/// Props tab 2 and returns true.
	/// </summary>
	public static bool UiLivestock(int livestockRefID)
	{
		if (ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			QuavaRix.Blueprint.Livestock livestockBP = BlueprintStorage.Instance.Tables.Livestock[livestockRefID];

			// 목장이 있고 살 수 있는 마리수가 남아있는 목장을 찾는다.
			// 단, 마지막까지 못 찾으면 목장에 아무것도 없는 곳으로 카메라를 돌리고 목장 메뉴를 연다.
			RanchData targetRanchdata = null;
			if (livestockBP != null && ManagerBase<DataManager>.Instance.GetRanches() != null)
			{
				foreach (var pair in ManagerBase<DataManager>.Instance.GetRanches())
				{
					// The first ranch of the right type is kept as a fallback, and the first one
					// with null Livestocks or not full replaces it and stops the loop. Example:
					// ranch A full, then ranch B not full, picks B; if every ranch is full, A is
					// used.
					if (pair.Value.RanchRef.Type == livestockBP.Type)
					{
						if (targetRanchdata == null)
							targetRanchdata = pair.Value;

						if (pair.Value.Livestocks == null || pair.Value.IsFull() == false)
						{
							targetRanchdata = pair.Value;
							break;
						}
					}
				}
			}

			// Stays as the livestock ID unless the table search below finds a ranch record of the
			// matching type.
			int targetRanchMenuRef = livestockRefID;
			if (targetRanchdata == null)
			{
				// Runs only when the player owns no ranch of this type, so the arrow points at a
				// ranch to buy instead.
				foreach (var pair in BlueprintStorage.Instance.Tables.Ranch.Records)
				{
					if (livestockBP != null && pair.Value.Type == livestockBP.Type)
					{
						targetRanchMenuRef = pair.Key;
						break;
					}
				}

				GameManager.Scene.CameraController.SetLookAtTarget(buildingCameraPos);
			}
			else
			{
				RanchController ranchController = ManagerBase<RanchManager>.Instance.FindController(targetRanchdata.RanchID);
				GameManager.Scene.CameraController.SetLookAtTarget(ranchController.GetGameObject().transform);
			}
			
			ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.Props, 2);
			ManagerBase<UIManager>.Instance.SetPanelOffset(Vector2.zero);
			MainHUDWidget wnd = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
			wnd.OnToggleMenu(wnd.GetFieldDecoTarget().gameObject);

			wnd.StopCoroutine("ShowArrowOnShopMenu");
			wnd.StartCoroutine(ShowArrowOnShopMenu(targetRanchMenuRef.ToString()));

			return true;
		}	

		return false;
	}

	/// <summary>
	/// Outdoors only, finds the first owned livestock with the requested reference ID and moves the
	/// camera to its controller, found by ranch number and animal number; nothing is selected.
	/// </summary>
	public static bool Livestock(int livestockRefID)
	{
		// IsOutdoor아니면 따라가기 불가.
		if (ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			var info = ManagerBase<DataManager>.Instance.GetLivestockList();
			if(info != null && info.Count > 0)
			{
				var livestock = info.Find((LivestockData a) => { return a.LivestockRef.ID == livestockRefID; });
				if(livestock != null)
				{
					var controller = ManagerBase<LivestockManager>.Instance.FindController(livestock.RanchNo, livestock.AnimalNo);
					GameManager.Scene.CameraController.SetLookAtTarget(controller.GetGameObject().transform);
					return true;
				}
			}
		}	
		return false;
	}

	/// <summary>
	/// Outdoors only, moves the camera to the order board held by the Ground component and selects
	/// it.
	/// </summary>
	public static bool BoardOrder()
	{
		if (ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			OrderBoard orderboard = GameManager.Scene.Ground.GetComponent<Ground>().orderBoard;
			GameObject go = orderboard.gameObject;
            GameManager.Scene.CameraController.SetLookAtTarget(go.transform);
            ManagerBase<UIManager>.Instance.SelectTarget(go);
            return true;
		}	
		return false;
	}

    /// <summary>
    /// Shared, mutable world position used as the camera target while the props menus are open;
    /// UiFactory, UiTree, Farm, UiLivestock, UiArtifact and UiFacility all read it.
    /// </summary>
    public static Vector3 buildingCameraPos = new Vector3(-30f, 0f, 18f);

	/// <summary>
	/// Outdoors only, sets Props tab 6 and FieldProps tab 0, then enters the outdoor
	/// placement-ready UI state instead of toggling the HUD menu. The arrow coroutine starts only
	/// for a positive artifact ID, and the camera moves to buildingCameraPos either way.
	/// </summary>
	public static bool UiArtifact(int artifactRefID)
	{
		if (ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.Props, 6);
			ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.FieldProps, 0);
			ManagerBase<UIManager>.Instance.ChangeState(new UIStatePlaceOutdoorReady());

			GameManager.Scene.CameraController.SetLookAtTarget(buildingCameraPos);

			if (artifactRefID > 0)
			{
				MainHUDWidget wnd = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
				wnd.StopCoroutine("ShowArrowOnShopMenu");
				wnd.StartCoroutine(ShowArrowOnShopMenu(artifactRefID.ToString()));
			}

			return true;
		}
		return false;
	}

	/// <summary>
	/// Outdoors only, moves the camera to the road shop held by the Ground component and selects
	/// it.
	/// </summary>
	public static bool RoadShop()
	{
		if (ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			RoadShop shop = GameManager.Scene.Ground.GetComponent<Ground>().roadShop;
			GameObject go = shop.gameObject;
			GameManager.Scene.CameraController.SetLookAtTarget(go.transform);
			ManagerBase<UIManager>.Instance.SelectTarget(go);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Outdoors only, starts fishing for the player with the scene camera controller and
	/// T_Fishing.fishingPos.
	/// </summary>
	public static bool Fishing()
	{
		if (ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			PlayerHelper.GetPlayer().DoFishing(GameManager.Scene.CameraController, T_Fishing.fishingPos);
			return true;
        }
		return false;
	}

	/// <summary>
	/// Outdoors only, moves the camera to the Dock-type slot building and selects it.
	/// </summary>
	public static bool Raft()
	{
		if (ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			var building = ManagerBase<BuildingManager>.Instance.FindSlotBuildingControllerByType(QuavaRix.Blueprint.SlotBuildingType.Dock);
			GameManager.Scene.CameraController.SetLookAtTarget(building.GetGameObject().transform);
			ManagerBase<UIManager>.Instance.SelectTarget(building.GetGameObject());
			return true;
		}

		return false;
	}

	/// <summary>
	/// Outdoors only, moves the camera to the house controller and selects it.
	/// </summary>
	public static bool House()
	{
		if (ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			var building = ManagerBase<BuildingManager>.Instance.FindHouseController();
			GameManager.Scene.CameraController.SetLookAtTarget(building.GetGameObject().transform);
			ManagerBase<UIManager>.Instance.SelectTarget(building.GetGameObject());
			return true;
		}

		return false;
	}

	/// <summary>
	/// Same flow as UiSocial, but with Social tab index 3.
	/// </summary>
	public static bool UiSocialHelp()
	{
		ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.Social, 3);
		ManagerBase<UIManager>.Instance.SetPanelOffset(Vector2.zero);
		MainHUDWidget wnd = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
		wnd.OnClickFriend();
		return true;
	}

	/// <summary>
	/// Outdoors only, moves the camera to the delivery pot held by the Ground component and selects
	/// it.
	/// </summary>
	public static bool BoatOrder()
	{
		if (ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			DeliveryPot deliveryPot = GameManager.Scene.Ground.GetComponent<Ground>().deliveryPot;
			GameObject go = deliveryPot.gameObject;
            GameManager.Scene.CameraController.SetLookAtTarget(go.transform);
            ManagerBase<UIManager>.Instance.SelectTarget(go);
            return true;
		}	
		return false;
	}

	/// <summary>
	/// Outdoors only, scans owned facilities; an ID of 0 accepts any facility, while a positive ID
	/// skips all others. The first facility in the Wait_For_Build state that has a controller is
	/// focused and selected; matches without a controller are skipped.
	/// </summary>
	public static bool BuildFacility(int facilityRefID)
	{
		if (ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			var info = ManagerBase<DataManager>.Instance.GetFacilityList();
			foreach(var item in info)
			{
				var facilityData = item.Value;
				// 건설할 때 참조 건물  별로 체크하는 것이면 리턴
				if (facilityRefID > 0 && facilityData.FacilityRef.ID != facilityRefID)
					continue;
				// 건설 대기중인 것이 있으면 리턴
				if (facilityData.FacilityState == QuavaRix.FacilityState.Wait_For_Build)
				{
					FacilityController fc = ManagerBase<FacilityManager>.Instance.FindController(facilityData.FacilityID);
					if(fc != null)
					{
						GameObject showObject = fc.GetGameObject();
						GameManager.Scene.CameraController.SetLookAtTarget(showObject.transform);
						ManagerBase<UIManager>.Instance.SelectTarget(showObject);
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Same scan as BuildFacility, but it matches facilities in the Normal state and only moves the
	/// camera, without selecting.
	/// </summary>
	public static bool UseFacility(int facilityRefID)
	{
		if (ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			var info = ManagerBase<DataManager>.Instance.GetFacilityList();
			foreach(var item in info)
			{
				var facilityData = item.Value;
				// 수리할 때 참조 건물  별로 체크하는 것이면 리턴
				if (facilityRefID > 0 && facilityData.FacilityRef.ID != facilityRefID)
					continue;
				// 수리 대기중인 것이 있으면 리턴
				if (facilityData.FacilityState == QuavaRix.FacilityState.Normal)
				{
					FacilityController fc = ManagerBase<FacilityManager>.Instance.FindController(facilityData.FacilityID);
					if(fc != null)
					{
						GameManager.Scene.CameraController.SetLookAtTarget(fc.GetGameObject().transform);
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Same scan with no state filter: the first facility with a matching ID, or any facility for
	/// ID 0, that has a controller is focused and selected.
	/// </summary>
	public static bool Facility(int facilityRefID)
	{
		if (ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			var info = ManagerBase<DataManager>.Instance.GetFacilityList();
			foreach(var item in info)
			{
				var facilityData = item.Value;
				// 수리/제거할 때 참조 건물  별로 체크하는 것이면 리턴
				if (facilityRefID > 0 && facilityData.FacilityRef.ID != facilityRefID)
					continue;
				
				FacilityController fc = ManagerBase<FacilityManager>.Instance.FindController(facilityData.FacilityID);
				if(fc != null)
				{
					GameObject showObject = fc.GetGameObject();
					GameManager.Scene.CameraController.SetLookAtTarget(showObject.transform);
					ManagerBase<UIManager>.Instance.SelectTarget(showObject);
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Outdoors only, opens Props tab 5 on the HUD menu, starts the arrow coroutine only for a
	/// positive facility ID, and moves the camera to buildingCameraPos.
	/// </summary>
	public static bool UiFacility(int facilityRefID)
	{
		if (ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.Props, 5);
			ManagerBase<UIManager>.Instance.SetPanelOffset(Vector2.zero);
			MainHUDWidget wnd = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
			wnd.OnToggleMenu(wnd.GetFieldDecoTarget().gameObject);

			if(facilityRefID > 0)
			{
				wnd.StopCoroutine("ShowArrowOnShopMenu");
				wnd.StartCoroutine(ShowArrowOnShopMenu(facilityRefID.ToString()));
			}

			GameManager.Scene.CameraController.SetLookAtTarget(buildingCameraPos);
			
			return true;
		}	
		return false;
	}
}
