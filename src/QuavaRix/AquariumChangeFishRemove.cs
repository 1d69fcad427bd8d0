/*
 * Carries one fish number as field 1 of a Thrift struct, the fish-remove entry in slot 4 of
 * AquariumChangeBase. Read sets it through the property so its flag is raised, and Write sends it
 * only when flagged.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AquariumChangeFishRemove : TBase
  {
    private int _FishNo;

    public int FishNo
    {
      get
      {
        return _FishNo;
      }
      set
      {
        __isset.FishNo = true;
        this._FishNo = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      /// <summary>
      /// The flag is needed because FishNo is an int: 0 is a valid value, so presence can't be
      /// inferred from the value itself.
      /// </summary>
      public bool FishNo;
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
                FishNo = ip.ReadI32();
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
        TStruct struc = new TStruct("AquariumChangeFishRemove");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Example: after FishNo = 0 the field is written with value 0, while a fresh instance that
        // was never assigned writes nothing but Stop.
        if (__isset.FishNo)
        {
          field.Name = "FishNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(FishNo);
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
