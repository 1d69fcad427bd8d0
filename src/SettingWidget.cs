/*
 * Drives a tabbed settings popup covering sound, language, notifications, account links and
 * support info. OnUpdateView fills the views from stored local data, the live game config and the
 * player's avatar preferences. ResetPushView builds one notification slot for each local push
 * record, one for each push-enabled server preference, and one system slot. Sound and display
 * toggles are stored and applied at once. Server-side preference edits are collected in
 * changedPreferences and sent only when the popup closes. A language choice waits in selectedLang
 * until it is submitted; submitting resets the data storages and returns to the front-end menu.
 */
using System.Collections.Generic;
using Core;
using QuavaRix;
using QuavaRix.Blueprint;
using UnityEngine;
using AvatarPreference = QuavaRix.AvatarPreference;

/// <summary>
/// Every toggle handler that has a body, and OnClickClose, returns at once unless IsExpanded is
/// true, so input that arrives while the popup is not expanded is dropped.
/// </summary>
public class SettingWidget : PopupBaseType1
{
    /// <summary>
    /// ChangeTab matches the children of both tabs and views by name against the tab number as a
    /// string, so each child's name must be its tab index, for example "2".
    /// </summary>
    public Transform tabs;
    public Transform views;

    public Transform supportView;
    public Transform settingView;
    public Transform notiView;
    public Transform accountView;
    public Transform banListView;

    public Transform avatarResetBtn;

    public GameObject bannedPrefab;
    public GameObject notiPrefab;

    /// <summary>
    /// InitLanguage compares each entry's name with a language code, and each entry needs a "Box"
    /// child that carries a UIToggle.
    /// </summary>
    public Transform[] languageList;

    /// <summary>
    /// OnUpdateView reopens this tab on every refresh, whatever tab was last chosen.
    /// </summary>
    public int startTab = 1;

    private int currentTab;

    /// <summary>
    /// Tracks the master push switch. ResetPushView sets it from the plugin, and
    /// OnClickTogglePushAllow compares against it to ignore callbacks that repeat the current
    /// value.
    /// </summary>
    private bool pushAllAllow;

    /// <summary>
    /// selectedLang is the pending choice and orgLang is the language in effect when the view
    /// opened; the submit button is enabled only while the two differ.
    /// </summary>
    private string selectedLang = string.Empty;
    private string orgLang = string.Empty;

    /// <summary>
    /// savedPreferences stands for the preference state the server already has, while
    /// changedPreferences holds pending edits keyed by type. OnClickClose compares the two before
    /// sending anything.
    /// </summary>
    private Dictionary<AvatarPreferenceType, bool> savedPreferences = new Dictionary<AvatarPreferenceType, bool>();
    private Dictionary<AvatarPreferenceType, bool> changedPreferences = new Dictionary<AvatarPreferenceType, bool>();

    protected override void Start()
    {
        base.Start();

        SetupViewTransform(transform.Find("View"));
        // OnUpdateView and ResetPushView index this map directly, so it must contain
        // OneToOneChatPropose and every key they look up; otherwise the indexer throws
        // KeyNotFoundException.
        savedPreferences = DataManager.Instance.GetMyAvatar().AvatarPreferences;
    }

