/*
 * Holds a ticket-sale request, made up of a ticket reference and a count, and moves it through
 * Thrift's TProtocol. Setters flag each field in Isset. Read decodes fields 1 and 2 as 32-bit
 * integers through those setters, and Write emits only the flagged fields in ID order, followed by
 * a Stop marker.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  /// <summary>
  /// Summary: 请求 - 出售门票
  /// </summary>
  public class RoseTicketSellReq : ReqBase, TBase
  {
    private int _TicketRef;
    /// <summary>
    /// Summary: 门票ID
    /// </summary>
    public int TicketRef
    {
      get
      {
        return _TicketRef;
      }
      set
      {
        // Assigning 0 still flags the field, so an explicit 0 is written, while an unassigned
        // TicketRef is left out and a fresh instance reads it back as 0 with its flag clear.
        __isset.TicketRef = true;
        this._TicketRef = value;
      }
    }

    private int _TicketCount;
    /// <summary>
    /// Summary: 出售个数
    /// </summary>
    public int TicketCount
    {
      get
      {
        return _TicketCount;
      }
      set
      {
        // No range check is made here, so a negative or zero count is stored and written as given.
        __isset.TicketCount = true;
        this._TicketCount = value;
      }
    }

    private Isset __isset;

    #region Nested type: Isset

    private struct Isset
    {
      public bool TicketRef;
      public bool TicketCount;
    }

    #endregion

    public void Read(TProtocol ip)
    {
      // Paired with the decrement in finally, so the depth count is restored even when a read
      // fails.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        // Fields are matched by ID, not position, and the loop stops only on the Stop marker.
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
              // A field 1 with a wire type other than I32 is skipped and leaves TicketRef and its
              // flag unchanged.
              if (field.Type == TType.I32)
              {
                TicketRef = ip.ReadI32();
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
            default:
              // Unknown field IDs are skipped, so extra fields from the sender do not break
              // parsing.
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
        TStruct struc = new TStruct("RoseTicketSellReq");
        op.WriteStructBegin(struc);
        // A single TField object is reused; each block overwrites Name, Type and ID before
        // writing.
        TField field = new TField();
        if (__isset.TicketRef)
        {
          field.Name = "TicketRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(TicketRef);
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
        // Write always ends with Stop, even when neither field is flagged.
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
