/*
 * Drives the HUD's pond-fishing icon from the player's level and the current town's contest data.
 * Each frame, Update asks GetCurrentPondFishingState for a state and passes it to
 * UpdatePondFishingView. That method toggles the icon's child views only when the state differs
 * from the last one, and otherwise just refreshes the countdown label. The rank label and crown
 * come from UpdatePondFishingMyRecord, which PlayPondFishingRecordEffect also calls after a fresh
 * state check.
 */
using System;
using UnityEngine;

public class MainHUDEventMenu : MonoBehaviour
{
    /// <summary>
    /// GetCurrentPondFishingState never returns Init. As the default of lastPondFishingState, it
    /// makes the first Update differ from any real state, so the icon is set up once.
    /// </summary>
    public enum PondFishingViewState
    {
        Init,
        None,
        Rewardable,
        Open,
        Playing,
        Ranked,
        Waiting
    }

    private MyAvatarData avatarData;
    private TownData townData;

    private int pondFishingLevel;
    private Transform pondFishingT;

    private PondFishingViewState lastPondFishingState;
    /// <summary>
    /// The last countdown written to a label, compared in whole seconds to skip needless
    /// relabelling.
    /// </summary>
    private TimeSpan pondFishingRemainingTime;

    private int pondFishingTweenID;

    private void Awake()
    {
        // Level needed for pond fishing, read once from the blueprint; avatars below it get None.
        pondFishingLevel = BlueprintStorage.Instance.GetActionPermitLevel(QuavaRix.Blueprint.PermitActionType.PondFishing);
    }

    private void OnEnable()
    {
        // Avatar and town are fetched again on every enable, so the references follow whatever
        // DataManager holds at that moment.
        avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
        townData = ManagerBase<DataManager>.Instance.GetTown();
    }

    void Update()
    {
        UpdatePondFishingView(GetCurrentPondFishingState());
    }

    /// <summary>
    /// Checks run in priority order: indoors gives None, then the level gate, then a pending
    /// reward, which outranks every contest phase. In the player's own town a startable contest
    /// shows Open; a visited town never returns Open, only Playing, Ranked or Waiting.
    /// </summary>
    public PondFishingViewState GetCurrentPondFishingState()
    {
        if (!ManagerBase<DataManager>.Instance.IsOutdoor())
            return PondFishingViewState.None;

        if (avatarData != null && townData != null)
        {
            if (avatarData.Level < pondFishingLevel)
                return PondFishingViewState.None;

            if (townData.FishingContestJoinState == TownData.PondFishingContestJoinState.HasReward)
                return PondFishingViewState.Rewardable;
        }

        // 내 마을
        if (ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            if (townData.CanPondFishingStart())
                return PondFishingViewState.Open;
            else if (townData.IsPondFishingStarted())
                return townData.HasMyPondFishingRecord() ? PondFishingViewState.Ranked : PondFishingViewState.Playing;
            else
                return PondFishingViewState.Waiting;
        }

        // 방문한 마을
        else
        {
            if (townData.IsPondFishingStarted())
                return townData.HasMyPondFishingRecord() ? PondFishingViewState.Ranked : PondFishingViewState.Playing;
            else
                return PondFishingViewState.Waiting;
        }
    }