    protected override void OnUpdateView()
    {
        ChangeTab(startTab);
        
        // The language submit button starts disabled; only OnClickLocale can enable it, once a
        // different language is picked.
        settingView.Find("Locale/Button").GetComponent<UIButton>().isEnabled = false;

        // An empty stored value means no language was ever saved, so the current locale's language
        // is used as the starting choice.
        orgLang = DataManager.Instance.GetLocal().GetData(PlayerLocalData.Key.Setting_Locale, string.Empty);
        if(string.IsNullOrEmpty(orgLang)) orgLang = Locale.Current.Lang;
        selectedLang = orgLang;
        // Only the matching language toggle gets startsActive set, so NGUI shows it as the checked
        // one when the toggles initialise.
        InitLanguage(orgLang);
        
        settingView.Find("Sound/Grid/1/Box").GetComponent<UIToggle>().startsActive = GameConfig.CurrentSetting.BackgroundMusic;
        settingView.Find("Sound/Grid/2/Box").GetComponent<UIToggle>().startsActive = GameConfig.CurrentSetting.FXSound;
        settingView.Find("Other/Grid/1/Box").GetComponent<UIToggle>().startsActive = GameConfig.CurrentSetting.DiaDoubleTouch;
        // The chat toggle shows the server-known value from savedPreferences, not any pending
        // value in changedPreferences.
        settingView.Find("Other/Grid/2/Box").GetComponent<UIToggle>().startsActive = savedPreferences[AvatarPreferenceType.OneToOneChatPropose];
        settingView.Find("Other/Grid/3/Box").GetComponent<UIToggle>().startsActive = GameConfig.CurrentSetting.ShowPosyRain;

        ResetPushView();
        
        supportView.Find("UserInfo/Version").GetComponent<UILabel>().text = GameConfig.GetVersionString();
        // The upper label shows the user ID in the encoded form returned by DataHelper, and the
        // lower label shows the raw number.
        string id_str = DataHelper.ChageValueToBase32(GameManager.Account.UserID);
        supportView.Find("UserInfo/ID").GetComponent<UILabel>().text = string.Format("ID : {0}", id_str);
        supportView.Find("UserID").GetComponent<UILabel>().text = string.Format("ID : {0}", GameManager.Account.UserID);
        supportView.Find("Info/Policy/Label").GetComponent<UILabel>().text = "[u]https://www.ixnelix.com/privacy_Policy[/u]";
        supportView.Find("Info/Terms/Label").GetComponent<UILabel>().text = "[u]https://www.ixnelix.com/tos[/u]";
        UpdateExternalAccountButton();

        // The coupon entry appears only when the avatar has an active Coupon option for this
        // build's market type; a null option list hides it.
        List<MarketOption> options = ManagerBase<DataManager>.Instance.GetMyAvatar().MarketOptions;
        MarketType currentMarket = GameConfig.Build.MarketType;

        bool showCouponWidget = false;
        if(options != null)
        {
            MarketOption option = options.Find(obj => obj.MarketType == currentMarket && obj.OptionType == MarketOptionType.Coupon);
            if(option != null && option.Active)
            {
                showCouponWidget = true;
            }
        }

        supportView.Find("CouponInfo").gameObject.SetActive(showCouponWidget);
    }

    void InitLanguage(string lang)
    {
        // A linear search that stops at the first name match; if nothing matches, no toggle is
        // marked active.
        for(int i = 0; i < languageList.Length; i++)
        {
            if(languageList[i].name.Equals(lang))
            {
                languageList[i].Find("Box").GetComponent<UIToggle>().startsActive = true;
                break;
            }
        }
    }

    public void UpdateExternalAccountButton()
    {
        // isLogin is true when IsLoginBasicExternalAccount returns false, so the first branch of
        // each ternary below gives the disconnected look.
        bool isLogin = !CylarixHubMain.IsLoginBasicExternalAccount();
        accountView.Find("Connect/Grid/GameCenter").gameObject.SetActive(false);
        accountView.Find("Connect/Grid/Google").gameObject.SetActive(true);
        accountView.Find("Connect/Grid/Google").GetComponent<UISprite>().spriteName = isLogin ? "BtBgH69Red" : "BtBgH69Green";
        accountView.Find("Connect/Grid/Google/Label").GetComponent<UILabel>().text = StringUtil.GetUIString(isLogin ? "Setting_GooglePlayDisconnected" : "Setting_GooglePlayConnected");
        accountView.Find("Connect/Grid/Facebook").gameObject.SetActive(true);
        UpdateFBStatus();

        // When OutfitOriginReplaced is set, the reset button shows the crystal cost constant and
        // its double-click button is enabled. Otherwise it shows the "Free" text and the button is
        // force-disabled.
        avatarResetBtn.Find("Crystal/Label").GetComponent<UILabel>().text =
            DataManager.Instance.GetMyAvatar().OutfitOriginReplaced
            ? BlueprintStorage.Instance.GetConstantInt(ConstantType.OutfitOriginReplaceCostCrystal).ToNumberString()
            : StringUtil.GetUIString("Free");
        GOHelper.GetComponent<TDoubleClickButton>(avatarResetBtn.gameObject).enabled = DataManager.Instance.GetMyAvatar().OutfitOriginReplaced;
        if(!GOHelper.GetComponent<TDoubleClickButton>(avatarResetBtn.gameObject).enabled)
        {
            TDoubleClickButton.ForceDisable(avatarResetBtn.gameObject);
        }
    }

