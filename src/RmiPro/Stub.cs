/*
 * Routes incoming remote calls to handler delegates. ProcessReceivedMessage reads an RmiID from
 * the front of a received message and switches on it. Each known ID from 1001 to 1020 builds an
 * RmiContext, reads one ByteArray argument and lets core check the read. It can also report the
 * call through NotifyCallFromStub and the profiling hooks, then calls the matching public delegate
 * field. Handlers are plugged in by assigning those fields, and the profiling hooks run only when
 * the inherited enableStubProfiling flag is set.
 */
using Nettention.Proud;

namespace RmiPro
{
 /// <summary>
 /// Every call carries a single raw ByteArray, so this stub does not decode payloads further.
 /// Decoding each payload is left to whatever handler is assigned to the matching field.
 /// </summary>
 internal class Stub : RmiStub
 {
  /// <summary>
  /// These names are passed as rmiName to PostCheckReadMessage, NotifyCallFromStub,
  /// ShowNotImplementedRmiWarning and both profiling summaries. Renaming one changes what all of
  /// those report for that call, but not the RmiID it is routed by.
  /// </summary>
  private const string RmiName_Emotion = "Emotion";
  private const string RmiName_PositionSpawn = "PositionSpawn";
  private const string RmiName_PositionMove = "PositionMove";
  private const string RmiName_FurnitureSit = "FurnitureSit";
  private const string RmiName_FieldDecoSit = "FieldDecoSit";
  private const string RmiName_FacilitySit = "FacilitySit";
  private const string RmiName_Unsit = "Unsit";
  private const string RmiName_FurnitureLie = "FurnitureLie";
  private const string RmiName_FieldDecoLie = "FieldDecoLie";
  private const string RmiName_FacilityLie = "FacilityLie";
  private const string RmiName_Unlie = "Unlie";
  private const string RmiName_FurniturePlay = "FurniturePlay";
  private const string RmiName_FieldDecoPlay = "FieldDecoPlay";
  private const string RmiName_FacilityPlay = "FacilityPlay";
  private const string RmiName_Unplay = "Unplay";
  private const string RmiName_FurnitureDice = "FurnitureDice";
  private const string RmiName_FieldDecoDice = "FieldDecoDice";
  private const string RmiName_FacilityDice = "FacilityDice";
  /// <summary>
  /// Only UpdateState follows this constant. It is the last name in the list and matches the
  /// highest case ID, 1020.
  /// </summary>
  private const string RmiName_PondFishing = "PondFishing";
  private const string RmiName_UpdateState = "UpdateState";
  /// <summary>
  /// Aliases the name of the lowest handled ID, 1001. Nothing else in this class reads it.
  /// </summary>
  private const string RmiName_First = RmiName_Emotion;

   /// <summary>
   /// All twenty delegate types share one signature: the sender's HostID, the per-call RmiContext
   /// and the raw ByteArray. A handler returns true when it dealt with the call.
   /// </summary>
   public delegate bool EmotionDelegate(HostID remote, RmiContext rmiContext, ByteArray payload);
   public delegate bool PositionSpawnDelegate(HostID remote, RmiContext rmiContext, ByteArray payload);
   public delegate bool PositionMoveDelegate(HostID remote, RmiContext rmiContext, ByteArray payload);
   public delegate bool FurnitureSitDelegate(HostID remote, RmiContext rmiContext, ByteArray payload);
   public delegate bool FieldDecoSitDelegate(HostID remote, RmiContext rmiContext, ByteArray payload);
   public delegate bool FacilitySitDelegate(HostID remote, RmiContext rmiContext, ByteArray payload);
   public delegate bool UnsitDelegate(HostID remote, RmiContext rmiContext, ByteArray payload);
   public delegate bool FurnitureLieDelegate(HostID remote, RmiContext rmiContext, ByteArray payload);
   public delegate bool FieldDecoLieDelegate(HostID remote, RmiContext rmiContext, ByteArray payload);
   public delegate bool FacilityLieDelegate(HostID remote, RmiContext rmiContext, ByteArray payload);
   public delegate bool UnlieDelegate(HostID remote, RmiContext rmiContext, ByteArray payload);
   public delegate bool FurniturePlayDelegate(HostID remote, RmiContext rmiContext, ByteArray payload);
   public delegate bool FieldDecoPlayDelegate(HostID remote, RmiContext rmiContext, ByteArray payload);
   public delegate bool FacilityPlayDelegate(HostID remote, RmiContext rmiContext, ByteArray payload);
   public delegate bool UnplayDelegate(HostID remote, RmiContext rmiContext, ByteArray payload);
   public delegate bool FurnitureDiceDelegate(HostID remote, RmiContext rmiContext, ByteArray payload);
   public delegate bool FieldDecoDiceDelegate(HostID remote, RmiContext rmiContext, ByteArray payload);
   public delegate bool FacilityDiceDelegate(HostID remote, RmiContext rmiContext, ByteArray payload);
   public delegate bool PondFishingDelegate(HostID remote, RmiContext rmiContext, ByteArray payload);
   public delegate bool UpdateStateDelegate(HostID remote, RmiContext rmiContext, ByteArray payload);
   /// <summary>
   /// Both hooks start as empty anonymous methods, so invoking them is harmless even if nobody
   /// assigned them. They are invoked only inside enableStubProfiling blocks.
   /// </summary>
   public AfterRmiInvocationDelegate AfterRmiInvocation = new AfterRmiInvocationDelegate(delegate (AfterRmiSummary summary){ });
   public BeforeRmiInvocationDelegate BeforeRmiInvocation = new BeforeRmiInvocationDelegate(delegate (BeforeRmiSummary summary){ });
   /// <summary>
   /// Every handler field starts as a method that returns false. An unassigned RMI is still read
   /// and counted as handled, but ProcessReceivedMessage then raises ShowNotImplementedRmiWarning
   /// with that RMI's name.
   /// </summary>
   public EmotionDelegate Emotion = new EmotionDelegate(delegate (HostID remote, RmiContext rmiContext, ByteArray payload){ return false; });
   public PositionSpawnDelegate PositionSpawn = new PositionSpawnDelegate(delegate (HostID remote, RmiContext rmiContext, ByteArray payload){ return false; });
   public PositionMoveDelegate PositionMove = new PositionMoveDelegate(delegate (HostID remote, RmiContext rmiContext, ByteArray payload){ return false; });
   public FurnitureSitDelegate FurnitureSit = new FurnitureSitDelegate(delegate (HostID remote, RmiContext rmiContext, ByteArray payload){ return false; });
   public FieldDecoSitDelegate FieldDecoSit = new FieldDecoSitDelegate(delegate (HostID remote, RmiContext rmiContext, ByteArray payload){ return false; });
   public FacilitySitDelegate FacilitySit = new FacilitySitDelegate(delegate (HostID remote, RmiContext rmiContext, ByteArray payload){ return false; });
   public UnsitDelegate Unsit = new UnsitDelegate(delegate (HostID remote, RmiContext rmiContext, ByteArray payload){ return false; });
   public FurnitureLieDelegate FurnitureLie = new FurnitureLieDelegate(delegate (HostID remote, RmiContext rmiContext, ByteArray payload){ return false; });
   public FieldDecoLieDelegate FieldDecoLie = new FieldDecoLieDelegate(delegate (HostID remote, RmiContext rmiContext, ByteArray payload){ return false; });
   public FacilityLieDelegate FacilityLie = new FacilityLieDelegate(delegate (HostID remote, RmiContext rmiContext, ByteArray payload){ return false; });
   public UnlieDelegate Unlie = new UnlieDelegate(delegate (HostID remote, RmiContext rmiContext, ByteArray payload){ return false; });
   public FurniturePlayDelegate FurniturePlay = new FurniturePlayDelegate(delegate (HostID remote, RmiContext rmiContext, ByteArray payload){ return false; });
   public FieldDecoPlayDelegate FieldDecoPlay = new FieldDecoPlayDelegate(delegate (HostID remote, RmiContext rmiContext, ByteArray payload){ return false; });
   public FacilityPlayDelegate FacilityPlay = new FacilityPlayDelegate(delegate (HostID remote, RmiContext rmiContext, ByteArray payload){ return false; });
   public UnplayDelegate Unplay = new UnplayDelegate(delegate (HostID remote, RmiContext rmiContext, ByteArray payload){ return false; });
   public FurnitureDiceDelegate FurnitureDice = new FurnitureDiceDelegate(delegate (HostID remote, RmiContext rmiContext, ByteArray payload){ return false; });
   public FieldDecoDiceDelegate FieldDecoDice = new FieldDecoDiceDelegate(delegate (HostID remote, RmiContext rmiContext, ByteArray payload){ return false; });
   public FacilityDiceDelegate FacilityDice = new FacilityDiceDelegate(delegate (HostID remote, RmiContext rmiContext, ByteArray payload){ return false; });
   /// <summary>
   /// Like the other fields, this can be replaced at any time. Because the switch reads the field
   /// at each dispatch, the next message uses the new handler.
   /// </summary>
   public PondFishingDelegate PondFishing = new PondFishingDelegate(delegate (HostID remote, RmiContext rmiContext, ByteArray payload){ return false; });
   public UpdateStateDelegate UpdateState = new UpdateStateDelegate(delegate (HostID remote, RmiContext rmiContext, ByteArray payload){ return false; });

