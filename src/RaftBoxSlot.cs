/*
 * Shows one raft box in one of three child views. InActive is used when there is no box and shows
 * the level at which boxes next unlock. Closed is used for a finished box or any box with a
 * helper, and shows that helper's profile thumbnail. Active is used for an open box awaiting items
 * and shows the item icon, the owned/required count and the rewards. UpdateSlot caches the box,
 * column, rewards, hasEnoughStuffs and lastSeedRefId on the component. OnClickSlot routes clicks
 * to the parent RaftWidget based on town, box state and helper.
 */
using UnityEngine;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using Color = UnityEngine.Color;

public class RaftBoxSlot : MonoBehaviour {
	public RaftBox box;
	public RaftColumn column;
	
	/// <summary>
	/// Filled only in the Active view: reward for delivering the column's full item count.
	/// </summary>
	public int unitRewardCoin = 0;
	public int unitRewardExp = 0;
	
	public bool hasEnoughStuffs = false;
	
	/// <summary>
	/// Non-zero only when delivering would spend every unit of a crop that is no longer growing on
	/// the farm.
	/// </summary>
	public int lastSeedRefId = 0;
	
	public void UpdateSlot(RaftBox box) {
		this.box = box;
		if(box == null) {
			transform.Find("InActive").gameObject.SetActive(true);
			transform.Find("Active").gameObject.SetActive(false);
			transform.Find("Closed").gameObject.SetActive(false);
			int lv = 0;
			// Takes the first record, in iteration order, whose Lv exceeds the avatar level. With
			// records iterated as 10, 20, 30, avatar level 15 gives 20.
			foreach(KeyValuePair<int, RaftOrderLevel> item in BlueprintStorage.Instance.Tables.RaftOrderLevel.Records) {
				if(item.Value.Lv > ManagerBase<DataManager>.Instance.GetMyAvatar().Level) {
					lv = item.Value.Lv;
					break;
				}
			}
			// When no record is above the avatar level, falls back to the last record iterated.
			// With records 10, 20, 30 and avatar level 35, this gives 30.
			if(lv == 0) {
				foreach(KeyValuePair<int, RaftOrderLevel> item in BlueprintStorage.Instance.Tables.RaftOrderLevel.Records) {
					lv = item.Value.Lv;
				}
			}
			transform.Find("InActive/Lv").GetComponent<UILabel>().text = StringUtil.GetLevel(lv);
		}
		else {
			if(box.BoxState == RaftBoxState.Closed) {
				transform.Find("Active").gameObject.SetActive(false);
				transform.Find("InActive").gameObject.SetActive(false);
				transform.Find("Closed").gameObject.SetActive(true);
				// A closed box without a helper shows a plain check. With a helper, it shows the
				// helper's picture with a check.
				transform.Find("Closed/Checked").gameObject.SetActive(box.HelperId == 0);
				transform.Find("Closed/Helper").gameObject.SetActive(box.HelperId != 0);
				transform.Find("Closed/Helper/Check").gameObject.SetActive(box.HelperId != 0);
				transform.Find("Closed/Helper/Help").gameObject.SetActive(false);
				if(box.HelperId != 0) {
					// A blank placeholder is shown first. The download replaces it only if a
					// texture arrives.
					transform.Find("Closed/Helper").GetComponent<UITexture>().mainTexture = ResourceHelper.GetMiscTexture("BlankProfile");
					GameManager.Tools.DownloadProfileThumbnail(box.HelperId, GOAction<Texture2D>.New(gameObject)
					                                           .OnLive((Texture2D a) => {
						if(a != null) {
							transform.Find("Closed/Helper").GetComponent<UITexture>().mainTexture = a;
						}
					}));
				}
			}
			else {
				// An open box that has a helper also uses the Closed view, but shows the Help mark
				// instead of the check.
				if(box.HelperId != 0) {
					transform.Find("Active").gameObject.SetActive(false);
					transform.Find("InActive").gameObject.SetActive(false);
					transform.Find("Closed").gameObject.SetActive(true);
					transform.Find("Closed/Checked").gameObject.SetActive(false);
					transform.Find("Closed/Helper").gameObject.SetActive(true);
					transform.Find("Closed/Helper/Check").gameObject.SetActive(false);
					transform.Find("Closed/Helper/Help").gameObject.SetActive(true);
					transform.Find("Closed/Helper").GetComponent<UITexture>().mainTexture = ResourceHelper.GetMiscTexture("BlankProfile");
					GameManager.Tools.DownloadProfileThumbnail(box.HelperId, GOAction<Texture2D>.New(gameObject)
					                                           .OnLive((Texture2D a) => {
						if(a != null) {
							transform.Find("Closed/Helper").GetComponent<UITexture>().mainTexture = a;
						}
					}));
				}
				else {
					column = ManagerBase<DataManager>.Instance.GetRaft().Columns.Find ((RaftColumn obj) => {
						// The column is matched by the last decimal digit of the box number; for
						// example, BoxNo 23 selects ColumnNo 3.
						return obj.ColumnNo == box.BoxNo % 10;
					});
					transform.Find("Active").gameObject.SetActive(true);
					transform.Find("InActive").gameObject.SetActive(false);
					transform.Find("Closed").gameObject.SetActive(false);
					transform.Find("Active/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetStuffIconTextureById(column.ItemRef);
					transform.Find("Active/Help").gameObject.SetActive(box.HelpState == RaftBoxHelpState.NeedHelp);
					
					{
						Stuff stuff = BlueprintStorage.Instance.Tables.Stuff[column.ItemRef];
						// Rewards scale with the required count; for example, RaftCoin 5 and
						// ItemCount 4 give 20 coins.
						unitRewardCoin = stuff.RaftCoin * column.ItemCount;
						unitRewardExp = stuff.RaftExp * column.ItemCount;
					}
					
					
					
					// Looks in stuff storage first and falls back to seed storage only when
					// nothing is found there.
					int haveCount = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage.FindItemByRefID(column.ItemRef);
					if (haveCount <= 0) {
						haveCount = ManagerBase<DataManager>.Instance.GetMyAvatar().SeedStorage.FindItemByRefID(column.ItemRef);
					}
					hasEnoughStuffs = haveCount >= column.ItemCount;
					// Shown as "held/required", white when enough and red otherwise; for example,
					// "3/4" is red.
					transform.Find("Active/Count").GetComponent<UILabel>().text = string.Format("{0}/{1}", haveCount, column.ItemCount);
					
					transform.Find("Active/Count").GetComponent<UILabel>().color = hasEnoughStuffs ? Color.white : Color.red;
					
					// Exact equality means delivery would use up all units held, and the crop
					// check limits this to items that are crops and are not on the farm now.
					if (haveCount == column.ItemCount && BlueprintStorage.Instance.Tables.Crop.Records.ContainsKey(column.ItemRef) && !ManagerBase<FarmManager>.Instance.IsExistCrop(column.ItemRef)) {
						lastSeedRefId = column.ItemRef;
					} else {
						lastSeedRefId = 0;
					}
					
				}
			}
		}
	}
	
	
	public void OnClickSlot() {
		// Does nothing outside a RaftWidget or while that widget's buttons are locked.
		RaftWidget raft = GetComponentInParent<RaftWidget>();
		if (raft == null) {
			return;
		}
		if (raft.btnLock) {
			return;
		}
		// In another player's town, only boxes asking for help respond. The others show an
		// owner-only alert.
		if (ManagerBase<DataManager>.Instance.IsInMyTown() == false) {
			if (box.HelpState == RaftBoxHelpState.None) {
				ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Info,"ShippingTooltip_TownOwnersBox");
				return;
			}
		}

		
		// In another player's town, a box that already has a helper ignores clicks.
		if (ManagerBase<DataManager>.Instance.IsInMyTown() == false) {
			if (box.HelperId != 0) {
				return;
			}
		}
		
		
		
		
		// Routing order: a closed box with a helper opens the supported-box flow. In the player's
		// own town, an open box with a helper opens the help-close flow. Any other box opens
		// normally in the player's own town, or elsewhere only when it needs help.
		if(box.BoxState == RaftBoxState.Closed && box.HelperId != 0) {
			GetComponentInParent<RaftWidget>().OnClickSupportedBox(gameObject);
		}
		else if(ManagerBase<DataManager>.Instance.IsInMyTown() && box.BoxState == RaftBoxState.Opened && box.HelperId != 0) {
			GetComponentInParent<RaftWidget>().OnClickHelpClose(gameObject);
		}
		else {
			if(ManagerBase<DataManager>.Instance.IsInMyTown() || box.HelpState == RaftBoxHelpState.NeedHelp) {
				GetComponentInParent<RaftWidget>().OnClickBox(gameObject);
			}
		}
	}
}