    void ResetPushView()
    {
        pushAllAllow = CylarixHubPlugin.IsPushOnOff();
        // Sets the toggle's value directly rather than startsActive, so the displayed state
        // follows the plugin right away.
        notiView.Find("PushAllow/Box").GetComponent<UIToggle>().value = pushAllAllow;
        notiView.Find("PushNightAllow/Box").GetComponent<UIToggle>().value = CylarixHubPlugin.GetIsBlockNightPush();
        // The night-push toggle and its check mark are shown only while push is allowed; otherwise
        // the Disable overlay is shown in their place.
        notiView.Find("PushNightAllow/Box").gameObject.SetActive(pushAllAllow);
        notiView.Find("PushNightAllow/Check").gameObject.SetActive(pushAllAllow);
        notiView.Find("PushNightAllow/Disable").gameObject.SetActive(!pushAllAllow);

        UIScrollView scrollView = notiView.Find("ScrollPanel").GetComponent<UIScrollView>();

        // Each local push slot is named after its record ID padded to two digits, for example ID 3
        // gives "03". OnClickTogglePushAllow later parses these names and only updates children
        // whose name is a positive number.
        foreach(KeyValuePair<int, LocalPush> entry in BlueprintStorage.Instance.Tables.LocalPush.Records)
        {
            GameObject go = NGUITools.AddChild(notiView.Find("ScrollPanel/Grid").gameObject, notiPrefab);
            go.name = entry.Value.ID.ToString("D2");
            go.GetComponent<NotificationSlot>().UpdateLocalPushSlot(entry.Value, pushAllAllow, scrollView);
        }

        int index = 0;
        // Server slots are created only for preferences whose blueprint has Push set, skipping the
        // chat preference, which has its own toggle on the settings tab. index counts only the
        // slots actually added, so with a StartServerPush of 20 the names would run "20", "21",
        // and so on.
        foreach(KeyValuePair<AvatarPreferenceType, bool> entry in savedPreferences)
        {
            QuavaRix.Blueprint.AvatarPreference preference = BlueprintStorage.Instance.Tables.AvatarPreference[entry.Key];
            if(!preference.Push) continue; // no have a child widget;
            if(preference.Type == AvatarPreferenceType.OneToOneChatPropose) continue; // no have a child widget;

            GameObject go = NGUITools.AddChild(notiView.Find("ScrollPanel/Grid").gameObject, notiPrefab);
            go.name = (GameConfig.CurrentSetting.StartServerPush + index).ToString("D2");
            go.GetComponent<NotificationSlot>().UpdateServerPushSlot(entry.Key, pushAllAllow, scrollView);

            index++;
        }

        // The single system slot is named after the configured SystemNoti number, so it also
        // passes the positive-name check used when the master switch changes.
        GameObject sObj = NGUITools.AddChild(notiView.Find("ScrollPanel/Grid").gameObject, notiPrefab);
        sObj.name = GameConfig.CurrentSetting.SystemNoti.ToString("D2");
        sObj.GetComponent<NotificationSlot>().UpdateSystemPushSlot(pushAllAllow, scrollView);
    }

    public void OnClickClose()
    {
        if(!IsExpanded()) return;
        WidgetManager.Instance.HideWidget("Notice2 Widget");

        // Only pending values that differ from the saved ones are sent. For example, a preference
        // switched off and back on, leaving it equal to its saved true, is dropped from the list.
        List<AvatarPreference> list = new List<AvatarPreference>();
        foreach(KeyValuePair<AvatarPreferenceType, bool> entry in changedPreferences)
        {
            if(entry.Value == savedPreferences[entry.Key]) continue;

            list.Add(new AvatarPreference
            {
                Type = entry.Key,
                Active = entry.Value,
            });
        }

        // No request is sent when nothing differs. The popup then returns the UI to its basic
        // state either way.
        if(list.Count > 0)
        {
            NetworkHelper.SendAvatarPreferenceUpdate(list);
        }

        UIManager.Instance.ChangeToBasicState();
    }

    void OnNavigateBack()
    {
        OnClickClose();
    }

    public void OnClickToggleQuality(string index)
    {
    }

    public void OnClickToggleMusic()
    {
        if(!IsExpanded()) return;

        // UIToggle.current is NGUI's reference to the toggle whose change event is firing, so
        // these handlers only work when called from that callback.
        bool val = UIToggle.current.value;
        // Each sound setting is written to local storage, copied into the live config, and then
        // applied through SoundManager so the change is heard at once.
        DataManager.Instance.GetLocal().SetData(PlayerLocalData.Key.Setting_Music, val); 
        GameConfig.CurrentSetting.BackgroundMusic = val;
        SoundManager.Instance.ApplyBackgroundMusic();
    }

