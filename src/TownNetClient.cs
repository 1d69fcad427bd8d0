/*
 * Connects the town's peer-to-peer messages to the ProudNet RMI layer. The constructor binds one
 * stub handler per route type and attaches a proxy and a stub to the base connection. Outgoing
 * routes go through OnSendRoute, which maps the payload's runtime type to the matching proxy call
 * on the group's host ID. Incoming calls arrive at the TSOnRmi handlers, which pass the raw bytes
 * and the route type to OnReceiveRmi. Member join and leave notifications become sync jobs.
 */
using Core;
using Nettention.Proud;
using RmiPro;
using QuavaRix;
using System;
using System.Collections.Generic;

public class TownNetClient : ProudNetClient
{
    Proxy rmiProxy;
    Stub rmiStub;

    public TownNetClient(Dictionary<int, Type> messageMap, bool enableACR, Core.Action<object, object> messageHandler,
            Core.Action<SystemResult> exceptionHandler, Core.Action disconnectionHandler)
            :
        base(TSocketType.TS, enableACR, messageMap, messageHandler, exceptionHandler, disconnectionHandler)
	{
        // Proxy and stub initialization...
        rmiProxy = new Proxy();
        // Both objects must exist before the delegates below are assigned and before they are
        // attached to conn.
        rmiStub = new Stub();

        // Every route type has a stub handler here and a matching branch in OnSendRoute. Adding a
        // route means updating both places, otherwise it can be sent but not received, or received
        // but not sent. The attach calls come after all delegates are set.
        rmiStub.Emotion = TSOnRmiEmotion;
        rmiStub.PositionSpawn = TSOnRmiPositionSpawn;
        rmiStub.PositionMove = TSOnRmiPositionMove;
        rmiStub.FurnitureSit = TSOnRmiFurnitureSit;
        rmiStub.FieldDecoSit = TSOnRmiFieldDecoSit;
        rmiStub.FacilitySit = TSOnRmiFacilitySit;
        rmiStub.Unsit = TSOnRmiUnsit;
        rmiStub.FurnitureLie = TSOnRmiFurnitureLie;
        rmiStub.FieldDecoLie = TSOnRmiFieldDecoLie;
        rmiStub.FacilityLie = TSOnRmiFacilityLie;
        rmiStub.Unlie = TSOnRmiUnlie;
        rmiStub.FurniturePlay = TSOnRmiFurniturePlay;
        rmiStub.FieldDecoPlay = TSOnRmiFieldDecoPlay;
        rmiStub.FacilityPlay = TSOnRmiFacilityPlay;
        rmiStub.Unplay = TSOnRmiUnplay;
        rmiStub.FurnitureDice = TSOnRmiFurnitureDice;
        rmiStub.FieldDecoDice = TSOnRmiFieldDecoDice;
        rmiStub.FacilityDice = TSOnRmiFacilityDice;
        rmiStub.PondFishing = TSOnRmiPondFishing;
        rmiStub.UpdateState = TSOnRmiUpdateState;

        conn.AttachProxy(rmiProxy);
        conn.AttachStub(rmiStub);
    }

    protected override void OnP2PMemberJoin(HostID memberHostId, HostID groupHostId, int memberCount, ByteArray customField)
    {
        base.OnP2PMemberJoin(memberHostId, groupHostId, memberCount, customField);

        // A sync job is pushed only when the join carries a non-empty custom field; joins without
        // one stop after the base handling.
        if (customField != null && customField.Count > 0)
            JobHelper.Push(Jobs.SyncP2PJoin(memberHostId, groupHostId));
    }
    protected override void OnP2PMemberLeave(HostID memberHostId, HostID groupHostId, int memberCount)
    {
        base.OnP2PMemberLeave(memberHostId, groupHostId, memberCount);

        // Leaves push a sync job every time, unlike joins.
        JobHelper.Push(Jobs.SyncP2PLeave(memberHostId, groupHostId));
    }

    protected override void OnP2PMemberOffline(RemoteOfflineEventArgs args)
    {
        // Offline and online notifications add nothing beyond the base handling.
        base.OnP2PMemberOffline(args);
    }

    protected override void OnP2PMemberOnline(RemoteOnlineEventArgs args)
    {
        base.OnP2PMemberOnline(args);
    }

