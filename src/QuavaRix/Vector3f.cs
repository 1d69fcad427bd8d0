/*
 * Holds three float coordinates and carries them through a Thrift protocol as a struct whose
 * fields 1, 2 and 3 are doubles. Setters raise flags in __isset. Write sends only the flagged
 * fields, widening each float to double, and Read narrows each double back to float through the
 * setters. A value that started as a float therefore survives a round trip, while a double
 * produced elsewhere loses precision on the way in.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class Vector3f : TBase
  {
    private float _X;
    private float _Y;
    private float _Z;

    public float X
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

    public float Y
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

    public float Z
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
    /// All flags start false, so a new instance writes no fields even though X, Y and Z read as 0.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool X;
      public bool Y;
      public bool Z;
    }

    /// <summary>
    /// Fields missing from the input keep their earlier values and flags.
    /// </summary>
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
              if (field.Type == TType.Double)
              {
                // This is a narrowing cast: a wire value of 0.1 becomes the float nearest to it,
                // which Write later sends back as about 0.10000000149.
                X = (float)ip.ReadDouble();
              }
              else
              {
                // A field 1 of any type but Double is skipped whole, leaving X untouched.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Double)
              {
                Y = (float)ip.ReadDouble();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Double)
              {
                Z = (float)ip.ReadDouble();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown field IDs are skipped whole, so the next field header still lines up.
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
        // Runs even when a read throws, keeping the depth count balanced with the increment above.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("Vector3f");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.X)
        {
          field.Name = "X";
          field.Type = TType.Double;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // X widens from float to double exactly, so no precision is lost on the way out.
          op.WriteDouble(X);
          op.WriteFieldEnd();
        }
        if (__isset.Y)
        {
          field.Name = "Y";
          field.Type = TType.Double;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteDouble(Y);
          op.WriteFieldEnd();
        }
        if (__isset.Z)
        {
          field.Name = "Z";
          field.Type = TType.Double;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteDouble(Z);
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