    public void OnClickToggleEffect()
    {
        if(!IsExpanded()) return;

        bool val = UIToggle.current.value;
        DataManager.Instance.GetLocal().SetData(PlayerLocalData.Key.Setting_FXSound, val);       
        GameConfig.CurrentSetting.FXSound = val;
        SoundManager.Instance.ApplyFXSound();
    }

    public void OnClickToggleDiaDoubleTouch()
    {
        if(!IsExpanded()) return;

        bool val = UIToggle.current.value;
        DataManager.Instance.GetLocal().SetData(PlayerLocalData.Key.Setting_DiaDoubleTouch, val);
        GameConfig.CurrentSetting.DiaDoubleTouch = val;
    }

    public void OnClickTogglePosyRainTouch()
    {
        if(!IsExpanded()) return;

        bool val = UIToggle.current.value;
        DataManager.Instance.GetLocal().SetData(PlayerLocalData.Key.Setting_ShowPosyRain, val);
        GameConfig.CurrentSetting.ShowPosyRain = val;
    }

    public void OnClickLocale(string lang)
    {
        if(!IsExpanded()) return;

        selectedLang = lang;

        // Picking the original language again disables the button, so the button only offers a
        // real change.
        settingView.Find("Locale/Button").GetComponent<UIButton>().isEnabled = !selectedLang.Equals(orgLang);
    }

    public void OnClickLocalSubmit()
    {
        if(!string.IsNullOrEmpty(selectedLang))
        {
            // The blueprint and dialog storages are reset before leaving, so text can be reloaded
            // in the new language. Enum.Parse throws ArgumentException if selectedLang is not a
            // Language name.
            BlueprintStorage.Instance.Reset();
            DialogStorage.Instance.Reset();
            Language lang = (Language)System.Enum.Parse(typeof(Language), selectedLang);
            DataManager.Instance.GetLocal().SetData(PlayerLocalData.Key.Setting_Locale, lang.ToString());
            // Local data is saved before the town connection is closed and the scene changes back
            // to the front-end menu.
            DataManager.Instance.GetLocal().Save();
            NetworkManager.Instance.CloseTownServer();
            SceneHelper.BackToFrontendMenu();
        }
    }

    public void OnClickCSInquire()
    {
        FunplusAdapter.OpenConversation();
    }

    public void OnClickDeveloperSetting()
    {
        // Developer settings open only in local-development builds; in any other build the click
        // does nothing.
        if(GameConfig.Build.DistroTarget == DistroTargetType.LocalDevelopment)
        {
            UIManager.Instance.ChangeState(new UIStateGUIView("Developer Setting Widget", GUIViewOption.Default));
        }
    }

    public void OnClickCoupon()
    {
        WidgetManager.Instance.ShowWidget("Coupon Widget");
    }

    public void OnClickGoogle()
    {
        // The Google button acts as a switch: it signs out when an external account is logged in,
        // and starts a login otherwise.
        if(CylarixHubMain.IsLoginBasicExternalAccount())
        {
            CylarixHubMain.Instance.GooglePlayGamesSignOut();
        }
        else
        {
            CylarixHubMain.Instance.LoginBasicExternalAccount();
        }
    }

    public void OnClickGameCenter()
    {
        if(CylarixHubMain.IsLoginBasicExternalAccount())
        {
            // Unlike the Google button, this one calls CheckExternalBaseAccount when already
            // logged in instead of signing out.
            CylarixHubMain.Instance.CheckExternalBaseAccount();
        }
        else
        {
            CylarixHubMain.Instance.LoginBasicExternalAccount();
        }
    }

    public void OnClickFacebookUrl()
    {
        Application.OpenURL("https://www.facebook.com/Townkins");
    }

    public void OnClickPrivacy()
    {
        Application.OpenURL("https://www.ixnelix.com/privacy_Policy");
    }

    public void OnClickTerms()
    {
        Application.OpenURL("https://www.ixnelix.com/tos");
    }

    public void OnClickCopy()
    {
        // The "X" format writes the user ID as uppercase hexadecimal, so 255 becomes "ID : FF",
        // and the version string follows on the next line.
        string str = string.Format("ID : {0:X}", GameManager.Account.UserID) + "\n" + GameConfig.GetVersionString();
        TNativeCalls.CopyToClipboard(str);
    }

