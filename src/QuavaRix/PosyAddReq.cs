/*
 * Carries a request made of a GrPos and two integers, and moves it to and from a Thrift protocol
 * stream. Each property setter raises a flag in the private Isset struct. Write emits only flagged
 * fields, and Pos only when it is also non-null. Read assigns through the same setters, so
 * anything it decodes is flagged and will be written back out. Field IDs 1 to 3 map the wire
 * format to Pos, TicketCount and TicketRef.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class PosyAddReq : ReqBase, TBase
  {
    private GrPos _Pos;
    private int _TicketCount;
    private int _TicketRef;

    public GrPos Pos
    {
      get
      {
        return _Pos;
      }
      set
      {
        __isset.Pos = true;
        this._Pos = value;
      }
    }

    public int TicketCount
    {
      get
      {
        return _TicketCount;
      }
      set
      {
        __isset.TicketCount = true;
        this._TicketCount = value;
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
    /// Flags are only ever set, never cleared. Assigning null to Pos still raises its flag, but
    /// Write then skips the field.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Pos;
      public bool TicketCount;
      public bool TicketRef;
    }

    /// <summary>
    /// Loops until the Stop marker. An unknown ID is skipped rather than treated as an error, and
    /// so is a known ID with an unexpected wire type. For example, a string arriving as field 2
    /// leaves TicketCount untouched. Fields missing from the stream keep whatever value the object
    /// already held.
    /// </summary>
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
              if (field.Type == TType.Struct)
              {
                // A fresh GrPos is built before reading, so decoded data never lands in an
                // instance assigned earlier.
                Pos = new GrPos();
                Pos.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                TicketCount = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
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
        // This runs in finally, so the protocol's depth count is restored even when a nested read
        // throws.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("PosyAddReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Both checks are needed. The flag records that Pos was assigned, and the null test avoids
        // calling Write on a missing value.
        if (Pos != null && __isset.Pos)
        {
          field.Name = "Pos";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          Pos.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.TicketCount)
        {
          field.Name = "TicketCount";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(TicketCount);
          op.WriteFieldEnd();
        }
        if (__isset.TicketRef)
        {
          field.Name = "TicketRef";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(TicketRef);
          op.WriteFieldEnd();
        }
        // The Stop marker is what ends the reader's loop. Without it, Read on the other side would
        // keep consuming the data that follows.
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
