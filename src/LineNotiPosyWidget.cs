/*
 * Tooltip announcing that one user sent a number of ticket items to another. The hide coroutine
 * polls every 0.3 seconds and dims the panel while either chat notification widget is active. It
 * hides the tooltip once the accumulated time reaches notiTime.
 */
using UnityEngine;
using System.Collections;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector3 = UnityEngine.Vector3;

public class LineNotiPosyWidget : PopupBaseTooltip
{
	public int count = 0;
	
	private float deltaTimer = 0.0f;
	
	private const float calcTimer = 0.3f;
	
	/// <summary>
	/// Display time in seconds; SetPosyInfo raises it to 15 when the count is 100 or more.
	/// </summary>
	private float notiTime = 5.0f;
	
	protected override void Start ()
	{
		base.Start();
		
		SetupViewTransform(transform.Find("Child"));
		
		if (ManagerBase<DataManager>.Instance.IsInMyTown())
		{
			transform.localPosition = new Vector3(100.0f, 40.0f, 0f);
		}
		else
		{
			transform.localPosition = new Vector3(25.0f, 40.0f, 0f);
		}
	}
	
	protected override void OnUpdateView ()
	{	
	}
	
	public void SetPosyInfo(string senderNickName, string receiverNickName, int itemRef, int count)
	{
		StopAllCoroutines();
		
		string itemName = BlueprintStorage.Instance.Tables.Ticket[itemRef].L10N().ExtName;
		
		this.count = count;
		
		transform.Find("Child/Msg").GetComponent<UILabel>().text = 
				StringUtil.GetUIString("Line_Noti_Posy_Msg", senderNickName, receiverNickName, BlueprintStorage.Instance.Tables.Ticket[itemRef].L10N().ExtName, count.ToString());				
		
		if (count >= 100)
			notiTime = 15.0f;
		
		// Restarting the counter with a fresh coroutine gives a repeated notice its full display
		// time.
		this.deltaTimer = 0.0f;
		
		StartCoroutine(SetHideTimer());
	}
	
	private IEnumerator SetHideTimer()
	{
		
		while (true)
		{
			// The step is added before the check, so with notiTime 5 the 17th pass reaches 5.1 and
			// hides the tooltip, after 16 waits of 0.3 seconds, about 4.8 seconds in all.
			this.deltaTimer += calcTimer;
		
			if (WidgetManager.Instance.IsWidgetActive("Line Special Noti Chat Widget") ||
				WidgetManager.Instance.IsWidgetActive("Line Noti Chat Widget"))
			{
				// While a chat notice is showing, this panel's alpha is set to 0.3, the poll step
				// value; otherwise the panel is fully opaque.
				this.transform.Find("Child").GetComponent<UIPanel>().alpha = calcTimer;
			}
			else
			{
				this.transform.Find("Child").GetComponent<UIPanel>().alpha = 1.0f;
			}
			
			if (this.deltaTimer >= notiTime)
			{
				Hide();
				yield break;
			}
		
			yield return new WaitForSeconds(calcTimer);
		}
	}
}
