/*
 * Holds three integer coordinates and carries them through a Thrift protocol as a struct with I32
 * fields 1, 2 and 3. Each property setter raises a matching flag in __isset. Write sends only the
 * flagged fields, and Read assigns through the setters, so any field that was read in is flagged
 * and will be written out again. A fresh instance has every flag false and writes an empty struct,
 * even though X, Y and Z all read as 0.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class Vector3 : TBase
  {
    private int _X;
    private int _Y;
    private int _Z;

    public int X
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

    public int Y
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

    public int Z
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

    /// <summary>
    /// The default value has every flag false, and no member here clears a flag once it is set.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool X;
      public bool Y;
      public bool Z;
    }

    /// <summary>
    /// Fields absent from the input keep their earlier values and flags, so reading into a used
    /// instance merges into it rather than replacing it.
    /// </summary>
    public void Read(TProtocol ip)
    {
      // Paired with the decrement in the finally block, so the depth count stays balanced even
      // when a read throws.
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
                X = ip.ReadI32();
              }
              else
              {
                // A field 1 with any other wire type is skipped whole, which keeps the stream
                // aligned for the next field header and leaves X unchanged.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                Y = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                Z = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown field IDs are skipped the same way.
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
        TStruct struc = new TStruct("Vector3");
        op.WriteStructBegin(struc);
        // One TField is reused for every field, and each block overwrites Name, Type and ID before
        // writing.
        TField field = new TField();
        if (__isset.X)
        {
          field.Name = "X";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(X);
          op.WriteFieldEnd();
        }
        if (__isset.Y)
        {
          field.Name = "Y";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(Y);
          op.WriteFieldEnd();
        }
        if (__isset.Z)
        {
          field.Name = "Z";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(Z);
          op.WriteFieldEnd();
        }
        // The stop marker ends the field list, and Read's loop breaks on it.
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
