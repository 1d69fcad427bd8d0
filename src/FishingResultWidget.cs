/*
 * Shows one catch from fishRefID, fishGrade and fishSize, or an empty view when fishRefID is 0.
 * Outside pond mode it fills in guidebook badges, size, coin rate, stars, fillet count and
 * aquarium button state; pond mode hides those parts. Both modes then draw progress toward the
 * next fishing grade. The buttons send aquarium or fillet requests or open the guidebook at this
 * fish. The fillet handler recomputes the same count the label shows.
 */
using QuavaRix;
using QuavaRix.Blueprint;
using System.Collections.Generic;
using UnityEngine;
using Fish = QuavaRix.Blueprint.Fish;
using Aquarium = QuavaRix.Blueprint.Aquarium;

public class FishingResultWidget : PopupBaseType1
{
	public short fishGrade;

	public int fishRefID;

	public int fishSize;

	public bool pondMode;

	protected override void Start()
	{
		SetupViewTransform(base.transform.Find("Child"));
	}

	protected override void OnUpdateView()
	{
		Transform viewTransform = this.viewTransform;
		if (fishRefID == 0)
		{
			viewTransform.Find("Empty").gameObject.SetActive(true);
			viewTransform.Find("FishInfo").gameObject.SetActive(false);
			viewTransform.Find("Button").gameObject.SetActive(false);
			return;
		}
		viewTransform.Find("Empty").gameObject.SetActive(false);
		viewTransform.Find("FishInfo").gameObject.SetActive(true);
		viewTransform.Find("Button").gameObject.SetActive(true);
		Fish fish = BlueprintStorage.Instance.Tables.Fish[fishRefID];
		viewTransform.Find("FishInfo/Name").GetComponent<UILabel>().text = fish.L10N().ExtName;
		viewTransform.Find("FishInfo/Fish").GetComponent<UITexture>().mainTexture = ResourceHelper.GetFishIconTexture(fish.Name);
		if (!pondMode)
		{
			bool fishGuidebookNewFish = ManagerBase<DataManager>.Instance.GetMyAvatar().FishGuidebookNewFish;
			bool fishGuidebookNewRecord = ManagerBase<DataManager>.Instance.GetMyAvatar().FishGuidebookNewRecord;
			// The guidebook check shows for a new fish or a new record. "NewR" shows only for a
			// new record on a known fish, so the two badges never appear together.
			viewTransform.Find("FishInfo/Guidebook/Checked").gameObject.SetActive(fishGuidebookNewFish || fishGuidebookNewRecord);
			viewTransform.Find("FishInfo/Record/New").gameObject.SetActive(fishGuidebookNewFish);
			viewTransform.Find("FishInfo/Record/NewR").gameObject.SetActive(!fishGuidebookNewFish && fishGuidebookNewRecord);
			viewTransform.Find("FishInfo/Record/Rarity/Value").GetComponent<UILabel>().text = StringUtil.GetUIString("FGB_Rarity" + fish.FishRarity);
			// fishSize is scaled by 1/1000, so 1250 gives GetWeight(1.25).
			viewTransform.Find("FishInfo/Record/Size").GetComponent<UILabel>().text = StringUtil.GetWeight((float)fishSize / 1000f);
			FishGrade fishGrade = FindFishGrade(fishRefID, this.fishGrade);
			// The "0.#" format drops a trailing zero, so CoinPerTime 0.5 shows "30 / " plus the
			// hour text.
			viewTransform.Find("FishInfo/Record/Fee/Value").GetComponent<UILabel>().text = string.Format("{0:0.#} / {1}", (fishGrade != null) ? (fishGrade.CoinPerTime * 60f) : 0f, StringUtil.GetUIString("Time_Hour"));
			Transform transform = viewTransform.Find("FishInfo/Record/Rate/Star");
			// A grade outside 1 to 3 leaves the stars as they were.
			if (this.fishGrade == 1)
			{
				transform.Find("0/on").gameObject.SetActive(true);
				transform.Find("1/on").gameObject.SetActive(false);
				transform.Find("2/on").gameObject.SetActive(false);
			}
			else if (this.fishGrade == 2)
			{
				transform.Find("0/on").gameObject.SetActive(true);
				transform.Find("1/on").gameObject.SetActive(true);
				transform.Find("2/on").gameObject.SetActive(false);
			}
			else if (this.fishGrade == 3)
			{
				transform.Find("0/on").gameObject.SetActive(true);
				transform.Find("1/on").gameObject.SetActive(true);
				transform.Find("2/on").gameObject.SetActive(true);
			}
			transform.GetComponent<UIGrid>().Reposition();
			// Each stuff reward row of the grade counts as one fillet; a missing grade row gives
			// 0.
			short filletCount = (fishGrade != null) ? fishGrade.StuffReward.Count : (short)0;
			Transform filletLabel = viewTransform.Find("Button/FilletButton/Label");
			filletLabel.GetComponent<UILabel>().text = StringUtil.GetUIString("BTN_FishFillet") + " " + filletCount;
			Transform aquariumButton = viewTransform.Find("Button/AquariumButton");
			AquariumController aquariumController = ManagerBase<BuildingManager>.Instance.FindAquariumController();
			// The button shows only when an aquarium exists in its normal state, with its icon
			// matching the fish's habitat.
			if (aquariumController != null && aquariumController.GetData().BuildingState == AquariumState.Normal)
			{
				viewTransform.Find("Button/AquariumButton/LV").gameObject.SetActive(false);
				aquariumButton.gameObject.SetActive(true);
				aquariumButton.Find("Icon/River").gameObject.SetActive(fish.Habitat == FishHabitat.River);
				aquariumButton.Find("Icon/Ocean").gameObject.SetActive(fish.Habitat == FishHabitat.Sea);
			}
			else
			{
				int aquariumLevelLimit = 0;
				// The level limit comes from the first aquarium row the enumeration yields. The
				// "LV" hint shows only while the player is below that limit, and the button stays
				// hidden either way.
				foreach (KeyValuePair<int, Aquarium> record in BlueprintStorage.Instance.Tables.Aquarium.Records)
				{
					aquariumLevelLimit = record.Value.LevLimit;
					break;
				}
				if (ManagerBase<DataManager>.Instance.GetMyAvatar().Level < aquariumLevelLimit)
				{
					viewTransform.Find("Button/AquariumButton/LV").gameObject.SetActive(true);
					viewTransform.Find("Button/AquariumButton/LV/Value").GetComponent<UILabel>().text = aquariumLevelLimit.ToString();
				}
				else
				{
					viewTransform.Find("Button/AquariumButton/LV").gameObject.SetActive(false);
				}
				aquariumButton.gameObject.SetActive(false);
			}
		}
		else
		{
			viewTransform.Find("Record/Size").GetComponent<UILabel>().text = StringUtil.GetWeight((float)fishSize / 1000f);
			viewTransform.Find("Button/AquariumButton").gameObject.SetActive(false);
			viewTransform.Find("Button/FilletButton").gameObject.SetActive(false);
			viewTransform.Find("Guidebook").gameObject.SetActive(false);
			viewTransform.Find("Net").gameObject.SetActive(false);
			viewTransform.Find("Record/Rate").gameObject.SetActive(false);
			viewTransform.Find("Record/New").gameObject.SetActive(false);
			viewTransform.Find("Record/New/Label").GetComponent<TLocalizedString>().stringID = "FishingResult_Rankup";
		}
		MyAvatarData myAvatar = ManagerBase<DataManager>.Instance.GetMyAvatar();
		FishingGrade fishingGrade = BlueprintStorage.Instance.Tables.FishingGrade[myAvatar.GetFishingGrade()];
		// The player is at the top grade when no row exists for the next grade number, and then
		// the progress bar is hidden.
		bool isTopGrade = !BlueprintStorage.Instance.Tables.FishingGrade.Records.ContainsKey(fishingGrade.Grade + 1);
		viewTransform.Find("FishInfo/FishingLevel").gameObject.SetActive(!isTopGrade);
		if (!isTopGrade)
		{
			viewTransform.Find("FishInfo/FishingLevel/Label").GetComponent<UILabel>().text = StringUtil.GetUIString("PondFishing_Grade", myAvatar.GetFishingGrade().ToString());
			int gradeProgress = 0;
			if (myAvatar.FishingGrade != null)
			{
				gradeProgress = myAvatar.FishingGrade.Size;
			}
			int goalValue = fishingGrade.GoalValue;
			// Progress is grade size over goal, both shown in thousandths. Size 2500 and goal
			// 10000 fill a quarter of the bar and read "2.5 / " plus GetWeight(10). Missing grade
			// data counts as 0 progress.
			viewTransform.Find("FishInfo/FishingLevel/LevelBar").GetComponent<UIProgressBar>().value = (float)gradeProgress / (float)goalValue;
			viewTransform.Find("FishInfo/FishingLevel/LevelBar/Label").GetComponent<UILabel>().text = string.Format("{0:0.###} / {1}", gradeProgress * 0.001f, StringUtil.GetWeight((float)goalValue * 0.001f));
		}
	}

