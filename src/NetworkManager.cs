/*
 * Manages two network connections, a dispatch server (DS) and a town server (TS), and routes every
 * message they receive. A received message goes either to the callback on the NetJobContext that
 * was sent with the request, or to a handler looked up by the message's type. The first call that
 * needs a client builds the message id map by reflection and creates both clients; until then most
 * send, update and close calls return without doing anything. Each auth session runs as a
 * coroutine on a runner object: it connects, retries once after a 10 second timeout, sends the
 * auth request, then polls until the connection drops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using UnityEngine;

public class NetworkManager : ManagerBase<NetworkManager>, IUpdatable
{
    /// <summary>
    /// Server clock as reported in the town auth reply; UpdateServerTime always sets it together
    /// with syncTime.
    /// </summary>
    private DateTime serverNow;
    /// <summary>
    /// Local time at which serverNow was received, used to move the server time forward.
    /// </summary>
    private DateTime syncTime;

    private JobRunner runner = null;
    private TLNet_ServerAddr dsAddress = null;
    /// <summary>
    /// Local time of the last bye sent to TS, or of initialization; a new TS session waits until
    /// 0.6 seconds after this.
    /// </summary>
    private DateTime tsByeTime;
    private bool initialized = false;

    /// <summary>
    /// Indexed by (int)TSocketType, with one slot for DS and one for TS; the loops over it need
    /// both slots, which Initialize fills.
    /// </summary>
    private INetClient[] netClients = new INetClient[2];
    /// <summary>
    /// Maps each message hash id to its concrete ack, noti or route type; both clients get this
    /// dictionary when they are created.
    /// </summary>
    private Dictionary<int, Type> messageIDToType = new Dictionary<int, Type>();
    /// <summary>
    /// Holds handlers for messages that arrive without a NetJobContext, or as ErrorAck; lookup uses
    /// the exact runtime type, so a handler for a base type will not match.
    /// </summary>
    private Dictionary<Type, Core.Action<object, object>> messageHandlers = new Dictionary<Type, Core.Action<object, object>>();
    private IAuthContext authContext = null;

    public Dictionary<Type, Core.Action<object, object>> MessageHandlers
    {
        get
        {
            return messageHandlers;
        }
    }

    public DateTime Now
    {
        get
        {
            TimeSpan elapsed = DateTime.Now - syncTime;
            // Example: serverNow 12:00:00 is received at local 09:00:00, and local time is now
            // 09:00:05, so this returns 12:00:05. If the local clock moved backward, serverNow is
            // returned unchanged. Before any sync both fields are DateTime.MinValue, so the result
            // equals local DateTime.Now.
            return elapsed.Ticks > 0 ? serverNow + elapsed : serverNow;
        }
    }

    public override void Awake()
    {
        // Creates the runner only once; all auth coroutines run on it, and StopAllCoroutines on it
        // cancels any active session.
        if (this.runner == null)
        {
            GameObject runnerObj = new GameObject("Net");
            GameManager.Scene.AttachRunner(runnerObj);
            this.runner = GOHelper.GetComponent<JobRunner>(runnerObj);
        }
    }

    private void Initialize()
    {
        // GenerateMessageMap fills the map with Add, so this guard also keeps a second pass from
        // throwing on duplicate keys.
        if (!this.initialized)
        {
            GenerateMessageMap();
            this.netClients[(int)TSocketType.DS] = new ProudNetClient(TSocketType.DS, false, messageIDToType, OnReceivedMessage, OnException, OnDisconnect);
            this.netClients[(int)TSocketType.TS] = new TownNetClient(messageIDToType, true, OnReceivedMessage, OnException, OnDisconnect);
            // Starting from now means a TS session that begins right after initialization still
            // waits out the bye cooldown.
            this.tsByeTime = DateTime.Now;
            this.initialized = true;
        }
    }

    private void GenerateMessageMap()
    {
        Type reqBaseType = typeof(QuavaRix.ReqBase);
        Type ackBaseType = typeof(QuavaRix.AckBase);
        Type notiBaseType = typeof(QuavaRix.NotiBase);
        Type routeBaseType = typeof(QuavaRix.RouteBase);
        // Only public types from the assembly that defines AckBase are scanned.
        Type[] types = ackBaseType.Assembly.GetExportedTypes();
        foreach (Type t in types)
        {
            if (t.IsPublic && t.IsClass && !t.IsAbstract)
            {
                // Ack, noti and route types are the incoming kinds, so they get ids. If two types
                // hash to the same id, Add throws. Request types are only registered for stats.
                if (t.IsSubclassOf(ackBaseType) || t.IsSubclassOf(notiBaseType) || t.IsSubclassOf(routeBaseType))
                {
                    int messageId = MessageHash.ToId(t);
                    messageIDToType.Add(messageId, t);
                    if (GameConfig.EnableNetStats)
                    {
                        NetStats.RegisterType(t);
                    }
                }
                else if (GameConfig.EnableNetStats && t.IsSubclassOf(reqBaseType))
                {
                    NetStats.RegisterType(t);
                }
            }
        }
    }

    public void Update()
    {
        // Before Initialize the client slots are null, so every loop over them is guarded this
        // way.
        if (!this.initialized)
        {
            return;
        }
        for (int i = 0; i < this.netClients.Length; i++)
        {
            this.netClients[i].Update();
        }
    }

    public override void UnloadGame()
    {
        if (!this.initialized)
        {
            return;
        }
        for (int i = 0; i < this.netClients.Length; i++)
        {
            this.netClients[i].Close();
        }
    }

    public void SetDispatchServerAddress(TLNet_ServerAddr dsAddress)
    {
        this.dsAddress = dsAddress;
    }

    public ConnectionState GetConnectionState(TSocketType socketType)
    {
        Initialize();
        return netClients[(int)socketType].GetConnectionState();
    }

    public bool IsOffline(TSocketType socketType)
    {
        Initialize();
        return netClients[(int)socketType].IsOffline();
    }

    public bool GetPublicAddress(TSocketType socketType, ref IPEndPoint ipEndPoint)
    {
        return netClients[(int)socketType].GetPublicAddress(ref ipEndPoint);
    }

    public void OpenDispatchServer()
    {
        Initialize();
        // dsAddress must have been set through SetDispatchServerAddress before this call.
        this.netClients[(int)TSocketType.DS].Open(this.dsAddress.ip, this.dsAddress.port);
    }

    public void CloseDispatchServer()
    {
        if (!this.initialized)
        {
            return;
        }
        this.netClients[(int)TSocketType.DS].Close();
    }

    public void OpenTownServer(string ip, int port)
    {
        Initialize();
        this.netClients[(int)TSocketType.TS].Open(ip, port);
    }

    public void CloseTownServer()
    {
        if (!this.initialized)
        {
            return;
        }

        // A bye is sent only over a live connection, and the time is recorded for the reconnect
        // cooldown. The client then gets one Update pass after the bye and before Close.
        if (this.netClients[(int)TSocketType.TS].GetConnectionState() == ConnectionState.Connected)
        {
            NetworkHelper.SendTSAccountBye();
            this.tsByeTime = DateTime.Now;
            this.netClients[(int)TSocketType.TS].Update();
        }
        this.netClients[(int)TSocketType.TS].Close();
    }

    public void OnApplicationFocus(bool focus)
    {
        if (!this.initialized)
        {
            return;
        }
        for (int i = 0; i < this.netClients.Length; i++)
        {
            this.netClients[i].OnApplicationFocus(focus);
        }
    }

    public void OnApplicationQuit()
    {
        if (!this.initialized)
        {
            return;
        }
        for (int i = 0; i < this.netClients.Length; i++)
        {
            this.netClients[i].Quit();
        }
    }

    public int GetLocalHostID()
    {
        Initialize();
        return this.netClients[(int)TSocketType.TS].GetLocalHostID();
    }

    /// <summary>
    /// If userData is not a NetJobContext, the reply is sent to messageHandlers.
    /// </summary>
    public void Send(TSocketType socketType, QuavaRix.ReqBase payload, object userData)
    {
        if (!this.initialized)
        {
            return;
        }
        this.netClients[(int)socketType].Send(payload, userData);
    }

    /// <summary>
    /// A fresh context is the userData for this request, so the caller sets ackHandler on the
    /// returned context to receive the reply. Returns null when not initialized, and callers need
    /// to handle that.
    /// </summary>
    public NetJobContext Send(TSocketType socketType, QuavaRix.ReqBase payload)
    {
        if (!this.initialized)
        {
            return null;
        }

        EventLogManager.Instance.SetSceneData(EventKeys.NetSend, payload.GetType().ToString());

        NetJobContext context = new NetJobContext();
        this.netClients[(int)socketType].Send(payload, context);
        return context;
    }

    public NetJobContext SendToDS(QuavaRix.ReqBase payload)
    {
        if (!this.initialized)
        {
            return null;
        }
        return Send(TSocketType.DS, payload);
    }

    public NetJobContext SendToTS(QuavaRix.ReqBase payload)
    {
        if (!this.initialized)
        {
            return null;
        }
        return Send(TSocketType.TS, payload);
    }

    public void SendRoute(TSocketType socketType, QuavaRix.RouteBase payload, P2POption p2pOption)
    {
        if (!this.initialized)
        {
            return;
        }
        this.netClients[(int)socketType].SendRoute(payload, p2pOption);
    }

    public void SendRouteTo(TSocketType socketType, int groupId, QuavaRix.RouteBase payload, P2POption p2pOption)
    {
        if (!this.initialized)
        {
            return;
        }
        this.netClients[(int)socketType].SendRouteTo(groupId, payload, p2pOption);
    }

    private void OnReceivedMessage(object payload, object userData)
    {
        Core.Action<object, object> handler;
        NetJobContext context = userData as NetJobContext;
        // Non-error replies that carry a context go to the context's ackHandler. If the context
        // has no handler, the payload is dropped without a log. ErrorAck and context-less messages
        // fall through to the type table.
        if (!(payload is QuavaRix.ErrorAck) && context != null)
        {
            if (payload is QuavaRix.TSAccountAuthAck)
            {
                // The server time is only updated from a TSAuthAck that comes back with a context.
                UpdateServerTime(((QuavaRix.TSAccountAuthAck)payload).ServerTime);
            }

            if (context.ackHandler != null)
            {
                // With ackAsJob set, the handler is queued through JobHelper as a NetJob instead
                // of being called inside this receive callback.
                if (context.ackAsJob)
                {
                    JobHelper.Push(new NetJob(context.ackHandler, payload, context));
                }
                else
                {
                    context.ackHandler(payload, context);
                }
            }
        }
        else if (this.messageHandlers.TryGetValue(payload.GetType(), out handler))
        {
            handler(payload, userData);
        }
        else
        {
            DCon.LogError("No payload event handler: Type=" + payload.GetType());
        }
    }

    private void OnException(SystemResult result)
    {
        // Queues the UI reaction as a job rather than running it inside the client callback;
        // OnDisconnect does the same.
        JobHelper.Push(new Core.Action(() =>
        {
            UIManager.Instance.ProcessSystemResult(result);
        }));
    }

    private void OnDisconnect()
    {
        JobHelper.Push(new Core.Action(() =>
        {
            UIManager.Instance.ProcessSystemResult(new SystemResult(SystemResultCode.Network_Disconnected));
        }));
    }

    private void UpdateServerTime(DateTime serverNow)
    {
        this.serverNow = serverNow;
        this.syncTime = DateTime.Now;
    }

    public void DebugServerTime()
    {
        Debug.Log("ServerNow: " + this.serverNow.ToString("yyyy-MM-dd HH:mm:ss.fffffff"));
        Debug.Log("SyncTime: " + this.syncTime.ToString("yyyy-MM-dd HH:mm:ss.fffffff"));
        Debug.Log("Now: " + this.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff"));
    }

    public void PrintStats()
    {
        if (!this.initialized)
        {
            return;
        }
        for (int i = 0; i < this.netClients.Length; i++)
        {
            this.netClients[i].PrintStats();
        }
    }

    public IAuthContext GetAuthContext()
    {
        return authContext;
    }

    public void BeginDSAuthSession(IAuthContext authContext)
    {
        // Cancels any running DS or TS session coroutine before the auth context is replaced.
        this.runner.StopAllCoroutines();

        this.authContext = authContext;
        this.runner.StartCoroutine(ConnectToDSAndKeepTrackOfConnection());
    }

    private IEnumerator ConnectToDSAndKeepTrackOfConnection()
    {
        // Real time since startup keeps the timeout independent of the game time scale.
        float connectionTime = Time.realtimeSinceStartup;
        int retryCount = 0;

        // DS에 연결 시도.
        if (GetConnectionState(TSocketType.DS) == ConnectionState.Disconnected)
        {
            OpenDispatchServer();
        }

        // Polling for connection status.
        bool quit = false;
        while (!quit)
        {
            ConnectionState connState = GetConnectionState(TSocketType.DS);
            if (connState == ConnectionState.Connecting)
            {
                // 연결 시도 이후 10초가 지나면 타임아웃으로 판정.
                if (Time.realtimeSinceStartup - connectionTime > 10)
                {
                    if (retryCount < 1)
                    {
                        CloseDispatchServer();
                        OpenDispatchServer();
                        connectionTime = Time.realtimeSinceStartup;
                        ++retryCount;
                    }
                    else
                    {
                        OnException(new SystemResult(SystemResultCode.Network_ConnectionFailed));
                        yield break;
                    }
                }

                // Polls the state every 0.1 seconds of real time.
                yield return new WaitForSecondsRealtime(0.1f);
            }
            else if (connState == ConnectionState.Connected)
            {
                // 연결 성공.
                NetworkHelper.SendAuth(this.authContext);
                quit = true;
            }
            else if (connState == ConnectionState.Disconnected)
            {
                // 연결 실패.
                SystemResultWithMessage result = new SystemResultWithMessage(SystemResultCode.Network_ConnectionFailed, string.Empty);
                // This failure is reported to the UI at once, not queued. The next loop then sees
                // Disconnected right away and calls OnDSDisconnected.
                UIManager.Instance.ProcessSystemResult(result);
                quit = true;
            }
        }

        // Polling for connection status.
        quit = false;
        // Once connected, the state is watched until it drops, and authContext is told exactly
        // once.
        while (!quit)
        {
            ConnectionState connState = GetConnectionState(TSocketType.DS);
            if (connState == ConnectionState.Disconnected)
            {
                authContext.OnDSDisconnected();
                quit = true;
            }
            else
            {
                yield return new WaitForSecondsRealtime(0.1f);
            }
        }
    }

    public void BeginTSAuthSession(string ip, int port, IAuthContext nlContext)
    {
        this.runner.StopAllCoroutines();

        this.authContext = nlContext;

        // Closing TS here sends a bye if it is connected and refreshes tsByeTime, which the
        // coroutine then waits on.
        CloseDispatchServer();
        CloseTownServer();
        this.runner.StartCoroutine(ConnectToTSAndKeepTrackOfConnection(ip, port));
    }

    private IEnumerator ConnectToTSAndKeepTrackOfConnection(string ip, int port)
    {
        TimeSpan dt = DateTime.Now - this.tsByeTime;
        const float ByeCoolTime = 0.6f;
        // Example: a bye sent 0.2 s ago gives a wait of 0.4 s. A bye sent 0.55 s ago gives 0.05 s,
        // which is raised to the 0.1 s minimum.
        if (dt.TotalSeconds <= ByeCoolTime)
        {
            float waitTime = Mathf.Max(ByeCoolTime - (float)dt.TotalSeconds, 0.1f);
            yield return new WaitForSecondsRealtime(waitTime);
        }

        float connectionTime = Time.realtimeSinceStartup;
        int retryCount = 0;

        // TS에 연결 시도.
        if (GetConnectionState(TSocketType.TS) == ConnectionState.Disconnected)
        {
            OpenTownServer(ip, port);
        }

        // Polling for connection status.
        bool quit = false;
        while (!quit)
        {
            ConnectionState connState = GetConnectionState(TSocketType.TS);
            if (connState == ConnectionState.Connecting)
            {
                // 연결 시도 이후 10초가 지나면 타임아웃으로 판정.
                if (Time.realtimeSinceStartup - connectionTime > 10)
                {
                    // Same single retry as the DS session: one reopen after 10 seconds, then
                    // failure is reported through OnException.
                    if (retryCount < 1)
                    {
                        CloseTownServer();
                        OpenTownServer(ip, port);
                        connectionTime = Time.realtimeSinceStartup;
                        ++retryCount;
                    }
                    else
                    {
                        OnException(new SystemResult(SystemResultCode.Network_ConnectionFailed));
                        yield break;
                    }
                }

                yield return new WaitForSeconds(0.1f);
            }
            else if (connState == ConnectionState.Connected)
            {
                // 연결 성공.
                NetworkHelper.SendTSAccountAuth(this.authContext);
                quit = true;
            }
            else if (connState == ConnectionState.Disconnected)
            {
                // 연결 실패.
                quit = true;
            }
        }

        // Polling for connection status.
        quit = false;
        // Also reached after a failed connect, where no UI message is shown; in that case
        // OnTSDisconnected fires on the first pass.
        while (!quit)
        {
            ConnectionState connState = GetConnectionState(TSocketType.TS);
            if (connState == ConnectionState.Disconnected)
            {
                authContext.OnTSDisconnected();
                quit = true;
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
            }
        }
    }

    public void ReleaseAuthSessions()
    {
        // Stops the tracking coroutine before authContext is cleared, so no disconnect callback
        // runs on null. Only DS is closed here; EndAuthSessions also closes TS.
        this.runner.StopAllCoroutines();

        this.authContext = null;
        CloseDispatchServer();
    }

    public void EndAuthSessions()
    {
        ReleaseAuthSessions();
        CloseTownServer();
    }
}
