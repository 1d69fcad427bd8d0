/*
 * Holds a direction, a position struct and two integers, and converts them to and from a Thrift
 * protocol. Setters mark fields, Read assigns through the setters, and Write emits only marked
 * fields. These are the same four values as Shop's first four fields, but numbered differently
 * here (Direction 1, Pos 2, ShopNo 3, ShopRef 4), so the two structs' encodings are not
 * interchangeable.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class ShopChangeAdd : TBase
  {
    private QuavaRix.Blueprint.Direction _Direction;
    private GrPos _Pos;
    private int _ShopNo;
    private int _ShopRef;

    public QuavaRix.Blueprint.Direction Direction
    {
      get
      {
        return _Direction;
      }
      set
      {
        __isset.Direction = true;
        this._Direction = value;
      }
    }

    public GrPos Pos
    {
      get
      {
        return _Pos;
      }
      set
      {
        __isset.Pos = true;
        this._Pos = value;
      }
    }

    public int ShopNo
    {
      get
      {
        return _ShopNo;
      }
      set
      {
        __isset.ShopNo = true;
        this._ShopNo = value;
      }
    }

    public int ShopRef
    {
      get
      {
        return _ShopRef;
      }
      set
      {
        __isset.ShopRef = true;
        this._ShopRef = value;
      }
    }

    /// <summary>
    /// Flags start false, so a new object with nothing assigned writes only the stop marker and
    /// reads back with every property at its default.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Direction;
      public bool Pos;
      public bool ShopNo;
      public bool ShopRef;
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
                // The raw I32 is cast to Direction without a range check, so unknown numbers pass
                // through unchanged and are written back by the cast in Write.
                Direction = (QuavaRix.Blueprint.Direction)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                // The position is rebuilt from scratch; if field 2 arrives with a non-struct type,
                // it is skipped and Pos keeps its earlier value and flag.
                Pos = new GrPos();
                Pos.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                ShopNo = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32)
              {
                ShopRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // Field IDs beyond 4 are consumed and dropped, so a sender with extra fields can
              // still be read.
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
        TStruct struc = new TStruct("ShopChangeAdd");
        op.WriteStructBegin(struc);
        // One TField is reused for every field, so Name, Type and ID are all reassigned before
        // each WriteFieldBegin.
        TField field = new TField();
        if (__isset.Direction)
        {
          field.Name = "Direction";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Direction);
          op.WriteFieldEnd();
        }
        // Pos needs both the flag and a non-null value, while the integer and enum fields need
        // only the flag.
        if (Pos != null && __isset.Pos)
        {
          field.Name = "Pos";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          Pos.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.ShopNo)
        {
          field.Name = "ShopNo";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(ShopNo);
          op.WriteFieldEnd();
        }
        if (__isset.ShopRef)
        {
          field.Name = "ShopRef";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32(ShopRef);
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
