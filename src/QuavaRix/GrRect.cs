/*
 * Serializes a rectangle, given as an origin and an extent of four 16-bit signed values, to and
 * from a Thrift protocol. Values are stored as given: nothing checks that Width or Height are
 * positive, or that X plus Width stays in the short range. Each setter records presence. Read
 * assigns through the setters so decoded fields count as present, and Write puts out only the
 * present fields, in ID order, before the stop marker.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class GrRect : TBase
  {
    private short _X;
    private short _Y;
    private short _Width;
    private short _Height;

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

    public short Width
    {
      get
      {
        return _Width;
      }
      set
      {
        __isset.Width = true;
        this._Width = value;
      }
    }

    public short Height
    {
      get
      {
        return _Height;
      }
      set
      {
        __isset.Height = true;
        this._Height = value;
      }
    }

    /// <summary>
    /// Tracks which of the four properties were assigned, and the default Isset value leaves all
    /// four false on a new instance.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool X;
      public bool Y;
      public bool Width;
      public bool Height;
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
          // The stop marker, which Write always ends with, is the only exit from this loop.
          if (field.Type == TType.Stop)
          {
            break;
          }
          // Field IDs 1 to 4 are X, Y, Width and Height. Any field whose ID or type does not match
          // is consumed by Skip, so the next header is read from the right place.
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
                Width = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I16)
              {
                Height = ip.ReadI16();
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
        TStruct struc = new TStruct("GrRect");
        op.WriteStructBegin(struc);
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
        // Width and Height are written independently, so a rectangle with Width set and Height not
        // reaches the reader with Height 0 and its flag clear.
        if (__isset.Width)
        {
          field.Name = "Width";
          field.Type = TType.I16;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI16(Width);
          op.WriteFieldEnd();
        }
        if (__isset.Height)
        {
          field.Name = "Height";
          field.Type = TType.I16;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI16(Height);
          op.WriteFieldEnd();
        }
        // This is written even when no flag is set, giving an empty struct that Read decodes into
        // an object with every flag false.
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