    protected override bool OnSendRoute(int groupId, RouteBase payload, RmiContext rmiCtx, ByteArray data)
    {
        // Stays false when no branch matches, so an unknown payload reports a failed send.
        bool ret = false;

        // Branches test the payload's runtime type with is, and the first match wins.
        if (payload is EmotionRoute)
        {
            // Each route type sets its own distinct uniqueID on the context, counting up from 1001
            // to 1020 in branch order.
            rmiCtx.uniqueID = 1001;
            // Loopback is turned off, so the send is not delivered back to this host.
            rmiCtx.enableLoopback = false;
            // groupId is cast directly to HostID, so the proxy call addresses the group's host ID.
            ret = rmiProxy.Emotion((HostID)groupId, rmiCtx,  data);
        }
        else if (payload is PositionSpawnRoute)
        {
            rmiCtx.uniqueID = 1002;
            rmiCtx.enableLoopback = false;
            ret = rmiProxy.PositionSpawn((HostID)groupId, rmiCtx,  data);
        }
        else if (payload is PositionMoveRoute)
        {
            rmiCtx.uniqueID = 1003;
            rmiCtx.enableLoopback = false;
            ret = rmiProxy.PositionMove((HostID)groupId, rmiCtx,  data);
        }
        else if (payload is FurnitureSitRoute)
        {
            rmiCtx.uniqueID = 1004;
            rmiCtx.enableLoopback = false;
            ret = rmiProxy.FurnitureSit((HostID)groupId, rmiCtx,  data);
        }
        else if (payload is FieldDecoSitRoute)
        {
            // Facility sit, lie, play and dice each have their own send branch as well.
            rmiCtx.uniqueID = 1005;
            rmiCtx.enableLoopback = false;
            ret = rmiProxy.FieldDecoSit((HostID)groupId, rmiCtx,  data);
        }
        else if (payload is FacilitySitRoute)
        {
            rmiCtx.uniqueID = 1006;
            rmiCtx.enableLoopback = false;
            ret = rmiProxy.FacilitySit((HostID)groupId, rmiCtx,  data);
        }
        else if (payload is UnsitRoute)
        {
            rmiCtx.uniqueID = 1007;
            rmiCtx.enableLoopback = false;
            ret = rmiProxy.Unsit((HostID)groupId, rmiCtx,  data);
        }
        else if (payload is FurnitureLieRoute)
        {
            rmiCtx.uniqueID = 1008;
            rmiCtx.enableLoopback = false;
            ret = rmiProxy.FurnitureLie((HostID)groupId, rmiCtx,  data);
        }
        else if (payload is FieldDecoLieRoute)
        {
            rmiCtx.uniqueID = 1009;
            rmiCtx.enableLoopback = false;
            ret = rmiProxy.FieldDecoLie((HostID)groupId, rmiCtx,  data);
        }
        else if (payload is FacilityLieRoute)
        {
            rmiCtx.uniqueID = 1010;
            rmiCtx.enableLoopback = false;
            ret = rmiProxy.FacilityLie((HostID)groupId, rmiCtx,  data);
        }
        else if (payload is UnlieRoute)
        {
            rmiCtx.uniqueID = 1011;
            rmiCtx.enableLoopback = false;
            ret = rmiProxy.Unlie((HostID)groupId, rmiCtx,  data);
        }
        else if (payload is FurniturePlayRoute)
        {
            rmiCtx.uniqueID = 1012;
            rmiCtx.enableLoopback = false;
            ret = rmiProxy.FurniturePlay((HostID)groupId, rmiCtx,  data);
        }
        else if (payload is FieldDecoPlayRoute)
        {
            rmiCtx.uniqueID = 1013;
            rmiCtx.enableLoopback = false;
            ret = rmiProxy.FieldDecoPlay((HostID)groupId, rmiCtx,  data);
        }
        else if (payload is FacilityPlayRoute)
        {
            rmiCtx.uniqueID = 1014;
            rmiCtx.enableLoopback = false;
            ret = rmiProxy.FacilityPlay((HostID)groupId, rmiCtx,  data);
        }
        else if (payload is UnplayRoute)
        {
            rmiCtx.uniqueID = 1015;
            rmiCtx.enableLoopback = false;
            ret = rmiProxy.Unplay((HostID)groupId, rmiCtx,  data);
        }
        else if (payload is FurnitureDiceRoute)
        {
            rmiCtx.uniqueID = 1016;
            rmiCtx.enableLoopback = false;
            ret = rmiProxy.FurnitureDice((HostID)groupId, rmiCtx,  data);
        }
        else if (payload is FieldDecoDiceRoute)
        {
            rmiCtx.uniqueID = 1017;
            rmiCtx.enableLoopback = false;
            ret = rmiProxy.FieldDecoDice((HostID)groupId, rmiCtx,  data);
        }
        else if (payload is FacilityDiceRoute)
        {
            rmiCtx.uniqueID = 1018;
            rmiCtx.enableLoopback = false;
            ret = rmiProxy.FacilityDice((HostID)groupId, rmiCtx,  data);
        }
        else if (payload is PondFishingRoute)
        {
            rmiCtx.uniqueID = 1019;
            rmiCtx.enableLoopback = false;
            ret = rmiProxy.PondFishing((HostID)groupId, rmiCtx,  data);
        }
        else if (payload is UpdateStateRoute)
        {
            rmiCtx.uniqueID = 1020;
            rmiCtx.enableLoopback = false;
            // Last branch; any route type not listed above falls through to the error log.
            ret = rmiProxy.UpdateState((HostID)groupId, rmiCtx,  data);
        }
        else
        {
            // Unmatched types are logged with the payload's type name, and nothing is sent.
            NCon.LogError("[OnSendRoute] Unknown message, payload:{0}", payload.GetType());
        }

        // For matched types this is the proxy call's own result.
        return ret;
    }
    /// <summary>
    /// Each handler returns true whatever OnReceiveRmi does, which tells the stub the call was
    /// handled. The handlers differ only in the route type they pass along.
    /// </summary>
    bool TSOnRmiEmotion(HostID remote, RmiContext rmiContext, ByteArray payload)
    {
        OnReceiveRmi(remote, rmiContext, typeof(EmotionRoute), payload);
        return true;
    }
    /// <summary>
    /// The remote host ID and the RMI context are forwarded unchanged along with the payload bytes.
    /// </summary>
    bool TSOnRmiPositionSpawn(HostID remote, RmiContext rmiContext, ByteArray payload)
    {
        OnReceiveRmi(remote, rmiContext, typeof(PositionSpawnRoute), payload);
        return true;
    }
    bool TSOnRmiPositionMove(HostID remote, RmiContext rmiContext, ByteArray payload)
    {
        OnReceiveRmi(remote, rmiContext, typeof(PositionMoveRoute), payload);
        return true;
    }
    bool TSOnRmiFurnitureSit(HostID remote, RmiContext rmiContext, ByteArray payload)
    {
        OnReceiveRmi(remote, rmiContext, typeof(FurnitureSitRoute), payload);
        return true;
    }
    bool TSOnRmiFieldDecoSit(HostID remote, RmiContext rmiContext, ByteArray payload)
    {
        OnReceiveRmi(remote, rmiContext, typeof(FieldDecoSitRoute), payload);
        return true;
    }
    bool TSOnRmiFacilitySit(HostID remote, RmiContext rmiContext, ByteArray payload)
    {
        OnReceiveRmi(remote, rmiContext, typeof(FacilitySitRoute), payload);
        return true;
    }
    bool TSOnRmiUnsit(HostID remote, RmiContext rmiContext, ByteArray payload)
    {
        OnReceiveRmi(remote, rmiContext, typeof(UnsitRoute), payload);
        return true;
    }
    bool TSOnRmiFurnitureLie(HostID remote, RmiContext rmiContext, ByteArray payload)
    {
        OnReceiveRmi(remote, rmiContext, typeof(FurnitureLieRoute), payload);
        return true;
    }
    bool TSOnRmiFieldDecoLie(HostID remote, RmiContext rmiContext, ByteArray payload)
    {
        OnReceiveRmi(remote, rmiContext, typeof(FieldDecoLieRoute), payload);
        return true;
    }
    bool TSOnRmiFacilityLie(HostID remote, RmiContext rmiContext, ByteArray payload)
    {
        OnReceiveRmi(remote, rmiContext, typeof(FacilityLieRoute), payload);
        return true;
    }
    bool TSOnRmiUnlie(HostID remote, RmiContext rmiContext, ByteArray payload)
    {
        OnReceiveRmi(remote, rmiContext, typeof(UnlieRoute), payload);
        return true;
    }
    bool TSOnRmiFurniturePlay(HostID remote, RmiContext rmiContext, ByteArray payload)
    {
        OnReceiveRmi(remote, rmiContext, typeof(FurniturePlayRoute), payload);
        return true;
    }
    bool TSOnRmiFieldDecoPlay(HostID remote, RmiContext rmiContext, ByteArray payload)
    {
        OnReceiveRmi(remote, rmiContext, typeof(FieldDecoPlayRoute), payload);
        return true;
    }
    bool TSOnRmiFacilityPlay(HostID remote, RmiContext rmiContext, ByteArray payload)
    {
        OnReceiveRmi(remote, rmiContext, typeof(FacilityPlayRoute), payload);
        return true;
    }
    bool TSOnRmiUnplay(HostID remote, RmiContext rmiContext, ByteArray payload)
    {
        OnReceiveRmi(remote, rmiContext, typeof(UnplayRoute), payload);
        return true;
    }
    bool TSOnRmiFurnitureDice(HostID remote, RmiContext rmiContext, ByteArray payload)
    {
        OnReceiveRmi(remote, rmiContext, typeof(FurnitureDiceRoute), payload);
        return true;
    }
    bool TSOnRmiFieldDecoDice(HostID remote, RmiContext rmiContext, ByteArray payload)
    {
        OnReceiveRmi(remote, rmiContext, typeof(FieldDecoDiceRoute), payload);
        return true;
    }
    bool TSOnRmiFacilityDice(HostID remote, RmiContext rmiContext, ByteArray payload)
    {
        OnReceiveRmi(remote, rmiContext, typeof(FacilityDiceRoute), payload);
        return true;
    }
    bool TSOnRmiPondFishing(HostID remote, RmiContext rmiContext, ByteArray payload)
    {
        OnReceiveRmi(remote, rmiContext, typeof(PondFishingRoute), payload);
        return true;
    }
    /// <summary>
    /// Pairs with the branch in OnSendRoute that sets uniqueID 1020.
    /// </summary>
    bool TSOnRmiUpdateState(HostID remote, RmiContext rmiContext, ByteArray payload)
    {
        OnReceiveRmi(remote, rmiContext, typeof(UpdateStateRoute), payload);
        return true;
    }
}
