/*
 * Fills one achievement row from the player's progress record and its blueprint record: icon,
 * gauge, stars, completion mark, title, description and, until completion, a reward panel.
 * UpdateSlot stores both records and hooks the row's frame into the shared scroll view so that
 * dragging it scrolls the list, then redraws. The collect button disables itself and asks the
 * server for the reward; the next redraw sets the button again from the state.
 */
using QuavaRix;
using QuavaRix.Blueprint;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;

public class AchieveSlot : MonoBehaviour
{
	public UILabel timeText;

	private QuavaRix.Achievement achievement;

	private QuavaRix.Blueprint.Achievement achieveRef;

	public void UpdateSlot(QuavaRix.Achievement achieve, UIScrollView scrollView)
	{
		this.achievement = achieve;
		// The blueprint record is looked up by the progress record's AchivementRef and supplies
		// the target count, step and rewards.
		this.achieveRef = BlueprintStorage.Instance.Tables.Achievement[achieve.AchivementRef];
		base.transform.Find("Child/Frame").GetComponent<UIDragScrollView>().scrollView = scrollView;
		this.SetupView();
	}

	private void SetupView()
	{
		base.transform.Find("Child/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetAchievementTexture(this.achieveRef.Name);
		// The gauge fill is progress over target as floats: Value 3 with TargetCount 10 gives 0.3
		// and the text "3 / 10".
		base.transform.Find("Child/Gage").GetComponent<UIProgressBar>().value = (float)this.achievement.Value / (float)this.achieveRef.TargetCount;
		base.transform.Find("Child/Gage/Text").GetComponent<UILabel>().text = string.Format("{0} / {1}", this.achievement.Value, this.achieveRef.TargetCount);
		Transform transform = base.transform.FindChild("Child/RewardView");
		// The reward panel is hidden once the achievement is Complete, and the rest of this block
		// runs only while the panel is shown.
		transform.gameObject.SetActive(this.achievement.State != AchievementState.Complete);
		if (transform.gameObject.activeSelf)
		{
			// The grade mark is hidden first, and only the equipment branch sets a grade on it.
			transform.Find("Item/Grade").gameObject.SetActive(false);
			// At most one item reward is shown, checked in the order equipment, furniture,
			// artifact, stuff, ticket. With none of them set, the item slot is hidden.
			if (this.achieveRef.Equipment != null)
			{
				transform.Find("Item").gameObject.SetActive(true);
				transform.Find("Item").GetComponent<UITexture>().mainTexture = ResourceHelper.GetEquipmentIconTextureById(this.achieveRef.Equipment.ItemRef);
				transform.Find("Item/Count").GetComponent<UILabel>().text = this.achieveRef.Equipment.Count.ToString();
				GUIUtil.SetEquipmentGrade(transform.Find("Item/Grade").GetComponent<UISprite>(), BlueprintStorage.Instance.Tables.Equipment[this.achieveRef.Equipment.ItemRef].Grade);
			}
			else if (this.achieveRef.Furniture != null)
			{
				transform.Find("Item").gameObject.SetActive(true);
				transform.Find("Item").GetComponent<UITexture>().mainTexture = ResourceHelper.GetFurnitureIconTextureById(this.achieveRef.Furniture.ItemRef);
				transform.Find("Item/Count").GetComponent<UILabel>().text = this.achieveRef.Furniture.Count.ToString();
			}
			else if (this.achieveRef.Artifact != null)
			{
				transform.Find("Item").gameObject.SetActive(true);
				transform.Find("Item").GetComponent<UITexture>().mainTexture = ResourceHelper.GetFieldDecoIconTextureById(this.achieveRef.Artifact.ItemRef);
				transform.Find("Item/Count").GetComponent<UILabel>().text = this.achieveRef.Artifact.Count.ToString();
			}
			else if (this.achieveRef.Stuff != null)
			{
				transform.Find("Item").gameObject.SetActive(true);
				transform.Find("Item").GetComponent<UITexture>().mainTexture = ResourceHelper.GetStuffIconTextureById(this.achieveRef.Stuff.ItemRef);
				transform.Find("Item/Count").GetComponent<UILabel>().text = this.achieveRef.Stuff.Count.ToString();
			}
			else if (this.achieveRef.Ticket != null)
			{
				transform.Find("Item").gameObject.SetActive(true);
				transform.Find("Item").GetComponent<UITexture>().mainTexture = ResourceHelper.GetTicketIconTextureById(this.achieveRef.Ticket.ItemRef);
				transform.Find("Item/Count").GetComponent<UILabel>().text = this.achieveRef.Ticket.Count.ToString();
			}
			else
			{
				transform.Find("Item").gameObject.SetActive(false);
			}
			Transform reward = transform.FindChild("Reward");
			// Each currency reward is shown, and its text written, only when its amount is above
			// zero. The table is then repositioned so that the visible entries are laid out again.
			reward.FindChild("Coin").gameObject.SetActive(this.achieveRef.Coin > 0);
			reward.FindChild("Crystal").gameObject.SetActive(this.achieveRef.Crystal > 0);
			reward.FindChild("Exp").gameObject.SetActive(this.achieveRef.Exp > 0);
			reward.FindChild("Heart").gameObject.SetActive(this.achieveRef.Heart > 0);
			if (this.achieveRef.Coin > 0)
			{
				reward.FindChild("Coin/Text").GetComponent<UILabel>().text = this.achieveRef.Coin.ToNumberString();
			}
			if (this.achieveRef.Crystal > 0)
			{
				reward.FindChild("Crystal/Text").GetComponent<UILabel>().text = this.achieveRef.Crystal.ToNumberString();
			}
			if (this.achieveRef.Exp > 0)
			{
				reward.FindChild("Exp/Text").GetComponent<UILabel>().text = this.achieveRef.Exp.ToNumberString();
			}
			if (this.achieveRef.Heart > 0)
			{
				reward.FindChild("Heart/Text").GetComponent<UILabel>().text = this.achieveRef.Heart.ToNumberString();
			}
			reward.GetComponent<UITable>().Reposition();
			// Collect is enabled only in the Closed state.
			transform.Find("Collect/BG").GetComponent<TButtonEnabler>().enableButton = (this.achievement.State == AchievementState.Closed);
		}
		foreach (Transform star in base.transform.FindChild("Child/Stars"))
		{
			// Stars are named by integers, and a star is lit when its number is below Step or once
			// the achievement is Complete. For example, with stars named 0 to 2 and Step 2, stars
			// 0 and 1 are lit.
			bool lit = int.Parse(star.gameObject.name) < this.achieveRef.Step || this.achievement.State == AchievementState.Complete;
			star.GetComponent<UISprite>().spriteName = ((!lit) ? "Achie_Star01Off" : "Achie_Star01");
		}
		base.transform.Find("Child/Complete").gameObject.SetActive(this.achievement.State == AchievementState.Complete);
		base.transform.Find("Child/Title").GetComponent<UILabel>().text = this.achieveRef.L10N().Title;
		base.transform.Find("Child/Text").GetComponent<UILabel>().text = this.achieveRef.L10N().Desc;
	}

	public void OnClickGetItem()
	{
		Transform transform = base.transform.Find("Child/RewardView/Collect/BG");
		// The button is disabled before the request goes out, and its screen position is sent with
		// the achievement and group references.
		transform.GetComponent<TButtonEnabler>().enableButton = false;
		Vector2 uiscreenAbsPoint = GUIUtil.UIWorldToUIScreenPoint(transform.position);
		NetworkHelper.SendAchievementRewardCollect(this.achievement.AchivementRef, this.achievement.GroupRef, uiscreenAbsPoint);
	}
}
