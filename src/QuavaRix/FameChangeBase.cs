/*
 * Wraps two optional nested structs, FameChangeFame and FameChangePoint, for a Thrift protocol.
 * Each setter flags its field in __isset. Write sends a nested struct only when it is both flagged
 * and non-null, delegating its contents to the child's own Write. Read creates a new child for
 * each struct-typed field and lets the child read itself. Nothing here stops both fields, or
 * neither, from being present.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FameChangeBase : TBase
  {
    private FameChangeFame _FameChangeFame;
    private FameChangePoint _FameChangePoint;

    public FameChangeFame FameChangeFame
    {
      get
      {
        return _FameChangeFame;
      }
      set
      {
        __isset.FameChangeFame = true;
        this._FameChangeFame = value;
      }
    }

    public FameChangePoint FameChangePoint
    {
      get
      {
        return _FameChangePoint;
      }
      set
      {
        __isset.FameChangePoint = true;
        this._FameChangePoint = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool FameChangeFame;
      public bool FameChangePoint;
    }

    public void Read(TProtocol ip)
    {
      // The increment is paired with the decrement in the finally block. The nested Reads below
      // raise and lower the depth again inside this one.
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
                // The object is created and assigned through the setter before its Read runs, so
                // if the nested read throws, the property already holds a partly filled object
                // that is flagged as set.
                FameChangeFame = new FameChangeFame();
                FameChangeFame.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                FameChangePoint = new FameChangePoint();
                FameChangePoint.Read(ip);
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
        TStruct struc = new TStruct("FameChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A field that is flagged but null is left out, so the receiver sees the field as absent.
        if (FameChangeFame != null && __isset.FameChangeFame)
        {
          field.Name = "FameChangeFame";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          FameChangeFame.Write(op);
          op.WriteFieldEnd();
        }
        if (FameChangePoint != null && __isset.FameChangePoint)
        {
          field.Name = "FameChangePoint";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          FameChangePoint.Write(op);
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