   /// <summary>
   /// The switch below handles IDs 1001 to 1020. Keep Common.RmiIDList and the case labels in step
   /// when an RMI is added or removed.
   /// </summary>
   public override RmiID[] GetRmiIDList { get {return Common.RmiIDList; } }
   /// <summary>
   /// Returns false, with the read offset put back, when no RmiID can be read or the ID is not one
   /// of the twenty cases. Otherwise the message is consumed and true is returned, whatever the
   /// handler returned.
   /// </summary>
   public override bool ProcessReceivedMessage(ReceivedMessage pa,object hostTag)
   {
    HostID remote=pa.RemoteHostID;
    // A missing sender only produces a warning. Dispatch continues with HostID_None as the remote
    // passed to the handler and summaries.
    if(remote==HostID.HostID_None)
     ShowUnknownHostIDWarning(remote);
    Message __msg=pa.ReadOnlyMessage;
    // The offset is saved before the ID is read so both failure paths can rewind the message to
    // exactly where it started.
    int __idx=__msg.ReadOffset;
    RmiID __rmiID=RmiID.RmiID_None;
    // __rmiID is preset to RmiID_None, but on a failed read the method returns before switching,
    // so that value never selects a case.
    if(!__msg.Read(out __rmiID))
    {
     __msg.ReadOffset = __idx;
     return false;
    }
    // Each case repeats its ID as a literal in up to four places (label, notification, both
    // summaries). For example, 1001 appears four times in the Emotion case, so renumbering a call
    // means changing all of them.
    switch(__rmiID)
    {
     // Emotion, ID 1001. This case passes the literal "Emotion" where the other cases use their
     // RmiName constant. The text is the same as RmiName_Emotion, so reports match.
     case /*name=Emotion,Direction=C2S*/ (RmiID)1001:
      {
       // A fresh RmiContext is built for every call from the received message's sender, relay
       // flag, encryption and compression modes, plus the hostTag passed in by the caller.
       RmiContext __rmiContext = new RmiContext();
       __rmiContext.sentFrom=pa.RemoteHostID;
       __rmiContext.relayed=pa.IsRelayed;
       __rmiContext.hostTag=hostTag;
       __rmiContext.encryptMode=pa.EncryptMode;
       __rmiContext.compressMode=pa.CompressMode;
       ByteArray payload;
       // Reads the single ByteArray argument. PostCheckReadMessage then receives the message with
       // its read offset past that argument, along with the RMI name to report under.
       Marshaler.Read(__msg, out payload);
       core.PostCheckReadMessage(__msg,"Emotion" );
       // Notification runs before the profiling hook and before the handler, so a listener sees
       // the call even if the handler later returns false.
       if( enableNotifyCallFromStub )
       {
        string __notifyCallFromStubText = string.Empty;
        // The argument text is payload's string form followed by a comma, giving one comma-ended
        // entry per argument. This RMI has exactly one.
        __notifyCallFromStubText+= payload+",";
        NotifyCallFromStub(/*RmiID*/ (RmiID)1001, "Emotion", __notifyCallFromStubText);
       }
       // The before-summary carries ID, name, remote and hostTag but no time. Only the
       // after-summary gets elapsedTime.
       if( enableStubProfiling )
       {
        BeforeRmiSummary summary = new BeforeRmiSummary();
        summary.rmiID = (RmiID)1001;
        summary.rmiName = "Emotion";
        summary.hostID = remote;
        summary.hostTag = hostTag;
        BeforeRmiInvocation(summary);
       }
       // The start time is taken after notification and the before-hook. elapsedTime therefore
       // covers the handler plus the not-implemented check. Example: start 5000 ms, handler done
       // and warning skipped at 5003 ms gives elapsedTime 3.
       long __fpbgn=PreciseCurrentTime.GetTimeMs();
       // The handler is called synchronously inside ProcessReceivedMessage, so a slow handler
       // delays the return of this method.
       bool __ret = Emotion(remote,__rmiContext,payload);
       // A false return only logs a warning. It does not change the true returned at the end, so
       // the message still counts as handled.
       if( !__ret )
        core.ShowNotImplementedRmiWarning("Emotion");
       if( enableStubProfiling )
       {
        AfterRmiSummary summary = new AfterRmiSummary();
        summary.rmiID = (RmiID)1001;
        summary.rmiName = "Emotion";
        summary.hostID = remote;
        summary.hostTag = hostTag;
        // Subtracts the start stamp from a second GetTimeMs reading. The result is in milliseconds
        // because both come from the same clock.
        summary.elapsedTime = PreciseCurrentTime.GetTimeMs()-__fpbgn;
        AfterRmiInvocation(summary);
       }
      }
      // Leaving any case by break falls through to the final return true.
      break;
     // PositionSpawn, ID 1002. Same steps as 1001, but the name comes from RmiName_PositionSpawn
     // everywhere in this case.
     case /*name=PositionSpawn,Direction=C2S*/ (RmiID)1002:
      {
       RmiContext __rmiContext = new RmiContext();
       __rmiContext.sentFrom=pa.RemoteHostID;
       __rmiContext.relayed=pa.IsRelayed;
       __rmiContext.hostTag=hostTag;
       __rmiContext.encryptMode=pa.EncryptMode;
       __rmiContext.compressMode=pa.CompressMode;
       ByteArray payload;
       Marshaler.Read(__msg, out payload);
       // The check runs for every call, before notification or profiling, so it happens even when
       // both switches are off.
       core.PostCheckReadMessage(__msg,RmiName_PositionSpawn );
       if( enableNotifyCallFromStub )
       {
        string __notifyCallFromStubText = string.Empty;
        __notifyCallFromStubText+= payload+",";
        NotifyCallFromStub(/*RmiID*/ (RmiID)1002, RmiName_PositionSpawn, __notifyCallFromStubText);
       }
       if( enableStubProfiling )
       {
        BeforeRmiSummary summary = new BeforeRmiSummary();
        summary.rmiID = (RmiID)1002;
        summary.rmiName = RmiName_PositionSpawn;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        BeforeRmiInvocation(summary);
       }
       long __fpbgn=PreciseCurrentTime.GetTimeMs();
       // Runs the PositionSpawn field with the same remote that went into the summaries, not the
       // context's sentFrom. Both are taken from pa.RemoteHostID.
       bool __ret = PositionSpawn(remote,__rmiContext,payload);
       if( !__ret )
        core.ShowNotImplementedRmiWarning(RmiName_PositionSpawn);
       if( enableStubProfiling )
       {
        AfterRmiSummary summary = new AfterRmiSummary();
        summary.rmiID = (RmiID)1002;
        summary.rmiName = RmiName_PositionSpawn;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        summary.elapsedTime = PreciseCurrentTime.GetTimeMs()-__fpbgn;
        AfterRmiInvocation(summary);
       }
      }
      break;
     // PositionMove, ID 1003. The handler gets the payload bytes exactly as read, with no length
     // or content check here.
     case /*name=PositionMove,Direction=C2S*/ (RmiID)1003:
      {
       RmiContext __rmiContext = new RmiContext();
       __rmiContext.sentFrom=pa.RemoteHostID;
       __rmiContext.relayed=pa.IsRelayed;
       __rmiContext.hostTag=hostTag;
       __rmiContext.encryptMode=pa.EncryptMode;
       __rmiContext.compressMode=pa.CompressMode;
       ByteArray payload;
       Marshaler.Read(__msg, out payload);
       core.PostCheckReadMessage(__msg,RmiName_PositionMove );
       if( enableNotifyCallFromStub )
       {
        string __notifyCallFromStubText = string.Empty;
        __notifyCallFromStubText+= payload+",";
        NotifyCallFromStub(/*RmiID*/ (RmiID)1003, RmiName_PositionMove, __notifyCallFromStubText);
       }
       if( enableStubProfiling )
       {
        BeforeRmiSummary summary = new BeforeRmiSummary();
        summary.rmiID = (RmiID)1003;
        summary.rmiName = RmiName_PositionMove;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        BeforeRmiInvocation(summary);
       }
       long __fpbgn=PreciseCurrentTime.GetTimeMs();
       // A handler that keeps __rmiContext keeps an object no other call shares, because each case
       // creates its own.
       bool __ret = PositionMove(remote,__rmiContext,payload);
       if( !__ret )
        core.ShowNotImplementedRmiWarning(RmiName_PositionMove);
       if( enableStubProfiling )
       {
        AfterRmiSummary summary = new AfterRmiSummary();
        summary.rmiID = (RmiID)1003;
        summary.rmiName = RmiName_PositionMove;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        summary.elapsedTime = PreciseCurrentTime.GetTimeMs()-__fpbgn;
        AfterRmiInvocation(summary);
       }
      }
      break;
     // FurnitureSit, ID 1004. This is the first of three sit variants, 1004 to 1006. Each has its
     // own delegate field, so each can be wired separately.
     case /*name=FurnitureSit,Direction=C2S*/ (RmiID)1004:
      {
       RmiContext __rmiContext = new RmiContext();
       __rmiContext.sentFrom=pa.RemoteHostID;
       __rmiContext.relayed=pa.IsRelayed;
       __rmiContext.hostTag=hostTag;
       __rmiContext.encryptMode=pa.EncryptMode;
       __rmiContext.compressMode=pa.CompressMode;
       ByteArray payload;
       Marshaler.Read(__msg, out payload);
       core.PostCheckReadMessage(__msg,RmiName_FurnitureSit );
       if( enableNotifyCallFromStub )
       {
        string __notifyCallFromStubText = string.Empty;
        __notifyCallFromStubText+= payload+",";
        NotifyCallFromStub(/*RmiID*/ (RmiID)1004, RmiName_FurnitureSit, __notifyCallFromStubText);
       }
       if( enableStubProfiling )
       {
        BeforeRmiSummary summary = new BeforeRmiSummary();
        summary.rmiID = (RmiID)1004;
        summary.rmiName = RmiName_FurnitureSit;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        BeforeRmiInvocation(summary);
       }
       long __fpbgn=PreciseCurrentTime.GetTimeMs();
       // If FurnitureSit was never assigned, its default returns false here and the warning names
       // RmiName_FurnitureSit.
       bool __ret = FurnitureSit(remote,__rmiContext,payload);
       if( !__ret )
        core.ShowNotImplementedRmiWarning(RmiName_FurnitureSit);
       if( enableStubProfiling )
       {
        AfterRmiSummary summary = new AfterRmiSummary();
        summary.rmiID = (RmiID)1004;
        summary.rmiName = RmiName_FurnitureSit;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        summary.elapsedTime = PreciseCurrentTime.GetTimeMs()-__fpbgn;
        AfterRmiInvocation(summary);
       }
      }
      break;
     // FieldDecoSit, ID 1005. Same flow as 1004. Only the ID, name constant and delegate field
     // differ.
     case /*name=FieldDecoSit,Direction=C2S*/ (RmiID)1005:
      {
       RmiContext __rmiContext = new RmiContext();
       __rmiContext.sentFrom=pa.RemoteHostID;
       __rmiContext.relayed=pa.IsRelayed;
       __rmiContext.hostTag=hostTag;
       __rmiContext.encryptMode=pa.EncryptMode;
       __rmiContext.compressMode=pa.CompressMode;
       ByteArray payload;
       Marshaler.Read(__msg, out payload);
       core.PostCheckReadMessage(__msg,RmiName_FieldDecoSit );
       if( enableNotifyCallFromStub )
       {
        string __notifyCallFromStubText = string.Empty;
        __notifyCallFromStubText+= payload+",";
        NotifyCallFromStub(/*RmiID*/ (RmiID)1005, RmiName_FieldDecoSit, __notifyCallFromStubText);
       }
       if( enableStubProfiling )
       {
        BeforeRmiSummary summary = new BeforeRmiSummary();
        summary.rmiID = (RmiID)1005;
        summary.rmiName = RmiName_FieldDecoSit;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        BeforeRmiInvocation(summary);
       }
       long __fpbgn=PreciseCurrentTime.GetTimeMs();
       // The handler's bool only decides whether a warning is logged. The profiling summary that
       // follows is sent either way.
       bool __ret = FieldDecoSit(remote,__rmiContext,payload);
       if( !__ret )
        core.ShowNotImplementedRmiWarning(RmiName_FieldDecoSit);
       if( enableStubProfiling )
       {
        AfterRmiSummary summary = new AfterRmiSummary();
        summary.rmiID = (RmiID)1005;
        summary.rmiName = RmiName_FieldDecoSit;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        summary.elapsedTime = PreciseCurrentTime.GetTimeMs()-__fpbgn;
        AfterRmiInvocation(summary);
       }
      }
      break;
     // FacilitySit, ID 1006. This is the last sit variant before the standalone Unsit at 1007.
     case /*name=FacilitySit,Direction=C2S*/ (RmiID)1006:
      {
       RmiContext __rmiContext = new RmiContext();
       __rmiContext.sentFrom=pa.RemoteHostID;
       __rmiContext.relayed=pa.IsRelayed;
       __rmiContext.hostTag=hostTag;
       __rmiContext.encryptMode=pa.EncryptMode;
       __rmiContext.compressMode=pa.CompressMode;
       ByteArray payload;
       Marshaler.Read(__msg, out payload);
       core.PostCheckReadMessage(__msg,RmiName_FacilitySit );
       if( enableNotifyCallFromStub )
       {
        string __notifyCallFromStubText = string.Empty;
        __notifyCallFromStubText+= payload+",";
        NotifyCallFromStub(/*RmiID*/ (RmiID)1006, RmiName_FacilitySit, __notifyCallFromStubText);
       }
       if( enableStubProfiling )
       {
        BeforeRmiSummary summary = new BeforeRmiSummary();
        summary.rmiID = (RmiID)1006;
        summary.rmiName = RmiName_FacilitySit;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        BeforeRmiInvocation(summary);
       }
       long __fpbgn=PreciseCurrentTime.GetTimeMs();
       // When profiling is off, no summary objects are created, but the start time is still taken
       // for every call.
       bool __ret = FacilitySit(remote,__rmiContext,payload);
       if( !__ret )
        core.ShowNotImplementedRmiWarning(RmiName_FacilitySit);
       if( enableStubProfiling )
       {
        AfterRmiSummary summary = new AfterRmiSummary();
        summary.rmiID = (RmiID)1006;
        summary.rmiName = RmiName_FacilitySit;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        summary.elapsedTime = PreciseCurrentTime.GetTimeMs()-__fpbgn;
        AfterRmiInvocation(summary);
       }
      }
      break;
     // Unsit, ID 1007. It carries a payload like every other call here, even though the sit
     // variants are kept separate from it.
     case /*name=Unsit,Direction=C2S*/ (RmiID)1007:
      {
       RmiContext __rmiContext = new RmiContext();
       __rmiContext.sentFrom=pa.RemoteHostID;
       __rmiContext.relayed=pa.IsRelayed;
       __rmiContext.hostTag=hostTag;
       __rmiContext.encryptMode=pa.EncryptMode;
       __rmiContext.compressMode=pa.CompressMode;
       ByteArray payload;
       Marshaler.Read(__msg, out payload);
       core.PostCheckReadMessage(__msg,RmiName_Unsit );
       if( enableNotifyCallFromStub )
       {
        string __notifyCallFromStubText = string.Empty;
        __notifyCallFromStubText+= payload+",";
        NotifyCallFromStub(/*RmiID*/ (RmiID)1007, RmiName_Unsit, __notifyCallFromStubText);
       }
       if( enableStubProfiling )
       {
        BeforeRmiSummary summary = new BeforeRmiSummary();
        summary.rmiID = (RmiID)1007;
        summary.rmiName = RmiName_Unsit;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        BeforeRmiInvocation(summary);
       }
       long __fpbgn=PreciseCurrentTime.GetTimeMs();
       // Unsit gets its own delegate. Ending a sit is therefore not tied in this class to any of
       // 1004 to 1006.
       bool __ret = Unsit(remote,__rmiContext,payload);
       if( !__ret )
        core.ShowNotImplementedRmiWarning(RmiName_Unsit);
       if( enableStubProfiling )
       {
        AfterRmiSummary summary = new AfterRmiSummary();
        summary.rmiID = (RmiID)1007;
        summary.rmiName = RmiName_Unsit;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        summary.elapsedTime = PreciseCurrentTime.GetTimeMs()-__fpbgn;
        AfterRmiInvocation(summary);
       }
      }
      break;
     // FurnitureLie, ID 1008. This starts the lie group, 1008 to 1011, which mirrors the sit
     // group's layout.
     case /*name=FurnitureLie,Direction=C2S*/ (RmiID)1008:
      {
       RmiContext __rmiContext = new RmiContext();
       __rmiContext.sentFrom=pa.RemoteHostID;
       __rmiContext.relayed=pa.IsRelayed;
       __rmiContext.hostTag=hostTag;
       __rmiContext.encryptMode=pa.EncryptMode;
       __rmiContext.compressMode=pa.CompressMode;
       ByteArray payload;
       Marshaler.Read(__msg, out payload);
       // The name given to the check is RmiName_FurnitureLie. If it were mixed up with a
       // neighbouring constant, reports would blame the wrong RMI while dispatch stayed correct.
       core.PostCheckReadMessage(__msg,RmiName_FurnitureLie );
       if( enableNotifyCallFromStub )
       {
        string __notifyCallFromStubText = string.Empty;
        __notifyCallFromStubText+= payload+",";
        NotifyCallFromStub(/*RmiID*/ (RmiID)1008, RmiName_FurnitureLie, __notifyCallFromStubText);
       }
       if( enableStubProfiling )
       {
        BeforeRmiSummary summary = new BeforeRmiSummary();
        summary.rmiID = (RmiID)1008;
        summary.rmiName = RmiName_FurnitureLie;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        BeforeRmiInvocation(summary);
       }
       long __fpbgn=PreciseCurrentTime.GetTimeMs();
       bool __ret = FurnitureLie(remote,__rmiContext,payload);
       if( !__ret )
        core.ShowNotImplementedRmiWarning(RmiName_FurnitureLie);
       if( enableStubProfiling )
       {
        AfterRmiSummary summary = new AfterRmiSummary();
        summary.rmiID = (RmiID)1008;
        summary.rmiName = RmiName_FurnitureLie;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        summary.elapsedTime = PreciseCurrentTime.GetTimeMs()-__fpbgn;
        AfterRmiInvocation(summary);
       }
      }
      break;
     // FieldDecoLie, ID 1009. Routed only by the numeric ID. The name constant is used just for
     // reporting.
     case /*name=FieldDecoLie,Direction=C2S*/ (RmiID)1009:
      {
       RmiContext __rmiContext = new RmiContext();
       __rmiContext.sentFrom=pa.RemoteHostID;
       __rmiContext.relayed=pa.IsRelayed;
       __rmiContext.hostTag=hostTag;
       __rmiContext.encryptMode=pa.EncryptMode;
       __rmiContext.compressMode=pa.CompressMode;
       ByteArray payload;
       Marshaler.Read(__msg, out payload);
       core.PostCheckReadMessage(__msg,RmiName_FieldDecoLie );
       if( enableNotifyCallFromStub )
       {
        string __notifyCallFromStubText = string.Empty;
        __notifyCallFromStubText+= payload+",";
        NotifyCallFromStub(/*RmiID*/ (RmiID)1009, RmiName_FieldDecoLie, __notifyCallFromStubText);
       }
       if( enableStubProfiling )
       {
        BeforeRmiSummary summary = new BeforeRmiSummary();
        summary.rmiID = (RmiID)1009;
        summary.rmiName = RmiName_FieldDecoLie;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        BeforeRmiInvocation(summary);
       }
       long __fpbgn=PreciseCurrentTime.GetTimeMs();
       // The remote passed here is the message's RemoteHostID even when it was HostID_None and
       // only a warning was shown.
       bool __ret = FieldDecoLie(remote,__rmiContext,payload);
       if( !__ret )
        core.ShowNotImplementedRmiWarning(RmiName_FieldDecoLie);
       if( enableStubProfiling )
       {
        AfterRmiSummary summary = new AfterRmiSummary();
        summary.rmiID = (RmiID)1009;
        summary.rmiName = RmiName_FieldDecoLie;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        summary.elapsedTime = PreciseCurrentTime.GetTimeMs()-__fpbgn;
        AfterRmiInvocation(summary);
       }
      }
      break;
     // FacilityLie, ID 1010. Context fields are copied one by one from pa, so any RmiContext field
     // not set here keeps its default.
     case /*name=FacilityLie,Direction=C2S*/ (RmiID)1010:
      {
       RmiContext __rmiContext = new RmiContext();
       __rmiContext.sentFrom=pa.RemoteHostID;
       __rmiContext.relayed=pa.IsRelayed;
       __rmiContext.hostTag=hostTag;
       __rmiContext.encryptMode=pa.EncryptMode;
       __rmiContext.compressMode=pa.CompressMode;
       ByteArray payload;
       Marshaler.Read(__msg, out payload);
       core.PostCheckReadMessage(__msg,RmiName_FacilityLie );
       if( enableNotifyCallFromStub )
       {
        string __notifyCallFromStubText = string.Empty;
        __notifyCallFromStubText+= payload+",";
        NotifyCallFromStub(/*RmiID*/ (RmiID)1010, RmiName_FacilityLie, __notifyCallFromStubText);
       }
       if( enableStubProfiling )
       {
        BeforeRmiSummary summary = new BeforeRmiSummary();
        summary.rmiID = (RmiID)1010;
        summary.rmiName = RmiName_FacilityLie;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        BeforeRmiInvocation(summary);
       }
       long __fpbgn=PreciseCurrentTime.GetTimeMs();
       // The handler result is not stored anywhere beyond the warning check.
       bool __ret = FacilityLie(remote,__rmiContext,payload);
       if( !__ret )
        core.ShowNotImplementedRmiWarning(RmiName_FacilityLie);
       if( enableStubProfiling )
       {
        AfterRmiSummary summary = new AfterRmiSummary();
        summary.rmiID = (RmiID)1010;
        summary.rmiName = RmiName_FacilityLie;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        summary.elapsedTime = PreciseCurrentTime.GetTimeMs()-__fpbgn;
        AfterRmiInvocation(summary);
       }
      }
      break;
     // Unlie, ID 1011. This closes the lie group, just as Unsit closes the sit group.
     case /*name=Unlie,Direction=C2S*/ (RmiID)1011:
      {
       RmiContext __rmiContext = new RmiContext();
       __rmiContext.sentFrom=pa.RemoteHostID;
       __rmiContext.relayed=pa.IsRelayed;
       __rmiContext.hostTag=hostTag;
       __rmiContext.encryptMode=pa.EncryptMode;
       __rmiContext.compressMode=pa.CompressMode;
       ByteArray payload;
       Marshaler.Read(__msg, out payload);
       core.PostCheckReadMessage(__msg,RmiName_Unlie );
       if( enableNotifyCallFromStub )
       {
        string __notifyCallFromStubText = string.Empty;
        __notifyCallFromStubText+= payload+",";
        NotifyCallFromStub(/*RmiID*/ (RmiID)1011, RmiName_Unlie, __notifyCallFromStubText);
       }
       if( enableStubProfiling )
       {
        BeforeRmiSummary summary = new BeforeRmiSummary();
        summary.rmiID = (RmiID)1011;
        summary.rmiName = RmiName_Unlie;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        BeforeRmiInvocation(summary);
       }
       long __fpbgn=PreciseCurrentTime.GetTimeMs();
       // Unlie runs with the same three arguments as every handler. Nothing here checks that the
       // sender was lying down first.
       bool __ret = Unlie(remote,__rmiContext,payload);
       if( !__ret )
        core.ShowNotImplementedRmiWarning(RmiName_Unlie);
       if( enableStubProfiling )
       {
        AfterRmiSummary summary = new AfterRmiSummary();
        summary.rmiID = (RmiID)1011;
        summary.rmiName = RmiName_Unlie;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        summary.elapsedTime = PreciseCurrentTime.GetTimeMs()-__fpbgn;
        AfterRmiInvocation(summary);
       }
      }
      break;
     // FurniturePlay, ID 1012. This begins the play group, 1012 to 1015.
     case /*name=FurniturePlay,Direction=C2S*/ (RmiID)1012:
      {
       RmiContext __rmiContext = new RmiContext();
       __rmiContext.sentFrom=pa.RemoteHostID;
       __rmiContext.relayed=pa.IsRelayed;
       __rmiContext.hostTag=hostTag;
       __rmiContext.encryptMode=pa.EncryptMode;
       __rmiContext.compressMode=pa.CompressMode;
       ByteArray payload;
       Marshaler.Read(__msg, out payload);
       core.PostCheckReadMessage(__msg,RmiName_FurniturePlay );
       if( enableNotifyCallFromStub )
       {
        string __notifyCallFromStubText = string.Empty;
        __notifyCallFromStubText+= payload+",";
        // The ID passed to NotifyCallFromStub is the literal 1012, matching this case label, with
        // the name from RmiName_FurniturePlay.
        NotifyCallFromStub(/*RmiID*/ (RmiID)1012, RmiName_FurniturePlay, __notifyCallFromStubText);
       }
       if( enableStubProfiling )
       {
        BeforeRmiSummary summary = new BeforeRmiSummary();
        summary.rmiID = (RmiID)1012;
        summary.rmiName = RmiName_FurniturePlay;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        BeforeRmiInvocation(summary);
       }
       long __fpbgn=PreciseCurrentTime.GetTimeMs();
       bool __ret = FurniturePlay(remote,__rmiContext,payload);
       if( !__ret )
        core.ShowNotImplementedRmiWarning(RmiName_FurniturePlay);
       if( enableStubProfiling )
       {
        AfterRmiSummary summary = new AfterRmiSummary();
        summary.rmiID = (RmiID)1012;
        summary.rmiName = RmiName_FurniturePlay;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        summary.elapsedTime = PreciseCurrentTime.GetTimeMs()-__fpbgn;
        AfterRmiInvocation(summary);
       }
      }
      break;
     // FieldDecoPlay, ID 1013. This follows the same ordered steps: context, read, check, notify,
     // before-hook, handler, warning, after-hook.
     case /*name=FieldDecoPlay,Direction=C2S*/ (RmiID)1013:
      {
       RmiContext __rmiContext = new RmiContext();
       __rmiContext.sentFrom=pa.RemoteHostID;
       __rmiContext.relayed=pa.IsRelayed;
       __rmiContext.hostTag=hostTag;
       __rmiContext.encryptMode=pa.EncryptMode;
       __rmiContext.compressMode=pa.CompressMode;
       ByteArray payload;
       Marshaler.Read(__msg, out payload);
       core.PostCheckReadMessage(__msg,RmiName_FieldDecoPlay );
       if( enableNotifyCallFromStub )
       {
        string __notifyCallFromStubText = string.Empty;
        __notifyCallFromStubText+= payload+",";
        NotifyCallFromStub(/*RmiID*/ (RmiID)1013, RmiName_FieldDecoPlay, __notifyCallFromStubText);
       }
       if( enableStubProfiling )
       {
        BeforeRmiSummary summary = new BeforeRmiSummary();
        summary.rmiID = (RmiID)1013;
        summary.rmiName = RmiName_FieldDecoPlay;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        BeforeRmiInvocation(summary);
       }
       long __fpbgn=PreciseCurrentTime.GetTimeMs();
       // An exception thrown by the handler would leave this case before the warning and the
       // after-hook. Nothing in this method catches it.
       bool __ret = FieldDecoPlay(remote,__rmiContext,payload);
       if( !__ret )
        core.ShowNotImplementedRmiWarning(RmiName_FieldDecoPlay);
       if( enableStubProfiling )
       {
        AfterRmiSummary summary = new AfterRmiSummary();
        summary.rmiID = (RmiID)1013;
        summary.rmiName = RmiName_FieldDecoPlay;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        summary.elapsedTime = PreciseCurrentTime.GetTimeMs()-__fpbgn;
        AfterRmiInvocation(summary);
       }
      }
      break;
     // FacilityPlay, ID 1014. Like the other IDs, it is a fixed cast literal and does not come
     // from Common.RmiIDList.
     case /*name=FacilityPlay,Direction=C2S*/ (RmiID)1014:
      {
       RmiContext __rmiContext = new RmiContext();
       __rmiContext.sentFrom=pa.RemoteHostID;
       __rmiContext.relayed=pa.IsRelayed;
       __rmiContext.hostTag=hostTag;
       __rmiContext.encryptMode=pa.EncryptMode;
       __rmiContext.compressMode=pa.CompressMode;
       ByteArray payload;
       Marshaler.Read(__msg, out payload);
       core.PostCheckReadMessage(__msg,RmiName_FacilityPlay );
       if( enableNotifyCallFromStub )
       {
        string __notifyCallFromStubText = string.Empty;
        __notifyCallFromStubText+= payload+",";
        NotifyCallFromStub(/*RmiID*/ (RmiID)1014, RmiName_FacilityPlay, __notifyCallFromStubText);
       }
       if( enableStubProfiling )
       {
        BeforeRmiSummary summary = new BeforeRmiSummary();
        summary.rmiID = (RmiID)1014;
        summary.rmiName = RmiName_FacilityPlay;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        BeforeRmiInvocation(summary);
       }
       long __fpbgn=PreciseCurrentTime.GetTimeMs();
       // Replacing FacilityPlay between messages takes effect on the next dispatch, because the
       // field is read at the point of the call.
       bool __ret = FacilityPlay(remote,__rmiContext,payload);
       if( !__ret )
        core.ShowNotImplementedRmiWarning(RmiName_FacilityPlay);
       if( enableStubProfiling )
       {
        AfterRmiSummary summary = new AfterRmiSummary();
        summary.rmiID = (RmiID)1014;
        summary.rmiName = RmiName_FacilityPlay;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        summary.elapsedTime = PreciseCurrentTime.GetTimeMs()-__fpbgn;
        AfterRmiInvocation(summary);
       }
      }
      break;
     // Unplay, ID 1015. This closes the play group. Its name is reported through RmiName_Unplay.
     case /*name=Unplay,Direction=C2S*/ (RmiID)1015:
      {
       RmiContext __rmiContext = new RmiContext();
       __rmiContext.sentFrom=pa.RemoteHostID;
       __rmiContext.relayed=pa.IsRelayed;
       __rmiContext.hostTag=hostTag;
       __rmiContext.encryptMode=pa.EncryptMode;
       __rmiContext.compressMode=pa.CompressMode;
       ByteArray payload;
       Marshaler.Read(__msg, out payload);
       core.PostCheckReadMessage(__msg,RmiName_Unplay );
       if( enableNotifyCallFromStub )
       {
        string __notifyCallFromStubText = string.Empty;
        __notifyCallFromStubText+= payload+",";
        NotifyCallFromStub(/*RmiID*/ (RmiID)1015, RmiName_Unplay, __notifyCallFromStubText);
       }
       if( enableStubProfiling )
       {
        BeforeRmiSummary summary = new BeforeRmiSummary();
        summary.rmiID = (RmiID)1015;
        summary.rmiName = RmiName_Unplay;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        BeforeRmiInvocation(summary);
       }
       long __fpbgn=PreciseCurrentTime.GetTimeMs();
       // Unplay's default handler returns false, so until one is assigned, every Unplay message
       // logs a warning but is still consumed.
       bool __ret = Unplay(remote,__rmiContext,payload);
       if( !__ret )
        core.ShowNotImplementedRmiWarning(RmiName_Unplay);
       if( enableStubProfiling )
       {
        AfterRmiSummary summary = new AfterRmiSummary();
        summary.rmiID = (RmiID)1015;
        summary.rmiName = RmiName_Unplay;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        summary.elapsedTime = PreciseCurrentTime.GetTimeMs()-__fpbgn;
        AfterRmiInvocation(summary);
       }
      }
      break;
     // FurnitureDice, ID 1016. This starts the dice group, 1016 to 1018. Unlike sit, lie and play,
     // the group has no closing counterpart.
     case /*name=FurnitureDice,Direction=C2S*/ (RmiID)1016:
      {
       RmiContext __rmiContext = new RmiContext();
       __rmiContext.sentFrom=pa.RemoteHostID;
       __rmiContext.relayed=pa.IsRelayed;
       __rmiContext.hostTag=hostTag;
       __rmiContext.encryptMode=pa.EncryptMode;
       __rmiContext.compressMode=pa.CompressMode;
       ByteArray payload;
       Marshaler.Read(__msg, out payload);
       core.PostCheckReadMessage(__msg,RmiName_FurnitureDice );
       if( enableNotifyCallFromStub )
       {
        string __notifyCallFromStubText = string.Empty;
        __notifyCallFromStubText+= payload+",";
        NotifyCallFromStub(/*RmiID*/ (RmiID)1016, RmiName_FurnitureDice, __notifyCallFromStubText);
       }
       if( enableStubProfiling )
       {
        BeforeRmiSummary summary = new BeforeRmiSummary();
        summary.rmiID = (RmiID)1016;
        summary.rmiName = RmiName_FurnitureDice;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        BeforeRmiInvocation(summary);
       }
       long __fpbgn=PreciseCurrentTime.GetTimeMs();
       // Dice calls receive the same ByteArray shape as the rest. Any values they need must be
       // decoded by the handler from payload.
       bool __ret = FurnitureDice(remote,__rmiContext,payload);
       if( !__ret )
        core.ShowNotImplementedRmiWarning(RmiName_FurnitureDice);
       if( enableStubProfiling )
       {
        AfterRmiSummary summary = new AfterRmiSummary();
        summary.rmiID = (RmiID)1016;
        summary.rmiName = RmiName_FurnitureDice;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        summary.elapsedTime = PreciseCurrentTime.GetTimeMs()-__fpbgn;
        AfterRmiInvocation(summary);
       }
      }
      break;
     // FieldDecoDice, ID 1017. Same steps as the other cases, with ID 1017 repeated in the label,
     // the notification and both summaries.
     case /*name=FieldDecoDice,Direction=C2S*/ (RmiID)1017:
      {
       RmiContext __rmiContext = new RmiContext();
       __rmiContext.sentFrom=pa.RemoteHostID;
       __rmiContext.relayed=pa.IsRelayed;
       __rmiContext.hostTag=hostTag;
       __rmiContext.encryptMode=pa.EncryptMode;
       __rmiContext.compressMode=pa.CompressMode;
       ByteArray payload;
       Marshaler.Read(__msg, out payload);
       core.PostCheckReadMessage(__msg,RmiName_FieldDecoDice );
       if( enableNotifyCallFromStub )
       {
        string __notifyCallFromStubText = string.Empty;
        __notifyCallFromStubText+= payload+",";
        NotifyCallFromStub(/*RmiID*/ (RmiID)1017, RmiName_FieldDecoDice, __notifyCallFromStubText);
       }
       if( enableStubProfiling )
       {
        BeforeRmiSummary summary = new BeforeRmiSummary();
        summary.rmiID = (RmiID)1017;
        summary.rmiName = RmiName_FieldDecoDice;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        BeforeRmiInvocation(summary);
       }
       long __fpbgn=PreciseCurrentTime.GetTimeMs();
       // The before-hook has already run by this point, so a profiler sees the start of every call
       // even if the handler then throws.
       bool __ret = FieldDecoDice(remote,__rmiContext,payload);
       if( !__ret )
        core.ShowNotImplementedRmiWarning(RmiName_FieldDecoDice);
       if( enableStubProfiling )
       {
        AfterRmiSummary summary = new AfterRmiSummary();
        summary.rmiID = (RmiID)1017;
        summary.rmiName = RmiName_FieldDecoDice;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        summary.elapsedTime = PreciseCurrentTime.GetTimeMs()-__fpbgn;
        AfterRmiInvocation(summary);
       }
      }
      break;
     // FacilityDice, ID 1018. This is the last entry of the dice group.
     case /*name=FacilityDice,Direction=C2S*/ (RmiID)1018:
      {
       RmiContext __rmiContext = new RmiContext();
       __rmiContext.sentFrom=pa.RemoteHostID;
       __rmiContext.relayed=pa.IsRelayed;
       __rmiContext.hostTag=hostTag;
       __rmiContext.encryptMode=pa.EncryptMode;
       __rmiContext.compressMode=pa.CompressMode;
       ByteArray payload;
       Marshaler.Read(__msg, out payload);
       core.PostCheckReadMessage(__msg,RmiName_FacilityDice );
       if( enableNotifyCallFromStub )
       {
        string __notifyCallFromStubText = string.Empty;
        __notifyCallFromStubText+= payload+",";
        NotifyCallFromStub(/*RmiID*/ (RmiID)1018, RmiName_FacilityDice, __notifyCallFromStubText);
       }
       if( enableStubProfiling )
       {
        BeforeRmiSummary summary = new BeforeRmiSummary();
        summary.rmiID = (RmiID)1018;
        summary.rmiName = RmiName_FacilityDice;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        BeforeRmiInvocation(summary);
       }
       long __fpbgn=PreciseCurrentTime.GetTimeMs();
       // FacilityDice's result only controls the not-implemented warning. It does not change
       // elapsedTime or the return value.
       bool __ret = FacilityDice(remote,__rmiContext,payload);
       if( !__ret )
        core.ShowNotImplementedRmiWarning(RmiName_FacilityDice);
       if( enableStubProfiling )
       {
        AfterRmiSummary summary = new AfterRmiSummary();
        summary.rmiID = (RmiID)1018;
        summary.rmiName = RmiName_FacilityDice;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        summary.elapsedTime = PreciseCurrentTime.GetTimeMs()-__fpbgn;
        AfterRmiInvocation(summary);
       }
      }
      break;
     // PondFishing, ID 1019. This is a standalone call outside the four furniture, field-deco and
     // facility groups.
     case /*name=PondFishing,Direction=C2S*/ (RmiID)1019:
      {
       RmiContext __rmiContext = new RmiContext();
       __rmiContext.sentFrom=pa.RemoteHostID;
       __rmiContext.relayed=pa.IsRelayed;
       __rmiContext.hostTag=hostTag;
       __rmiContext.encryptMode=pa.EncryptMode;
       __rmiContext.compressMode=pa.CompressMode;
       ByteArray payload;
       Marshaler.Read(__msg, out payload);
       core.PostCheckReadMessage(__msg,RmiName_PondFishing );
       if( enableNotifyCallFromStub )
       {
        string __notifyCallFromStubText = string.Empty;
        __notifyCallFromStubText+= payload+",";
        NotifyCallFromStub(/*RmiID*/ (RmiID)1019, RmiName_PondFishing, __notifyCallFromStubText);
       }
       if( enableStubProfiling )
       {
        BeforeRmiSummary summary = new BeforeRmiSummary();
        summary.rmiID = (RmiID)1019;
        summary.rmiName = RmiName_PondFishing;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        BeforeRmiInvocation(summary);
       }
       long __fpbgn=PreciseCurrentTime.GetTimeMs();
       // The handler receives the raw payload as read. Its contents are neither checked nor
       // changed by this stub.
       bool __ret = PondFishing(remote,__rmiContext,payload);
       if( !__ret )
        core.ShowNotImplementedRmiWarning(RmiName_PondFishing);
       if( enableStubProfiling )
       {
        AfterRmiSummary summary = new AfterRmiSummary();
        summary.rmiID = (RmiID)1019;
        summary.rmiName = RmiName_PondFishing;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        summary.elapsedTime = PreciseCurrentTime.GetTimeMs()-__fpbgn;
        AfterRmiInvocation(summary);
       }
      }
      break;
     // UpdateState, ID 1020. This is the highest ID the switch handles.
     case /*name=UpdateState,Direction=C2S*/ (RmiID)1020:
      {
       RmiContext __rmiContext = new RmiContext();
       __rmiContext.sentFrom=pa.RemoteHostID;
       __rmiContext.relayed=pa.IsRelayed;
       __rmiContext.hostTag=hostTag;
       __rmiContext.encryptMode=pa.EncryptMode;
       __rmiContext.compressMode=pa.CompressMode;
       ByteArray payload;
       Marshaler.Read(__msg, out payload);
       core.PostCheckReadMessage(__msg,RmiName_UpdateState );
       if( enableNotifyCallFromStub )
       {
        string __notifyCallFromStubText = string.Empty;
        __notifyCallFromStubText+= payload+",";
        NotifyCallFromStub(/*RmiID*/ (RmiID)1020, RmiName_UpdateState, __notifyCallFromStubText);
       }
       if( enableStubProfiling )
       {
        BeforeRmiSummary summary = new BeforeRmiSummary();
        summary.rmiID = (RmiID)1020;
        summary.rmiName = RmiName_UpdateState;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        BeforeRmiInvocation(summary);
       }
       long __fpbgn=PreciseCurrentTime.GetTimeMs();
       // UpdateState runs under the same timing as every other case, so its elapsedTime includes
       // the warning call when it returns false.
       bool __ret = UpdateState(remote,__rmiContext,payload);
       if( !__ret )
        core.ShowNotImplementedRmiWarning(RmiName_UpdateState);
       if( enableStubProfiling )
       {
        AfterRmiSummary summary = new AfterRmiSummary();
        summary.rmiID = (RmiID)1020;
        summary.rmiName = RmiName_UpdateState;
        summary.hostID = remote;
        summary.hostTag = hostTag;
        summary.elapsedTime = PreciseCurrentTime.GetTimeMs()-__fpbgn;
        AfterRmiInvocation(summary);
       }
      }
      break;
     // An ID outside 1001 to 1020 is not consumed. The ID bytes are put back by restoring the
     // saved offset.
     default:
      __msg.ReadOffset = __idx;
      // Returning false reports that this stub did not take the message, with the message left at
      // the offset it arrived with.
      return false;
    }
    // Reached only from a matched case, after that case's handler and hooks have run.
    return true;
   }
 }
}
