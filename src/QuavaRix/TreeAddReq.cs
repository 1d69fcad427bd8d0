/*
 * Carries a request to add a tree: a position struct and an integer TreeRef. Setters flag each
 * field, and Write sends only the flagged fields. Read fills fields by ID through the same setters
 * and skips unknown or mistyped ones.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class TreeAddReq : ReqBase, TBase
  {
    private GrPos _Pos;
    private int _TreeRef;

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

    public int TreeRef
    {
      get
      {
        return _TreeRef;
      }
      set
      {
        __isset.TreeRef = true;
        this._TreeRef = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Pos;
      public bool TreeRef;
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
              if (field.Type == TType.Struct)
              {
                // A new GrPos is created for each occurrence and reads its own nested struct from
                // the stream.
                Pos = new GrPos();
                Pos.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              // Any other wire type for ID 2 is skipped, so TreeRef keeps its previous value and
              // flag.
              if (field.Type == TType.I32)
              {
                TreeRef = ip.ReadI32();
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
        TStruct struc = new TStruct("TreeAddReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Pos is written only when it is both assigned and non-null; the shared field descriptor
        // is refilled before each field.
        if (Pos != null && __isset.Pos)
        {
          field.Name = "Pos";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          Pos.Write(op);
          op.WriteFieldEnd();
        }
        // TreeRef is written whenever it has been assigned, including a value of 0.
        if (__isset.TreeRef)
        {
          field.Name = "TreeRef";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(TreeRef);
          op.WriteFieldEnd();
        }
        // Unassigned fields are simply absent on the wire, and the reader then leaves the matching
        // properties unset.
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