    public void OnClickToggleChat()
    {
        if (!IsExpanded())
            return;

        bool val = UIToggle.current.value;
        // A pending chat change is recorded only when it differs from the saved value; switching
        // back to the saved value removes the pending entry, so nothing is sent for it on close.
        if (val != savedPreferences[AvatarPreferenceType.OneToOneChatPropose])
        {
            changedPreferences.Add(AvatarPreferenceType.OneToOneChatPropose, val);
        }
        else
        {
            if (changedPreferences.ContainsKey(AvatarPreferenceType.OneToOneChatPropose))
                changedPreferences.Remove(AvatarPreferenceType.OneToOneChatPropose);
        }
    }

    public void OnClickToggleLocal(int localPushID, bool value)
    {
        if(!IsExpanded()) return;

        // An ID of 0 and an ID the table cannot resolve are both ignored. A valid local push
        // setting is stored immediately under the record's Name key, not deferred until close.
        if(localPushID == 0) return;

        LocalPush localPush = BlueprintStorage.Instance.Tables.LocalPush[localPushID];
        if(localPush == null) return;

        DataManager.Instance.GetLocal().SetData(localPush.Name, value);
    }

    public void OnClickToggleServer(AvatarPreferenceType type, bool value)
    {
        if(!IsExpanded()) return;

        if(type == AvatarPreferenceType.Undefined) return;

        // Only values that differ from the saved state are recorded; an Undefined type is ignored.
        if(value != savedPreferences[type])
            changedPreferences[type] = value;
    }

    public void OnClickToggleSystem(bool value)
    {
        if(!IsExpanded()) return;

        // The system toggle goes straight to the plugin for the configured push group; nothing
        // waits for close.
        CylarixHubPlugin.SetGroupPushOnOff(GameConfig.CurrentSetting.HubPushGroupId, value);
    }

    public void OnClickTogglePushAllow()
    {
        if(!IsExpanded() || UIToggle.current == null) return;

        bool value = UIToggle.current.value;

        // Returns early when the value has not changed, so a repeated callback neither rewrites
        // every setting nor shows the notice again.
        if(pushAllAllow == value) return;

        pushAllAllow = value;

        AllPushChange(value);

        // Only children whose names parse to a positive number are updated. TryParse leaves index
        // at 0 for any other name, so those children are skipped.
        foreach(Transform child in notiView.Find("ScrollPanel/Grid"))
        {
            int index = 0;
            int.TryParse(child.name, out index);
            if(index > 0)
            {
                child.Find("Box").gameObject.SetActive(value);
                child.Find("Box").GetComponent<UIToggle>().value = value;
                child.Find("Check").gameObject.SetActive(value);
                child.Find("Disable").gameObject.SetActive(!value);
            }
        }
        notiView.Find("PushNightAllow/Box").GetComponent<UIToggle>().value = value;
        notiView.Find("PushNightAllow/Check").gameObject.SetActive(value);
        notiView.Find("PushNightAllow/Disable").gameObject.SetActive(!value);

        // Turning push on reuses the notice widget if one exists, otherwise shows it, fills it
        // with the PushAllow label text, and starts HideNotice to close it later.
        if(value)
        {
            Notice2Widget noticeW = WidgetManager.Instance.GetWidget<Notice2Widget>("Notice2 Widget");
            if(noticeW == null)
            {
                noticeW = WidgetManager.Instance.ShowWidget("Notice2 Widget") as Notice2Widget;
            }

            string param1 = notiView.Find("PushAllow/Label").GetComponent<UILabel>().text;
            noticeW.SetNoticeString(StringUtil.GetUIString("Setting_PushNotice", param1));
            StartCoroutine(HideNotice());
        }
    }

    void AllPushChange(bool value)
    {
        // Every local push key is written at once with the new value.
        foreach(KeyValuePair<int, LocalPush> entry in BlueprintStorage.Instance.Tables.LocalPush.Records)
        {
            DataManager.Instance.GetLocal().SetData(entry.Value.Name, value);
        }

        // Every push-enabled preference except chat is marked pending, even one that already
        // equals its saved value; OnClickClose drops those before sending.
        foreach(KeyValuePair<AvatarPreferenceType, bool> entry in savedPreferences)
        {
            if(entry.Key == AvatarPreferenceType.OneToOneChatPropose) continue;
            if(!BlueprintStorage.Instance.Tables.AvatarPreference[entry.Key].Push) continue;
            changedPreferences[entry.Key] = value;
        }

        CylarixHubMain.Instance.SetPushEnabled(value);
    }

    IEnumerator<object> HideNotice()
    {
        yield return new WaitForSeconds(3f);

        // After the three-second wait the notice is hidden only if the popup is still expanded;
        // when the popup has closed, OnClickClose has already hidden it.
        if(!IsExpanded()) yield break;

        WidgetManager.Instance.HideWidget("Notice2 Widget");
    }

