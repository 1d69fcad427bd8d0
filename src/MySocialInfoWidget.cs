/*
 * Profile popup for an avatar, either the local player's or one loaded by avatarID. When opened,
 * it takes social data from the local resident, from an unexpired cache entry, or from a network
 * request answered through FetchData. ShowBaseInfo then fills in the name, level, avatar preview,
 * counters and profile thumbnail. For the player's own avatar it also handles greeting edits,
 * which are sent when the popup finishes shrinking. It handles nickname changes behind a
 * confirmation dialog, and profile picture upload and removal in thumbnail and high-quality sizes.
 * Expand and shrink callbacks show and hide the 3D avatar preview that is rendered into the mask
 * texture.
 */
using Core;
using QuavaRix;
using QuavaRix.Blueprint;
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Color = UnityEngine.Color;

public class MySocialInfoWidget : PopupBaseType1
{
    public Transform socialInfoView;
    public Transform pictureTooltip;
    public Transform editNameTooltip;
    public Transform pictureViewer;

    public UILabel level;
    public UIInput userGreeting;
    public UIInput nickname;

    public TButtonEnabler removePictureEnabler;
    public TButtonEnabler viewPictureEnabler;

    // 타운에디터에서 세팅된 아바타ID
    public long avatarID = 0;

    // 친구에서 접속했는지, 이 윈도우가 전투힙윈도우 위에 올라가 있는지.
    public bool isConnectFromFriend = false;
    /// <summary>
    /// When true, closing only hides this popup and leaves the UI state unchanged.
    /// </summary>
    public bool isExistBackWidget = false;

    /// <summary>
    /// This is null while a network fetch is pending. FetchData relies on that to accept the reply.
    /// </summary>
    private SocialData socialData = null;
    private AvatarLookView avatarLookView = null;

    private const int defauleFameRef = 1;
    private const int tooltipBGSmall = 180;
    private const int tooltipBGBig = 250;

    private const string noFriend = "Frd_01No";
    private const string myFollow = "Frd_02You";
    private const string myFriend = "Frd_03I";
    private const string weFriend = "Frd_04We";

    /// <summary>
    /// Holds the greeting as the player typed it, so a re-layout restores the unsent edit instead
    /// of the stored greeting.
    /// </summary>
    private string lastGreeting = null;

    // Unity instance methods

    protected override void Start()
    {
        base.Start();
        SetupViewTransform(transform.Find("Child"));
    }

    // PopupBaseTooltip overrides

    protected override void OnUpdateView()
    {
        ResetLayOut();
    }

    public Transform GetProfileImageTarget()
    {
        return transform.Find("Child/BaseInfo/User/Icon/Frame");
    }

    void ResetLayOut()
    {
        // The preview's appearance is cleared so the expand and shrink handlers skip it until new
        // data has been applied.
        avatarLookView = transform.Find("Child/BaseInfo/Character/BG").GetComponent<AvatarLookView>();
        avatarLookView.avatarAppearence = null;

        // Resident
        ResidentData resident = DataManager.Instance.GetResident();
        // For the local resident, the social data is built from local resident and house data and
        // written to the cache, so no request is needed.
        if (resident.ID == avatarID)
        {
            socialData = new SocialData();
            socialData.SetAvatarPreview(resident, DataManager.Instance.GetHouse());
            DataManager.Instance.SetAvatarSocialInfo(this.avatarID, socialData);

            transform.Find("Child/WaitPanel").GetComponent<TWaitPanel>().Stop();
            ShowBaseInfo();
        }
        else
        {
            socialData = DataManager.Instance.GetAvatarSocialInfo(avatarID);
            // A missing entry or one whose CacheExpireAt is already past the network clock is
            // discarded. A preview request is then sent, and the wait panel plays until FetchData
            // is called.
            if (socialData == null || socialData.CacheExpireAt < NetworkManager.Instance.Now)
            {
                socialData = null;
                NetworkHelper.SendAvatarPreview(avatarID);
                transform.Find("Child/WaitPanel").GetComponent<TWaitPanel>().Play();
            }
            else
            {
                // A fresh cache entry without AvatarInfo means the avatar is unknown, so only an
                // alert is shown.
                if (socialData.AvatarInfo == null)
                {
                    WidgetManager.Instance.Alert(AlertMessageType.Prohibition, "Alert_UnknownUser");
                }
                else
                {
                    transform.Find("Child/WaitPanel").GetComponent<TWaitPanel>().Stop();
                    ShowBaseInfo();
                }
            }
        }

        transform.Find("Child/Backscreen").gameObject.SetActive(isExistBackWidget);
    }