	private FishGrade FindFishGrade(int refId, short grade)
	{
		foreach (KeyValuePair<int, FishGrade> record in BlueprintStorage.Instance.Tables.FishGrade.Records)
		{
			if (record.Value.FishID == refId && record.Value.Grade == grade)
			{
				return record.Value;
			}
		}
		return null;
	}

	public void OnClickClose()
	{
		if (IsExpanded())
		{
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
		}
	}

	private void OnNavigateBack()
	{
		OnClickClose();
	}

	public void OnClickGuidebook()
	{
		if (IsExpanded())
		{
			ManagerBase<UIManager>.Instance.ChangeToGUIView<FishGuidebookWidget>("Fish Guidebook Widget", GUIViewOption.Default, delegate(FishGuidebookWidget a)
			{
				// The guidebook then opens on this fish's pages if the fish is caught.
				a.UpdateView(fishRefID);
			});
		}
	}

	public void OnClickAquarium()
	{
		if (IsExpanded())
		{
			AquariumController aquariumController = ManagerBase<BuildingManager>.Instance.FindAquariumController();
			if (aquariumController != null)
			{
				// The add request is sent only when an aquarium exists, but the popup closes in
				// both cases.
				NetworkHelper.SendAquariumFishAdd(fishRefID, fishGrade, fishSize);
			}
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
		}
	}

	public void OnClickFillet()
	{
		if (IsExpanded())
		{
			FishGrade fishGrade = FindFishGrade(fishRefID, this.fishGrade);
			short filletCount = (fishGrade != null) ? fishGrade.StuffReward.Count : (short)0;
			StorageStuffData stuffStorage = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage;
			// Free space is capacity minus the stored total. Capacity 100 with 98 stored leaves 2,
			// so a fillet count of 3 shows the storage-full message and sends nothing.
			if (stuffStorage.Capacity - stuffStorage.TotalCount < filletCount)
			{
				ManagerBase<UIManager>.Instance.StorageFull(StuffType.Barn);
			}
			else
			{
				NetworkHelper.SendFishFillet(fishRefID, this.fishGrade, fishSize, filletCount);
				ManagerBase<UIManager>.Instance.ChangeToBasicState();
			}
		}
	}
}
