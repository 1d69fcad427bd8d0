/*
 * Holds the steps that follow a level-up. It plays the character's level-up state, shows the
 * level-up view with all rewards and waits for the UI to be free. It then sends the level-up event
 * and unlocks each feature whose permit level equals the new level.
 */
using System.Collections;
using System.Collections.Generic;
using QuavaRix.Blueprint;
using UnityEngine;
using UniRx;
using Core;

/// <summary>
/// UI잡큐에서만 호출 원칙
/// </summary>
public static class UIJobs
{
    // LevelUp 후에 처리할 코드들
    public static IEnumerator LevelUp(
        int level,
        int coin,
        int crystal,
        int heart,
        List<MyAvatarData.AssetAcquisition> acquiredItems,
        List<MyAvatarData.AssetAcquisition> acquiredArtifacts,
        List<MyAvatarData.AssetAcquisition> acquiredTickets)
    {
        var c = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
        // The level-up animation state is skipped when the player character object is inactive.
        if (c.gameObject.activeSelf)
            c.ChangeState(new CharacterStateLevelUp(0), false);

        // Items, artifacts and tickets are all shown in one reward list, in that order.
        ManagerBase<UIManager>.Instance.ChangeToGUIView<LevelUpWidget>("Level Up Widget", GUIViewOption.Default,
            a =>
            {
                a.viewType = LevelUpWidget.VIEW_TYPE.LEVEL_UP;
                a.level = level;
                a.rewardCoin = coin;
                a.rewardCrystal = crystal;
                a.rewardHeart = heart;
                a.rewardItems.AddRange(acquiredItems);
                a.rewardItems.AddRange(acquiredArtifacts);
                a.rewardItems.AddRange(acquiredTickets);
            }
        );

        while (!ManagerBase<UIManager>.Instance.IsFreeUIState()) yield return null;

        // Everything from here runs only after UIManager reports a free UI state; the level goes
        // out as a short.
        ManagerBase<WorldEventManager>.Instance.SendEvent(E_WORLD_EVENT.PLAYER_LEVEL_UP, (short)level);

        // Each unlock fires only when the new level equals the permit level exactly; for example
        // with a permit level of 10, reaching 10 runs it and reaching 11 does not.
        if (level == BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.Bridge))
        {
            GameManager.Scene.Ground.GetComponent<Ground>().UpdateBridge();
        }
        if (level == BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.PondFishing))
        {
            JobHelper.Push(Jobs.ApplyPondFishingActionCue());
        }
        if (level == BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.DwellerInvitation))
        {
            MainHUDWidget.SetDirtyView();
        }
        if (level == BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.AdLetter))
        {
            // The letter ad job is queued only in the player's own town and when an ad is ready.
            if (ManagerBase<DataManager>.Instance.IsInMyTown() && GameManager.Tools.ads.IsReadyLetterAd())
            {
                JobHelper.Push(Jobs.ApplyLetterAd());
            }
        }

        if (level == BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.BoardOrder))
        {
            NetworkHelper.SendBoardOrderOpen();
        }

        if (level == BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.LuckyShop))
        {
            ManagerBase<QuestManager>.Instance.isUpdated = true;
        }

        // With mixed asset bundle sources, reaching level 6 starts the in-game asset download.
        if (GameConfig.Build.AssetBundleSrc == GameConfig.Build.AssetBundleSource.Mixed && level == 6)
        {
            var b = DownloadSceneMain.GetObservable_StartDownloadAssetsInGame();
            Observable.Concat(b).Subscribe(GameObserver.GetGameObserver());
        }
    }

}
