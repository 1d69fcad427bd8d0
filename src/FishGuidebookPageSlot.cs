/*
 * Fills one guidebook paper. The front side shows a fish's three size-grade rewards, best record,
 * stars and coin rates; the back side shows its name, icon, rarity, habitat and fishing floats, or
 * a locked or blank view. UpdatePage is called once per side and draws reward cells through
 * UpdateRewardSlot, looking up grade rows through FindFishGrade and float rows through
 * UpdateFloatSlot. The front call keeps the fish's record in frontData, which
 * OnClickFrontCollectReward reads to claim rewards, so a front UpdatePage must come before a
 * collect click.
 */
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
using Fish = QuavaRix.Blueprint.Fish;

public class FishGuidebookPageSlot : MonoBehaviour
{
	public int frontRef;

	public int backRef;

	/// <summary>
	/// Record of the front fish, kept so a reward click knows which fish to claim for.
	/// </summary>
	private FishGuidebookWidget.GuidebookRecord frontData;

	/// <summary>
	/// Each side is a child named after the enum value, holding a "Page" label and a "Content"
	/// object. A fish with a null fishGuidebook is known to the blueprint but not caught yet, so
	/// the locked "Inactive" view is shown.
	/// </summary>
	public void UpdatePage(TPageView.PageSides side, int pageNumber, Fish fishRef, FishBookItem fishGuidebook)
	{
		Transform transform = base.transform.Find(side.ToString());
		transform.Find("Page").GetComponent<UILabel>().text = pageNumber.ToString();
		// Both null marks a filler paper at the start or end of the book, where only the page
		// number stays visible.
		if (fishRef == null && fishGuidebook == null)
		{
			transform.Find("Content").gameObject.SetActive(false);
			return;
		}
		if (side == TPageView.PageSides.Front)
		{
			frontRef = fishRef.ID;
			frontData = new FishGuidebookWidget.GuidebookRecord
			{
				fishRef = fishRef,
				data = fishGuidebook
			};
			Transform content = transform.Find("Content");
			if (fishGuidebook == null)
			{
				content.Find("Active").gameObject.SetActive(false);
				content.Find("Inactive").gameObject.SetActive(true);
				Transform rewardGrid = content.Find("Reward/Grid");
				// An uncaught fish still lists each grade's crystal reward, drawn with size 0 and
				// unclaimed, so every cell takes its "Off" look.
				UpdateRewardSlot(rewardGrid.Find("1"), 0f, FindFishGrade(fishRef.ID, 1).CrystalReward, false);
				UpdateRewardSlot(rewardGrid.Find("2"), 0f, FindFishGrade(fishRef.ID, 2).CrystalReward, false);
				UpdateRewardSlot(rewardGrid.Find("3"), 0f, FindFishGrade(fishRef.ID, 3).CrystalReward, false);
			}
			else
			{
				content.Find("Active").gameObject.SetActive(true);
				content.Find("Inactive").gameObject.SetActive(false);
				Transform rewardGrid = content.Find("Reward/Grid");
				UpdateRewardSlot(rewardGrid.Find("1"), fishGuidebook.SizeGrade1, FindFishGrade(fishRef.ID, 1).CrystalReward, fishGuidebook.RewardGrade1);
				UpdateRewardSlot(rewardGrid.Find("2"), fishGuidebook.SizeGrade2, FindFishGrade(fishRef.ID, 2).CrystalReward, fishGuidebook.RewardGrade2);
				UpdateRewardSlot(rewardGrid.Find("3"), fishGuidebook.SizeGrade3, FindFishGrade(fishRef.ID, 3).CrystalReward, fishGuidebook.RewardGrade3);
				// The best record is the largest of the three grade sizes, scaled by 1/1000 for
				// display: sizes 0, 1250 and 0 give GetWeight(1.25).
				float f = Mathf.Max(fishGuidebook.SizeGrade1, Mathf.Max(fishGuidebook.SizeGrade2, fishGuidebook.SizeGrade3));
				content.Find("Active/Record/Value").GetComponent<UILabel>().text = StringUtil.GetWeight(f / 1000f);
				// Stars follow the highest grade with a nonzero size, not the number of grades
				// reached. SizeGrade3 alone lights all three, and a caught fish with no sizes
				// still shows one star.
				if (fishGuidebook.SizeGrade3 != 0)
				{
					content.Find("Active/Record/Star/1").gameObject.SetActive(true);
					content.Find("Active/Record/Star/2").gameObject.SetActive(true);
					content.Find("Active/Record/Star/3").gameObject.SetActive(true);
				}
				else if (fishGuidebook.SizeGrade2 != 0)
				{
					content.Find("Active/Record/Star/1").gameObject.SetActive(true);
					content.Find("Active/Record/Star/2").gameObject.SetActive(true);
					content.Find("Active/Record/Star/3").gameObject.SetActive(false);
				}
				else
				{
					content.Find("Active/Record/Star/1").gameObject.SetActive(true);
					content.Find("Active/Record/Star/2").gameObject.SetActive(false);
					content.Find("Active/Record/Star/3").gameObject.SetActive(false);
				}
				FishGrade fishGrade = FindFishGrade(fishRef.ID, 1);
				// Value1 is the grade 1 coin rate and Value2 the grade 3 rate, CoinPerTime times
				// 60 with one decimal. CoinPerTime 0.5 gives "30.0 / " plus the hour text, and a
				// missing grade row gives 0.0.
				content.Find("Active/Fee/Value1").GetComponent<UILabel>().text = string.Format("{0:0.0} / {1}", (fishGrade != null) ? (fishGrade.CoinPerTime * 60f) : 0f, StringUtil.GetUIString("Time_Hour"));
				fishGrade = FindFishGrade(fishRef.ID, 3);
				content.Find("Active/Fee/Value2").GetComponent<UILabel>().text = string.Format("{0:0.0} / {1}", (fishGrade != null) ? (fishGrade.CoinPerTime * 60f) : 0f, StringUtil.GetUIString("Time_Hour"));
			}
		}
		else
		{
			backRef = fishRef.ID;
			Transform content = transform.Find("Content");
			if (fishGuidebook == null)
			{
				content.Find("Active").gameObject.SetActive(false);
				content.Find("Inactive").gameObject.SetActive(true);
				content.Find("Name").GetComponent<UILabel>().text = fishRef.L10N().ExtName;
			}
			else
			{
				content.Find("Inactive").gameObject.SetActive(false);
				content.Find("Active").gameObject.SetActive(true);
				content.Find("Name").GetComponent<UILabel>().text = fishRef.L10N().ExtName;
				content.Find("Active/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetFishIconTexture(fishRef.Name);
				content.Find("Active/Rarity/Value").GetComponent<UILabel>().text = StringUtil.GetUIString("FGB_Rarity" + fishRef.FishRarity);
				content.Find("Active/Habitat/Value").GetComponent<UILabel>().text = StringUtil.GetUIString("FGB_Habitat" + fishRef.Habitat);
			}
			Transform floats = content.Find("Float");
			if (fishRef == null)
			{
				floats.gameObject.SetActive(false);
				return;
			}
			floats.gameObject.SetActive(true);
			// All three floats go into children "1" to "3" of the same "Child" grid, and
			// repositionNow makes the grid lay them out again.
			UpdateFloatSlot(floats.Find("Child"), 1, fishRef.FishingFloatIcon1);
			UpdateFloatSlot(floats.Find("Child"), 2, fishRef.FishingFloatIcon2);
			UpdateFloatSlot(floats.Find("Child"), 3, fishRef.FishingFloatIcon3);
			floats.Find("Child").GetComponent<UIGrid>().repositionNow = true;
		}
	}

	/// <summary>
	/// Scans the whole grade table and returns the first row for this fish and grade, or null when
	/// none matches.
	/// </summary>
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

	/// <summary>
	/// A cell shows "Off" only while its grade has no size and its reward is unclaimed. In the "On"
	/// look, a claimed reward shows only the check mark, and an unclaimed one shows the quantity,
	/// its icon and the present. The quantity is written into whichever child is shown, so both
	/// "On" and "Off" need a "Qty/Value" label.
	/// </summary>
	private void UpdateRewardSlot(Transform slot, float fishSize, int rewardQty, bool rewardDone)
	{
		Transform shown;
		Transform hidden;
		if (fishSize == 0f && !rewardDone)
		{
			shown = slot.Find("Off");
			hidden = slot.Find("On");
		}
		else
		{
			shown = slot.Find("On");
			hidden = slot.Find("Off");
			shown.Find("Qty/Check").gameObject.SetActive(rewardDone);
			shown.Find("Qty/Value").gameObject.SetActive(!rewardDone);
			shown.Find("Qty/Icon").gameObject.SetActive(!rewardDone);
			shown.Find("Qty/Present").gameObject.SetActive(!rewardDone);
		}
		shown.gameObject.SetActive(true);
		hidden.gameObject.SetActive(false);
		if (!rewardDone)
		{
			shown.Find("Qty/Value").GetComponent<UILabel>().text = rewardQty.ToString();
		}
	}

	/// <summary>
	/// Shows, as an item, the key of the first float row whose Grade equals the fish's float value.
	/// If no row matches, the slot is left unchanged. Slot 1 is drawn at 1.4 scale.
	/// </summary>
	private void UpdateFloatSlot(Transform grid, int index, int fishingFloatIcon)
	{
		Transform transform = grid.Find(index.ToString());
		foreach (KeyValuePair<int, FishingFloat> record in BlueprintStorage.Instance.Tables.FishingFloat.Records)
		{
			if (record.Value.Grade == fishingFloatIcon)
			{
				transform.Find("Icon").GetComponent<TItemView>().SetItem(0, 0, 0, new RewardItem
				{
					ItemRef = record.Key
				}, null, null, null, null, null);
				transform.transform.localScale = ((index != 1) ? new Vector3(1f, 1f, 1f) : new Vector3(1.4f, 1.4f, 1f));
				break;
			}
		}
	}

	/// <summary>
	/// Works only in the player's own town. The cell's name, "1" to "3", is parsed as the grade to
	/// claim. The claim is sent only while the "On" quantity is visible, meaning the grade is
	/// reached and unclaimed. The cell then turns "Off" without waiting for a reply.
	/// </summary>
	public void OnClickFrontCollectReward(GameObject slot)
	{
		if (ManagerBase<DataManager>.Instance.IsInMyTown())
		{
			short index = short.Parse(slot.name);
			if (slot.transform.FindChild("On/Qty/Value").gameObject.activeInHierarchy)
			{
				NetworkHelper.SendFishGuideBookRewardCollect(frontData.fishRef.ID, index, GUIUtil.UIWorldToUIScreenPoint(slot.transform.position));
				slot.transform.Find("Off").gameObject.SetActive(true);
				slot.transform.Find("On").gameObject.SetActive(false);
			}
		}
	}
}
