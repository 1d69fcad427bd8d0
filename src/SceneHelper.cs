/*
 * Drives scene transitions and placement queries for the game world. Warp methods record the
 * player's current scene and position in a WarpContext stored on the avatar data. They then either
 * queue a fade-out plus a visit or leave job on JobHelper, or start a DS auth session when another
 * town is involved. The visit and leave entry points check the UI state first, so a transition
 * already running is not started twice, and they get the loading overlay through GetSceneChangeFX,
 * which spawns it on demand. The remaining methods compute approach and spawn positions from
 * bounds, tagged objects and grid heat maps, while the nested VFX classes run fades, selection
 * glow and touch animations, with SelectVFX keeping a static list of active selections for Stop
 * and Reset.
 */
using ArtifactData = QuavaRix.ArtifactData;
using UnityEngine;
using System;
using System.Collections.Generic;

public static class SceneHelper
{
	/// <summary>
	/// Builds a warp context of type T (which needs a parameterless constructor) describing where
	/// the player is now. SavePosition runs first so that myAvatar.Position holds the live
	/// character position before it is read into prePos. preScene is a new WorldSceneData built
	/// from the current scene through its constructor, not the same object as the current scene.
	/// </summary>
	public static WarpContext GetCurrentWarpContext<T>()
		where T : WarpContext, new()
	{
		DataManager dataMgr    = ManagerBase<DataManager>.Instance;
		MyAvatarData myAvatar  = dataMgr.GetMyAvatar();
		WorldSceneData worldScene = dataMgr.GetWorldScene();

		myAvatar.SavePosition(ManagerBase<AvatarManager>.Instance.GetPlayerCharacter(), worldScene.InteriorID);

		T warpCtx = new T()
		{
			preScene = new WorldSceneData(worldScene),
			prePos = myAvatar.Position,
		};
		return warpCtx;
	}
	/**
	 * @brief 내 농장으로 이동
	 */
	public static void WarpHome()
	{
		DataManager dataMgr = ManagerBase<DataManager>.Instance;
		NetworkManager netMgr = ManagerBase<NetworkManager>.Instance;

		// Inside my town the warp context is stored and the house visit is queued at once.
		// Otherwise nothing is written to WarpCtx here, and the trip is handed to
		// BeginDSAuthSession with an AuthCtxWarpHome context.
		if (dataMgr.IsInMyTown() == true)
		{
			// 현재 이동하려는 것이 내 농장이라면 바로 워프
			dataMgr.GetMyAvatar().WarpCtx = SceneHelper.GetCurrentWarpContext<WarpContext>();
			VisitHouse();
		}
		else
		{
			// 그렇지 않다면 우선 DS 세션맺음 요청.
			netMgr.BeginDSAuthSession(new AuthCtxWarpHome());
		}
	}
	/**
	 * @brief 원래 있던 곳으로 이동.
	 */
	public static void WarpBack()
	{
		DataManager dataMgr = ManagerBase<DataManager>.Instance;
		NetworkManager netMgr = ManagerBase<NetworkManager>.Instance;
		MyAvatarData myAvatar  = dataMgr.GetMyAvatar();

		// With no stored warp context this method does nothing. With one, a context from the same
		// town is replayed locally, and a context from another town goes through a DS auth session
		// as a warp.
		if (myAvatar.WarpCtx != null)
		{
			WorldSceneData worldScene = ManagerBase<DataManager>.Instance.GetWorldScene();
			// Towns are compared by TownID alone. A matching town with a different interior still
			// takes the local leave or re-enter path below.
			if (myAvatar.WarpCtx.preScene.TownID == worldScene.TownID)
			{
				// 이전 마을이 지금 있는 마을과 동일하다면
				if (myAvatar.WarpCtx.preScene.IsOutdoor() == true)
				{
					// 야외에서 출발했다면
					IdentifierType thisType = worldScene.InteriorID.idType;
					// Started outdoors, so the current interior type picks how to exit. Example:
					// start outside, now in a ShopInterior, and LeaveBuilding(ctx) is queued and
					// the context cleared. An interior type not listed here leaves WarpCtx set.
					if (thisType == IdentifierType.HouseInterior)
					{
						// 현재 위치가 내부라면
						SceneHelper.LeaveHouse(myAvatar.WarpCtx);
						myAvatar.WarpCtx = null;
					}
					else if (thisType == IdentifierType.ShopInterior)
					{
						// 현재 위치가 내부라면
						SceneHelper.LeaveBuilding(myAvatar.WarpCtx);
						myAvatar.WarpCtx = null;
					}
					else if (thisType == IdentifierType.BeautyShopInterior)
					{
						// 현재 위치가 내부라면
						SceneHelper.LeaveBuilding(myAvatar.WarpCtx);
						myAvatar.WarpCtx = null;
					}
					else if (thisType == IdentifierType.AquariumInterior)
					{
						// 현재 위치가 내부라면
						SceneHelper.LeaveBuilding(myAvatar.WarpCtx);
						myAvatar.WarpCtx = null;
					}
				}
				else
				{
					// 내부에서 출발했는데
					if (myAvatar.WarpCtx.preScene.BuildingID.idType == IdentifierType.House)
					{
						// Started inside a building, so its BuildingID type picks how to re-enter,
						// with the stored context passed along. Clearing WarpCtx afterwards makes
						// a second WarpBack call a no-op until a new context is stored.
						SceneHelper.VisitHouse(myAvatar.WarpCtx);
						myAvatar.WarpCtx = null;
					}
					else if (myAvatar.WarpCtx.preScene.BuildingID.idType == IdentifierType.Shop)
					{
						SceneHelper.VisitBuilding(myAvatar.WarpCtx.preScene.BuildingID, myAvatar.WarpCtx);
						myAvatar.WarpCtx = null;
					}
					else if (myAvatar.WarpCtx.preScene.BuildingID.idType == IdentifierType.BeautyShop)
					{
						SceneHelper.VisitBuilding(myAvatar.WarpCtx.preScene.BuildingID, myAvatar.WarpCtx);
						myAvatar.WarpCtx = null;
					}
					else if (myAvatar.WarpCtx.preScene.BuildingID.idType == IdentifierType.Aquarium)
					{
						SceneHelper.VisitBuilding(myAvatar.WarpCtx.preScene.BuildingID, myAvatar.WarpCtx);
						myAvatar.WarpCtx = null;
					}
				}
			}
			else
			{
				// 이전 기록이 있으며 그게 다른 마을일때는, 돌아가기도 워프의 일종인것.
				netMgr.BeginDSAuthSession(new AuthCtxWarpBack());
			}
		}
	}

