/*
 * Carries a move update for Thrift transport: a target Vector2f, an actor id, a float angle and a
 * sync id. Setters flag each field as present; Read stores decoded fields through those setters,
 * and Write emits flagged fields in ID order. The angle travels as a double and is narrowed back
 * to float on reading.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class PositionMoveRoute : RouteBase, TBase
  {
    private Vector2f _TarPos;
    private long _ActorId;
    /// <summary>
    /// Stored as float but sent as a Thrift double.
    /// </summary>
    private float _TarAngle;
    private long _SyncId;

    public Vector2f TarPos
    {
      get
      {
        return _TarPos;
      }
      set
      {
        __isset.TarPos = true;
        this._TarPos = value;
      }
    }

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

    public float TarAngle
    {
      get
      {
        return _TarAngle;
      }
      set
      {
        __isset.TarAngle = true;
        this._TarAngle = value;
      }
    }

    public long SyncId
    {
      get
      {
        return _SyncId;
      }
      set
      {
        __isset.SyncId = true;
        this._SyncId = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool TarPos;
      public bool ActorId;
      public bool TarAngle;
      public bool SyncId;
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
                // The property is assigned first, so TarPos is flagged even if its nested Read
                // throws partway.
                TarPos = new Vector2f();
                TarPos.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64)
              {
                ActorId = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Double)
              {
                // The cast narrows: a float sent by Write returns unchanged (1.5f goes out as 1.5
                // and comes back 1.5f), but a peer's double 0.1 becomes the nearest float, about
                // 0.100000001.
                TarAngle = (float)ip.ReadDouble();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I64)
              {
                SyncId = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs are skipped by declared type, so extra fields from a peer are ignored.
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
        TStruct struc = new TStruct("PositionMoveRoute");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Reference fields need the flag and a non-null value.
        if (TarPos != null && __isset.TarPos)
        {
          field.Name = "TarPos";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          TarPos.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.ActorId)
        {
          field.Name = "ActorId";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI64(ActorId);
          op.WriteFieldEnd();
        }
        if (__isset.TarAngle)
        {
          field.Name = "TarAngle";
          field.Type = TType.Double;
          field.ID = 3;
          op.WriteFieldBegin(field);
          // The float widens to double exactly, so no precision is lost on the way out.
          op.WriteDouble(TarAngle);
          op.WriteFieldEnd();
        }
        if (__isset.SyncId)
        {
          field.Name = "SyncId";
          field.Type = TType.I64;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI64(SyncId);
          op.WriteFieldEnd();
        }
        // Stop marker that ends the reader's field loop.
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
