/*
 * Carries two optional values, a 32-bit SaleItemRef and a 16-bit Step, serialized with Thrift as
 * fields 1 and 2. Setters raise private presence flags, and Write sends only the flagged fields.
 * Read sets a property, and thus its flag, only for a field that arrives with the expected wire
 * type.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class GoalItemEventRewardCollectReq : ReqBase, TBase
  {
    private int _SaleItemRef;
    /// <summary>
    /// Step is a 16-bit short, so its wire type is I16, and both sides must use that width for the
    /// field to be accepted.
    /// </summary>
    private short _Step;

    public int SaleItemRef
    {
      get
      {
        return _SaleItemRef;
      }
      set
      {
        __isset.SaleItemRef = true;
        this._SaleItemRef = value;
      }
    }

    public short Step
    {
      get
      {
        return _Step;
      }
      set
      {
        __isset.Step = true;
        this._Step = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool SaleItemRef;
      public bool Step;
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
                SaleItemRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              // A Step sent as I32 instead of I16 is skipped here, so on a fresh instance Step
              // stays 0 with its flag down.
              if (field.Type == TType.I16)
              {
                Step = ip.ReadI16();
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
        TStruct struc = new TStruct("GoalItemEventRewardCollectReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.SaleItemRef)
        {
          field.Name = "SaleItemRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(SaleItemRef);
          op.WriteFieldEnd();
        }
        // For example, with Step = 3 and SaleItemRef never set, the output holds only field 2 as
        // the I16 value 3, followed by the stop marker.
        if (__isset.Step)
        {
          field.Name = "Step";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(Step);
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