	/// <summary>
	/// Stops the rose rain on the sky before handing control to the town-leave UI state for the
	/// given town.
	/// </summary>
	public static void LeaveTown(long townID)
	{
		ManagerBase<SkyManager>.Instance.HideRoseRain();

		UIStateTownLeave nextUIState = new UIStateTownLeave(townID);
		ManagerBase<UIManager>.Instance.ChangeState(nextUIState);
	}
	/**
	 * @brief 내 집 다락방으로 이동.
	 */
	public static bool VisitHouse()
	{
		return VisitHouse(null);
	}

	/// <summary>
	/// Returns true on every path, including when it skips. Unlike the leave and building methods,
	/// GUIView also blocks the visit here. The fade-out starts first and the wait job is pushed
	/// before VisitHouseJob, so the visit is queued behind fade completion.
	/// </summary>
	public static bool VisitHouse(WarpContext warpCtx)
	{
		UIManager uiMgr = ManagerBase<UIManager>.Instance;
		UIState uiState = uiMgr.GetCurrentState();

		// Check the transition is going.
		if (uiState == UIState.TransitionPre || uiState == UIState.Transition || uiState == UIState.GUIView)
		{
			return true;
		}

		GetSceneChangeFX().FadeOut(WaitingMessage.Wait_EnterBuilding);
		JobHelper.Push(Jobs.WaitFadeOutCompletion());
		JobHelper.Push(new VisitHouseJob(warpCtx: warpCtx));
		return true;
	}

	public static void LeaveHouse()
	{
		LeaveHouse(null);
	}

	/// <summary>
	/// Same guard and job order as VisitHouse, but it has no return value, and GUIView does not
	/// block it.
	/// </summary>
	public static void LeaveHouse(WarpContext warpCtx)
	{
		UIManager uiMgr = ManagerBase<UIManager>.Instance;
		UIState uiState = uiMgr.GetCurrentState();

		// Check the transition is going.
		if (uiState == UIState.TransitionPre || uiState == UIState.Transition)
			return;

		GetSceneChangeFX().FadeOut(WaitingMessage.Wait_LeaveBuilding);
		JobHelper.Push(Jobs.WaitFadeOutCompletion());
		JobHelper.Push(new LeaveHouseJob(warpCtx));
	}

	public static bool VisitBuilding(InstanceID buildingID)
	{
		return VisitBuilding(buildingID, null);
	}

	/// <summary>
	/// Always returns true. Only Shop, Aquarium and BeautyShop IDs push a VisitBuildingJob, each
	/// with false as the second argument. Any other ID type still fades out and queues the wait job
	/// but no visit job.
	/// </summary>
	public static bool VisitBuilding(InstanceID buildingID, WarpContext warpCtx)
	{
		UIManager uiMgr = ManagerBase<UIManager>.Instance;
		UIState uiState = uiMgr.GetCurrentState();

		// Check the transition is going.
		if (uiState == UIState.TransitionPre || uiState == UIState.Transition)
		{
			return true;
		}
		GetSceneChangeFX().FadeOut(WaitingMessage.Wait_EnterBuilding);
		JobHelper.Push(Jobs.WaitFadeOutCompletion());
		switch (buildingID.idType)
		{
		case IdentifierType.Shop:
			JobHelper.Push(new VisitBuildingJob(buildingID, false, warpCtx));
			break;
		case IdentifierType.Aquarium:
			{
				JobHelper.Push(new VisitBuildingJob(buildingID, false, warpCtx));
			}
			break;
		case IdentifierType.BeautyShop:
			JobHelper.Push(new VisitBuildingJob(buildingID, false, warpCtx));
			break;
		}

		return true;
	}

	public static void LeaveBuilding()
	{
		LeaveBuilding(null);
	}

	/// <summary>
	/// Chooses the job from the current world scene's interior type, not from warpCtx. Only shop,
	/// aquarium and beauty-shop interiors push LeaveBuildingJob; house interiors go through
	/// LeaveHouse instead.
	/// </summary>
	public static void LeaveBuilding(WarpContext warpCtx)
	{
		UIManager uiMgr = ManagerBase<UIManager>.Instance;
		UIState uiState = uiMgr.GetCurrentState();

		// Check the transition is going.
		if (uiState == UIState.TransitionPre || uiState == UIState.Transition)
			return;

		GetSceneChangeFX().FadeOut(WaitingMessage.Wait_LeaveBuilding);
		JobHelper.Push(Jobs.WaitFadeOutCompletion());
		switch (ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID.idType)
		{
		case IdentifierType.ShopInterior:
			// Come back Outdoor world
			JobHelper.Push(new LeaveBuildingJob(warpCtx));
			break;
		case IdentifierType.AquariumInterior:
			{
				// Come back Outdoor world.
				JobHelper.Push(new LeaveBuildingJob(warpCtx));
			}
			break;
		case IdentifierType.BeautyShopInterior:
			// Come back Outdoor world
			JobHelper.Push(new LeaveBuildingJob(warpCtx));
			break;
		}
	}
	/***
	 * @brief 상점 집 건물 인테리어 보여 주기
	 * 
	 * 지금은 이동하면서 보여 주는데
	 * 이걸 page 식으로 바꾸는 경우 이 구조 다시 변경해야함
	 */
	public static bool PreviewInterior(long avatarID,long townID)
	{
		// The character is released from any prop with mandatory release and sync sent, and the
		// callback stops its path move without the flag.
		PlayerCharacter myCharacter = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
		// 엘리베이터 또는 계단에 있는데 스탠드업하면서 수상 이동이 끝나는 경우
		myCharacter.ReleasePropAndDoAction(
			Vector3.zero,
			() => { myCharacter.StopPathMove(false); },
			ReleasePropOptions.SendSync | ReleasePropOptions.MandatoryRelease);

		DataManager dataMgr = ManagerBase<DataManager>.Instance;
		// The warp context is stored before the transition check, so it is set even when the
		// method returns early because a transition is running.
		dataMgr.GetMyAvatar().WarpCtx = SceneHelper.GetCurrentWarpContext<WarpContext>();

		UIManager uiMgr = ManagerBase<UIManager>.Instance;
		UIState uiState = uiMgr.GetCurrentState();

		// Check the transition is going.
		if (uiState == UIState.TransitionPre || uiState == UIState.Transition)
		{
			return true;
		}

		// Only fades out and queues the wait job, then returns true.
		GetSceneChangeFX().FadeOut(WaitingMessage.Wait_OpenHouse);
		JobHelper.Push(Jobs.WaitFadeOutCompletion());
		return true;
	}

