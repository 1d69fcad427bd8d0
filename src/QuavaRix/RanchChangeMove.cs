/*
 * Serialises a direction, a grid position and a ranch number as Thrift fields 1 to 3. Direction
 * and RanchNo are value types, so Write relies only on their set flags, while Pos, a nested
 * struct, must also be non-null. Read restores each field through its property, which raises the
 * flag again, and hands Pos its own Read on the same protocol.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class RanchChangeMove : TBase
  {
    private QuavaRix.Blueprint.Direction _Direction;
    private GrPos _Pos;
    private int _RanchNo;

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

    /// <summary>
    /// RanchNo defaults to 0. Write can tell an assigned 0 from a never-set value only through the
    /// flag.
    /// </summary>
    public int RanchNo
    {
      get
      {
        return _RanchNo;
      }
      set
      {
        __isset.RanchNo = true;
        this._RanchNo = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Direction;
      public bool Pos;
      public bool RanchNo;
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
                // The enum cast accepts any 32-bit value, so a number with no named Direction
                // member is kept as it is instead of being rejected.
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
                // Pos decodes itself on the same protocol, one recursion level deeper.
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
                RanchNo = ip.ReadI32();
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
        TStruct struc = new TStruct("RanchChangeMove");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Only the flag is checked: a Direction that was never assigned is omitted, while an
        // explicitly assigned 0 is written.
        if (__isset.Direction)
        {
          field.Name = "Direction";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Direction);
          op.WriteFieldEnd();
        }
        if (Pos != null && __isset.Pos)
        {
          field.Name = "Pos";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          Pos.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.RanchNo)
        {
          field.Name = "RanchNo";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(RanchNo);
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
