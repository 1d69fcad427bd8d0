/*
 * Queries the entry server over HTTP when the game starts or after a lost connection, and applies
 * its answer to global client state. RequestEntryServer is a coroutine: it serializes an
 * ESEntryPointReq, posts it with a message ID header, waits for the reply, then hands the reply to
 * ResponseEntryServer. That method checks the reply's message ID and deserializes the ack. It then
 * either stores the dispatch server address, avatar ID, image URLs and maintenance data, or
 * records a failure code. The caller reads the outcome through GetResult once the coroutine has
 * ended.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using QuavaRix;
using UnityEngine.Networking;
using Core.Utility;

public class EntryPointClient
{
    private int             msgid;
    private Type            msgtype;
    /// <summary>
    /// Outcome of the last request; it is reset to Success when a request starts and replaced only
    /// when a failure is found.
    /// </summary>
    private SystemResult    result = SystemResult.Success;

    public EntryPointClient()
    {
    }

    /// <summary>
    /// Meaningful only after the RequestEntryServer coroutine has run to completion; before that it
    /// holds Success or the previous request's result.
    /// </summary>
    public SystemResult GetResult()
    {
        return result;
    }

    public IEnumerator RequestEntryServer(string url)
    {
        // Reset first so a failure from an earlier call does not carry into this one.
        result = SystemResult.Success;

        ConnectionMode  connectionMode = ConnectionMode.Unknown;
        // A LoginCount of 0 reports GameStart; any other count reports ConnectionLoss.
        if (GameManager.Account.LoginCount == 0)
        {
            connectionMode = ConnectionMode.GameStart;
        }
        else
        {
            connectionMode = ConnectionMode.ConnectionLoss;
        }
        ESEntryPointReq req = new ESEntryPointReq
        {
            Version             = GameConfig.GetApplicationVersion(),
            MarketType          = GameConfig.Build.MarketType,
            Info                = GameConfig.GetClientInfo(),
            ConnectionMode      = connectionMode,
            AvatarId            = GameManager.Account.UserID,
            DeviceCountryCode   = GameManager.Account.DeviceCountryCode,
            MccCountryCode      = GameManager.Account.MccCountryCode,
            IpCountryCode       = GameManager.Account.IpCountryCode,
            DeviceLangCode      = GameManager.Account.DeviceLanguage,
        };
        // The ID is the MessageHash of the request type's full name and travels in the X-MessageId
        // header; the reply is checked the same way against ESEntryPointAck.
        msgid = MessageHash.ToId(req.GetType());

        ISerializer         serializer = ProtocolSerializerFactory.Create();
        MemoryStream        stream = new MemoryStream();
        serializer.Serialize(stream, req);

        LCon.Log("EntryServer({0}", url);

        // The body is the serialized request, sent raw by POST; the reply body is buffered whole
        // so it can be deserialized after Send completes.
        var                 www = new UnityWebRequest(url);
        www.method          = UnityWebRequest.kHttpVerbPOST;
        www.SetRequestHeader("X-MessageId", msgid.ToString());
        www.SetRequestHeader("Accept", "application/x-thrift");

        var                 downloadHandler = new DownloadHandlerBuffer();
        www.downloadHandler = downloadHandler;

        var                 uploadHandler = new UploadHandlerRaw(stream.ToArray());
        www.uploadHandler   = uploadHandler;

        // Yields until the request finishes or fails; the response handler runs only after that.
        yield return        www.Send();

        ResponseEntryServer(www, downloadHandler);
    }

    private void ResponseEntryServer(UnityWebRequest www, DownloadHandlerBuffer downloadHandler)
    {
        // Cleared up front so it is true only when this reply carries a different avatar ID than
        // the one held before.
        GameManager.Account.NewShardID = false;
        if (www.isError == false)
        {
            try
            {
                string          headerMsgIdrr = www.GetResponseHeader("X-MessageId");
                int             headerMsgId = 0;
                // A missing or unparsable header, or an ID other than the hash of
                // ESEntryPointAck's full name, gives the Illegal Entrypoint Response failure
                // without reading the body.
                if (Int32.TryParse(headerMsgIdrr, out headerMsgId) == true &&
                    headerMsgId == MessageHash.ToId(typeof(ESEntryPointAck)))
                {
                    ISerializer         serializer = ProtocolSerializerFactory.Create();
                    object              po = serializer.Deserialize<ESEntryPointAck>(new MemoryStream(www.downloadHandler.data));
                    if (po != null && po is ESEntryPointAck)
                    {
                        ESEntryPointAck ack = (ESEntryPointAck)po;
                        if (ack.Result == ESEntryPointResult.OK)
                        {
                            string                  dispatchIp = ack.DispatchServerIp;
                            int                     dispatchPort = ack.DispatchServerPort;
                            long                    newAvatarId = ack.AvatarId;
                            // The reply's AvatarId always replaces Account.UserID; the old value
                            // is kept only to detect a change.
                            long                    oldAvatarId = GameManager.Account.UserID;

                            GameManager.Account.UserID = newAvatarId;

                            // When the ID changed, NewShardID is set, the adapter's login user is
                            // reset to the new ID and its user info is updated.
                            if (oldAvatarId != newAvatarId)
                            {
                                GameManager.Account.NewShardID = true;

                                FunplusAdapter.SetLoginUser(GameManager.Account.UserID.ToString());
                                FunplusAdapter.UpdateUserInfo();
                            }

                            var                 dispatchServer = new TLNet_ServerAddr(dispatchIp, dispatchPort);
                            ManagerBase<NetworkManager>.Instance.SetDispatchServerAddress(dispatchServer);

                            // Trailing slashes are trimmed before appending, so an ImageServerUrl
                            // of "img/" or "img" gives "img/ProfileImage" for both uploaders.
                            GameManager.Tools.profileUploader.apiUrl = ack.ImageServerUrl.TrimEnd('/') + "/ProfileImage";
                            GameManager.Tools.profileHQUploader.apiUrl = ack.ImageServerUrl.TrimEnd('/') + "/ProfileImage";
                            GameManager.Tools.profileDownloadUrl = ack.ImageDownloadUrl.TrimEnd('/');
                            LCon.Log(" | DispatchUrl: {0}:{1}", dispatchIp, dispatchPort);
                            LCon.Log(" | ImageServerUrl: {0}", ack.ImageServerUrl);
                            LCon.Log(" | ImageDownloadUrl: {0}", ack.ImageDownloadUrl);

                            // Maintenance is passed on even when null; the maintenance job is
                            // queued only when data is present.
                            ManagerBase<DataManager>.Instance.SetMaintenance(ack.Maintenance);
                            if (ack.Maintenance != null)
                            {
                                JobHelper.Push(Jobs.ApplyMaintenanceEntryServer(ack.Maintenance));
                            }
                        }
                        else
                        {
                            // Each refusal reason maps to the matching EntryPoint_ result code.
                            switch (ack.Result)
                            {
                                case ESEntryPointResult.UnderMaintenance:
                                    result = new SystemResult(SystemResultCode.EntryPoint_UnderMaintenance);
                                    break;

                                case ESEntryPointResult.BadClientVersion:
                                    result = new SystemResult(SystemResultCode.EntryPoint_BadClientVer);
                                    break;

                                case ESEntryPointResult.CannotFindServer:
                                    result = new SystemResult(SystemResultCode.EntryPoint_CannotFindServer);
                                    break;

                                case ESEntryPointResult.BadAssetBundleVersion:
                                    result = new SystemResult(SystemResultCode.EntryPoint_BadAssetBundleVersion);
                                    break;

                                case ESEntryPointResult.BadProtocolVersion:
                                    result = new SystemResult(SystemResultCode.EntryPoint_BadProtocolVersion);
                                    break;

                                case ESEntryPointResult.BadRevision:
                                    result = new SystemResult(SystemResultCode.EntryPoint_BadRevision);
                                    break;

                                case ESEntryPointResult.BadMarketType:
                                    result = new SystemResult(SystemResultCode.EntryPoint_BadMarketType);
                                    break;

                                case ESEntryPointResult.BadClientInfo:
                                    result = new SystemResult(SystemResultCode.EntryPoint_BadClientInfo);
                                    break;

                                case ESEntryPointResult.BadAvatarId:
                                    result = new SystemResult(SystemResultCode.EntryPoint_BadAvatarId);
                                    break;

                                case ESEntryPointResult.BadDeviceCountryCode:
                                    result = new SystemResult(SystemResultCode.EntryPoint_BadDeviceCountryCode);
                                    break;

                                case ESEntryPointResult.BadMccCountryCode:
                                    result = new SystemResult(SystemResultCode.EntryPoint_BadMccCountryCode);
                                    break;

                                case ESEntryPointResult.BadIpCountryCode:
                                    result = new SystemResult(SystemResultCode.EntryPoint_BadIpCountryCode);
                                    break;

                                case ESEntryPointResult.BadDeviceLangCode:
                                    result = new SystemResult(SystemResultCode.EntryPoint_BadDeviceLangCode);
                                    break;
                            }
                        }
                    }
                }
                else
                {
                    result = new SystemResultWithMessage(SystemResultCode.EntryPoint_Exception, "Illegal Entrypoint Response");
                }
            }
            catch (Exception e)
            {
                // Any exception while parsing the header, deserializing or applying the ack
                // becomes an EntryPoint_Exception result that carries the exception.
                result = new SystemResultWithException(SystemResultCode.EntryPoint_Exception, e);
            }
        }
        else
        {
            // Transport or HTTP errors flagged by isError give EntryPoint_HttpFailed with the
            // response code and error text joined by a space.
            result = new SystemResultWithMessage(SystemResultCode.EntryPoint_HttpFailed, string.Format("{0} {1}", www.responseCode, www.error));
        }
    }
}