	/// <summary>
	/// The teardown order matters. The UI returns to idle and auth sessions end, then
	/// SCENE_BEFORE_CHANGING is sent with a WorldSceneData built from the current scene and flushed
	/// so listeners run while the old scene still exists. Only then are jobs cleared, unlocked and
	/// paused, so no queued transition job runs across the level load.
	/// </summary>
	public static void LoadDownloadScene()
	{
		LCon.Log("SCENE_BEFORE_CHANGING (@LoadDownloadScene)");

		// Reset state machine.
		ManagerBase<UIManager>.Instance.ChangeState(new UIStateIdle());
		// End all network sessions.
		ManagerBase<NetworkManager>.Instance.EndAuthSessions();
		// New world implementation.
		ManagerBase<WorldEventManager>.Instance.SendEvent(E_WORLD_EVENT.SCENE_BEFORE_CHANGING, new WorldSceneData(ManagerBase<DataManager>.Instance.GetWorldScene()), true);

		ManagerBase<WorldEventManager>.Instance.FlushEvents();
		// Clear jobs.
		JobHelper.Clear();
		JobHelper.Unlock();
		JobHelper.Pause();

		// The loading overlay is looked up, not spawned, so nothing new is created just to be
		// destroyed.
		SceneChange sceneChange = SceneHelper.FindSceneChangeFX();
		if (sceneChange != null)
		{
			sceneChange.DestroyLoadingScreen();
		}

		GameManager.UnloadGame();
		GameManager.LoadLevel("Download");
	}

	public static void LoadAvatarScene()
	{
		GameManager.LoadLevel("AvatarScene");
	}

	public static void LoadPrologueScene()
	{
		GameManager.LoadLevel("Prologue");
	}

	/// <summary>
	/// Follows the same teardown sequence as LoadDownloadScene, plus a logout trace first. The
	/// account is reset only after the front-end level load has been requested.
	/// </summary>
	public static void BackToFrontendMenu()
	{
		LCon.Log("SCENE_BEFORE_CHANGING (@BackToFrontendMenu)");
		FunplusAdapter.TraceLogout();

		// Reset state machine.
		ManagerBase<UIManager>.Instance.ChangeState(new UIStateIdle());
		// End all network sessions.
		ManagerBase<NetworkManager>.Instance.EndAuthSessions();
		// New world implementation.
		ManagerBase<WorldEventManager>.Instance.SendEvent(E_WORLD_EVENT.SCENE_BEFORE_CHANGING, new WorldSceneData(ManagerBase<DataManager>.Instance.GetWorldScene()), true);

		ManagerBase<WorldEventManager>.Instance.FlushEvents();
		// Clear jobs.
		JobHelper.Clear();
		JobHelper.Unlock();
		JobHelper.Pause();

		SceneChange sceneChange = SceneHelper.FindSceneChangeFX();
		if (sceneChange != null)
		{
			sceneChange.DestroyLoadingScreen();
		}

		GameManager.UnloadGame();
		GameManager.LoadLevel("FrontendMenu");
		GameManager.Account.Reset();
	}

	public static SceneChange FindSceneChangeFX()
	{
		// Finds the overlay by the "UILoading" tag that SpawnSceneChangeFX assigns. It returns
		// null when no tagged object exists, and can also return null if that object lacks a
		// SceneChange component.
		GameObject scGo = GameObject.FindGameObjectWithTag("UILoading");
		if (scGo != null)
		{
			return scGo.GetComponent<SceneChange>();
		}

		return null;
	}

	/// <summary>
	/// Reuses an existing tagged overlay and only spawns the prefab when none is found. Tagging the
	/// spawned object lets later calls find it again, so repeated fades share one overlay while it
	/// stays alive.
	/// </summary>
	public static SceneChange SpawnSceneChangeFX()
	{
		SceneChange sceneChange = FindSceneChangeFX();
		if (sceneChange == null)
		{
			GameObject sceneChangeGo = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.UtilityObject, "UI Loading");
			sceneChangeGo.tag = "UILoading";	//@@검색용
			sceneChange = sceneChangeGo.GetComponent<SceneChange>();
		}

