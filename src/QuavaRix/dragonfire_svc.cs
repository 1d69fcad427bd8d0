/*
 * Serializes and deserializes account authentication and goodbye messages, plus tutorial save
 * requests and acknowledgements, over a Thrift protocol. Each property setter flags its field in a
 * private Isset struct. Write emits only flagged fields, and also drops null objects, empty
 * strings and empty lists. Read consumes field headers until the Stop marker, dispatching on field
 * ID and wire type, and skips mismatched or unknown fields. Because Read assigns through the
 * setters, every decoded field is flagged, so a later Write emits it again. Each Read and Write
 * holds the protocol's recursion depth counter and releases it in a finally block.
 */
#pragma warning disable 1591

namespace QuavaRix
{
  /// <summary>
  /// Authentication request carrying the client version, market, client info, connection mode,
  /// avatar id, four locale codes and a session key on field IDs 1 through 10. A field is sent only
  /// if its setter was called. Assigning a default such as AvatarId = 0 still marks the field, so 0
  /// is sent, while never assigning it leaves it off the wire.
  /// </summary>
  public class TSAccountAuthReq : ReqBase, Thrift.Protocol.TBase
  {
    /// <summary>
    /// These backing fields hold values only; presence lives in __isset. A getter on an unassigned
    /// field returns the type default (null, 0 or the enum's zero value) and gives no sign that the
    /// field was absent.
    /// </summary>
    private ClientVersion _Version;
    private MarketType _MarketType;
    private ClientInfo _Info;
    private ConnectionMode _ConnectionMode;
    private long _AvatarId;
    private string _DeviceCountryCode;
    private string _MccCountryCode;
    private string _IpCountryCode;
    private string _DeviceLangCode;
    private int _GlobalSessionKey;

    /// <summary>
    /// Every Isset flag starts false, so Write on a fresh instance outputs a struct containing only
    /// the Stop marker.
    /// </summary>
    public TSAccountAuthReq()
    {
    }

    public ClientVersion Version
    {
      get
      {
        return _Version;
      }
      set
      {
        // The flag is set for any assigned value, null included; Write guards against a null
        // Version separately.
        __isset.Version = true;
        this._Version = value;
      }
    }

    /// <summary>
    /// 
    /// <seealso cref="MarketType"/>
    /// 
    /// </summary>
    public MarketType MarketType
    {
      get
      {
        return _MarketType;
      }
      set
      {
        __isset.MarketType = true;
        this._MarketType = value;
      }
    }

    public ClientInfo Info
    {
      get
      {
        return _Info;
      }
      set
      {
        // Same flag rule as Version: a null Info is flagged but never written.
        __isset.Info = true;
        this._Info = value;
      }
    }

    /// <summary>
    /// <seealso cref="ConnectionMode"/>
    /// </summary>
    public ConnectionMode ConnectionMode
    {
      get
      {
        return _ConnectionMode;
      }
      set
      {
        __isset.ConnectionMode = true;
        this._ConnectionMode = value;
      }
    }

    public long AvatarId
    {
      get
      {
        return _AvatarId;
      }
      set
      {
        // Write has no null or empty guard for AvatarId, so any assigned value, including 0 or a
        // negative number, is sent as a 64-bit integer.
        __isset.AvatarId = true;
        this._AvatarId = value;
      }
    }

    /// <summary>
    /// 단말로 획득한 국가 코드 입니다.
    /// </summary>
    public string DeviceCountryCode
    {
      get
      {
        return _DeviceCountryCode;
      }
      set
      {
        // Assigning an empty string flags the field, but Write drops null or empty strings. The
        // receiver then sees no field 6 and its DeviceCountryCode stays null.
        __isset.DeviceCountryCode = true;
        this._DeviceCountryCode = value;
      }
    }

    /// <summary>
    /// 이동통신국(호스트) 국가 코드 입니다.
    /// </summary>
    public string MccCountryCode
    {
      get
      {
        return _MccCountryCode;
      }
      set
      {
        __isset.MccCountryCode = true;
        this._MccCountryCode = value;
      }
    }

