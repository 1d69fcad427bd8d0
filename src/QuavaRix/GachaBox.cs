/*
 * Describes one gacha box: its number, its state, a display grade, and the item it holds, given as
 * count, reference and item type. Each setter raises its __isset flag, and Read fills the six
 * properties from fields 1 to 6 by ID and type. Write sends back only the flagged fields, in
 * ascending ID order. Instances are read and written inside a Gacha's BoxList, so their Read and
 * Write run one recursion level below the parent's.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class GachaBox : TBase
  {
    private short _BoxNo;
    private GachaBoxState _BoxState;
    private short _DisplayGrade;
    private short _ItemCount;
    private int _ItemRef;
    private QuavaRix.Blueprint.GachaItemType _ItemType;

    public short BoxNo
    {
      get
      {
        return _BoxNo;
      }
      set
      {
        __isset.BoxNo = true;
        this._BoxNo = value;
      }
    }

    public GachaBoxState BoxState
    {
      get
      {
        return _BoxState;
      }
      set
      {
        __isset.BoxState = true;
        this._BoxState = value;
      }
    }

    public short DisplayGrade
    {
      get
      {
        return _DisplayGrade;
      }
      set
      {
        __isset.DisplayGrade = true;
        this._DisplayGrade = value;
      }
    }

    public short ItemCount
    {
      get
      {
        return _ItemCount;
      }
      set
      {
        __isset.ItemCount = true;
        this._ItemCount = value;
      }
    }

    public int ItemRef
    {
      get
      {
        return _ItemRef;
      }
      set
      {
        __isset.ItemRef = true;
        this._ItemRef = value;
      }
    }

    public QuavaRix.Blueprint.GachaItemType ItemType
    {
      get
      {
        return _ItemType;
      }
      set
      {
        __isset.ItemType = true;
        this._ItemType = value;
      }
    }

    /// <summary>
    /// Tracks which of the six fields were supplied; a new box writes nothing but the struct's Stop
    /// marker.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool BoxNo;
      public bool BoxState;
      public bool DisplayGrade;
      public bool ItemCount;
      public bool ItemRef;
      public bool ItemType;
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
              // BoxNo, DisplayGrade and ItemCount travel as I16, so their range is -32768 to
              // 32767. If a sender uses I32 for any of them, that field is skipped.
              if (field.Type == TType.I16)
              {
                BoxNo = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                // The I32 is cast straight to the enum without a range check, so an undefined
                // number such as 99 is kept as (GachaBoxState)99 and written back unchanged.
                BoxState = (GachaBoxState)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I16)
              {
                DisplayGrade = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I16)
              {
                ItemCount = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I32)
              {
                ItemRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I32)
              {
                // This is the same unchecked cast as for BoxState; the enum type comes from the
                // Blueprint namespace.
                ItemType = (QuavaRix.Blueprint.GachaItemType)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown field IDs are skipped, so extra fields from a sender do not stop the read.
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
        // This runs even when a nested read throws, keeping the protocol's depth count matched to
        // its increment.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("GachaBox");
        op.WriteStructBegin(struc);
        // One TField instance is reused; each block overwrites Name, Type and ID before writing
        // its header.
        TField field = new TField();
        if (__isset.BoxNo)
        {
          field.Name = "BoxNo";
          field.Type = TType.I16;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI16(BoxNo);
          op.WriteFieldEnd();
        }
        if (__isset.BoxState)
        {
          field.Name = "BoxState";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // Enums go out as their underlying int, which reverses the cast done in Read.
          op.WriteI32((int)BoxState);
          op.WriteFieldEnd();
        }
        if (__isset.DisplayGrade)
        {
          field.Name = "DisplayGrade";
          field.Type = TType.I16;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI16(DisplayGrade);
          op.WriteFieldEnd();
        }
        if (__isset.ItemCount)
        {
          field.Name = "ItemCount";
          field.Type = TType.I16;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI16(ItemCount);
          op.WriteFieldEnd();
        }
        if (__isset.ItemRef)
        {
          field.Name = "ItemRef";
          field.Type = TType.I32;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI32(ItemRef);
          op.WriteFieldEnd();
        }
        // A flag raised by the setter is enough, so an ItemType assigned its default value of 0 is
        // still written.
        if (__isset.ItemType)
        {
          field.Name = "ItemType";
          field.Type = TType.I32;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteI32((int)ItemType);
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
