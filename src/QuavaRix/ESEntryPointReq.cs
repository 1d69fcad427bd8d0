/*
 * Holds a request with an avatar id, connection and market modes, three country codes, a language
 * code, and nested client info and version, and converts it to and from a Thrift struct. The class
 * derives from ReqBase. Every property setter records in the private __isset flags that its field
 * was given a value. Read fills the object through those setters, so fields that arrived are
 * marked, and Write emits only marked fields. Strings and nested structs must also be non-null to
 * be written, so a field assigned null is left out rather than written empty.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class ESEntryPointReq : ReqBase, TBase
  {
    /// <summary>
    /// The backing fields hold only the values. Whether a field counts as present is tracked
    /// separately in __isset, so a zero or null here does not show whether the field was set.
    /// </summary>
    private long _AvatarId;
    private ConnectionMode _ConnectionMode;
    private string _DeviceCountryCode;
    private string _DeviceLangCode;
    private ClientInfo _Info;
    private string _IpCountryCode;
    private MarketType _MarketType;
    private string _MccCountryCode;
    private ClientVersion _Version;

    public long AvatarId
    {
      get
      {
        return _AvatarId;
      }
      set
      {
        // Marking before storing means any assignment, even of 0, makes Write emit the field.
        // Nothing in this class clears the mark again.
        __isset.AvatarId = true;
        this._AvatarId = value;
      }
    }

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

    public string DeviceCountryCode
    {
      get
      {
        return _DeviceCountryCode;
      }
      set
      {
        __isset.DeviceCountryCode = true;
        this._DeviceCountryCode = value;
      }
    }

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

    public ClientInfo Info
    {
      get
      {
        return _Info;
      }
      set
      {
        __isset.Info = true;
        this._Info = value;
      }
    }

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

    public ClientVersion Version
    {
      get
      {
        return _Version;
      }
      set
      {
        __isset.Version = true;
        this._Version = value;
      }
    }

    /// <summary>
    /// There is one flag per field. A default struct starts with all flags false, so a new object
    /// writes no fields until properties are assigned.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool AvatarId;
      public bool ConnectionMode;
      public bool DeviceCountryCode;
      public bool DeviceLangCode;
      public bool Info;
      public bool IpCountryCode;
      public bool MarketType;
      public bool MccCountryCode;
      public bool Version;
    }

    /// <summary>
    /// Consumes one struct from the protocol by looping over field headers until the Stop marker.
    /// Each known ID is accepted only when its wire type matches; otherwise the value is skipped,
    /// so the stream stays aligned for the next field. Fields absent from the input keep whatever
    /// this object already held, and a repeated ID overwrites the earlier value.
    /// </summary>
    public void Read(TProtocol ip)
    {
      // Paired with the decrement in finally, so the protocol's nesting count stays balanced even
      // when reading throws. The nested ClientInfo and ClientVersion reads raise the count again
      // while they run.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop)
          {
            break;
          }
          // IDs 1 to 9 must match the ones Write uses and the ones the peer uses. An ID not listed
          // here, such as 10, falls to default and is skipped.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I64)
              {
                AvatarId = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                // The cast does not check the enum range. An unknown number from the peer is kept
                // as that raw value and written back unchanged.
                ConnectionMode = (ConnectionMode)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.String)
              {
                DeviceCountryCode = ip.ReadString();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.String)
              {
                DeviceLangCode = ip.ReadString();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.Struct)
              {
                // A fresh ClientInfo is created each time, so a repeated field 5 replaces the
                // earlier instance instead of merging into it.
                Info = new ClientInfo();
                Info.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.String)
              {
                IpCountryCode = ip.ReadString();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.I32)
              {
                MarketType = (MarketType)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == TType.String)
              {
                MccCountryCode = ip.ReadString();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 9:
              if (field.Type == TType.Struct)
              {
                Version = new ClientVersion();
                Version.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs are skipped according to their wire type, which lets the reader pass
            // over data it has no field for.
            default:
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      }
      finally
      {
        ip.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Emits the struct header, then each marked field in ID order, then the Stop marker that
    /// Read's loop waits for. The single TField is reused: each block overwrites its name, type and
    /// ID before writing the field header.
    /// </summary>
    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("ESEntryPointReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Value-typed fields such as this one need only their flag to be written.
        if (__isset.AvatarId)
        {
          field.Name = "AvatarId";
          field.Type = TType.I64;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI64(AvatarId);
          op.WriteFieldEnd();
        }
        if (__isset.ConnectionMode)
        {
          field.Name = "ConnectionMode";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32((int)ConnectionMode);
          op.WriteFieldEnd();
        }
        // Strings and nested structs also need a non-null value. A field that is marked but null
        // is left out, so a reader sees it as absent.
        if (DeviceCountryCode != null && __isset.DeviceCountryCode)
        {
          field.Name = "DeviceCountryCode";
          field.Type = TType.String;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteString(DeviceCountryCode);
          op.WriteFieldEnd();
        }
        if (DeviceLangCode != null && __isset.DeviceLangCode)
        {
          field.Name = "DeviceLangCode";
          field.Type = TType.String;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteString(DeviceLangCode);
          op.WriteFieldEnd();
        }
        if (Info != null && __isset.Info)
        {
          field.Name = "Info";
          field.Type = TType.Struct;
          field.ID = 5;
          op.WriteFieldBegin(field);
          // The nested struct writes its own header and Stop marker between this field's begin and
          // end calls.
          Info.Write(op);
          op.WriteFieldEnd();
        }
        if (IpCountryCode != null && __isset.IpCountryCode)
        {
          field.Name = "IpCountryCode";
          field.Type = TType.String;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteString(IpCountryCode);
          op.WriteFieldEnd();
        }
        if (__isset.MarketType)
        {
          field.Name = "MarketType";
          field.Type = TType.I32;
          field.ID = 7;
          op.WriteFieldBegin(field);
          op.WriteI32((int)MarketType);
          op.WriteFieldEnd();
        }
        if (MccCountryCode != null && __isset.MccCountryCode)
        {
          field.Name = "MccCountryCode";
          field.Type = TType.String;
          field.ID = 8;
          op.WriteFieldBegin(field);
          op.WriteString(MccCountryCode);
          op.WriteFieldEnd();
        }
        if (Version != null && __isset.Version)
        {
          field.Name = "Version";
          field.Type = TType.Struct;
          field.ID = 9;
          op.WriteFieldBegin(field);
          Version.Write(op);
          op.WriteFieldEnd();
        }
        // Without the Stop marker, a reader would go on parsing the following bytes as fields of
        // this struct.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }
  }
}
