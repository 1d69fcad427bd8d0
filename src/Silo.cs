/*
 * Shows a bird over the silo when the player's stuff storage holds all three materials for the
 * next warehouse grade. It disables itself outside town scenes. Update acts only while the town is
 * active and outdoors. In the player's own town it re-resolves the next warehouse when the current
 * one changes, then re-checks materials whenever the stuff storage changed after the last applied
 * mark. In any other town the bird is removed. OnEnable pre-fills the next warehouse and OnDisable
 * removes the bird.
 */
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;
using System;

public class Silo : MonoBehaviour, EventListener
{
	private CueBirdNest birdNest;
	/// <summary>
	/// Starts at DateTime(0) so the first storage timestamp compares later and triggers a check.
	/// </summary>
	private DateTime lastUpdate = new DateTime(0);
	private QuavaRix.Blueprint.WareHouse curStorageRef;
	private QuavaRix.Blueprint.WareHouse nextStorageRef;

	void Awake()
	{
		if (GameManager.IsTownScene() == false)
		{
			this.enabled = false;
			return;
		}
	}

	void Start()
	{
		this.birdNest = this.GetComponent<CueBirdNest>();
		ManagerBase<WorldEventManager>.Instance.AddEventListener(this);
	}

	void OnDestroy()
	{
		ManagerBase<WorldEventManager>.Instance.RemoveEventListener(this);
	}

	void OnEnable()
	{
		// Resolved on enable and again in Update when the warehouse changes; a WareHouseRef of 0
		// leaves it null, and then no mark is shown.
		if (this.nextStorageRef == null)
		{
			int currRefId = ManagerBase<DataManager>.Instance.GetMyAvatar().SeedStorage.WareHouseRef;
			if (currRefId != 0)
			{
				int currGrade = BlueprintStorage.Instance.Tables.WareHouse [currRefId].Grade;
				this.nextStorageRef = BlueprintStorage.Instance.GetNextWarehouse (true, currGrade);
			}
		}
	}
	
	void OnDisable()
	{
		this.birdNest.DisappearBird();
	}

	void Update()
	{
		if (GameManager.IsTownActive() == false)
			return;

		if (GameManager.CurrentScene != SceneType.Outdoor)
			return;

		bool showMark = false;
		if (ManagerBase<DataManager>.Instance.IsInMyTown() == true)
		{
			MyAvatarData avatar = ManagerBase<DataManager>.Instance.GetMyAvatar();
			int currRefId = avatar.SeedStorage.WareHouseRef;
			QuavaRix.Blueprint.WareHouse currStorage = (currRefId != 0) ? BlueprintStorage.Instance.Tables.WareHouse [currRefId] : null;
			if (currStorage != this.curStorageRef)
			{
				this.curStorageRef = currStorage;
				this.nextStorageRef = (currStorage != null) ? BlueprintStorage.Instance.GetNextWarehouse (true, currStorage.Grade) : null;
				// Resetting to DateTime(0) forces a material re-check against the new warehouse on
				// this same frame.
				this.lastUpdate = new DateTime(0);
			}
			if (avatar.StuffStorage.ChangedAt > this.lastUpdate)
			{
				if (this.nextStorageRef != null)
				{
					// 재료가 충족되었는지 보고 말풍선 띄우기
					showMark = avatar.StuffStorage.HasItem (this.nextStorageRef.Material1.ItemRef, this.nextStorageRef.Material1.Count)
						&& avatar.StuffStorage.HasItem (this.nextStorageRef.Material2.ItemRef, this.nextStorageRef.Material2.Count)
						&& avatar.StuffStorage.HasItem (this.nextStorageRef.Material3.ItemRef, this.nextStorageRef.Material3.Count);
				}

				// lastUpdate advances only when the mark was applied, so a missing NestPoint makes
				// the check repeat every frame.
				bool change = this.UpdateActionMark(showMark);
				if (change == true)
				{
					this.lastUpdate = avatar.StuffStorage.ChangedAt;
				}
			}
		}
		else
		{
			this.UpdateActionMark(showMark);
		}
	}

	public bool OnMessage(EventBase msg)
	{
		if (msg is WorldEvent)
		{
			E_WORLD_EVENT type = (E_WORLD_EVENT)msg.MsgType;

			if (type == E_WORLD_EVENT.TOWN_CONFIGURED)
			{
			}
		}
		return false;
	}

	private bool UpdateActionMark(bool show)
	{
		// Already being in the requested state counts as success. The only failure is showing with
		// no NestPoint child.
		if (this.birdNest.HasBird() == show)
			return true;

		bool ret = true;
		
		if (show == true)
		{
			GameObject nest = GOHelper.FindChild(this.gameObject, "NestPoint");
			if (nest != null)
			{
				this.birdNest.AppearBird(nest.transform);
			}
			else
			{
				ret = false;
			}
		}
		else
		{
			this.birdNest.DisappearBird();
		}

		return ret;
	}
}
