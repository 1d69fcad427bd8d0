/*
 * Carries one optional 32-bit slot building number and moves it to and from a Thrift protocol
 * stream. Read fills the property from field 1 and Write sends it only if it was assigned, with
 * the private Isset flag linking the two.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class SlotBuildingCompleteReq : ReqBase, TBase
  {
    private int _SlotBuildingNo;

    public int SlotBuildingNo
    {
      get
      {
        return _SlotBuildingNo;
      }
      set
      {
        // Assigning any value, even the default 0, marks the field as present so Write will emit
        // it.
        __isset.SlotBuildingNo = true;
        this._SlotBuildingNo = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool SlotBuildingNo;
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
              // A field 1 of any type other than I32 is skipped rather than read, leaving the
              // number and its flag unchanged.
              if (field.Type == TType.I32)
              {
                SlotBuildingNo = ip.ReadI32();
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
        TStruct struc = new TStruct("SlotBuildingCompleteReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // An instance whose number was never set writes just the stop marker, an empty struct.
        if (__isset.SlotBuildingNo)
        {
          field.Name = "SlotBuildingNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(SlotBuildingNo);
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
