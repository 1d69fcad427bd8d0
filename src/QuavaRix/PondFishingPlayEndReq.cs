/*
 * Request sent when a play ends, carrying five 32-bit fields with Thrift IDs 1 to 5 in this order:
 * FishRef, FishSize, PlayResult, PlayTimeSec and TicketRef. All are value types, so Write decides
 * what to send purely from the __isset flags raised by the setters. Read assigns through the same
 * setters, so a decoded request re-encodes exactly the fields it received with the expected I32
 * type.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class PondFishingPlayEndReq : ReqBase, TBase
  {
    private int _FishRef;
    private int _FishSize;
    private PondFishingPlayResult _PlayResult;
    private int _PlayTimeSec;
    private int _TicketRef;

    public int FishRef
    {
      get
      {
        return _FishRef;
      }
      set
      {
        __isset.FishRef = true;
        this._FishRef = value;
      }
    }

    public int FishSize
    {
      get
      {
        return _FishSize;
      }
      set
      {
        __isset.FishSize = true;
        this._FishSize = value;
      }
    }

    public PondFishingPlayResult PlayResult
    {
      get
      {
        return _PlayResult;
      }
      set
      {
        __isset.PlayResult = true;
        this._PlayResult = value;
      }
    }

    public int PlayTimeSec
    {
      get
      {
        return _PlayTimeSec;
      }
      set
      {
        __isset.PlayTimeSec = true;
        this._PlayTimeSec = value;
      }
    }

    public int TicketRef
    {
      get
      {
        return _TicketRef;
      }
      set
      {
        __isset.TicketRef = true;
        this._TicketRef = value;
      }
    }

    /// <summary>
    /// All flags start false. Only the property setters raise them, and nothing in this class
    /// clears them once set.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool FishRef;
      public bool FishSize;
      public bool PlayResult;
      public bool PlayTimeSec;
      public bool TicketRef;
    }

    public void Read(TProtocol ip)
    {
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
                FishRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                FishSize = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                // The enum is read as a plain I32 and cast with no range check, and Write casts it
                // back to int, so any number round-trips unchanged.
                PlayResult = (PondFishingPlayResult)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32)
              {
                // The value is taken as sent with no bounds check; a negative or zero value is
                // accepted and re-sent as is.
                PlayTimeSec = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I32)
              {
                // A field 5 of any type other than I32 is skipped, leaving TicketRef at 0 and
                // unflagged rather than failing the read.
                TicketRef = ip.ReadI32();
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
        TStruct struc = new TStruct("PondFishingPlayEndReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // These fields have no null test, so a flagged FishRef of 0 is still written. The receiver
        // can tell it from an absent one only by whether field 1 appears.
        if (__isset.FishRef)
        {
          field.Name = "FishRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(FishRef);
          op.WriteFieldEnd();
        }
        if (__isset.FishSize)
        {
          field.Name = "FishSize";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(FishSize);
          op.WriteFieldEnd();
        }
        if (__isset.PlayResult)
        {
          field.Name = "PlayResult";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32((int)PlayResult);
          op.WriteFieldEnd();
        }
        if (__isset.PlayTimeSec)
        {
          field.Name = "PlayTimeSec";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32(PlayTimeSec);
          op.WriteFieldEnd();
        }
        if (__isset.TicketRef)
        {
          field.Name = "TicketRef";
          field.Type = TType.I32;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI32(TicketRef);
          op.WriteFieldEnd();
        }
        // The stop marker ends the struct and the reader's loop relies on it to stop, so it is
        // written even when no field is flagged.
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
