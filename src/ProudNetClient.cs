using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Core;
using Core.Utility;
using Nettention.Proud;
using QuavaRix;
using Action = Core.Action;

/// <summary>
///     ProudNet 을 이용한 NetClient 클래스
/// </summary>
public class ProudNetClient : INetClient
{
    #region Private Fields
    
	// 소켓 타입
	private TSocketType socketType;

    // ProudNet의 NetClient 객체
    protected NetClient conn;

    // 세션 상태
    protected ConnectionState connState;

    // Offline 상태
    protected bool isOffline;

    // 메시지 타입 맵
    private Dictionary<int, Type> messageMap;

    // 메시지 핸들러
    private Core.Action<object, object> messageHandler;

    // 예외 핸들러
    private Core.Action<SystemResult> exceptionHandler;

    // 연결끊김 핸들러
    private Action disconnectionHandler;

    // 자동 연결 복구 사용 여부
    private bool enableACR = false;

    // 직렬화기
    protected ISerializer serializer = ProtocolSerializerFactory.Create();

    // 보낸 메시지 큐
    private Queue<MessageItem> msgQueue = new Queue<MessageItem>();

    // 메시지 큐 잠금
    private object mqLock = new object();



    private class MessageItem
    {
        public ReqBase Req;     // Request 객체

        public object UserData; // Response 객체

        /////

        public int IsSent;      // Request 객체 패킷이 전송되었는지 여부. 성능때문에  bool 대신 int를 사용한다. InternalSendQueue에서 사용한다.

        public long SentTick;   // Response 객체를 받았을 때 패킷 왕복시간(RTT)을 알기 위한 변수
    }
    #endregion

    #region C/D'tor
    /// <summary>
    ///     생성자
    /// </summary>
    /// <param name="messageMap">메시지 타입 맵</param>
    /// <param name="messageHandler">메시지 핸들러</param>
    /// <param name="exceptionHandler">예외 핸들러</param>
    /// <param name="disconnectionHandler">연결끊김 핸들러</param>
    public ProudNetClient(TSocketType socketType,
                          bool enableACR,
                          Dictionary<int, Type> messageMap,
                          Core.Action<object, object> messageHandler,
                          Core.Action<SystemResult> exceptionHandler,
                          Action disconnectionHandler)
    {
		this.socketType = socketType;

		// 객체 생성
		this.conn = new NetClient()
		{
			JoinServerCompleteHandler = OnServerJoin,
			LeaveServerHandler = OnServerLeave,
			ReceivedUserMessageHandler = OnReceiveUserMessage,

			ChangeServerUdpStateHandler = OnChangeServerUdpState,
			ChangeP2PRelayStateHandler = OnChangeP2PRelayState,
			P2PMemberJoinHandler = OnP2PMemberJoin,
			P2PMemberLeaveHandler = OnP2PMemberLeave,

			SynchronizeServerTimeHandler = OnSynchronizeServerTime,

			InformationHandler = OnInfomation,
			WarningHandler = OnWarning,
			ErrorHandler = OnError,
			ExceptionHandler = OnException,

			ServerOfflineHandler = OnServerOffline,
			ServerOnlineHandler = OnServerOnline,
		    P2PMemberOfflineHandler = OnP2PMemberOffline,
			P2PMemberOnlineHandler = OnP2PMemberOnline
		};

        this.messageMap = messageMap;
        this.messageHandler = messageHandler;
        this.exceptionHandler = exceptionHandler;
        this.disconnectionHandler = disconnectionHandler;

        // 기본값 설정
        this.connState = ConnectionState.Disconnected;
        this.enableACR = enableACR;
    }
    #endregion

    #region INetClient의 멤버들
    public ConnectionState GetConnectionState()
    {
        return connState;
    }

    public bool IsOffline()
    {
        return isOffline;
    }

