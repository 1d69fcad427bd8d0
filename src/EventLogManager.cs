/*
 * Turns gameplay actions, and the asset changes reported with them, into EventLog records and
 * sends each one to CylarixHubPlugin.UserLog through Commit. Commit picks a category from the
 * numeric value of the event source. Most public On* handlers take a fresh number from NewSeqID,
 * commit one log describing the action, then pass the reported AssetArgs to OnAssetChanged. That
 * method fans out to per-asset writers, which commit more logs under the same number and keep the
 * triggering source under SourceRef. Awake seeds the counter from the clock, and OnPacketWarning
 * attaches the last committed number and timestamped scene values.
 */
using System.Collections.Generic;
using System;
using QuavaRix;
using QuavaRix.Blueprint;

/// <summary>
/// Derives from ManagerBase and overrides its Awake to seed the sequence counter. Every logging
/// path in the class ends in Commit, so the transport, the debug print and the category mapping can
/// all be changed in one place.
/// </summary>
public class EventLogManager : ManagerBase<EventLogManager>
{
    /// <summary>
    /// Holds the latest value for each EventKeys together with the moment it was stored. Only
    /// SetSceneData writes it and only OnPacketWarning reads it. Storing a key again replaces both
    /// the value and its time, so only one entry per key ever exists.
    /// </summary>
    private System.Collections.Generic.Dictionary<EventKeys,System.Collections.Generic.KeyValuePair<string,DateTime>> sceneData = new System.Collections.Generic.Dictionary<EventKeys, System.Collections.Generic.KeyValuePair<string, DateTime>>();
    /// <summary>
    /// Last issued sequence number. It is zero until Awake seeds it. NewSeqID increments before
    /// returning, so the first number handed out is the seed plus one.
    /// </summary>
    private uint seqNo;
    /// <summary>
    /// seqID of the most recent log passed to Commit, which is not always the highest number
    /// issued. A handler can take a number and commit nothing, for example OnMoneyChanged when
    /// every delta is zero, or OnBarnChanged when no entry carries a count change.
    /// </summary>
    private uint lastCommitedSeqNo 	= 0;

    public
    EventLogManager()
    {
    }

    public
    override void Awake()
    {
        // Masks the value to its low 32 bits. It is applied twice: once to isolate the low half of
        // the tick count, and once to the sum of both halves.
        const uint mask = 0xffffffff;
        ulong n = (ulong)DateTime.Now.Ticks;
        // Addition binds tighter than &, so this computes ((high + low) & mask). Ticks
        // 0x0000000500000003 give 5 + 3 = 8. A high half of 1 and a low half of 0xFFFFFFFF give
        // 0x100000000, which the mask turns into 0. The result always fits in a uint, so the cast
        // on the next line loses nothing.
        n = (n >> 32) + (n & mask) & mask;
        seqNo = (uint)n;
    }

    public
    uint NewSeqID()
    {
        // Pre-increment, so the returned value is never the seed itself. With C#'s default
        // unchecked arithmetic, a counter at 0xFFFFFFFF wraps to 0 on the next call.
        return ++seqNo;
    }

    public
    EventLog NewEvent(uint seqID, EventSources source)
    {
        // Only constructs the log. Nothing is recorded or sent until Commit is called, so a log
        // that is built and never committed is simply dropped.
        return new EventLog(seqID, source);
    }

    public
    void Commit(EventLog log)
    {
        // The JSON is built once and used for both the optional debug print and the plugin
        // payload, so the console shows exactly what is sent.
        var s = log.ToJson();
        if (GameConfig.DebugEventLog)
            UnityEngine.Debug.Log(s);

        string category = string.Empty;
        // Integer division keeps the hundreds part of the source's numeric value. A source
        // numbered 305 gives 3, which selects "Fishing". One numbered 1901 gives 19, which selects
        // "Level". Quotients with no case, such as 22, 27 or 33 to 48, leave category as the empty
        // string, and the log is still sent with that empty category.
        switch ((int)log.source / 100)
        {
            case 1: category = "Social"; break;
            case 2: category = "PondFishing"; break;
            case 3: category = "Fishing"; break;
            case 4: category = "Dweller"; break;
            case 5: category = "Farm"; break;
            case 6: category = "Field"; break;
            case 7: category = "ItemBuy"; break;
            case 8: category = "RoadShop"; break;
            case 9: category = "Message"; break;
            case 10: category = "Delivery"; break;
            case 11: category = "Quest"; break;
            case 12: category = "WildObject"; break;
            case 13: category = "Bingo"; break;
            case 14: category = "Deco"; break;
            case 15: category = "Avatar"; break;
            case 16: category = "Advert"; break;
            case 17: category = "Attendance"; break;
            case 18: category = "Gacha"; break;
            case 19: category = "Level"; break;
            case 20: category = "Achievement"; break;
            case 21: category = "Ranking"; break;
            case 26: category = "TicketEvent"; break;
            case 28: category = "Posy"; break;
            case 30: category = "Block"; break;
            case 31: category = "Mannequin"; break;
            case 32: category = "FashionContest"; break;
            case 49: category = "Payment"; break;
            case 50: category = "Exp"; break;
            case 51: category = "Coin"; break;
            case 52: category = "Dia"; break;
            case 53: category = "Heart"; break;
            case 54: category = "Storage"; break;
            case 55: category = "Skill"; break;
            case 90: category = "QoS"; break;
        }

        // Set before the plugin call, so the field already holds this log's number if UserLog
        // throws. Several logs committed under one seqID leave the same value behind.
        lastCommitedSeqNo = log.seqID;
        // Passes the category, the JSON text, the enum name of the source and an empty fourth
        // argument.
        CylarixHubPlugin.UserLog(category, s, log.source.ToString(), string.Empty);
    }

    /// <summary>
    /// Convenience overload for callers without extra template data. It forwards a null sourceData,
    /// so only SourceRef, Delta and Total are written.
    /// </summary>
    private
    void OnExpChanged(uint seqID, EventSources source, List<QuavaRix.AvatarLevelChangeBase> levelChanges)
    {
        OnExpChanged(seqID, source, null, levelChanges);
    }

    private
    void OnExpChanged(uint seqID, EventSources source, EventLog sourceData, List<QuavaRix.AvatarLevelChangeBase> levelChanges)
    {
        // A null list means the action reported no exp information, and nothing is committed. An
        // empty list still produces a log, carrying whatever delta GetExpDelta returns for it.
        if (levelChanges == null)
            return;

        int delta = DataHelper.GetExpDelta(levelChanges);
        // The log is always typed ExpChanged. The action that caused the change is stored under
        // SourceRef, which lets logs sharing one seqID be tied back to a single action.
        var log = NewEvent(seqID, EventSources.ExpChanged);
        var own = DataManager.Instance.GetMyAvatar();

        log.AddData(EventKeys.SourceRef, source);
        // AddFrom copies the caller's template fields, such as a FactoryRef built with
        // EventLog.WithData, into this log. They land after SourceRef and before Delta and Total.
        if (sourceData != null)
            log.AddFrom(sourceData);
        log.AddData(EventKeys.Delta, delta);
        // Total is read live from the local avatar through DataManager when this runs. It is not
        // taken from levelChanges, so it shows whatever local exp holds at that moment.
        log.AddData(EventKeys.Total, own.Stat.Exp);

        Commit(log);
    }

    /// <summary>
    /// Public entry point that takes its own fresh seqID, so these money logs are not grouped with
    /// any action log.
    /// </summary>
    public
    void OnMoneyChanged(EventSources source, List<AvatarMoneyChangeBase> moneyChanges)
    {
        OnMoneyChanged(NewSeqID(), source, null, moneyChanges);
    }

    /// <summary>
    /// Same as the overload above but carries a template whose fields are copied into every money
    /// log it produces.
    /// </summary>
    public
    void OnMoneyChanged(EventSources source, EventLog sourceData, List<AvatarMoneyChangeBase> moneyChanges)
    {
        OnMoneyChanged(NewSeqID(), source, sourceData, moneyChanges);
    }

    private
    void OnMoneyChanged(uint seqID, EventSources source, List<QuavaRix.AvatarMoneyChangeBase> moneyChanges)
    {
        // Private overload for handlers that already hold a seqID. It forwards with no template.
        OnMoneyChanged(seqID, source, null, moneyChanges);
    }

    private
    void OnMoneyChanged(uint seqID, EventSources source, EventLog sourceData, List<QuavaRix.AvatarMoneyChangeBase> moneyChanges)
    {
        // Null means no money data was reported. Nothing is committed, and lastCommitedSeqNo keeps
        // its old value.
        if (moneyChanges == null)
            return;

        int deltaCoin, deltaBonus;
        // Splits the coin change into two parts through out parameters: the main coin delta and a
        // bonus delta.
        DataHelper.GetCoinDelta(moneyChanges, out deltaCoin, out deltaBonus);

        int deltaDia, deltaFreeDia;
        // Crystal changes are split the same way into paid and free parts. They are logged under
        // the Dia event type.
        DataHelper.GetCrystalDelta(moneyChanges, out deltaDia, out deltaFreeDia);

        int deltaHeart, deltaFreeHeart;
        // Heart changes are split into a regular part and a free part.
        DataHelper.GetHeartDelta(moneyChanges, out deltaHeart, out deltaFreeHeart);

        // Each non-zero part becomes its own log, up to six in all, every one under the same seqID
        // and SourceRef. For example, coin -100, bonus 0, dia +5 and free dia +10 give three logs:
        // CoinChanged with Delta -100, then DiaChanged with Delta 5, then DiaChanged with Delta
        // 10.
        if (deltaCoin != 0)
        {
            var log = NewEvent(seqID, EventSources.CoinChanged);
            log.AddData(EventKeys.SourceRef, source);
            if (sourceData != null)
                log.AddFrom(sourceData);
            log.AddData(EventKeys.Delta, deltaCoin);
            // Total is the current coin balance read from the local avatar when the log is built.
            log.AddData(EventKeys.Total, DataManager.Instance.GetMyAvatar().Money.Coin);

            Commit(log);
        }
        // The bonus part is logged under CoinChanged with the same coin Total as the main part. No
        // key marks which part a log came from, so only its Delta tells them apart.
        if (deltaBonus != 0)
        {
            var log = NewEvent(seqID, EventSources.CoinChanged);
            log.AddData(EventKeys.SourceRef, source);
            if (sourceData != null)
                log.AddFrom(sourceData);
            log.AddData(EventKeys.Delta, deltaBonus);
            log.AddData(EventKeys.Total, DataManager.Instance.GetMyAvatar().Money.Coin);

            Commit(log);
        }
        // Crystal is recorded under the Dia event type. Total is the full Crystal balance.
        if (deltaDia != 0)
        {
            var log = NewEvent(seqID, EventSources.DiaChanged);
            log.AddData(EventKeys.SourceRef, source);
            if (sourceData != null)
                log.AddFrom(sourceData);
            log.AddData(EventKeys.Delta, deltaDia);
            log.AddData(EventKeys.Total, DataManager.Instance.GetMyAvatar().Money.Crystal);

            Commit(log);
        }
        // Free crystal gets its own DiaChanged log. Its Total is the same full Crystal balance,
        // not a free-only figure.
        if (deltaFreeDia != 0)
        {
            var log = NewEvent(seqID, EventSources.DiaChanged);
            log.AddData(EventKeys.SourceRef, source);
            if (sourceData != null)
                log.AddFrom(sourceData);
            log.AddData(EventKeys.Delta, deltaFreeDia);
            log.AddData(EventKeys.Total, DataManager.Instance.GetMyAvatar().Money.Crystal);

            Commit(log);
        }
        // Heart changes follow the same pattern. Total is the avatar's Heart balance.
        if (deltaHeart != 0)
        {
            var log = NewEvent(seqID, EventSources.HeartChanged);
            log.AddData(EventKeys.SourceRef, source);
            if (sourceData != null)
                log.AddFrom(sourceData);
            log.AddData(EventKeys.Delta, deltaHeart);
            log.AddData(EventKeys.Total, DataManager.Instance.GetMyAvatar().Money.Heart);

            Commit(log);
        }
        // Free hearts are logged as a second HeartChanged entry with the same Heart total.
        if (deltaFreeHeart != 0)
        {
            var log = NewEvent(seqID, EventSources.HeartChanged);
            log.AddData(EventKeys.SourceRef, source);
            if (sourceData != null)
                log.AddFrom(sourceData);
            log.AddData(EventKeys.Delta, deltaFreeHeart);
            log.AddData(EventKeys.Total, DataManager.Instance.GetMyAvatar().Money.Heart);

            Commit(log);
        }
    }

    private
    void OnBarnChanged(uint seqID, EventSources source, List<QuavaRix.BarnChangeBase> barnChanges)
    {
        // Forwards with a null template for callers that have only a seqID and a list.
        OnBarnChanged(seqID, source, null, barnChanges);
    }