    /// <summary>
    /// Called when avatar data arrives. Replies for other avatars are ignored, and so are replies
    /// that come after the data is already set. Only a fetch started by ResetLayOut, which left
    /// socialData null, is applied.
    /// </summary>
    public void FetchData(long fetchedAvatarID)
    {
        if (fetchedAvatarID != avatarID)
        {
            return;
        }

        if (socialData != null)
        {
            return;
        }
        viewTransform.Find("WaitPanel").GetComponent<TWaitPanel>().Stop();
        socialData = DataManager.Instance.GetAvatarSocialInfo(avatarID);
        if (socialData == null || socialData.AvatarInfo == null)
        {
            WidgetManager.Instance.Alert(AlertMessageType.Prohibition, "Alert_UnknownUser");
        }
        else
        {
            ShowBaseInfo();
        }
    }

    private void ShowBaseInfo()
    {
        transform.Find("Child/WaitPanel").gameObject.SetActive(false);

        // The name, level and greeting come from the viewed avatar's socialData. Fame, EXP and the
        // resource counters come from the local player's avatar.
        MyAvatarData myAvatar = DataManager.Instance.GetMyAvatar();

        // CharacterView
        SetCharacterAppearence();
        SetFameIcon(socialInfoView, myAvatar.AvatarFame);

        userGreeting.characterLimit = BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.GreetingLengthMax);
        userGreeting.selectAllTextOnFocus = false;
        // A greeting typed earlier in this session takes precedence over the stored one, and a
        // null stored greeting shows as empty.
        if (lastGreeting != null)
        {
            userGreeting.value = lastGreeting;
        }
        else
        {
            userGreeting.value = socialData.AvatarInfo.Greeting == null ? string.Empty : socialData.AvatarInfo.Greeting;
        }
        userGreeting.transform.Find("Edit/Label").GetComponent<UILabel>().text = userGreeting.label.text.Length.ToString() + "/" + userGreeting.characterLimit.ToString();

        // BaseInfo
        socialInfoView.Find("Name").GetComponent<UILabel>().text = socialData.AvatarInfo.Nickname;

        level.text = socialData.AvatarInfo.LevelPoint.ToNumberString();
        // The ratio is 0 when Exp is 0, and otherwise capped at 1. For example, 50/200 gives 0.25
        // and 250/200 gives 1. If MaxExp is 0, the float division gives infinity, which is also
        // capped to 1.
        float ratio = myAvatar.Stat.Exp == 0 ? 0 : Mathf.Min((float)myAvatar.Stat.Exp / (float)myAvatar.Stat.MaxExp, 1);

        socialInfoView.Find("EXP").GetComponent<UISlider>().value = ratio;
        socialInfoView.Find("EXP/Rate").GetComponent<UILabel>().text = myAvatar.Stat.Exp.ToNumberString() + "/" + myAvatar.Stat.MaxExp.ToNumberString();

        // Social Info
        Transform socialTransform = socialInfoView.Find("SocialInfo");
        // Each counter is blank when its Update call returns null, and otherwise shows count/max.
        // Each Update method is called twice, once for the null check and once for the value.
        socialTransform.Find("Water/Label").GetComponent<UILabel>().text = myAvatar.UpdateWaterBucket() == null ? string.Empty : myAvatar.UpdateWaterBucket().FarmWaterBucketCount + "/" + BlueprintStorage.Const.MaxWaterCount;
        socialTransform.Find("Letter/Label").GetComponent<UILabel>().text = myAvatar.UpdateLetterPaper() == null ? string.Empty : myAvatar.UpdateLetterPaper().LetterPaperCount + "/" + BlueprintStorage.Const.MaxLetterCount;
        socialTransform.Find("Feed/Label").GetComponent<UILabel>().text = myAvatar.UpdateAquariumFeed() == null ? string.Empty : myAvatar.UpdateAquariumFeed().AquariumFishFeedCount + "/" + BlueprintStorage.Const.MaxFeedCount;
        socialTransform.Find("Hand/Label").GetComponent<UILabel>().text = myAvatar.UpdateSpecialtyCount() == null ? string.Empty : myAvatar.UpdateSpecialtyCount().HandCount + "/" + BlueprintStorage.Const.MaxHandCount;
        socialTransform.Find("Package/Label").GetComponent<UILabel>().text = myAvatar.Ticket.FindItemByRefType(TicketType.PackageStamp).ToNumberString();

