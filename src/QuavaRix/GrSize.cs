/*
 * Transfers a two-value extent, Width then Height as 16-bit signed numbers, over a Thrift
 * protocol. Setters record that a value was given. Read decodes fields by ID through those
 * setters, and Write emits just the recorded values followed by the stop marker.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class GrSize : TBase
  {
    private short _Width;
    private short _Height;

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

    private Isset __isset;
    private struct Isset
    {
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
          if (field.Type == TType.Stop)
          {
            break;
          }
          // ID 1 is Width and ID 2 is Height, and if the same ID arrives twice the later value
          // overwrites the earlier one.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I16)
              {
                Width = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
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
        // Runs on both normal exit and exceptions, undoing the increment at the top of Read.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      // The protocol tracks nesting depth here and may refuse the call once its limit is passed;
      // the finally block undoes the increment.
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("GrSize");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A default 0 that was never assigned is left out, while one assigned explicitly, for
        // example Width = 0, is written as field 1 with value 0.
        if (__isset.Width)
        {
          field.Name = "Width";
          field.Type = TType.I16;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI16(Width);
          op.WriteFieldEnd();
        }
        if (__isset.Height)
        {
          field.Name = "Height";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(Height);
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