    /// <summary>
    /// IP주소를 획득한 국가 코드 입니다.
    /// </summary>
    public string IpCountryCode
    {
      get
      {
        return _IpCountryCode;
      }
      set
      {
        __isset.IpCountryCode = true;
        this._IpCountryCode = value;
      }
    }

    /// <summary>
    /// 단말에서 획득한 언어 코드 입니다.
    /// </summary>
    public string DeviceLangCode
    {
      get
      {
        return _DeviceLangCode;
      }
      set
      {
        __isset.DeviceLangCode = true;
        this._DeviceLangCode = value;
      }
    }

    public int GlobalSessionKey
    {
      get
      {
        return _GlobalSessionKey;
      }
      set
      {
        // Written as I32 whenever assigned, with no range or zero check.
        __isset.GlobalSessionKey = true;
        this._GlobalSessionKey = value;
      }
    }


    /// <summary>
    /// Decodes fields in whatever order they arrive. Each known ID is accepted only with its
    /// expected wire type; otherwise its payload is skipped so the stream stays aligned for the
    /// next header. Fields absent from the stream keep their current values and flags, so reading
    /// into a reused instance can mix old and new data.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      {
        // Raises the protocol's nesting depth for this struct; the finally block below lowers it
        // again even if decoding throws.
        iprot.IncrementRecursionDepth();
        try
        {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true)
          {
            field = iprot.ReadFieldBegin();
            // The Stop type ends this struct's field list; breaking here lets ReadStructEnd
            // consume the struct's close.
            if (field.Type == Thrift.Protocol.TType.Stop) { 
              break;
            }
            switch (field.ID)
            {
              case 1:
                // A fresh ClientVersion is assigned through the setter before its own Read runs,
                // so Version is already flagged even if that nested Read throws partway.
                if (field.Type == Thrift.Protocol.TType.Struct) {
                  Version = new ClientVersion();
                  Version.Read(iprot);
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 2:
                if (field.Type == Thrift.Protocol.TType.I32) {
                  // The raw 32-bit value is cast straight to the enum with no range check. A
                  // number the enum doesn't name is stored as is and written back unchanged.
                  MarketType = (MarketType)iprot.ReadI32();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 3:
                if (field.Type == Thrift.Protocol.TType.Struct) {
                  // Info is handled like Version: a new ClientInfo is assigned and flagged, then
                  // filled by its own Read.
                  Info = new ClientInfo();
                  Info.Read(iprot);
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 4:
                if (field.Type == Thrift.Protocol.TType.I32) {
                  ConnectionMode = (ConnectionMode)iprot.ReadI32();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 5:
                if (field.Type == Thrift.Protocol.TType.I64) {
                  // AvatarId must arrive as I64; a value sent with a 32-bit type is skipped rather
                  // than widened.
                  AvatarId = iprot.ReadI64();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 6:
                // If field 6 arrives with another type, such as I32, Skip consumes that value and
                // DeviceCountryCode stays unassigned.
                if (field.Type == Thrift.Protocol.TType.String) {
                  DeviceCountryCode = iprot.ReadString();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 7:
                if (field.Type == Thrift.Protocol.TType.String) {
                  MccCountryCode = iprot.ReadString();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 8:
                if (field.Type == Thrift.Protocol.TType.String) {
                  IpCountryCode = iprot.ReadString();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 9:
                if (field.Type == Thrift.Protocol.TType.String) {
                  DeviceLangCode = iprot.ReadString();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 10:
                if (field.Type == Thrift.Protocol.TType.I32) {
                  GlobalSessionKey = iprot.ReadI32();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              // A field ID this class doesn't recognise, such as 11, is skipped by its type so the
              // remaining fields still parse.
              default: 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                break;
            }
            // Every field, handled or skipped, is closed here before the next header is read.
            iprot.ReadFieldEnd();
          }
          iprot.ReadStructEnd();
        }
        finally
        {
          // Restores the depth counter on every exit path, including exceptions from malformed
          // input, so later reads on the same protocol start from the right depth.
          iprot.DecrementRecursionDepth();
        }
      }
    }

    /// <summary>
    /// Emits fields in ascending ID order, each only when its flag is set and its value passes the
    /// null or empty check. For example, with Version set, AvatarId = 42 and DeviceLangCode = "",
    /// the output holds field 1 (struct), field 5 (I64 42) and the Stop marker.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("TSAccountAuthReq");
        oprot.WriteStructBegin(struc);
        // One TField is reused for every field. Each block overwrites Name, Type and ID before
        // WriteFieldBegin, so nothing carries over from the previous field.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Both checks are needed: the flag alone would pass a null assigned through the setter,
        // and calling Write on null would throw.
        if (Version != null && __isset.Version) {
          field.Name = "Version";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          // The nested struct writes its own begin, fields and Stop marker inside this field.
          Version.Write(oprot);
          oprot.WriteFieldEnd();
        }
        // Enum and integer fields get only the flag check, since value types cannot be null.
        if (__isset.MarketType) {
          field.Name = "MarketType";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)MarketType);
          oprot.WriteFieldEnd();
        }
        if (Info != null && __isset.Info) {
          field.Name = "Info";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          Info.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (__isset.ConnectionMode) {
          field.Name = "ConnectionMode";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)ConnectionMode);
          oprot.WriteFieldEnd();
        }
        if (__isset.AvatarId) {
          field.Name = "AvatarId";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(AvatarId);
          oprot.WriteFieldEnd();
        }
        // IsNullOrEmpty drops both null and "" even when assigned, so an empty code cannot be sent
        // apart from a missing one.
        if (!string.IsNullOrEmpty(DeviceCountryCode) && __isset.DeviceCountryCode) {
          field.Name = "DeviceCountryCode";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(DeviceCountryCode);
          oprot.WriteFieldEnd();
        }
        if (!string.IsNullOrEmpty(MccCountryCode) && __isset.MccCountryCode) {
          field.Name = "MccCountryCode";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(MccCountryCode);
          oprot.WriteFieldEnd();
        }
        if (!string.IsNullOrEmpty(IpCountryCode) && __isset.IpCountryCode) {
          field.Name = "IpCountryCode";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 8;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(IpCountryCode);
          oprot.WriteFieldEnd();
        }
        if (!string.IsNullOrEmpty(DeviceLangCode) && __isset.DeviceLangCode) {
          field.Name = "DeviceLangCode";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 9;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(DeviceLangCode);
          oprot.WriteFieldEnd();
        }
        if (__isset.GlobalSessionKey) {
          field.Name = "GlobalSessionKey";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(GlobalSessionKey);
          oprot.WriteFieldEnd();
        }
        // The Stop marker is what ends the reader's field loop; without it a reader would keep
        // consuming past this struct.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Per-field presence flags. Only the property setters set them, and nothing in this class
    /// clears them once set.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool Version;
      public bool MarketType;
      public bool Info;
      public bool ConnectionMode;
      public bool AvatarId;
      public bool DeviceCountryCode;
      public bool MccCountryCode;
      public bool IpCountryCode;
      public bool DeviceLangCode;
      public bool GlobalSessionKey;
    }
  }


  /// <summary>
  /// Goodbye acknowledgement with a single enum Result on field ID 1, typed as TSAccountAuthResult.
  /// </summary>
  public class TSAccountByeAck : AckBase, Thrift.Protocol.TBase
  {
    private TSAccountAuthResult _Result;

    public TSAccountByeAck()
    {
    }

    /// <summary>
    /// 
    /// <seealso cref="TSAccountAuthResult"/>
    /// 
    /// </summary>
    public TSAccountAuthResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        // Any assignment, including the enum's zero value, flags Result so Write emits it.
        __isset.Result = true;
        this._Result = value;
      }
    }


    /// <summary>
    /// Same field loop as the other Read methods, with only ID 1 recognised. Any other ID, or ID 1
    /// with a non-I32 type, is skipped.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      {
        iprot.IncrementRecursionDepth();
        try
        {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true)
          {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) { 
              break;
            }
            switch (field.ID)
            {
              case 1:
                if (field.Type == Thrift.Protocol.TType.I32) {
                  // Cast without a range check; unnamed numeric results pass through unchanged.
                  Result = (TSAccountAuthResult)iprot.ReadI32();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              default: 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                break;
            }
            iprot.ReadFieldEnd();
          }
          iprot.ReadStructEnd();
        }
        finally
        {
          // The depth is released even when Read throws.
          iprot.DecrementRecursionDepth();
        }
      }
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("TSAccountByeAck");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Without a set flag the acknowledgement carries no Result at all, and a reader's Result
        // keeps its default enum value.
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)Result);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    private Isset __isset;
    private struct Isset {
      public bool Result;
    }
  }


  /// <summary>
  /// Goodbye request with no fields of its own; its wire form is an empty struct.
  /// </summary>
  public class TSAccountByeReq : ReqBase, Thrift.Protocol.TBase
  {

    public TSAccountByeReq()
    {
    }

    /// <summary>
    /// Still walks the field loop rather than assuming an empty struct. Any fields a sender
    /// includes are skipped, so the reader stays aligned.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      {
        iprot.IncrementRecursionDepth();
        try
        {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true)
          {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) { 
              break;
            }
            switch (field.ID)
            {
              default: 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                break;
            }
            iprot.ReadFieldEnd();
          }
          iprot.ReadStructEnd();
        }
        finally
        {
          iprot.DecrementRecursionDepth();
        }
      }
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        // No TField is needed because there is nothing to write: the output is just the begin, the
        // Stop marker and the end.
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("TSAccountByeReq");
        oprot.WriteStructBegin(struc);
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

  }


  /// <summary>
  /// Tutorial progress record pairing an integer TutorialRef with a TutorialState on IDs 1 and 2.
  /// Its field IDs and types match TutorialSaveReq, but it derives from no request base.
  /// </summary>
  public class Tutorial : Thrift.Protocol.TBase
  {
    private int _TutorialRef;
    private TutorialState _State;

    public Tutorial()
    {
    }

    public int TutorialRef
    {
      get
      {
        return _TutorialRef;
      }
      set
      {
        // Flagged on any assignment, so TutorialRef = 0 is still written.
        __isset.TutorialRef = true;
        this._TutorialRef = value;
      }
    }

    /// <summary>
    /// 
    /// <seealso cref="TutorialState"/>
    /// 
    /// </summary>
    public TutorialState State
    {
      get
      {
        return _State;
      }
      set
      {
        __isset.State = true;
        this._State = value;
      }
    }


    /// <summary>
    /// Reads IDs 1 and 2 as I32 and casts State to the enum without a range check. Fields absent
    /// from the stream leave earlier values in place.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      {
        iprot.IncrementRecursionDepth();
        try
        {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true)
          {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) { 
              break;
            }
            switch (field.ID)
            {
              case 1:
                if (field.Type == Thrift.Protocol.TType.I32) {
                  TutorialRef = iprot.ReadI32();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 2:
                if (field.Type == Thrift.Protocol.TType.I32) {
                  State = (TutorialState)iprot.ReadI32();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              default: 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                break;
            }
            iprot.ReadFieldEnd();
          }
          iprot.ReadStructEnd();
        }
        finally
        {
          iprot.DecrementRecursionDepth();
        }
      }
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Tutorial");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // The two fields are written independently. A Tutorial with only State set produces field
        // 2 followed by Stop, and a reader leaves TutorialRef at 0 and unflagged.
        if (__isset.TutorialRef) {
          field.Name = "TutorialRef";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(TutorialRef);
          oprot.WriteFieldEnd();
        }
        if (__isset.State) {
          field.Name = "State";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)State);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    private Isset __isset;
    private struct Isset {
      public bool TutorialRef;
      public bool State;
    }
  }


  /// <summary>
  /// Tutorial save acknowledgement: an enum Result on ID 1 plus eight lists of change records on
  /// IDs 2 through 9. The lists hold struct elements, each decoded and encoded through its own Read
  /// and Write.
  /// </summary>
  public class TutorialSaveAck : AckBase, Thrift.Protocol.TBase
  {
    private TutorialResult _Result;
    /// <summary>
    /// Lists start null. A list that is null, unassigned or empty is never written, so the receiver
    /// sees it as null rather than as an empty list.
    /// </summary>
    private System.Collections.Generic.List<AvatarMoneyChangeBase> _MoneyChangeList;
    private System.Collections.Generic.List<BarnChangeBase> _BarnChangeList;
    private System.Collections.Generic.List<SiloChangeBase> _SiloChangeList;
    private System.Collections.Generic.List<FurnitureChangeBase> _FurnitureChangeList;
    private System.Collections.Generic.List<ArtifactChangeBase> _ArtifactChangeList;
    private System.Collections.Generic.List<TicketChangeBase> _TicketChangeList;
    private System.Collections.Generic.List<ClothBagChangeBase> _ClothBagChangeList;
    private System.Collections.Generic.List<MailChangeBase> _MailChangeList;

    public TutorialSaveAck()
    {
    }

    /// <summary>
    /// 
    /// <seealso cref="TutorialResult"/>
    /// 
    /// </summary>
    public TutorialResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        __isset.Result = true;
        this._Result = value;
      }
    }

    public System.Collections.Generic.List<AvatarMoneyChangeBase> MoneyChangeList
    {
      get
      {
        return _MoneyChangeList;
      }
      set
      {
        // The flag marks the assignment, not the contents. Items added later to the same list are
        // still sent, because Write reads Count at write time.
        __isset.MoneyChangeList = true;
        this._MoneyChangeList = value;
      }
    }

    public System.Collections.Generic.List<BarnChangeBase> BarnChangeList
    {
      get
      {
        return _BarnChangeList;
      }
      set
      {
        __isset.BarnChangeList = true;
        this._BarnChangeList = value;
      }
    }

    public System.Collections.Generic.List<SiloChangeBase> SiloChangeList
    {
      get
      {
        return _SiloChangeList;
      }
      set
      {
        __isset.SiloChangeList = true;
        this._SiloChangeList = value;
      }
    }

    public System.Collections.Generic.List<FurnitureChangeBase> FurnitureChangeList
    {
      get
      {
        return _FurnitureChangeList;
      }
      set
      {
        __isset.FurnitureChangeList = true;
        this._FurnitureChangeList = value;
      }
    }

    public System.Collections.Generic.List<ArtifactChangeBase> ArtifactChangeList
    {
      get
      {
        return _ArtifactChangeList;
      }
      set
      {
        __isset.ArtifactChangeList = true;
        this._ArtifactChangeList = value;
      }
    }

    public System.Collections.Generic.List<TicketChangeBase> TicketChangeList
    {
      get
      {
        return _TicketChangeList;
      }
      set
      {
        __isset.TicketChangeList = true;
        this._TicketChangeList = value;
      }
    }

    public System.Collections.Generic.List<ClothBagChangeBase> ClothBagChangeList
    {
      get
      {
        return _ClothBagChangeList;
      }
      set
      {
        __isset.ClothBagChangeList = true;
        this._ClothBagChangeList = value;
      }
    }

    public System.Collections.Generic.List<MailChangeBase> MailChangeList
    {
      get
      {
        return _MailChangeList;
      }
      set
      {
        __isset.MailChangeList = true;
        this._MailChangeList = value;
      }
    }


    /// <summary>
    /// Same field loop as elsewhere, but list fields require the List wire type, and each list is
    /// rebuilt from scratch rather than appended to.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      {
        iprot.IncrementRecursionDepth();
        try
        {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true)
          {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) { 
              break;
            }
            switch (field.ID)
            {
              case 1:
                if (field.Type == Thrift.Protocol.TType.I32) {
                  Result = (TutorialResult)iprot.ReadI32();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 2:
                if (field.Type == Thrift.Protocol.TType.List) {
                  {
                    // A new list replaces any previous one before elements are read, so if field 2
                    // appears twice only the last occurrence's elements remain.
                    MoneyChangeList = new System.Collections.Generic.List<AvatarMoneyChangeBase>();
                    // The list header supplies the element count, and the loop reads exactly that
                    // many structs. A count of 0 yields an empty but non-null, flagged list. The
                    // header's element type is not inspected; every element is read as an
                    // AvatarMoneyChangeBase.
                    Thrift.Protocol.TList _list871 = iprot.ReadListBegin();
                    for( int _i872 = 0; _i872 < _list871.Count; ++_i872)
                    {
                      AvatarMoneyChangeBase _elem873;
                      // Each element is a fresh object filled by its own Read, then appended in
                      // stream order.
                      _elem873 = new AvatarMoneyChangeBase();
                      _elem873.Read(iprot);
                      MoneyChangeList.Add(_elem873);
                    }
                    iprot.ReadListEnd();
                  }
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 3:
                if (field.Type == Thrift.Protocol.TType.List) {
                  {
                    // Barn changes on ID 3 follow the same pattern: replace the list, read Count
                    // elements, close the list.
                    BarnChangeList = new System.Collections.Generic.List<BarnChangeBase>();
                    Thrift.Protocol.TList _list874 = iprot.ReadListBegin();
                    for( int _i875 = 0; _i875 < _list874.Count; ++_i875)
                    {
                      BarnChangeBase _elem876;
                      _elem876 = new BarnChangeBase();
                      _elem876.Read(iprot);
                      BarnChangeList.Add(_elem876);
                    }
                    iprot.ReadListEnd();
                  }
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 4:
                if (field.Type == Thrift.Protocol.TType.List) {
                  {
                    SiloChangeList = new System.Collections.Generic.List<SiloChangeBase>();
                    Thrift.Protocol.TList _list877 = iprot.ReadListBegin();
                    for( int _i878 = 0; _i878 < _list877.Count; ++_i878)
                    {
                      SiloChangeBase _elem879;
                      _elem879 = new SiloChangeBase();
                      _elem879.Read(iprot);
                      SiloChangeList.Add(_elem879);
                    }
                    iprot.ReadListEnd();
                  }
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 5:
                if (field.Type == Thrift.Protocol.TType.List) {
                  {
                    FurnitureChangeList = new System.Collections.Generic.List<FurnitureChangeBase>();
                    Thrift.Protocol.TList _list880 = iprot.ReadListBegin();
                    for( int _i881 = 0; _i881 < _list880.Count; ++_i881)
                    {
                      FurnitureChangeBase _elem882;
                      _elem882 = new FurnitureChangeBase();
                      _elem882.Read(iprot);
                      FurnitureChangeList.Add(_elem882);
                    }
                    iprot.ReadListEnd();
                  }
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 6:
                if (field.Type == Thrift.Protocol.TType.List) {
                  {
                    ArtifactChangeList = new System.Collections.Generic.List<ArtifactChangeBase>();
                    Thrift.Protocol.TList _list883 = iprot.ReadListBegin();
                    for( int _i884 = 0; _i884 < _list883.Count; ++_i884)
                    {
                      ArtifactChangeBase _elem885;
                      _elem885 = new ArtifactChangeBase();
                      _elem885.Read(iprot);
                      ArtifactChangeList.Add(_elem885);
                    }
                    iprot.ReadListEnd();
                  }
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 7:
                if (field.Type == Thrift.Protocol.TType.List) {
                  {
                    // Ticket changes on ID 7 use the identical replace-then-fill pattern.
                    TicketChangeList = new System.Collections.Generic.List<TicketChangeBase>();
                    Thrift.Protocol.TList _list886 = iprot.ReadListBegin();
                    for( int _i887 = 0; _i887 < _list886.Count; ++_i887)
                    {
                      TicketChangeBase _elem888;
                      _elem888 = new TicketChangeBase();
                      _elem888.Read(iprot);
                      TicketChangeList.Add(_elem888);
                    }
                    iprot.ReadListEnd();
                  }
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 8:
                if (field.Type == Thrift.Protocol.TType.List) {
                  {
                    ClothBagChangeList = new System.Collections.Generic.List<ClothBagChangeBase>();
                    Thrift.Protocol.TList _list889 = iprot.ReadListBegin();
                    for( int _i890 = 0; _i890 < _list889.Count; ++_i890)
                    {
                      ClothBagChangeBase _elem891;
                      _elem891 = new ClothBagChangeBase();
                      _elem891.Read(iprot);
                      ClothBagChangeList.Add(_elem891);
                    }
                    iprot.ReadListEnd();
                  }
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 9:
                if (field.Type == Thrift.Protocol.TType.List) {
                  {
                    // Mail changes on ID 9 are the last recognised field; any higher ID falls to
                    // the default skip.
                    MailChangeList = new System.Collections.Generic.List<MailChangeBase>();
                    Thrift.Protocol.TList _list892 = iprot.ReadListBegin();
                    for( int _i893 = 0; _i893 < _list892.Count; ++_i893)
                    {
                      MailChangeBase _elem894;
                      _elem894 = new MailChangeBase();
                      _elem894.Read(iprot);
                      MailChangeList.Add(_elem894);
                    }
                    iprot.ReadListEnd();
                  }
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              default: 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                break;
            }
            iprot.ReadFieldEnd();
          }
          iprot.ReadStructEnd();
        }
        finally
        {
          iprot.DecrementRecursionDepth();
        }
      }
    }

    /// <summary>
    /// Result is written whenever flagged. Each list follows in ID order, only when it is non-null,
    /// flagged and non-empty. For example, Result set, a MoneyChangeList of 2 items and an empty
    /// BarnChangeList yield field 1, field 2 as a list of 2 structs, then Stop; field 3 is omitted.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("TutorialSaveAck");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)Result);
          oprot.WriteFieldEnd();
        }
        if (MoneyChangeList != null && __isset.MoneyChangeList) {
          // The empty check sits inside the null check because Count would throw on null. Dropping
          // an empty list means the receiver gets null, not an empty list.
          if (MoneyChangeList.Count != 0) {
          field.Name = "MoneyChangeList";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          {
            // The header records the struct element type and the count taken now, and the foreach
            // must write exactly that many elements. Modifying the list during the loop makes the
            // List enumerator throw.
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, MoneyChangeList.Count));
            foreach (AvatarMoneyChangeBase _iter895 in MoneyChangeList)
            {
              // Each element writes itself as a nested struct; a null element would throw here.
              _iter895.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          // Field 2 is closed only after the list end, so the nesting is field, then list, then
          // elements.
          oprot.WriteFieldEnd();
          }
        }
        if (BarnChangeList != null && __isset.BarnChangeList) {
          if (BarnChangeList.Count != 0) {
          field.Name = "BarnChangeList";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, BarnChangeList.Count));
            foreach (BarnChangeBase _iter896 in BarnChangeList)
            {
              _iter896.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
          }
        }
        if (SiloChangeList != null && __isset.SiloChangeList) {
          if (SiloChangeList.Count != 0) {
          field.Name = "SiloChangeList";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, SiloChangeList.Count));
            foreach (SiloChangeBase _iter897 in SiloChangeList)
            {
              _iter897.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
          }
        }
        if (FurnitureChangeList != null && __isset.FurnitureChangeList) {
          if (FurnitureChangeList.Count != 0) {
          field.Name = "FurnitureChangeList";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, FurnitureChangeList.Count));
            foreach (FurnitureChangeBase _iter898 in FurnitureChangeList)
            {
              _iter898.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
          }
        }
        if (ArtifactChangeList != null && __isset.ArtifactChangeList) {
          if (ArtifactChangeList.Count != 0) {
          field.Name = "ArtifactChangeList";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, ArtifactChangeList.Count));
            foreach (ArtifactChangeBase _iter899 in ArtifactChangeList)
            {
              _iter899.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
          }
        }
        if (TicketChangeList != null && __isset.TicketChangeList) {
          if (TicketChangeList.Count != 0) {
          field.Name = "TicketChangeList";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, TicketChangeList.Count));
            foreach (TicketChangeBase _iter900 in TicketChangeList)
            {
              _iter900.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
          }
        }
        if (ClothBagChangeList != null && __isset.ClothBagChangeList) {
          if (ClothBagChangeList.Count != 0) {
          field.Name = "ClothBagChangeList";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 8;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, ClothBagChangeList.Count));
            foreach (ClothBagChangeBase _iter901 in ClothBagChangeList)
            {
              _iter901.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
          }
        }
        if (MailChangeList != null && __isset.MailChangeList) {
          if (MailChangeList.Count != 0) {
          field.Name = "MailChangeList";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 9;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, MailChangeList.Count));
            foreach (MailChangeBase _iter902 in MailChangeList)
            {
              _iter902.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
          }
        }
        // The Stop marker closes the field set, matching the break in Read.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        // Releases the depth counter on every exit, exceptions included.
        oprot.DecrementRecursionDepth();
      }
    }

    private Isset __isset;
    private struct Isset {
      public bool Result;
      public bool MoneyChangeList;
      public bool BarnChangeList;
      public bool SiloChangeList;
      public bool FurnitureChangeList;
      public bool ArtifactChangeList;
      public bool TicketChangeList;
      public bool ClothBagChangeList;
      public bool MailChangeList;
    }
  }


  /// <summary>
  /// Client request to save tutorial progress, with TutorialRef on ID 1 and State on ID 2, using
  /// the same field IDs and types as Tutorial.
  /// </summary>
  public class TutorialSaveReq : ReqBase, Thrift.Protocol.TBase
  {
    private int _TutorialRef;
    private TutorialState _State;

    public TutorialSaveReq()
    {
    }

    public int TutorialRef
    {
      get
      {
        return _TutorialRef;
      }
      set
      {
        // Setting flags the field, so TutorialRef = 0 still goes on the wire.
        __isset.TutorialRef = true;
        this._TutorialRef = value;
      }
    }

    /// <summary>
    /// 
    /// <seealso cref="TutorialState"/>
    /// 
    /// </summary>
    public TutorialState State
    {
      get
      {
        return _State;
      }
      set
      {
        __isset.State = true;
        this._State = value;
      }
    }


    /// <summary>
    /// Accepts IDs 1 and 2 only with the I32 type. A mismatched type or an unknown ID is skipped,
    /// and the field keeps its previous value and flag.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      {
        iprot.IncrementRecursionDepth();
        try
        {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true)
          {
            field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) { 
              break;
            }
            switch (field.ID)
            {
              case 1:
                if (field.Type == Thrift.Protocol.TType.I32) {
                  TutorialRef = iprot.ReadI32();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 2:
                if (field.Type == Thrift.Protocol.TType.I32) {
                  State = (TutorialState)iprot.ReadI32();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              default: 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                break;
            }
            iprot.ReadFieldEnd();
          }
          iprot.ReadStructEnd();
        }
        finally
        {
          iprot.DecrementRecursionDepth();
        }
      }
    }

    /// <summary>
    /// Writes only flagged fields. A request with neither field set encodes as an empty struct, and
    /// the reader then has TutorialRef 0 and State at its zero enum value.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("TutorialSaveReq");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.TutorialRef) {
          field.Name = "TutorialRef";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(TutorialRef);
          oprot.WriteFieldEnd();
        }
        if (__isset.State) {
          field.Name = "State";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)State);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Presence flags for the two fields, set only by the setters and never cleared.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool TutorialRef;
      public bool State;
    }
  }

}