    /// <summary>
    ///     서버에 접속을 시도한다
    /// </summary>
    /// <param name="ip">ip</param>
    /// <param name="port">port</param>
    public void Open(string ip, int port)
    {
        // 이미 접속 중이거나 시도 중일 때는 무시한다
        if (connState == ConnectionState.Connected)
        {
            NCon.LogWarning("[Open] Leave, already opened");
            return;
        }
        if (connState == ConnectionState.Connecting)
        {
            NCon.LogWarning("[Open] Leave, waiting");
            return;
        }

        // 서버에 연결한다
        NetConnectionParam param = new NetConnectionParam();
        param.protocolVersion.Set(new System.Guid("00000000-0000-0000-0000-000000000000"));    // 시용자가 정의한 NetConnectionParam의 서버/클라이언트의 매핑 정보를 생성하여 전달한다.
        param.serverIP = ip;
        param.serverPort = (ushort)port;
        param.enableAutoConnectionRecovery = enableACR; // 자동 연결 복구 사용 여부

        // Marked Connecting before Connect so a second Open during the attempt is ignored; it
        // becomes Connected only in OnServerJoin.
        connState = ConnectionState.Connecting;
		// Requests left over from an earlier session are discarded so a reply on the new
		// connection cannot be matched to them.
		ClearMessageQueue();

        bool result = false;
        // Reset here so a failed earlier session does not leave the flag set for the new attempt.
        isOffline = false;
        try
        {
			result = conn.Connect(param);
        }
        catch (Exception e)
        {
	        EventLogManager.Instance.OnDotNetException(e, "ProudNetClient.Open");
        }
        // Connect returning false or throwing is both treated as failure; state goes back to
        // Disconnected so Open can be retried.
        if (result == false)
        {
            connState = ConnectionState.Disconnected;
            String strLog = String.Format("[Open] Leave, cannot connect to town server, ip:{0}, port:{1}", ip, port);
            NCon.LogError(strLog);
            exceptionHandler(new SystemResult(SystemResultCode.Network_ConnectionFailed, strLog));
        }
    }

    /// <summary>
    ///     서버와 패킷을 끊는다
    /// </summary>
    public void Close()
    {
        // The queue is cleared and the state reset only when not already disconnected, so repeated
        // calls do nothing.
        if (connState != ConnectionState.Disconnected)
        {
			ClearMessageQueue();
            conn.Disconnect();
            connState = ConnectionState.Disconnected;
        }
    }

    /// <summary>
    ///     자원을 해제한다
    /// </summary>
    public void Quit()
    {
		ClearMessageQueue();

        connState = ConnectionState.Disconnected;
        // After Dispose this client cannot be reopened; the queue is cleared first so no item is
        // kept.
        conn.Dispose();
    }

    public int GetLocalHostID()
    {
        return (int)conn.GetLocalHostID();
    }

    // 지정된 원격 호스트의 public address(NAT에 할당된 address)를 반환한다
    // 로컬 호스트가 만약 보이지 않는 뒷편에 숨어 있으면 ref_ipEndPoint.address, port가 모두 0이다.
    // CNetSecureConnectionMode.AllHostSecure를 하면 이 메서드의 사용은 권장되지 않는다
    public bool GetPublicAddress(ref System.Net.IPEndPoint ipEndPoint)
    {
        return conn.GetPublicAddress(ref ipEndPoint);
    }
    #endregion

