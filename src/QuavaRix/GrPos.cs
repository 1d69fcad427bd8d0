/*
 * Holds a two-coordinate position of 16-bit signed values and moves it to and from a Thrift
 * protocol. Each property setter turns on a private presence flag. Read fills the properties by
 * field ID, and Write emits only the fields whose flag is set. A round trip therefore keeps the
 * difference between a coordinate that was never set and one set to 0 on purpose.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class GrPos : TBase
  {
    private short _X;
    private short _Y;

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

    /// <summary>
    /// Presence flags are only ever set to true, by the setters and by the setter calls inside
    /// Read, and nothing here clears them.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool X;
      public bool Y;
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
          // IDs 1 and 2 map to X and Y. A known ID with a type other than I16, or any unknown ID,
          // is skipped, and that property and its flag stay as they were.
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
        TStruct struc = new TStruct("GrPos");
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
        // This is always written, even when neither flag is set, so an empty GrPos still encodes
        // as a struct that Read accepts.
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