        // UserImage
        removePictureEnabler.enableButton = false;
        viewPictureEnabler.enableButton = false;
        socialInfoView.Find("User/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetMiscTexture("BlankProfile");
        GameManager.Tools.DownloadProfileThumbnail(socialData.AvatarId,
            GOAction<Texture2D>.New(gameObject)
            .OnLive((Texture2D tex) =>
            {
                if (tex != null)
                {
                    removePictureEnabler.enableButton = true;
                    viewPictureEnabler.enableButton = true;
                    socialInfoView.Find("User/Icon").GetComponent<UITexture>().mainTexture = tex;
                }
            })
        );

        socialInfoView.gameObject.SetActive(true);
    }

    /// <summary>
    /// Builds the appearance from the viewed avatar's outfit. It renders the preview only if the
    /// popup is already expanded; otherwise OnEndExpand renders it later.
    /// </summary>
    void SetCharacterAppearence()
    {
        CharacterAppearenceData appearance = new CharacterAppearenceData();
        appearance.Initialize();

        appearance.Gender = socialData.AvatarInfo.Gender;
        appearance.HairColorRefID = socialData.AvatarInfo.Outfit.HairColorRef;
        appearance.SkinColorRefID = socialData.AvatarInfo.Outfit.SkinColorRef;

        appearance.SetEquipment(socialData.AvatarInfo.Outfit.HairRef);
        appearance.SetEquipment(socialData.AvatarInfo.Outfit.FaceRef);
        appearance.SetEquipment(socialData.AvatarInfo.Outfit.BodyRef);
        appearance.SetEquipment(socialData.AvatarInfo.Outfit.HeadAccRef);
        appearance.SetEquipment(socialData.AvatarInfo.Outfit.BodyAccRef);
        avatarLookView.avatarAppearence = appearance;
        if (currentState == WidgetState.Expanded)
        {
            avatarLookView.ShowAppearence();
            viewTransform.Find("BaseInfo/Character/Mask").GetComponent<UITexture>().mainTexture = ManagerBase<UIManager>.Instance.characterViewRT;
        }
    }

    protected override void OnEndExpand()
    {
        if (avatarLookView != null && avatarLookView.avatarAppearence != null)
        {
            avatarLookView.ShowAppearence();
            viewTransform.Find("BaseInfo/Character/Mask").GetComponent<UITexture>().mainTexture = ManagerBase<UIManager>.Instance.characterViewRT;
        }
    }

    /// <summary>
    /// The preview is hidden and the mask texture released as shrinking starts, so the shared
    /// character render texture is not shown while the popup closes.
    /// </summary>
    protected override void OnBeginShrink()
    {
        if (avatarLookView != null && avatarLookView.avatarAppearence != null)
        {
            avatarLookView.HideAppearence();
            viewTransform.Find("BaseInfo/Character/Mask").GetComponent<UITexture>().mainTexture = null;
        }
    }

    /// <summary>
    /// The greeting is sent only once the popup has finished closing, not on every keystroke.
    /// </summary>
    protected override void OnEndShrink()
    {
        SubmitGreeting();
    }

    /// <summary>
    /// Looks up the Fame table row by FameRef and appends "_30" to its icon name. For example, an
    /// icon "Fame_A" becomes the sprite "Fame_A_30".
    /// </summary>
    private void SetFameIcon(Transform targetView, AvatarFame avatarFame)
    {
        int fameRef = avatarFame.FameRef;
        QuavaRix.Blueprint.Fame fameBP = BlueprintStorage.Instance.Tables.Fame[fameRef];

        StringBuilder fameIconBuilder = new StringBuilder(fameBP.FameIcon);
        fameIconBuilder.Append("_30");

        targetView.Find("Fame").GetComponent<UISprite>().spriteName = fameIconBuilder.ToString();
        targetView.Find("Fame/Label").GetComponent<UILabel>().text = fameBP.L10N().ExtName;
        targetView.Find("Fame/Label-Point").GetComponent<UILabel>().text = avatarFame.FamePoint.ToNumberString();
    }

