/*
 * Converts a request of three 32-bit integers, SourceTicketCount, SourceTicketRef and
 * TargetTicketRef as fields 1 to 3, to and from a Thrift protocol stream. Setters raise flags in
 * the private Isset struct, and Write sends only flagged fields. Read sets properties through the
 * setters, so a round trip keeps the same set of fields.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class DwellerTicketExchangeReq : ReqBase, TBase
  {
    private int _SourceTicketCount;
    private int _SourceTicketRef;
    private int _TargetTicketRef;

    public int SourceTicketCount
    {
      get
      {
        return _SourceTicketCount;
      }
      set
      {
        __isset.SourceTicketCount = true;
        this._SourceTicketCount = value;
      }
    }

    public int SourceTicketRef
    {
      get
      {
        return _SourceTicketRef;
      }
      set
      {
        __isset.SourceTicketRef = true;
        this._SourceTicketRef = value;
      }
    }

    public int TargetTicketRef
    {
      get
      {
        return _TargetTicketRef;
      }
      set
      {
        __isset.TargetTicketRef = true;
        this._TargetTicketRef = value;
      }
    }

    /// <summary>
    /// All three fields are value types with no null check, so a flag is the only sign of presence;
    /// a count of 0 that was set is still sent.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool SourceTicketCount;
      public bool SourceTicketRef;
      public bool TargetTicketRef;
    }

    public void Read(TProtocol ip)
    {
      // Balanced by the finally block even when reading throws.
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
          // Fields may come in any order, and a repeated ID simply overwrites: ID 1 arriving with
          // 5 and then 7 leaves SourceTicketCount at 7.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                SourceTicketCount = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                SourceTicketRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                TargetTicketRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // IDs other than 1 to 3 are skipped whole to keep the stream aligned.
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
        TStruct struc = new TStruct("DwellerTicketExchangeReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Fields go out in ID order 1, 2, 3, though Read does not depend on order.
        if (__isset.SourceTicketCount)
        {
          field.Name = "SourceTicketCount";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(SourceTicketCount);
          op.WriteFieldEnd();
        }
        if (__isset.SourceTicketRef)
        {
          field.Name = "SourceTicketRef";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(SourceTicketRef);
          op.WriteFieldEnd();
        }
        if (__isset.TargetTicketRef)
        {
          field.Name = "TargetTicketRef";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(TargetTicketRef);
          op.WriteFieldEnd();
        }
        // Terminates the struct so a reader's field loop stops here.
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
