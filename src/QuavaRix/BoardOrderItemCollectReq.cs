/*
 * Serializes a request struct with one optional 32-bit SlotNo as Thrift field 1. The setter flags
 * the field, and Write sends it only when flagged. Read sets it through the setter, so a decoded
 * request writes back the same field.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class BoardOrderItemCollectReq : ReqBase, TBase
  {
    private int _SlotNo;

    public int SlotNo
    {
      get
      {
        return _SlotNo;
      }
      set
      {
        __isset.SlotNo = true;
        this._SlotNo = value;
      }
    }

    /// <summary>
    /// SlotNo is an int with no null state, so this flag is what tells an unset slot from slot 0.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool SlotNo;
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
              // A field 1 with another wire type is skipped and leaves SlotNo unset.
              if (field.Type == TType.I32)
              {
                SlotNo = ip.ReadI32();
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
        TStruct struc = new TStruct("BoardOrderItemCollectReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A request built without assigning SlotNo writes only the stop marker.
        if (__isset.SlotNo)
        {
          field.Name = "SlotNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(SlotNo);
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
