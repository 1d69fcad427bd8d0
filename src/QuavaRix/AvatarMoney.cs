/*
 * Holds three 32-bit currency amounts, Coin, Crystal and Heart, as fields 1 to 3 of a Thrift
 * struct. Setters mark each amount as assigned. Read fills an amount through its setter only when
 * the ID matches and the type is I32. Write emits only the marked amounts, so an instance can
 * carry any subset of the three.
 */
using Thrift.Protocol;

namespace QuavaRix
{

  public class AvatarMoney : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {
    private int _Coin;
    private int _Crystal;
    private int _Heart;
    /// <summary>
    /// A false flag means the amount is not sent, which is different from an amount of 0. For
    /// example, setting Coin to 0 still writes field 1.
    /// </summary>
    private Isset __isset;

    public AvatarMoney()
    {
    }

    public int Coin
    {
      get
      {
        return _Coin;
      }
      set
      {
        __isset.Coin = true;
        this._Coin = value;
      }
    }

    public int Crystal
    {
      get
      {
        return _Crystal;
      }
      set
      {
        __isset.Crystal = true;
        this._Crystal = value;
      }
    }

    public int Heart
    {
      get
      {
        return _Heart;
      }
      set
      {
        __isset.Heart = true;
        this._Heart = value;
      }
    }


    public void Read (Thrift.Protocol.TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // Any int is accepted, negative values included, because no range check is made.
                Coin = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Crystal = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Heart = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              // Skipping unknown IDs consumes their values, so the fields that follow are still
              // read from the right position.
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

    public void Write(Thrift.Protocol.TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("AvatarMoney");
        op.WriteStructBegin(struc);
        // One TField is shared by all three blocks, and each block overwrites Name, Type and ID
        // before use.
        TField field = new TField();
        if (__isset.Coin) {
          field.Name = "Coin";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(Coin);
          op.WriteFieldEnd();
        }
        if (__isset.Crystal) {
          field.Name = "Crystal";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(Crystal);
          op.WriteFieldEnd();
        }
        if (__isset.Heart) {
          field.Name = "Heart";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(Heart);
          op.WriteFieldEnd();
        }
        // The stop marker is written even when no amount is flagged, so the reader's loop always
        // ends.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    private struct Isset
    {
      public bool Coin;
      public bool Crystal;
      public bool Heart;
    }

  }

} // QuavaRix
