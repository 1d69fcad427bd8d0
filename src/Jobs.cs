/*
 * Turns server changesets for animals and avatar assets into client data and on-screen reward
 * effects. ApplyAnimalList rebuilds the animal table from a full list, and ApplyAnimalChange
 * patches it; each animal is either queued as a delayed object or given a controller at once.
 * ApplyAssets writes each non-null asset list through AssetChangesetManager using FX IDs already
 * carried by the AssetArgs. AcquireAssets first spawns flying magnet widgets near a UI point,
 * assigning fresh FX IDs where none were given, and then applies the same changes so the queued
 * level, money, silo and barn effects carry those IDs. AcquireAssetsInField converts a world
 * position to screen space and hands off to AcquireAssets. The Spawn helpers each build one magnet
 * with its position, start delay, count and icon, and most attach a handler that pulses part of
 * the main HUD when the magnet finishes.
 */
using System;

using System.Collections;
using System.Collections.Generic;
using Core;
using QuavaRix;
using QuavaRix.Blueprint;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public static partial class Jobs
{
    /// <summary>
    /// Rebuilds the whole animal table from a full server list. Because this is an iterator whose
    /// only yield is the trailing yield break, nothing runs until the caller starts iterating it;
    /// all the work then happens in the first step.
    /// </summary>
    public static IEnumerator ApplyAnimalList(List<QuavaRix.Animal> animalList)
    {
        // Clearing first makes the list authoritative for the data table: any animal not in
        // animalList is gone from Animals afterwards.
        ManagerBase<DataManager>.Instance.Animals.Clear();

        for (int i = 0; i < animalList.Count; i++)
        {
            AnimalData animalData = new AnimalData(animalList[i]);
            // One site ID is requested per animal, in list order, so the site an animal gets
            // depends on its position in the list.
            animalData.HabitatID = ManagerBase<AnimalManager>.Instance.GetAnimalGroupController().GetNextSiteID();
            ManagerBase<DataManager>.Instance.Animals[animalData.InstanceID.id] = animalData;

            // Animals still in the NotYet state get no controller now and are queued on
            // AnimalManager as delayed objects; every other state gets a controller immediately.
            if (animalData.State == AnimalData.AnimalState.NotYet)
            {
                ManagerBase<AnimalManager>.Instance.AddDelayObject(animalData.InstanceID, animalData);
            }
            else
            {
                ManagerBase<AnimalManager>.Instance.CreateController(animalData);
            }
        }
        yield break;
    }

    /// <summary>
    /// Patches the animal table with incremental changes, applied in list order. Null or empty
    /// input ends the iterator at once, and like ApplyAnimalList it does nothing until iterated.
    /// </summary>
    public static IEnumerator ApplyAnimalChange(List<AnimalChangeBase> changes)
    {
        if (changes == null || changes.Count == 0)
        {
            yield break;
        }

        for (int i = 0; i < changes.Count; i++)
        {
            AnimalChangeBase change = changes[i];

            // Each entry is treated as one kind only: when AnimalChangeRemove is set, any add part
            // on the same entry is ignored.
            if (change.AnimalChangeRemove != null) // Remove
            {
                AnimalChangeRemove animalChangeRemove = change.AnimalChangeRemove;
                // The remove branch looks animals up by AnimalNo while the add branches store them
                // under InstanceID.id, so both must use the same key. Data removal and Disappear
                // happen only when the lookup yields a non-null entry.
                AnimalData animalData = ManagerBase<DataManager>.Instance.Animals[animalChangeRemove.AnimalNo];
                if (animalData != null)
                {
                    // The controller is found through the InstanceID of the data just looked up,
                    // so animalData must be captured before the entry is removed, as it is here.
                    ManagerBase<DataManager>.Instance.Animals.Remove(animalChangeRemove.AnimalNo);
                    AnimalController controller = ManagerBase<AnimalManager>.Instance.FindController(animalData.InstanceID);
                    controller.Disappear();
                }
            }
            else if (change.AnimalChangeAdd != null) // Add
            {
                AnimalChangeAdd animalChangeAdd = change.AnimalChangeAdd;

                // Same construction, site assignment and NotYet split as ApplyAnimalList, but
                // without clearing the table, so existing animals remain.
                AnimalData animalData = new AnimalData(animalChangeAdd.NewAnimal);
                animalData.HabitatID = ManagerBase<AnimalManager>.Instance.GetAnimalGroupController().GetNextSiteID();
                ManagerBase<DataManager>.Instance.Animals[animalData.InstanceID.id] = animalData;

                // first time add, add it on queue.
                if (animalData.State == AnimalData.AnimalState.NotYet)
                {
                    ManagerBase<AnimalManager>.Instance.AddDelayObject(animalData.InstanceID, animalData);
                }
                else
                {
                    ManagerBase<AnimalManager>.Instance.CreateController(animalData);
                }
            }
        }
    }

    /// <summary>
    /// Applies level changes and queues their effect; a null list returns without doing anything.
    /// AcquireAssets passes 0 as expFxID when it spawned no exp magnet, or the ID of the magnet it
    /// did spawn.
    /// </summary>
    static void ApplyAvatarLevelChange(List<AvatarLevelChangeBase> levelChanges, long expFxID)
    {
        if (levelChanges == null)
        {
            return;
        }

        // RewardLevel and Level are read only after ApplyLevel has run, so the FX queue and the
        // reward request use the values this object holds at that point.
        MyAvatarData avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();

        ManagerBase<AssetChangesetManager>.Instance.ApplyLevel(levelChanges);
        ManagerBase<AssetChangesetManager>.Instance.EnqueueLevelFX(avatarData.RewardLevel, levelChanges, expFxID);

        // The reward collect request is sent for every non-null level list, including an empty
        // one, since nothing here checks for an actual level-up.
        NetworkHelper.SendLevelRewardCollect(avatarData.RewardLevel, avatarData.Level);
    }

    /// <summary>
    /// Coroutine wrapper that applies money with no linked magnets: all three FX IDs are 0, the
    /// same value AcquireAssets uses for a currency it spawned no magnet for.
    /// </summary>
    public static IEnumerator ApplyAvatarMoneyChange(List<AvatarMoneyChangeBase> changes)
    {
        ApplyAvatarMoneyChange(changes, 0, 0, 0);
        yield break;
    }

    /// <summary>
    /// Money is applied before its effects are queued; the three IDs pass through unchanged, one
    /// per currency.
    /// </summary>
    static void ApplyAvatarMoneyChange(List<AvatarMoneyChangeBase> changes, long coinFxID, long crystalFxID, long heartFxID)
    {
        ManagerBase<AssetChangesetManager>.Instance.ApplyMoney(changes);
        ManagerBase<AssetChangesetManager>.Instance.EnqueueMoneyFX(changes, coinFxID, crystalFxID, heartFxID);
    }

    /// <summary>
    /// Both lists are optional and handled independently, with the single storageFxID used for
    /// whichever is given. ApplyAssets calls this once per list so silos and barns keep separate
    /// IDs.
    /// </summary>
    static void ApplyStorageChange(List<SiloChangeBase> silos = null, List<BarnChangeBase> barns = null, long storageFxID = 0)
    {
        if (null != silos)
        {
            ManagerBase<AssetChangesetManager>.Instance.ApplySilo(silos);
            ManagerBase<AssetChangesetManager>.Instance.EnqueueSiloFX(silos, storageFxID);
        }

        if (null != barns)
        {
            ManagerBase<AssetChangesetManager>.Instance.ApplyBarn(barns);
            ManagerBase<AssetChangesetManager>.Instance.EnqueueBarnFX(barns, storageFxID);
        }
    }

    /// <summary>
    /// Applies fame updates in list order, so a later entry overwrites values set by an earlier
    /// one. The list must be non-null; both callers check this before calling.
    /// </summary>
    static void ApplyFameChange(List<FameChangeBase> fameChangeList)
    {
        MyAvatarData avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();

        foreach (FameChangeBase fameChangeData in fameChangeList)
        {
            // A full fame change takes precedence over a point-only change in the same entry.
            // AvatarFame is created on first use in either branch so an avatar without one can
            // still receive fame.
            if (fameChangeData.FameChangeFame != null)
            {
                FameChangeFame fameChangeFame = fameChangeData.FameChangeFame;
                if (avatarData.AvatarFame == null)
                {
                    avatarData.AvatarFame = new AvatarFame();
                }
                avatarData.AvatarFame.FamePoint = fameChangeFame.NewFamePoint;
                avatarData.AvatarFame.FameRef = fameChangeFame.NewFameRef;

                // Only a changed fame ref shows the fame effect widget, which is handed the old
                // ref; the new ref has already been stored on the avatar by this point.
                if (fameChangeFame.OldFameRef != fameChangeFame.NewFameRef)
                {
                    FameEffectWidget fameEffectWidget = ManagerBase<WidgetManager>.Instance.ShowWidget("Fame Effect Widget") as FameEffectWidget;
                    fameEffectWidget.oldFameRef = fameChangeFame.OldFameRef;
                }
            }
            else if (fameChangeData.FameChangePoint != null)
            {
                // Point-only changes leave FameRef as it was and never show the widget.
                FameChangePoint fameChangePoint = fameChangeData.FameChangePoint;
                if (avatarData.AvatarFame == null)
                {
                    avatarData.AvatarFame = new AvatarFame();
                }
                avatarData.AvatarFame.FamePoint = fameChangePoint.NewFamePoint;
            }
        }
    }

	/// <summary>
	/// Applies each non-null asset list through the same manager calls AcquireAssets uses, but
	/// spawns no magnets and takes FX IDs from assetArgs instead of assigning fresh ones. Null
	/// assetArgs ends the iterator. Order is level, money, fame, silos, barns, then the other
	/// holdings and finally skills.
	/// </summary>
	public static IEnumerator ApplyAssets(AssetArgs assetArgs)
	{
		if (assetArgs == null)
		{
			yield break;
		}

		if (assetArgs.Level != null)
		{
			ApplyAvatarLevelChange(assetArgs.Level, assetArgs.ExpFxID);
		}
		if (assetArgs.Money != null)
		{
			ApplyAvatarMoneyChange(assetArgs.Money, assetArgs.CoinFxID, assetArgs.CrystalFxID, assetArgs.HeartFxID);
		}
		if (assetArgs.Fame != null)
		{
			ApplyFameChange(assetArgs.Fame);
		}
		// Silos and barns go through separate calls so each list keeps its own FX ID, SiloFxID or
		// BarnFxID.
		if (assetArgs.Silos != null)
		{
			ApplyStorageChange(assetArgs.Silos, null, assetArgs.SiloFxID);
		}
		if (assetArgs.Barns != null)
		{
			ApplyStorageChange(null, assetArgs.Barns, assetArgs.BarnFxID);
		}
		if (assetArgs.Furnitures != null)
		{
			ManagerBase<AssetChangesetManager>.Instance.ApplyFurniture(assetArgs.Furnitures);
		}
		if (assetArgs.Tickets != null)
		{
			ManagerBase<AssetChangesetManager>.Instance.ApplyTicket(assetArgs.Tickets);
		}
		if (assetArgs.Artifacts != null)
		{
			ManagerBase<AssetChangesetManager>.Instance.ApplyArtifact(assetArgs.Artifacts);
		}
		if (assetArgs.Specialties != null)
		{
			ManagerBase<AssetChangesetManager>.Instance.ApplySpecialty(assetArgs.Specialties);
		}
		if (assetArgs.ClothBags != null)
		{
			ManagerBase<AssetChangesetManager>.Instance.ApplyClothBag(assetArgs.ClothBags);
		}
		if (assetArgs.ClothCabinets != null)
		{
			ManagerBase<AssetChangesetManager>.Instance.ApplyClosetCabinet(assetArgs.ClothCabinets);
		}
		if (assetArgs.Skills != null)
		{
			ApplySkillChange(assetArgs.Skills);
		}
	}


    /// <summary>
    /// Spawns flying reward magnets at targetPosition in UI space, then applies each change.
    /// Magnets sit 50 units above the target in up to two columns 100 apart, filled left to right
    /// by level, money, fame and items, and a running start delay makes them fly one after another.
    /// Each kind is applied after its magnets are spawned; level, money, silo and barn changes are
    /// queued with the IDs assigned here.
    /// </summary>
    public static IEnumerator AcquireAssets(Vector2 targetPosition, AssetArgs assetArgs, bool isRareEffect = false)
    {
        if (assetArgs == null)
        {
            yield break;
        }

        // Vertical offset of every magnet above targetPosition.
        int heigth = 50;
        int widgetTime = 0;

        // groupCount tallies up to four visual groups (level or skills, money, fame, any item
        // list) and is used only to compute xOffset.
        int groupCount = 0;
        int fxCount = 0;

        if (assetArgs.Level != null || assetArgs.Skills != null)
        {
            groupCount++;
        }
        if (assetArgs.Money != null)
        {
            groupCount++;
        }
        if (assetArgs.Fame != null)
        {
            groupCount++;
        }
        if (assetArgs.Silos != null || assetArgs.Barns != null || assetArgs.Furnitures != null
            || assetArgs.Tickets != null || assetArgs.Artifacts != null || assetArgs.ClothBags != null || assetArgs.ClothCabinets != null
            || assetArgs.Specialties != null)
        {
            groupCount++;
        }

        // Centres the layout for at most two columns with integer math: one group gives
        // -(1-1)*100/2 = 0, two or more give -(2-1)*100/2 = -50, putting the columns at -50 and
        // +50.
        int xOffset = -(Mathf.Min(groupCount, 2) - 1) * 100 / 2;

        float fxXPositionOfLevel = 0;
        float fxXPositionOfMoney = 0;
        float fxXPositionOfItem = 0;

        // Running start delay in seconds: exp, currency and skill magnets add 0.7, fame and item
        // magnets add 1. Example: an exp magnet, a coin magnet and one silo item start at 0, 0.7
        // and 1.4.
        float delay = 0;

        if (assetArgs.Level != null)
        {
            // With ExpFxID 0 this call spawns its own exp magnet and ID; a non-zero ID is passed
            // straight to the level change and no magnet is spawned here.
            if (assetArgs.ExpFxID == 0)
            {
                fxXPositionOfLevel = xOffset;
                // The level column is counted as soon as this branch is taken, even if no magnet
                // ends up spawned, so money still moves to the next column; when ExpFxID is
                // non-zero the level takes no column.
                fxCount++;
                long localExpFxID = 0;

                // Exp comes from the basket when present, otherwise 0, and DataHelper.AdjustExp
                // combines it with the level changes; only a positive result spawns a magnet,
                // otherwise localExpFxID stays 0.
                int exp = 0;
                if (assetArgs.AssetBasket != null)
                {
                    exp = assetArgs.AssetBasket.GetExp();
                }

                int adjustedExp = DataHelper.AdjustExp(assetArgs.Level, exp);
                if (adjustedExp > 0)
                {
                    GameObject magnet = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet Exp");
                    // Placed in the level column 50 units up; it starts after the current running
                    // delay, which then advances by 0.7.
                    magnet.transform.localPosition = targetPosition + new Vector2(fxXPositionOfLevel, heigth);
                    MagnetExp magnetExp = magnet.GetComponent<MagnetExp>();
                    localExpFxID = ManagerBase<AssetChangesetManager>.Instance.AssignFX();
                    magnetExp.fxID = localExpFxID;
                    magnetExp.value = "+" + adjustedExp.ToNumberString();
                    magnetExp.startDelayInSec = delay;
                    delay += 0.7f;

                    // When the magnet finishes, the HUD is looked up at that moment and its exp
                    // stat plays an effect; nothing happens if the HUD is absent.
                    magnetExp.SetFinalizeHandler(delegate()
                        {
                            MainHUDWidget hud = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
                            if (hud != null)
                            {
                                hud.GetStats().PlayExpFX();
                            }
                        });
                }
                ApplyAvatarLevelChange(assetArgs.Level, localExpFxID);
            }
            else
            {
                ApplyAvatarLevelChange(assetArgs.Level, assetArgs.ExpFxID);
            }
        }

        if (assetArgs.Money != null)
        {
            // Money takes the next column: after a counted level column fxCount is 1, so with two
            // groups the level sits at -50 and money at -50 + 100 = 50.
            fxXPositionOfMoney = xOffset + fxCount * 100;
            fxCount++;
            long localCoinFxID = 0;
            long localCrystalFxID = 0;
            long localHeartFxID = 0;

            int coin = 0;
            int crystal = 0;
            int heart = 0;

            // Basket deltas default to 0, and each currency is adjusted separately against the
            // money changes; all three currency magnets share the money column and are told apart
            // only by start delay.
            if (assetArgs.AssetBasket != null)
            {
                coin = assetArgs.AssetBasket.GetCoinDelta();
                crystal = assetArgs.AssetBasket.GetCrystalDelta();
                heart = assetArgs.AssetBasket.GetHeartDelta();
            }

            int adjustedCoin = DataHelper.AdjustCoin(assetArgs.Money, coin);
            int adjustedCrystal = DataHelper.AdjustCrystal(assetArgs.Money, crystal);
            int adjustedHeart = DataHelper.AdjustHeart(assetArgs.Money, heart);

            // Same pattern for each currency: ID 0 means a magnet and fresh FX ID are created, but
            // only for a positive adjusted amount; a non-zero ID is reused without a magnet. A
            // currency that gets no magnet keeps ID 0.
            if (assetArgs.CoinFxID == 0)
            {
                if (adjustedCoin > 0)
                {
                    localCoinFxID = ManagerBase<AssetChangesetManager>.Instance.AssignFX();
                    GameObject magnet = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet Coin");
                    magnet.transform.localPosition = targetPosition + new Vector2(fxXPositionOfMoney, heigth);
                    MagnetCoin magnetCoin = magnet.GetComponent<MagnetCoin>();
                    magnetCoin.fxID = localCoinFxID;
                    magnetCoin.value = "+" + adjustedCoin.ToNumberString();
                    magnetCoin.startDelayInSec = delay;
                    delay += 0.7f;

                    magnetCoin.SetFinalizeHandler(delegate()
                        {
                            MainHUDWidget hud = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
                            if (hud != null)
                            {
                                hud.GetMoney().PlayCoinFX();
                            }
                        });
                }
            }
            else
            {
                localCoinFxID = assetArgs.CoinFxID;
            }

            if (assetArgs.CrystalFxID == 0)
            {
                if (adjustedCrystal > 0)
                {
                    localCrystalFxID = ManagerBase<AssetChangesetManager>.Instance.AssignFX();
                    GameObject magnet = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet Crystal");
                    magnet.transform.localPosition = targetPosition + new Vector2(fxXPositionOfMoney, heigth);
                    MagnetCrystal magnetCrystal = magnet.GetComponent<MagnetCrystal>();
                    magnetCrystal.fxID = localCrystalFxID;
                    magnetCrystal.value = "+" + adjustedCrystal.ToString();
                    magnetCrystal.startDelayInSec = delay;
                    delay += 0.7f;

                    magnetCrystal.SetFinalizeHandler(delegate()
                        {
                            MainHUDWidget hud = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
                            if (hud != null)
                            {
                                hud.GetMoney().PlayCrystalFX();
                            }
                        });
                }
            }
            else
            {
                localCrystalFxID = assetArgs.CrystalFxID;
            }

            if (assetArgs.HeartFxID == 0)
            {
                if (adjustedHeart > 0)
                {
                    localHeartFxID = ManagerBase<AssetChangesetManager>.Instance.AssignFX();
                    GameObject magnet = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet Heart");
                    magnet.transform.localPosition = targetPosition + new Vector2(fxXPositionOfMoney, heigth);
                    MagnetHeart magnetHeart = magnet.GetComponent<MagnetHeart>();
                    magnetHeart.fxID = localHeartFxID;
                    magnetHeart.value = "+" + adjustedHeart.ToNumberString();
                    magnetHeart.startDelayInSec = delay;
                    delay += 0.7f;

                    magnetHeart.SetFinalizeHandler(delegate()
                        {
                            MainHUDWidget hud = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
                            if (hud != null)
                            {
                                hud.GetMoney().PlayHeartFX();
                            }
                        });
                }
            }
            else
            {
                localHeartFxID = assetArgs.HeartFxID;
            }

            // Applied only after all currency magnets exist, then queued with the three local IDs
            // so each queued effect carries its own magnet's ID, or 0.
            ManagerBase<AssetChangesetManager>.Instance.ApplyMoney(assetArgs.Money);
            ManagerBase<AssetChangesetManager>.Instance.EnqueueMoneyFX(assetArgs.Money, localCoinFxID, localCrystalFxID, localHeartFxID);
        }

        // The skill exp magnet always sits at x = 0, takes no column, gets no FX ID and no finish
        // handler; skills are applied right after it.
        if (assetArgs.Skills != null)
        {
            long exp = 0;
            if (assetArgs.AssetBasket != null)
            {
                exp = assetArgs.AssetBasket.GetSkillExp();
            }
            long adjustedExp = DataHelper.AdjustSkillExp(assetArgs.Skills, exp);
            if (adjustedExp > 0)
            {
                GameObject magnet = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet Skill Exp");
                magnet.transform.localPosition = targetPosition + new Vector2(0, heigth);
                MagnetSkillExp magnetExp = magnet.GetComponent<MagnetSkillExp>();
                magnetExp.value = "+" + adjustedExp.ToNumberString();
                magnetExp.startDelayInSec = delay;
                delay += 0.7f;
            }
            ApplySkillChange(assetArgs.Skills);
        }

        fxCount = Mathf.Max(fxCount, widgetTime);

        if (assetArgs.Fame != null)
        {
            // Fame uses the next column while fewer than two are taken, otherwise the centre.
            // Example: money and fame give fxCount 1 and xOffset -50, so fame sits at 50; with
            // level and money both counted, fame sits at 0.
            int fxXPositionOfFame = fxCount < 2 ? xOffset + fxCount * 100 : 0;

            var delta = DataHelper.GetFameDelta(assetArgs.Fame);
            if (delta > 0)
            {
                // Only a positive fame delta spawns a magnet and takes a column; the fame change
                // itself is applied either way.
                SpawnFameFX(targetPosition + new Vector2(fxXPositionOfFame, heigth), delay, delta);
                delay += 1;
                fxCount++;
            }
            ApplyFameChange(assetArgs.Fame);
        }

        fxCount = Mathf.Max(fxCount, widgetTime);

        // One x position shared by all item magnets, computed once after fame; item magnets are
        // separated only by their 1-second delay steps.
        fxXPositionOfItem = fxCount < 2 ? xOffset + fxCount * 100 : 0;

        if (assetArgs.Silos != null)
        {
            // The basket can strip items from the list used for effects, but ApplySilo below gets
            // the full assetArgs.Silos, so stripped entries are applied without a magnet or a
            // queued effect.
            List<SiloChangeBase> localSilos = assetArgs.Silos;

            if (assetArgs.AssetBasket != null)
            {
                localSilos = assetArgs.AssetBasket.EliminateSiloItemsFrom(localSilos);
            }

            foreach (SiloChangeBase siloChange in localSilos)
            {
                // Only count changes are queued. A positive delta spawns a storage magnet and
                // queues its returned ID; a zero or negative delta is still queued, with ID 0.
                if (siloChange.SiloItemChangeCount != null)
                {
                    if (siloChange.SiloItemChangeCount.DeltaItemCount > 0)
                    {
                        long localSiloFxID = SpawnStorageFX(targetPosition + new Vector2(fxXPositionOfItem, heigth), delay, siloChange.SiloItemChangeCount.SiloItemRef, siloChange.SiloItemChangeCount.DeltaItemCount, isRareEffect);
                        delay += 1;
                        ManagerBase<AssetChangesetManager>.Instance.EnqueueSiloFX(siloChange, localSiloFxID);
                    }
                    else
                    {
                        ManagerBase<AssetChangesetManager>.Instance.EnqueueSiloFX(siloChange, 0);
                    }
                }
            }

            // Applied after every queue call for this list has been made.
            ManagerBase<AssetChangesetManager>.Instance.ApplySilo(assetArgs.Silos);
        }

        // Barns follow the silo path step for step, with EliminateBarnItemsFrom, EnqueueBarnFX and
        // ApplyBarn.
        if (assetArgs.Barns != null)
        {
            List<BarnChangeBase> localBarns = assetArgs.Barns;

            if (assetArgs.AssetBasket != null)
            {
                localBarns = assetArgs.AssetBasket.EliminateBarnItemsFrom(localBarns);
            }

            foreach (BarnChangeBase barnChange in localBarns)
            {
                if (barnChange.BarnItemChangeCount != null)
                {
                    if (barnChange.BarnItemChangeCount.DeltaItemCount > 0)
                    {
                        long localBarnFxID = SpawnStorageFX(targetPosition + new Vector2(fxXPositionOfItem, heigth), delay, barnChange.BarnItemChangeCount.BarnItemRef, barnChange.BarnItemChangeCount.DeltaItemCount, isRareEffect);
                        delay += 1;
                        ManagerBase<AssetChangesetManager>.Instance.EnqueueBarnFX(barnChange, localBarnFxID);
                    }
                    else
                    {
                        ManagerBase<AssetChangesetManager>.Instance.EnqueueBarnFX(barnChange, 0);
                    }
                }
            }

            ManagerBase<AssetChangesetManager>.Instance.ApplyBarn(assetArgs.Barns);
        }

        if (assetArgs.ClothBags != null)
        {
            foreach (ClothBagChangeBase clothBagChange in assetArgs.ClothBags)
            {
                if (clothBagChange.ClothBagChangeItemCount != null)
                {
                    // Cloth bags report a new total, not a delta, so the shown amount is worked
                    // out from the current bag. Example: holding 3 of an equipment with a new
                    // count of 5 shows 2; if the bag or item is not found, the whole new count is
                    // shown.
                    if (clothBagChange.ClothBagChangeItemCount.NewItemCount > 0)
                    {
                        ClothBagChangeItemCount changeCount = clothBagChange.ClothBagChangeItemCount;
                        int delta = changeCount.NewItemCount;
                        // The old count must be read before ApplyClothBag below runs, so this
                        // lookup has to stay ahead of that call.
                        MyAvatarData avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
                        if (avatarData.ClothBagList != null)
                        {
                            QuavaRix.ClothBag clothBag = avatarData.ClothBagList == null ? null : avatarData.ClothBagList.Find(a => a.ClothBagType == changeCount.ClothBagType);
                            if (clothBag != null)
                            {
                                ClothBagItem clothBagItem = clothBag.ItemList == null ? null : clothBag.ItemList.Find(a => a.EquipmentRef == changeCount.EquipmentRef);
                                if (clothBagItem != null)
                                {
                                    delta = changeCount.NewItemCount - clothBagItem.ItemCount;
                                }
                            }
                        }
                        // Cloth bag magnets use SpawnEquipmentFX, whose finish handler plays the
                        // equipment effect rather than the storage one.
                        SpawnEquipmentFX(targetPosition + new Vector2(fxXPositionOfItem, heigth), delay, changeCount.EquipmentRef, delta, isRareEffect);
                        delay += 1;
                    }
                }
            }

            ManagerBase<AssetChangesetManager>.Instance.ApplyClothBag(assetArgs.ClothBags);
        }

        if (assetArgs.ClothCabinets != null)
        {
            foreach (ClothCabinetChangeBase clothCabinetChange in assetArgs.ClothCabinets)
            {
                if (clothCabinetChange.ClothCabinetChangeItemCount != null)
                {
                    // Cabinet magnets show NewItemCount as is, with no comparison against the
                    // current count.
                    if (clothCabinetChange.ClothCabinetChangeItemCount.NewItemCount > 0)
                    {
                        ClothCabinetChangeItemCount changeCount = clothCabinetChange.ClothCabinetChangeItemCount;
                        SpawnCabinetFX(targetPosition + new Vector2(fxXPositionOfItem, heigth), delay, changeCount.EquipmentRef, changeCount.NewItemCount, isRareEffect);
                        delay += 1;
                    }
                }
            }

            ManagerBase<AssetChangesetManager>.Instance.ApplyClosetCabinet(assetArgs.ClothCabinets);
        }

        // Furniture, artifacts, specialties and tickets spawn magnets only for positive counts and
        // queue no effects; each list is applied after its magnets are spawned.
        if (assetArgs.Furnitures != null)
        {
            foreach (FurnitureChangeBase furnitureChange in assetArgs.Furnitures)
            {
                if (furnitureChange.FurnitureItemChangeCount != null)
                {
                    // Furniture uses DeltaUnusedCount as both the spawn condition and the shown
                    // amount.
                    if (furnitureChange.FurnitureItemChangeCount.DeltaUnusedCount > 0)
                    {
                        FurnitureItemChangeCount changeCount = furnitureChange.FurnitureItemChangeCount;
                        SpawnFurnitureFX(targetPosition + new Vector2(fxXPositionOfItem, heigth), delay, changeCount.FurnitureRef, changeCount.DeltaUnusedCount, isRareEffect);
                        delay += 1;
                    }
                }
            }

            ManagerBase<AssetChangesetManager>.Instance.ApplyFurniture(assetArgs.Furnitures);
        }

        if (assetArgs.Artifacts != null)
        {
            foreach (ArtifactChangeBase artifactChange in assetArgs.Artifacts)
            {
                if (artifactChange.ArtifactItemChangeCount != null)
                {
                    if (artifactChange.ArtifactItemChangeCount.DeltaItemCount > 0)
                    {
                        ArtifactItemChangeCount changeCount = artifactChange.ArtifactItemChangeCount;
                        SpawnArtifactFX(targetPosition + new Vector2(fxXPositionOfItem, heigth), delay, changeCount.ArtifactRef, changeCount.DeltaItemCount, isRareEffect);
                        delay += 1;
                    }
                }
            }

            ManagerBase<AssetChangesetManager>.Instance.ApplyArtifact(assetArgs.Artifacts);
        }

        if (assetArgs.Specialties != null)
        {
            foreach (SpecialtyChangeBase specialtyChange in assetArgs.Specialties)
            {
                if (specialtyChange.SpecialtyItemChangeCount != null)
                {
                    if (specialtyChange.SpecialtyItemChangeCount.DeltaItemCount > 0)
                    {
                        SpecialtyItemChangeCount changeCount = specialtyChange.SpecialtyItemChangeCount;
                        SpawnSpecialtyFX(targetPosition + new Vector2(fxXPositionOfItem, heigth), delay, changeCount.SpecialtyRef, changeCount.DeltaItemCount, isRareEffect);
                        delay += 1;
                    }
                }
            }

            ManagerBase<AssetChangesetManager>.Instance.ApplySpecialty(assetArgs.Specialties);
        }

        // Tickets are spawned without the rare flag, since SpawnTicketFX takes none.
        if (assetArgs.Tickets != null)
        {
            foreach (TicketChangeBase ticketChange in assetArgs.Tickets)
            {
                if (ticketChange.TicketItemChangeCount != null)
                {
                    if (ticketChange.TicketItemChangeCount.DeltaCount > 0)
                    {
                        TicketItemChangeCount changeCount = ticketChange.TicketItemChangeCount;
                        SpawnTicketFX(targetPosition + new Vector2(fxXPositionOfItem, heigth), delay, changeCount.TicketRef, changeCount.DeltaCount);
                        delay += 1;
                    }
                }
            }

            ManagerBase<AssetChangesetManager>.Instance.ApplyTicket(assetArgs.Tickets);
        }		
    }

    /// <summary>
    /// Lifts the world position by targetHeight, converts it to a UI screen point and starts
    /// AcquireAssets through JobHelper.Run rather than yielding it, so this iterator ends after its
    /// first step.
    /// </summary>
    public static IEnumerator AcquireAssetsInField(Vector3 targetPosition, float targetHeight, AssetArgs assetArgs, bool isRareEffect = false)
    {
        Vector3 worldPosition = targetPosition + new Vector3(0, targetHeight, 0);
        Vector2 screenPosition = GUIUtil.TownWorldToUIScreenPoint(worldPosition);
        JobHelper.Run(AcquireAssets(screenPosition, assetArgs, isRareEffect));
        yield break;
    }

	/// <summary>
	/// Spawns an item magnet for a silo or barn change and returns its newly assigned FX ID so the
	/// caller can queue it with the change. Icon, type and rarity come from the Stuff blueprint
	/// entry for itemRefID, with rarity passed only when isRareEffect is set, else
	/// StuffRare.Undefined. Callers pass Vector2 positions, which Unity converts to Vector3 with z
	/// = 0.
	/// </summary>
	public static long SpawnStorageFX(Vector3 position, float startDelayInSec, int itemRefID, int count, bool isRareEffect)
	{
		GameObject magnet = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet Item");
        magnet.transform.localPosition = position;
        MagnetItem magnetItem = magnet.GetComponent<MagnetItem>();
        magnetItem.startDelayInSec = startDelayInSec;
        magnetItem.value = count;

		QuavaRix.Blueprint.Stuff stuff = BlueprintStorage.Instance.Tables.Stuff[itemRefID];
        magnetItem.SetItemTexture(ResourceHelper.GetItemIconTextureByName(stuff.Name), stuff.Type, isRareEffect ? stuff.Rare : QuavaRix.Blueprint.StuffRare.Undefined);
		magnetItem.fxID = ManagerBase<AssetChangesetManager>.Instance.AssignFX();
        magnetItem.SetFinalizeHandler(delegate()
            {
                MainHUDWidget hud = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
                if (hud != null)
                {
                    hud.GetSubMenu().PlayStorageFX();
                }
            });

		return magnetItem.fxID;
	}

    /// <summary>
    /// Builds an equipment magnet using the Equipment blueprint grade and an icon looked up by ID;
    /// no FX ID is assigned. On finish the HUD sub-menu plays the equipment effect.
    /// </summary>
    public static void SpawnEquipmentFX(Vector3 position, float startDelayInSec, int itemRefID, int count, bool isRareEffect = false)
    {
        GameObject magnet = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet Equipment");
        magnet.transform.localPosition = position;
        MagnetEquipment magnetEquipment = magnet.GetComponent<MagnetEquipment>();
        magnetEquipment.startDelayInSec = startDelayInSec;
        magnetEquipment.value = count;
        magnetEquipment.rewardEffect = isRareEffect;

		QuavaRix.Blueprint.Equipment equipment = BlueprintStorage.Instance.Tables.Equipment[itemRefID];
        magnetEquipment.SetEquipmentTexture(ResourceHelper.GetEquipmentIconTextureById(itemRefID), equipment.Grade);
        magnetEquipment.SetFinalizeHandler(delegate()
            {
                MainHUDWidget hud = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
                if (hud != null)
                {
                    hud.GetSubMenu().PlayEquipmentFX();
                }
            });
    }

    /// <summary>
    /// Same widget and setup as SpawnEquipmentFX; only the finish handler differs, pulsing the
    /// storage effect instead.
    /// </summary>
    public static void SpawnCabinetFX(Vector3 position, float startDelayInSec, int itemRefID, int count, bool isRareEffect = false)
    {
        GameObject magnet = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet Equipment");
        magnet.transform.localPosition = position;
        MagnetEquipment magnetEquipment = magnet.GetComponent<MagnetEquipment>();
        magnetEquipment.startDelayInSec = startDelayInSec;
        magnetEquipment.value = count;
        magnetEquipment.rewardEffect = isRareEffect;

		QuavaRix.Blueprint.Equipment equipment = BlueprintStorage.Instance.Tables.Equipment[itemRefID];
        magnetEquipment.SetEquipmentTexture(ResourceHelper.GetEquipmentIconTextureById(itemRefID), equipment.Grade);
        magnetEquipment.SetFinalizeHandler(delegate()
            {
                MainHUDWidget hud = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
                if (hud != null)
                {
                    hud.GetSubMenu().PlayStorageFX();
                }
            });
    }

    /// <summary>
    /// Furniture magnet with an icon looked up by ID alone, no blueprint read and no FX ID; on
    /// finish the HUD sub-menu plays the storage effect.
    /// </summary>
    public static void SpawnFurnitureFX(Vector3 position, float startDelayInSec, int itemRefID, int count, bool isRareEffect)
    {
        GameObject magnet = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet Furniture");
        magnet.transform.localPosition = position;
        MagnetFurniture magnetFurniture = magnet.GetComponent<MagnetFurniture>();
        magnetFurniture.startDelayInSec = startDelayInSec;
        magnetFurniture.value = count;
        magnetFurniture.rewardEffect = isRareEffect;

        magnetFurniture.SetFurnitureTexture(ResourceHelper.GetFurnitureIconTextureById(itemRefID));
        magnetFurniture.SetFinalizeHandler(delegate()
            {
                MainHUDWidget hud = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
                if (hud != null)
                {
                    hud.GetSubMenu().PlayStorageFX();
                }
            });
    }

    /// <summary>
    /// Ticket magnet whose icon and type come from the Ticket blueprint entry; it sets no FX ID,
    /// rare effect or finish handler, so the HUD is not pulsed.
    /// </summary>
    public static void SpawnTicketFX(Vector3 position, float startDelayInSec, int itemRefID, int count)
    {
        GameObject magnet = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet Ticket");
        magnet.transform.localPosition = position;
        MagnetTicket magnetTicket = magnet.GetComponent<MagnetTicket>();
        magnetTicket.value = count;
        magnetTicket.startDelayInSec = startDelayInSec;

		QuavaRix.Blueprint.Ticket ticket = BlueprintStorage.Instance.Tables.Ticket[itemRefID];
        magnetTicket.SetItemTexture(ResourceHelper.GetTicketIconTextureByTicketRef(ticket), ticket.Type);
    }

    /// <summary>
    /// Artifacts reuse the field-deco magnet with a field-deco icon looked up by ID; no FX ID or
    /// finish handler is set.
    /// </summary>
    public static void SpawnArtifactFX(Vector3 position, float startDelayInSec, int itemRefID, int count, bool isRareEffect)
    {
        GameObject magnet = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet FieldDeco");
        magnet.transform.localPosition = position;
        MagnetFieldDeco magnetArtifact = magnet.GetComponent<MagnetFieldDeco>();

        magnetArtifact.SetFieldDecoTexture(ResourceHelper.GetFieldDecoIconTextureById(itemRefID));
        magnetArtifact.value = count;
        magnetArtifact.rewardEffect = isRareEffect;
        magnetArtifact.startDelayInSec = startDelayInSec;
    }

    /// <summary>
    /// Specialties share the field-deco magnet used for artifacts and differ only in where the
    /// texture comes from.
    /// </summary>
    public static void SpawnSpecialtyFX(Vector3 position, float startDelayInSec, int itemRefID, int count, bool isRareEffect)
    {
        GameObject magnet = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet FieldDeco");
        magnet.transform.localPosition = position;
        MagnetFieldDeco magnetItem = magnet.GetComponent<MagnetFieldDeco>();

        magnetItem.SetFieldDecoTexture(ResourceHelper.GetSpecialtyTextureById(itemRefID));
        magnetItem.value = count;
        magnetItem.rewardEffect = isRareEffect;
        magnetItem.startDelayInSec = startDelayInSec;
    }

    /// <summary>
    /// Fame magnet with a freshly assigned FX ID that is not returned to the caller. On finish the
    /// HUD top menu plays the fame effect and the fame icon is updated.
    /// </summary>
    public static void SpawnFameFX(Vector3 position, float startDelayInSec, int delta)
    {
        GameObject magnet = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet Fame");

        magnet.transform.localPosition = position;
        MagnetFame magnetFame = magnet.GetComponent<MagnetFame>();
        magnetFame.fxID = ManagerBase<AssetChangesetManager>.Instance.AssignFX();
        magnetFame.value = "+" + delta.ToNumberString();
        magnetFame.startDelayInSec = startDelayInSec;

        magnetFame.SetFinalizeHandler(delegate()
            {
                MainHUDWidget hud = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
                if (hud != null)
                {
                    hud.GetTopMenu().PlayFameFX();
                    hud.UpdateFameIcon();
                }
            });
    }
}
