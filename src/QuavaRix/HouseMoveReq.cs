/*
 * Holds a request giving a GrPos position and a Blueprint.Direction, and moves it to and from a
 * Thrift protocol under field IDs 1 and 2. The setters flag each property. Write sends Direction
 * when flagged and Pos only when flagged and non-null. Read builds a fresh GrPos for field 1 and
 * lets it read its own nested struct.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  [Serializable]
  public class HouseMoveReq : ReqBase, TBase
  {
    /// <summary>
    /// Assigning null still raises the flag, but Write skips a null Pos, so the receiver sees the
    /// field as absent.
    /// </summary>
    private GrPos _Pos;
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
    /// Carried on the wire as an I32 enum value.
    /// </summary>
    private QuavaRix.Blueprint.Direction _Direction;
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


    private Isset __isset;
    [Serializable]
    private struct Isset {
      public bool Pos;
      public bool Direction;
    }

    public HouseMoveReq() {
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
              if (field.Type == TType.Struct) {
                // A new GrPos is created for each occurrence of field 1, so an existing Pos object
                // is replaced, not modified.
                Pos = new GrPos();
                Pos.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                // Cast directly from the int read, so undeclared enum values pass through
                // unchanged.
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

    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("HouseMoveReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Both checks are needed: a flagged null would otherwise call Write on null.
        if (Pos != null && __isset.Pos) {
          field.Name = "Pos";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          Pos.Write(op);
          op.WriteFieldEnd();
        }
        // Value types have no null state, so the flag alone decides, and an assigned default
        // Direction is still sent.
        if (__isset.Direction) {
          field.Name = "Direction";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Direction);
          op.WriteFieldEnd();
        }
        op.WriteFieldStop();
        // The struct ends after the Stop marker. Fields left unflagged are simply missing from the
        // output.
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }
  }

}
