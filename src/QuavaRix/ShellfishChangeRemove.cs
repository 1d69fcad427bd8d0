/*
 * Names a shellfish by its integer number and serializes that number as an optional i32 field with
 * ID 1 through Thrift, with a flag recording whether it was assigned.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class ShellfishChangeRemove : TBase
  {
    private int _ShellfishNo;

    public int ShellfishNo
    {
      get
      {
        return _ShellfishNo;
      }
      set
      {
        // Read also goes through this setter, so a number received on the wire gets flagged and
        // will be written back out.
        __isset.ShellfishNo = true;
        this._ShellfishNo = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool ShellfishNo;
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
              // An ID 1 field of any other type is skipped, and ShellfishNo keeps its previous
              // value and flag.
              if (field.Type == TType.I32)
              {
                ShellfishNo = ip.ReadI32();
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
        TStruct struc = new TStruct("ShellfishChangeRemove");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // An unassigned number is not written at all, so a reader cannot tell it from one never
        // sent. An assigned 0 is written.
        if (__isset.ShellfishNo)
        {
          field.Name = "ShellfishNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ShellfishNo);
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