    #region MonoBehaviour의 멤버들
    public void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
        }
    }
    #endregion

	private void ClearMessageQueue()
	{
		lock (mqLock)
		{
			msgQueue.Clear();
		}
	}
    
    #region INetClient의 멤버들
    /// <summary>
    ///     서버에 메시지를 보낸다
    /// </summary>
    /// <param name="payload">페이로드</param>
    /// <param name="userData">사용자 데이터</param>
    public void Send(ReqBase payload, object userData)
    {
        // Requests made while not connected are dropped silently, with no error reported to the
        // caller.
        if (connState != ConnectionState.Connected)
        {
            return;
        }

        lock (mqLock)
        {
            // Each request is queued before sending; InternalSendQueue then sends only the head,
            // so at most one request is in flight at a time.
            msgQueue.Enqueue(new MessageItem
            {
                Req = payload,
                UserData = userData,
                IsSent = 0
            });
        }

        InternalSendQueue();
    }
    #endregion

    #region INetClient의 멤버들 - 그룹원 사이 통신
    /// <summary>
    ///     그룹원에 Rmi 메시지를 보낸다 - 서버를 거쳐 전달된다
    /// </summary>
    /// <param name="payload">페이로드</param>
    /// <param name="p2pOption">P2P 송수신 옵션</param>
    public void SendRoute(RouteBase payload, P2POption p2pOption)
    {
        if (connState != ConnectionState.Connected)
        {
            return;
        }

        // 페이로드를 시리얼라이징한다
        MemoryStream ms = new MemoryStream();
        BinaryWriter bw = new BinaryWriter(ms);

        int msgId = MessageHash.ToId(payload.GetType());
        // The id is written ahead of the serialized body so the receiver can pick the type before
        // deserializing.
        bw.Write(msgId);

        try
        {
            var sr = ProtocolSerializerFactory.Create();
            sr.Serialize(ms, payload);
        }
        catch (Exception e)
        {
            String strLog = String.Format("[SendRoute] Leave, cannot serialize message, msgid:{0}, msgtype:{1}", msgId, payload.GetType());
            NCon.LogError(strLog);
            exceptionHandler(new SystemResultWithException(SystemResultCode.Network_SendFailed, e, strLog));
            return;
        }

        RmiContext rmi = null;
        // Any other option leaves rmi null and passes it on as is.
        switch (p2pOption)
        {
            case P2POption.ReliableSend:
                rmi = RmiContext.ReliableSend;
                break;

            case P2POption.UnreliableSend:
                rmi = RmiContext.UnreliableSend;
                break;
        }

        // 보낸다
        ByteArray ba = new ByteArray(ms.GetBuffer(), (int)ms.Length);
        if (conn.SendUserMessage(HostID.HostID_Server, rmi, ba) == false)
        {
            String strLog = String.Format("[SendRoute] Leave, cannot send message, msgid:{0}, msgtype:{1}", msgId, payload.GetType());
            NCon.LogError(strLog);
            exceptionHandler(new SystemResult(SystemResultCode.Network_SendFailed, strLog));
            return;
        }

        if (GameConfig.EnableNetStats)
        {
            NetStats.LogSend(payload.GetType(), ms.Length);
        }
    }

    /// <summary>
    ///     지정된 그룹원에 메시지를 보낸다
    /// </summary>
    /// <param name="groupId">수신자 ID</param>
    /// <param name="payload">보낼 메시지</param>
    /// <param name="p2pOption">P2P 송수신 옵션</param>
    public void SendRouteTo(int groupId, RouteBase payload, P2POption p2pOption)
    {
        if (connState != ConnectionState.Connected)
        {
            return;
        }

        // 페이로드를 시리얼라이징한다
        MemoryStream ms = new MemoryStream();
        try
        {
            var sr = ProtocolSerializerFactory.Create();
            sr.Serialize(ms, payload);
        }
        catch (Exception)
        {
            string strLog = String.Format("[SendRoute] Leave, cannot serialize message, groupId:{0}, msgtype:{1}", groupId, payload.GetType());
            NCon.LogError(strLog);
            exceptionHandler(new SystemResult(SystemResultCode.Network_SerialzationFailed, strLog));
            return;
        }

        RmiContext rmi = null;
        switch (p2pOption)
        {
            case P2POption.ReliableSend:
                rmi = RmiContext.ReliableSend;
                break;

            case P2POption.UnreliableSend:
                rmi = RmiContext.UnreliableSend;
                break;
        }

        // 보낸다
        ByteArray ba = new ByteArray(ms.GetBuffer(), (int)ms.Length);
        // The base implementation always fails, so without an override every call reports
        // Network_SendRmiFailed.
        bool result = OnSendRoute(groupId, payload, rmi, ba);
        if (result == false)
        {
            String strLog = String.Format("[SendRoute] Leave, cannot send rmi message, groupId:{0}, msgtype:{1}", groupId, payload.GetType());
            NCon.LogError(strLog);
            exceptionHandler(new SystemResult(SystemResultCode.Network_SendRmiFailed, strLog));
            return;
        }


        if (GameConfig.EnableNetStats)
        {
            NetStats.LogSend(payload.GetType(), ms.Length);
        }
    }
    #endregion

    /// <summary>
    ///     패킷 송수신을 수행한다
    /// </summary>
    public void Update()
    {
        // FramMove 수행
        conn.FrameMove();
    }
    #region Protected 메서드
    /// <summary>
    ///     그룹원에게 RMI 메시지를 보낸다 - 하위 클래스에서 구현한다
    /// </summary>
    /// <param name="groupId">그룹 아이디</param>
    /// <param name="payload">페이로드</param>
    protected virtual bool OnSendRoute(int groupId, RouteBase payload, RmiContext rmiCtx, ByteArray data)
    {
        DCon.LogError("Override this");
        return false;
    }

    /// <summary>
    /// For subclasses that receive RMI messages with the type already known, so no id prefix is
    /// read.
    /// </summary>
    protected void OnReceiveRmi(HostID remote, RmiContext rmiContext, Type msgType, ByteArray payload)
    {
        // 페이로드를 디시리얼라이징한다
        MemoryStream ms = new MemoryStream(payload.data, 0, payload.Count, false);
        object msgObject = null;
        try
        {
            var sr = ProtocolSerializerFactory.Create();
            msgObject = sr.Deserialize(msgType, ms);

            // Traffic is counted only after deserialization succeeds.
            if (GameConfig.EnableNetStats)
            {
                NetStats.LogReceive(msgType, ms.Length);
            }
        }
        catch (Exception e)
        {
            string strLog = String.Format("[OnReceiveRmi] Leave, cannot deserialize message, msgType:{0}", msgType);
            NCon.LogError(strLog);
            exceptionHandler(new SystemResultWithException(SystemResultCode.Network_DeserialzationFailed, e, strLog));
            return;
        }

        // 라우트 메시지인 경우 메시지 핸들러로 전달
        if (msgObject is RouteBase)
        {
            // Only route messages are passed on; any other deserialized type is dropped here.
            messageHandler(msgObject, remote); // 여기서는 UserData가 필요없음
        }
    }
    #endregion

    #region ProudNet에 전달되는 핸들러
    /// <summary>
    ///     서버에 연결이 되었을 때 수행된다
    /// </summary>
    /// <param name="info">결과</param>
    /// <param name="replyFromServer">OnConnectComplete, OnJoinServerComplete에 대응. 서버 -> 클라이언트로 접속 직후 보내주는 바이트 스트림</param>
    private void OnServerJoin(ErrorInfo info, ByteArray replyFromServer)
    {
        if (info.errorType == ErrorType.Ok)
        {
            // Sending is allowed only from this point, since Send and SendRoute require Connected.
            connState = ConnectionState.Connected;
            isOffline = false;
        }
        else
        {
            connState = ConnectionState.Disconnected;
            isOffline = true;
            // Queued requests are cleared whenever the session ends or fails, since their replies
            // can no longer arrive.
            ClearMessageQueue();

            exceptionHandler(new SystemResult(SystemResultCode.Network_ConnectionFailed, info.comment));
        }
    }

    /// <summary>
    ///     서버와의 연결이 끊어졌을 때 수행된다
    /// </summary>
    /// <param name="info">결과</param>
    private void OnServerLeave(ErrorInfo info)
    {
        connState = ConnectionState.Disconnected;
	    ClearMessageQueue();

        // Called for every server leave, including a connection closed by this client if the
        // library reports it.
        disconnectionHandler();
    }

    /// <summary>
    ///     메시지를 수신했을 때 수행된다
    /// </summary>
    /// <param name="sender">송신자 ID</param>
    /// <param name="payload">페이로드</param>
    private void OnReceiveUserMessage(HostID sender, RmiContext rmiContext, ByteArray payload)
    {
        long receiveTick = DateTime.Now.Ticks;

        // 페이로드를 디시리얼라이징한다
        MemoryStream ms = new MemoryStream(payload.data, 0, payload.Count, false);
        BinaryReader br = new BinaryReader(ms);

        // Every user message starts with a 4-byte message id written by the sender; the serializer
        // reads the rest of the same stream after it.
        int msgId = br.ReadInt32();
        Type msgType;
        // Ids not in the map are reported and the message is discarded, so the map must hold every
        // id the server can send.
        if (messageMap.TryGetValue(msgId, out msgType) == false)
        {
            String strLog = String.Format("[OnReceived] Leave, unknown message, msgid:{0}", msgId);
            NCon.LogError(strLog);
            exceptionHandler(new SystemResult(SystemResultCode.Network_UnknownMessage, strLog));
            return;
        }

        object msgObject = null;
        try
        {
            var sr = ProtocolSerializerFactory.Create();
            msgObject = sr.Deserialize(msgType, ms);

            if (GameConfig.EnableNetStats)
            {
                NetStats.LogReceive(msgType, ms.Length);
            }
        }
        catch (Exception e)
        {
            string strLog = String.Format("[OnReceived] Leave, cannot deserialize message, msgid:{0}, msgtype:{1}", msgId, msgType);
            NCon.LogError(strLog);
            exceptionHandler(new SystemResultWithException(SystemResultCode.Network_DeserialzationFailed, e, strLog));
            return;
        }

        // 메시지 종류에 따라 처리
        if (msgObject is RouteBase)
        {
            messageHandler(msgObject, sender);
        }
        else if (msgObject is NotiBase)
        {
            // 알림인 경우 메시지 핸들러로 전달
            messageHandler(msgObject, null);
        }
        else if(msgObject is AckBase)
        {
            // Replies are matched to requests purely by order: any AckBase takes the oldest queued
            // item, because only the head is ever sent and it stays queued until its reply
            // arrives. An ack arriving with an empty queue (for example after a clear on
            // reconnect) is dropped without reaching the handler.
            MessageItem messageItem = null;
            lock (mqLock)
            {
                if (msgQueue.Count > 0)
                {
                    messageItem = msgQueue.Dequeue();
                }

            }

            // 응답인 경우 이전 메시지를 꺼낸 후 메시지 핸들러로 전달
            if (messageItem != null)
            {
                // DateTime ticks are 100 ns, so dividing by 10000 gives milliseconds; e.g.
                // 2,500,000 ticks elapsed is 250 ms. The value is only computed here and is not
                // passed on.
                long RTT = (receiveTick - messageItem.SentTick) / 10000;     // 패킷에 걸린 시간(ms 단위로 변경)

                messageHandler(msgObject, messageItem.UserData);
            }

            // The head was just removed, so this sends the next waiting request; without it the
            // queue would stall after the first reply.
            InternalSendQueue();
        }
    }

    /// <summary>
    ///     UDP 통신에 장애가 발생했을 때 수행된다
    /// </summary>
    /// <param name="reason">UDP 통신에 장애가 생긴 원인</param>
    private void OnChangeServerUdpState(ErrorType reason)
    {
    }

    /// <summary>
    ///     P2P 통신에 장애가 발생했을 때 수행된다
    /// </summary>
    /// <param name="remoteHostId">장애가 생긴 P2P 상대</param>
    /// <param name="reason">P2P 통신에 장애가 생긴 원인</param>
    private void OnChangeP2PRelayState(HostID remoteHostId, ErrorType reason)
    {
    }
    
    /// <summary>
    ///     P2P 그룹원이 추가되었을 때 수행된다
    /// </summary>
    /// <param name="memberHostId">추가된 그룹원 ID</param>
    /// <param name="groupHostId">그룹 ID</param>
    /// <param name="memberCount">그룹원 수</param>
    /// <param name="customField">추가 데이터</param>
    protected virtual void OnP2PMemberJoin(HostID memberHostId, HostID groupHostId, int memberCount, ByteArray customField)
    {
    }

    /// <summary>
    ///     P2P 그룹원이 제거되었을 때 수행된다
    /// </summary>
    /// <param name="memberHostId">제거된 그룹원 ID</param>
    /// <param name="groupHostId">그룹 ID</param>
    /// <param name="memberCount">그룹원 수</param>
    protected virtual void OnP2PMemberLeave(HostID memberHostId, HostID groupHostId, int memberCount)
    {
    }

    /// <summary>
    ///     서버 시간을 동기화시킬 때 수행된다
    /// </summary>
    private void OnSynchronizeServerTime()
    {
    }
    #endregion

    #region ProudNet에 전달되는 Info, Warning, Error, Exception 핸들러
    /// <summary>
    ///     Info 상태일 때 수행된다
    /// </summary>
    /// <param name="errorInfo">정보</param>
    private void OnInfomation(ErrorInfo errorInfo)
    {
    }

    /// <summary>
    ///     Warning 상태일 때 수행된다
    /// </summary>
    /// <param name="errorInfo">정보</param>
    private void OnWarning(ErrorInfo errorInfo)
    {
        NCon.LogWarning("[OnWarning] errorType:{0}, detailType:{1}", errorInfo.errorType, errorInfo.detailType);
    }

    /// <summary>
    ///     Error 상태일 때 수행된다
    /// </summary>
    /// <param name="errorInfo">정보</param>
    private void OnError(ErrorInfo errorInfo)
    {
        String strLog = String.Format("[OnError] errorType:{0}, detailType:{1}", errorInfo.errorType, errorInfo.detailType);
        NCon.LogError(strLog);

        exceptionHandler(new SystemResult(SystemResultCode.Network_ProudNetError, strLog));
    }

    /// <summary>
    ///     Exception 상태일 때 수행된다
    /// </summary>
    /// <param name="remoteId">송신자 ID</param>
    /// <param name="e">익셉션 객체</param>
    private void OnException(HostID remoteId, Exception e)
    {
        String strLog = String.Format("[OnException] remoteId:{0}, exception:{1}", (int)remoteId, e.ToString());
        NCon.LogError(strLog);
        exceptionHandler(new SystemResultWithException(SystemResultCode.Network_ProudNetException, e, strLog));
    }
    #endregion

    /// <summary>
    ///     서버 오프라인 상태가 되면 수행된다
    /// </summary>
    /// <param name="args"></param>
    protected virtual void OnServerOffline(Nettention.Proud.RemoteOfflineEventArgs args)
    {
        // Only the offline flag changes here; connState stays Connected while the server is
        // offline.
        isOffline = true;
    }

    /// <summary>
    ///     서버 온라인 상태가 되면 수행된다
    /// </summary>
    /// <param name="args"></param>
    protected virtual void OnServerOnline(Nettention.Proud.RemoteOnlineEventArgs args)
    {
        isOffline = false;
    }

    /// <summary>
    ///     P2P 멤버 오프라인 상태가 되면 수행된다
    /// </summary>
    /// <param name="args"></param>
    protected virtual void OnP2PMemberOffline(Nettention.Proud.RemoteOfflineEventArgs args)
    {
    }

    /// <summary>
    ///     P2P 멤버 온라인 상태가 되면 수행된다
    /// </summary>
    /// <param name="args"></param>
    protected virtual void OnP2PMemberOnline(Nettention.Proud.RemoteOnlineEventArgs args)
    {
    }

    /// <summary>
    ///     전송 큐를 확인하여 메시지를 보냄. 한 번에 하나씩 보냄.
    /// </summary>
    private void InternalSendQueue()
    {
        var currConnState = GetConnectionState();
        if (currConnState == ConnectionState.Disconnected)
        {
            NCon.LogError("[InternalSendQueue] connection closed");
            return;
        }

        MessageItem messageItem = null;
        lock (mqLock)
        {
            if (msgQueue.Count == 0)
            {
                return;
            }

            // Peek, not Dequeue: the item must stay at the head so the matching reply can find its
            // UserData.
            messageItem = msgQueue.Peek();
        }

        // Atomically marks the head as sent so that a second caller (Send and the ack path can
        // both reach here) does not transmit the same request twice. An item already marked is
        // left alone until its reply dequeues it.
        if (System.Threading.Interlocked.Exchange(ref messageItem.IsSent, 1) == 1)
        {
            return;
        }

        // 페이로드를 시리얼라이징한다
        MemoryStream ms = new MemoryStream();
        BinaryWriter bw = new BinaryWriter(ms);

        int msgId = MessageHash.ToId(messageItem.Req.GetType());
        bw.Write(msgId);

        try
        {
            var sr = ProtocolSerializerFactory.Create();
            sr.Serialize(ms, messageItem.Req);
        }
        catch (Exception e)
        {
            // On failure the head is removed so later requests are not blocked behind a request
            // that will never get a reply. The following requests are not sent until another Send
            // or reply triggers this method.
            lock (mqLock)
            {
                if (msgQueue.Count > 0)
                {
                    msgQueue.Dequeue();
                }
            }
            string strLog = String.Format("[InternalSendQueue] cannot serialize message, msgid:{0}, msgtype:{1}", msgId, messageItem.Req.GetType());
            NCon.LogError(strLog);
            exceptionHandler(new SystemResultWithException(SystemResultCode.Network_SerialzationFailed, e, strLog));
            return;
        }

        // 보낸다
        ByteArray ba = new ByteArray(ms.GetBuffer(), (int)ms.Length);
        
        // Set before sending so the reply cannot be timed against a stale or zero tick.
        messageItem.SentTick = DateTime.Now.Ticks;	// RTT 계산을 위해 보낸 시각 설정 
        if (conn.SendUserMessage(HostID.HostID_Server, RmiContext.ReliableSend, ba) == false)
        {
            // Same removal as for serialization failure; without it the queue would stay stuck on
            // an item marked sent with no reply coming.
            lock (mqLock)
            {
                if (msgQueue.Count > 0)
                {
                    msgQueue.Dequeue();
                }
            }
            string strLog = String.Format("[InternalSendQueue] cannot send message, msgid:{0}, msgtype:{1}", msgId, messageItem.Req.GetType());
            NCon.LogError(strLog);
            exceptionHandler(new SystemResult(SystemResultCode.Network_SendFailed, strLog));
            return;
        }

        if (GameConfig.EnableNetStats)
        {
            NetStats.LogSend(messageItem.Req.GetType(), ms.Length);
        }
    }

    public void PrintStats()
    {
        if (conn != null)
        {
            DevCon.Log("LocalHostID : {0}", (int)conn.LocalHostID);
            NetClientStats stats = conn.GetStats();
            DevCon.Log("Server UDP Enabled : {0}", stats.serverUdpEnabled);
            DevCon.Log("Direct P2P Enabled Peer Count : {0}", stats.directP2PEnabledPeerCount);
            DevCon.Log("Remote Peer Count : {0}", stats.remotePeerCount);
            DevCon.Log("Total TCP Send Bytes : {0:N0}", stats.totalTcpSendBytes);
            DevCon.Log("Total TCP Receive Bytes : {0:N0}", stats.totalTcpReceiveBytes);
            DevCon.Log("Total TCP Send Count : {0:N0}", stats.totalTcpSendCount);
            DevCon.Log("Total TCP Receive Count : {0:N0}", stats.totalTcpReceiveCount);
            DevCon.Log("Total UDP Send Bytes : {0:N0}", stats.totalUdpSendBytes);
            DevCon.Log("Total UDP Receive Bytes : {0:N0}", stats.totalUdpReceiveBytes);
            DevCon.Log("Total UDP Send Count : {0:N0}", stats.totalUdpSendCount);
            DevCon.Log("Total UDP Receive Count : {0:N0}", stats.totalUdpReceiveCount);
        }
    }
}
