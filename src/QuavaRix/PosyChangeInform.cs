/*
 * Carries two 32-bit integers, TicketRef and TicketCount, to and from a Thrift protocol stream.
 * Each property setter records in the private Isset struct that its value was assigned. Write
 * emits only the fields so marked, and Read fills the properties, and with them their flags, from
 * whatever fields arrive. A value left at its default therefore differs from an explicit zero:
 * setting TicketCount = 0 sends field 2, while never setting it sends nothing.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class PosyChangeInform : TBase
  {
    private int _TicketRef;
    private int _TicketCount;

    public int TicketRef
    {
      get
      {
        return _TicketRef;
      }
      set
      {
        // Setting the flag is what makes Write emit field 1; assigning the backing field directly
        // would leave the value unsent.
        __isset.TicketRef = true;
        this._TicketRef = value;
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


    /// <summary>
    /// Read never clears these flags, so reading into a reused instance keeps earlier values for
    /// fields the new stream omits.
    /// </summary>
    private Isset __isset;
    [Serializable]
    private struct Isset {
      public bool TicketRef;
      public bool TicketCount;
    }

    public void Read (TProtocol ip)
    {
      // Paired with the decrement in finally, so the protocol's nesting depth count stays balanced
      // even when a read throws.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          // Fields are matched by ID rather than name; ID 1 arriving with a wire type other than
          // I32 is skipped, and TicketRef stays unset.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                TicketRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                TicketCount = ip.ReadI32();
              } else { 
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

    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("PosyChangeInform");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.TicketRef) {
          field.Name = "TicketRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(TicketRef);
          op.WriteFieldEnd();
        }
        if (__isset.TicketCount) {
          field.Name = "TicketCount";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(TicketCount);
          op.WriteFieldEnd();
        }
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