    public void OnClickClose()
    {
        if (!IsExpanded()) { return; }

        // If the popup was opened over another widget, hiding returns to it. Otherwise the UI goes
        // back to the basic state and reopens the friend widget if the player came from there.
        if (isExistBackWidget)
        {
            Hide();
        }
        else
        {
            ManagerBase<UIManager>.Instance.ChangeToBasicState();

            if (isConnectFromFriend)
            {
                ManagerBase<UIManager>.Instance.ChangeState(new UIStateGUIView("Friend Widget", GUIViewOption.Default | GUIViewOption.NoDim | GUIViewOption.CloseOnTouchBG, null));
            }
        }
    }

    public void OnNavigateBack()
    {
        OnClickClose();
    }

    public void OnClickProfile()
    {
        pictureTooltip.gameObject.SetActive(true);
    }

    public void OnClickRoseManager()
    {
        ManagerBase<UIManager>.Instance.ChangeState(new UIStateGUIView("Rose Info Widget", GUIViewOption.Default, null));
    }

    public void OnClickEditName()
    {
        // Only the player's own nickname can be edited.
        if (socialData.AvatarId != DataManager.Instance.GetMyAvatarID())
        {
            return;
        }

        editNameTooltip.gameObject.SetActive(true);
        editNameTooltip.Find("NameInput/Label").GetComponent<UILabel>().text = socialData.AvatarInfo.Nickname;
        editNameTooltip.Find("NameInput/Edit/Label").GetComponent<UILabel>().text
            = nickname.label.text.Length.ToString() + "/" + nickname.characterLimit.ToString();

        UILabel crystalLabel = editNameTooltip.Find("Button/Crystal/Label").GetComponent<UILabel>();
        crystalLabel.color = Color.white;

        // A change count below 2 shows "Free". Otherwise it shows the crystal cost, in red when
        // the player holds fewer crystals than that.
        if (DataManager.Instance.GetMyAvatar().NicknameChangeCount < 2)
        {
            crystalLabel.text = StringUtil.GetUIString("Free");
        }
        else
        {
            int freeNickNameCost = BlueprintStorage.Instance.GetConstantInt(ConstantType.NicknameChangeCrystal);
            crystalLabel.text = freeNickNameCost.ToNumberString();
            if (DataManager.Instance.GetMyAvatar().Money.Crystal < freeNickNameCost)
            {
                crystalLabel.color = Color.red;
            }
        }
    }