    public void OnClickTogglePushNightAllow()
    {
        if(!IsExpanded()) return;

        bool value = UIToggle.current.value;

        CylarixHubPlugin.SetIsBlockNightPush(value);
    }

    public void OnClickCreateID()
    {
        // The account widget opens only if it is not already active, and its state is set right
        // after it is shown.
        if(!WidgetManager.Instance.IsWidgetActive("Account Widget"))
        {
            AccountWidget widget =  WidgetManager.Instance.ShowWidget("Account Widget") as AccountWidget;
            widget.state = AccountWidget.AccountWidgetState.CreateDesc;
        }
    }

    public void OnClickInputID()
    {
        if(!WidgetManager.Instance.IsWidgetActive("Account Widget"))
        {
            AccountWidget widget =  WidgetManager.Instance.ShowWidget("Account Widget") as AccountWidget;
            widget.state = AccountWidget.AccountWidgetState.InputDesc;
        }
    }

    public void OnClickAvatarLook()
    {
        if(!WidgetManager.Instance.IsWidgetActive("Account Widget"))
        {
            // The first outfit reset is free. Later resets need a crystal balance at least equal
            // to the cost constant; for example, a cost of 100 with 80 crystals opens the diamond
            // shop instead.
            if(DataManager.Instance.GetMyAvatar().OutfitOriginReplaced)
            {
                if(DataManager.Instance.GetMyAvatar().Money.Crystal >= BlueprintStorage.Instance.GetConstantInt(ConstantType.OutfitOriginReplaceCostCrystal))
                {
                    AccountWidget widget =  WidgetManager.Instance.ShowWidget("Account Widget") as AccountWidget;
                    widget.state = AccountWidget.AccountWidgetState.Reset;
                }
                else
                {
                    UIManager.Instance.ShowDiamondShopWidget();
                }
            }
            else
            {
                AccountWidget widget =  WidgetManager.Instance.ShowWidget("Account Widget") as AccountWidget;
                widget.state = AccountWidget.AccountWidgetState.Reset;
            }
        }
    }

    public void OnClickTab(GameObject tab)
    {
        // A tab whose name is not a number changes nothing on screen, though TryParse still writes
        // 0 into currentTab.
        if(tab != null && int.TryParse(tab.name, out currentTab))
        {
            ChangeTab(currentTab);
        }
    }

    void ChangeTab(int index)
    {
        foreach(Transform child in tabs)
        {
            // The tab number is compared as plain text, so 2 matches "2" but not "02". Each tab
            // child needs both an "On" and an "Off" child.
            bool isFind = child.gameObject.name == index.ToString();
            child.FindChild("On").gameObject.SetActive(isFind);
            child.FindChild("Off").gameObject.SetActive(!isFind);
        }

        foreach(Transform child in views)
        {
            bool isFind = child.gameObject.name == index.ToString();
            child.gameObject.SetActive(isFind);
        }
    }

    public void UpdateFBStatus()
    {
        var facebookButton = accountView.Find("Connect/Grid/Facebook");
        string strText = string.Empty;
        string strSpriteName = null;
        // The Facebook button's label text and background sprite are chosen by the current login
        // state.
        if(!FacebookHelper.IsLoggedIn())
        {
            strText = StringUtil.GetUIString("Setting_Facebook_Disconnected");
            strSpriteName = "BtBgH69Red";
            facebookButton.transform.Find("Icon").gameObject.SetActive(true);
        }
        else
        {
            strText = StringUtil.GetUIString("Setting_Facebook_Connected");
            strSpriteName = "BtBgH68Blue";
            facebookButton.transform.Find("Icon").gameObject.SetActive(true);
        }
        facebookButton.transform.Find("Label").GetComponent<UILabel>().text = strText;
        facebookButton.GetComponent<UISprite>().spriteName = strSpriteName;
    }

    public void OnClickFacebook()
    {
        if(!FacebookHelper.IsLoggedIn())
        {
            FacebookHelper.FBLogin();
        }
        else
        {
            FacebookHelper.FBLogout();
        }
    }

    public void OnClickFAQ()
    {
        // The FAQ view opens only if it is not already active.
        if(!WidgetManager.Instance.IsWidgetActive("FAQ Widget"))
        {
            UIManager.Instance.ChangeToGUIView("FAQ Widget", GUIViewOption.Default);
        }
    }
}
