/*
 * Shows one specialty maker's product, its countdown, and its hander state, with different panels
 * depending on whether the viewer is in their own town. OnUpdateView reloads the maker data and
 * chooses among the Setting, Waiting, Progress and Tip panels from HanderId and HanderAccept.
 * UpdateItemView then starts a per-second countdown coroutine, and MakerEffect starts the looping
 * animation coroutines, which stop once timeOver is set. The owner can toggle a friend-only
 * option, which is sent on close only if it changed, and can accept or deny a pending hander. A
 * visitor can send a hand instead. isRequestLock blocks further requests until OnUpdateView clears
 * it.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector3 = UnityEngine.Vector3;

public class SpecialtyWidget : PopupBaseType1 
{	
	public int specialtyMakerNo;
	
	Transform setView;
	Transform progressView;
	Transform waitingView;
	Transform tipView;
	
	/// <summary>
	/// Set when an accept, deny or hand request is sent, and cleared only in OnUpdateView, which
	/// the success callbacks call.
	/// </summary>
	bool isRequestLock = false;

	// local data
	SpecialtyMakerData specialtyData;
	
	/// <summary>
	/// Friend-only value as the server had it at the last refresh; OnClickClose compares it with
	/// isFriendOnly, the local toggle.
	/// </summary>
	bool oldFriendOnly = false;
	bool isFriendOnly = false;
	
	/// <summary>
	/// Set once FinishAt has passed; each looping effect checks it at the start of every cycle and
	/// exits.
	/// </summary>
	bool timeOver = false;
	
	/// <summary>
	/// Id of the lemur tween started by PlayMLemurEffect; 0 means none was started, so there is
	/// nothing to cancel.
	/// </summary>
	int lemurTweenID = 0;
	
	protected override void Start()
	{		
		SetupViewTransform(transform.Find("Child"));
		
		setView = viewTransform.Find("Inner/Setting");
		progressView = viewTransform.Find("Inner/Progress");
		waitingView = viewTransform.Find("Inner/Waiting");
		tipView = viewTransform.Find("Inner/Tip");
	}

	protected override void OnEndShrink()
	{
		if( lemurTweenID != 0 )
			LeanTween.cancel(lemurTweenID);
	}

	protected override void OnUpdateView ()
	{
		// Clearing the lock here is what lets a new request go out after a success callback
		// refreshes the view.
		isRequestLock = false;

		specialtyData = ManagerBase<DataManager>.Instance.GetSpecialtyMaker(specialtyMakerNo);
		if(specialtyData == null)
			return;

		viewTransform.Find("Title/Label").GetComponent<UILabel>().text = 
			specialtyData.SpecialtyMakerRef.L10N().ExtName;
		viewTransform.Find("Level/Icon/Label").GetComponent<UILabel>().text = 
			specialtyData.SpecialtyMakerRef.Grade.ToString();
		
		bool hasNext = false;
		// Scans the whole Specialty table for any record in the same group with a higher grade;
		// only then can the Upgrade entry appear.
		foreach (KeyValuePair<int, QuavaRix.Blueprint.Specialty> iter in BlueprintStorage.Instance.Tables.Specialty.Records)
		{
			if ( iter.Value.GroupID == specialtyData.SpecialtyMakerRef.GroupID && 
			    iter.Value.Grade>specialtyData.SpecialtyMakerRef.Grade )
			{
				hasNext = true;
				break;
			}
		}

		// Both fields start equal, so no target change is pending until the owner toggles.
		oldFriendOnly = isFriendOnly = ( (specialtyData.HanderTargetType & SpecialtyMakerHanderTargetType.Friend) != 0 );
		if( ManagerBase<DataManager>.Instance.IsInMyTown() )
		{
			tipView.gameObject.SetActive(false);

			setView.Find("Friend/Box/Check").gameObject.SetActive(oldFriendOnly);
			// Owner panels: Setting when there is no hander (HanderId 0), Waiting while the hander
			// is not yet accepted, and Progress once the hander is accepted.
			setView.gameObject.SetActive(specialtyData.HanderId == 0);
			progressView.gameObject.SetActive(specialtyData.HanderId != 0 && specialtyData.HanderAccept);
			waitingView.gameObject.SetActive(specialtyData.HanderId != 0 && !specialtyData.HanderAccept);
			
			transform.Find("Child/Upgrade").gameObject.SetActive(specialtyData.HanderId == 0 && hasNext);
		
			if( specialtyData.HanderId != 0 )
			{
				if( !specialtyData.HanderAccept )
				{
					waitingView.Find("Free").gameObject.SetActive(true);
					waitingView.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetMiscTexture("BlankProfile");
					// A blank profile image is shown first; the downloaded thumbnail replaces it
					// only if it is non-null and the panel still exists.
					GameManager.Tools.DownloadProfileThumbnail(specialtyData.HanderId,
					GOAction<Texture2D>.New(waitingView.gameObject).OnLive((tex2D)=>{
					if(tex2D != null)
					waitingView.Find("Icon").GetComponent<UITexture>().mainTexture = tex2D; }));
				}
				else
				{
					progressView.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetMiscTexture("BlankProfile");
					GameManager.Tools.DownloadProfileThumbnail(specialtyData.HanderId,
					GOAction<Texture2D>.New(progressView.gameObject).OnLive((tex2D)=>{
					if(tex2D != null)
					progressView.Find("Icon").GetComponent<UITexture>().mainTexture = tex2D; }));
				
					progressView.Find("Label").GetComponent<UILabel>().text = 
						StringUtil.GetUIString("Specialty_Progress_Hand");
				}
			}
		}
		else
		{
			// Visitor view: the Tip panel appears only with no hander; otherwise Progress appears,
			// with a label chosen by HanderAccept.
			tipView.gameObject.SetActive(specialtyData.HanderId == 0);
			
			setView.gameObject.SetActive(false);
			waitingView.gameObject.SetActive(false);
			progressView.gameObject.SetActive(specialtyData.HanderId != 0);
			transform.Find("Child/Upgrade").gameObject.SetActive(false);
			
			if( specialtyData.HanderId == 0 )
			{
				bool isFollower = ( (ManagerBase<DataManager>.Instance.GetTown().AvatarRelation & AvatarRelation.Follower) != 0 );
				
				// On a friend-only maker, a visitor whose town relation lacks Follower sees an
				// explanation and a disabled hand button.
				if( oldFriendOnly && !isFollower )
				{
					tipView.Find("Label").GetComponent<UILabel>().text = 
						StringUtil.GetUIString("Specialty_Possible_Friend");
					tipView.Find("Hand").GetComponent<TButtonEnabler>().enableButton = false;
				}
				else
				{
					tipView.Find("Label").GetComponent<UILabel>().text = 
						StringUtil.GetUIString("Specialty_Tip_Desc");
					tipView.Find("Hand").GetComponent<TButtonEnabler>().enableButton = true;
				}
			}
			else
			{	
				progressView.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetMiscTexture("BlankProfile");
				GameManager.Tools.DownloadProfileThumbnail(specialtyData.HanderId,
				GOAction<Texture2D>.New(progressView.gameObject).OnLive((tex2D)=>{
				if(tex2D != null)
				progressView.transform.Find("Icon").GetComponent<UITexture>().mainTexture = tex2D; }));
				
				if( specialtyData.HanderAccept )
				{
					progressView.Find("Label").GetComponent<UILabel>().text = 
						StringUtil.GetUIString("Specialty_Progress_Hand");
				}
				else
				{
					progressView.Find("Label").GetComponent<UILabel>().text = 
						StringUtil.GetUIString("Specialty_Waiting_Hand");
				}
			}
		}
		
		UpdateItemView();
	}
	
	void UpdateItemView()
	{
		viewTransform.Find("UpPanel/Item/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetStuffIconTextureById(specialtyData.ProductRef);
		viewTransform.Find("UpPanel/Item/IconB").GetComponent<UITexture>().mainTexture = ResourceHelper.GetStuffIconTextureById(specialtyData.ProductRef); 
		viewTransform.Find("UpPanel/Item/Qtys").GetComponent<UILabel>().text = string.Empty;

		// Compared against server time from NetworkManager.Now; if the time has already passed,
		// the label shows the complete text instead of a countdown.
		if( specialtyData.FinishAt > ManagerBase<NetworkManager>.Instance.Now )
		{
			timeOver = false;
			StartCoroutine( UpdateTimer() );
		}
		else
		{
			timeOver = true;
			viewTransform.Find("UpPanel/Item/Time").Find("Label").GetComponent<UILabel>().text = 
				StringUtil.GetUIString("BTN_Complete");
		}
		
		MakerEffect();
	}
	
	IEnumerator UpdateTimer()
	{
		UILabel timeLabel = viewTransform.Find("UpPanel/Item/Time/Label").GetComponent<UILabel>();
		while( true )
		{
			// Recomputed from server time on each tick rather than decremented; for example, 90
			// seconds left shows as 1m30s. WaitForSecondsRealtime keeps the tick independent of
			// the time scale.
			TimeSpan spTime = specialtyData.FinishAt-ManagerBase<NetworkManager>.Instance.Now;
			if( spTime <= TimeSpan.Zero )
			{
				timeOver = true;
				// When the countdown reaches zero, the popup closes itself.
				OnClickClose();
				yield break;
			}
			
			timeLabel.text = spTime.GetFullTimeSpanString();
			
			yield return new WaitForSecondsRealtime(1f);
		}
	}
	
	public void OnPressItemSlot(GameObject slot)
	{
		if( specialtyData == null )
			return;
		
		(ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Storage Item") as TooltipStorageItem).
			UpdateView(specialtyData.SpecialtyMakerRef.Stuff.ItemRef, slot.transform, StorageType.Stuff);
	}
	
	public void OnReleaseItemSlot(GameObject slot)
	{
		ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Storage Item");
	}
	
	public void OnDragOutItemSlot(GameObject slot)
	{
		ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Storage Item");
	}
	
	public void OnToggleFriendOnly()
	{
		bool newVal = !isFriendOnly;
		// Returns without change when the check mark already shows the new value.
		if( newVal == setView.Find("Friend/Box/Check").gameObject.activeSelf )
			return;
		
		setView.Find("Friend/Box/Check").gameObject.SetActive(newVal);
		isFriendOnly = newVal;
	}
	
	public void OnClickAccept()
	{
		if( !IsExpanded() )
			return;
		
		if( isRequestLock )
			return;

		isRequestLock = true;
		// The fourth argument is the decision: true here, false in OnClickDeny.
		NetworkHelper.SendSpecialtyMakerHanderConfirm(specialtyMakerNo, specialtyData.SpecialtyMakerRef.ID, 
		                                              specialtyData.HanderId, true, 
		                                              GOAction.New(base.gameObject).OnLive(()=>{
			OnUpdateView();
		}));
	}
	
	public void OnClickDeny()
	{
		if( !IsExpanded() )
			return;

		if( isRequestLock )
			return;

		isRequestLock = true;
		NetworkHelper.SendSpecialtyMakerHanderConfirm(specialtyMakerNo, specialtyData.SpecialtyMakerRef.ID, 
		                                              specialtyData.HanderId, false, 
		                                              GOAction.New(base.gameObject).OnLive(()=>{
			OnUpdateView();
		}));
	}
	
	public void OnClickHand()
	{
		if( !IsExpanded() )
			return;
		
		if( isRequestLock )
			return;

		// A finished maker takes no hand, and the player is told so with an alert.
		if( specialtyData.FinishAt <= ManagerBase<NetworkManager>.Instance.Now )
		{
			ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Info, "Specialty_Not_Collected");
			return;
		}

		MyAvatarData myAvatar = ManagerBase<DataManager>.Instance.GetMyAvatar();
		// With no hands left, nothing happens in tutorial mode or while HUD tips are active;
		// otherwise the popup closes and the specialty HUD tip opens.
		if(myAvatar.MyHandInfo.HandCount == 0)
		{
			if(ManagerBase<UIManager>.Instance.IsTutorialMode())
				return;


			if(ManagerBase<UIManager>.Instance.IsActiveHudTips())
				return;

			OnClickClose();
			ManagerBase<WidgetManager>.Instance.ShowWidget("Hudtip Specialty");
            return;
		}

		isRequestLock = true;

		bool isFollower = ( (ManagerBase<DataManager>.Instance.GetTown().AvatarRelation & AvatarRelation.Follower) != 0 );
		// On a friend-only maker, the request is sent only when the town relation includes
		// Follower.
		if( oldFriendOnly && !isFollower )
			return;

		NetworkHelper.SendSpecialtyMakerHand(specialtyMakerNo, specialtyData.SpecialtyMakerRef.ID, 
		GOAction.New(base.gameObject).OnLive(()=>{
			OnUpdateView();
		}));
	}
	
	public void OnClickClose()
	{
		// Stops the countdown and every effect coroutine before the UI changes state.
		StopAllCoroutines();
		if( ManagerBase<DataManager>.Instance.IsInMyTown() && isFriendOnly != oldFriendOnly )
		{
			// Any is the base target; the Friend flag is added when friend-only is set.
			SpecialtyMakerHanderTargetType targetType = SpecialtyMakerHanderTargetType.Any;
			if( isFriendOnly )
				targetType |= SpecialtyMakerHanderTargetType.Friend;
			
			NetworkHelper.SendSpecialtyMakerHanderTarget(specialtyMakerNo, targetType);
		}
		
		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}

	public void OnClickUpgrade()
	{
		// The callback passes this maker's number to the new upgrade popup.
		ManagerBase<UIManager>.Instance.ChangeState(new UIStateGUIView("Specialty Upgrade Widget", GUIViewOption.Default, (obj)=>{
			(obj as SpecialtyUpgradeWidget).specialtyMakerNo = this.specialtyMakerNo;
		}));
	}
	
	void OnNavigateBack()
	{
		OnClickClose();
	}
	
	void MakerEffect()
	{
		// For a visitor, the effects play only when a hander has been accepted; the maker's scale
		// tween stays off either way.
		if( !ManagerBase<DataManager>.Instance.IsInMyTown() )
		{
			if( specialtyData.HanderId == 0 || !specialtyData.HanderAccept )
			{
				viewTransform.Find("Images/Maker").GetComponent<TweenScale>().enabled = false;
				return;
			}
			
			StartCoroutine(PlayIconEffect());
			StartCoroutine(PlayIconSideEffect());
			StartCoroutine(PlayDotEffect());
			StartCoroutine(PlayBottomEffect());
			StartCoroutine(PlayMLemurEffect());
			
			viewTransform.Find("Images/Maker").GetComponent<TweenScale>().enabled = false;
		}
		else
		{
			StartCoroutine(PlayIconEffect());
			StartCoroutine(PlayIconSideEffect());
			StartCoroutine(PlayDotEffect());
			StartCoroutine(PlayBottomEffect());
			StartCoroutine(PlayMLemurEffect());
			// In the owner's own town, all effects play and the maker's scale tween is on.
			viewTransform.Find("Images/Maker").GetComponent<TweenScale>().enabled = true;
		}
	}
	
	IEnumerator PlayIconEffect()
	{
		UITexture iconFTex = viewTransform.Find("UpPanel/Item/Icon").GetComponent<UITexture>();
		// Reveals the icon bottom-up: every 0.1 seconds the visible UV height grows by 0.03 until
		// it reaches 1, after about 34 steps.
		float uvHeight = 0.0f;
		int defaultHeight = iconFTex.height;
		
		while( true )
		{
			uvHeight += 0.03f;
			
			if( uvHeight >= 1.0f )
			{
				iconFTex.uvRect = new Rect (0f, 0f, 1f, 1f);
				iconFTex.height = defaultHeight;
				iconFTex.transform.localPosition = Vector3.zero;
				yield break;
			}
			else
			{	
				iconFTex.uvRect = new Rect (0f, 0f, 1f, uvHeight);
				iconFTex.height = Mathf.FloorToInt(defaultHeight*uvHeight);
				// With a default height of 100 and uvHeight 0.3, the height is 30 and y is -35, so
				// the bottom edge stays fixed; defaultHeight/2 is integer division.
				iconFTex.transform.localPosition = new Vector3(0, -(float)(1-uvHeight)*(defaultHeight/2), 0);
			}
			
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	IEnumerator PlayIconSideEffect()
	{
		Transform view = viewTransform.Find("Images/IconSide");
		while(true)
		{
			if(timeOver)
				yield break;

			// Lights children 2, 1, 0 one every 0.3 seconds, then hides them in the same order;
			// timeOver is checked only between full cycles.
			for(int i = 2; i >= 0; i--)
			{
				yield return new WaitForSeconds(0.3f);
				
				view.Find(i.ToString()).gameObject.SetActive(true);
			}
			for(int i = 2; i >= 0; i--)
			{
				yield return new WaitForSeconds(0.3f);
				
				view.Find(i.ToString()).gameObject.SetActive(false);
			}
		}
	}
	
	IEnumerator PlayDotEffect()
	{
		Transform view = viewTransform.Find("Images/Dot");
		while(true)
		{
			if(timeOver)
				yield break;
			
			// Same pattern as the side effect, but in the order 0, 1, 2 with a 0.25 second step.
			for(int i = 0; i <= 2; i++)
			{
				yield return new WaitForSeconds(0.25f);
				
				view.Find(i.ToString()).gameObject.SetActive(true);
			}
			for(int i = 0; i <= 2; i++)
			{
				yield return new WaitForSeconds(0.25f);
				
				view.Find(i.ToString()).gameObject.SetActive(false);
			}
		}
	}
	
	IEnumerator PlayBottomEffect()
	{
		Transform view = viewTransform.Find("Images/Bottom");
		while(true)
		{
			if(timeOver)
				yield break;

			// All three children blink together, 0.35 seconds on and 0.35 seconds off.
			for(int i = 0; i <= 2; i++)
			{
				view.Find(i.ToString()).gameObject.SetActive(true);
			}

			yield return new WaitForSeconds(0.35f);
			
			for(int i = 0; i <= 2; i++)
			{
				view.Find(i.ToString()).gameObject.SetActive(false);
			}

			yield return new WaitForSeconds(0.35f);
		}
	}
	
	IEnumerator PlayMLemurEffect()
	{
		Transform view = viewTransform.Find("Images/Lemur");
		
		// Moves the lemur to local x 240 over 0.9 seconds; the id is kept so OnEndShrink can
		// cancel the tween.
		lemurTweenID = LeanTween.moveLocalX(view.gameObject,240,0.9f).setEase(LeanTweenType.easeInOutBack).id;
		
		yield break;
	}

	public void OnClickUserIcon()
	{
		// Avatar info opens only when a hander is set.
		if( specialtyData.HanderId != 0 )
		{
			ManagerBase<WidgetManager>.Instance.ShowAvatarInfo(specialtyData.HanderId, false, true);
		}
	}
}
