/*
 * Carries one 16-bit Level value and moves it to and from a Thrift protocol as field 1. The Level
 * setter records presence in __isset, and Read assigns through that setter. Write emits field 1
 * only when presence was recorded, so an object whose Level was never set serializes as an empty
 * struct.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class LevelRewardCollectReq : ReqBase, TBase
  {
    private short _Level;

    public short Level
    {
      get
      {
        return _Level;
      }
      set
      {
        // Marking presence here is what makes Write include the field; assigning 0 still counts as
        // set.
        __isset.Level = true;
        this._Level = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Level;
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
              if (field.Type == TType.I16)
              {
                Level = ip.ReadI16();
              }
              else
              {
                // A field 1 with a type other than I16 is consumed and dropped, leaving Level
                // unset.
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
        TStruct struc = new TStruct("LevelRewardCollectReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Level)
        {
          field.Name = "Level";
          field.Type = TType.I16;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI16(Level);
          op.WriteFieldEnd();
        }
        // The stop marker ends the struct even when no field was written.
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
