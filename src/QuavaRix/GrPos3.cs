/*
 * Carries a three-coordinate position of short values across a Thrift protocol, using the same
 * scheme as the two-coordinate form with Z added as field 3. Setters mark each value as present.
 * Read decodes fields in whatever order they arrive until the stop marker, and Write emits the
 * present fields in ID order 1, 2, 3 followed by a stop marker.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class GrPos3 : TBase
  {
    private short _X;
    private short _Y;
    private short _Z;

    public short X
    {
      get
      {
        return _X;
      }
      set
      {
        __isset.X = true;
        this._X = value;
      }
    }

    public short Y
    {
      get
      {
        return _Y;
      }
      set
      {
        __isset.Y = true;
        this._Y = value;
      }
    }

    public short Z
    {
      get
      {
        return _Z;
      }
      set
      {
        __isset.Z = true;
        this._Z = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool X;
      public bool Y;
      public bool Z;
    }

    public void Read(TProtocol ip)
    {
      // Paired with the decrement in the finally block, so the protocol's nesting count stays
      // balanced even when reading throws part way through.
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
          // Read does not reset the object first, so reading into a reused instance keeps any
          // earlier coordinate that the input lacks.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I16)
              {
                X = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I16)
              {
                Y = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I16)
              {
                Z = ip.ReadI16();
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
        TStruct struc = new TStruct("GrPos3");
        op.WriteStructBegin(struc);
        // One TField is reused, and each block overwrites Name, Type and ID before writing its
        // header.
        TField field = new TField();
        if (__isset.X)
        {
          field.Name = "X";
          field.Type = TType.I16;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI16(X);
          op.WriteFieldEnd();
        }
        if (__isset.Y)
        {
          field.Name = "Y";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(Y);
          op.WriteFieldEnd();
        }
        // For example, X=1 and Z=-4 with Y never set writes field 1, then field 3, then the stop
        // marker, and a reader sees Y as 0 with its flag clear.
        if (__isset.Z)
        {
          field.Name = "Z";
          field.Type = TType.I16;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI16(Z);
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