    private
    void OnBarnChanged(uint seqID, EventSources source, EventLog sourceData, List<QuavaRix.BarnChangeBase> barnChanges)
    {
        // A null list logs nothing. A list without any count entries also ends with nothing
        // committed, through the set-count check below.
        if (barnChanges == null)
            return;

        // Unlike exp and money, all item changes go into one log as numbered data sets, so a
        // single action produces one BarnChanged entry however many items changed.
        var log = NewEvent(seqID, EventSources.BarnChanged);
        if (sourceData != null)
            log.AddFrom(sourceData);

        // Entries whose BarnItemChangeCount is null are other kinds of barn change. They add no
        // set.
        for (int i = 0; i < barnChanges.Count; ++i)
        {
            var item = barnChanges[i];
            if (item.BarnItemChangeCount != null)
            {
                var cc = item.BarnItemChangeCount;
                // GetNewSetIndex opens the next set, and the three AddData calls that use its
                // index land together. Two count entries therefore give two sets, each with its
                // own StuffRef, Delta and Total.
                int index = log.GetNewSetIndex();

                log.AddData(index, EventKeys.StuffRef, cc.BarnItemRef);
                // Both counts are cast to int before storing.
                log.AddData(index, EventKeys.Delta, (int)cc.DeltaItemCount);
                log.AddData(index, EventKeys.Total, (int)cc.NewItemCount);
            }
        }

        // If no set was opened, nothing is committed, even though the template fields were already
        // copied in. SourceRef is added only on the commit path, after the item sets.
        if (log.GetSetCount() > 0)
        {
            log.AddData(EventKeys.SourceRef, source);
            Commit(log);
        }
    }

    private
    void OnSiloChanged(uint seqID, EventSources source, List<QuavaRix.SiloChangeBase> siloChanges)
    {
        // Same shape as the barn overload: forwards a null template.
        OnSiloChanged(seqID, source, null, siloChanges);
    }

    private
    void OnSiloChanged(uint seqID, EventSources source, EventLog sourceData, List<QuavaRix.SiloChangeBase> siloChanges)
    {
        // Null input logs nothing. The body mirrors OnBarnChanged, with silo item references and
        // counts.
        if (siloChanges == null)
            return;

        var log = NewEvent(seqID, EventSources.SiloChanged);
        if (sourceData != null)
            log.AddFrom(sourceData);

        // One set per entry that carries a SiloItemChangeCount. Other entry kinds are skipped.
        for (int i = 0; i < siloChanges.Count; ++i)
        {
            var item = siloChanges[i];
            if (item.SiloItemChangeCount != null)
            {
                var cc = item.SiloItemChangeCount;
                int index = log.GetNewSetIndex();

                log.AddData(index, EventKeys.StuffRef, cc.SiloItemRef);
                log.AddData(index, EventKeys.Delta, (int)cc.DeltaItemCount);
                log.AddData(index, EventKeys.Total, (int)cc.NewItemCount);
            }
        }

        // Commits only when at least one silo set was written.
        if (log.GetSetCount() > 0)
        {
            log.AddData(EventKeys.SourceRef, source);
            Commit(log);
        }
    }

    private
    void OnFurnitureChanged(uint seqID, EventSources source, List<QuavaRix.FurnitureChangeBase> furnitureChanges)
    {
        // Forwards to the template-taking overload with no template.
        OnFurnitureChanged(seqID, source, null, furnitureChanges);
    }

    private
    void OnFurnitureChanged(uint seqID, EventSources source, EventLog sourceData, List<QuavaRix.FurnitureChangeBase> furnitureChanges)
    {
        // Null input logs nothing. Entries without a FurnitureItemChangeCount add no set.
        if (furnitureChanges == null)
            return;

        var log = NewEvent(seqID, EventSources.FurnitureChanged);
        if (sourceData != null)
            log.AddFrom(sourceData);

        for (int i = 0; i < furnitureChanges.Count; ++i)
        {
            var item = furnitureChanges[i];
            if (item.FurnitureItemChangeCount != null)
            {
                var cc = item.FurnitureItemChangeCount;
                int index = log.GetNewSetIndex();

                log.AddData(index, EventKeys.StuffRef, cc.FurnitureRef);
                // Delta adds the used and unused deltas, and Total adds the new used and unused
                // counts. DeltaUsed +1 with DeltaUnused -1 gives Delta 0. NewUsed 3 with NewUnused
                // 2 gives Total 5. The split between used and unused is therefore not kept in the
                // log.
                log.AddData(index, EventKeys.Delta, cc.DeltaUsedCount + cc.DeltaUnusedCount);
                log.AddData(index, EventKeys.Total, cc.NewUnusedCount + cc.NewUsedCount);
            }
        }

        // Commits only if some entry produced a set, and adds SourceRef at that point.
        if (log.GetSetCount() > 0)
        {
            log.AddData(EventKeys.SourceRef, source);
            Commit(log);
        }
    }

    private
    void OnArtifactChanged(uint seqID, EventSources source, List<QuavaRix.ArtifactChangeBase> artifactChanges)
    {
        // Forwards with a null template.
        OnArtifactChanged(seqID, source, null, artifactChanges);
    }

    private
    void OnArtifactChanged(uint seqID, EventSources source, EventLog sourceData, List<QuavaRix.ArtifactChangeBase> artifactChanges)
    {
        // Null input logs nothing. Each ArtifactItemChangeCount entry becomes one set, with counts
        // cast to int.
        if (artifactChanges == null)
            return;

        var log = NewEvent(seqID, EventSources.ArtifactChanged);
        if (sourceData != null)
            log.AddFrom(sourceData);

        for (int i = 0; i < artifactChanges.Count; ++i)
        {
            var item = artifactChanges[i];
            if (item.ArtifactItemChangeCount != null)
            {
                var cc = item.ArtifactItemChangeCount;
                int index = log.GetNewSetIndex();

                log.AddData(index, EventKeys.StuffRef, cc.ArtifactRef);
                log.AddData(index, EventKeys.Delta, (int)cc.DeltaItemCount);
                log.AddData(index, EventKeys.Total, (int)cc.NewItemCount);
            }
        }

        // An empty or count-free list ends with no commit.
        if (log.GetSetCount() > 0)
        {
            log.AddData(EventKeys.SourceRef, source);
            Commit(log);
        }
    }

    public
    void OnTicketChanged(EventSources source, List<TicketChangeBase> ticketChanges)
    {
        // Public entry point: takes a fresh seqID, so these ticket logs stand alone.
        uint seqID = NewSeqID();
        OnTicketChanged(seqID, source, ticketChanges);
    }

    private
    void OnTicketChanged(uint seqID, EventSources source, List<TicketChangeBase> ticketChanges)
    {
        // Forwards with no template.
        OnTicketChanged(seqID, source, null, ticketChanges);
    }

    private
    void OnTicketChanged(uint seqID, EventSources source, EventLog sourceData, List<TicketChangeBase> ticketChanges)
    {
        // Null input logs nothing. Each TicketItemChangeCount entry becomes one set.
        if (ticketChanges == null)
            return;

        var log = NewEvent(seqID, EventSources.TicketChanged);
        if (sourceData != null)
            log.AddFrom(sourceData);

        for (int i = 0; i < ticketChanges.Count; ++i)
        {
            var item = ticketChanges[i];
            if (item.TicketItemChangeCount != null)
            {
                var cc = item.TicketItemChangeCount;
                int index = log.GetNewSetIndex();

                log.AddData(index, EventKeys.StuffRef, cc.TicketRef);
                // DeltaCount and NewCount are stored without a cast, unlike the barn, silo and
                // artifact writers.
                log.AddData(index, EventKeys.Delta, cc.DeltaCount);
                log.AddData(index, EventKeys.Total, cc.NewCount);
            }
        }

        // Commits only when a set exists. Templates such as the posy sender and ID are already
        // copied in by then.
        if (log.GetSetCount() > 0)
        {
            log.AddData(EventKeys.SourceRef, source);
            Commit(log);
        }
    }

    /// <summary>
    /// Takes no template. Each entry is routed to the add or remove writer, and each writer commits
    /// its own log under the shared seqID.
    /// </summary>
    private
    void OnMailChanged(uint seqID, EventSources source, List<MailChangeBase> mailChanges)
    {
        // A null list is ignored. An empty list produces no logs.
        if (mailChanges == null)
            return;

        for (int i = 0; i < mailChanges.Count; ++i)
        {
            var item = mailChanges[i];
            // Checked with else-if, so an entry that has an add part is treated only as an add.
            if (item.MailChangeAdd != null)
            {
                OnMailAdded(seqID, source, item.MailChangeAdd);
            }
            else if (item.MailChangeRemove != null)
            {
                OnMailRemoved(seqID, source, item.MailChangeRemove);
            }
        }
    }

    private
    void OnMailAdded(uint seqID, EventSources source, QuavaRix.MailChangeAdd change)
    {
        // Always commits, even when the mail carries no currency or attachments. The mail number,
        // ref, message and expiry are always present.
        var log = NewEvent(seqID, EventSources.MailAdded);
        var mail = change.NewMail;

        log.AddData(EventKeys.SourceRef, source);
        log.AddData(EventKeys.MailID, mail.MailNo);
        log.AddData(EventKeys.MailRef, mail.MailRef);
        log.AddData(EventKeys.Message, mail.Message);
        // The expiry is stored as its ToString text, so its format follows that type's default
        // string form.
        log.AddData(EventKeys.ExpireAt, mail.ExpireAt.ToString());
        // Currencies are recorded only when positive. Zero or negative amounts leave the key out
        // entirely rather than writing 0.
        if (mail.Coin > 0)
            log.AddData(EventKeys.Coin, mail.Coin);
        if (mail.Crystal > 0)
            log.AddData(EventKeys.Dia, mail.Crystal);
        if (mail.Heart > 0)
            log.AddData(EventKeys.Heart, mail.Heart);

        // Each attachment list adds one set per reward. The reference key names the kind
        // (StuffRef, EquipmentRef, FurnitureRef, ArtifactRef or TicketRef) and Delta holds the
        // count cast to int. Two stuff rewards and one ticket give three sets, in that order.
        if (mail.Stuff != null)
        {
            foreach (var r in mail.Stuff)
            {
                int i = log.GetNewSetIndex();
                log.AddData(i, EventKeys.StuffRef, r.ItemRef);
                log.AddData(i, EventKeys.Delta, (int)r.Count);
            }
        }
        if (mail.Equipment != null)
        {
            foreach (var r in mail.Equipment)
            {
                int i = log.GetNewSetIndex();
                log.AddData(i, EventKeys.EquipmentRef, r.ItemRef);
                log.AddData(i, EventKeys.Delta, (int)r.Count);
            }
        }
        if (mail.Furniture != null)
        {
            foreach (var r in mail.Furniture)
            {
                int i = log.GetNewSetIndex();
                log.AddData(i, EventKeys.FurnitureRef, r.ItemRef);
                log.AddData(i, EventKeys.Delta, (int)r.Count);
            }
        }
        if (mail.Artifact != null)
        {
            foreach (var r in mail.Artifact)
            {
                int i = log.GetNewSetIndex();
                log.AddData(i, EventKeys.ArtifactRef, r.ItemRef);
                log.AddData(i, EventKeys.Delta, (int)r.Count);
            }
        }
        if (mail.Ticket != null)
        {
            foreach (var r in mail.Ticket)
            {
                int i = log.GetNewSetIndex();
                log.AddData(i, EventKeys.TicketRef, r.ItemRef);
                log.AddData(i, EventKeys.Delta, (int)r.Count);
            }
        }

        Commit(log);
    }

    private
    void OnMailRemoved(uint seqID, EventSources source, QuavaRix.MailChangeRemove change)
    {
        // One MailRemoved log lists every removed mail number as its own set.
        var log = NewEvent(seqID, EventSources.MailRemoved);
        log.AddData(EventKeys.SourceRef, source);
        // RemovedMailNoList is read without a null check, so the change must carry a list.
        for (int i = 0; i < change.RemovedMailNoList.Count; ++i)
        {
            int index = log.GetNewSetIndex();
            log.AddData(index, EventKeys.MailID, change.RemovedMailNoList[i]);
        }
        // An empty removal list opens no set, and nothing is committed.
        if (log.GetSetCount() > 0)
        {
            Commit(log);
        }
    }

    private
    void OnSpecialtyChanged(uint seqID, EventSources source, List<SpecialtyChangeBase> specialtyChanges)
    {
        // Forwards with a null template.
        OnSpecialtyChanged(seqID, source, null, specialtyChanges);
    }

