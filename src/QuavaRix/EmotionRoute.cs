/*
 * Holds an actor id, an actee id and position, an angle and an emotion reference, and reads and
 * writes them as a Thrift struct. Setters mark fields in __isset, Read assigns through those
 * setters, and Write sends only marked fields, with ActeePos also required to be non-null. Angle
 * is kept as a float in memory but crosses the wire as a double.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class EmotionRoute : RouteBase, TBase
  {
    private long _ActorId;
    private long _ActeeID;
    private Vector2f _ActeePos;
    private float _Angle;
    private short _EmotionRef;

    public long ActorId
    {
      get
      {
        return _ActorId;
      }
      set
      {
        __isset.ActorId = true;
        this._ActorId = value;
      }
    }

    public long ActeeID
    {
      get
      {
        return _ActeeID;
      }
      set
      {
        __isset.ActeeID = true;
        this._ActeeID = value;
      }
    }

    public Vector2f ActeePos
    {
      get
      {
        return _ActeePos;
      }
      set
      {
        __isset.ActeePos = true;
        this._ActeePos = value;
      }
    }

    public float Angle
    {
      get
      {
        return _Angle;
      }
      set
      {
        __isset.Angle = true;
        this._Angle = value;
      }
    }

    public short EmotionRef
    {
      get
      {
        return _EmotionRef;
      }
      set
      {
        __isset.EmotionRef = true;
        this._EmotionRef = value;
      }
    }

    /// <summary>
    /// A new object has no flags set, so Write on an untouched instance produces an empty struct
    /// holding just the Stop marker.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool ActorId;
      public bool ActeeID;
      public bool ActeePos;
      public bool Angle;
      public bool EmotionRef;
    }

    /// <summary>
    /// Reads fields until Stop, accepting IDs 1 to 5 only with their expected wire types. Anything
    /// else is skipped, so mismatched or unknown fields do not break the stream, and the matching
    /// property keeps its previous value.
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
              if (field.Type == TType.I64)
              {
                ActorId = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64)
              {
                ActeeID = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                // The position is built fresh and filled by its own Read, which runs one level
                // deeper in the protocol's recursion count. A repeated field 3 replaces the
                // earlier instance.
                ActeePos = new Vector2f();
                ActeePos.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.Double)
              {
                // The double from the wire is narrowed to float, so precision beyond float is
                // dropped. For example, a sent value of 0.1 is stored as the nearest float, about
                // 0.100000001 when widened again.
                Angle = (float)ip.ReadDouble();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I16)
              {
                // EmotionRef travels as a 16-bit value, so its range is -32768 to 32767 on both
                // sides.
                EmotionRef = ip.ReadI16();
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
        TStruct struc = new TStruct("EmotionRoute");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.ActorId)
        {
          field.Name = "ActorId";
          field.Type = TType.I64;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI64(ActorId);
          op.WriteFieldEnd();
        }
        if (__isset.ActeeID)
        {
          field.Name = "ActeeID";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI64(ActeeID);
          op.WriteFieldEnd();
        }
        if (ActeePos != null && __isset.ActeePos)
        {
          field.Name = "ActeePos";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          ActeePos.Write(op);
          op.WriteFieldEnd();
        }
        // Angle is widened to double for writing, which is exact, so a float value survives a
        // write and read round trip unchanged.
        if (__isset.Angle)
        {
          field.Name = "Angle";
          field.Type = TType.Double;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteDouble(Angle);
          op.WriteFieldEnd();
        }
        if (__isset.EmotionRef)
        {
          field.Name = "EmotionRef";
          field.Type = TType.I16;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI16(EmotionRef);
          op.WriteFieldEnd();
        }
        // Ends the field list so the reading side's loop stops here.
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
