/*
 * Request to move a decoration item, carrying its number (field 1), a Blueprint direction (field
 * 2, i32) and a GrPos3 position (field 3, struct). Read decodes each field when its ID and wire
 * type match, setting values through the properties so their presence flags follow. Write emits
 * fields in ID order, the two i32 fields by flag alone and the position only when it is also
 * non-null. DecoItemChangeMove holds the same three values under different IDs, so copying between
 * the two types has to go property by property.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class DecoItemMoveReq : ReqBase, TBase
  {
    private int _DecoItemNo;
    private QuavaRix.Blueprint.Direction _Direction;
    private GrPos3 _Pos;

    public int DecoItemNo
    {
      get
      {
        return _DecoItemNo;
      }
      set
      {
        __isset.DecoItemNo = true;
        this._DecoItemNo = value;
      }
    }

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

    public GrPos3 Pos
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

    private Isset __isset;
    private struct Isset
    {
      public bool DecoItemNo;
      public bool Direction;
      public bool Pos;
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
                // Assigning through the property raises the flag, so a decoded 0 is still written
                // back.
                DecoItemNo = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                // The direction is taken from a raw i32 without a range check, and undefined
                // values pass through unchanged.
                Direction = (QuavaRix.Blueprint.Direction)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                Pos = new GrPos3();
                // A new GrPos3 is allocated and read in place, so a second field 3 replaces the
                // first position.
                Pos.Read(ip);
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
        TStruct struc = new TStruct("DecoItemMoveReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.DecoItemNo)
        {
          field.Name = "DecoItemNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(DecoItemNo);
          op.WriteFieldEnd();
        }
        if (__isset.Direction)
        {
          field.Name = "Direction";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Direction);
          op.WriteFieldEnd();
        }
        // Setting Pos to null after a value leaves its flag raised, and this null check is what
        // keeps Write from calling into a null struct.
        if (Pos != null && __isset.Pos)
        {
          field.Name = "Pos";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          Pos.Write(op);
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