    private
    void OnSpecialtyChanged(uint seqID, EventSources source, EventLog sourceData, List<SpecialtyChangeBase> specialtyChanges)
    {
        // Null input logs nothing. Sets use SpecialtyRef rather than StuffRef as the item key.
        if (specialtyChanges == null)
            return;

        var log = NewEvent(seqID, EventSources.SpecialtyChanged);
        if (sourceData != null)
            log.AddFrom(sourceData);

        for (int i = 0; i < specialtyChanges.Count; ++i)
        {
            var item = specialtyChanges[i];
            if (item.SpecialtyItemChangeCount != null)
            {
                var cc = item.SpecialtyItemChangeCount;
                int index = log.GetNewSetIndex();

                log.AddData(index, EventKeys.SpecialtyRef, cc.SpecialtyRef);
                log.AddData(index, EventKeys.Delta, (int)cc.DeltaItemCount);
                log.AddData(index, EventKeys.Total, (int)cc.NewItemCount);
            }
        }

        // Commits only when at least one specialty set exists.
        if (log.GetSetCount() > 0)
        {
            log.AddData(EventKeys.SourceRef, source);
            Commit(log);
        }
    }

    /// <summary>
    /// Writes one log per skill entry, each under the given seqID. A level change is checked first,
    /// so an entry with both parts is logged only as a level change. Entries with neither part add
    /// nothing.
    /// </summary>
    public
    void OnSkillChanged(uint seqID, EventSources source, EventLog sourceData, List<QuavaRix.SkillChangeBase> changes)
    {
        if (changes == null)
            return;

        foreach(var item in changes)
        {
            if (item.SkillChangeLevel != null)
            {
                var skillEvent = EventSources.SkillLevelChanged;
                // Built with the constructor directly, which gives the same result as NewEvent.
                EventLog log = new EventLog(seqID, skillEvent);
                // The skill type is stored as its enum name.
                log.AddData(EventKeys.Type, item.SkillChangeLevel.SkillType.ToString());
                log.AddData(EventKeys.Exp, item.SkillChangeLevel.NewExp);
                // A level change records the new exp and new level, not a delta.
                log.AddData(EventKeys.Level, item.SkillChangeLevel.NewLevel);
                Commit(log);
            }
            else if (item.SkillChangeExp != null)
            {
                // An exp-only change records Delta and Total instead of a level.
                var skillEvent = EventSources.SkillExpChanged;
                EventLog log = new EventLog(seqID, skillEvent);
                log.AddData(EventKeys.Type, item.SkillChangeExp.SkillType.ToString());
                log.AddData(EventKeys.Delta, item.SkillChangeExp.DeltaExp);
                log.AddData(EventKeys.Total, item.SkillChangeExp.NewExp);
                Commit(log);
            }
        }

    }

    public
    void OnAssetChanged(uint seqID, EventSources source, AssetArgs assetArgs)
    {
        // Forwards with a null template.
        OnAssetChanged(seqID, source, null, assetArgs);
    }

    public
    void OnAssetChanged(uint seqID, EventSources source, EventLog sourceData, AssetArgs assetArgs)
    {
        // Returning on null lets handlers pass optional or absent AssetArgs without checking
        // first.
        if (assetArgs == null)
            return;

        // The fixed order of these checks sets the order of commits: exp, money, barn, silo,
        // furniture, artifact, specialty, ticket, skill. Every writer receives the same seqID,
        // source and template, so all the resulting logs can be grouped with the action log
        // committed before this call.
        if (assetArgs.Level != null)
        {
            OnExpChanged(seqID, source, sourceData, assetArgs.Level);
        }

        if (assetArgs.Money != null)
        {
            OnMoneyChanged(seqID, source, sourceData, assetArgs.Money);
        }

        if (assetArgs.Barns != null)
        {
            OnBarnChanged(seqID, source, sourceData, assetArgs.Barns);
        }

        if (assetArgs.Silos != null)
        {
            OnSiloChanged(seqID, source, sourceData, assetArgs.Silos);
        }

        if (assetArgs.Furnitures != null)
        {
            OnFurnitureChanged(seqID, source, sourceData, assetArgs.Furnitures);
        }

        if (assetArgs.Artifacts != null)
        {
            OnArtifactChanged(seqID, source, sourceData, assetArgs.Artifacts);
        }

        if (assetArgs.Specialties != null)
        {
            OnSpecialtyChanged(seqID, source, sourceData, assetArgs.Specialties);
        }

        if (assetArgs.Tickets != null)
        {
            OnTicketChanged(seqID, source, sourceData, assetArgs.Tickets);
        }

        if (assetArgs.Skills != null)
        {
            OnSkillChanged(seqID, source, sourceData, assetArgs.Skills);
        }
    }

    public
    void OnFarmCropWater(long townID, AssetArgs assetArgs)
    {
        // The source constant serves both the action log and the asset logs, so they share an
        // event type and a seqID.
        const EventSources source = EventSources.FarmCropWater;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        log.AddData(EventKeys.TownID, townID);
        // Count is the avatar's current farm water bucket count, read from local data when the log
        // is built, not taken from assetArgs.
        log.AddData(EventKeys.Count, DataManager.Instance.GetMyAvatar().WaterBucket.FarmWaterBucketCount);
        Commit(log);

        // Asset logs are committed after the action log, under the same seqID.
        OnAssetChanged(seqID, source,  assetArgs);
    }

    public 
	void OnTownVisit(long townID)
	{
        // Single-log handler: one TownVisit entry with only the town ID.
        uint seqID = NewSeqID();
		var log = NewEvent(seqID, EventSources.TownVisit);
		log.AddData(EventKeys.TownID, townID);
		Commit(log);
	}

    public
    void OnFriendAdd(long townID, long avatarID)
    {
        uint seqID = NewSeqID();
        // Records both the town and the avatar added as a friend.
        var log = NewEvent(seqID, EventSources.FriendAdd);
        log.AddData(EventKeys.TownID, townID);
        log.AddData(EventKeys.AvatarID, avatarID);
        Commit(log);
    }

