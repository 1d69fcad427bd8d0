/*
 * Encodes a request holding an item reference (I32, field 1) and a count (I16, field 2). Setters
 * raise flags in Isset, Write emits only the flagged fields, and Read restores them through the
 * same setters. Any other field ID, or a known ID with the wrong wire type, is skipped.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  /// <summary>
  /// 아이템 충전.
  /// </summary>
  public class BarnItemAddHackReq : ReqBase
  {
    private int _BarnItemRef;
    private short _Count;

    public int BarnItemRef
    {
      get
      {
        return _BarnItemRef;
      }
      set
      {
        __isset.BarnItemRef = true;
        // Marking the field here means an assigned zero is still sent; an unassigned one is left
        // out entirely.
        this._BarnItemRef = value;
      }
    }

    public short Count
    {
      get
      {
        return _Count;
      }
      set
      {
        __isset.Count = true;
        this._Count = value;
      }
    }


    public void Read (TProtocol ip)
    {
      // The finally block lowers the depth again, so a failed read does not leave the protocol's
      // counter raised.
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
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                  BarnItemRef = ip.ReadI32();
              } else { 
                  TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I16) {
                  // The count is 16-bit on the wire, so values outside -32768..32767 cannot be
                  // carried.
                  Count = ip.ReadI16();
              } else { 
                  TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              // Skipping unknown IDs lets messages with extra fields decode.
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
        TStruct struc = new TStruct("BarnItemAddHackReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.BarnItemRef) {
          field.Name = "BarnItemRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(BarnItemRef);
          op.WriteFieldEnd();
        }
        // If Count was never assigned, no field 2 is written, and the reading side keeps its own
        // default of zero with the flag unset.
        if (__isset.Count) {
          field.Name = "Count";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(Count);
          op.WriteFieldEnd();
        }
        // Stop ends the struct for Read's loop.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    private Isset __isset;
    private struct Isset {
      public bool BarnItemRef;
      public bool Count;
    }

  }
}
