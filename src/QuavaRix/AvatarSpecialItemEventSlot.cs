/*
 * Stores one slot entry as two 16-bit values, a buy count and a slot number, under Thrift IDs 1
 * and 2. AvatarSpecialItemEvent reads and writes these entries inside its list, one struct per
 * element. It uses the same flag-gated pattern: setters mark values present, Read accepts only I16
 * fields, and Write emits only the marked ones.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AvatarSpecialItemEventSlot : TBase
  {
    private short _BuyCount;
    private short _Slot;

    public short BuyCount
    {
      get
      {
        return _BuyCount;
      }
      set
      {
        __isset.BuyCount = true;
        this._BuyCount = value;
      }
    }

    public short Slot
    {
      get
      {
        return _Slot;
      }
      set
      {
        __isset.Slot = true;
        this._Slot = value;
      }
    }

    /// <summary>
    /// Both flags start false, so a slot that is created and never assigned writes as an empty
    /// struct holding just a Stop.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool BuyCount;
      public bool Slot;
    }

    public void Read(TProtocol ip)
    {
      // When this entry is read as a list element, the depth count rises again while the owning
      // struct's Read still holds its own level.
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
                // Values are limited to the short range, -32768 to 32767, and the wire type must
                // be I16 or the field is skipped.
                BuyCount = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I16)
              {
                Slot = ip.ReadI16();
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
        TStruct struc = new TStruct("AvatarSpecialItemEventSlot");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.BuyCount)
        {
          field.Name = "BuyCount";
          field.Type = TType.I16;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI16(BuyCount);
          op.WriteFieldEnd();
        }
        if (__isset.Slot)
        {
          field.Name = "Slot";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(Slot);
          op.WriteFieldEnd();
        }
        // The Stop marker ends the struct, letting the list reader move on to the next element.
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