    void SubmitGreeting()
    {
        // The greeting is submitted only for the player's own avatar inside their own town.
        if (socialData != null && DataManager.Instance.IsInMyTown() && socialData.AvatarId == DataManager.Instance.GetMyAvatar().ID)
        {
            string origGreeting = socialData.AvatarInfo.Greeting == null ? string.Empty : socialData.AvatarInfo.Greeting;
            string curGreeting = DataHelper.ApplyFilter(userGreeting.value, DataManager.Instance.GetChatFilter());

            // The filtered greeting is sent only when it differs from the stored one and fits the
            // length limit. The local copy is updated at the same time, so closing again without
            // edits sends nothing.
            if (origGreeting != curGreeting && curGreeting.Length <= BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.GreetingLengthMax))
            {
                socialData.AvatarInfo.Greeting = curGreeting;
                NetworkHelper.SendAvatarGreetingChange(curGreeting);
            }
        }
    }

    public void OnChangeGreeting()
    {
        if (!IsExpanded()) { return; }

        // The counter uses the input value after processing, and lastGreeting keeps it for the
        // next layout.
        userGreeting.value = GUIUtil.ReplaceEnterKeyString(userGreeting.value, 1);
        userGreeting.transform.Find("Edit/Label").GetComponent<UILabel>().text = userGreeting.value.Length.ToString() + "/" + userGreeting.characterLimit.ToString();
        lastGreeting = userGreeting.value;
    }

    public void OnSubmitNickName()
    {
        if (!IsExpanded()) { return; }

        nickname.value = GUIUtil.ReplaceEnterKeyString(nickname.value, 1);
        nickname.transform.Find("Edit/Label").GetComponent<UILabel>().text = nickname.value.Length.ToString() + "/" + nickname.characterLimit.ToString();
    }

    public void OnClickEmpty()
    {
        pictureTooltip.gameObject.SetActive(false);
        editNameTooltip.gameObject.SetActive(false);
    }

    public void OnClickNameChange()
    {
        string name = nickname.value;
        // An empty name, one shorter than the minimum length, or one equal to the current nickname
        // all give the same input alert.
        if (string.IsNullOrEmpty(name) || name.Length < BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.NicknameLengthMin) || name == socialData.AvatarInfo.Nickname)
        {
            WidgetManager.Instance.Alert(AlertMessageType.Prohibition, "Alert_InputNickname");
            return;
        }

        // Allows only digits, Latin letters, Hangul jamo and syllables, and the listed CJK range.
        // No spaces or symbols are accepted.
        if (!Regex.IsMatch(name, @"^[0-9a-zA-Zㄱ-ㅎ가-힣一-龥]*$"))
        {
            WidgetManager.Instance.Alert(AlertMessageType.Prohibition, "Alert_NickNamePattern");
            return;
        }

        List<string> loadedFilter = DataHelper.LoadNameFilter();
        bool canUseName = DataHelper.CanUseName(name, loadedFilter);
        if (!canUseName)
        {
            WidgetManager.Instance.Alert(AlertMessageType.Prohibition, "Alert_Filter_Words");
            return;
        }

        // 1회는 공짜, 그 이후부턴 크리스탈 차감
        if (DataManager.Instance.GetMyAvatar().NicknameChangeCount >= 2 &&
            DataManager.Instance.GetMyAvatar().Money.Crystal < BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.NicknameChangeCrystal))
        {
            ManagerBase<UIManager>.Instance.ChangeToBasicState();
            ManagerBase<UIManager>.Instance.ShowDiamondShopWidget();
            return;
        }

        // The button stays disabled until the server replies or the player declines, which blocks
        // a duplicate submit.
        editNameTooltip.Find("Button").GetComponent<TButtonEnabler>().enableButton = false;
        QuestionWidget widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Question Widget") as QuestionWidget;
        widget.questionText = StringUtil.GetUIString("Question_NameSubmit", name);
        GameObject actionHost = this.gameObject;
        widget.resultCallback = GOAction<QuestionResult>.New(actionHost).OnLive(
            (QuestionResult result) =>
            {
                switch (result)
                {
                    case QuestionResult.Yes:
                        {
                            NetworkHelper.SendAvatarNicknameChange(name,
                                GOAction<NicknameResult>.New(actionHost).OnLive(
                                    (NicknameResult protoResult) =>
                                    {
                                        editNameTooltip.Find("Button").GetComponent<TButtonEnabler>().enableButton = true;
                                        if (protoResult == NicknameResult.Success)
                                        {
                                            editNameTooltip.gameObject.SetActive(false);
                                            socialData.AvatarInfo.Nickname = name;

                                            NickNameChangeCompleted();
                                        }
                                    }
                                ).OnDead(
                                    (NicknameResult protoResult) =>
                                    {
                                        if (protoResult == NicknameResult.Success)
                                        {
                                            socialData.AvatarInfo.Nickname = name;
                                        }
                                    }
                                )
                            );
                        }
                        break;
                    default:
                        editNameTooltip.Find("Button").GetComponent<TButtonEnabler>().enableButton = true;
                        break;
                }
            }
        );
    }

    void NickNameChangeCompleted()
    {
        viewTransform.Find("BaseInfo/Name").GetComponent<UILabel>().text = socialData.AvatarInfo.Nickname;
        WidgetManager.Instance.Alert(AlertMessageType.Info, "Alert_NickNameChanged");
    }

    public void OnClickTakePicture()
    {
        pictureTooltip.gameObject.SetActive(false);
        PhotoSelector photoSelector = GameManager.Tools.photoSelector;
        photoSelector.StartCamera(OnLoadPicture);
    }

    public void OnClickCameraAlbum()
    {
        pictureTooltip.gameObject.SetActive(false);
        PhotoSelector photoSelector = GameManager.Tools.photoSelector;
        photoSelector.StartAlbum(OnLoadPicture);
    }

    /// <summary>
    /// Makes a 128x128 thumbnail and a 512x512 version. The high-quality upload starts only after
    /// the thumbnail upload succeeds. This local avatarID is the player's own ID, not the avatarID
    /// field.
    /// </summary>
    void OnLoadPicture(Texture2D tex)
    {
        Texture2D thumbnail = GUIUtil.ResizeAndCrop(tex, 128, 128);
        Texture2D hq = GUIUtil.ResizeAndCrop(tex, 512, 512);
        long avatarID = DataManager.Instance.GetMyAvatarID();
        GameObject actionHost = this.gameObject;
        GameManager.Tools.profileUploader.Upload(avatarID, thumbnail,
            GOAction<bool>.New(actionHost).OnLive((bool thumbnaleOkay) =>
            {
                if (thumbnaleOkay)
                {
                    UpdateMyProfileThumbnail(thumbnail);
                }
            }).OnAlways((bool thumbnaleOkay) =>
            {
                if (thumbnaleOkay)
                {
                    GameManager.Tools.profileDownloader.UpdateCache(avatarID, thumbnail);
                    GameManager.Tools.profileHQUploader.Upload(avatarID, hq,
                        GOAction<bool>.New(actionHost).OnLive((bool hqOkay) =>
                        {
                            // The view and remove buttons follow the HQ upload's result, so a
                            // failed HQ upload leaves them disabled.
                            viewPictureEnabler.enableButton = hqOkay;
                            removePictureEnabler.enableButton = hqOkay;
                        }).OnAlways((bool hqOkay) =>
                        {
                            if (hqOkay)
                            {
                                GameManager.Tools.profileHQDownloader.UpdateCache(avatarID, hq);
                            }
                        }),
                        "postfix=h");
                    // The event is sent right after the HQ upload starts, without waiting for its
                    // result.
                    ManagerBase<WorldEventManager>.Instance.SendEvent(E_WORLD_EVENT.UI_MY_PROFILE_PICTURE_UPLOADED);
                }
            }),
            null);
    }

    /// <summary>
    /// Clears both cached sizes and requests deletion of both uploads. The deletes pass null
    /// callbacks, so the buttons are disabled at once without waiting for a result.
    /// </summary>
    public void OnClickRemovePicture()
    {
        pictureTooltip.gameObject.SetActive(false);
        long avatarID = DataManager.Instance.GetMyAvatarID();
        GameManager.Tools.profileDownloader.DeleteCache(avatarID);
        GameManager.Tools.profileHQDownloader.DeleteCache(avatarID);
        GameManager.Tools.profileUploader.Delete(avatarID, null, null);
        GameManager.Tools.profileHQUploader.Delete(avatarID, null, "postfix=h");
        UpdateMyProfileThumbnail(ResourceHelper.GetMiscTexture("BlankProfile"));
        removePictureEnabler.enableButton = false;
        viewPictureEnabler.enableButton = false;
    }

    public void UpdateMyProfileThumbnail(Texture tex)
    {
        viewTransform.Find("BaseInfo/User/Icon").GetComponent<UITexture>().mainTexture = tex;
    }


    public void OnClickViewPicture()
    {
        if (!viewPictureEnabler.enableButton)
        {
            return;
        }
        pictureTooltip.gameObject.SetActive(false);
        pictureViewer.gameObject.SetActive(true);
        pictureViewer.Find("Image").GetComponent<UITexture>().mainTexture = null;
        // The download uses the avatarID field. A null result falls back to the thumbnail
        // currently shown in the widget.
        GameManager.Tools.DownloadProfileHQ(
            avatarID,
            GOAction<Texture2D>.New(gameObject).OnLive(
                (Texture2D tex) =>
                {
                    if (tex == null)
                    {
                        pictureViewer.Find("Image").GetComponent<UITexture>().mainTexture = viewTransform.Find("BaseInfo/User/Icon").GetComponent<UITexture>().mainTexture; //cached widget thumbnail
                    }
                    else
                    {
                        pictureViewer.Find("Image").GetComponent<UITexture>().mainTexture = tex;
                    }
                }
            )
        );
    }

    public void OnClickClosePicture()
    {
        pictureViewer.gameObject.SetActive(false);
    }

    public void OnClickShortcutToEquipmentBoost()
    {
        // The popup is closed first so the equipment view replaces the state closing leaves.
        OnClickClose();
        ManagerBase<UIManager>.Instance.ChangeToGUIView("Equipment Category Widget", GUIViewOption.Default, null);
    }

}
