/*
 * Shows a popup profile for the avatar in avatarID: greeting, name, level, friend and follower
 * counts, relation to the player, an outfit preview and a profile picture. On each view update,
 * ResetLayOut picks the data source. For the player's own ID it builds the data from local
 * resident and town data. For anyone else it uses a cached entry that has not expired, or sends a
 * preview request and shows the wait panel. FetchData completes a pending request once data for
 * avatarID is cached, and FetchDataToView then fills every label and button from socialData.
 * Friend add and remove go through a confirmation widget and lock both buttons until the server
 * reply triggers a fresh ResetLayOut.
 */
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;

public class SocialInfoWidget : PopupBaseType1
{
    /// <summary>
    /// Value SetFameIcon uses when it is given a fame reference of 0.
    /// </summary>
    private const int defauleFameRef = 1;

    public Transform relationFriend;
    public Transform pictureViewer;
    public Transform socialInfoView;

    public UILabel level = null;

    /// <summary>
    /// ResetLayOut compares this ID with the resident ID to choose the own-profile path. FetchData
    /// and FetchExtraData ignore replies for any other ID.
    /// </summary>
    public long avatarID = 0;
    /// <summary>
    /// When closing without a back widget, true reopens the Friend Widget after the UI returns to
    /// its basic state.
    /// </summary>
    public bool isConnectFromFriend = false;
    /// <summary>
    /// True means close only hides this popup, and the Child/Backscreen object is shown by
    /// ResetLayOut.
    /// </summary>
    public bool isExistBackWidget = false;

    /// <summary>
    /// Null while a preview request is pending, which is the state FetchData needs in order to
    /// accept the reply.
    /// </summary>
    private SocialData socialData;
    private AvatarLookView avatarLookView;

    private const int tooltipBGSmall = 180;
    private const int tooltipBGBig = 250;
    /// <summary>
    /// Sprite names for the relation icon, chosen in FetchDataToView from the friend and follower
    /// bits.
    /// </summary>
    private const string noFriend = "Frd_01No";
    private const string myFollow = "Frd_02You";
    private const string myFriend = "Frd_03I";
    private const string weFriend = "Frd_04We";

    /// <summary>
    /// Set when a friend add or remove is confirmed, so repeated clicks are refused until
    /// ResetLayOut runs again after the reply.
    /// </summary>
    private bool friendBtnLock = false;

    /// <summary>
    /// Finds avatarLookView once here, because SetCharacterAppearence and the expand and shrink
    /// hooks all write to it.
    /// </summary>
    protected override void Start()
    {
		base.Start();

        // Find children under Child
        SetupViewTransform(transform.Find("Child"));

        // Get avatarLookView component from inside
        avatarLookView = socialInfoView.Find("Character/BG").GetComponent<AvatarLookView>();
    }

    protected override void OnUpdateView()
    {
        ResetLayOut();
    }

