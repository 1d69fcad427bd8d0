/*
 * Timer callback for the close of the pond fishing contest in the current town: it advances the
 * join state, asks for reward information when a reward is pending, leaves the pond fishing UI,
 * and runs the action-cue job.
 */
using Core;

public static class TimerJobs {
    public static void PondFishingClosedAtCurrentTown(ITimer timer) {
        TownData town = ManagerBase<DataManager>.Instance.GetTown();

        // HasReward asks for reward info only when none is stored yet.
        if (town.FishingContestJoinState == TownData.PondFishingContestJoinState.HasReward)
        {
            if (ManagerBase<DataManager>.Instance.GetTown().FishingContestReward == null)
            {
                NetworkHelper.SendPondFishingContestRewardInfo();
            }
        }
        else if (town.FishingContestJoinState != TownData.PondFishingContestJoinState.NotJoined)
        {
            // Joined becomes Finished and falls into the next check in the same call; for example,
            // Joined with a rewarded record ends as NotJoined.
            if (town.FishingContestJoinState == TownData.PondFishingContestJoinState.Joined)
            {
                town.FishingContestJoinState = TownData.PondFishingContestJoinState.Finished;
            }

            if (town.FishingContestJoinState == TownData.PondFishingContestJoinState.Finished)
            {
                if (!town.FishingContest.MyRecord.Rewarded)
                {
                    NetworkHelper.SendPondFishingContestRewardInfo();
                }
                else
                {
                    town.FishingContestJoinState = TownData.PondFishingContestJoinState.NotJoined;
                }
            }
        }

        if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.PondFishing)
        {
            ManagerBase<UIManager>.Instance.ChangeToBasicState();
        }

        // Runs even when the state was NotJoined.
        JobHelper.Run(Jobs.ApplyPondFishingActionCue());
    }
}
