/*
 * Wraps one new Fish as field 1 of a Thrift struct, the fish-add entry held in slot 3 of
 * AquariumChangeBase. Read builds the Fish and lets it read itself. Write emits it only when the
 * flag is set and the reference is non-null.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AquariumChangeFishAdd : TBase
  {
    private Fish _NewFish;

    public Fish NewFish
    {
      get
      {
        return _NewFish;
      }
      set
      {
        __isset.NewFish = true;
        this._NewFish = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool NewFish;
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
              // A field 1 with a mismatched wire type is skipped, which leaves NewFish unchanged
              // instead of failing the read.
              if (field.Type == TType.Struct)
              {
                NewFish = new Fish();
                NewFish.Read(ip);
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
        TStruct struc = new TStruct("AquariumChangeFishAdd");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // With no fish, only the Stop marker is written, and the reader ends up with NewFish null.
        if (NewFish != null && __isset.NewFish)
        {
          field.Name = "NewFish";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          NewFish.Write(op);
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