    /// <summary>
    /// For the player's own ID, a fresh SocialData is built from resident, house and town favor
    /// data and stored in the cache, so later lookups for that ID find it. For another ID with no
    /// entry, or with one whose CacheExpireAt is before the network clock, a preview is requested,
    /// controls are hidden and the wait panel plays. A cached entry with null AvatarInfo is
    /// reported as an unknown user.
    /// </summary>
    private void ResetLayOut()
    {
        // Cleared on every relayout; this is how the friend-reply callbacks unlock the buttons.
        friendBtnLock = false;

        ResidentData residentData = ManagerBase<DataManager>.Instance.GetResident();
        TownData townData = ManagerBase<DataManager>.Instance.GetTown();
        if (residentData.ID == avatarID)
        {
            socialData = new SocialData();
            socialData.SetAvatarPreview(residentData, ManagerBase<DataManager>.Instance.GetHouse(), townData.FavorRef, townData.FavorPoint);

            ManagerBase<DataManager>.Instance.SetAvatarSocialInfo(avatarID, socialData);
            transform.Find("Child/WaitPanel").GetComponent<TWaitPanel>().Stop();
            FetchDataToView();
        }
        else
        {
            socialData = ManagerBase<DataManager>.Instance.GetAvatarSocialInfo(avatarID);
            if (socialData == null || socialData.CacheExpireAt < ManagerBase<NetworkManager>.Instance.Now)
            {
                // Cleared so that FetchData does not return early when the requested data arrives.
                socialData = null;
                NetworkHelper.SendAvatarPreview(avatarID);
                UpdateEmptyView();
                transform.Find("Child/WaitPanel").GetComponent<TWaitPanel>().Play();
            }
            else if (socialData.AvatarInfo == null)
            {
                UpdateEmptyView();
                ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, "Alert_UnknownUser");
            }
            else
            {
                transform.Find("Child/WaitPanel").GetComponent<TWaitPanel>().Stop();
                FetchDataToView();
            }
        }
        transform.Find("Child/Backscreen").gameObject.SetActive(isExistBackWidget);
    }

    /// <summary>
    /// Hides only the controls that act on the shown avatar, so nothing can be pressed while data
    /// is missing; labels keep their previous text.
    /// </summary>
    private void UpdateEmptyView()
    {
        relationFriend.Find("AddFriend").gameObject.SetActive(false);
        relationFriend.Find("DelFriend").gameObject.SetActive(false);
        socialInfoView.Find("TownButton").gameObject.SetActive(false);
        socialInfoView.Find("Banned").gameObject.SetActive(false);
        
    }

    private void SetFameIcon(int fameRef)
    {
       

        if(fameRef == 0)
        {
            fameRef = defauleFameRef;
        }
    }

    /// <summary>
    /// Dereferences socialData.AvatarInfo throughout, so it must be set before this runs. The
    /// thumbnail download finishes later and updates the icon from its callback.
    /// </summary>
    private void FetchDataToView()
    {
        transform.Find("Child/WaitPanel").GetComponent<TWaitPanel>().Stop();

		MyAvatarData myAvatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
		// True when the player's level is below the TownTrip permit level, for example level 4
		// against a permit of 5. This disables the town button and hides both friend buttons.
		bool isNeedLevelup = myAvatarData.Level < BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.TownTrip);

        SetCharacterAppearence();

        // 인사말
        socialInfoView.Find("GreetingInput/Label").GetComponent<UILabel>().text = socialData.AvatarInfo.Greeting;
        // 닉네임
        socialInfoView.Find("Name").GetComponent<UILabel>().text = socialData.AvatarInfo.Nickname;

        // 웰컴타운 버튼 활성/비활성화 처리
        Transform tf = socialInfoView.Find("TownButton");
        if (ManagerBase<DataManager>.Instance.GetResident().ID == socialData.AvatarId)
        {
            // 나의 프로필이면 웰컴타운 빳을 가림
            tf.gameObject.SetActive(false);
        }
        else
        {
            tf.gameObject.SetActive(true);
            tf.GetComponent<TButtonEnabler>().enableButton = !isNeedLevelup;
        }

        // 버튼 활성/비활성화 이미지 처리
        if (tf.GetComponent<TButtonEnabler>().enableButton)
        {
            // The icon follows the enabler flag. On the own profile the branch above leaves that
            // flag at whatever value it last held.
            tf.FindChild("Icon").GetComponent<UISprite>().spriteName = "Townsocial_Ic02gofriends";
        }
        else
        {
            tf.FindChild("Icon").GetComponent<UISprite>().spriteName = "Townsocial_Ic02gofriendsOff";
        }

        // 레벨
        level.text = socialData.AvatarInfo.LevelPoint.ToNumberString();
        // 친구수
        socialInfoView.Find("Friend/Label").GetComponent<UILabel>().text = socialData.AvatarInfo.GameFriendCount.ToNumberString() + "/" + BlueprintStorage.Instance.Tables.Constant[ConstantType.GameFriendCountMax].Value;
        // 팔로워수
        socialInfoView.Find("Follower/Label").GetComponent<UILabel>().text = socialData.AvatarInfo.FollowerCount.ToNumberString();

        // Relation is a bit set, so both bits can be on at once. The label prefers Friend over
        // Follower.
        bool isFriend = (socialData.AvatarInfo.Relation & AvatarRelation.Friend) != 0;
        bool isFollower = (socialData.AvatarInfo.Relation & AvatarRelation.Follower) != 0;
        string relationText = "Avatar_Relation_None";
        if (isFriend)
        {
            relationText = "Avatar_Relation_Friend";
        }
        else if (isFollower)
        {
            relationText = "Avatar_Relation_Follower";
        }

        socialInfoView.Find("Favor/Relation/Label").GetComponent<UILabel>().text = StringUtil.GetUIString(relationText);

        relationFriend.gameObject.SetActive(true);

        if (isNeedLevelup)
        {
            relationFriend.Find("AddFriend").gameObject.SetActive(false);
            relationFriend.Find("DelFriend").gameObject.SetActive(false);
        }
        else
        {
            relationFriend.Find("AddFriend").gameObject.SetActive(!isFriend);
            relationFriend.Find("DelFriend").gameObject.SetActive(isFriend);
        }

        // Both bits give weFriend, Follower alone gives myFollow, Friend alone gives myFriend, and
        // neither gives noFriend.
        string friendType = noFriend;

        if (isFriend && isFollower)
        {
            friendType = weFriend;
        }
        else if (isFollower)
        {
            friendType = myFollow;
        }
        else if (isFriend)
        {
            friendType = myFriend;
        }

        relationFriend.Find("Icon").GetComponent<UISprite>().spriteName = friendType;

        // The blank texture is set first, so a failed download leaves it in place; the callback
        // replaces it only with a non-null texture.
        socialInfoView.Find("User/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetMiscTexture("BlankProfile");

        GameManager.Tools.DownloadProfileThumbnail(socialData.AvatarId, GOAction<Texture2D>.New(gameObject)
            .OnLive(a =>
            {
                if (a != null)
                {
                    socialInfoView.Find("User/Icon").GetComponent<UITexture>().mainTexture = a;
                }
            }));
    }

    /// <summary>
    /// Only stops the wait panel once FetchExtraData has found cached data.
    /// </summary>
    private void FetchExtraDataToView()
    {
        transform.Find("Child/WaitPanel").GetComponent<TWaitPanel>().Stop();        
    }

    protected override void OnEndExpand()
    {
        
        // Runs only when an appearance is assigned. If data arrives after expansion,
        // SetCharacterAppearence shows the model itself.
        if (avatarLookView != null && avatarLookView.avatarAppearence != null)
        {
            avatarLookView.ShowAppearence(false, 1f);

            socialInfoView.Find("Character/Mask").GetComponent<UITexture>().mainTexture = ManagerBase<UIManager>.Instance.characterViewRT;
        }
    }

    /// <summary>
    /// Hides the model and detaches the shared character render texture from the mask before the
    /// popup shrinks.
    /// </summary>
    protected override void OnBeginShrink()
    {
        if (avatarLookView != null && avatarLookView.avatarAppearence != null)
        {
            avatarLookView.HideAppearence();
            socialInfoView.Find("Character/Mask").GetComponent<UITexture>().mainTexture = null;
        }
    }

    /// <summary>
    /// Returns when socialData is already set, which happens when ResetLayOut built the own profile
    /// or used a valid cache entry. Only a pending request is completed here: the cache is read
    /// again, and the method either alerts an unknown user or fills the view.
    /// </summary>
    public void FetchData(long fetchedAvatarID)
    {
        if (fetchedAvatarID != avatarID)
            return;

        if (socialData != null)
            return;

        viewTransform.Find("WaitPanel").GetComponent<TWaitPanel>().Stop();
        socialData = ManagerBase<DataManager>.Instance.GetAvatarSocialInfo(avatarID);
        if (socialData == null || socialData.AvatarInfo == null)
        {
            ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, "Alert_UnknownUser");
        }
        else
        {
            FetchDataToView();
        }
    }

    /// <summary>
    /// Unlike FetchData, this does not skip when socialData is already set, and it accepts data
    /// with a null AvatarInfo.
    /// </summary>
    public void FetchExtraData(long fetchedAvatarID)
    {
        if (fetchedAvatarID != avatarID)
            return;

        viewTransform.Find("WaitPanel").GetComponent<TWaitPanel>().Stop();
        socialData = ManagerBase<DataManager>.Instance.GetAvatarSocialInfo(avatarID);
        if (socialData == null)
        {
            ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, "Alert_UnknownUser");
        }
        else
        {
            FetchExtraDataToView();     
        }
    }

    /// <summary>
    /// Builds a fresh appearance from gender, the hair and skin colours, and the five outfit slots,
    /// then hands it to avatarLookView.
    /// </summary>
    private void SetCharacterAppearence()
    {
        CharacterAppearenceData data = new CharacterAppearenceData();
        data.Initialize();
        data.Gender = socialData.AvatarInfo.Gender;
        // Outfits
        data.HairColorRefID = socialData.AvatarInfo.Outfit.HairColorRef;
        data.SkinColorRefID = socialData.AvatarInfo.Outfit.SkinColorRef;
        data.SetEquipment(socialData.AvatarInfo.Outfit.HairRef);
        data.SetEquipment(socialData.AvatarInfo.Outfit.FaceRef);
        data.SetEquipment(socialData.AvatarInfo.Outfit.BodyRef);
        data.SetEquipment(socialData.AvatarInfo.Outfit.HeadAccRef);
        data.SetEquipment(socialData.AvatarInfo.Outfit.BodyAccRef);

        avatarLookView.avatarAppearence = data;
        
        // If the popup is already expanded, OnEndExpand has already run without this data, so the
        // model is shown and the render texture attached here.
        if(currentState == WidgetState.Expanded)
        {
            avatarLookView.ShowAppearence(false, 1f);
            socialInfoView.Find("Character/Mask").GetComponent<UITexture>().mainTexture = ManagerBase<UIManager>.Instance.characterViewRT;
        }
    }

    public void OnClickClose()
    {
        // Clicks are ignored unless the widget reports that it is expanded.
        if (!IsExpanded())
            return;
        
        if (isExistBackWidget)
        {
            Hide();
        }
        else
        {
            ManagerBase<UIManager>.Instance.ChangeToBasicState();

            // Coming from the friend list, the Friend Widget is reopened as a GUI view after the
            // reset to the basic state.
            if(isConnectFromFriend)
                ManagerBase<UIManager>.Instance.ChangeState(new UIStateGUIView("Friend Widget", GUIViewOption.Default | GUIViewOption.NoDim | GUIViewOption.CloseOnTouchBG));
        }
    }

    private void OnNavigateBack()
    {
        OnClickClose();
    }

    public void OnClickVisitTown()
    {
        if (!IsExpanded())
            return;

        // No trip is made when the player is already in their own town and the profile is their
        // own.
        if (ManagerBase<DataManager>.Instance.IsInMyTown() && socialData.AvatarId == ManagerBase<DataManager>.Instance.GetMyAvatar().ID)
            return;

        if (ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.GUIView)
            return;

        // The level must be above the minimum constant: with a limit of 10, level 10 gets the
        // alert and level 11 may travel.
        if (socialData.AvatarInfo.LevelPoint <= BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.TownVisitLevelLimitMin))
        {
        	ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Info, "Aert_NotEnough_Level");
            return;
        }

        // The popup is hidden and the UI reset before the town is left.
        Hide();
        ManagerBase<UIManager>.Instance.ChangeToBasicState();
        SceneHelper.LeaveTown(socialData.AvatarInfo.TownId);
    }

    public void OnClickAddFriend()
    {
        if (friendBtnLock)
            return;

        // The trip is refused only when the count equals the maximum constant.
        short gameFriendCount = ManagerBase<DataManager>.Instance.GetMyAvatar().GameFriendCount;
		int max = BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.GameFriendCountMax);
        if (gameFriendCount == max)
        {
            ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, "Alert_FriendCountMax");
            return;
        }

        QuestionWidget widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Question Widget") as QuestionWidget;
        widget.questionText = StringUtil.GetUIString("Question_AddFriend");

        GameObject actionHost = gameObject;

        // On Yes, the buttons are locked and the add request is sent; its reply calls ResetLayOut,
        // which rereads the data and clears the lock. Any other answer changes nothing.
        widget.resultCallback = GOAction<QuestionResult>.New(actionHost)
            .OnLive(result =>
            {
                switch (result)
                {
                    case QuestionResult.Yes:
                        friendBtnLock = true;
						NetworkHelper.SendFriendAdd(socialData.AvatarId, null, GOAction.New (actionHost)
							.OnLive(() => 
							{
								ResetLayOut();
							}));
                        break;
                }
            });
        
    }

    public void OnClickDelFriend()
    {
        if (friendBtnLock)
            return;

        QuestionWidget widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Question Widget") as QuestionWidget;
        widget.questionText = StringUtil.GetUIString("Question_RemoveFriend");

        GameObject actionHost = gameObject;

        // Same flow as adding a friend, but without a friend-count check before asking.
        widget.resultCallback = GOAction<QuestionResult>.New(actionHost)
            .OnLive(result =>
            {
                switch (result)
                {
                    case QuestionResult.Yes:
                        friendBtnLock = true;
						NetworkHelper.SendFriendRemove(socialData.AvatarId, GOAction.New (actionHost)
							.OnLive(() => 
							{
								ResetLayOut();
							}));
                        break;
                }
            });
    }

    public void OnClickIcon()
    {
        OnClickViewPicture();
    }

    public void OnClickViewPicture()
    {
		// Opens only when the thumbnail slot holds a texture, which FetchDataToView ensures by
		// setting the blank texture first.
		if (socialInfoView.Find ("User/Icon").GetComponent<UITexture>().mainTexture != null)
		{
			pictureViewer.gameObject.SetActive (true);

			pictureViewer.Find ("Image").GetComponent<UITexture> ().mainTexture = null;

			// The large image is cleared, then filled with the downloaded picture, or with the
			// current thumbnail when the download returns null.
			GameManager.Tools.DownloadProfileHQ (avatarID, GOAction<Texture2D>.New (gameObject)
				.OnLive (a => 
					{
						if (a == null)
						{
							pictureViewer.Find ("Image").GetComponent<UITexture> ().mainTexture = socialInfoView.Find ("User/Icon").GetComponent<UITexture> ().mainTexture;
						}
						else
						{
							pictureViewer.Find ("Image").GetComponent<UITexture> ().mainTexture = a;
						}
					}));
		}
    }

    public void OnClickClosePicture()
    {
        pictureViewer.gameObject.SetActive(false);
    }

    /// <summary>
    /// Replaces the thumbnail directly, without a download.
    /// </summary>
    public void UpdateMyProfileThumbnail(Texture tex)
    {
        socialInfoView.Find("User/Icon").GetComponent<UITexture>().mainTexture = tex; 
    }

    public void OnClickFameInfo()
    {
		ManagerBase<WidgetManager>.Instance.ShowWidget ("Fame Info Widget");
    }

}
