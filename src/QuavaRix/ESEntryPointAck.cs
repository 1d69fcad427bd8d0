/*
 * Converts a seven-field response to and from a Thrift protocol stream. The fields are an
 * ESEntryPointResult code, three strings, a nested Maintenance struct, a 64-bit AvatarId and a
 * 32-bit DispatchServerPort. Setters raise flags in the private Isset struct. Write sends a field
 * only when it is flagged and, for strings and Maintenance, non-null; value-type fields rely on
 * the flag alone. Read dispatches on field ID and wire type, assigns through the setters and skips
 * anything it does not expect, so a decoded instance writes back the same fields.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class ESEntryPointAck : AckBase, TBase
  {
    private ESEntryPointResult _Result;
    private string _ImageServerUrl;
    private Maintenance _Maintenance;
    private string _ImageDownloadUrl;
    private long _AvatarId;
    private string _DispatchServerIp;
    private int _DispatchServerPort;

    public ESEntryPointResult Result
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

    public string ImageServerUrl
    {
      get
      {
        return _ImageServerUrl;
      }
      set
      {
        __isset.ImageServerUrl = true;
        this._ImageServerUrl = value;
      }
    }

    public Maintenance Maintenance
    {
      get
      {
        return _Maintenance;
      }
      set
      {
        __isset.Maintenance = true;
        this._Maintenance = value;
      }
    }

    public string ImageDownloadUrl
    {
      get
      {
        return _ImageDownloadUrl;
      }
      set
      {
        __isset.ImageDownloadUrl = true;
        this._ImageDownloadUrl = value;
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
        __isset.AvatarId = true;
        this._AvatarId = value;
      }
    }

    public string DispatchServerIp
    {
      get
      {
        return _DispatchServerIp;
      }
      set
      {
        __isset.DispatchServerIp = true;
        this._DispatchServerIp = value;
      }
    }

    public int DispatchServerPort
    {
      get
      {
        return _DispatchServerPort;
      }
      set
      {
        __isset.DispatchServerPort = true;
        this._DispatchServerPort = value;
      }
    }

    /// <summary>
    /// Flags start false, so an instance built with no setter calls writes only the Stop marker.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool ImageServerUrl;
      public bool Maintenance;
      public bool ImageDownloadUrl;
      public bool AvatarId;
      public bool DispatchServerIp;
      public bool DispatchServerPort;
    }

    public void Read(TProtocol ip)
    {
      // Paired with the finally block so the count is restored even if the nested Maintenance read
      // throws.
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
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                // Cast with no range check, so a number the enum does not name, such as 77, is
                // kept as (ESEntryPointResult)77 and written back as 77.
                Result = (ESEntryPointResult)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.String)
              {
                // Only a String wire type is accepted; any other type for ID 2 is skipped, and
                // ImageServerUrl keeps its earlier value and flag.
                ImageServerUrl = ip.ReadString();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                // A new Maintenance replaces any previous one and reads its own nested struct from
                // the same protocol.
                Maintenance = new Maintenance();
                Maintenance.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.String)
              {
                ImageDownloadUrl = ip.ReadString();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I64)
              {
                // Only an I64 is accepted for ID 5; a value sent as I32 is skipped, not widened,
                // so AvatarId stays unset.
                AvatarId = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.String)
              {
                DispatchServerIp = ip.ReadString();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.I32)
              {
                // The port is accepted as any 32-bit integer; no range is enforced here.
                DispatchServerPort = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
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

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("ESEntryPointAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // The setter flags even a null string, so the null test keeps such a field out of the
        // output.
        if (ImageServerUrl != null && __isset.ImageServerUrl)
        {
          field.Name = "ImageServerUrl";
          field.Type = TType.String;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteString(ImageServerUrl);
          op.WriteFieldEnd();
        }
        // Maintenance writes its own struct body inside the field framing set up here.
        if (Maintenance != null && __isset.Maintenance)
        {
          field.Name = "Maintenance";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          Maintenance.Write(op);
          op.WriteFieldEnd();
        }
        if (ImageDownloadUrl != null && __isset.ImageDownloadUrl)
        {
          field.Name = "ImageDownloadUrl";
          field.Type = TType.String;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteString(ImageDownloadUrl);
          op.WriteFieldEnd();
        }
        // AvatarId has no null state; once set, even to 0, it is always sent as field 5.
        if (__isset.AvatarId)
        {
          field.Name = "AvatarId";
          field.Type = TType.I64;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI64(AvatarId);
          op.WriteFieldEnd();
        }
        if (DispatchServerIp != null && __isset.DispatchServerIp)
        {
          field.Name = "DispatchServerIp";
          field.Type = TType.String;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteString(DispatchServerIp);
          op.WriteFieldEnd();
        }
        // The same rule holds for the port: set to 0 it is still sent, and if never set it is left
        // out.
        if (__isset.DispatchServerPort)
        {
          field.Name = "DispatchServerPort";
          field.Type = TType.I32;
          field.ID = 7;
          op.WriteFieldBegin(field);
          op.WriteI32(DispatchServerPort);
          op.WriteFieldEnd();
        }
        // Stop closes the field sequence that Read's loop waits for.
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
