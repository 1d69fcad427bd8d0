/*
 * Animates the unbroken pot's props, with one paper and one dragon per Boat blueprint record at
 * list position record key minus one; key 1 uses papers[0] and dragons[0]. UpdateState is called
 * by the pot with the avatar and dirty reasons, and it refreshes every paper and dragon. After
 * that, Update polls the stuff and seed storage ChangedAt stamps and refreshes only the papers
 * when either stamp moves. Papers and dragons are hidden on Awake and OnDisable.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;

public class DeliveryPotUnbroken : MonoBehaviour
{
	public List<Transform> papers;
	public List<Transform> dragons;

	/// <summary>
	/// Null until the first UpdateState call, and Update does nothing before then.
	/// </summary>
	MyAvatarData avatarData;
	DateTime lastStuffChangedAt;
	DateTime lastSeedChangedAt;

	void Awake()
	{
		HideProp();
	}

	void OnDisable()
	{
		HideProp();
	}

	void HideProp()
	{
		papers.ForEach(delegate(Transform a) { a.gameObject.SetActive(false); });
		dragons.ForEach(delegate(Transform a) { a.gameObject.SetActive(false); });
	}

	void SaveStorageTimestamp()
	{
		if(avatarData != null)
		{
			lastStuffChangedAt = avatarData.StuffStorage.ChangedAt;
			lastSeedChangedAt = avatarData.SeedStorage.ChangedAt;
		}
	}

	void Update()
	{
		if(avatarData == null)
			return;

		if(!GameManager.IsTownActive())
			return;

		if(GameManager.CurrentScene != SceneType.Outdoor)
			return;

		if(!ManagerBase<DataManager>.Instance.IsInMyTown())
			return;

		if(avatarData.StuffStorage.ChangedAt != lastStuffChangedAt || avatarData.SeedStorage.ChangedAt != lastSeedChangedAt)
		{
			foreach(KeyValuePair<int, QuavaRix.Blueprint.Boat> pair in BlueprintStorage.Instance.Tables.Boat.Records)
			{
				int index = pair.Key - 1;
				BoatData data = ManagerBase<DataManager>.Instance.GetBoatData(pair.Value.ID);
				UpdatePaper(index, data);
			}
			SaveStorageTimestamp();
		}
	}

	void UpdatePaper(int index, BoatData data)
	{
		Transform theTransform = papers[index];

		if(data != null)
		{
			theTransform.gameObject.SetActive(true);

			Animation anime = theTransform.GetComponent<Animation>();
			bool show = false;
			// In the own town, the paper animates for a SupplyDone boat unless some closed box
			// lacks enough items in storage; a null or empty box list leaves it animating.
			if(ManagerBase<DataManager>.Instance.IsInMyTown())
			{
				if(data.BoatState == BoatState.SupplyDone)
				{
					show = true;
					if(data.BoxList != null)
					{
						foreach(var d in data.BoxList)
						{
							if(d.BoxState == BoatBoxState.Closed && !DataHelper.IsEnoughOrder(avatarData.SeedStorage, avatarData.StuffStorage, d.ItemRef, (int)d.ItemCount))
							{
								show = false;
								break;
							}
						}
					}
				}
			}
			else
			{
				// Elsewhere, it animates only when a town is loaded, the boat is SupplyDone, and
				// some closed box needs help, has no helper yet and can be filled from the
				// avatar's storage.
				if(ManagerBase<DataManager>.Instance.GetTown().ID != -1 && data.BoatState == BoatState.SupplyDone)
				{
					if(data.BoxList != null)
					{
						foreach(var d in data.BoxList)
						{
							if(d.BoxState == BoatBoxState.Closed && d.HelpState == BoatBoxHelpState.NeedHelp && d.HelperId == 0 &&
								DataHelper.IsEnoughOrder(avatarData.SeedStorage, avatarData.StuffStorage, d.ItemRef, (int)d.ItemCount))
							{
								show = true;
								break;
							}
						}
					}
				}
			}

			if(show)
			{
				// Avoids restarting an animation that is already running.
				if(!anime.isPlaying)
				{
					anime.Play();
				}
			}
			else
			{
				anime.Stop();
			}
		}
		else
		{
			theTransform.gameObject.SetActive(false);
		}
	}

	public void UpdateState(MyAvatarData avatarData, DeliveryPotDirtyReason dirtyReason)
	{
		this.avatarData = avatarData;

		foreach(KeyValuePair<int, QuavaRix.Blueprint.Boat> pair in BlueprintStorage.Instance.Tables.Boat.Records)
		{
			int index = pair.Key - 1;
			BoatData data = ManagerBase<DataManager>.Instance.GetBoatData(pair.Value.ID);
			UpdatePaper(index, data);
			// Recording the stamps here keeps the next Update from repeating the paper refresh
			// just done.
			SaveStorageTimestamp();
			UpdateDragonState(index, dirtyReason, data);
		}
	}

	void UpdateDragonState(int index, DeliveryPotDirtyReason dirtyReason, BoatData data)
	{
		Transform dragon = dragons[index];

		if(data != null)
		{
			// DragonCall or a SupplyDone boat starts the delivery flight from the boat's times,
			// then clears the skip flag so it is passed only once.
			if((dirtyReason & DeliveryPotDirtyReason.DragonCall) != 0)
			{
				GOHelper.GetComponent<DeliveryDragon>(dragon.gameObject).PlayDelivering(data.DepartAt, data.RewardAt, data.CoolTimeSkipped);
				data.CoolTimeSkipped = false;
			}
			else if(data.BoatState == BoatState.SupplyDone)
			{
				GOHelper.GetComponent<DeliveryDragon>(dragon.gameObject).PlayDelivering(data.DepartAt, data.RewardAt, data.CoolTimeSkipped);
				data.CoolTimeSkipped = false;
			}
			else if(!dragon.gameObject.activeSelf)
			{
				// An inactive dragon idles after a scene change, which takes precedence over
				// LevelUp or DragonAdd, both of which play the arrival.
				if((dirtyReason & DeliveryPotDirtyReason.SceneChanged) != 0)
				{
					GOHelper.GetComponent<DeliveryDragon>(dragon.gameObject).PlayIdle();
				}
				else if((dirtyReason & (DeliveryPotDirtyReason.LevelUp | DeliveryPotDirtyReason.DragonAdd)) != 0)
				{
					GOHelper.GetComponent<DeliveryDragon>(dragon.gameObject).PlayArrive();
				}
			}
		}
		else
		{
			GOHelper.GetComponent<DeliveryDragon>(dragon.gameObject).Hide();
		}
	}
}
