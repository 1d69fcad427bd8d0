/*
 * A popup with two modes. Read mode shows a posy someone sent: the sender, the rose and its count,
 * and their profile picture, with buttons to visit, view info or collect it. Write mode lets the
 * player pick pink or red bud roses, choose a count with long-press steppers and ±1/±100 buttons,
 * and drop the gift at their grid position. Write mode keeps a total, remaining and send count for
 * each rose. ResetCurTicketCount fills these from the avatar's tickets, and UpdateCountInfo keeps
 * them in step with the count label. isLockReq blocks new input while a request is outstanding.
 */
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector3 = UnityEngine.Vector3;

public class RoseGiftWidget : PopupBaseType1 
{
	/// <summary>
	/// Ticket refs used to read owned counts from the avatar's tickets and sent as the rose type
	/// with a gift.
	/// </summary>
	const int pinkRoseTicketRef = 7000;
	const int redRoseBudTicketRef = 7001;

	/// <summary>
	/// Sprite names for the unselected and selected rose backgrounds; ResetCurTicketCount swaps
	/// them when the selection changes.
	/// </summary>
	const string normalBG = "StitchBoxBrown";
	const string selectBG = "StitchBoxGreen";

	public Transform writeView;
	public Transform readView;
	public UIButton btnPlus100;
	public UIButton btnMinus100;
	public UIButton btnGift;

	private Transform pinkView;
	private Transform redView;

	/// <summary>
	/// Owned counts read when the selection is reset; they stay fixed while the player adjusts the
	/// count.
	/// </summary>
	private int totalPinkTicketCount;
	private int totalRedTicketCount;

	/// <summary>
	/// After UpdateCountInfo, remain equals total minus the value shown on the count label for the
	/// selected rose.
	/// </summary>
	private int remainPinkTicketCount;
	private int remainRedTicketCount;
	private int sendPinkTicketCount;
	private int sendRedTicketCount;
	
	private int posyNo;
	private PosyDetail posyDetail;
	private Ticket receivedItem;

	/// <summary>
	/// Set by visit, collect and gift sends; only a gift send that does not succeed clears it;
	/// stepper and close handlers return early while it is set.
	/// </summary>
	private bool isLockReq;

	/// <summary>
	/// Picks which rose write mode works on; false means pink.
	/// </summary>
	private bool isSelectRedRose;


	protected override void Start() 
	{
		base.Start();
		this.isLockReq = false;
		this.isSelectRedRose = false;
		this.SetupViewTransform(transform.Find("Child"));

	}

	protected override void OnUpdateView() 
	{
		
	}

	protected override void OnBeginShrink() 
	{
		
	}

	/// <summary>
	/// The caller passes the posy number, which OnClickReceive sends back with the collect request.
	/// </summary>
	public void SetReadMode(int posyNo, PosyDetail detail)
	{
		writeView.gameObject.SetActive(false);
		readView.gameObject.SetActive(true);
		this.posyNo = posyNo;
		this.posyDetail = detail;
		
		readView.Find("From/Who").GetComponent<UILabel>().text = detail.Nickname;
		readView.Find("To/Who").GetComponent<UILabel>().text = ManagerBase<DataManager>.Instance.GetMyAvatar().Nickname;

		// Visiting needs a level strictly above the TownTrip permit level: with a permit level of
		// 10, level 10 disables the button and level 11 enables it.
		bool isAllow = ManagerBase<DataManager>.Instance.GetMyAvatar().Level > BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.TownTrip);
		readView.Find("Profile/ButtonVisit").GetComponent<UIButton>().isEnabled = isAllow;

		UILabel tcLabel = readView.Find("RoseItemBG/Label").GetComponent<UILabel>();
		UILabel nameLabel = readView.Find("RoseItemBG/TitleBG/Label").GetComponent<UILabel>();
		UITexture icon = readView.Find("RoseItemBG/Icon").GetComponent<UITexture>();

		tcLabel.text = posyDetail.TicketCount.ToNumberString();

		// A posy carrying the ref that RoseInfoWidget names redRoseTicketRef is shown as a red
		// bud, so the table lookup and name below use the red bud ref.
		if(posyDetail.TicketRef == 7002)
		{
			posyDetail.TicketRef = redRoseBudTicketRef;
		}

		receivedItem = BlueprintStorage.Instance.Tables.Ticket [posyDetail.TicketRef];
		icon.mainTexture = ResourceHelper.GetTicketIconTextureByTicketRef (receivedItem);
		// Any ref other than pink gets the red bud name.
		if(posyDetail.TicketRef == pinkRoseTicketRef)
		{
			nameLabel.text = StringUtil.GetUIString("Rose_Pink");	
		}
		else
		{
			nameLabel.text = StringUtil.GetUIString("Rose_Red_Bud");	
		}