		return sceneChange;
	}

	public static SceneChange GetSceneChangeFX()
	{
		return SpawnSceneChangeFX();
	}

	//! 대상과 액터 사이의 추천 액션 위치를 구한다.
	public static Vector3 GetApproachPos(Vector3 actorPos, GameObject target, float distance)
	{
		// The actor point is lifted one unit upward before the direction to the target's bounds
		// centre is taken.
		actorPos += Vector3.up;

		// Obtains radius from the target.
		Bounds bound;
		GOHelper.GetBounds(target, out bound);
		Vector3 targetPos = bound.center;
		float targetRadius = 0.0f;

		Vector3 dir = (targetPos - actorPos).normalized;

		// Zero-size bounds give no radius. The target's transform position is used instead, and
		// the result is distance back along dir from it.
		if (bound.size == Vector3.zero)
		{
			targetPos = target.transform.position;
			targetRadius = distance;
			return targetPos - dir * targetRadius;
		}
		else
		{
			// The radius is the half-diagonal of the bounds. Example: extents (1,1,1) give about
			// 1.732, so with the centre at the origin and dir (0,0,1), approxPos is (0,0,-1.732).
			targetRadius = bound.extents.magnitude;
		}

		Vector3 approxPos = (targetPos - dir * targetRadius);

		// A sphere of radius 0.5 is swept from approxPos toward the target for radiusLength,
		// against prop layers only. The hits are ordered by RaycastSorter before they are
		// inspected.
		RaycastHit[] raycastHits = Physics.SphereCastAll(approxPos, 0.5f, dir, targetRadius, LayerDef.maskForProp);
		if (raycastHits.Length > 0)
		{
			Array.Sort(raycastHits, new RaycastSorter());

			if(target != null)
			{
				foreach (RaycastHit raycastHit in raycastHits)
				{
					// The first hit in sorted order that is the target or one of its children
					// gives the answer. Example: a hit at (0,0,-1) with distance 0.5 and dir
					// (0,0,1) returns (0,0,-1.5). If no hit belongs to the target, approxPos is
					// returned.
					if (raycastHit.transform == target.transform || raycastHit.transform.IsChildOf(target.transform))
					{
						return raycastHit.point - dir * distance;
					}
				}
			}
			else
			{
				return raycastHits[0].point - dir * distance;
			}
		}

		return approxPos;
	}

	//! 대상과 액터 사이의 추천 액션 위치를 구한다.
	public static Vector3 GetApproachPos(GameObject actor, GameObject target, float distance)
	{
		return GetApproachPos(actor.transform.position, target, distance);
	}

	//! 대상과 플레이어 사이의 추천 액션 위치를 구한다.
	public static Vector3 GetPlayerApproachPos(GameObject target, float distance)
	{
		// Uses my avatar's character object as the actor.
		return GetApproachPos(ManagerBase<AvatarManager>.Instance.GetMyAvatar().Character.gameObject, target, distance);
	}

	//! 대상 정면으로 distance 떨어진 위치를 구한다.
	public static Vector3 GetForwardPos(GameObject target, float distance)
	{
		// Example: target at (2,0,0) facing +z with distance 3 gives (2,0,3). No ground snapping
		// is done.
		return target.transform.position + target.transform.forward * distance;
	}

	//! 대상 정면으로 distance 떨어진 위치를 구한다. 지면상에 표현될 위치를 계산하고 결과 상태를 반환한다.
	public static Vector3 GetPosInFrontOf(GameObject target, float distance, out bool isOutdoor)
	{
		// The target must carry a PhysicalObject, since its isOutdoor flag picks the coordinate
		// space for both conversions.
		PhysicalObject owner = target.GetComponent<PhysicalObject>();
		isOutdoor = owner.isOutdoor;

		Vector3 pos = target.transform.position + target.transform.forward * distance;
		// Converting to a logic position and back through a ground-height raycast snaps the point
		// in front of the target onto the ground.
		Vector2 logicPos = MathFunctions.GetLogicPosByPhysicPos(owner.isOutdoor, pos);
		return MathFunctions.GetRayCastPhysicPosByLogicPos(owner.isOutdoor, logicPos, LayerDef.maskForGroundHeight);
	}

	//! Town 에 배치된 지정된 위치를 찾는다.
	public static bool FindSpawnPoint(string name, out Vector3 pos, out Vector3 eulerAngles)
	{
		// Returns the first EditorObject whose name matches exactly. When none matches, both
		// outputs are zero and the result is false.
		GameObject[] edObjects = GameObject.FindGameObjectsWithTag("EditorObject");
		if (edObjects != null)
		{
			foreach (GameObject edObject in edObjects)
			{
				if (name == edObject.name)
				{
					pos = edObject.transform.position;
					eulerAngles = edObject.transform.eulerAngles;
					return true;
				}
			}
		}

		pos = Vector3.zero;
		eulerAngles = Vector3.zero;
		return false;
	}

	public static Warp FindExitWarp()
	{
		GameObject[] warps = GameObject.FindGameObjectsWithTag("Warp");
		for (int i = 0; i < warps.Length; i++)
		{
			Warp w = warps[i].GetComponent<Warp>();
			// Returns the first Warp on floor 0 in the order FindGameObjectsWithTag gives them, or
			// null if none is on floor 0.
			if (w.Floor == 0)
			{
				return w;
			}
		}
		return null;
	}

	public static Transform GetBuildingSpawnPoint(GameObject building)
	{
		// Picks the building's OutdoorSpawnPoint nearest to the main camera. The result is null
		// when the building has no spawn points.
		OutdoorSpawnPoint[] spawns = building.GetComponentsInChildren<OutdoorSpawnPoint>();

		Transform nearestPoint = null;
		float minDistance = float.MaxValue;

		Transform camTr = GameManager.Scene.MainCamera.transform;

		for (int i = 0; i < spawns.Length; i++)
		{
			OutdoorSpawnPoint point = spawns[i];
			float dist = Vector3.Distance(point.transform.position, camTr.position);
			if (dist < minDistance)
			{
				minDistance = dist;
				nearestPoint = point.transform;
			}
		}

		return nearestPoint;
	}

	public static bool GetIndoorSpawnPoint(out Vector3 pos, out Vector3 eulerAngles, InstanceID prevInteriorID)
	{
		GameObject[] warps = GameObject.FindGameObjectsWithTag("Warp");

		foreach (GameObject warpGo in warps)
		{
			// Uses the first Warp-tagged object that has a Warp component, with its physic
			// position and local euler angles.
			Warp warp = warpGo.GetComponent<Warp>();

			if (warp != null)
			{
				pos = warp.GetPhysicPos();
				eulerAngles = warp.transform.localEulerAngles;
				return true;
			}
		}
		pos = Vector3.zero;
		eulerAngles = Vector3.zero;
		return false;
	}

	public static bool GetOutdoorSpawnPoint(OutdoorSpawnPoint.PointType spotType, InstanceID buildingID, out Vector3 pos, out Vector3 eulerAngles)
	{
		if (spotType == OutdoorSpawnPoint.PointType.BuildingEntry)
		{
			// For building entries the building model is loaded before its children are searched.
			// Only the first OutdoorSpawnPoint found in the building is checked against spotType.
			GameObject building = FindBuildingObject(buildingID.idType, buildingID.id);
			if (building != null)
			{
				BuildingObject buildingObj = building.GetComponent<BuildingObject>();
				if (buildingObj != null)
					buildingObj.EnsureModelLoaded();

				OutdoorSpawnPoint spawn = building.GetComponentInChildren<OutdoorSpawnPoint>();
				if (spawn != null)
				{
					if (spawn.spotType == spotType)
					{
						pos = spawn.transform.position;
						eulerAngles = spawn.transform.eulerAngles;
						return true;
					}
				}
			}
		}
		else
		{
			// Other spot types are searched among EditorObject-tagged objects, and the first one
			// with a matching spawn type wins.
			GameObject[] edObjects = GameObject.FindGameObjectsWithTag("EditorObject");
			foreach (GameObject edObject in edObjects)
			{
				OutdoorSpawnPoint spawn = edObject.GetComponent<OutdoorSpawnPoint>();
				if (spawn != null)
				{
					if (spawn.spotType == spotType)
					{
						pos = edObject.transform.position;
						eulerAngles = edObject.transform.eulerAngles;
						return true;
					}
				}
			}
		}

		// On failure the method still fills pos with the ground-snapped outdoor logic origin and a
		// zero rotation, so callers get a usable point alongside false.
		pos = MathFunctions.GetRayCastPhysicPosByLogicPos(true, Vector2.zero, LayerDef.maskForGroundHeight);
		eulerAngles = Vector3.zero;
		return false;
	}

	//! 스폰 포인트를 통해 자리를 계산하기 계산한다.
	public static void ExtractPositionFromSpawnPoint(
		bool isOutdoor,
		float characterSize,
		bool hasTeleportLink,
		bool isFollower,
		Vector3 spawnPointPos,
		Vector3 spawnEulerAngles,
		out Vector2 localPos,
		out float height,
		out float angle)
	{
		// Both axes are rotated by the spawn rotation. Example: euler (0,90,0) turns right into
		// (0,0,-1) and forward into (1,0,0), so a follower is shifted by characterSize toward
		// (0,0,+1).
		Vector3 leftDir = (Quaternion.Euler(spawnEulerAngles) * Vector3.right);
		Vector3 frontDir = (Quaternion.Euler(spawnEulerAngles) * Vector3.forward);

		if (isFollower)
		{
			spawnPointPos += -leftDir * characterSize;
		}

		// With a teleport link the point moves in front of the spawn and sideways along leftDir.
		// The offset is 1.0 forward and 0.6 along leftDir outdoors, or 1.5 forward and 0.5 along
		// leftDir indoors.
		if (hasTeleportLink)
		{
			if (isOutdoor)
			{
				spawnPointPos += frontDir * 1.0f;
				spawnPointPos += 0.6f * leftDir;
			}
			else
			{
				spawnPointPos += frontDir * 1.5f;
				spawnPointPos += 0.5f * leftDir;
			}
		}

		localPos = MathFunctions.GetLogicPosByPhysicPos(isOutdoor, spawnPointPos);
		height = MathFunctions.GetCharacterHeightByPhysicPos(isOutdoor, spawnPointPos, characterSize, LayerDef.maskForGroundHeight);
		// Only the yaw of the spawn rotation is kept as the facing angle.
		angle = spawnEulerAngles.y;
	}

	public static void FindEmptyPositionAroundActor(PhysicalObject target, float optimalDist, int searchRadiusInGrids, out Vector2 pos, out float height, out float angle)
	{
		// A null target yields zero position, height and angle.
		if (target == null)
		{
			pos = Vector2.zero;
			height = 0.0f;
			angle = 0.0f;
			return;
		}

		GridPos actorGridPos = new GridPos(target.targetPosition);
		
		Dictionary<GridPos, float> heatMap = new Dictionary<GridPos, float>();
		// The grid system fills heatMap with a value for each grid cell within searchRadiusInGrids
		// of the target's grid cell. optimalDist is truncated to int before it is passed in, so
		// 2.9 becomes 2.
		ManagerBase<GridSystem>.Instance.GenerateEmptinessHeatMapForCharacter(target.isOutdoor, heatMap, new Vector2((float)actorGridPos.gridX, (float)actorGridPos.gridY), searchRadiusInGrids, (int)optimalDist);
		
		PriorityQueue<float, GridPos> sortResult = new PriorityQueue<float, GridPos>();
		
		foreach (KeyValuePair<GridPos, float> item in heatMap)
		{
			sortResult.Enqueue(item.Value, item.Key);
		}

		// Every heat-map entry is queued with its value as priority, and the entry dequeued first
		// is used. An empty map falls back to the target's current grid position. The angle is
		// always zero.
		GridPos resultGridPos = (sortResult.IsEmpty()) ? target.CurrentGridPos : sortResult.Dequeue();
		
		pos = MathFunctions.GetLogicPosByGridPos(resultGridPos);
		height = MathFunctions.GetRaycastHeightByGridPos(target.isOutdoor, resultGridPos, LayerDef.maskForGroundHeight);
		angle = 0.0f;
	}

	public static bool IsOnTheGround(bool outdoor, int gridX, int gridY, QuavaRix.Blueprint.Direction direction, QuavaRix.GrSize area) {
		// Grid bounds are inclusive on both ends. The area counts as free only if no cell in it is
		// occupied by an NPC or an avatar; the first occupied cell returns false.
		GridRect gridRect = MathFunctions.GetGridRectBySize(gridX, gridY, direction, area, Vector2.zero);
		for (int y = gridRect.yMin; y <= gridRect.yMax; ++y) {
			for (int x = gridRect.xMin; x <= gridRect.xMax; ++x) {
				if (ManagerBase<NPCManager>.Instance.IsGridOccupied(x, y)) {
					return false;
				}
				if (ManagerBase<AvatarManager>.Instance.IsGridOccupied(x, y)) {
					return false;
				}
			}
		}
		return true;
	}

	public static FieldSlot FindFieldSlot(IdentifierType idType, int slotId)
	{
        if(GameManager.Scene.FieldSlot == null)
        {
            return null;
        }

		// Looks up the child named after the ID type, then the slot named by its three-digit id,
		// for example 7 becomes "007". It returns null when the scene has no FieldSlot root.
		Transform siteRootTr = GameManager.Scene.FieldSlot.transform.FindChild(idType.ToString());
		return siteRootTr.FindChild(string.Format("{0:000}", slotId)).GetComponent<FieldSlot>();
	}

	public static GameObject FindBuildingObject(IdentifierType idType, long id)
	{
		// First pass checks only direct children of BuildingGroup and matches the full instance
		// ID.
		foreach (Transform child in GameManager.Scene.BuildingGroup.transform)
		{
			Identity identity = child.GetComponent<Identity>();
			if (identity != null && identity.instanceID.idType == idType && identity.instanceID.id == id)
			{
				return identity.gameObject;
			}
		}

		// Second pass checks every Identity under World, matching by refID against the id cast to
		// int. It returns null if neither pass finds a match.
		Identity[] identities = GameManager.Scene.World.GetComponentsInChildren<Identity>();
		if (identities != null)
		{
			for (int i = 0; i < identities.Length; i++)
			{
				Identity identity = identities[i];
				if (identity.instanceID.idType == idType && identity.refID == (int)id)
				{
					return identity.gameObject;
				}
			}
		}

		return null;
	}

	// 튜토리얼 포커싱 이펙트 생성.
	private static GameObject tutorialEffect;

	/// <summary>
	/// Spawns a focus grid at the farm's camera look-at point, sized to the farm area. It also
	/// attaches the back-arrow widget, set to follow the farm with zero height.
	/// </summary>
	public static void ShowFarmTutorialTarget(FarmController farmCtrl)
	{
		FarmObject farmObject = farmCtrl.GetObject();
		tutorialEffect = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_FocusGrid", GameManager.Scene.FXGroup.transform);
		tutorialEffect.transform.position = farmObject.GetComponent<PhysicalObject>().GetCameraLookAtPosition();

		QuavaRix.GrSize area = farmCtrl.GetData().FarmRef.Area;
		tutorialEffect.GetComponent<FocusGrid>().GenerateMesh(area.Width, area.Height);

		Component tutorialArrow = ManagerBase<WidgetManager>.Instance.ShowWidget("Touch Arrow Back Widget", farmObject.transform);
		TFollowObject followObj = tutorialArrow.GetComponent<TFollowObject>();
		followObj.target = farmObject.transform;
		followObj.height = 0f;
	}

	public static void HideFarmTutorialTarget()
	{
		// Destroys the tracked effect, clears the reference, and hides the arrow widget by name.
		GameObject.Destroy(tutorialEffect);
		tutorialEffect = null;
		ManagerBase<WidgetManager>.Instance.HideWidget("Touch Arrow Back Widget");
	}

	//! 공장 튜토리얼 하일라이트
	public static void ShowFactoryTutorialTarget(FactoryController factoryCtrl)
	{
		// Same highlight as the farm version, sized to the factory area. The arrow's follow height
		// is left as it is.
		tutorialEffect = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_FocusGrid", GameManager.Scene.FXGroup.transform);
		tutorialEffect.transform.position = factoryCtrl.GetGameObject().GetComponent<PhysicalObject>().GetCameraLookAtPosition();

		QuavaRix.GrSize area = factoryCtrl.GetData().FactoryRef.Area;
		tutorialEffect.GetComponent<FocusGrid>().GenerateMesh(area.Width, area.Height);

		GameObject factoryGo = factoryCtrl.GetGameObject();
		Component tutorialArrow = ManagerBase<WidgetManager>.Instance.ShowWidget("Touch Arrow Back Widget", factoryGo.transform);
		TFollowObject followObject = tutorialArrow.GetComponent<TFollowObject>();
		followObject.target = factoryGo.transform;
	}

	public static void HideFactoryTutorialTarget()
	{
		GameObject.Destroy(tutorialEffect);
		tutorialEffect = null;
		ManagerBase<WidgetManager>.Instance.HideWidget("Touch Arrow Back Widget");
	}

	//! 로그를 출력한다.
	public static void Log(string text)
	{
		LCon.Log(text);
	}

	/// <summary>
	/// VFX 관련 처리를 위한 객체.
	/// </summary>
	public static class VFX
	{
		public static void FadeOut(GameObject fxTarget, float time)
		{
			// Every mesh and skinned renderer under the target that lacks TraitIgnoreSelectVFX and
			// has a material gets a VFXFadeOut started with the given time.
			MeshRenderer[] meshRenderers = fxTarget.GetComponentsInChildren<MeshRenderer>();
			foreach (MeshRenderer meshRenderer in meshRenderers)
			{
				TraitIgnoreSelectVFX ignore = meshRenderer.GetComponent<TraitIgnoreSelectVFX>();
				if (ignore == null && meshRenderer.material != null)
				{
					VFXFadeOut vfx = GOHelper.GetComponent<VFXFadeOut>(meshRenderer.gameObject);
					vfx.StartVFX(time);
				}
			}

			SkinnedMeshRenderer[] skinnedMeshRenderers = fxTarget.GetComponentsInChildren<SkinnedMeshRenderer>();
			foreach (SkinnedMeshRenderer skinnedMeshRenderer in skinnedMeshRenderers)
			{
				TraitIgnoreSelectVFX ignore = skinnedMeshRenderer.GetComponent<TraitIgnoreSelectVFX>();
				if (ignore == null && skinnedMeshRenderer.material != null)
				{
					VFXFadeOut vfx = GOHelper.GetComponent<VFXFadeOut>(skinnedMeshRenderer.gameObject);
					vfx.StartVFX(time);
				}
			}
		}
	}

	//! 선택 VFX 처리를 위한 객체.
	public static class SelectVFX
	{
		/// <summary>
		/// Pairs a selected object with the focus-grid effect spawned for it. The effect may be
		/// null.
		/// </summary>
		public struct SelectFXInfo
		{
			public GameObject target;
			public GameObject effect;
		}

		/// <summary>
		/// Gets one entry per Play call and no check is made for duplicates. Stop and Reset are the
		/// only methods that remove entries.
		/// </summary>
		private static List<SelectFXInfo> selectedTargets = new List<SelectFXInfo>();

		//! 현재의 대상 VFX를 초기화 한다.
		public static void Reset()
		{
			// Destroys spawned effects and empties the list. Unlike Stop, it does not call
			// StopGlowFX on the targets.
			for (int i = 0; i < selectedTargets.Count; ++i)
			{
				SelectFXInfo curr = selectedTargets[i];
				if (curr.effect != null)
				{
					GameObject.Destroy(curr.effect);
				}
			}
			selectedTargets.Clear();
		}
		//! 그룹 선택시 프롭에 따른 특별처리를 지원하지 않아 하나씩만 가능함
		public static void PlayOnce(GameObject target)
		{
			// Plays a one-shot selection without recording it and without spawning a focus grid.
			// The ID type decides whether glow, animation or both apply.
			if (target == null)
			{
				return;
			}
			Identity ident = target.GetComponent<Identity>();
			if (ident == null)
			{
				return;
			}
			GameObject fxTarget = null;
			GameObject animTarget = null;
			switch (ident.instanceID.idType)
			{
			case IdentifierType.Farm:
				{
					FarmController farmCtrl = ManagerBase<FarmManager>.Instance.FindController(ident.instanceID);
					animTarget = farmCtrl.GetCropObject() != null ? farmCtrl.GetCropObject().gameObject : null; // null == fxTarget; 이 경우 농장 주인 푯말 칫솔등등FX 없음
				}
				break;
			case IdentifierType.Ranch:
				{
					animTarget = target;
				}
				break;
			case IdentifierType.Display:
				{
					// 아바타 테이블용, 이외에 디스플레이는 장신구 진열대전용
					if (ident.name == "Character")
					{
						animTarget = target;
					}
					else
					{
						fxTarget = target;
						animTarget = target;
					}
				}
				break;
			case IdentifierType.FieldDeco:
				// Field decorations that are floor tiles or waterways, or missing from the data
				// manager, get neither glow nor animation.
				ArtifactData artifact = ManagerBase<DataManager>.Instance.GetFieldDeco(ident.instanceID.id);
				if (artifact != null && artifact.ArtifactRef.Type != QuavaRix.Blueprint.ArtifactType.FloorTile && artifact.ArtifactRef.Type != QuavaRix.Blueprint.ArtifactType.Waterway)
				{
					fxTarget = target;
					animTarget = target;
				}
				break;
			case IdentifierType.NamePlate:
				{
					animTarget = target;
				}
				break;
			case IdentifierType.SpecialtyMaker:
				{
					// 이 타입의 맨 __BODY는 그룹핑 기능을 맡고 있기에 실질적 메시는 아래 3D모델에 있음
					// __BODY가 그룹핑 역할을 하니 여기서 VFX는 처리안함
					animTarget = target;
				}
				break;
			default:
				{
					fxTarget = target;
					animTarget = target;
				}
				break;
			}

			if (fxTarget != null)
			{
				PlayGlowFX(fxTarget, true);
			}
			if (animTarget != null)
			{
				// If the target has no action-point trait this stays true, so the touch animation
				// only plays on props with an action point that is unoccupied and that no avatar
				// stands on.
				bool anyoneInteractingMe = true;

				TraitPropActionPoint apTrait = target.GetComponentInChildren<TraitPropActionPoint>();
				if (apTrait != null)
				{
					anyoneInteractingMe = (apTrait.GetOccupantCount() != 0);

					if (anyoneInteractingMe == false)
					{
						anyoneInteractingMe = ManagerBase<AvatarManager>.Instance.HasAnybodyStandOn(target);
					}
				}

				if (anyoneInteractingMe == false)
				{
					PlayAnim(animTarget);
				}
			}
		}
		//! 선택 VFX를 재생한다.
		//! 대상이 그룹화된 경우 전체를 선택 VFX를 재생하게 된다.
		public static void Play(GameObject target, bool multiSelect = false)
		{
			if (target == null)
			{
				return;
			}

			GameObject fxTarget = null;
			GameObject animTarget = null;

			Identity ident = target.GetComponent<Identity>();

			// VFX 설정이 불가능한 대상들.
			if (ident != null && ident.instanceID.idType == IdentifierType.AquariumTank)
			{
				return;
			}

			if (ident != null && ident.instanceID.idType == IdentifierType.Site)
			{
				// 대장장이의 화로(시설)의 경우에는 배치에 따른 '면적'을 표시해 주는 VFX의 처리가 필요하다.
				SiteController siteCtrl = ManagerBase<SiteManager>.Instance.FindController(ident.instanceID);
				SiteData siteData = siteCtrl.GetSiteData();
				FieldSlot fieldSlot = GameManager.Scene.FieldSlot.transform.Find("Site").Find(siteData.SiteRef.ID.ToString()).GetComponent<FieldSlot>();

				GridPos pos = fieldSlot.GetGridPos();
				// Even dimensions shift the pivot by half a cell. Example: a 2 by 3 site gives a
				// shift of (-0.5, 0).
				Vector2 areaShift = new Vector2((siteData.SiteRef.Area.Width % 2 == 0) ? -0.5f : 0, (siteData.SiteRef.Area.Height % 2 == 0) ? -0.5f : 0);
				Vector2 pivotLogicPos = MathFunctions.GetPivotPos(pos.gridX, pos.gridY, siteData.Direction, areaShift);

				fxTarget = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_FocusGrid", GameManager.Scene.FXGroup.transform);
				// The focus grid is placed at the outdoor pivot position, at the site object's
				// height.
				fxTarget.transform.position = MathFunctions.GetWorldPhysicPosByLogicPos(true, pivotLogicPos, siteCtrl.GetGameObject().transform.position.y);

				fxTarget.GetComponent<FocusGrid>().GenerateMesh(siteData.SiteRef.Area.Width, siteData.SiteRef.Area.Height);
				animTarget = target;

				PlayGlowFX(animTarget, false);
			}
			else if (multiSelect == false && ident != null && ident.instanceID.idType == IdentifierType.Farm)
			{
				FarmController farmCtrl = ManagerBase<FarmManager>.Instance.FindController(ident.instanceID);
				
				fxTarget = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_FocusGrid", GameManager.Scene.FXGroup.transform);
				fxTarget.transform.position = target.GetComponent<PhysicalObject>().GetCameraLookAtPosition();

				QuavaRix.GrSize area = farmCtrl.GetData().FarmRef.Area;
				fxTarget.GetComponent<FocusGrid>().GenerateMesh(area.Width, area.Height);
				// The farm tile itself gets no glow, and with no crop object animTarget is null,
				// so no touch animation plays.
				animTarget = farmCtrl.GetCropObject() != null ? farmCtrl.GetCropObject().gameObject : null; // null == fxTarget; 이 경우 농장 주인 푯말 칫솔등등FX 없음
			}
			else if (multiSelect == false && ident != null && ident.instanceID.idType == IdentifierType.Ranch)
			{
				RanchController ranchCtrl = ManagerBase<RanchManager>.Instance.FindController(ident.instanceID);

				fxTarget = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_FocusGrid", GameManager.Scene.FXGroup.transform);
				fxTarget.transform.position = target.GetComponent<PhysicalObject>().GetCameraLookAtPosition();

				QuavaRix.GrSize area = ranchCtrl.GetData().RanchRef.Area;
				fxTarget.GetComponent<FocusGrid>().GenerateMesh(area.Width, area.Height);
				animTarget = target;
			}
			else if (ident != null && ident.instanceID.idType == IdentifierType.Display)
			{
				// ProudNet 동기화가 먼저 끝나있어야 Instantiate 가 되어 있다.
				if (ident.name == "Character")
				{
					animTarget = target;
				}
				else
				{
					animTarget = target;
					PlayGlowFX(animTarget, false);
				}
			}
			else
			{
				animTarget = target;
				PlayGlowFX(animTarget, false);
			}


			// The same occupancy rule as PlayOnce applies. Without an action-point trait no
			// animation plays.
			bool anyoneInteractingMe = true;

			TraitPropActionPoint apTrait = target.GetComponentInChildren<TraitPropActionPoint>();
			if (apTrait != null)
			{
				anyoneInteractingMe = (apTrait.GetOccupantCount() != 0);

				if (anyoneInteractingMe == false)
				{
					anyoneInteractingMe = ManagerBase<AvatarManager>.Instance.HasAnybodyStandOn(target);
				}
			}


			if (anyoneInteractingMe == false)
			{
				PlayAnim(animTarget);
			}

			// The selection is recorded even when no effect was spawned, so Stop can later turn
			// off its glow.
			selectedTargets.Add(new SelectFXInfo() { target = target, effect = fxTarget });
		}
		//! 선택 VFX를 정지한다.
		//! 대상이 그룹화 된 경우 전체의 선택 VFX를 정지하게 된다.
		public static void Stop(GameObject target)
		{
			if (target == null)
			{
				return;
			}

			// Only the first entry for the target is removed. Any duplicate entries from repeated
			// Play calls stay in the list.
			for (int i = 0; i < selectedTargets.Count; ++i)
			{
				SelectFXInfo curr = selectedTargets[i];
				if (curr.target == target)
				{
					if (curr.effect != null)
					{
						GameObject.Destroy(curr.effect);
					}

					StopGlowFX(curr.target);
					selectedTargets.RemoveAt(i);
					break;
				}
			}
		}

		private static void PlayGlowFX(GameObject fxTarget, bool once)
		{
			// Renderers are searched under the "DRT" child when one exists, otherwise under the
			// object itself.
			GameObject findChild = GOHelper.FindChild(fxTarget, "DRT", true);
			if (findChild != null)
			{
				fxTarget = findChild;
			}
			MeshRenderer[] meshRenderers = fxTarget.GetComponentsInChildren<MeshRenderer>();
			foreach (MeshRenderer meshRenderer in meshRenderers)
			{
				// Renderers on the character layer or marked with TraitIgnoreSelectVFX are
				// skipped. The once flag chooses a single play over continuous play.
				if (meshRenderer.gameObject.layer != LayerDef.character)
				{
					TraitIgnoreSelectVFX ignore = meshRenderer.GetComponent<TraitIgnoreSelectVFX>();
					if (ignore == null && meshRenderer.material != null)
					{
						VFXSelect vfx = GOHelper.GetComponent<VFXSelect>(meshRenderer.gameObject);
						if (once)
						{
							vfx.PlayOnce();
						}
						else
						{
							vfx.Play();
						}
					}
				}
			}

			SkinnedMeshRenderer[] skinnedMeshRenderers = fxTarget.GetComponentsInChildren<SkinnedMeshRenderer>();
			foreach (SkinnedMeshRenderer skinnedMeshRenderer in skinnedMeshRenderers)
			{
				if (skinnedMeshRenderer.gameObject.layer != LayerDef.character)
				{
					TraitIgnoreSelectVFX ignore = skinnedMeshRenderer.GetComponent<TraitIgnoreSelectVFX>();
					if (ignore == null && skinnedMeshRenderer.material != null)
					{
						VFXSelect vfx = GOHelper.GetComponent<VFXSelect>(skinnedMeshRenderer.gameObject);
						if (once)
						{
							vfx.PlayOnce();
						}
						else
						{
							vfx.Play();
						}
					}
				}
			}
		}

		private static void StopGlowFX(GameObject fxTarget)
		{
			GameObject findChild = GOHelper.FindChild(fxTarget, "DRT", true);
			if (findChild != null)
			{
				fxTarget = findChild;
			}
			// Only renderers that already have a VFXSelect are deselected. Layer and ignore-trait
			// checks are not repeated here.
			MeshRenderer[] meshRenderers = fxTarget.GetComponentsInChildren<MeshRenderer>();
			foreach (MeshRenderer meshRenderer in meshRenderers)
			{
				VFXSelect vfx = meshRenderer.GetComponent<VFXSelect>();
				if (vfx != null)
				{
					vfx.DeselectTargetFX();
				}
			}

			SkinnedMeshRenderer[] skinnedMeshRenderers = fxTarget.GetComponentsInChildren<SkinnedMeshRenderer>();
			foreach (SkinnedMeshRenderer skinnedMeshRenderer in skinnedMeshRenderers)
			{
				VFXSelect vfx = skinnedMeshRenderer.GetComponent<VFXSelect>();
				if (vfx != null)
				{
					vfx.DeselectTargetFX();
				}
			}
		}
		// 싱글 터치
		public static void PlayAnim(GameObject fxTarget)
		{
			if (fxTarget == null)
			{
				return;
			}
			// Nothing plays unless the object has a "DRT" child.
			GameObject findChild = GOHelper.FindChild(fxTarget, "DRT", true);
			if (findChild == null)
			{
				return;
			}

			// When the "DRT" child has no Animation, one is added to the child's parent based on
			// the owning Identity's type. Interior, prop and processor types, and any type not
			// listed, get none. PostBox and the first group of types pass true to AddTouchAnim,
			// while buildings, ranches, factories and board-like objects pass false.
			Animation anim = findChild.GetComponent<Animation>();
			if (anim == null)
			{
				Identity ident = fxTarget.GetComponentInParent<Identity>();
				if (ident == null)
				{
					return;
				}

				switch (ident.instanceID.idType)
				{
				case IdentifierType.PrepareBuilding:
				case IdentifierType.HouseInterior:
				case IdentifierType.ShopInterior:
				case IdentifierType.BuildingInterior:
				case IdentifierType.AquariumInterior:
				case IdentifierType.BeautyShopInterior:
				case IdentifierType.Prop:
				case IdentifierType.Processor:
					break;
				case IdentifierType.Package:
				case IdentifierType.PackageAdvert:
				case IdentifierType.Posy:
				case IdentifierType.PosyAdvert:
				case IdentifierType.NamePlate:
				case IdentifierType.Tree:
				case IdentifierType.Site:
				case IdentifierType.Shellfish:
				case IdentifierType.Farm:
				case IdentifierType.FieldDeco:
				case IdentifierType.Letter:
				case IdentifierType.LetterAdvert:
				case IdentifierType.SpecialtyMaker:	// 단일 게시판일 경우, 이쪽을 처리해야함. (Identity는 부모에 있음)
					anim = ResourceHelper.AddTouchAnim(findChild.transform.parent.gameObject, true);
					break;
				case IdentifierType.House:
				case IdentifierType.Shop:
				case IdentifierType.SlotBuilding:
				case IdentifierType.WareHouse:
				case IdentifierType.Aquarium:
				case IdentifierType.BeautyShop:
				case IdentifierType.Ranch:
				case IdentifierType.Factory:
					anim = ResourceHelper.AddTouchAnim(findChild.transform.parent.gameObject, false);
					break;
				case IdentifierType.Furniture:
					anim = ResourceHelper.AddTouchIndoorAnim(findChild.transform.parent.gameObject);
					break;
				case IdentifierType.HotAirBallon:
				case IdentifierType.OrderBoard:
				case IdentifierType.BingoBoard:
				case IdentifierType.RoadShop:
				case IdentifierType.Roulette:
				case IdentifierType.Talktree:
				case IdentifierType.FishGuidebook:
				case IdentifierType.Gacha:
				case IdentifierType.DeliveryPot:
				case IdentifierType.Laboratory:
					anim = ResourceHelper.AddTouchAnim(findChild.transform.parent.gameObject, false);
					break;
				case IdentifierType.PostBox:
					anim = ResourceHelper.AddTouchAnim(findChild.transform.parent.gameObject, true);
					break;
				}
			}

			if (anim != null)
			{
				// Plays the "SelectTarget_Focus" clip on the existing or newly added Animation.
				anim.Play("SelectTarget_Focus");
			}
		}
	}
}
