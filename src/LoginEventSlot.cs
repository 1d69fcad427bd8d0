/*
 * Shows one day of a login attendance event: its rewards, its day label and whether it is past,
 * claimable or upcoming. UpdateSlot stores the reward data and wires the icon's click and drag. It
 * then derives the claimable state and calls SetSlotView, which toggles the background and mark
 * objects. Finally it positions and may relabel the Day text.
 */
using UnityEngine;

public class LoginEventSlot : MonoBehaviour
{
	public bool rewardable;

	private int totalCheckCount;

	public short dayNo;

	public int coin;

	public int crystal;

	public int heart;

	public QuavaRix.RewardItem equipment;

	public QuavaRix.RewardItem stuff;

	public QuavaRix.RewardItem furniture;
	public QuavaRix.RewardItem artifact;
	public QuavaRix.RewardItem ticket;

	/// <summary>
	/// These are local Y positions for the Day label: the default, the isTextTop position, and the
	/// isTextTop position once the attendance is finished.
	/// </summary>
	private int dayY = -80;
	private int dayYTop = 45;
	private int dayYFinishTop = -100;

	public void UpdateSlot(short dayNo, int coin, int crystal, int heart, QuavaRix.RewardItem equipment, QuavaRix.RewardItem stuff, QuavaRix.RewardItem furniture, QuavaRix.RewardItem artifact, QuavaRix.RewardItem ticket, UIScrollView scrollView, EventDelegate onClickSlot, int totalCheckCount, bool todayEnable, int dayCount = 0, bool isTextTop = false)
	{
		this.dayNo = dayNo;
		this.coin = coin;
		this.crystal = crystal;
		this.heart = heart;
		this.equipment = equipment;
		this.stuff = stuff;
		this.furniture = furniture;
		this.artifact = artifact;
		this.ticket = ticket;
		this.totalCheckCount = totalCheckCount;
		if (scrollView != null)
		{
			transform.FindChild("Icon").GetComponent<UIDragScrollView>().scrollView = scrollView;
		}
		UIEventTrigger component = transform.FindChild("Icon").GetComponent<UIEventTrigger>();
		// The delegate's first parameter is replaced with this slot's gameObject so the shared
		// click handler can tell which slot was clicked. This means the delegate must already hold
		// at least one parameter.
		onClickSlot.parameters[0] = new EventDelegate.Parameter{ obj = this, field = "gameObject" };
		EventDelegate.Set(component.onClick, onClickSlot);
		// Only the day right after the last checked day is claimable, and only when todayEnable is
		// set. For example, with 3 checks, day 4 is rewardable and days 1–3 are closed.
		rewardable = (dayNo == totalCheckCount + 1 && todayEnable);
		SetSlotView();

		Vector3 tempPos = transform.Find("Day").transform.localPosition;
		transform.Find("Day").transform.localPosition =  new Vector3(tempPos.x, (isTextTop ? dayYTop : dayY) , tempPos.z);
		// This runs after SetSlotView, so a positive dayCount overwrites the day text just written
		// there.
		if (dayCount > 0) {
			transform.Find("Day").transform.localPosition = new Vector3(tempPos.x, (isTextTop ? dayYFinishTop : dayY), tempPos.z);
			transform.Find("Day").GetComponent<UILabel>().text = StringUtil.GetUIString("Event_AttendFinish", dayCount.ToString(), null, null, null);
		}
	}

	private void SetSlotView()
	{
		transform.Find("Grade").gameObject.SetActive(false);
		transform.Find("Icon").GetComponent<TItemView>().SetItem(coin, crystal, heart, stuff, equipment, furniture,artifact,ticket, null);
		// Checked days show Closed and a check mark. Later days show Normal and Count. The
		// rewardable day is also later than totalCheckCount, so it shows Today together with
		// Normal and Count.
		transform.Find("BG/Closed").gameObject.SetActive(dayNo <= totalCheckCount && !rewardable);
		transform.Find("BG/Normal").gameObject.SetActive(dayNo > totalCheckCount);
		transform.Find("BG/Today").gameObject.SetActive(rewardable);
		transform.Find("Check").gameObject.SetActive(dayNo <= totalCheckCount && !rewardable);
		transform.Find("Count").gameObject.SetActive(dayNo > totalCheckCount);
		transform.Find("Day").GetComponent<UILabel>().text = dayNo.ToString() + " " + StringUtil.GetUIString("Time_Day");
	}
}