		// The blank picture is shown first; the download callback replaces it only when a texture
		// arrives, so a null result leaves the blank.
		readView.Find("Profile").GetComponent<UITexture> ().mainTexture = ResourceHelper.GetMiscTexture ("BlankProfile");
		GameManager.Tools.DownloadProfileThumbnail(detail.SenderId, GOAction<Texture2D>.New(readView.gameObject).OnLive((a)=>
		{
			if(a != null)
			{
				readView.Find("Profile").GetComponent<UITexture>().mainTexture = a;	
			}
		}));
	}

	public void OnClickInfo()
	{
		ManagerBase<WidgetManager>.Instance.ShowAvatarInfo(posyDetail.SenderId, false, true);
	}

	/// <summary>
	/// The lock is set before leaving town and this class does not clear it, so further clicks on
	/// this popup are ignored.
	/// </summary>
	public void OnClickVisit()
	{
		if(isLockReq)
			return;

		isLockReq = true;
		SceneHelper.LeaveTown(posyDetail.TownId);
	}

	/// <summary>
	/// Collects this posy by number and sender; the callback returns to the basic UI state and the
	/// lock stays set.
	/// </summary>
	public void OnClickReceive()
	{
		if(isLockReq) 
			return;

		isLockReq = true;
		
		NetworkHelper.SendPosyCollect (posyNo, posyDetail.SenderId, GOAction.New(this.gameObject).OnLive(()=>
		{
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
		}));
	}


	/// <summary>
	/// Each time write mode opens, the highlight, owned counts and send counts are reset for the
	/// current selection.
	/// </summary>
	public void SetWriteMode()
	{
		readView.gameObject.SetActive(false);
		writeView.gameObject.SetActive(true);

		ResetCurTicketCount();
	}

	/// <summary>
	/// Returns early when pink is already selected, so clicking it again does not wipe the count
	/// being built.
	/// </summary>
	public void OnClickPinkRose()
	{
		if(!isSelectRedRose)	return;
		isSelectRedRose = false;

		ResetCurTicketCount();

	}

	public void OnClickRedRose()
	{
		if(isSelectRedRose)	return;
		isSelectRedRose = true;
		ResetCurTicketCount();

	}

	/// <summary>
	/// Highlights the selected rose and moves the arrow under it (x 120 for red, -114 for pink). It
	/// reloads both owned totals and zeroes both send counts, so switching roses drops any count
	/// already chosen. The hint reads Desc2 when the player owns the selected rose and Desc3 when
	/// they own none.
	/// </summary>
	void ResetCurTicketCount()
	{
		if(isSelectRedRose)
		{
			writeView.Find("PinkItemBG").GetComponent<UISprite>().spriteName = normalBG;
			writeView.Find("RedItemBG").GetComponent<UISprite>().spriteName = selectBG;
			writeView.Find("CountBG/Arrow").transform.localPosition = new Vector3(120, 78, 0);
		}
		else
		{
			writeView.Find("PinkItemBG").GetComponent<UISprite>().spriteName = selectBG;
			writeView.Find("RedItemBG").GetComponent<UISprite>().spriteName = normalBG;
			writeView.Find("CountBG/Arrow").transform.localPosition = new Vector3(-114, 78, 0);
		}

		totalPinkTicketCount = ManagerBase<DataManager>.Instance.GetMyAvatar().Ticket.FindItemByRefID(pinkRoseTicketRef);
		remainPinkTicketCount = totalPinkTicketCount;
		sendPinkTicketCount = 0;
		
		totalRedTicketCount = ManagerBase<DataManager>.Instance.GetMyAvatar().Ticket.FindItemByRefID(redRoseBudTicketRef);
		remainRedTicketCount = totalRedTicketCount;
		sendRedTicketCount = 0;
		
		SetCountButtonState();

		if(isSelectRedRose)
		{
			writeView.Find("CountBG/Label").GetComponent<UILabel>().text = totalRedTicketCount > 0 ? StringUtil.GetUIString("RoseGift_Desc2") : StringUtil.GetUIString("RoseGift_Desc3"); 
		}
		else
		{
			writeView.Find("CountBG/Label").GetComponent<UILabel>().text = totalPinkTicketCount > 0 ? StringUtil.GetUIString("RoseGift_Desc2") : StringUtil.GetUIString("RoseGift_Desc3"); 
		}

	}

	/// <summary>
	/// Right after a reset remain equals total, so count is 0. Both long-press triggers get the
	/// selected total and call UpdateCountInfo, so held presses update the counts just as the
	/// buttons do.
	/// </summary>
	void SetCountButtonState()
	{
		int ticket = isSelectRedRose ? totalRedTicketCount : totalPinkTicketCount;
		int remain = isSelectRedRose ? remainRedTicketCount : remainPinkTicketCount;
		int count = ticket - remain;
		writeView.Find("CountBG/CountBG/Label").GetComponent<LongKeyTarget>().UpdateTargetValue(count);
		
		writeView.Find("CountBG/Button-Plus").GetComponent<LongKeyTrigger>().SetDefaultValue(true, ticket, 0, 1);
		writeView.Find("CountBG/Button-Plus").GetComponent<LongKeyTrigger>().SetCallback(()=>
		                                                                                    {
			UpdateCountInfo();
		});

		writeView.Find("CountBG/Button-Minus").GetComponent<LongKeyTrigger>().SetDefaultValue(false, ticket, 0, 1);
		writeView.Find("CountBG/Button-Minus").GetComponent<LongKeyTrigger>().SetCallback(()=>
		                                                                                     {
			UpdateCountInfo();
		});
		
		ChangeButtonState(count);
	}

	/// <summary>
	/// Both labels show remaining counts. +100 turns off when the selected rose has none left, and
	/// -100 and Gift turn off at zero. For example, owning 250 and sending 250 leaves 0, so +100 is
	/// off and Gift is on.
	/// </summary>
	void ChangeButtonState(int sendTicketCount) 
	{
		int remain = isSelectRedRose ? remainRedTicketCount : remainPinkTicketCount;
		writeView.Find("PinkItemBG/Label").GetComponent<UILabel>().text = remainPinkTicketCount.ToString();
		writeView.Find("RedItemBG/Label").GetComponent<UILabel>().text = remainRedTicketCount.ToString();

		btnPlus100.isEnabled =  (remain == 0) ? false : true;
		btnMinus100.isEnabled = (sendTicketCount == 0) ? false : true;
		btnGift.isEnabled = (sendTicketCount > 0) ? true : false;
	}

	/// <summary>
	/// The count label's LongKeyTarget value is the source of truth; the send and remain fields are
	/// rebuilt from it.
	/// </summary>
	private void UpdateCountInfo()
	{
		int sendTicket = writeView.Find("CountBG/CountBG/Label").GetComponent<LongKeyTarget>().GetCurrentValue();

		if(isSelectRedRose)
		{
			sendRedTicketCount = sendTicket;
			remainRedTicketCount = totalRedTicketCount - sendTicket;
		}
		else
		{
			sendPinkTicketCount = sendTicket;
			remainPinkTicketCount = totalPinkTicketCount - sendTicket;
		}
		
		ChangeButtonState(sendTicket);
	}
	
	/// <summary>
	/// Reconfigures both triggers with the total, then pushes the value the button handler worked
	/// out, so the label and triggers show it.
	/// </summary>
	private void ChangeLongKeyValue(int def, int total)
	{
		writeView.Find("CountBG/Button-Plus").GetComponent<LongKeyTrigger>().SetDefaultValue(true, total, 0, 1);
		writeView.Find("CountBG/Button-Minus").GetComponent<LongKeyTrigger>().SetDefaultValue(false, total, 0, 1);
		writeView.Find("CountBG/Button-Plus").GetComponent<LongKeyTrigger>().UpdateValue(def);
		writeView.Find("CountBG/Button-Minus").GetComponent<LongKeyTrigger>().UpdateValue(def);
	}
	
	/// <summary>
	/// Takes 100 off but stops at zero: 130 becomes 30 and 70 becomes 0. At zero nothing happens.
	/// </summary>
	public void OnClickMinus100() 
	{
		if(isLockReq)	return;
		if(isSelectRedRose)
		{
			if(sendRedTicketCount <= 0) return;

			if(sendRedTicketCount < 100)
			{
				sendRedTicketCount = 0;	
			}
			else
			{
				sendRedTicketCount -= 100;
			}
			ChangeLongKeyValue(sendRedTicketCount, totalRedTicketCount);
		}
		else
		{
			if(sendPinkTicketCount <= 0) return;

			if(sendPinkTicketCount < 100)
			{
				sendPinkTicketCount = 0;
			}
			else
			{
				sendPinkTicketCount -= 100;
			}
			ChangeLongKeyValue(sendPinkTicketCount, totalPinkTicketCount);
		}
		
		UpdateCountInfo();
	}
	
	/// <summary>
	/// Takes one off; ignored when the count is already zero or a request is pending.
	/// </summary>
	public void OnClickMinus() 
	{
		if(isLockReq)	return;
		if(isSelectRedRose)
		{
			if(sendRedTicketCount <= 0) return;

			sendRedTicketCount--;
			ChangeLongKeyValue(sendRedTicketCount, totalRedTicketCount);
		}
		else
		{
			if(sendPinkTicketCount <= 0) return;
			
			sendPinkTicketCount--;
			ChangeLongKeyValue(sendPinkTicketCount, totalPinkTicketCount);
		}

		UpdateCountInfo();
	}
	
	/// <summary>
	/// Adds 100, or only what remains if that is less: owning 250 with 200 chosen leaves 50, so the
	/// count becomes 250. Ignored once the count reaches the total.
	/// </summary>
	public void OnClickPlus100()
	{
		if(isLockReq)	return;
		if(isSelectRedRose)
		{
			if(totalRedTicketCount <= sendRedTicketCount) return;

			if(remainRedTicketCount < 100)
			{
				sendRedTicketCount += remainRedTicketCount;
			}
			else
			{
				sendRedTicketCount += 100;
			}
			ChangeLongKeyValue(sendRedTicketCount, totalRedTicketCount);	
		}
		else
		{
			if(totalPinkTicketCount <= sendPinkTicketCount) return;

			if(remainPinkTicketCount < 100)
			{
				sendPinkTicketCount += remainPinkTicketCount;
			}
			else
			{
				sendPinkTicketCount += 100;
			}
			ChangeLongKeyValue(sendPinkTicketCount, totalPinkTicketCount);
		}
		
		UpdateCountInfo();
	}
	
	/// <summary>
	/// Adds one; ignored once the count reaches the owned total.
	/// </summary>
	public void OnClickPlus() 
	{
		if(isLockReq)	return;
		if(isSelectRedRose)
		{
			if(totalRedTicketCount <= sendRedTicketCount) return;

			sendRedTicketCount++;
			ChangeLongKeyValue(sendRedTicketCount, totalRedTicketCount);
		}
		else
		{
			if(totalPinkTicketCount <= sendPinkTicketCount) return;
			
			sendPinkTicketCount++;
			ChangeLongKeyValue(sendPinkTicketCount, totalPinkTicketCount);
		}

		UpdateCountInfo();
	}

	/// <summary>
	/// Hides this popup before opening the shop, so the two are not shown together.
	/// </summary>
	public void OnClickRoseShop() 
	{
		if(isLockReq) return;
		Hide();
		ManagerBase<WidgetManager>.Instance.ShowWidget("Rose Shop Widget");
	}

	/// <summary>
	/// When the player's tile does not allow a drop, the letter guide opens in posy mode. This
	/// check comes before the lock check, so it runs even while a request is pending.
	/// </summary>
	public void OnClickGiftRose()
	{
		if(!IsEnableDrop())
		{
			ManagerBase<UIManager>.Instance.ChangeToGUIView<LetterGuideWidget>("Letter Guide Widget", GUIViewOption.Default, (a)=>
			{
				a.SetMode(UILetterType.Posy);
			});
			return;
		}

		if(isLockReq) return;
		// Only success returns to the basic state; on other results the lock is cleared so the
		// popup accepts further requests.
		isLockReq = true;

		// The ref and count sent both follow the current selection; the other rose's count is not
		// sent.
		int ticketRef = isSelectRedRose ? redRoseBudTicketRef : pinkRoseTicketRef;
		int ticketCount = isSelectRedRose ? sendRedTicketCount : sendPinkTicketCount;
		GrPos pos = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().CurrentGridPos.ToProtocolPos();
		NetworkHelper.SendPosyAdd(ticketRef, ticketCount, pos, (result)=>
		{
			if(result == PosyResult.Success)
			{
				ManagerBase<UIManager>.Instance.ChangeToBasicState();
			}
			else
			{
				isLockReq = false;
			}
		});
	}

	/// <summary>
	/// True only when the player has a current grid that is non-null, has the Droppable attribute
	/// and is walkable.
	/// </summary>
	public bool IsEnableDrop()
	{
		var character = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
		var grid = character.currentGrid;
		if(grid != null && grid.TestGridAttribute(GridAttributes.Droppable) && grid.IsWalkable())
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Closing is ignored while a request is pending or while the popup is not expanded.
	/// </summary>
	public void OnClickClose()
	{
		if(isLockReq)	return;
		if(!IsExpanded())	return;
		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}

	/// <summary>
	/// Back navigation goes through OnClickClose, so the same lock and expansion checks apply.
	/// </summary>
	private void OnNavigateBack()
	{
		this.OnClickClose();
	}
}