    private void UpdatePondFishingView(PondFishingViewState state)
    {
        if (pondFishingT == null)
            pondFishingT = transform.Find("LT/V/TGrid/PondFishing");

        // When the state is unchanged, only the countdown is refreshed, and only Playing and
        // Ranked have one.
        if (lastPondFishingState == state)
        {
            switch (state)
            {
            case PondFishingViewState.Playing:
                UpdatePondFishingTime(false);
                break;
            case PondFishingViewState.Ranked:
                UpdatePondFishingTime(true);
                break;
            }

            return;
        }
        lastPondFishingState = state;

        bool isActive = false;

        if (state == PondFishingViewState.None)
        {
            isActive = false;
        }
        else
        {
            isActive = true;

            pondFishingT.Find("Idle").gameObject.SetActive(state == PondFishingViewState.Waiting);
            pondFishingT.Find("Open").gameObject.SetActive(state == PondFishingViewState.Open);
            pondFishingT.Find("Joined").gameObject.SetActive(state == PondFishingViewState.Playing);
            pondFishingT.Find("Ranked").gameObject.SetActive(state == PondFishingViewState.Ranked);
            pondFishingT.Find("Reward").gameObject.SetActive(state == PondFishingViewState.Rewardable);

            if (state == PondFishingViewState.Playing)
            {
                UpdatePondFishingTime(false);
            }
            else if (state == PondFishingViewState.Ranked)
            {
                UpdatePondFishingMyRecord();
                UpdatePondFishingTime(false);
            }
        }

        // Any running tween on the icon, tracked by a nonzero id, is cancelled on each state
        // change and the id reset to 0.
        if(pondFishingTweenID != 0)
        {
            LeanTween.cancel(pondFishingTweenID);
            pondFishingTweenID = 0;
        }

        pondFishingT.gameObject.SetActive(isActive);
    }

    private void UpdatePondFishingMyRecord()
    {
        var myRecord = ManagerBase<DataManager>.Instance.GetTown().FishingContest.MyRecord;
        var myRank = (myRecord != null ? myRecord.Rank : 0);
        var myWeight = (myRecord != null ? myRecord.GetTotalWeight() : 0);

        var rankT = pondFishingT.Find("Ranked/Rank");
        // A total weight of zero means no counted catch, so the rank is shown as "-" instead of a
        // number.
        if(myWeight > 0)
        {
            var rankStr = ManagerBase<DataManager>.Instance.Blackboard.GetStringFromExpr(StringUtil.GetUIString("PondFishing_Rank"), myRank.ToNumberString());
            var iconT = pondFishingT.Find("Ranked/Icon");
            // Only ranks 1 to 3 get a crown icon, whose sprite name is built from the rank; for
            // example, rank 2 gives CrownNo2S.
            if (1 <= myRank && myRank <= 3)
            {
                rankT.GetComponent<UILabel>().text = rankStr;
                iconT.gameObject.SetActive(true);
                iconT.GetComponent<UISprite>().spriteName = "CrownNo" + myRecord.Rank + "S";
            }
            else
            {
                rankT.GetComponent<UILabel>().text = rankStr;
                iconT.gameObject.SetActive(false);
            }
        }
        else
        {
            var rankStr = ManagerBase<DataManager>.Instance.Blackboard.GetStringFromExpr(StringUtil.GetUIString("PondFishing_Rank"), "-");
            rankT.GetComponent<UILabel>().text = rankStr;
        }
    }

    private void UpdatePondFishingTime(bool hasRecord)
    {
        var remainingTime = (townData.FishingContest.WillCloseAt - ManagerBase<NetworkManager>.Instance.Now);
        // Example: 59.8 s and then 59.2 s remaining both truncate to 59, so the label is written
        // once per second rather than every frame.
        if ((int)pondFishingRemainingTime.TotalSeconds != (int)remainingTime.TotalSeconds)
        {
            if (hasRecord)
                pondFishingT.Find("Ranked/Time").GetComponent<UILabel>().text = remainingTime.GetShortTimeSpanString();
            else
                pondFishingT.Find("Joined/Time").GetComponent<UILabel>().text = remainingTime.GetShortTimeSpanString();

            pondFishingRemainingTime = remainingTime;
        }
    }

    /// <summary>
    /// Re-runs the state check, then redraws the record even when the state has not changed, since
    /// UpdatePondFishingView does that only on a change.
    /// </summary>
    public void PlayPondFishingRecordEffect(bool rankChanged, bool recordChanged)
    {
        UpdatePondFishingView(GetCurrentPondFishingState());

        UpdatePondFishingMyRecord();
    }
}
