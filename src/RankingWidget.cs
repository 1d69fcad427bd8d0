/*
 * Shows a ranking popup with four views: period rankings (daily or total, per category), a fame
 * ranking, and a fame hall of past top rankers. The user can switch between the views through
 * tabs. Tab clicks run through ChangeTab and ActivateTab, which call one of the Send...Request
 * methods. These use data the ranking list in DataManager already holds, or send a network
 * request, and then a Set...View or SetFameHallRecord method reads that data to fill the reusable
 * grid, the pinned "my rank" slot, the preview avatar and the timers. The fields startTabIndex,
 * currentCategory, currentPeriod and currentFameHallIndex decide which data set every handler
 * reads. Two avatar caches keep each ranker's outfit between slot clicks. Coroutines run the
 * countdowns, the fame hall comment reveal and the top-ranker preview, and several paths call
 * StopAllCoroutines first, so switching views ends whatever timer was running.
 */
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public class RankingWidget : PopupBaseType1 {
    const int slotsPerOnePage = 5;

    private const int defaultFameRef = 1;

    /// <summary>
    /// Set to true only just before leaving for another town, so that OnNavigateBack skips its
    /// close call while the scene changes.
    /// </summary>
    bool IsLeaveTown = false;

    /// <summary>
    /// Parent of the top tabs, whose children are named by the integer value of UIRankingTab; each
    /// child has an On and an Off child that ActivateTab and DeactivateTab toggle.
    /// </summary>
    public Transform tabs;
    /// <summary>
    /// Children are named 0, 1 and 2, matching the index mapping in ConvertRankingCatergory and
    /// ConvertIndexCatergory.
    /// </summary>
    public Transform categoryTabs;
    /// <summary>
    /// Children are named by fame hall index and looked up by that name; Start hides every child.
    /// </summary>
    public Transform categoryFameHallTabs;
    /// <summary>
    /// Holds the tab currently shown. ChangeTab returns early when asked for this same tab, and the
    /// slot and avatar handlers read it to choose between fame data and period data. None means no
    /// tab, which SetMode sets so that ChangeTab never skips.
    /// </summary>
    UIRankingTab startTabIndex = UIRankingTab.None;

    /// <summary>
    /// Either a grid cell carrying a RankingSlot or mySlotView itself; SetSelectedSlot uses it to
    /// clear the previous highlight.
    /// </summary>
    Transform selectedSlot = null;

    /// <summary>
    /// Shown only for non-daily period rankings; SetRemainTime and SetFameRemainTime set it.
    /// </summary>
    public GameObject rewardButton;
    public GameObject fameButton;
    /// <summary>
    /// Enabled through its TButtonEnabler in SetAvatarButtonEnable, together with the preview's
    /// Shadow object.
    /// </summary>
    public GameObject avatarButton;

    // UI
    public GameObject rankingInnerTab;
    public GameObject fameRankingInnerTab;
    public GameObject fameHallPanel;
    public GameObject otherPanel;
    public GameObject commentSlot;
    /// <summary>
    /// One entry per fame hall place. The index i also serves as the render camera index passed to
    /// RankerLookView and as the key into UIManager.fameHallRenderTexDic.
    /// </summary>
    public Transform[] fameHallRankerInfo;

    /// <summary>
    /// Reusable scrolling grid. Its parent carries the UIPanel and UIReuseScrollView that the view
    /// builders move to scroll the player's own row into place.
    /// </summary>
    public UIReuseGrid uiGrid = null;

    /// <summary>
    /// Pinned copy of the player's own row; UpdateWidgetState shows it at the top or the bottom
    /// whenever the real row is scrolled out of view.
    /// </summary>
    public Transform mySlotView;

    private RankingPeriod currentPeriod;
    private RankingCategory currentCategory;

    private FameRanking fameRankingData;
    private QuavaRix.FameHall fameHallData;
    /// <summary>
    /// Index of the fame hall tab being shown, set to 1 by Awake and RefreshFameHall; it is sent to
    /// the server as a short.
    /// </summary>
    private int currentFameHallIndex;
    private Ranking rankingData;
    /// <summary>
    /// Y offset of the player's row inside the grid, equal to cell height times row index. A value
    /// of 0 covers both "player not listed" and "player in the first row", and in either case
    /// UpdateWidgetState does no pinning.
    /// </summary>
    private float myRankSlotPosY = 0;
    /// <summary>
    /// Clip height of the grid's panel, kept at 0 for an empty list; UpdateWidgetState uses it to
    /// find the bottom edge of the visible area.
    /// </summary>
    private float panelHeight = 0;
    /// <summary>
    /// Local y values at which mySlotView is pinned, above and below the list.
    /// </summary>
    private const int mySlotTopY = 80;
    private const int mySlotBottomY = -180;

    /// <summary>
    /// When true, the next SetFameHallRecord rebuilds the fame hall tab labels even if they already
    /// hold text; RefreshFameHall sets it when the first hall is not cached yet.
    /// </summary>
    private bool initFameHallTab = false;
    /// <summary>
    /// Tabs labelled with fame names that count down from the hall's FameRef; see
    /// ChangeFameHallTab.
    /// </summary>
    public Transform[] fameHallTabList;
    /// <summary>
    /// Sliders used by UpdateMyFameInfo: entry 0 is the player's points, 1 the up score, 2 the down
    /// score, and 3 and 4 are fill bars chosen by where the points fall.
    /// </summary>
    public Transform[] fameScoreProgress;
    /// <summary>
    /// Counter for the comment objects: each new comment takes the current value as its depth and
    /// its object name. RemoveAllComment resets it to 0.
    /// </summary>
    private int commentDepth = 0;

    /// <summary>
    /// Ranker details keyed by avatar id. A null value is stored when the server returned no
    /// ranker, so a later click neither sends a new request nor shows a preview.
    /// </summary>
    private Dictionary<long, FameRankingRanker> cachedFameAvatrs = new Dictionary<long, FameRankingRanker>();
    private Dictionary<long, RankingRanker> cachedAvatrs = new Dictionary<long, RankingRanker>();

    /// <summary>
    /// Result list from the last ranking result request. OnClickReward reads it to choose a widget,
    /// and SetRankingResultState changes entries in place.
    /// </summary>
    List<RankingResultRecord> lastRankingResult = new List<RankingResultRecord>();

    /// <summary>
    /// Sets the starting view to daily TownVisitor rankings and the first fame hall, with FAQ group
    /// 2.
    /// </summary>
    protected override void Awake() {
        this.SetFAQLink(2);
        this.currentFameHallIndex = 1;
        this.currentPeriod = RankingPeriod.Daily;
        this.currentCategory = RankingCategory.TownVisitor;
    }

    /// <summary>
    /// Hides every fame hall category tab before any data arrives; LimitCategoryTabView has an
    /// empty body.
    /// </summary>
    protected override void Start() {
        base.Start();

        SetupViewTransform(this.transform.Find("Child"));
        for (int i = 0; i < this.categoryFameHallTabs.childCount; i++) {
            Transform t = this.categoryFameHallTabs.GetChild(i);
            t.gameObject.SetActive(false);
        }
        LimitCategoryTabView();
    }

    /// <summary>
    /// Resets the large preview background to the "FourandAll" texture, the same one SetRankerView
    /// uses when rank is not 1, 2 or 3.
    /// </summary>
    protected override void OnUpdateView() {
        this.transform.Find("Child/Inner/UserInfo/InnerBG").GetComponent<UITexture>().mainTexture = ResourceHelper.Get3DCharacterBGTexture("FourandAll");
    }
    /// <summary>
    /// On shrink, hides every 3D look view and clears its mask texture, so the render textures from
    /// the last session do not show when the widget opens again.
    /// </summary>
    protected override void OnBeginShrink() {
        for (int i = 0; i < this.fameHallRankerInfo.Length; i++) {
            this.fameHallRankerInfo[i].gameObject.GetComponent<RankerLookView>().HideFameHallAppearence(i);
            this.fameHallRankerInfo[i].Find("Mask").GetComponent<UITexture>().mainTexture = null;
        }
        this.transform.Find("Child/Inner/UserInfo/InnerBG").GetComponent<RankerLookView>().HideAppearence();
        this.transform.Find("Child/Inner/UserInfo/Mask").GetComponent<UITexture>().mainTexture = null;
    }

    /// <summary>
    /// Pins mySlotView while the grid is active and the player has a row below the first. Example
    /// with cell height 100, player row at index 10 (pos 1000), panel height 400: at panel y 200,
    /// the bottom edge 200+400-100=500 is less than 1000, so the slot pins at the bottom; at panel
    /// y 1100, which is past 1000, it pins at the top; at panel y 800 the row is visible and the
    /// pinned copy hides.
    /// </summary>
    protected override void UpdateWidgetState() {
        base.UpdateWidgetState();
        if (this.myRankSlotPosY == 0) return;

        if (this.uiGrid.gameObject.activeInHierarchy) {
            // The cell height is subtracted so that the row counts as hidden once it no longer
            // fits fully above the bottom edge.
            if (this.uiGrid.transform.parent.localPosition.y + this.panelHeight - this.uiGrid.m_cellHeight < this.myRankSlotPosY) {
                this.mySlotView.transform.localPosition = new Vector3(this.mySlotView.transform.localPosition.x, mySlotBottomY, 0);
                this.mySlotView.gameObject.SetActive(true);
            } else if (this.uiGrid.transform.parent.localPosition.y > this.myRankSlotPosY) {
                this.mySlotView.transform.localPosition = new Vector3(this.mySlotView.transform.localPosition.x, mySlotTopY, 0);
                this.mySlotView.gameObject.SetActive(true);
            } else {
                this.mySlotView.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Opens the fame hall tab through SetMode. That path reaches RefreshFameHall, which sets
    /// currentFameHallIndex to 1 before it sends the request.
    /// </summary>
    public void SetFameHallMode(int week) {
        currentFameHallIndex = week;
        SetMode(UIRankingTab.FameHall, true);
    }

    public void SetFameRankingMode() {
        SetMode(UIRankingTab.Fame, true);
    }

    /// <summary>
    /// Clearing startTabIndex first makes ChangeTab run even when the same tab is already shown.
    /// After the tab switch, ranking results are requested, and any pending reward opens the result
    /// widget through SetRankingResultRecord.
    /// </summary>
    private void SetMode(UIRankingTab baseTab, bool isNeedUpdate) {
        startTabIndex = UIRankingTab.None;
        ChangeTab((int)baseTab, isNeedUpdate);

        NetworkHelper.SendRankingResultRecord(GOAction<List<RankingResultRecord>>.New(this.gameObject).OnLive(resultList => {
            SetRankingResultRecord(resultList);
        }));
    }

    /// <summary>
    /// Chooses which panels show for the current tab, then clears the fame hall look views and
    /// destroys every comment object, so each view switch starts from an empty comment panel.
    /// </summary>
    private void UpdateInnerTab() {
        if (startTabIndex == UIRankingTab.Fame) {
            // 순위발탁소 정보
            fameHallPanel.SetActive(false);
            otherPanel.SetActive(true);
            rankingInnerTab.SetActive(false);
            fameRankingInnerTab.SetActive(true);
        } else if (startTabIndex == UIRankingTab.FameHall) {
            // 명예의 전당
            fameHallPanel.SetActive(true);
            otherPanel.SetActive(false);
        } else {
            // 기간별랭킹
            fameHallPanel.SetActive(false);
            otherPanel.SetActive(true);
            rankingInnerTab.SetActive(true);
            fameRankingInnerTab.SetActive(false);
        }

        ManagerBase<UIManager>.Instance.ClearAllFameHallLookView();
        RemoveAllComment();
    }

    /// <summary>
    /// Called once fame ranking data is available, whether cached or just received. It marks the
    /// fame tab as current, stops the wait panel and rebuilds the list from the data DataManager
    /// holds.
    /// </summary>
    public void SetFameRankingView() {
        startTabIndex = UIRankingTab.Fame;
        WaitingEnd();
        fameRankingData = DataManager.Instance.GetRankingListData().fameRankingData;
        UpdateInnerTab();
        UpdateFameRankingView();
    }

    /// <summary>
    /// Labels the tabs with fame names counting down from lastFameRef and hides any tab whose ref
    /// falls to 0 or below. Example with 3 tabs: lastFameRef 5 gives 5, 4, 3; lastFameRef 2 gives
    /// 2, 1 and a hidden third tab; 0 hides them all without clearing their labels.
    /// </summary>
    private void ChangeFameHallTab(int lastFameRef) {
        int fameRef = lastFameRef;
        for (int i = 0; i < fameHallTabList.Length; i++) {
            if (fameRef <= 0) {
                fameHallTabList[i].gameObject.SetActive(false);
            } else {
                string fameName = BlueprintStorage.Instance.Tables.Fame[fameRef].L10N().ExtName;
                fameHallTabList[i].gameObject.SetActive(true);
                fameHallTabList[i].Find("On/Label").GetComponent<UILabel>().text = fameName;
                fameHallTabList[i].Find("Off/Label").GetComponent<UILabel>().text = fameName;
            }
            fameRef--;
        }
    }

    /// <summary>
    /// An empty label on the first tab means the tabs were never filled.
    /// </summary>
    private bool IsNeedUpdateFameHallTab() {
        return string.IsNullOrEmpty(fameHallTabList[0].Find("On/Label").GetComponent<UILabel>().text);
    }

    /// <summary>
    /// Marks the fame hall as current and reads the hall for currentFameHallIndex. When no hall
    /// data exists, the tabs are hidden, the hall panel shows and the wait panel stops, and the
    /// method returns without building rankers or comments.
    /// </summary>
    public void SetFameHallRecord() {
        startTabIndex = UIRankingTab.FameHall;
        fameHallData = DataManager.Instance.GetRankingListData().GetFameHallData(currentFameHallIndex);
        if (fameHallData == null) {
            ChangeFameHallTab(0);
            UpdateInnerTab();
            WaitingEnd();
            return;
        } else if (initFameHallTab || IsNeedUpdateFameHallTab()) {
            initFameHallTab = false;
            ChangeFameHallTab(fameHallData.FameRef);
        }

        UpdateInnerTab();
        UpdateFameHallView();

        // Comment loading comes last because it reads fameHallData.Comment and may stop the wait
        // panel itself.
        SendFameHallCommentRefresh();
    }

    /// <summary>
    /// Replaces the hall's comments with new data and replays the reveal from an empty panel. The
    /// coroutine is started by name.
    /// </summary>
    public void ChangeFameHallCommentData(FameHallComment data) {
        fameHallData.Comment = data;
        RemoveAllComment();
        StartCoroutine("UpdateFameHallComment");
    }

    public int GetFameRankingRef(){
        return 0;
    }

    /// <summary>
    /// Fills the player's own fame panel. Every slider value is a score divided by the fame row's
    /// GraphSize; a GraphSize of 0 makes these float divisions give infinity or NaN rather than
    /// throw. Example with GraphSize 1000, up score 800, down score 300: 600 points gives bars 0.6
    /// and 0.3; 900 points gives 0.8 and 0.3; 200 points gives 0.2 for both.
    /// </summary>
    private void UpdateMyFameInfo() {
        AvatarFame fameData = DataManager.Instance.GetMyAvatar().AvatarFame;

        Fame fame = BlueprintStorage.Instance.Tables.Fame[fameData.FameRef];
        // The fame icon sprite is the table's icon name with "_50" appended, the large size;
        // SetFameRankerView uses "_30" for the small icons.
        StringBuilder iconName = new StringBuilder(fame.FameIcon);
        iconName.Append("_50");

        fameRankingInnerTab.transform.Find("Grade").gameObject.SetActive(false);

        long myFamePoint = fameData.FamePoint;
        int upScore = fame.UpScore;
        int downScore = fame.DownScore;
        int graphSize = fame.GraphSize;
        this.fameScoreProgress[0].Find("Thumb/Score").GetComponent<UILabel>().text = myFamePoint.ToNumberString();
        this.fameScoreProgress[1].Find("Thumb/Score").GetComponent<UILabel>().text = upScore.ToNumberString();
        this.fameScoreProgress[2].Find("Thumb/Score").GetComponent<UILabel>().text = downScore.ToNumberString();

        float myPointValue = (float)myFamePoint / (float)graphSize;
        this.fameScoreProgress[0].GetComponent<UISlider>().value = (float)myFamePoint / (float)graphSize;
        this.fameScoreProgress[1].GetComponent<UISlider>().value = (float)upScore / (float)graphSize;
        this.fameScoreProgress[2].GetComponent<UISlider>().value = (float)downScore / (float)graphSize;

        if (myFamePoint >= upScore) {
            this.fameScoreProgress[3].GetComponent<UISlider>().value = (float)upScore / (float)graphSize;
            this.fameScoreProgress[4].GetComponent<UISlider>().value = (float)downScore / (float)graphSize;
        } else if (myFamePoint <= downScore) {
            this.fameScoreProgress[3].GetComponent<UISlider>().value = myPointValue;
            this.fameScoreProgress[4].GetComponent<UISlider>().value = myPointValue;
        } else {
            this.fameScoreProgress[3].GetComponent<UISlider>().value = myPointValue;
            this.fameScoreProgress[4].GetComponent<UISlider>().value = (float)downScore / (float)graphSize;
        }

        fameRankingInnerTab.transform.Find("FameIconBG/Fame").GetComponent<UISprite>().spriteName = iconName.ToString();
        fameRankingInnerTab.transform.Find("FameIconBG/Label").GetComponent<UILabel>().text = fame.L10N().ExtName;
    }

    /// <summary>
    /// With no records, the hall shows its empty label and a disabled write button; otherwise the
    /// button follows the comment cooldown. Each ranker slot is first cleared, then filled from the
    /// record of the same index or hidden when no such record exists.
    /// </summary>
    private void UpdateFameHallView() {
        if (fameHallData.RecordList == null || fameHallData.RecordList.Count <= 0) {
            this.fameHallPanel.transform.Find("BG/Icon").gameObject.SetActive(false);
            this.fameHallPanel.transform.Find("BG/LabelEmpty").gameObject.SetActive(true);
            this.fameHallPanel.transform.Find("Button/Label").GetComponent<UILabel>().text = StringUtil.GetUIString("FameHall_Write_Btn");
            this.fameHallPanel.transform.Find("Button").GetComponent<UIButton>().isEnabled = false;
        } else {
            this.fameHallPanel.transform.Find("BG/Icon").gameObject.SetActive(true);
            this.fameHallPanel.transform.Find("BG/LabelEmpty").gameObject.SetActive(false);
            SetFameHallCommentBtn();
        }
        for (int i = 0; i < this.fameHallRankerInfo.Length; i++) {
            this.fameHallRankerInfo[i].gameObject.GetComponent<RankerLookView>().HideFameHallAppearence(i);
            this.fameHallRankerInfo[i].Find("Mask").GetComponent<UITexture>().mainTexture = null;
            if (fameHallData.RecordList != null) {
                if (i < fameHallData.RecordList.Count) {
                    SetFameRankerView(fameHallRankerInfo[i], fameHallData.RecordList[i], fameHallData.FameRef, i);
                } else {
                    fameHallRankerInfo[i].gameObject.SetActive(false);
                }
            } else {
                fameHallRankerInfo[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The stored timestamp marks the end of the cooldown, because SendFameHallComment saves now
    /// plus the cooldown length. The remaining time enables the button when it is at or below 0,
    /// and also when it is at or above the full cooldown length. Example: with a 60 s cooldown and
    /// 30 s left, the button is disabled and a countdown starts.
    /// </summary>
    private void SetFameHallCommentBtn() {
        DateTime lastTime = DataManager.Instance.GetLocal().GetTimeData(PlayerLocalData.Key.Timestamp_FameComment);
        UILabel timeLabel = this.fameHallPanel.transform.Find("Button/Label").GetComponent<UILabel>();
        double seconds = (lastTime - DateTime.Now).TotalSeconds;
        if (seconds <= 0 || seconds >= BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.FameHallCommentAddCoolTimeSec)) {
            timeLabel.text = StringUtil.GetUIString("FameHall_Write_Btn");
            this.fameHallPanel.transform.Find("Button").GetComponent<UIButton>().isEnabled = true;
        } else {
            this.fameHallPanel.transform.Find("Button").GetComponent<UIButton>().isEnabled = false;
            // This stops every coroutine on the widget, including the remain timer and the comment
            // reveal, and not only an older countdown.
            this.StopAllCoroutines();
            this.StartCoroutine(UpdateCoolTime(timeLabel, lastTime));
        }
    }

    /// <summary>
    /// Updates the label once per real-time second while the truncated seconds left stay between 0
    /// and the cooldown length, then restores the write text and enables the button. Example: 30.7
    /// s left truncates to 30 in the range check, and the label shows the colon-formatted span.
    /// </summary>
    IEnumerator UpdateCoolTime(UILabel timeLabel, DateTime lastTime) {
        while (true) {
            TimeSpan coolTime = lastTime - DateTime.Now;
            if ((int)coolTime.TotalSeconds >= 0 && (int)coolTime.TotalSeconds <= BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.FameHallCommentAddCoolTimeSec)) {
                timeLabel.text = coolTime.GetColonTimeSpanString();
                yield return new WaitForSecondsRealtime(1);
            } else {
                timeLabel.text = StringUtil.GetUIString("FameHall_Write_Btn");
                this.fameHallPanel.transform.Find("Button").GetComponent<UIButton>().isEnabled = true;
                break;
            }
        }
    }

    /// <summary>
    /// Picks the record from a digit in the clicked object's name: "1" gives the first record, "2"
    /// the second, and any other name the third. Because "1" is tested first, a name holding both
    /// digits maps to the first record. An avatar id of 0 opens nothing.
    /// </summary>
    public void OnClickPlayerInfo(GameObject obj) {
        long avatarId = 0;
        if (obj.name.Contains("1")) {
            avatarId = fameHallData.RecordList[0].AvatarId;
        } else if (obj.name.Contains("2")) {
            avatarId = fameHallData.RecordList[1].AvatarId;
        } else {
            avatarId = fameHallData.RecordList[2].AvatarId;
        }

        if (avatarId != 0) {
            ManagerBase<UIManager>.Instance.ShowAvatarInfo(avatarId);
        }
    }

    /// <summary>
    /// Adds the hall's comments one at a time, 0.3 s apart in scaled time. A null list is replaced
    /// with an empty one so that SendFameHallComment can add to it later.
    /// </summary>
    IEnumerator UpdateFameHallComment() {
        if (fameHallData.Comment != null) {
            if (fameHallData.Comment.CommentList != null) {
                foreach (var comment in fameHallData.Comment.CommentList) {
                    FameHallAddComment(comment);
                    yield return new WaitForSeconds(0.3f);
                }
            } else {
                fameHallData.Comment.CommentList = new List<FameHallCommentItem>();
            }
        }
    }

    /// <summary>
    /// Builds one fame hall ranker: the 3D appearance shown by camera camIndex, the render texture
    /// for that index if UIManager has one, the texts, the frame sprites and the profile thumbnail.
    /// If there is no texture for the index, the mask stays cleared.
    /// </summary>
    private void SetFameRankerView(Transform fameHallObj, FameHallRecord rankerInfo, int fameRef, int camIndex) {
        //랭커 프로필을 보여준다.
        CharacterAppearenceData avaData = new CharacterAppearenceData();
        avaData.Initialize();
        avaData.Gender = rankerInfo.Gender;
        avaData.HairColorRefID = rankerInfo.Outfit.HairColorRef;
        avaData.SkinColorRefID = rankerInfo.Outfit.SkinColorRef;
        avaData.SetEquipment(rankerInfo.Outfit.HairRef);
        avaData.SetEquipment(rankerInfo.Outfit.FaceRef);
        avaData.SetEquipment(rankerInfo.Outfit.BodyRef);
        avaData.SetEquipment(rankerInfo.Outfit.HeadAccRef);
        avaData.SetEquipment(rankerInfo.Outfit.BodyAccRef);
        fameHallObj.gameObject.GetComponent<RankerLookView>().avatarAppearence = avaData;
        fameHallObj.gameObject.GetComponent<RankerLookView>().ShowFameHallAppearence(camIndex);
        if (ManagerBase<UIManager>.Instance.fameHallRenderTexDic.ContainsKey(camIndex)) {
            fameHallObj.Find("Mask").GetComponent<UITexture>().mainTexture = ManagerBase<UIManager>.Instance.fameHallRenderTexDic[camIndex];
        }

        fameHallObj.Find("UserInfo/Star/Label").GetComponent<UILabel>().text = rankerInfo.LevelPoint.ToNumberString();

        if (string.IsNullOrEmpty(rankerInfo.Nickname)) {
            fameHallObj.Find("UserInfo/UserName").GetComponent<UILabel>().text = StringUtil.GetUIString("FameHall_NotFindMember");
        } else {
            fameHallObj.Find("UserInfo/UserName").GetComponent<UILabel>().text = rankerInfo.Nickname;
        }

        fameHallObj.Find("UserInfo/LabelPoint").GetComponent<UILabel>().text = rankerInfo.Score.ToNumberString();


        // Frame and background sprite names get the fame row's FrameID appended; when the row is
        // missing, they get "1" and one icon stays visible with its current sprite.
        string frameName = "Social_ProfBgLine00";
        string iconBGName = "Social_ProfBg00";
        Fame fame = BlueprintStorage.Instance.Tables.Fame[fameRef];
        if (fame == null) {
            frameName += "1";
            iconBGName += "1";

            int fameIconCount = 1;
            for (int i = 0; i < 3; i++) {
                int idx = i + 1;
                string fond = "UserInfo/FameIcons/FameIcon" + idx;
                if (i < fameIconCount) {
                    fameHallObj.Find(fond).gameObject.SetActive(true);
                } else {
                    fameHallObj.Find(fond).gameObject.SetActive(false);
                }
            }
        } else {
            frameName += fame.FrameID;
            iconBGName += fame.FrameID;

            StringBuilder iconName = new StringBuilder(fame.FameIcon);
            iconName.Append("_30");
            int fameIconCount = 0;
            // IconCount is stored as a string. If parsing fails, the count stays 0 and all three
            // icons hide; values above 3 still show only three.
            int.TryParse(fame.IconCount, out fameIconCount);
            for (int i = 0; i < 3; i++) {
                int idx = i + 1;
                string fond = "UserInfo/FameIcons/FameIcon" + idx;
                if (i < fameIconCount) {
                    fameHallObj.Find(fond).GetComponent<UISprite>().spriteName = iconName.ToString();
                    fameHallObj.Find(fond).gameObject.SetActive(true);
                } else {
                    fameHallObj.Find(fond).gameObject.SetActive(false);
                }
            }

            StringBuilder fameIconName = new StringBuilder(fame.FameIcon);
            fameIconName.Append("_50");
            fameHallObj.Find("UserInfo/FameIcon50").GetComponent<UISprite>().spriteName = fameIconName.ToString();
        }

        fameHallObj.Find("UserInfo/Frame").GetComponent<UISprite>().spriteName = frameName;
        fameHallObj.Find("UserInfo/Icon/BG").GetComponent<UISprite>().spriteName = iconBGName;

        // The old thumbnail is cleared before the download, so a null or failed result leaves the
        // icon empty instead of showing the previous ranker.
        fameHallObj.Find("UserInfo/Icon").GetComponent<UITexture>().mainTexture = null;

        GameManager.Tools.DownloadProfileThumbnail(rankerInfo.AvatarId, GOAction<Texture2D>.New(fameHallObj.gameObject).OnLive((Texture2D a) => {
            if (a != null) {
                fameHallObj.Find("UserInfo/Icon").GetComponent<UITexture>().mainTexture = a;
            }
        }));

        fameHallObj.gameObject.SetActive(true);
    }

    /// <summary>
    /// Rebuilds the fame ranking list. The steps are: toggle the grid and the empty label, fill the
    /// player's fame panel, clear the preview, add one cell per record while finding the player's
    /// row, fill the pinned slot, restart the remain timer, scroll to the player, and then preview
    /// the top ranker.
    /// </summary>
    private void UpdateFameRankingView() {
        bool isEmptyList = (fameRankingData == null
            || fameRankingData.RecordList == null
            || fameRankingData.RecordList.Count == 0);

        this.uiGrid.gameObject.SetActive(!isEmptyList);
        UpdateMyFameInfo();
        if (!isEmptyList) {
            this.uiGrid.ResetPosition();
            this.uiGrid.ClearItem(false);
        }

        this.transform.Find("Child/Inner/LabelEmpty").gameObject.SetActive(isEmptyList);

        HideMyRankSlot();

        this.transform.Find("Child/Inner/UserInfo/InnerBG").GetComponent<RankerLookView>().HideAppearence();
        this.transform.Find("Child/Inner/UserInfo/Mask").GetComponent<UITexture>().mainTexture = null;

        this.myRankSlotPosY = 0;

        // The clip height is read only when the list has rows.
        this.panelHeight = isEmptyList ? 0 : this.uiGrid.transform.parent.GetComponent<UIPanel>().height;
        float myOffsetY = 0;

        long topAvatarId = 0;
        int index = 0;
        if (!isEmptyList) {
            foreach (var i in fameRankingData.RecordList) {
                this.uiGrid.AddItem(new RankingCellData(index, i, null, this.currentCategory, index == 0, i.AvatarId == DataManager.Instance.GetMyAvatarID(), fameRankingData), false);

                if (i.AvatarId == DataManager.Instance.GetMyAvatarID()) {
                    // Places the player's row third from the top when possible. Example with cell
                    // height 100, row index 10, Rank 11: pos 1000, onScreenRank is min(10, 2) = 2,
                    // so the offset is 800. With Rank 1, onScreenRank is 0 and the offset equals
                    // the row position.
                    this.myRankSlotPosY = this.uiGrid.m_cellHeight * index;
                    int onScreenRank = Mathf.Min(i.Rank - 1, 2);
                    myOffsetY = this.myRankSlotPosY - this.uiGrid.m_cellHeight * onScreenRank;
                }

                if (index == 0) topAvatarId = i.AvatarId;
                ++index;
            }

            if (fameRankingData.MyRecord != null)
                SetMyRankSlot(true);
        }

        // Stops every running coroutine so that only the new remain timer runs.
        this.StopAllCoroutines();
        SetFameRemainTime();

        if (!isEmptyList) {
            this.uiGrid.transform.parent.GetComponent<UIReuseScrollView>().DisableSpring();
            this.uiGrid.UpdateAll();
        }
        // Moving the panel by y and its clipOffset by -y keeps the clip area fixed on screen while
        // the content scrolls, which is the usual NGUI way to scroll a clipped panel from code.
        this.uiGrid.transform.parent.GetComponent<UIPanel>().transform.localPosition = new Vector2(0, myOffsetY);
        this.uiGrid.transform.parent.GetComponent<UIPanel>().clipOffset = new Vector2(0, -myOffsetY);

        if (!isEmptyList) {
            // The top ranker's details come with the list, so caching them here lets
            // ShowTopRankerOutfit preview first place without a request.
            if (topAvatarId != 0 && !cachedFameAvatrs.ContainsKey(topAvatarId)) {
                cachedFameAvatrs.Add(topAvatarId, fameRankingData.TopRanker);
            }

            StartCoroutine(ShowTopRankerOutfit());
            this.uiGrid.ResetPosition();
        }

        // The avatar button stays off for an empty list; otherwise the level gate in
        // SetAvatarButtonEnable decides.
        SetAvatarButtonEnable(isEmptyList);
    }

    /// <summary>
    /// Fills the reward header for fame mode: description text and fame icon, with both buttons
    /// hidden. It then starts the fame countdown, which shows the Remain text and ticks.
    /// </summary>
    private void SetFameRemainTime() {
        this.transform.Find("Child/Inner/Reward/Label").GetComponent<UILabel>().text = StringUtil.GetUIString("FameRanking_Desc");
        this.transform.Find("Child/Inner/Reward/Icon").GetComponent<UISprite>().spriteName = "Ranking_TapIc09Fame";
        this.transform.Find("Child/Inner/Reward/Icon").GetComponent<UISprite>().spriteName = "Ranking_TapIc09Fame";

        UILabel remainTimeLabel = this.transform.Find("Child/Inner/Reward/Time").GetComponent<UILabel>();
        Transform remainText = this.transform.Find("Child/Inner/Reward/Remain");

        fameButton.SetActive(false);
        rewardButton.SetActive(false);
        remainTimeLabel.text = string.Empty;
        remainText.gameObject.SetActive(false);

        StartCoroutine(UpdateReaminTime(remainTimeLabel, remainText, true));
    }

    public void OnClickFameInfo() {
        ManagerBase<WidgetManager>.Instance.ShowWidget("Fame Reward Info Widget");
    }

    /// <summary>
    /// Reads the data for the current category and period and switches the panels. It then sets
    /// startTabIndex from currentPeriod (Daily gives the daily tab, any other period the total tab)
    /// before rebuilding the list.
    /// </summary>
    public void SetRankingView() {
        WaitingEnd();
        rankingData = DataManager.Instance.GetRankingListData().GetRankingData(currentCategory, currentPeriod);

        UpdateInnerTab();
        if (currentPeriod == RankingPeriod.Daily) {
            startTabIndex = UIRankingTab.DailyRanking;
        } else {
            startTabIndex = UIRankingTab.TotalRanking;
        }

        UpdateCategoryView();
    }

    /// <summary>
    /// Works like UpdateFameRankingView, using period records. It differs in a few ways: the grid
    /// cells carry the period record, there is no fame panel, the trophy icon is shown, and there
    /// is no second ResetPosition.
    /// </summary>
    private void UpdateCategoryView() {
        this.transform.Find("Child/Inner/LabelEmpty").gameObject.SetActive(false);

        bool isEmptyList = (rankingData == null
            || rankingData.RecordList == null
            || rankingData.RecordList.Count == 0);

        this.uiGrid.gameObject.SetActive(!isEmptyList);
        if (!isEmptyList) {
            this.uiGrid.ResetPosition();
            this.uiGrid.ClearItem(false);
        }

        HideMyRankSlot();

        this.transform.Find("Child/Inner/UserInfo/InnerBG").GetComponent<RankerLookView>().HideAppearence();
        this.transform.Find("Child/Inner/UserInfo/Mask").GetComponent<UITexture>().mainTexture = null;

        Transform trophy = this.transform.Find("Child/Inner/Reward/Icon");
        trophy.gameObject.SetActive(true);

        this.myRankSlotPosY = 0;

        this.panelHeight = isEmptyList ? 0 : this.uiGrid.transform.parent.GetComponent<UIPanel>().height;
        float myOffsetY = 0;

        long topAvatarId = 0;
        int index = 0;
        if (!isEmptyList) {
            foreach (var i in rankingData.RecordList) {
                this.uiGrid.AddItem(new RankingCellData(index, null, i, this.currentCategory, index == 0, i.AvatarId == DataManager.Instance.GetMyAvatarID(), null), false);

                if (i.AvatarId == DataManager.Instance.GetMyAvatarID()) {
                    this.myRankSlotPosY = this.uiGrid.m_cellHeight * index;
                    int onScreenRank = Mathf.Min(i.Rank - 1, 2);
                    myOffsetY = this.myRankSlotPosY - this.uiGrid.m_cellHeight * onScreenRank;
                }

                if (index == 0) topAvatarId = i.AvatarId;
                ++index;
            }

            if (rankingData.MyRecord != null)
                SetMyRankSlot(false);
        }

        this.StopAllCoroutines();
        SetRemainTime();

        if (!isEmptyList) {
            this.uiGrid.transform.parent.GetComponent<UIReuseScrollView>().DisableSpring();
            this.uiGrid.UpdateAll();
        }
        this.uiGrid.transform.parent.GetComponent<UIPanel>().transform.localPosition = new Vector2(0, myOffsetY);
        this.uiGrid.transform.parent.GetComponent<UIPanel>().clipOffset = new Vector2(0, -myOffsetY);

        if (!isEmptyList) {
            if (topAvatarId != 0 && !cachedAvatrs.ContainsKey(topAvatarId)) {
                cachedAvatrs.Add(topAvatarId, rankingData.TopRanker);
            }

            StartCoroutine(ShowTopRankerOutfit());
        }

        SetAvatarButtonEnable(isEmptyList);
    }

    /// <summary>
    /// Waits frame by frame until the widget is fully expanded, then simulates a click on the
    /// visible cell whose data index is 0. That previews the first-place ranker and highlights its
    /// row. If that cell is not among the view cells, nothing is selected.
    /// </summary>
    IEnumerator ShowTopRankerOutfit() {
        while (this.currentState != WidgetState.Expanded) yield return null;
        foreach (UIReuseScrollViewCell item in this.uiGrid.ViewCells) {
            if (item.CellDataIndex == 0) {
                this.OnClickSlot(item.gameObject);
                break;
            }
        }
    }

    /// <summary>
    /// The title key is "Ranking_Desc" plus a category suffix; an Undefined category leaves the
    /// title empty. Daily rankings hide the reward button and run no countdown, while other periods
    /// show the button and start the countdown.
    /// </summary>
    private void SetRemainTime() {
        string titleText = string.Empty;

        string orgLabel = "Ranking_Desc";

        switch (currentCategory) {
            case RankingCategory.TownVisitor:
                titleText = StringUtil.GetUIString(orgLabel + "Visitor");
                break;
            case RankingCategory.RaftPoint:
                titleText = StringUtil.GetUIString(orgLabel + "Raft");
                break;
            case RankingCategory.PondFishing:
                titleText = StringUtil.GetUIString(orgLabel + "PondFish");
                break;
        }

        this.transform.Find("Child/Inner/Reward/Label").GetComponent<UILabel>().text = titleText;
        this.transform.Find("Child/Inner/Reward/Icon").GetComponent<UISprite>().spriteName = GetTrophyName();

        UILabel remainTimeLabel = this.transform.Find("Child/Inner/Reward/Time").GetComponent<UILabel>();
        Transform remainText = this.transform.Find("Child/Inner/Reward/Remain");

        remainTimeLabel.text = string.Empty;
        remainText.gameObject.SetActive(false);
        fameButton.SetActive(false);

        if (currentPeriod == RankingPeriod.Daily) {
            rewardButton.SetActive(false);
        } else {
            rewardButton.SetActive(true);
            StartCoroutine(UpdateReaminTime(remainTimeLabel, remainText, false));
        }
    }

    /// <summary>
    /// Counts down to TurnCloseAt using server time, updating the label each real-time second. When
    /// the countdown ends, it requests fresh data for the same mode and new ranking results. The
    /// view rebuild in the callback starts a new countdown. If the data is null, it hides the
    /// remain text and stops.
    /// </summary>
    IEnumerator UpdateReaminTime(UILabel timeLabel, Transform remainText, bool isFame) {
        remainText.gameObject.SetActive(true);

        while (true) {
            if (isFame) {
                if (fameRankingData == null) {
                    remainText.gameObject.SetActive(false);
                    timeLabel.text = string.Empty;
                    break;
                }

                TimeSpan spanTime = fameRankingData.TurnCloseAt - NetworkManager.Instance.Now;
                if ((int)spanTime.TotalSeconds > 0) {
                    timeLabel.text = spanTime.GetShortTimeSpanString();
                    yield return new WaitForSecondsRealtime(1);
                } else {
                    // Truncation makes a span of 0.4 s read as 0, so the loop first waits out that
                    // remaining fraction before it requests new data.
                    if (spanTime.TotalSeconds > 0) {
                        yield return new WaitForSecondsRealtime((float)spanTime.TotalSeconds);
                    }

                    remainText.gameObject.SetActive(false);
                    timeLabel.text = string.Empty;

                    // The wait panel blocks tab clicks until the new ranking arrives; WaitingEnd
                    // runs inside the callback.
                    WaitingStrat();
                    NetworkHelper.SendFameRankingRecord(GOAction.New(this.gameObject).OnLive(() => {
                        WaitingEnd();
                        SetFameRankingView();
                    }));

                    NetworkHelper.SendRankingResultRecord(GOAction<List<RankingResultRecord>>.New(this.gameObject).OnLive(resultList => {
                        SetRankingResultRecord(resultList);
                    }));

                    break;
                }
            } else {
                if (rankingData == null) {
                    remainText.gameObject.SetActive(false);
                    timeLabel.text = string.Empty;
                    break;
                }

                TimeSpan spanTime = rankingData.TurnCloseAt - NetworkManager.Instance.Now;
                if ((int)spanTime.TotalSeconds > 0) {
                    timeLabel.text = spanTime.GetShortTimeSpanString();
                    yield return new WaitForSecondsRealtime(1);
                } else {
                    if (spanTime.TotalSeconds > 0) {
                        yield return new WaitForSecondsRealtime((float)spanTime.TotalSeconds);
                    }

                    remainText.gameObject.SetActive(false);
                    timeLabel.text = string.Empty;

                    WaitingStrat();
                    NetworkHelper.SendRankingRecord(currentPeriod, currentCategory, GOAction.New(this.gameObject).OnLive(() => {
                        WaitingEnd();
                        SetRankingView();
                    }));

                    NetworkHelper.SendRankingResultRecord(GOAction<List<RankingResultRecord>>.New(this.gameObject).OnLive(resultList => {
                        SetRankingResultRecord(resultList);
                    }));
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Fills the pinned slot from the record's rank and nickname. Level always comes from the
    /// player's own avatar, and in fame mode the points come from the avatar's current fame too.
    /// Crowns show for ranks 1 to 3. The matching MyRecord must not be null, which both callers
    /// check first.
    /// </summary>
    public void SetMyRankSlot(bool isFameRanking) {
        mySlotView.Find("Info/LabelRank").GetComponent<UILabel>().text = isFameRanking ? fameRankingData.MyRecord.Rank.ToString() : rankingData.MyRecord.Rank.ToString();
        mySlotView.Find("Info/Level/Label").GetComponent<UILabel>().text = DataManager.Instance.GetMyAvatar().Level.ToString();
        mySlotView.Find("Info/Name").GetComponent<UILabel>().text = isFameRanking ? fameRankingData.MyRecord.Nickname : rankingData.MyRecord.Nickname;
        mySlotView.Find("Info/Point").GetComponent<UILabel>().text = isFameRanking ? DataManager.Instance.GetMyAvatar().AvatarFame.FamePoint.ToString() : rankingData.MyRecord.Score.ToString();
        mySlotView.Find("Info/PointIcon").gameObject.SetActive(!isFameRanking);
        mySlotView.Find("Info/FameIcon").gameObject.SetActive(isFameRanking);
        mySlotView.Find("Info/Crown/1").gameObject.SetActive(isFameRanking ? fameRankingData.MyRecord.Rank == 1 : rankingData.MyRecord.Rank == 1);
        mySlotView.Find("Info/Crown/2").gameObject.SetActive(isFameRanking ? fameRankingData.MyRecord.Rank == 2 : rankingData.MyRecord.Rank == 2);
        mySlotView.Find("Info/Crown/3").gameObject.SetActive(isFameRanking ? fameRankingData.MyRecord.Rank == 3 : rankingData.MyRecord.Rank == 3);

        if (!isFameRanking) {
            mySlotView.Find("Info/PointIcon").GetComponent<UISprite>().spriteName = GetTrophyName();
        }
    }

    public void HideMyRankSlot() {
        this.mySlotView.gameObject.SetActive(false);
    }

    /// <summary>
    /// A second click on the already selected pinned slot does nothing. The preview uses the
    /// player's own outfit, and rank 0 when there is no record, which gives the "FourandAll"
    /// background.
    /// </summary>
    public void OnClickMySlot() {
        if (this.selectedSlot == this.mySlotView) return;

        SetSelectedSlot(this.mySlotView, true);

        MyAvatarData mydata = DataManager.Instance.GetMyAvatar();
        if (startTabIndex == UIRankingTab.Fame) {
            if (fameRankingData != null)
                SetRankerView(mydata.Appearence.GetAvatarOutfit(), mydata.Appearence.Gender,
                fameRankingData.MyRecord != null ? fameRankingData.MyRecord.Rank : 0);
        } else {
            if (rankingData != null)
                SetRankerView(mydata.Appearence.GetAvatarOutfit(), mydata.Appearence.Gender,
                    rankingData.MyRecord != null ? rankingData.MyRecord.Rank : 0);
        }
    }

    /// <summary>
    /// Previews the clicked ranker. A cached entry shows at once, a cached null shows nothing, and
    /// a cache miss requests the ranker and fills the cache in the reply. Only the fame path shows
    /// the wait panel during that request. A cell with no record for the current mode is ignored.
    /// </summary>
    public void OnClickSlot(GameObject slot) {
        if (startTabIndex == UIRankingTab.Fame) {
            if (slot.GetComponent<RankingSlot>().data.FameRanking == null) return;

            long avatarId = slot.GetComponent<RankingSlot>().data.FameRanking.AvatarId;

            if (cachedFameAvatrs.ContainsKey(avatarId)) {
                if (cachedFameAvatrs[avatarId] != null) {
                    SetRankerView(cachedFameAvatrs[avatarId].Outfit,
                        cachedFameAvatrs[avatarId].Gender,
                        slot.GetComponent<RankingSlot>().data.FameRanking.Rank);
                }
            } else {
                int rank = slot.GetComponent<RankingSlot>().data.FameRanking.Rank;
                WaitingStrat();
                NetworkHelper.SendFameRankingRanker(avatarId, rank, GOAction<FameRankingRanker>.New(this.gameObject).OnLive((FameRankingRanker ranker) => {
                    WaitingEnd();
                    SetFameRankerInfo(avatarId, ranker, rank);
                }));
            }
        } else {
            if (slot.GetComponent<RankingSlot>().data.Ranking == null) return;

            long avatarId = slot.GetComponent<RankingSlot>().data.Ranking.AvatarId;

            if (cachedAvatrs.ContainsKey(avatarId)) {
                if (cachedAvatrs[avatarId] != null) {
                    SetRankerView(cachedAvatrs[avatarId].Outfit,
                        cachedAvatrs[avatarId].Gender,
                        slot.GetComponent<RankingSlot>().data.Ranking.Rank);
                }
            } else {
                int rank = slot.GetComponent<RankingSlot>().data.Ranking.Rank;
                NetworkHelper.SendRankingRanker(avatarId, rank, GOAction<RankingRanker>.New(this.gameObject).OnLive((RankingRanker ranker) => {
                    SetRankerInfo(avatarId, ranker, rank);
                }));
            }
        }

        // Selection changes right away, before any reply arrives; clicking the selected cell again
        // still refreshes the preview.
        if (this.selectedSlot == slot.transform) return;
        SetSelectedSlot(slot.transform, false);
    }

    /// <summary>
    /// The pinned slot marks selection through its Select and Normal children, while grid cells use
    /// the IsCliked flag and UpdateView. The previous selection is recognized as the pinned slot by
    /// comparing names with mySlotView.
    /// </summary>
    private void SetSelectedSlot(Transform selected, bool isMySlot) {
        if (isMySlot) {
            selected.Find("BG/Mine/Select").gameObject.SetActive(true);
            selected.Find("BG/Mine/Normal").gameObject.SetActive(false);
            if (selectedSlot != null) {
                this.selectedSlot.GetComponent<RankingSlot>().data.IsCliked = false;
                this.selectedSlot.GetComponent<RankingSlot>().UpdateView();
            }
        } else {
            selected.GetComponent<RankingSlot>().data.IsCliked = true;
            selected.GetComponent<RankingSlot>().UpdateView();

            if (selectedSlot != null) {
                if (selectedSlot.name == this.mySlotView.name) {
                    selectedSlot.Find("BG/Mine/Select").gameObject.SetActive(false);
                    selectedSlot.Find("BG/Mine/Normal").gameObject.SetActive(true);
                } else {
                    this.selectedSlot.GetComponent<RankingSlot>().data.IsCliked = false;
                    this.selectedSlot.GetComponent<RankingSlot>().UpdateView();
                }
            }
        }
        this.selectedSlot = selected;
    }

    /// <summary>
    /// Shows a ranker's outfit in the shared preview. The background is "One", "Two" or "Three" for
    /// ranks 1 to 3, and "FourandAll" for any other rank including 0. The mask displays UIManager's
    /// rankerViewRT, and the avatar button turns on if the player's level allows it.
    /// </summary>
    private void SetRankerView(AvatarOutfit rankerOutfit, Gender gender, int rank) {
        CharacterAppearenceData avaData = new CharacterAppearenceData();
        avaData.Initialize();
        avaData.Gender = gender;
        avaData.HairColorRefID = rankerOutfit.HairColorRef;
        avaData.SkinColorRefID = rankerOutfit.SkinColorRef;
        avaData.SetEquipment(rankerOutfit.HairRef);
        avaData.SetEquipment(rankerOutfit.FaceRef);
        avaData.SetEquipment(rankerOutfit.BodyRef);
        avaData.SetEquipment(rankerOutfit.HeadAccRef);
        avaData.SetEquipment(rankerOutfit.BodyAccRef);

        Transform innerObj = this.transform.Find("Child/Inner/UserInfo/InnerBG");
        if (rank == 1) {
            innerObj.GetComponent<UITexture>().mainTexture = ResourceHelper.Get3DCharacterBGTexture("One");
        } else if (rank == 2) {
            innerObj.GetComponent<UITexture>().mainTexture = ResourceHelper.Get3DCharacterBGTexture("Two");
        } else if (rank == 3) {
            innerObj.GetComponent<UITexture>().mainTexture = ResourceHelper.Get3DCharacterBGTexture("Three");
        } else {
            innerObj.GetComponent<UITexture>().mainTexture = ResourceHelper.Get3DCharacterBGTexture("FourandAll");
        }

        innerObj.GetComponent<RankerLookView>().avatarAppearence = avaData;
        innerObj.GetComponent<RankerLookView>().ShowAppearence();

        this.transform.Find("Child/Inner/UserInfo/Mask").GetComponent<UITexture>().mainTexture = ManagerBase<UIManager>.Instance.rankerViewRT;

        SetAvatarButtonEnable(false);
    }

    /// <summary>
    /// The entry is stored even when rankerInfo is null, so that avatar is never requested again;
    /// see the cache fields.
    /// </summary>
    public void SetFameRankerInfo(long avatarId, FameRankingRanker rankerInfo, int rank) {
        cachedFameAvatrs[avatarId] = rankerInfo;
        if (rankerInfo == null) return;
        SetRankerView(rankerInfo.Outfit, rankerInfo.Gender, rank);
    }

    public void SetRankerInfo(long avatarId, RankingRanker rankerInfo, int rank) {
        cachedAvatrs[avatarId] = rankerInfo;
        if (rankerInfo == null) return;
        SetRankerView(rankerInfo.Outfit, rankerInfo.Gender, rank);
    }

    /// <summary>
    /// Opens the result widget if any result still has a pending reward. Otherwise it opens the
    /// reward list for the current category and period, with myRank taken from the period ranking
    /// and 0 when there is no record.
    /// </summary>
    public void OnClickReward() {
        bool needCollect = false;
        foreach (var rankingResult in lastRankingResult) {
            if(rankingResult.RankingReward != null 
                && rankingResult.RewardCollectState == RankingRewardCollectState.Pending)
            {
                needCollect = true;
                break;
            }
        }
        
        if (needCollect) {
            var widget = ManagerBase<WidgetManager>.Instance.ShowWidget("RankingResult Widget") as RankingResultWidget;
            widget.lastRankingResult = lastRankingResult;
        } else {
            var widget = ManagerBase<WidgetManager>.Instance.ShowWidget("RankingReward Widget") as RankingRewardWidget;
            widget.category = this.currentCategory;
            widget.currentRewards = DataManager.Instance.GetRankingListData().GetRankingReward(this.currentCategory, this.currentPeriod);
            widget.myRank = this.rankingData != null && this.rankingData.MyRecord != null ? this.rankingData.MyRecord.Rank : 0;
        }
    }

    /// <summary>
    /// Works out the town to visit. The pinned slot has no RankingSlot, which means the player's
    /// own home town; a grid cell uses its cached ranker's TownId. A missing or null cache entry
    /// leaves 0, and nothing happens. The widget must also be expanded.
    /// </summary>
    public void OnClickAvatarInfo() {
        if (selectedSlot == null) return;

        long townId = 0;
        RankingSlot selected = selectedSlot.GetComponent<RankingSlot>();
        if (selected == null) {
            townId = DataManager.Instance.GetMyAvatar().HomeTownID;
        } else {
            if (startTabIndex == UIRankingTab.Fame) {
                if (cachedFameAvatrs.ContainsKey(selected.data.FameRanking.AvatarId)) {
                    if (cachedFameAvatrs[selected.data.FameRanking.AvatarId] != null) {
                        townId = cachedFameAvatrs[selected.data.FameRanking.AvatarId].TownId;
                    }
                }
            } else {
                if (cachedAvatrs.ContainsKey(selected.data.Ranking.AvatarId)) {
                    if (cachedAvatrs[selected.data.Ranking.AvatarId] != null) {
                        townId = cachedAvatrs[selected.data.Ranking.AvatarId].TownId;
                    }
                }
            }
        }

        if (!this.IsExpanded()) {
            return;
        }

        if (townId == 0) {
            return;
        }

        Debug.Log("NickName : " + DataManager.Instance.GetResident().Nickname);
        // Visiting the town the player is already in only shows an alert.
        if (townId == DataManager.Instance.GetTown().ID) {
            ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Info, StringUtil.GetUIString("Alert_Cannot_LeaveTown",
                DataManager.Instance.GetResident().Nickname));
        } else {
            if (selected != null) {
                if (startTabIndex == UIRankingTab.Fame) {
                    // The check uses less-than-or-equal, so a ranker whose level equals
                    // TownVisitLevelLimitMin is refused too. Example: with a limit of 5, level 5
                    // is blocked and level 6 passes.
                    if (selected.data.FameRanking.LevelPoint <= BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.TownVisitLevelLimitMin)) {
                        ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Info, "Aert_NotEnough_Level");
                        return;
                    }
                } else {
                    if (selected.data.Ranking.LevelPoint <= BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.TownVisitLevelLimitMin)) {
                        ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Info, "Aert_NotEnough_Level");
                        return;
                    }
                }
            }

            // Set before the scene change, so that back navigation during the leave does not try
            // to close the widget.
            this.IsLeaveTown = true;

            ManagerBase<UIManager>.Instance.ChangeToBasicState();
            SceneHelper.LeaveTown(townId);
        }
    }

    /// <summary>
    /// Stores the list and opens the result widget once, at the first entry with a pending reward.
    /// </summary>
    public void SetRankingResultRecord(List<RankingResultRecord> resultRecordList) {
        lastRankingResult = resultRecordList;

        foreach (var rankingResult in lastRankingResult) {
            if(rankingResult.RankingReward != null && rankingResult.RewardCollectState == RankingRewardCollectState.Pending){
                var widget = ManagerBase<WidgetManager>.Instance.ShowWidget("RankingResult Widget") as RankingResultWidget;
                widget.lastRankingResult = lastRankingResult;
                break;
            }
        }
    }

    /// <summary>
    /// Updates every entry whose TurnId equals weekId and whose category matches, so duplicate
    /// entries all change.
    /// </summary>
    public void SetRankingResultState(long weekId, RankingCategory category, RankingRewardCollectState state) {
        for (int i = 0; i < lastRankingResult.Count; i++) {
            if (lastRankingResult[i].TurnId == weekId && lastRankingResult[i].Category == category) {
                lastRankingResult[i].RewardCollectState = state;
            }
        }
    }

    /// <summary>
    /// Clicks are ignored while the wait panel plays. The tab's object name is parsed as its
    /// UIRankingTab value, and a non-numeric name throws FormatException.
    /// </summary>
    public void OnClickTab(GameObject tab) {
        if (this.transform.Find("Child/WaitPanel").GetComponent<TWaitPanel>().IsPlaying()) return;

        int index = int.Parse(tab.name);
        ChangeTab(index, true);
    }

    /// <summary>
    /// Selecting the current tab does nothing. Otherwise the other three tabs turn off and the
    /// chosen one turns on.
    /// </summary>
    private void ChangeTab(int index, bool isNeedUpdate) {
        UIRankingTab tab = (UIRankingTab)index;

        if (startTabIndex == tab) return;

        startTabIndex = tab;
        switch (startTabIndex) {
            case UIRankingTab.FameHall:
                DeactivateTab(UIRankingTab.Fame);
                DeactivateTab(UIRankingTab.DailyRanking);
                DeactivateTab(UIRankingTab.TotalRanking);
                break;
            case UIRankingTab.Fame:
                DeactivateTab(UIRankingTab.FameHall);
                DeactivateTab(UIRankingTab.DailyRanking);
                DeactivateTab(UIRankingTab.TotalRanking);
                break;
            case UIRankingTab.DailyRanking:
                DeactivateTab(UIRankingTab.FameHall);
                DeactivateTab(UIRankingTab.Fame);
                DeactivateTab(UIRankingTab.TotalRanking);
                break;
            case UIRankingTab.TotalRanking:
                DeactivateTab(UIRankingTab.FameHall);
                DeactivateTab(UIRankingTab.Fame);
                DeactivateTab(UIRankingTab.DailyRanking);
                break;
        }
        ActivateTab(startTabIndex, isNeedUpdate);
    }

    private void DeactivateTab(UIRankingTab tabIndex) {
        int index = (int)tabIndex;
        Transform tab = tabs.Find(index.ToString());
        tab.Find("On").gameObject.SetActive(false);
        tab.Find("Off").gameObject.SetActive(true);
    }

    private void SetFAQLink(int faqGroupID) {
        this.transform.Find("Child/Title/Help").GetComponent<TFaqLink>().faqGroupID = faqGroupID;
    }

    /// <summary>
    /// With isNeedUpdate false, only the tab visuals change. The period tabs also set currentPeriod
    /// from the tab before requesting data.
    /// </summary>
    private void ActivateTab(UIRankingTab tabIndex, bool isNeedUpdate) {
        int index = (int)tabIndex;
        Transform tab = tabs.Find(index.ToString());

        tab.Find("On").gameObject.SetActive(true);
        tab.Find("Off").gameObject.SetActive(false);

        if (isNeedUpdate) {
            if (tabIndex == UIRankingTab.Fame) {
                //순위발탁소
                SendFameRankingRequest();
            } else if (tabIndex == UIRankingTab.FameHall) {
                //명예의전당
                RefreshFameHall();
            } else {
                //기간별 랭킹
                currentPeriod = ConvertPeriod(tabIndex);
                LimitCategoryTabView();
                SendRankingReqest();
            }
        }
    }

    /// <summary>
    /// Highlights the first hall tab, sets the index to 1 and forces a label rebuild when that hall
    /// has to come from the network.
    /// </summary>
    private void RefreshFameHall() {
        ResetFameHallTab();
        this.currentFameHallIndex = 1;
        this.initFameHallTab = !DataManager.Instance.GetRankingListData().IsCachedFameHallData(currentFameHallIndex);
        SendFameHallRequest();
    }

    /// <summary>
    /// Turns on the first entry of fameHallTabList and turns off all the others.
    /// </summary>
    private void ResetFameHallTab() {
        for (int i = 0; i < this.fameHallTabList.Length; i++) {
            if (i == 0) {
                this.fameHallTabList[i].Find("On").gameObject.SetActive(true);
                this.fameHallTabList[i].Find("Off").gameObject.SetActive(false);
            } else {
                this.fameHallTabList[i].Find("On").gameObject.SetActive(false);
                this.fameHallTabList[i].Find("Off").gameObject.SetActive(true);
            }
        }
    }

    private void LimitCategoryTabView() {
    }

    /// <summary>
    /// Parses the hall index from the tab name and skips repeat clicks. It stops all coroutines,
    /// such as the comment reveal and the cooldown countdown, before it swaps highlights and loads
    /// the hall.
    /// </summary>
    public void OnClickFameHallCategoryTab(GameObject tab) {
        if (this.transform.Find("Child/WaitPanel").GetComponent<TWaitPanel>().IsPlaying()) return;

        int index = int.Parse(tab.name);

        if (this.currentFameHallIndex == index) return;

        this.StopAllCoroutines();

        DeactivateFameHallCategoryTab(this.currentFameHallIndex);
        ActivateFameHallCategoryTab(index);
    }

    private void DeactivateFameHallCategoryTab(int tabIndex) {
        Transform tab = categoryFameHallTabs.Find(tabIndex.ToString());
        tab.Find("On").gameObject.SetActive(false);
        tab.Find("Off").gameObject.SetActive(true);
    }

    private void ActivateFameHallCategoryTab(int tabIndex) {
        Transform tab = categoryFameHallTabs.Find(tabIndex.ToString());
        tab.Find("On").gameObject.SetActive(true);
        tab.Find("Off").gameObject.SetActive(false);

        // Keeps the tab labels as they are; SetFameHallRecord rebuilds them only when the first
        // label is empty.
        this.initFameHallTab = false;
        this.currentFameHallIndex = tabIndex;
        SendFameHallRequest();
    }

    /// <summary>
    /// An index outside 0 to 2 becomes Undefined. ChangeCategoryTab then maps Undefined to tab 0
    /// and activates it, so currentCategory becomes TownVisitor.
    /// </summary>
    public void OnClickCategoryTab(GameObject tab) {
        if (this.transform.Find("Child/WaitPanel").GetComponent<TWaitPanel>().IsPlaying()) return;

        int index = int.Parse(tab.name);
        ChangeCategoryTab(ConvertRankingCatergory(index));
    }

    /// <summary>
    /// A repeat of the current category does nothing; otherwise the highlight moves and
    /// ActivateCategoryTab loads the new category.
    /// </summary>
    private void ChangeCategoryTab(RankingCategory catergory) {
        if (this.currentCategory == catergory) return;

        DeactivateCategoryTab(ConvertIndexCatergory(this.currentCategory));
        ActivateCategoryTab(ConvertIndexCatergory(catergory));
    }

    private void DeactivateCategoryTab(int tabIndex) {
        Transform tab = categoryTabs.Find(tabIndex.ToString());
        tab.Find("On").gameObject.SetActive(false);
        tab.Find("Off").gameObject.SetActive(true);
    }

    private void ActivateCategoryTab(int tabIndex) {
        Transform tab = categoryTabs.Find(tabIndex.ToString());
        tab.Find("On").gameObject.SetActive(true);
        tab.Find("Off").gameObject.SetActive(false);

        this.currentCategory = ConvertRankingCatergory(tabIndex);
        SendRankingReqest();
    }

    /// <summary>
    /// Opens the comment drawing widget only if it is not already active.
    /// </summary>
    public void OnClickFameHallComment() {
        if (!ManagerBase<WidgetManager>.Instance.IsWidgetActive("Doddle Widget")) {
            ManagerBase<WidgetManager>.Instance.ShowWidget("Doddle Widget");
        }
    }

    public void SubmitComment(string comment) {
        SendFameHallComment(comment);
    }

    /// <summary>
    /// After the server accepts the comment, the lists are trimmed and a local copy is added.
    /// Example with a maximum of 20: at 20 comments, the oldest entry and the first comment object
    /// are removed before the new one is added, which keeps 20. The cooldown end time is then saved
    /// and the button refreshed. fameHallData.Comment.CommentList must not be null.
    /// </summary>
    private void SendFameHallComment(string comment) {
        WaitingStrat();
        NetworkHelper.SendFameHallComment(fameHallData.TurnId, (short)this.currentFameHallIndex, comment, GOAction.New(this.gameObject).OnLive(() => {
            WaitingEnd();

            if (fameHallData.Comment.CommentList.Count >= BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.FameHallCommentMax)) {
                fameHallData.Comment.CommentList.RemoveAt(0);
                RemoveSingleComment();
            }

            FameHallCommentItem newComment = new FameHallCommentItem();
            newComment.Text = comment;
            newComment.WriterId = DataManager.Instance.GetMyAvatarID();
            fameHallData.Comment.CommentList.Add(newComment);
            FameHallAddComment(newComment);

            DataManager.Instance.GetLocal().SetData(PlayerLocalData.Key.Timestamp_FameComment, DateTime.Now + new TimeSpan(0, 0, BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.FameHallCommentAddCoolTimeSec)));
            DataManager.Instance.GetLocal().Save();

            SetFameHallCommentBtn();
        }));
    }

    /// <summary>
    /// Creates one comment object under the hall panel's Panel child with a reset local transform.
    /// It passes the text, writer and current depth, then names the object by that depth and
    /// advances the counter.
    /// </summary>
    private void FameHallAddComment(FameHallCommentItem comment) {
        GameObject commentObj = UnityEngine.Object.Instantiate<GameObject>(commentSlot);
        commentObj.transform.parent = this.fameHallPanel.transform.Find("Panel").gameObject.transform;
        commentObj.transform.localPosition = Vector3.zero;
        commentObj.transform.localRotation = Quaternion.identity;
        commentObj.transform.localScale = new Vector3(1, 1, 1);

        CommentSlot script = commentObj.GetComponent<CommentSlot>();
        if (script != null) {
            script.strComment = comment.Text;
            script.avatarId = comment.WriterId;
            script.depth = this.commentDepth;
        }

        commentObj.name = commentDepth.ToString();
        commentDepth++;
    }

    /// <summary>
    /// Destroys only the first CommentSlot found in child order. Destroy takes effect at the end of
    /// the frame.
    /// </summary>
    private void RemoveSingleComment() {
        var container = this.fameHallPanel.transform.Find("Panel").gameObject;
        foreach (CommentSlot item in container.GetComponentsInChildren<CommentSlot>()) {
            UnityEngine.Object.Destroy(item.gameObject);
            break;
        }
    }

    /// <summary>
    /// Destroys every comment object and restarts depth numbering at 0.
    /// </summary>
    private void RemoveAllComment() {
        var container = this.fameHallPanel.transform.Find("Panel").gameObject;
        foreach (CommentSlot item in container.GetComponentsInChildren<CommentSlot>()) {
            UnityEngine.Object.Destroy(item.gameObject);
        }

        commentDepth = 0;
    }

    /// <summary>
    /// Replays the stored comments while their ExpireAt lies in the future in server time.
    /// Otherwise it asks the server to refresh them and only stops the wait panel when the reply
    /// arrives.
    /// </summary>
    private void SendFameHallCommentRefresh() {
        if ((int)(fameHallData.Comment.ExpireAt - NetworkManager.Instance.Now).TotalSeconds > 0) {
            WaitingEnd();
            StartCoroutine("UpdateFameHallComment");
        } else {
            WaitingStrat();
            NetworkHelper.SendFameHallRefreshComment(fameHallData.TurnId, (short)this.currentFameHallIndex, GOAction.New(this.gameObject).OnLive(() => {
                WaitingEnd();
            }));
        }
    }

    /// <summary>
    /// Uses FAQ group 2. A cached hall is shown at once; otherwise the wait panel plays until
    /// SetFameHallRecord stops it, either on empty data or through the comment refresh.
    /// </summary>
    private void SendFameHallRequest() {
        this.SetFAQLink(2);
        if (DataManager.Instance.GetRankingListData().IsCachedFameHallData(currentFameHallIndex)) {
            SetFameHallRecord();
        } else {
            WaitingStrat();
            NetworkHelper.SendFameHallRecord((short)this.currentFameHallIndex, GOAction.New(this.gameObject).OnLive(() => {
                SetFameHallRecord();
            }));
        }
    }

    /// <summary>
    /// Uses FAQ group 1 for period rankings, and reads cached data for the current category and
    /// period when it exists.
    /// </summary>
    private void SendRankingReqest() {
        this.SetFAQLink(1);
        if (DataManager.Instance.GetRankingListData().IsCachedRankingData(currentCategory, currentPeriod)) {
            SetRankingView();
        } else {
            WaitingStrat();
            NetworkHelper.SendRankingRecord(currentPeriod, currentCategory, GOAction.New(this.gameObject).OnLive(() => {
                WaitingEnd();
                SetRankingView();
            }));
        }
    }

    /// <summary>
    /// Uses FAQ group 2, the same as the fame hall, and reads cached fame data when it exists.
    /// </summary>
    private void SendFameRankingRequest() {
        this.SetFAQLink(2);
        if (DataManager.Instance.GetRankingListData().IsCachedFameRankingData()) {
            SetFameRankingView();
        } else {
            WaitingStrat();
            NetworkHelper.SendFameRankingRecord(GOAction.New(this.gameObject).OnLive(() => {
                WaitingEnd();
                SetFameRankingView();
            }));
        }
    }

    /// <summary>
    /// The three click handlers check whether this panel is playing, so it also blocks tab input
    /// during requests.
    /// </summary>
    private void WaitingStrat() {
        this.transform.Find("Child/WaitPanel").GetComponent<TWaitPanel>().Play();
    }

    private void WaitingEnd() {
        this.transform.Find("Child/WaitPanel").GetComponent<TWaitPanel>().Stop();
    }

    public void OnClickClose() {
        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    void OnNavigateBack() {
        if (this.IsLeaveTown) return;
        OnClickClose();
    }

    /// <summary>
    /// Fame and FameHall have no period and fall through to Daily, the same as any unlisted value.
    /// </summary>
    private RankingPeriod ConvertPeriod(UIRankingTab tabindex) {
        switch (tabindex) {
            case UIRankingTab.Fame:
            case UIRankingTab.FameHall:
                break;
            case UIRankingTab.DailyRanking:
                return RankingPeriod.Daily;
            case UIRankingTab.TotalRanking:
                return RankingPeriod.All;
        }
        return RankingPeriod.Daily;
    }

    /// <summary>
    /// Maps the category tab index to a category; any value outside 0 to 2 gives Undefined.
    /// </summary>
    private RankingCategory ConvertRankingCatergory(int categoryIndex) {
        switch (categoryIndex) {
            case 0:
                return RankingCategory.TownVisitor;
            case 1:
                return RankingCategory.RaftPoint;
            case 2:
                return RankingCategory.PondFishing;
        }

        return RankingCategory.Undefined;
    }

    /// <summary>
    /// The inverse of ConvertRankingCatergory, except that Undefined and any other category map to
    /// 0.
    /// </summary>
    private int ConvertIndexCatergory(RankingCategory category) {
        switch (category) {
            case RankingCategory.TownVisitor:
                return 0;
            case RankingCategory.RaftPoint:
                return 1;
            case RankingCategory.PondFishing:
                return 2;
        }

        return 0;
    }

    /// <summary>
    /// Appends a category suffix to the sprite prefix; for example, TownVisitor gives
    /// "Ranking_TapIc01Favor". An Undefined category returns the bare prefix.
    /// </summary>
    private string GetTrophyName() {
        //트로피 이름을 가져옴
        string trophyOrg = "Ranking_TapIc";
        string favor = "01Favor";
        string raft = "02Raft";
        string fish = "08Fish";
        string trophyName = trophyOrg;

        switch (currentCategory) {
            case RankingCategory.TownVisitor:
                trophyName += favor;
                break;
            case RankingCategory.RaftPoint:
                trophyName += raft;
                break;
            case RankingCategory.PondFishing:
                trophyName += fish;
                break;
        }

        return trophyName;
    }

    /// <summary>
    /// Players below the TownTrip permit level always get a disabled button, whatever isEmpty is.
    /// Otherwise the button and the preview's Shadow object turn on together for a non-empty view.
    /// </summary>
    private void SetAvatarButtonEnable(bool isEmpty) {
        if (DataManager.Instance.GetMyAvatar().Level < BlueprintStorage.Instance.GetActionPermitLevel(QuavaRix.Blueprint.PermitActionType.TownTrip)) {
            this.avatarButton.transform.GetComponent<TButtonEnabler>().enableButton = false;
            this.transform.Find("Child/Inner/UserInfo/Mask/Shadow").gameObject.SetActive(false);
            return;
        }

        if (isEmpty) {
            this.avatarButton.transform.GetComponent<TButtonEnabler>().enableButton = false;
            this.transform.Find("Child/Inner/UserInfo/Mask/Shadow").gameObject.SetActive(false);
        } else {
            this.avatarButton.transform.GetComponent<TButtonEnabler>().enableButton = true;
            this.transform.Find("Child/Inner/UserInfo/Mask/Shadow").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Hides any open tooltip first so only one shows, then opens it next to obj with the up-point
    /// text.
    /// </summary>
    public void OnClickShowTooltipUp(Transform obj) {
        HideTooltipFameRanking();
        TooltipMessage widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Message") as TooltipMessage;
        widget.UpdateViewByText(StringUtil.GetUIString("FameRanking_Up_Point"), obj, 2f);
    }

    /// <summary>
    /// Same as the up tooltip, with the stay-point text.
    /// </summary>
    public void OnClickShowTooltipDown(Transform obj) {
        HideTooltipFameRanking();
        TooltipMessage widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Message") as TooltipMessage;
        widget.UpdateViewByText(StringUtil.GetUIString("FameRanking_Stay_Point"), obj, 2f);
    }

    public void HideTooltipFameRanking() {
        ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Message");
    }
}
