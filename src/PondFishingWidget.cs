/*
 * Runs a tabbed pond-fishing popup with three views: the contest in the current town, contests in
 * other towns, and the player's fishing grade. OnUpdateView hides every section and then draws the
 * one chosen by startTab. The tab clicks, the update entry points and the open/close coroutines
 * all work the same way: they set startTab and call OnUpdateView again. The current-contest view
 * picks a reward, ranking or info panel from town state and starts coroutines that refresh the
 * token countdown each second and redraw the popup when a contest opens or closes. Button handlers
 * send requests through NetworkHelper and usually return the UI to its basic state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;
using Color = UnityEngine.Color;

public class PondFishingWidget : PopupBaseType1 {
    public GameObject rankSlotPrefab;
    public GameObject contestSlotPrefab;
    /// <summary>
    /// Tab to draw: 0 is the current contest, 1 other towns, 2 the grade. Any other value falls
    /// into the switch default and shows the current contest.
    /// </summary>
    public int startTab;
    public TButtonEnabler rewardEnabler;
    /// <summary>
    /// Other-town contest entries taken from the session's fishing paper. The list is kept between
    /// redraws, so while a refresh request is pending the other-towns tab still draws the last list
    /// it had.
    /// </summary>
    private List<PondFishingPaperItem> pondFishingPaperItems;
    private Transform panelTransform = null;
    /// <summary>
    /// Set when a crystal skip request is sent, so later skip clicks are ignored.
    /// UpdateTokenCoolTime clears it once the token count is above zero or at the maximum.
    /// </summary>
    private bool isLockedReqCoolTimeReset = false;
    /// <summary>
    /// Assigned only in UpdateOtherPondView, so it stays null until that tab has been drawn once;
    /// UpdatePondFishingInfo checks for that.
    /// </summary>
    private TWaitPanel waitPanel;

    protected override void Start() {
        base.Start();
        // Every Find in this class is relative to the transform passed here.
        SetupViewTransform(transform.FindChild("Child"));
    }

    /// <summary>
    /// All four sections are hidden first, so only the view chosen below ends up visible. Outside
    /// the player's own town, tab 1 is hidden and the grid is repositioned to close the gap.
    /// OnClickOthersContestTab refuses that tab there as well.
    /// </summary>
    protected override void OnUpdateView() {
        viewTransform.Find("Current").gameObject.SetActive(false);
        viewTransform.Find("Others").gameObject.SetActive(false);
        viewTransform.Find("Rank").gameObject.SetActive(false);
        viewTransform.Find("Grade").gameObject.SetActive(false);
        if(!ManagerBase<DataManager>.Instance.IsInMyTown()) {
            viewTransform.Find("Tabs/1").gameObject.SetActive(false);
            viewTransform.Find("Tabs").GetComponent<UIGrid>().Reposition();
        }
        switch(startTab) {
            default:
            ActivateTab(0);
            UpdateCurrentPondView();
            break;
            case 1:
            ActivateTab(1);
            UpdateOtherPondView();
            break;
            case 2:
            ActivateTab(2);
            UpdateGradeView();
            break;
        }
    }

    /// <summary>
    /// Stops the spinner, takes whatever list the session's fishing paper now holds and redraws on
    /// the current startTab.
    /// </summary>
    public void UpdatePondFishingInfo() {
        if(waitPanel != null && waitPanel.IsPlaying()) {
            waitPanel.Stop();
        }
        pondFishingPaperItems = ManagerBase<DataManager>.Instance.GetGameSession().FishingPaper.Items;
        OnUpdateView();
    }

    /// <summary>
    /// Forces the current-contest tab so the panel reflects the new reward state.
    /// </summary>
    public void UpdateRewardInfo() {
        startTab = 0;
        OnUpdateView();
    }

    private void UpdateCurrentPondView() {
        // Ends the countdown coroutines started by an earlier draw, so repeated redraws do not
        // stack several loops writing the same labels.
        StopAllCoroutines();
        // Checked in priority order. A pending reward is shown first. The live ranking follows,
        // but only when a contest has started and this avatar has joined it. Otherwise the info or
        // join panel is shown.
        if(ManagerBase<DataManager>.Instance.GetTown().FishingContestJoinState == TownData.PondFishingContestJoinState.HasReward) {
            UpdateRewardView();
        }
        else if(ManagerBase<DataManager>.Instance.GetTown().IsPondFishingStarted() && ManagerBase<DataManager>.Instance.GetTown().IsJoinedPondFishing(ManagerBase<DataManager>.Instance.GetMyAvatarID())) {
            UpdateRankView();
        }
        else {
            UpdateCurrentInfoView();
        }
    }

    private void UpdateRewardView() {
        StopAllCoroutines();
        viewTransform.Find("Current").gameObject.SetActive(true);
        viewTransform.Find("Current/Reward").gameObject.SetActive(true);
        viewTransform.Find("Current/NonReward").gameObject.SetActive(false);
        viewTransform.Find("Current/JoinCount").gameObject.SetActive(false);
        TownData townData = ManagerBase<DataManager>.Instance.GetTown();
        // The rank label and the crown use MyRecord.Rank, while the congratulation text below
        // takes its rank from the reward record.
        int myRank = townData.FishingContest.MyRecord.Rank;
        viewTransform.Find("Current/Reward/Rank").GetComponent<UILabel>().text = StringUtil.GetUIString("PondFishing_Rank", myRank.ToString());
        Transform crown = viewTransform.Find("Current/Reward/Crown");
        // Ranks up to 3 show a crown sprite picked by name; for example, rank 2 selects
        // "CrownNo2".
        if(myRank <= 3) {
            crown.gameObject.SetActive(true);
            crown.GetComponent<UISprite>().spriteName = string.Format("CrownNo{0}", myRank);
        }
        else {
            crown.gameObject.SetActive(false);
        }
        // With no experience reward, the exp block is hidden and the fame block is centred at x 0.
        // Otherwise fame moves to x -100 so the two blocks sit side by side.
        if(townData.FishingContestReward.RewardExp <= 0) {
            viewTransform.Find("Current/Reward/RewardExp").gameObject.SetActive(false);
            viewTransform.Find("Current/Reward/RewardFame").localPosition = new Vector2(0f, 0f);
        }
        else {
            viewTransform.Find("Current/Reward/RewardExp").gameObject.SetActive(true);
            viewTransform.Find("Current/Reward/RewardFame").localPosition = new Vector2(-100f, 0f);
            viewTransform.Find("Current/Reward/RewardExp/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Exp");
            viewTransform.Find("Current/Reward/RewardExp/Count").GetComponent<UILabel>().text = townData.FishingContestReward.RewardExp.ToNumberString();
        }
        viewTransform.Find("Current/Reward/RewardFame/Count").GetComponent<UILabel>().text = townData.FishingContestReward.RewardFame.ToNumberString();
        viewTransform.Find("Current/Reward/Desc").GetComponent<UILabel>().text = StringUtil.GetUIString("PondFishing_Congrats", townData.FishingContestReward.Rank.ToString());
        viewTransform.Find("Current/Desc2").gameObject.SetActive(false);
        viewTransform.Find("Current/Desc1").gameObject.SetActive(true);
        viewTransform.Find("Current/Desc1").GetComponent<UILabel>().text = StringUtil.GetUIString("PondFishing_RewardDesc");
        // The collect button is enabled here and disabled again by OnClickReward.
        rewardEnabler.enableButton = true;
    }

    private void UpdateCurrentInfoView() {
        StopAllCoroutines();
        viewTransform.Find("Current").gameObject.SetActive(true);
        viewTransform.Find("Current/Reward").gameObject.SetActive(false);
        viewTransform.Find("Current/NonReward").gameObject.SetActive(true);
        viewTransform.Find("Current/JoinCount").gameObject.SetActive(false);
        Transform nonRewardT = viewTransform.Find("Current/NonReward");
        TownData townData = ManagerBase<DataManager>.Instance.GetTown();
        PondFishingContestData contest = townData.FishingContest;
        DateTime now = ManagerBase<NetworkManager>.Instance.Now;

        // In the player's own town there are two cases. If the next contest opens in the future,
        // only a countdown is shown. Otherwise the start button appears.
        if(ManagerBase<DataManager>.Instance.IsInMyTown()) {
            if(contest != null && contest.WillNextOpenAt > now) {
                nonRewardT.Find("ButtonOn").gameObject.SetActive(false);
                nonRewardT.Find("ButtonJoin").gameObject.SetActive(false);
                nonRewardT.Find("ButtonOff").gameObject.SetActive(false);
                nonRewardT.Find("ButtonJoinOff").gameObject.SetActive(false);
                viewTransform.Find("Current/Desc1").gameObject.SetActive(false);
                viewTransform.Find("Current/Desc2").gameObject.SetActive(true);
                viewTransform.Find("Current/Desc2").GetComponent<UILabel>().text = StringUtil.GetUIString("PondFishing_Wait");
                nonRewardT.Find("Time").gameObject.SetActive(true);
                UpdateJoinCountView(false);
                StartCoroutine(UpdateTokenCoolTime(false));
                // WaitUntilOpen updates this label every second and redraws the popup when the
                // opening time passes.
                StartCoroutine(WaitUntilOpen(contest.WillNextOpenAt, nonRewardT.Find("Time/Label").GetComponent<UILabel>()));
            }
            else {
                // The argument is always true here, because this branch runs only inside the
                // own-town check.
                nonRewardT.Find("ButtonOn").gameObject.SetActive(ManagerBase<DataManager>.Instance.IsInMyTown());
                nonRewardT.Find("ButtonJoin").gameObject.SetActive(false);
                nonRewardT.Find("ButtonOff").gameObject.SetActive(false);
                nonRewardT.Find("ButtonJoinOff").gameObject.SetActive(false);
                nonRewardT.Find("Time").gameObject.SetActive(false);
                viewTransform.Find("Current/Desc1").gameObject.SetActive(false);
                viewTransform.Find("Current/Desc2").gameObject.SetActive(true);
                viewTransform.Find("Current/Desc2").GetComponent<UILabel>().text = StringUtil.GetUIString("PondFishing_BeforeStart");
                UpdateJoinCountView(false);
                StartCoroutine(UpdateTokenCoolTime(false));
            }
        }
        else {
            bool participantsFull = false;
            // The player count is read only while a contest is still open. A null PlayerList
            // counts as 0; for example, with a maximum of 10, ten listed players make the contest
            // full.
            if(contest != null && contest.WillCloseAt > now) {
                int playerCount = (contest != null && contest.PlayerList != null) ? contest.PlayerList.Count : 0;
                participantsFull = playerCount >= BlueprintStorage.Instance.GetConstantInt(ConstantType.PondFishingPlayerCountMax);
            }
            // The join branch leaves ButtonJoin and ButtonJoinOff to UpdateJoinButton, which
            // UpdateJoinCountView(true) calls to pick one by token count.
            if(contest != null && contest.WillCloseAt > now && participantsFull == false) {
                nonRewardT.Find("ButtonOn").gameObject.SetActive(false);
                nonRewardT.Find("ButtonOff").gameObject.SetActive(false);
                nonRewardT.Find("Time").gameObject.SetActive(false);
                viewTransform.Find("Current/Desc1").gameObject.SetActive(false);
                viewTransform.Find("Current/Desc2").gameObject.SetActive(true);
                viewTransform.Find("Current/Desc2").GetComponent<UILabel>().text = StringUtil.GetUIString("PondFishing_Started");
                // Redraws the popup when this contest closes, so the join panel does not outlive
                // it.
                StartCoroutine(WaitUntilClose(contest.WillCloseAt));
                UpdateJoinCountView(true);
                StartCoroutine(UpdateTokenCoolTime(true));
            }
            else {
                nonRewardT.Find("ButtonOn").gameObject.SetActive(false);
                nonRewardT.Find("ButtonOff").gameObject.SetActive(false);
                nonRewardT.Find("ButtonJoin").gameObject.SetActive(false);
                nonRewardT.Find("ButtonJoinOff").gameObject.SetActive(true);
                nonRewardT.Find("Time").gameObject.SetActive(false);
                viewTransform.Find("Current/Desc1").gameObject.SetActive(false);
                viewTransform.Find("Current/Desc2").gameObject.SetActive(true);
                if(participantsFull) {
                    viewTransform.Find("Current/Desc2").GetComponent<UILabel>().text = StringUtil.GetUIString("PondFishing_ParticipantsFull");
                }
                else {
                    viewTransform.Find("Current/Desc2").GetComponent<UILabel>().text = StringUtil.GetUIString("PondFishing_NoContestInCurrentTown");
                }
                UpdateJoinCountView(false);
                StartCoroutine(UpdateTokenCoolTime(false));
            }
        }
    }

    private void UpdateJoinCountView(bool canJoin) {
        Transform joinCountT = viewTransform.Find("Current/JoinCount");
        joinCountT.gameObject.SetActive(true);
        MyAvatarData avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
        // The token state is taken from the avatar's UpdatePondFishingToken rather than read
        // straight from the PondFishing field.
        AvatarPondFishing pondFishing = avatarData.UpdatePondFishingToken();

        // An empty token count is drawn in red as a cue that joining is not possible.
        if(pondFishing.TokenCount < 1) {
            joinCountT.Find("Count").GetComponent<UILabel>().color = Color.red;
        }
        else {
            joinCountT.Find("Count").GetComponent<UILabel>().color = Color.white;
        }
        // Shows held and maximum tokens, for example "2/5" when the constant maximum is 5.
        joinCountT.Find("Count").GetComponent<UILabel>().text = string.Format("{0}/{1}", pondFishing.TokenCount, BlueprintStorage.Const.MaxPondFishingTokenCount);
        if(canJoin) {
            UpdateJoinButton();
        }
    }

    private void UpdateJoinButton() {
        MyAvatarData avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
        AvatarPondFishing pondFishing = avatarData.UpdatePondFishingToken();
        // With one or more tokens the active join button shows; with zero the disabled one shows
        // instead.
        viewTransform.Find("Current/NonReward/ButtonJoin").gameObject.SetActive(pondFishing.TokenCount > 0);
        viewTransform.Find("Current/NonReward/ButtonJoinOff").gameObject.SetActive(pondFishing.TokenCount == 0);
    }

    /// <summary>
    /// Loops once per real second until StopAllCoroutines ends it. WaitForSecondsRealtime keeps the
    /// timing independent of Time.timeScale. Each pass rewrites the cooldown label and calls
    /// UpdateJoinCountView, so the count and the join buttons follow token changes without a
    /// redraw.
    /// </summary>
    private IEnumerator UpdateTokenCoolTime(bool canJoin) {
        Transform view = viewTransform.Find("Current/JoinCount");
        MyAvatarData avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
        Transform timeT = view.Find("Time");
        Transform crystal = view.Find("Crystal");
        while(true) {
            bool maxCount = avatarData.PondFishing.TokenCount >= BlueprintStorage.Const.MaxPondFishingTokenCount;
            string time = "";
            if(maxCount) {
                time = StringUtil.GetUIString("PondFishing_MaxTokenCount");
                isLockedReqCoolTimeReset = false;
                crystal.gameObject.SetActive(false);
            }
            else {
                // Time left is the last token update plus the cooldown, minus server time. For
                // example, an update at 10:00 with a 30-minute cooldown, checked at 10:12, shows
                // 18 minutes.
                TimeSpan span = (avatarData.PondFishing.TokenLastUpdateAt + BlueprintStorage.Const.PondFishingTokenCoolTime) - ManagerBase<NetworkManager>.Instance.Now;
                time = StringUtil.GetShortTimeSpanString(span);
                // The crystal skip cost appears only when no tokens are left, which is the only
                // state in which the lock stays set.
                if(avatarData.PondFishing.TokenCount == 0) {
                    crystal.gameObject.SetActive(true);
                    crystal.Find("Value").GetComponent<UILabel>().text = GetCrystalCost(avatarData.PondFishing.TokenLastUpdateAt + BlueprintStorage.Const.PondFishingTokenCoolTime).ToString();
                }
                else {
                    isLockedReqCoolTimeReset = false;
                    crystal.gameObject.SetActive(false);
                }
            }
            timeT.Find("Label").GetComponent<UILabel>().text = time;
            UpdateJoinCountView(canJoin);
            yield return new WaitForSecondsRealtime(1f);
        }
    }

    /// <summary>
    /// The crystal price comes from DataHelper, based on when the current cooldown ends.
    /// </summary>
    int GetCrystalCost(DateTime endAt) {
        return DataHelper.CalcCrystalOnSkipPondFishingTokenWaiting(endAt);
    }

    private void UpdateGradeView() {
        MyAvatarData avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
        viewTransform.Find("Grade").gameObject.SetActive(true);
        Transform gradeT = viewTransform.Find("Grade");
        gradeT.Find("Title/Label").GetComponent<UILabel>().text = StringUtil.GetUIString("PondFishing_Grade", avatarData.GetFishingGrade().ToString());
        FishingGrade gradeInfo = BlueprintStorage.Instance.Tables.FishingGrade[avatarData.GetFishingGrade()];
        // The current grade counts as the maximum when the table has no row for grade + 1.
        bool isMax = !BlueprintStorage.Instance.Tables.FishingGrade.Records.ContainsKey(gradeInfo.Grade + 1);
        gradeT.Find("Level").gameObject.SetActive(!isMax);
        gradeT.Find("MaxLevel").gameObject.SetActive(isMax);
        if(isMax) {
            gradeT.Find("MaxLevel/Level/Level").GetComponent<UILabel>().text = StringUtil.GetLevel(gradeInfo.Grade);
            // The time shown is nibble time plus pull time plus 3 seconds, formatted to two
            // decimals; for example, 2.5 + 1.25 + 3 gives "6.75".
            gradeT.Find("MaxLevel/Level/Label").GetComponent<UILabel>().text = string.Format("{0:0.##}{1}", (gradeInfo.FishNibbleTime + gradeInfo.FishPullTime + 3f), StringUtil.GetUIString("Time_Sec"));
        }
        else {
            FishingGrade nextGrade = BlueprintStorage.Instance.Tables.FishingGrade[gradeInfo.Grade + 1];
            gradeT.Find("Level/Before/Level").GetComponent<UILabel>().text = StringUtil.GetLevel(gradeInfo.Grade);
            gradeT.Find("Level/Before/Label").GetComponent<UILabel>().text = string.Format("{0:0.##}{1}", (gradeInfo.FishNibbleTime + gradeInfo.FishPullTime + 3f), StringUtil.GetUIString("Time_Sec"));
            gradeT.Find("Level/After/Level").GetComponent<UILabel>().text = StringUtil.GetLevel(nextGrade.Grade);
            gradeT.Find("Level/After/Label").GetComponent<UILabel>().text = string.Format("{0:0.##}{1}", (nextGrade.FishNibbleTime + nextGrade.FishPullTime + 3f), StringUtil.GetUIString("Time_Sec"));

            int size = 0;
            if(avatarData.FishingGrade != null) {
                size = avatarData.FishingGrade.Size;
            }
            int goal = gradeInfo.GoalValue;
            // Size and goal are stored in thousandths. For example, size 1500 with goal 5000 fills
            // the bar to 0.3, and the label reads "1.5 / " followed by the formatted weight of 5.
            gradeT.Find("Level/Gauge/Bar").GetComponent<UIProgressBar>().value = (float)size / (float)goal;
            gradeT.Find("Level/Gauge/Bar/Label").GetComponent<UILabel>().text = string.Format("{0:0.###} / {1}", size * 0.001f, StringUtil.GetWeight(goal * 0.001f));

            // Five reward markers sit at RewardValue×(i+1)/goal of the bar's 482-unit width. For
            // example, RewardValue 1000 and goal 5000 place them at 96.4, 192.8, 289.2, 385.6 and
            // 482.
            float barWidth = 482;
            for(int i = 0; i < 5; ++i) {
                Transform stepT = gradeT.Find("Level/Gauge/Step/" + (i + 1));
                int pos = gradeInfo.RewardValue * (i + 1);
                float barValue = (float)pos / (float)goal;
                float dx = barValue * barWidth;

                stepT.localPosition = new Vector3(dx, 0f, 0f);

                // A marker is checked only when claims have been recorded for this same grade and
                // reached that marker's position.
                bool received = (avatarData.FishingGrade != null && avatarData.GetFishingGrade() == avatarData.FishingGrade.RewardGrade && pos <= avatarData.FishingGrade.RewardSize);
                stepT.Find("Box").gameObject.SetActive(!received);
                stepT.Find("Check").gameObject.SetActive(received);
            }
        }



        // The random-box count and its button are updated even at the maximum grade, where no
        // gauge is drawn.
        int randomCount = avatarData.FishingGrade == null ? 0 : GetRandomBoxCount(avatarData.FishingGrade);
        gradeT.Find("RandomBox/Count").GetComponent<UILabel>().text = randomCount.ToString();
        gradeT.Find("RandomBox").GetComponent<TButtonEnabler>().enableButton = randomCount > 0;
    }

    /// <summary>
    /// Counts reward steps not yet claimed. Each grade from RewardGrade to Grade has steps at
    /// RewardValue, 2×RewardValue and so on up to GoalValue.
    /// </summary>
    int GetRandomBoxCount(AvatarFishingGrade fishingGrade) {
        int count = 0;
        // Grades below the current one count all their steps, except steps at or below RewardSize
        // in the grade where claiming stopped. The current grade counts only steps its Size has
        // reached. For example, take RewardGrade 2, RewardSize 2000, Grade 3 and Size 1500, with
        // both rows using step 1000 and goal 3000. Grade 2 adds only its 3000 step, and grade 3
        // adds its 1000 step, giving 2.
        for(int i = fishingGrade.RewardGrade; i <= fishingGrade.Grade; ++i) {
            FishingGrade gradeInfo = BlueprintStorage.Instance.Tables.FishingGrade[i];
            for(int j = gradeInfo.RewardValue; j <= gradeInfo.GoalValue; j += gradeInfo.RewardValue) {
                if(i < fishingGrade.Grade) {
                    if(fishingGrade.RewardGrade == i) {
                        if(fishingGrade.RewardSize < j) {
                            ++count;
                        }
                    }
                    else {
                        ++count;
                    }
                }
                else if(j <= fishingGrade.Size) {
                    if(fishingGrade.RewardGrade == fishingGrade.Grade) {
                        if(fishingGrade.RewardSize < j) {
                            ++count;
                        }
                    }
                    else {
                        ++count;
                    }
                }
            }
        }
        return count;
    }

    public void OnClickSkipCoolTime() {
        // Ignores clicks until UpdateTokenCoolTime clears the lock after the request takes effect.
        if(isLockedReqCoolTimeReset) {
            return;
        }
        MyAvatarData avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
        int needCrystal = GetCrystalCost(avatarData.PondFishing.TokenLastUpdateAt + BlueprintStorage.Const.PondFishingTokenCoolTime);
        // If crystals are short, the diamond shop opens and the lock stays clear, so the player
        // can try again after buying.
        if(avatarData.Money.Crystal >= needCrystal) {
            isLockedReqCoolTimeReset = true;
            NetworkHelper.SendPondFishingTokenAdd(needCrystal);
        }
        else {
            ManagerBase<UIManager>.Instance.ShowDiamondShopWidget();
        }
    }

    private void UpdateRankView() {
        viewTransform.Find("Rank").gameObject.SetActive(true);
        panelTransform = viewTransform.Find("Rank/View");
        PondFishingContestData contestData = ManagerBase<DataManager>.Instance.GetTown().FishingContest;
        UIGrid grid = panelTransform.Find("Grid").GetComponent<UIGrid>();
        // Children are collected first and changed afterwards, so the transform loop is not walked
        // while its hierarchy changes. They are also detached because Destroy takes effect only at
        // the end of the frame. Without detaching, Reposition below would still lay out the old
        // slots.
        List<Transform> destroyList = new List<Transform>();
        foreach(Transform child in grid.transform) {
            destroyList.Add(child);
        }
        for(int i = 0; i < destroyList.Count; ++i) {
            destroyList[i].parent = null;
            Destroy(destroyList[i].gameObject);
            destroyList[i] = null;
        }

        int count = (contestData.PlayerList == null) ? 0 : contestData.PlayerList.Count;
        // Fills the ranks after the real players up to 3 with placeholders. For example, one
        // player leaves empty slots for ranks 2 and 3.
        for(int i = count; i < 3; ++i) {
            GameObject go = NGUITools.AddChild(grid.gameObject, rankSlotPrefab);
            go.name = string.Format("empty{0}", i);
            go.GetComponent<PondFishingRankSlot>().SetupEmptySlot(i + 1);
        }
        // Player ranks follow PlayerList order, starting at 1.
        for(int i = 0; i < count; ++i) {
            PondFishingPlayerData record = contestData.PlayerList[i];
            GameObject go = NGUITools.AddChild(grid.gameObject, rankSlotPrefab);
            go.name = record.PlayerID.ToString();
            go.GetComponent<PondFishingRankSlot>().SetupSlot(record, i + 1);
        }

        // Sorts slots by ascending Rank, so the placeholders fall in after the real players.
        grid.GetComponent<UIGrid>().onCustomSort = (Transform obj1, Transform obj2) => {
            return obj1.GetComponent<PondFishingRankSlot>().Rank - obj2.GetComponent<PondFishingRankSlot>().Rank;
        };
        grid.GetComponent<UIGrid>().Reposition();

        // With no players the count shows "-"; otherwise it shows players over the constant
        // maximum, such as "4/10".
        if(count == 0) {
            viewTransform.Find("Rank/Participants/Info").GetComponent<UILabel>().text = "-";
        }
        else {
            viewTransform.Find("Rank/Participants/Info").GetComponent<UILabel>().text = string.Format("{0}/{1}", count, BlueprintStorage.Instance.GetConstantInt(ConstantType.PondFishingPlayerCountMax));
        }
        StartCoroutine(WaitUntilClose(ManagerBase<DataManager>.Instance.GetTown().FishingContest.WillCloseAt));
    }

    private PondFishingReward GetReward(PondFishingPlayer record, int rank, int rankCount) {
        int totalCount = BlueprintStorage.Instance.Tables.PondFishingReward.Records.Count;
        return BlueprintStorage.Instance.Tables.PondFishingReward[(totalCount - rankCount) + rank];
    }

    private void UpdateOtherPondView() {
        viewTransform.Find("Others").gameObject.SetActive(true);
        panelTransform = viewTransform.Find("Others");
        waitPanel = viewTransform.Find("Others/WaitPanel").GetComponent<TWaitPanel>();
        GameSessionData gameSessionData = ManagerBase<DataManager>.Instance.GetGameSession();
        // An expired paper starts the spinner, hides the empty label and requests a new paper. The
        // IsPlaying guard keeps repeated redraws from sending more requests while one is waiting.
        if(gameSessionData.FishingPaper.ExpireAt < ManagerBase<NetworkManager>.Instance.Now) {
            if(waitPanel.IsPlaying() == false) {
                panelTransform.Find("Label").gameObject.SetActive(false);
                waitPanel.Play();
                NetworkHelper.SendPondFishingContestPaper();
            }
        }
        else {
            pondFishingPaperItems = gameSessionData.FishingPaper.Items;
            waitPanel.Stop();
        }

        // An empty list shows the "none" label only when no request is pending, so it does not
        // appear under the spinner.
        if(null == pondFishingPaperItems || 0 == pondFishingPaperItems.Count) {
            if(waitPanel.IsPlaying() == false) {
                panelTransform.Find("Label").gameObject.SetActive(true);
            }
            return;
        }

        UIGrid grid = panelTransform.Find("View/Grid").GetComponent<UIGrid>();
        List<Transform> destroyList = new List<Transform>();
        foreach(Transform child in grid.transform) {
            destroyList.Add(child);
        }
        for(int i = 0; i < destroyList.Count; ++i) {
            destroyList[i].parent = null;
            Destroy(destroyList[i].gameObject);
            destroyList[i] = null;
        }

        List<PondFishingPaperItem> items = pondFishingPaperItems;
        int count = 0;
        for(int i = 0; i < items.Count; ++i) {
            if(items[i].WillCloseAt < ManagerBase<NetworkManager>.Instance.Now) { //지나간 대회는 표시하지 않습니다.
                continue;
            }

            GameObject go = NGUITools.AddChild(grid.gameObject, contestSlotPrefab);
            // Slot names use the index in the full list, so names keep their positions even when
            // earlier entries are skipped.
            go.name = i.ToString();
            PondFishingSlot slot = go.GetComponent<PondFishingSlot>();
            slot.UpdateSlot(items[i]);
            count++;
        }
           
        // Shows the "none" label when every entry had already closed.
        panelTransform.Find("Label").gameObject.SetActive(0 == count);
        grid.Reposition(); 
    }

    private IEnumerator WaitUntilClose(DateTime closeAt) {
        // Polls once a second while whole seconds remain; the int cast drops any fraction. The
        // leftover fraction is waited out below. For example, 0.6 s left ends the loop and then
        // waits 0.6 s.
        while((int)(closeAt - ManagerBase<NetworkManager>.Instance.Now).TotalSeconds > 0) {
            yield return new WaitForSecondsRealtime(1f);
        }
        double dt = (closeAt - ManagerBase<NetworkManager>.Instance.Now).TotalSeconds;
        if(dt > 0) {
            yield return new WaitForSecondsRealtime((float)dt);
        }
        // After closing, a player who never joined is sent to the other-towns tab in the player's own
        // town (elsewhere that tab is hidden, so the current tab stays); anyone else returns to the
        // current tab, where a reward may now be waiting.
        switch(ManagerBase<DataManager>.Instance.GetTown().FishingContestJoinState) {
            case TownData.PondFishingContestJoinState.NotJoined:
            startTab = ManagerBase<DataManager>.Instance.IsInMyTown() ? 1 : 0;
            OnUpdateView();
            yield break;
            default:
            break;
        }
        // Reached for every join state except NotJoined.
        startTab = 0;
        OnUpdateView();
    }

    private IEnumerator WaitUntilOpen(DateTime openAt, UILabel timeLabel) {
        // The label is rewritten on each pass, so the countdown advances once per real second.
        while((int)(openAt - ManagerBase<NetworkManager>.Instance.Now).TotalSeconds > 0) {
            timeLabel.text = StringUtil.GetFullTimeSpanString(openAt - ManagerBase<NetworkManager>.Instance.Now);
            yield return new WaitForSecondsRealtime(1f);
        }
        double dt = (openAt - ManagerBase<NetworkManager>.Instance.Now).TotalSeconds;
        if(dt > 0) {
            yield return new WaitForSecondsRealtime((float)dt);
        }
        // Redraws the tab on show once the contest opens, so the grade or other-towns tab stays as
        // it is.
        OnUpdateView();
    }

    /// <summary>
    /// Each tab has Off and On children. Indices 0 to 2 light exactly one tab, and any other index
    /// leaves all three Off.
    /// </summary>
    private void ActivateTab(int tabIndex) {
        viewTransform.Find("Tabs/0/Off").gameObject.SetActive(tabIndex != 0);
        viewTransform.Find("Tabs/0/On").gameObject.SetActive(tabIndex == 0);
        viewTransform.Find("Tabs/1/Off").gameObject.SetActive(tabIndex != 1);
        viewTransform.Find("Tabs/1/On").gameObject.SetActive(tabIndex == 1);
        viewTransform.Find("Tabs/2/Off").gameObject.SetActive(tabIndex != 2);
        viewTransform.Find("Tabs/2/On").gameObject.SetActive(tabIndex == 2);
    }

    public void OnClickCurrentContestTab() {
        startTab = 0;
        OnUpdateView();
    }

    public void OnClickOthersContestTab() {
        // Does nothing outside the player's own town, matching the tab that OnUpdateView hides
        // there.
        if(ManagerBase<DataManager>.Instance.IsInMyTown()) {
            startTab = 1;
            OnUpdateView();
        }
    }

    public void OnClickPondFishingGradeTab() {
        startTab = 2;
        OnUpdateView();
    }

    void MoveToPond() {
        PlayerCharacter player = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
        // Below height 7.5, the player walks to a ground point found by raycast near logic
        // position (17, -32), jittered by up to 1.5 on each axis. The camera then centres on the
        // pond's touch collider at zoom 2, whatever the height.
        if(player.currentHeight < 7.5f) {
            player.MoveTo(MathFunctions.GetRayCastPhysicPosByLogicPos(true, new Vector2(17+ UnityEngine.Random.Range(-1.5f, 1.5f), -32+ UnityEngine.Random.Range(-1.5f, 1.5f)), LayerDef.maskForGroundHeight));
        }
        var touchPos = GameManager.Scene.Ground.GetComponent<Ground>().pond.transform.Find("TouchCollider").position;
        GameManager.Scene.CameraController.SetLookAtGround(touchPos);
        GameManager.Scene.CameraController.SetZoomRate(2f);
    }

    public void OnClickStart() {
        // Clicks are ignored unless IsExpanded reports true; the same guard opens each of the
        // following handlers.
        if(!IsExpanded()) {
            return;
        }
        // Sends the open request, closes the popup and, when outdoors, moves the player and the
        // camera to the pond.
        NetworkHelper.SendPondFishingContestOpen();
        ManagerBase<UIManager>.Instance.ChangeToBasicState();
        if(ManagerBase<DataManager>.Instance.IsOutdoor()) {
            MoveToPond();
        }
    }

    public void OnClickJoin() {
        if(!IsExpanded()) {
            return;
        }
        // Same flow as OnClickStart, but it sends a join request.
        NetworkHelper.SendPondFishingContestJoin();
        ManagerBase<UIManager>.Instance.ChangeToBasicState();
        if(ManagerBase<DataManager>.Instance.IsOutdoor()) {
            MoveToPond();
        }
    }

    public void OnClickReward() {
        if(!IsExpanded()) {
            return;
        }
        // Disabled before sending, so a second click cannot resend until UpdateRewardView enables
        // the button again.
        rewardEnabler.enableButton = false;
        NetworkHelper.SendPondFishingContestRewardCollect(ManagerBase<AvatarManager>.Instance.GetPlayerCharacter());
        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    public void OnClickClose() {
        if(!IsExpanded()) {
            return;
        }
        // In the GUIView state, closing returns the UI to its basic state. Otherwise only this
        // widget is hidden, by its registered name.
        if(ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.GUIView) {
            ManagerBase<UIManager>.Instance.ChangeToBasicState();
        }
        else {
            ManagerBase<WidgetManager>.Instance.HideWidget("Pond Fishing Widget");
        }
    }

    public void OnClickRandomBox() {
        if(!IsExpanded()) {
            return;
        }
        // Sends the grade reward request with a zero position and returns to the basic UI state.
        NetworkHelper.SendPondFishingGradeReward(Vector2.zero);
        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    /// <summary>
    /// Back navigation behaves exactly like the close button.
    /// </summary>
    private void OnNavigateBack() {
        OnClickClose();
    }
}
