/*
 * Renders one gacha history line that names the user and the item, and opens that user's avatar
 * info when the name is clicked.
 */
using UnityEngine;
using QuavaRix;

public class GachaHistorySlot : MonoBehaviour
{
	long avatarId;
	
	public void UpdateSlot(UIScrollView scroll, long avatarId, string userName, string itemName, short grade)
	{
		this.avatarId = avatarId;
		Transform childTrans = transform.FindChild("Child/Text");
		childTrans.GetComponent<UIDragScrollView>().scrollView = scroll;
		string gradeColor = string.Empty;
		// Grades 6, 5 and 4 put an NGUI color tag before the item name. Any other grade gets no
		// tag, so the label's own color is used.
		if (grade == 6)
			gradeColor = "[FF66FFFF]";
		else if (grade == 5)
			gradeColor = "[33CCFFFF]";
		else if (grade == 4)
			gradeColor = "[00f033FF]";
		transform.Find("Child/Text").GetComponent<UILabel>().text = StringUtil.GetUIString("Gacha_Result_Text", "[ffcc00]" + userName + "[-]", gradeColor + itemName + "[-]");
	}
	
	public void OnClickUserName()
	{
		var gachaWidget = ManagerBase<WidgetManager>.Instance.GetWidget<GachaWidget>("Gacha Widget");
		if (gachaWidget.IsRunning() == false)
			ManagerBase<UIManager>.Instance.ShowAvatarInfo(avatarId);
	}
}
