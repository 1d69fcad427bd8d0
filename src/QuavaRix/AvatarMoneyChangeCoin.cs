/*
 * Stores a signed coin change and the resulting coin balance as two 32-bit integers, and moves
 * them to and from a Thrift protocol. Each property setter raises a private flag. Read fills the
 * properties from incoming fields by ID, and Write emits only the flagged fields, so a value never
 * assigned is left out of the output rather than sent as zero.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AvatarMoneyChangeCoin : TBase
  {
    private int _DeltaCoin;
    private int _NewCoin;

    public int DeltaCoin
    {
      get
      {
        return _DeltaCoin;
      }
      set
      {
        __isset.DeltaCoin = true;
        this._DeltaCoin = value;
      }
    }

    public int NewCoin
    {
      get
      {
        return _NewCoin;
      }
      set
      {
        __isset.NewCoin = true;
        this._NewCoin = value;
      }
    }

    /// <summary>
    /// Presence flags, one per property. They start false and become true on any assignment,
    /// including assigning 0.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool DeltaCoin;
      public bool NewCoin;
    }

    public void Read(TProtocol ip)
    {
      // Counting depth lets the protocol enforce its nesting limit, and the finally block undoes
      // the count even when reading throws.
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
            // If field 1 arrives with a wire type other than I32, it is skipped, so DeltaCoin
            // keeps its earlier value and flag.
            case 1:
              if (field.Type == TType.I32)
              {
                DeltaCoin = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                NewCoin = ip.ReadI32();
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
        TStruct struc = new TStruct("AvatarMoneyChangeCoin");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.DeltaCoin)
        {
          field.Name = "DeltaCoin";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(DeltaCoin);
          op.WriteFieldEnd();
        }
        if (__isset.NewCoin)
        {
          field.Name = "NewCoin";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(NewCoin);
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
