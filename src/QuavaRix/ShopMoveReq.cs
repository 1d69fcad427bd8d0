/*
 * Requests moving a shop, identified by number, to a grid position with a facing direction, and
 * encodes this as a Thrift struct of three optional fields. Setters mark fields as assigned, and
 * Write emits only the marked ones. Read assigns whatever fields arrive and skips unknown IDs or
 * wrong types. Fields absent from the stream keep the values they had before Read.
 */
using System;

using Thrift.Protocol;

namespace QuavaRix
{
  public class ShopMoveReq : ReqBase, TBase
  {
    private int _ShopNo;
    /// <summary>
    /// This is the only reference-typed field, which is why Write also checks it for null.
    /// </summary>
    private GrPos _Pos;
    private QuavaRix.Blueprint.Direction _Direction;

    private Isset __isset;
    private struct Isset {
      public bool ShopNo;
      public bool Pos;
      public bool Direction;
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

    public void Read (TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                ShopNo = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              // A new GrPos is created and given the same protocol, so the nested struct's fields
              // are consumed in place. The loop then resumes at the next field of this struct.
              if (field.Type == TType.Struct) {
                Pos = new GrPos();
                Pos.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32) {
                // The raw int is cast without a membership check, so an unknown number still ends
                // up in Direction.
                Direction = (QuavaRix.Blueprint.Direction)ip.ReadI32();
              } else { 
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
        TStruct struc = new TStruct("ShopMoveReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.ShopNo) {
          field.Name = "ShopNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ShopNo);
          op.WriteFieldEnd();
        }
        // If Pos was assigned null, the field is dropped instead of calling Write on null. The
        // flag alone is not enough to decide.
        if (Pos != null && __isset.Pos) {
          field.Name = "Pos";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          Pos.Write(op);
          op.WriteFieldEnd();
        }
        // Direction goes out as its underlying int, matching the I32 read in case 3. A Direction
        // that has been set is written even if it equals the enum's default value.
        if (__isset.Direction) {
          field.Name = "Direction";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Direction);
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