    public
    void OnAquariumFishFeed(long townID, int fishHabitat, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.AquariumFishFeed;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        log.AddData(EventKeys.TownID, townID);
        log.AddData(EventKeys.FishHabitat, fishHabitat);
        Commit(log);

        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnRaftCellSupplyHelp(long townID, int stuffRefID, int count, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.RaftCellSupplyHelp;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        log.AddData(EventKeys.TownID, townID);
        log.AddData(EventKeys.StuffRef, stuffRefID);
        log.AddData(EventKeys.Count, count);
        Commit(log);

        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnUIRaftWidgetOpen(long townID)
    {
        uint seqID = NewSeqID();
        var log = NewEvent(seqID, EventSources.UIRaftWidgetOpen);
        log.AddData(EventKeys.TownID, townID);
        Commit(log);
    }

    public
    void OnUIRaftHelpSlotOpen(long townID, int stuffRefID, int count)
    {
        uint seqID = NewSeqID();
        var log = NewEvent(seqID, EventSources.UIRaftHelpSlotOpen);
        log.AddData(EventKeys.TownID, townID);
        log.AddData(EventKeys.StuffRef, stuffRefID);
        log.AddData(EventKeys.Count, count);
        Commit(log);
    }

    public
    void OnFriendInvite()
    {
        uint seqID = NewSeqID();
        var log = NewEvent(seqID, EventSources.FriendInvite);
        Commit(log);
    }
    public
    void OnFriendBannedAdd(long avatarID)
    {
        uint seqID = NewSeqID();
        var log = NewEvent(seqID, EventSources.FriendBannedAdd);
        // TownID here is the player's own town, read from DataManager, not a parameter.
        log.AddData(EventKeys.TownID, DataManager.Instance.GetMyTown().ID);
        log.AddData(EventKeys.AvatarID, avatarID);
        Commit(log);
    }

    public
    void OnFriendBannedRemove(long friendID)
    {
        uint seqID = NewSeqID();
        var log = NewEvent(seqID, EventSources.FriendBannedRemove);
        // The friendID parameter is stored under the AvatarID key.
        log.AddData(EventKeys.TownID, DataManager.Instance.GetMyTown().ID);
        log.AddData(EventKeys.AvatarID, friendID);
        Commit(log);
    }

    public
    void OnFacebookFriendRewardCollect(List<QuavaRix.AvatarMoneyChangeBase> moneyChanges, List<QuavaRix.TicketChangeBase> ticketChanges)
    {
        // No action log is written. Only money and ticket logs are produced, sharing one seqID.
        var source = EventSources.FacebookFriendRewardCollect;
        uint seqID = NewSeqID();

        if (moneyChanges != null)
            OnMoneyChanged(seqID, source, moneyChanges);

        if (ticketChanges != null)
            OnTicketChanged(seqID, source, ticketChanges);
    }
    
    public
    void OnFriendRemove(long avatarID)
    {
        uint seqID = NewSeqID();
        var log = NewEvent(seqID, EventSources.FriendRemove);
        log.AddData(EventKeys.AvatarID, avatarID);
        Commit(log);
    }

    public
    void OnPondFishingContestOpen(long townID)
    {
        uint seqID = NewSeqID();
        // Single-log handler keyed by town.
        var log = NewEvent(seqID, EventSources.PondFishingContestOpen);
        log.AddData(EventKeys.TownID, townID);
        Commit(log);
    }

    public
    void OnPondFishingContestJoin(long townID)
    {
        uint seqID = NewSeqID();
        var log = NewEvent(seqID, EventSources.PondFishingContestJoin);
        log.AddData(EventKeys.TownID, townID);
        Commit(log);
    }

    public
    void OnPondFishingPlay(long townID, int fishRefID, int weight, int result, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.PondFishingPlay;
        uint seqID = NewSeqID();

        // Records fish ref, weight and result exactly as passed, then the asset changes.
        var log = NewEvent(seqID, source);
        log.AddData(EventKeys.TownID, townID);
        log.AddData(EventKeys.FishRef, fishRefID);
        log.AddData(EventKeys.Weight, weight);
        log.AddData(EventKeys.Result, result);
        Commit(log);

        OnAssetChanged(seqID, source,  assetArgs);
    }

    public
    void OnPondFishingContestRewardCollect(long townID, int rank, List<QuavaRix.AvatarLevelChangeBase> levelChanges, List<QuavaRix.AvatarMoneyChangeBase> moneyChanges)
    {
        const EventSources source = EventSources.PondFishingContestRewardCollect;
        uint seqID = NewSeqID();

        // The rank is logged before the reward changes. The exp and money logs then follow under
        // the same seqID.
        var log = NewEvent(seqID, source);
        log.AddData(EventKeys.TownID, townID);
        log.AddData(EventKeys.Rank, rank);
        Commit(log);

        // Exp is written before money, matching OnAssetChanged's order.
        if (levelChanges != null)
            OnExpChanged(seqID, source, levelChanges);
        if (moneyChanges != null)
            OnMoneyChanged(seqID, source, moneyChanges);
    }

    public
    void OnFishingPlay(long townID, int stuffRefID, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.FishingPlay;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        // Fish data comes from the first entry of the local avatar's Keepnet, not from parameters,
        // so Keepnet must hold at least one fish when this is called.
        var fish = DataManager.Instance.GetMyAvatar().Keepnet[0];

        log.AddData(EventKeys.TownID, townID);
        log.AddData(EventKeys.FishRef, fish.FishRef);
        // The fish grade is stored as its numeric value.
        log.AddData(EventKeys.Grade, (int)fish.FishGrade);
        log.AddData(EventKeys.StuffRef, stuffRefID);
        Commit(log);

        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnFishingFillet(long townID, int fishRefID, int grade, int count, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.FishingFillet;
        uint seqID = NewSeqID();

        // Unlike OnFishingPlay, the fish ref and grade here come straight from parameters.
        var log = NewEvent(seqID, source);
        log.AddData(EventKeys.TownID, townID);
        log.AddData(EventKeys.FishRef, fishRefID);
        log.AddData(EventKeys.Grade, grade);
        log.AddData(EventKeys.Count, count);
        Commit(log);

        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnFishBookItemRecorded(long townID, int fishRefID)
    {
        uint seqID = NewSeqID();
        // Single-log handler with no asset changes.
        var log = NewEvent(seqID, EventSources.FishBookItemRecorded);
        log.AddData(EventKeys.TownID, townID);
        log.AddData(EventKeys.FishRef, fishRefID);
        Commit(log);
    }

    public
    void OnFishBookItemRewardCollect(long townID, List<QuavaRix.FishBookChangeBase> fishBookChanges, int grade, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.FishBookItemReward;
        uint seqID = NewSeqID();

        // fishBookChanges is read without a null check. One log is written per entry with a
        // collect-reward part, all under one seqID, and the asset changes follow once. Three
        // entries with two reward parts give two FishBookItemReward logs.
        for (int i = 0; i < fishBookChanges.Count; ++i)
        {
            var item = fishBookChanges[i];
            if (item.FishBookItemChangeCollectReward != null)
            {
                var log = NewEvent(seqID, source);
                log.AddData(EventKeys.TownID, townID);
                log.AddData(EventKeys.FishRef, item.FishBookItemChangeCollectReward.ItemRef);
                // Every log gets the same grade argument, whichever item it names.
                log.AddData(EventKeys.Grade, grade);
                Commit(log);
            }
        }

        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnFishBookCategoryRewardCollect(long townID, int fishCategoryID, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.FishBookCategoryReward;
        uint seqID = NewSeqID();

        // The category ID is logged, then the asset changes.
        var log = NewEvent(seqID, source);
        log.AddData(EventKeys.TownID, townID);
        log.AddData(EventKeys.CategoryID, fishCategoryID);
        Commit(log);

        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnAquariumFishAdd(long townID, int fishRefID, int grade)
    {
        uint seqID = NewSeqID();
        // Single-log handlers for adding and selling aquarium fish. Each records town, fish ref
        // and grade.
        var log = NewEvent(seqID, EventSources.AquariumFishAdd);
        log.AddData(EventKeys.TownID, townID);
        log.AddData(EventKeys.FishRef, fishRefID);
        log.AddData(EventKeys.Grade, grade);
        Commit(log);
    }

    public
    void OnAquariumFishSell(long townID, int fishRefID, int grade)
    {
        uint seqID = NewSeqID();
        var log = NewEvent(seqID, EventSources.AquariumfishSell);
        log.AddData(EventKeys.TownID, townID);
        log.AddData(EventKeys.FishRef, fishRefID);
        log.AddData(EventKeys.Grade, grade);
        Commit(log);
    }

    public
    void OnAquariumFishRewardCollect(long townID, List<QuavaRix.AvatarMoneyChangeBase> moneyChanges)
    {
        uint seqID = NewSeqID();
        // The town is logged, then the money changes under the same source and seqID.
        var log = NewEvent(seqID, EventSources.AquariumFishRewardCollect);
        log.AddData(EventKeys.TownID, townID);
        Commit(log);

        if (moneyChanges != null)
            OnMoneyChanged(seqID, EventSources.AquariumFishRewardCollect, moneyChanges);
    }

    public
    void OnDwellerAdd(int dwellerRefID, AssetArgs assetArgs)
    {
        uint seqID = NewSeqID();
        // Passes the source inline rather than through a constant, with the same effect.
        var log = NewEvent(seqID, EventSources.DwellerAdd);
        log.AddData(EventKeys.DwellerRef, dwellerRefID);
        Commit(log);

        OnAssetChanged(seqID, EventSources.DwellerAdd, assetArgs);
    }

    public
    void OnDwellerUpgrade(int dwellerRefID, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.DwellerUpgrade;
        uint seqID = NewSeqID();

        // Records the dweller ref, then the reported asset changes.
        var log = NewEvent(seqID, source);
        log.AddData(EventKeys.DwellerRef, dwellerRefID);
        Commit(log);

        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnDwellerAction(int dwellerRefID, int result, List<QuavaRix.AvatarMoneyChangeBase> moneyChanges = null)
    {
        uint seqID = NewSeqID();
        var log = NewEvent(seqID, EventSources.DwellerAction);
        log.AddData(EventKeys.DwellerRef, dwellerRefID);
        log.AddData(EventKeys.Result, result);
        Commit(log);

        if (moneyChanges != null)
            OnMoneyChanged(seqID, EventSources.DwellerAction, moneyChanges);
    }

    public
    void OnDwellerActionReward(int dwellerRefID, List<QuavaRix.AvatarMoneyChangeBase> moneyChanges)
    {
        uint seqID = NewSeqID();
        // The reward's money logs are grouped with this log by seqID.
        var log = NewEvent(seqID, EventSources.DwellerActionReward);
        log.AddData(EventKeys.DwellerRef, dwellerRefID);
        Commit(log);

        if (moneyChanges != null)
            OnMoneyChanged(seqID, EventSources.DwellerActionReward, moneyChanges);
    }

    public
    void OnDwellerMissionBoxCompleted(int dwellerRefID, long dwellerMissionID)
    {
        uint seqID = NewSeqID();
        // Mission logs record the dweller ref and mission ID only.
        var log = NewEvent(seqID, EventSources.DwellerMissionBoxCompleted);
        log.AddData(EventKeys.DwellerRef, dwellerRefID);
        log.AddData(EventKeys.MissionID, dwellerMissionID);
        Commit(log);
    }

    public
    void OnDwellerMissionClose(int dwellerRefID, long dwellerMissionID)
    {
        uint seqID = NewSeqID();
        var log = NewEvent(seqID, EventSources.DwellerMissionClose);
        log.AddData(EventKeys.DwellerRef, dwellerRefID);
        log.AddData(EventKeys.MissionID, dwellerMissionID);
        Commit(log);
    }

    public
    void OnDwellerOrderSupply(int dwellerGroupRefID, List<BarnChangeBase> barnChanges, List<SiloChangeBase> siloChanges)
    {
        const EventSources source = EventSources.DwellerOrderSupply;
        uint seqID = NewSeqID();

        // No action log is written. The barn and silo writers each get their own WithData
        // template, so both kinds of log carry DwellerGroupRef.
        if (barnChanges != null)
            OnBarnChanged(seqID, source, EventLog.WithData(EventKeys.DwellerGroupRef, dwellerGroupRefID), barnChanges);

        if (siloChanges != null)
            OnSiloChanged(seqID, source, EventLog.WithData(EventKeys.DwellerGroupRef, dwellerGroupRefID), siloChanges);
    }

    public
    void OnDwellerOrderCollect(int dwellerGroupRefID, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.DwellerOrderCollect;
        uint seqID = NewSeqID();

        // The group ref goes into a standalone action log, and the asset logs follow without a
        // template.
        var log = NewEvent(seqID, source);
        log.AddData(EventKeys.DwellerGroupRef, dwellerGroupRefID);
        Commit(log);

        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnTreePickFruit(AssetArgs assetArgs)
    {
        uint seqID = NewSeqID();
        // Asset-only handler: nothing is committed if assetArgs is null or holds no changes.
        OnAssetChanged(seqID, EventSources.TreePickFruit, assetArgs);
    }

    public
    void OnTreeRemove(List<int> treeRefIDs, List<BarnChangeBase> barnChanges)
    {
        const EventSources source = EventSources.TreeRemove;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        // treeRefIDs must be non-null. Each tree ID becomes a set, and the log is committed even
        // when the list is empty.
        foreach (int treeRefID in treeRefIDs)
        {
            int index = log.GetNewSetIndex();
            log.AddData(index, EventKeys.TreeRef, treeRefID);
        }
        Commit(log);

        // Barn changes follow under the TreeRemove source with the same seqID.
        if (barnChanges != null)
            OnBarnChanged(seqID, source, barnChanges);
    }

    public
    void OnLivestockBuy(int livestockRefID, List<QuavaRix.AvatarMoneyChangeBase> moneyChanges)
    {
        uint seqID = NewSeqID();
        var log = NewEvent(seqID, EventSources.LivestockBuy);
        log.AddData(EventKeys.LivestockRef, livestockRefID);
        // Total is the current count of that livestock ref, read from DataManager when logging.
        log.AddData(EventKeys.Total, DataManager.Instance.GetLiveStockCount(livestockRefID));
        Commit(log);

        if (moneyChanges != null)
            OnMoneyChanged(seqID, EventSources.LivestockBuy, moneyChanges);
    }

    public
    void OnLivestockFeed(int ranchRefID, int count, List<BarnChangeBase> barnChanges)
    {
        uint seqID = NewSeqID();
        var log = NewEvent(seqID, EventSources.LivestockFeed);
        log.AddData(EventKeys.RanchRef, ranchRefID);
        // Records the ranch ref and the feed count, then any barn changes.
        log.AddData(EventKeys.Count, count);
        Commit(log);

        if (barnChanges != null)
            OnBarnChanged(seqID, EventSources.LivestockFeed, barnChanges);
    }

    public
    void OnLivestockProductCollect(Dictionary<int, int> livestockQtys, List<BarnChangeBase> barnChanges, List<SiloChangeBase> siloChanges)
    {
        uint seqID = NewSeqID();
        var log = NewEvent(seqID, EventSources.LivestockProductCollect);
        // One set per dictionary pair, holding the livestock ref and its quantity. Dictionary
        // enumeration order is not specified, so set order need not match insertion order.
        foreach (var item in livestockQtys)
        {
            int index = log.GetNewSetIndex();
            log.AddData(index, EventKeys.LivestockRef, item.Key);
            log.AddData(index, EventKeys.Count, item.Value);
        }
        Commit(log);

        // Barn logs come before silo logs, and both share the seqID.
        if (barnChanges != null)
            OnBarnChanged(seqID, EventSources.LivestockProductCollect, barnChanges);

        if (siloChanges != null)
            OnSiloChanged(seqID, EventSources.LivestockProductCollect, siloChanges);
    }

    public
    void OnFactoryCapacityUpgrade(int factoryRefID, List<QuavaRix.AvatarMoneyChangeBase> moneyChanges)
    {
        const EventSources source = EventSources.FactoryCapacityUpgrade;
        uint seqID = NewSeqID();

        // No standalone log is written. The factory ref travels on every money log through the
        // template, and nothing at all is logged when moneyChanges is null.
        if (moneyChanges != null)
            OnMoneyChanged(seqID, source, EventLog.WithData(EventKeys.FactoryRef, factoryRefID), moneyChanges);
    }

    public
    void OnSpecialtyMakerHanderConfirm(int specialtyMakerRefID, long handerID, bool accept, AssetArgs assetArgs = null)
    {
        const EventSources source = EventSources.SpecialtyMakerHanderConfirm;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        log.AddData(EventKeys.SpecialtyMakerRef, specialtyMakerRefID);
        log.AddData(EventKeys.HanderID, handerID);
        // The result is stored as the text "Accept" or "Reject", not as a number.
        log.AddData(EventKeys.Result, accept ? "Accept" : "Reject");
        Commit(log);

        // assetArgs defaults to null, and OnAssetChanged then returns without logging.
        OnAssetChanged(seqID, source,  assetArgs);
    }

    public
    void OnFactoryProductTimeSkip(int factoryRef, AssetArgs assetArgs)
    {
        uint seqID = NewSeqID();
        // The factory ref is attached to each asset log through a template. No action log is
        // written.
        OnAssetChanged(seqID, EventSources.FactoryProductTimeSkip, EventLog.WithData(EventKeys.FactoryRef, factoryRef), assetArgs);
    }

    public
    void OnSpecialtyMakerCollect(int specialtyMakerRefID, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.SpecialtyMakerCollect;
        uint seqID = NewSeqID();

        // This log is never committed itself. It serves only as the template copied into each
        // asset log.
        var log = EventLog.WithData(EventKeys.SpecialtyMakerRef, specialtyMakerRefID);
        OnAssetChanged(seqID, source, log, assetArgs);
    }

    public
    void OnSpecialtyMakerHandCoolTimeSkip(List<QuavaRix.AvatarMoneyChangeBase> moneyChanges)
    {
        const EventSources source = EventSources.SpecialtyMakerHandCoolTimeSkip;
        uint seqID = NewSeqID();

        // Only money logs are written, and none when the list is null.
        if (moneyChanges != null)
            OnMoneyChanged(seqID, source, moneyChanges);
    }

    public
    void OnSpecialtyMakerHand(int specialtyMakerRefID, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.SpecialtyMakerHand;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        // The maker ref is logged, then the asset changes.
        log.AddData(EventKeys.SpecialtyMakerRef, specialtyMakerRefID);
        Commit(log);

        OnAssetChanged(seqID, source,  assetArgs);
    }

    public
    void OnTreeAdd(int treeRef, List<QuavaRix.AvatarMoneyChangeBase> moneyChanges)
    {
        uint seqID = NewSeqID();
        var log = NewEvent(seqID, EventSources.TreeAdd);
        // The tree ref is logged, then any money spent.
        log.AddData(EventKeys.TreeRef, treeRef);
        Commit(log);

        if (moneyChanges != null)
            OnMoneyChanged(seqID, EventSources.TreeAdd, moneyChanges);
    }

    public
    void OnFarmAdd(List<QuavaRix.AvatarMoneyChangeBase> moneyChanges)
    {
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, EventSources.FarmAdd);
        // Total is the farm count from DataManager at call time.
        log.AddData(EventKeys.Total, DataManager.Instance.GetFarmCount());
        Commit(log);

        if (moneyChanges != null)
            OnMoneyChanged(seqID, EventSources.FarmAdd, moneyChanges);
    }

    public
    void OnRanchAdd(int ranchRefID, List<QuavaRix.AvatarMoneyChangeBase> moneyChanges)
    {
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, EventSources.RanchAdd);
        // The ranch ref is logged, then the money changes.
        log.AddData(EventKeys.RanchRef, ranchRefID);
        Commit(log);

        if (moneyChanges != null)
            OnMoneyChanged(seqID, EventSources.RanchAdd, moneyChanges);
    }

    public
    void OnArtifactItemBuy(int artifactRefID, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.ArtifactItemBuy;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        // The artifact ref is logged, then the asset changes.
        log.AddData(EventKeys.ArtifactRef, artifactRefID);
        Commit(log);

        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnFactoryAdd(int factoryRefID, List<QuavaRix.AvatarMoneyChangeBase> moneyChanges)
    {
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, EventSources.FactoryAdd);
        // The factory ref is logged, then the money changes.
        log.AddData(EventKeys.FactoryRef, factoryRefID);
        Commit(log);

        if (moneyChanges != null)
            OnMoneyChanged(seqID, EventSources.FactoryAdd, moneyChanges);
    }

    public
    void OnSiteOpen(int slotNo, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.SiteOpen;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        // The opened slot number is logged, then the asset changes.
        log.AddData(EventKeys.SlotNo, slotNo);
        Commit(log);

        OnAssetChanged(seqID, source, assetArgs);
    }

    /// <summary>
    /// Returns the seqID it used so OnHouseUpgrade can attach its asset logs to the same number.
    /// </summary>
    public
    uint OnHouseConstruct(List<QuavaRix.HouseChangeBase> houseChanges, List<QuavaRix.AvatarMoneyChangeBase> moneyChanges)
    {
        uint seqID = NewSeqID();

        int houseRefID = 0;
        // houseChanges must be non-null. The last entry with a HouseChangeState wins, so with
        // several state entries only the final house ref is logged.
        for (int i = 0; i < houseChanges.Count; ++i)
        {
            var item = houseChanges[i];
            if (item.HouseChangeState != null)
            {
                var state = item.HouseChangeState;
                houseRefID = state.HouseRef;
            }
        }

        // 0 means no state entry was found. The action log is then skipped, but money changes are
        // still logged.
        if (houseRefID != 0)
        {
            var log = NewEvent(seqID, EventSources.HouseConstruct);
            log.AddData(EventKeys.HouseRef, houseRefID);
            Commit(log);
        }

        if (moneyChanges != null)
            OnMoneyChanged(seqID, EventSources.HouseConstruct, moneyChanges);

        return seqID;
    }

    public
    void OnHouseUpgrade(List<QuavaRix.HouseChangeBase> houseChanges, AssetArgs assetArgs)
    {
        // Reuses the construct path with null money. It commits a HouseConstruct log when a state
        // entry exists, then the asset logs under HouseUpgrade with the same seqID.
        uint seqID = OnHouseConstruct(houseChanges, null);
        OnAssetChanged(seqID, EventSources.HouseUpgrade, assetArgs);
    }

    public
    void OnHouseComplete(List<QuavaRix.HouseChangeBase> houseChanges, AssetArgs assetArgs)
    {
        uint seqID = NewSeqID();
        // Only asset logs are written, under HouseComplete.
        OnAssetChanged(seqID, EventSources.HouseComplete, assetArgs);
    }

    public
    void OnHouseCompleteNow(List<QuavaRix.HouseChangeBase> houseChanges, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.HouseCompleteNow;
        uint seqID = NewSeqID();

        // Asset-only handler under HouseCompleteNow.
        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnShopConstruct(List<QuavaRix.ShopChangeBase> shopChanges, AssetArgs assetArgs)
    {
        uint seqID = NewSeqID();

        int shopRefID = 0;
        int shopGrade = 0;
        // ShopChangeAdd is checked before ShopChangeState, and a later matching entry overwrites
        // an earlier one. The grade is read from the Shop blueprint table by ref, so that ref must
        // exist in the table.
        for (int i = 0; i < shopChanges.Count; ++i)
        {
            var item = shopChanges[i];
            if (item.ShopChangeAdd != null)
            {
                shopRefID = item.ShopChangeAdd.ShopRef;
                shopGrade = BlueprintStorage.Instance.Tables.Shop[shopRefID].Grade;
            }
            else if (item.ShopChangeState != null)
            {
                var state = item.ShopChangeState;
                shopRefID = state.ShopRef;
                shopGrade = BlueprintStorage.Instance.Tables.Shop[shopRefID].Grade;
            }
        }

        // Asset logs are written even when no shop ref was found and the action log is skipped.
        var source = EventSources.ShopConstruct;
        if (shopRefID != 0)
        {
            var log = NewEvent(seqID, source);
            log.AddData(EventKeys.ShopRef, shopRefID);
            log.AddData(EventKeys.Grade, shopGrade);
            Commit(log);
        }

        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnAquariumConstruct(List<QuavaRix.AquariumChangeBase> aquariumChanges, AssetArgs assetArgs)
    {
        uint seqID = NewSeqID();

        int aquariumRefID = 0;
        // An add takes the ref from NewAquarium. A state change counts only when the new state is
        // Normal. The last qualifying entry wins.
        for (int i = 0; i < aquariumChanges.Count; ++i)
        {
            var item = aquariumChanges[i];
            if (item.AquariumChangeAdd != null)
            {
                aquariumRefID = item.AquariumChangeAdd.NewAquarium.AquariumRef;
            }
            else if (item.AquariumChangeState != null)
            {
                var state = item.AquariumChangeState;
                if (state.State == QuavaRix.AquariumState.Normal)
                    aquariumRefID = state.AquariumRef;
            }
        }

        var source = EventSources.AquariumConstruct;
        // 0 means no qualifying entry. Only the asset logs are written then.
        if (aquariumRefID != 0)
        {
            var log = NewEvent(seqID, source);
            log.AddData(EventKeys.AquariumRef, aquariumRefID);
            Commit(log);
        }

        OnAssetChanged(seqID, source, assetArgs);
    }

    public 
	void OnSlotBuildingConstruct(List<QuavaRix.SlotBuildingChangeBase> slotBuildingChanges, List<QuavaRix.AvatarMoneyChangeBase> moneyChanges)
	{
		uint seqID = NewSeqID();
		
		int slotBuildingRef = 0;
		// Same rule as aquariums: adds always count, state changes only when they reach Normal,
		// and the last qualifying entry wins.
		for (int i=0; i<slotBuildingChanges.Count; ++i)
		{
			var item = slotBuildingChanges [i];
			if (item.SlotBuildingChangeAdd != null) 
			{
				slotBuildingRef = item.SlotBuildingChangeAdd.SlotBuildingRef;
			} 
			else if (item.SlotBuildingChangeState != null)
			{
				var state = item.SlotBuildingChangeState;
				if (state.State == QuavaRix.SlotBuildingState.Normal)
					slotBuildingRef = state.SlotBuildingRef;
			}
		}

        // The construct log is skipped when no ref qualified. Money is still logged.
        if (slotBuildingRef != 0)
        {
            var log = NewEvent(seqID, EventSources.SlotBuilidngConstruct);
            log.AddData(EventKeys.SlotBuildingRef, slotBuildingRef);
            Commit(log);
        }

        if (moneyChanges != null)
            OnMoneyChanged(seqID, EventSources.SlotBuilidngConstruct, moneyChanges);
	}

    public
    void OnBeautyShopConstruct(List<QuavaRix.BeautyShopChangeBase> beautyShopChanges, List<QuavaRix.AvatarMoneyChangeBase> moneyChanges)
    {
        uint seqID = NewSeqID();

        int beautyShopRefID = 0;
        int beautyShopGrade = 0;
        // Only state changes reaching Normal count here. Add entries are not considered. The grade
        // comes from the BeautyShop blueprint table.
        for (int i = 0; i < beautyShopChanges.Count; ++i)
        {
            var item = beautyShopChanges[i];
            if (item.BeautyShopChangeState != null)
            {
                var state = item.BeautyShopChangeState;
                if (state.State == QuavaRix.BeautyShopState.Normal)
                {
                    beautyShopRefID = state.BeautyShopRef;
                    beautyShopGrade = BlueprintStorage.Instance.Tables.BeautyShop[beautyShopRefID].Grade;
                }
            }
        }

        if (beautyShopRefID != 0)
        {
            var log = NewEvent(seqID, EventSources.BeautyShopConstruct);
            log.AddData(EventKeys.BeautyShopRef, beautyShopRefID);
            log.AddData(EventKeys.Grade, beautyShopGrade);
            Commit(log);
        }

        if (moneyChanges != null)
            OnMoneyChanged(seqID, EventSources.BeautyShopConstruct, moneyChanges);
    }

    public
    void OnStorageCapacityUpgrade(int warehouseRefID, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.StorageCapacityUpgrade;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        // The warehouse ref is logged, then the asset changes.
        log.AddData(EventKeys.WarehouseRef, warehouseRefID);
        Commit(log);

        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnFarmRemove()
    {
        uint seqID = NewSeqID();
        // Single-log removal handlers. Each records only the removed ref, or nothing beyond its
        // type for farms.
        var log = NewEvent(seqID, EventSources.FarmRemove);
        Commit(log);
    }

    public
    void OnRanchRemove(int ranchRefID)
    {
        uint seqID = NewSeqID();
        var log = NewEvent(seqID, EventSources.RanchRemove);
        log.AddData(EventKeys.RanchRef, ranchRefID);
        Commit(log);
    }

    public
    void OnFactoryRemove(int factoryRefID)
    {
        uint seqID = NewSeqID();
        var log = NewEvent(seqID, EventSources.FactoryRemove);
        log.AddData(EventKeys.FactoryRef, factoryRefID);
        Commit(log);
    }

    public
    void OnRoadShopItemBuy(long townID, int stuffRefID, int count, int totalPrice, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.RoadShopItemBuy;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        // Records the town, item, count and total price, then the asset changes.
        log.AddData(EventKeys.TownID, townID);
        log.AddData(EventKeys.StuffRef, stuffRefID);
        log.AddData(EventKeys.Count, count);
        log.AddData(EventKeys.TotalPrice, totalPrice);
        Commit(log);

        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnRoadShopItemBuyTrade(long townID, int stuffRefID, int count, int tradeRefID, int tradeCount, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.RoadShopItemBuyTrade;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        log.AddData(EventKeys.TownID, townID);

        // Two sets describe the trade: the item received with a positive count, and the item given
        // with a negated count. Count 3 and tradeCount 2 give sets {StuffRef, 3} and {tradeRef,
        // -2}.
        int i = log.GetNewSetIndex();
        log.AddData(i, EventKeys.StuffRef, stuffRefID);
        log.AddData(i, EventKeys.Count, count);

        i = log.GetNewSetIndex();
        log.AddData(i, EventKeys.StuffRef, tradeRefID);
        log.AddData(i, EventKeys.Count, -tradeCount);
        Commit(log);

        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnEquipmentItemBuy(AssetArgs assetArgs)
    {
        const EventSources source = EventSources.EquipmentItemBuy;
        uint seqID = NewSeqID();
        // Asset-only handlers for equipment and furniture buys.
        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnFurnitureItemBuy(AssetArgs assetArgs)
    {
        const EventSources source = EventSources.FurnitureItemBuy;
        uint seqID = NewSeqID();
        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnNpcTownRoadShopItemBuy(int slotNo, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.NpcTownRoadShopItemBuy;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        // The slot number is logged, then the asset changes.
        log.AddData(EventKeys.SlotNo, slotNo);
        Commit(log);

        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnFriendShopItemBuy(AssetArgs assetArgs)
    {
        const EventSources source = EventSources.FriendShopItemBuy;
        uint seqID = NewSeqID();
        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnFriendShopItemGift(long friendID, string message, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.FriendShopItemGift;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        // The friend's ID goes under AvatarID, alongside the gift message.
        log.AddData(EventKeys.AvatarID, friendID);
        log.AddData(EventKeys.Message, message);
        Commit(log);

        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnShopClothItemBuy(long townID, int equipmentRefID, int grade, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.ShopClothItemBuy;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        // Records the town, equipment ref and grade, then the asset changes.
        log.AddData(EventKeys.TownID, townID);
        log.AddData(EventKeys.EquipmentRef, equipmentRefID);
        log.AddData(EventKeys.Grade, grade);
        Commit(log);

        OnAssetChanged(seqID, source, assetArgs);
    }

    public
        void OnShopFurnitureItemBuy(long townID, int furnitureRefID, int grade, AssetArgs assetArgs)
        {
            const EventSources source = EventSources.ShopFurnitureItemBuy;
            uint seqID = NewSeqID();

            // Same shape as the cloth buy, with FurnitureRef as the item key.
            var log = NewEvent(seqID, source);
            log.AddData(EventKeys.TownID, townID);
            log.AddData(EventKeys.FurnitureRef, furnitureRefID);
            log.AddData(EventKeys.Grade, grade);
            Commit(log);

            OnAssetChanged(seqID, source, assetArgs);
        }

    public
    void OnShopItemRewardCollect(long buildingID, List<QuavaRix.AvatarMoneyChangeBase> moneyChanges)
    {
        const EventSources source = EventSources.ShopItemRewardCollect;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        // Looks up the shop building by ID and type. If it isn't found or isn't a ShopData, the
        // action log is skipped, but money is still logged.
        var shop = DataManager.Instance.GetBuilding(new InstanceID(IdentifierType.Shop, buildingID)) as ShopData;
        if (shop != null)
        {
            log.AddData(EventKeys.ShopRef, shop.ShopRef.ID);
            Commit(log);
        }

        if (moneyChanges != null)
            OnMoneyChanged(seqID, source, moneyChanges);
    }

    public
    void OnRoadShopItemSell(int stuffRefID, int count, int totalPrice, int slotNo, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.RoadShopItemSell;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        // Records item, count, total price and slot, then the asset changes.
        log.AddData(EventKeys.StuffRef, stuffRefID);
        log.AddData(EventKeys.Count, count);
        log.AddData(EventKeys.TotalPrice, totalPrice);
        log.AddData(EventKeys.SlotNo, slotNo);
        Commit(log);

        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnRoadShopItemSellTrade(int stuffRefID, int count, long traderID, int tradeRefID, int tradeCount, int slotNo, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.RoadShopItemSellTrade;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        log.AddData(EventKeys.SlotNo, slotNo);

        // Each side of the trade is a set with its own TraderID. The first names the local avatar
        // and the item it gives, the second names the other trader and their item. Neither count
        // is negated here, unlike OnRoadShopItemBuyTrade.
        int i = log.GetNewSetIndex();
        log.AddData(i, EventKeys.TraderID, DataManager.Instance.GetMyAvatarID());
        log.AddData(i, EventKeys.StuffRef, stuffRefID);
        log.AddData(i, EventKeys.Count, count);

        i = log.GetNewSetIndex();
        log.AddData(i, EventKeys.TraderID, traderID);
        log.AddData(i, EventKeys.StuffRef, tradeRefID);
        log.AddData(i, EventKeys.Count, tradeCount);

        Commit(log);

        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnRoadShopNoticeModify(string message)
    {
        uint seqID = NewSeqID();
        // The notice text is stored under the Message key.
        var log = NewEvent(seqID, EventSources.RoadShopNoticeModify);
        log.AddData(EventKeys.Message, message);
        Commit(log);
    }
    public
    void OnRoadShopItemIncomeCollect(int stuffRefID, int count, int totalPrice, int slotNo, long buyerID, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.RoadShopItemIncomeCollect;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        // The buyer's ID is stored under AvatarID. Asset logs follow only when assetArgs is given.
        log.AddData(EventKeys.StuffRef, stuffRefID);
        log.AddData(EventKeys.Count, count);
        log.AddData(EventKeys.TotalPrice, totalPrice);
        log.AddData(EventKeys.SlotNo, slotNo);
        log.AddData(EventKeys.AvatarID, buyerID);
        Commit(log);

        if (assetArgs != null)
            OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnRoadShopItemTradeCollect(int stuffRefID, int count, int slotNo, long traderID, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.RoadShopItemTradeCollect;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        // The trader's ID goes under AvatarID, then the optional asset changes.
        log.AddData(EventKeys.StuffRef, stuffRefID);
        log.AddData(EventKeys.Count, count);
        log.AddData(EventKeys.SlotNo, slotNo);
        log.AddData(EventKeys.AvatarID, traderID);
        Commit(log);

        if (assetArgs != null)
            OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnRoadShopCapacityIncrease(int capacity, List<QuavaRix.AvatarMoneyChangeBase> moneyChanges)
    {
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, EventSources.RoadShopCapacityIncrease);
        // The new capacity is logged, then the money changes.
        log.AddData(EventKeys.Capacity, capacity);
        Commit(log);

        if (moneyChanges != null)
            OnMoneyChanged(seqID, EventSources.RoadShopCapacityIncrease, moneyChanges);
    }

    public
    void OnRoadShopItemRemove(AssetArgs assetArgs)
    {
        const EventSources source = EventSources.RoadShopItemRemove;
        uint seqID = NewSeqID();
        // Asset-only handlers for removing road shop items and trade listings.
        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnRoadShopItemTradeRemove(AssetArgs assetArgs)
    {
        const EventSources source = EventSources.RoadShopItemTradeRemove;
        uint seqID = NewSeqID();
        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnLetterAdd(long townID, string message)
    {
        uint seqID = NewSeqID();
        // The letter text is stored under Msg, not Message.
        var log = NewEvent(seqID, EventSources.LetterAdd);
        log.AddData(EventKeys.TownID, townID);
        log.AddData(EventKeys.Msg, message);
        Commit(log);
    }

    public
    void OnPackageAdd(long townID, List<QuavaRix.PackageChangeBase> packageChanges, string message, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.PackageAdd;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);

        long packageID = 0;
        if (packageChanges != null) 
        {
            // Uses the first entry with a PackageChangeAdd. PackageID stays 0 when the list is
            // null or has no add entry, and it is written either way.
            var item = packageChanges.Find( a => a.PackageChangeAdd != null);

            if(item != null)
                packageID = item.PackageChangeAdd.NewPackage.PackageNo;
        }

        log.AddData(EventKeys.TownID, townID);
        log.AddData(EventKeys.PackageID, packageID);
        log.AddData(EventKeys.Msg, message);
        Commit(log);

        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnPackageCollect(int packageID, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.PackageCollect;
        uint seqID = NewSeqID();
		// No action log is written. The package ID reaches each asset log through a template.
		OnAssetChanged(seqID, source, EventLog.WithData(EventKeys.PackageID, packageID), assetArgs);
    }

    public
    void OnPackageRemove(int packageID)
    {
        const EventSources source = EventSources.PackageRemove;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        // Single-log handler recording the removed package ID.
        log.AddData(EventKeys.PackageID, packageID);
        Commit(log);
    }

    public
    void OnChatOneToOne(long townID, string message, long avatarID)
    {
        uint seqID = NewSeqID();
        // Chat handlers store the text under Msg, plus town and partner IDs where given.
        var log = NewEvent(seqID, EventSources.ChatOneToOne);
        log.AddData(EventKeys.TownID, townID);
        log.AddData(EventKeys.Msg, message);
        log.AddData(EventKeys.AvatarID, avatarID);
        Commit(log);
    }

    public
    void OnChatTown(long townID, string message)
    {
        uint seqID = NewSeqID();
        var log = NewEvent(seqID, EventSources.ChatTown);
        log.AddData(EventKeys.TownID, townID);
        log.AddData(EventKeys.Msg, message);
        Commit(log);
    }

    public
    void OnChatChannel(string message)
    {
        uint seqID = NewSeqID();
        var log = NewEvent(seqID, EventSources.ChatChannel);
        log.AddData(EventKeys.Msg, message);
        Commit(log);
    }

    public
    void OnChatMegaphone(AssetArgs assetArgs)
    {
        const EventSources source = EventSources.ChatMegaphone;
        uint seqID = NewSeqID();

        // Megaphone handlers log only the asset changes, such as an item spent.
        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnChatSpecialMegaphone(AssetArgs assetArgs)
    {
        const EventSources source = EventSources.ChatSpecialMegaphone;
        uint seqID = NewSeqID();

        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnBoardOrderItemCollect(int slotNo, List<QuavaRix.MaterialItem> materials, List<QuavaRix.AvatarLevelChangeBase> levelChanges, List<QuavaRix.AvatarMoneyChangeBase> moneyChanges)
    {
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, EventSources.BoardOrderItemCollect);
        log.AddData(EventKeys.SlotNo, slotNo);

        // Each material is written under a set index equal to its position in the list, rather
        // than one taken from GetNewSetIndex.
        if (materials != null)
        {
            for (int i = 0; i < materials.Count; ++i)
            {
                var item = materials[i];
                log.AddData(i, EventKeys.StuffRef, item.ItemRef);
                log.AddData(i, EventKeys.Count, (int)item.Count);
            }
        }

        Commit(log);

        // Exp logs come before money logs, and both share the seqID.
        if (levelChanges != null)
            OnExpChanged(seqID, EventSources.BoardOrderItemCollect, levelChanges);

        if (moneyChanges != null)
            OnMoneyChanged(seqID, EventSources.BoardOrderItemCollect, moneyChanges);
    }

    public
    void OnRaftClose(RaftData raftData, bool autoClose, AssetArgs assetArgs)
    {
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, EventSources.RaftClose);
        // The auto-close flag is stored as 1 or 0.
        log.AddData(EventKeys.Auto, autoClose ? 1 : 0);
        var boxes = raftData.Boxes;
        for (int i = 0; i < boxes.Count; ++i)
        {
            var box = boxes[i];
            int supplyCount = 0;
            log.AddData(i, EventKeys.Count, supplyCount);
        }
        Commit(log);
        // The asset logs follow under RaftClose with the same seqID.
        OnAssetChanged(seqID, EventSources.RaftClose, assetArgs);
    }

    public
    void OnRaftBoxSupply(int stuffRefID, int count, int boxNo, AssetArgs assetArgs)
    {
        // This handler logs under the RaftCellSupply source, not one named after boxes.
        const EventSources source = EventSources.RaftCellSupply;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        log.AddData(EventKeys.StuffRef, stuffRefID);
        log.AddData(EventKeys.Count, count);
        log.AddData(EventKeys.BoxNo, boxNo);
        Commit(log);

        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnRaftCellNeedHelp(int stuffRefID, int count, int boxNo)
    {
        uint seqID = NewSeqID();

        // Single-log handler. No assets change when asking for help.
        var log = NewEvent(seqID, EventSources.RaftCellNeedHelp);
        log.AddData(EventKeys.StuffRef, stuffRefID);
        log.AddData(EventKeys.Count, count);
        log.AddData(EventKeys.BoxNo, boxNo);
        Commit(log);
    }

    public
    void OnDwellerMissionBoxSupply(long dwellerMissionID, int boxNo, int stuffRefID, int count, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.DwellerMissionBoxSupply;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        // Records mission, box, item and count, then the asset changes.
        log.AddData(EventKeys.MissionID, dwellerMissionID);
        log.AddData(EventKeys.BoxNo, boxNo);
        log.AddData(EventKeys.StuffRef, stuffRefID);
        log.AddData(EventKeys.Count, count);
        Commit(log);

        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnBoardOrderItemSkipCoolTime(int slotNo, List<QuavaRix.AvatarMoneyChangeBase> moneyChanges)
    {
        const EventSources source = EventSources.BoardOrderItemSkipCoolTime;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        // The slot number is logged, then the money spent to skip the cooldown.
        log.AddData(EventKeys.SlotNo, slotNo);
        Commit(log);

        if (moneyChanges != null)
            OnMoneyChanged(seqID, source, moneyChanges);
    }


    public
    void OnMainQuestChanged(int questRefID, QuavaRix.MainQuestState state, int cond1, int cond2, int cond3)
    {
        uint seqID = NewSeqID();
        var log = NewEvent(seqID, EventSources.MainQuestChanged);
        log.AddData(EventKeys.QuestRef, questRefID);
        // The quest state is stored as its enum name, and the three condition values are stored as
        // passed.
        log.AddData(EventKeys.State, state.ToString());
        log.AddData(EventKeys.Cond1, cond1);
        log.AddData(EventKeys.Cond2, cond2);
        log.AddData(EventKeys.Cond3, cond3);
        Commit(log);
    }

    public
    void OnEventQuestChanged(int questRefID, EventQuestState state, int cond1, int cond2)
    {
        uint seqID = NewSeqID();
        var log = NewEvent(seqID, EventSources.EventQuestChanged);
        log.AddData(EventKeys.QuestRef, questRefID);
        // Event quests record two condition values instead of three.
        log.AddData(EventKeys.State, state.ToString());
        log.AddData(EventKeys.Cond1, cond1);
        log.AddData(EventKeys.Cond2, cond2);
        Commit(log);
    }

    public
    void OnEventQuestRemoved(int questRefID, EventQuestState state, int cond1, int cond2)
    {
        var seqID = NewSeqID();
        var log = NewEvent(seqID, EventSources.EventQuestRemoved);
        // Same fields as OnEventQuestChanged but under the EventQuestRemoved source.
        log.AddData(EventKeys.QuestRef, questRefID);
        log.AddData(EventKeys.State, state.ToString());
        log.AddData(EventKeys.Cond1, cond1);
        log.AddData(EventKeys.Cond2, cond2);
        Commit(log);
    }

    public
    void OnAnimalKick(int slotNo, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.AnimalKick;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        // The slot number is logged, then the asset changes.
        log.AddData(EventKeys.SlotNo, slotNo);
        Commit(log);

        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnBingoBoxCompleted(int boxNo, QuavaRix.Blueprint.BingoAction action, int goalValue)
    {
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, EventSources.BingoBoxCompleted);
        log.AddData(EventKeys.BoxNo, boxNo);
        // The bingo action is stored as its enum name, and the goal value goes under Count.
        log.AddData(EventKeys.BingoAction, action.ToString());
        log.AddData(EventKeys.Count, goalValue);
        Commit(log);
    }

    public
    void OnBingoBoxCollect(int boxNo, QuavaRix.Blueprint.BingoAction action, int goalValue, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.BingoBoxCollect;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        // Same fields as OnBingoBoxCompleted, followed by the reward's asset changes.
        log.AddData(EventKeys.BoxNo, boxNo);
        log.AddData(EventKeys.BingoAction, action.ToString());
        log.AddData(EventKeys.Count, goalValue);
        Commit(log);

        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnBingoLineCollect(int lineNo, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.BingoLineCollect;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        // The line number is logged, then the asset changes.
        log.AddData(EventKeys.LineNo, lineNo);
        Commit(log);

        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnDecoItemAdd(int furnitureRefID, AssetArgs assetArgs)
    {
        uint seqID = NewSeqID();
        // Asset-only: the furniture ref parameter is not written to any log.
        OnAssetChanged(seqID, EventSources.DecoItemAdd, assetArgs);
    }

    public
    void OnDecoItemRemove(int furnitureRefID, AssetArgs assetArgs)
    {
        uint seqID = NewSeqID();
        OnAssetChanged(seqID, EventSources.DecoItemRemove, assetArgs);
    }

    public
    void OnFieldDecoRemoveAll()
    {
        uint seqID = NewSeqID();
        // Single-log handler with no data fields.
        var log = NewEvent(seqID, EventSources.FieldDecoRemoveAll);
        Commit(log);
    }

    public
		void OnFieldDecoRemoveByRef(int artifactRef, AssetArgs assetArgs)
    {
		const EventSources source = EventSources.FieldDecoRemoveByRef;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        // The artifact ref is logged, then the asset changes.
        log.AddData(EventKeys.ArtifactRef, artifactRef);
        Commit(log);

        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnSpecialtyMakerAdd(int specialtyMakerRefID, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.SpecialtyMakerAdd;
        uint seqID = NewSeqID();
        // No action log. The maker ref is attached to each asset log through a template.
        OnAssetChanged(seqID, source, EventLog.WithData(EventKeys.SpecialtyMakerRef, specialtyMakerRefID), assetArgs);
    }

    public
    void OnSpecialtyMakerRemove(int specialtyMakerRefID, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.SpecialtyMakerRemove;
        uint seqID = NewSeqID();
        OnAssetChanged(seqID, source, EventLog.WithData(EventKeys.SpecialtyMakerRef, specialtyMakerRefID), assetArgs);
    }

    public
    void OnFieldPointSnapshot()
    {
        const EventSources source = EventSources.FieldPointSnapshot;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        // Total is the current field point of the player's town, read at call time.
        log.AddData(EventKeys.Total, DataManager.Instance.GetMyTown().FieldPoint);
        Commit(log);
    }

    public
    void OnInteriorPointSnapshot()
    {
        const EventSources source = EventSources.InteriorPointSnapshot;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        var house = DataManager.Instance.GetMyHouse();
        // InteriorPoint is logged as 0 when the player has no house.
        log.AddData(EventKeys.Total, house == null ? 0 : house.InteriorPoint);
        Commit(log);
    }

    public
    void OnFieldDecoAdd(int artifactRefID, AssetArgs assetArgs)
    {
        uint seqID = NewSeqID();
        // Asset-only handlers for placing and removing field decorations.
        OnAssetChanged(seqID, EventSources.FieldDecoAdd, assetArgs);
    }

    public
    void OnFieldDecoRemove(int artifactRefID, AssetArgs assetArgs)
    {
        uint seqID = NewSeqID();
        OnAssetChanged(seqID, EventSources.FieldDecoRemove, assetArgs);
    }

    public
    void OnNamePlateTextChange(int artifactRefID, string message)
    {
        const EventSources source = EventSources.NamePlateTextChange;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        // Records the nameplate's artifact ref and its new text.
        log.AddData(EventKeys.ArtifactRef, artifactRefID);
        log.AddData(EventKeys.Message, message);
        Commit(log);
    }

    public
    void OnAvatarCreate(Gender gender, int hairRefID, int hairColorRefID, int faceRefID, int skinColorRefID, int clothRefID, bool random)
    {
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, EventSources.AvatarCreate);
        // Gender is stored as 0 for Male and 1 for any other value.
        log.AddData(EventKeys.Gender, gender == QuavaRix.Blueprint.Gender.Male ? 0 : 1);
        log.AddData(EventKeys.HairRef, hairRefID);
        log.AddData(EventKeys.HairColorRef, hairColorRefID);
        log.AddData(EventKeys.FaceRef, faceRefID);
        log.AddData(EventKeys.SkinColorRef, skinColorRefID);
        // The random flag is stored as 1 or 0.
        log.AddData(EventKeys.Random, random ? 1 : 0);
        Commit(log);
    }

    public
    void OnOutfitBeautyReplace(int hairRefID, int hairColorRefID, int faceRefID, int skinColorRefID, List<QuavaRix.AvatarMoneyChangeBase> moneyChanges)
    {
        const EventSources source = EventSources.OutfitBeautyReplace;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        // Records the new appearance refs, then any money spent.
        log.AddData(EventKeys.HairRef, hairRefID);
        log.AddData(EventKeys.HairColorRef, hairColorRefID);
        log.AddData(EventKeys.FaceRef, faceRefID);
        log.AddData(EventKeys.SkinColorRef, skinColorRefID);
        Commit(log);

        if (moneyChanges != null)
            OnMoneyChanged(seqID, source, moneyChanges);
    }

    public
    void OnAdvertRewardCollect(int advertRefID, bool result, AssetArgs assetArgs = null)
    {
        const EventSources source = EventSources.AdvertRewardCollect;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        log.AddData(EventKeys.AdvertRef, advertRefID);
        // The result is stored as 1 or 0. assetArgs defaults to null, so by default no asset logs
        // follow.
        log.AddData(EventKeys.Result, result ? 1 : 0);
        Commit(log);

        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnGachaPick(AssetArgs assetArgs, List<QuavaRix.MailChangeBase> mailChanges)
    {
        const EventSources source = EventSources.GachaPick;
        uint seqID = NewSeqID();

        // Asset logs are written first, then mail logs, all under one seqID.
        OnAssetChanged(seqID, source, assetArgs);

        if (mailChanges != null)
            OnMailChanged(seqID, source, mailChanges);
    }

    public
    void OnLevelChanged(int level, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.LevelChanged;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        // The new level is logged, then the asset changes.
        log.AddData(EventKeys.Level, level);
        Commit(log);

        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnAchievementRewardCollect(int achievementRefID, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.AchievementRewardCollect;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        // The achievement ref is logged, then the reward's asset changes.
        log.AddData(EventKeys.AchievementRef, achievementRefID);
        Commit(log);

        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnAttendanceBasicAttend(AssetArgs assetArgs)
    {
        uint seqID = NewSeqID();
        // The attendance handlers are asset-only. Each differs only in its source type.
        OnAssetChanged(seqID, EventSources.AttendanceBasicAttend, assetArgs);
    }

    public
    void OnAttendanceBasicExtraAttend(AssetArgs assetArgs)
    {
        uint seqID = NewSeqID();
        OnAssetChanged(seqID, EventSources.AttendanceBasicExtraAttend, assetArgs);
    }

    public
    void OnAttendanceEventAttend(AssetArgs assetArgs)
    {
        uint seqID = NewSeqID();
        OnAssetChanged(seqID, EventSources.AttendanceEventAttend, assetArgs);
    }

    public
    void OnAttendanceEventReward(AssetArgs assetArgs)
    {
        uint seqID = NewSeqID();
        OnAssetChanged(seqID, EventSources.AttendanceEventReward, assetArgs);
    }

    public
    void OnAttendanceComebackEventReward(AssetArgs assetArgs)
    {
        uint seqID = NewSeqID();
        OnAssetChanged(seqID, EventSources.AttendanceComebackEventReward, assetArgs);
    }

    public
    void OnAttendanceComebackEventAttend(AssetArgs assetArgs)
    {
        uint seqID = NewSeqID();
        OnAssetChanged(seqID, EventSources.AttendanceComebackEventAttend, assetArgs);
    }
    public
    void OnMoneyAccumulationEventRewardCollect(int eventID, QuavaRix.Blueprint.MoneyAccumulationEventCategory category, QuavaRix.Blueprint.MoneyAccumulationEventPeriod period, short stepNo, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.MoneyAccumulationEventRewardCollect;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        // Category and period are stored as enum names, and the step is widened to int.
        log.AddData(EventKeys.MoneyAccumulationEventRef, eventID);
        log.AddData(EventKeys.Category, category.ToString());
        log.AddData(EventKeys.Period, period.ToString());
        log.AddData(EventKeys.Step, (int)stepNo);
        Commit(log);

        OnAssetChanged(seqID, source,  assetArgs);
    }

    public
    void OnTicketShopBuy(AssetArgs assetArgs)
    {
        uint seqID = NewSeqID();
        // Asset-only handlers for ticket and rose ticket trades.
        OnAssetChanged(seqID, EventSources.TicketShopBuy, assetArgs);
    }

    public
    void OnRoseTicketBuy(AssetArgs assetArgs)
    {
        const EventSources source = EventSources.RoseTicketBuy;
        uint seqID = NewSeqID();
        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnRoseTicketSell(AssetArgs assetArgs)
    {
        const EventSources source = EventSources.RoseTicketSell;
        uint seqID = NewSeqID();
        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnPosyAdd(long townID, List<QuavaRix.PosyChangeBase> posyChanges, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.PosyAdd;
        uint seqID = NewSeqID();

        // Uses the first PosyChangeAdd entry. posyNO stays 0 when none exists. The template chains
        // a second AddData onto WithData, so every asset log carries both TownID and PosyID.
        int posyNO = 0;
        if (posyChanges != null)
        {
            var item = posyChanges.Find(a => a.PosyChangeAdd != null);

            if (item != null)
                posyNO = item.PosyChangeAdd.PosyNo;
        }

        OnAssetChanged(seqID, source, EventLog.WithData(EventKeys.TownID, townID).AddData(EventKeys.PosyID, posyNO), assetArgs);
    }

    public
    void OnPosyCollect(long senderID, long posyID, List<QuavaRix.TicketChangeBase> ticketChanges)
    {
        const EventSources source = EventSources.PosyCollect;
        uint seqID = NewSeqID();

        // Only ticket logs are written, each carrying the sender and posy IDs. Nothing is logged
        // when ticketChanges is null.
        if (ticketChanges != null)
            OnTicketChanged(seqID, source, EventLog.WithData(EventKeys.SenderID, senderID).AddData(EventKeys.PosyID, posyID), ticketChanges);
    }

    public
    void OnFashionContestJoin(int fashionContestRefID, string message, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.FashionContestJoin;
        uint seqID = NewSeqID();

        // Built directly with the constructor, which matches NewEvent.
        EventLog log = new EventLog(seqID, source);
        log.AddData(EventKeys.FashionContestRef, fashionContestRefID);
        log.AddData(EventKeys.Message, message);
        Commit(log);

        OnAssetChanged(seqID, source,  assetArgs);
    }

    public
    void OnFashionContestRoundClose(int fashionContestRefID, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.FashionContestRoundClose;
        uint seqID = NewSeqID();
        // No action log. The contest ref reaches the asset logs through a template.
        OnAssetChanged(seqID, source, EventLog.WithData(EventKeys.FashionContestRef, fashionContestRefID), assetArgs);
    }

    public
    void OnFashionContestSocialPromote(int fashionContestRefID)
    {
        const EventSources source = EventSources.FashionContestSocialPromote;
        uint seqID = NewSeqID();

        // Single-log handler recording only the contest ref.
        EventLog log = new EventLog(seqID, source);
        log.AddData(EventKeys.FashionContestRef, fashionContestRefID);
        Commit(log);
    }

    /// <summary>
    /// Marks an action log as a first payment. FirstPaid is set to "True" only when some entry has
    /// a state whose PaymentFirst is true. Otherwise the key is left out, not set to false.
    /// </summary>
    private
    void AddPaymentFirst(EventLog actionLog, List<QuavaRix.PaymentFirstEventChangeBase> paymentFirstChanges)
    {
        if( paymentFirstChanges != null)
        {
            // Checks the state for null before reading its flag. Find stops at the first match.
            var first = paymentFirstChanges.Find(a => a.PaymentFirstEventChangeState != null && a.PaymentFirstEventChangeState.PaymentFirst);
            
            if (first != null)
                actionLog.AddData( EventKeys.FirstPaid, "True");
        }
    }

    public
    void OnMoneyPaymentCollect(int saleItemRef, QuavaRix.SaleItemPaymentResult result, QuavaRix.PaymentInfo payment, List<QuavaRix.PaymentFirstEventChangeBase> paymentFirstChanges, AssetArgs assetArgs, List<QuavaRix.MailChangeBase> mailChanges)
    {
        const EventSources source = EventSources.MoneyPaymentCollect;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        // payment must be non-null, since several of its fields are read without checks.
        log.AddData(EventKeys.Result, result.ToString());
        log.AddData(EventKeys.SaleItemRef, saleItemRef);
        log.AddData(EventKeys.PaymentRef, payment.PaymentRef);

        // The Payment blueprint is indexed by PaymentRef, and ProductID comes from that entry's
        // GoogleProductCode field.
        QuavaRix.Blueprint.Payment payBP = BlueprintStorage.Instance.Tables.Payment[payment.PaymentRef];
        log.AddData(EventKeys.ProductID, payBP.GoogleProductCode);
        log.AddData(EventKeys.MarketCode, payment.MarketCode);
        log.AddData(EventKeys.OrderID, payment.OrderId);
        log.AddData(EventKeys.ReceiptData, payment.ReceiptData);
        log.AddData(EventKeys.Signature, payment.Signature);
        
        // FirstPaid is added before Commit, so it appears in the payment log itself.
        AddPaymentFirst( log, paymentFirstChanges);
        Commit(log);

        // The asset logs and then the mail logs follow under the same seqID.
        OnAssetChanged(seqID, source, assetArgs);

        if (mailChanges != null)
            OnMailChanged(seqID, source, mailChanges);
    }

    public
    void OnSpecialItemEventBuy(int slotNo, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.SpecialItemEventBuy;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        // The slot number is logged, then the asset changes.
        log.AddData(EventKeys.SlotNo, slotNo);
        Commit(log);

        OnAssetChanged(seqID, source,  assetArgs);
    }

    public
    void OnGoalItemEventBuy(int SaleItemRefID, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.GoalItemEventBuy;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        // The sale item ref is logged, then the asset changes.
        log.AddData(EventKeys.SaleItemRef, SaleItemRefID);
        Commit(log);

        OnAssetChanged(seqID, source,  assetArgs);
    }

    public
    void OnGoalItemEventRewardCollect(int SaleItemRefID, int step, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.GoalItemEventRewardCollect;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        log.AddData(EventKeys.SaleItemRef, SaleItemRefID);
        // Reward collection adds the step reached to the sale item ref.
        log.AddData(EventKeys.Step, step);
        Commit(log);

        OnAssetChanged(seqID, source,  assetArgs);
    }

    public
    void OnChanceShopOpen(int SaleItemRefID)
    {
        const EventSources source = EventSources.ChanceShopOpen;
        uint seqID = NewSeqID();
        var log = NewEvent(seqID, source);
        // Opening the shop logs only the sale item ref, with no asset changes.
        log.AddData(EventKeys.SaleItemRef, SaleItemRefID);
        Commit(log);
    }

    public
    void OnChanceShopBuy(int SaleItemRefID, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.ChanceShopBuy;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        log.AddData(EventKeys.SaleItemRef, SaleItemRefID);
        Commit(log);

        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnGoalAchieveEventRewardCollect(int goalAchieveEventRefID, int step, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.GoalAchieveEventRewardCollect;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        // The event ref and step are logged, then the asset changes.
        log.AddData(EventKeys.GoalAchieveEventRef, goalAchieveEventRefID);
        log.AddData(EventKeys.Step, step);
        Commit(log);

        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnTicketItemBuyNow(AssetArgs assetArgs)
    {
        const EventSources source = EventSources.TicketItemBuyNow;
        uint seqID = NewSeqID();
        // Asset-only handlers for instant buys, random boxes and reading mail.
        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnRandomBoxOpenCollect(AssetArgs assetArgs)
    {
        const EventSources source = EventSources.RandomBoxOpenCollect;
        uint seqID = NewSeqID();
        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnMailRead(AssetArgs assetArgs)
    {
        const EventSources source = EventSources.MailRead;
        uint seqID = NewSeqID();
        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnGiftRead(long giftID, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.GiftRead;
        uint seqID = NewSeqID();
        // The gift ID reaches each asset log through a template.
        OnAssetChanged(seqID, source, EventLog.WithData(EventKeys.GiftID, giftID), assetArgs);
    }

    public
    void OnBoardOrderItemSupply(int slotNo, AssetArgs assetArgs)
    {
        const EventSources source = EventSources.BoardOrderItemSupply;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        // The slot number is logged, then the asset changes.
        log.AddData(EventKeys.SlotNo, slotNo);
        Commit(log);

        OnAssetChanged(seqID, source,  assetArgs);
    }

    public
    void OnSiloItemBuyNow(AssetArgs assetArgs)
    {
        uint seqID = NewSeqID();
        // Asset-only handlers for buying storage items outright.
        OnAssetChanged(seqID, EventSources.SiloItemBuyNow, assetArgs);
    }

    public
    void OnBarnItemBuyNow(AssetArgs assetArgs)
    {
        uint seqID = NewSeqID();
        OnAssetChanged(seqID, EventSources.BarnItemBuyNow, assetArgs);
    }

    public
		void OnMainQuestClose(AssetArgs assetArgs)
    {
        uint seqID = NewSeqID();
		// The quest close and NPC order handlers are all asset-only.
		OnAssetChanged(seqID, EventSources.MainQuestClose, assetArgs);
    }

    public
		void OnEventQuestClose(AssetArgs assetArgs)
    {
        uint seqID = NewSeqID();
		OnAssetChanged(seqID, EventSources.EventQuestClose, assetArgs);
    }

    public
		void OnMainQuestFixedNpcOrderSupply(AssetArgs assetArgs)
    {
        const EventSources source = EventSources.MainQuestFixedNpcOrderSupply;
        uint seqID = NewSeqID();

		OnAssetChanged(seqID, source, assetArgs);
    }

    public
		void OnEventQuestNpcOrderSupply(AssetArgs assetArgs)
    {
        const EventSources source = EventSources.EventQuestNpcOrderSupply;
        uint seqID = NewSeqID();

		OnAssetChanged(seqID, source, assetArgs);
    }

    public
		void OnEventQuestFixedNpcOrderSupply(AssetArgs assetArgs)
    {
        const EventSources source = EventSources.EventQuestFixedNpcOrderSupply;
        uint seqID = NewSeqID();

		OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnRankingRewardCollect(AssetArgs assetArgs)
    {
        const EventSources source = EventSources.RankingRewardCollect;
        uint seqID = NewSeqID();
        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnNicknameChange(string oldName, string newName, List<QuavaRix.AvatarMoneyChangeBase> moneyChanges)
    {
        const EventSources source = EventSources.NicknameChange;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);
        // The old and new nicknames are stored under the Old and New keys.
        log.AddData(EventKeys.Old, oldName);
        log.AddData(EventKeys.New, newName);
        Commit(log);

        if (moneyChanges != null)
            OnMoneyChanged(seqID, source, moneyChanges);
    }

    public
    void OnOutfitOriginReplace(List<QuavaRix.AvatarMoneyChangeBase> moneyChanges)
    {
        const EventSources source = EventSources.OutfitOriginReplace;
        uint seqID = NewSeqID();

        var log = NewEvent(seqID, source);

        // The appearance is read from the local avatar rather than from parameters, so this logs
        // whatever local data holds at call time.
        AvatarAppearenceData app = DataManager.Instance.GetMyAvatar().Appearence;
        // Gender is stored as its enum name here, not as the 0/1 used by OnAvatarCreate.
        log.AddData(EventKeys.Gender, app.Gender.ToString());
        // Outfit is indexed by socket, and hair and face refs come from those slots.
        log.AddData(EventKeys.HairRef, app.Outfit[QuavaRix.Blueprint.Socket.Hair].ID);
        log.AddData(EventKeys.HairColorRef, app.HairColorRefID);
        log.AddData(EventKeys.FaceRef, app.Outfit[QuavaRix.Blueprint.Socket.Face].ID);
        log.AddData(EventKeys.SkinColorRef, app.SkinColorRefID);
        
        Commit(log);

        if (moneyChanges != null)
            OnMoneyChanged(seqID, source, moneyChanges);
    }

    public
    void OnEquipmentItemSell(AssetArgs assetArgs)
    {
        const EventSources source = EventSources.EquipmentItemSell;
        uint seqID = NewSeqID();
        // Asset-only handlers for equipment sales and skill upgrades.
        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnSkillLevelUpgrade(AssetArgs assetArgs)
    {
        const EventSources source = EventSources.SkillLevelUpgrade;
        uint seqID = NewSeqID();

        OnAssetChanged(seqID, source, assetArgs);
    }

    public
    void OnSkillTicketBuy(AssetArgs assetArgs)
    {
        const EventSources source = EventSources.SkillTicketBuy;
        uint seqID = NewSeqID();

        OnAssetChanged(seqID, source, assetArgs);
    }

    #region SceneEvent & SystemEvent
    public
    void SetSceneData(EventKeys key, string value)
    {
        // SceneEvent values are also printed through LCon.Log. Other keys are only stored.
        if (key == EventKeys.SceneEvent)
            LCon.Log(value);

        // Overwrites any earlier value for the key and stamps the current local time.
        sceneData[key] = new System.Collections.Generic.KeyValuePair<string, DateTime>(value, DateTime.Now);
    }

    public
    void OnPacketWarning(string warningMsg, string packetAck)
    {
        uint seqID = NewSeqID();
        var log = NewEvent(seqID, EventSources.PacketWarning);
        log.AddData(EventKeys.Msg, warningMsg);
        log.AddData( EventKeys.Origin, packetAck);
        log.AddData(EventKeys.Ver, GameConfig.GetAppStoreVersionString());
        // LastSeqNo is the seqID of the last commit before this warning, widened to long.
        log.AddData(EventKeys.LastSeqNo, (long)lastCommitedSeqNo);
        
        DateTime now = System.DateTime.Now;
        // Each stored scene value is added under its own key as "value(seconds since set)". "Town"
        // stored 12.5 seconds earlier becomes "Town(12.5)". string.Format uses the current
        // culture, so the decimal separator may differ. Dictionary order is not specified.
        foreach (System.Collections.Generic.KeyValuePair<EventKeys, System.Collections.Generic.KeyValuePair<string, DateTime>> kvp in sceneData)
        {
            System.Collections.Generic.KeyValuePair<string,DateTime> val = kvp.Value;
			log.AddData(kvp.Key, string.Format("{0}({1})", val.Key, (now - val.Value).TotalSeconds));
        }

        Commit(log);
    }

    public
    void OnDotNetException(Exception e, string originatedFrom)
    {
        uint seqID = NewSeqID();
        var log = NewEvent(seqID, EventSources.DotNetException);
        log.AddData(EventKeys.Origin, originatedFrom);
        // Only the exception's Message is recorded, so e must be non-null. No stack trace or inner
        // exception is kept.
        log.AddData(EventKeys.Msg, e.Message);
        log.AddData(EventKeys.Ver, GameConfig.GetAppStoreVersionString());
        // OS and device model come from UnityEngine.SystemInfo.
        log.AddData(EventKeys.OS, UnityEngine.SystemInfo.operatingSystem);
        log.AddData(EventKeys.Model, UnityEngine.SystemInfo.deviceModel);
        Commit(log);
    }

    public
    void OnServerException(string e, string originatedFrom)
    {
        uint seqID = NewSeqID();
        var log = NewEvent(seqID, EventSources.ServerException);
        log.AddData(EventKeys.Origin, originatedFrom);
        // Server errors arrive as text and are stored under Msg unchanged.
        log.AddData(EventKeys.Msg, e);
        log.AddData(EventKeys.Ver, GameConfig.GetAppStoreVersionString());
        log.AddData(EventKeys.OS, UnityEngine.SystemInfo.operatingSystem);
        log.AddData(EventKeys.Model, UnityEngine.SystemInfo.deviceModel);
        Commit(log);
    }
    #endregion

    /// <summary>
    /// Emits at most one pair of point snapshots per day, using a timestamp kept in local player
    /// data.
    /// </summary>
    public
    void SnapshotLog()
    {
        var now = DateTime.Now;
        var last = DataManager.Instance.GetLocal().GetTimeData(PlayerLocalData.Key.Timestamp_SnapshotLog);
        // Strictly more than one day is required. A last run at 10:00 and now 10:30 the next day
        // is about 1.02 days, so it logs. Exactly 24 hours does not.
        if ((now - last).TotalDays > 1)
        {
            OnFieldPointSnapshot();
            OnInteriorPointSnapshot();
            // The timestamp is stored and saved only after both snapshot logs are committed. It
            // uses a fresh DateTime.Now, slightly later than now.
            DataManager.Instance.GetLocal().SetData(PlayerLocalData.Key.Timestamp_SnapshotLog, DateTime.Now);
            DataManager.Instance.GetLocal().Save();
        }
    }
}
