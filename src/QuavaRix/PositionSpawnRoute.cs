/*
 * Carries a spawn update for Thrift transport: actor id, broadcast switch, a SpawnAction, a
 * position, peer information, angle, height, house id and an integer interior type. Each setter
 * raises a presence flag. Read decodes fields by ID through those setters, creating nested objects
 * for the struct fields. Write sends only flagged fields, reference fields only when non-null, in
 * ascending ID order. Angle and height are floats carried as doubles.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class PositionSpawnRoute : RouteBase, TBase
  {
    private long _ActorId;
    /// <summary>
    /// Written whenever flagged, so an explicit false is sent while an unset value is omitted.
    /// </summary>
    private bool _Broadcast;
    /// <summary>
    /// Nested struct with its own Read and Write; null is never written.
    /// </summary>
    private SpawnAction _Action;
    private Vector2f _CurPos;
    private PeerInfo _PeerInfo;
    private float _CurAngle;
    private float _CurHeight;
    private long _HouseId;
    /// <summary>
    /// A plain integer on the wire; no range is checked here.
    /// </summary>
    private int _InteriorType;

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

    public bool Broadcast
    {
      get
      {
        return _Broadcast;
      }
      set
      {
        __isset.Broadcast = true;
        this._Broadcast = value;
      }
    }

    public SpawnAction Action
    {
      get
      {
        return _Action;
      }
      set
      {
        __isset.Action = true;
        this._Action = value;
      }
    }

    public Vector2f CurPos
    {
      get
      {
        return _CurPos;
      }
      set
      {
        __isset.CurPos = true;
        this._CurPos = value;
      }
    }

    public PeerInfo PeerInfo
    {
      get
      {
        return _PeerInfo;
      }
      set
      {
        __isset.PeerInfo = true;
        this._PeerInfo = value;
      }
    }

    public float CurAngle
    {
      get
      {
        return _CurAngle;
      }
      set
      {
        __isset.CurAngle = true;
        this._CurAngle = value;
      }
    }

    public float CurHeight
    {
      get
      {
        return _CurHeight;
      }
      set
      {
        __isset.CurHeight = true;
        this._CurHeight = value;
      }
    }

    public long HouseId
    {
      get
      {
        return _HouseId;
      }
      set
      {
        __isset.HouseId = true;
        this._HouseId = value;
      }
    }

    public int InteriorType
    {
      get
      {
        return _InteriorType;
      }
      set
      {
        __isset.InteriorType = true;
        this._InteriorType = value;
      }
    }

    /// <summary>
    /// Nine presence flags, all false on a new instance; only a setter or Read raises one.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool ActorId;
      public bool Broadcast;
      public bool Action;
      public bool CurPos;
      public bool PeerInfo;
      public bool CurAngle;
      public bool CurHeight;
      public bool HouseId;
      public bool InteriorType;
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
              if (field.Type == TType.Bool)
              {
                Broadcast = ip.ReadBool();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                // Each nested field gets a new object before its Read, so data from an earlier
                // decode is never merged into it. The property flag is raised before the nested
                // read, which matters if that read throws.
                Action = new SpawnAction();
                Action.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.Struct)
              {
                CurPos = new Vector2f();
                CurPos.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.Struct)
              {
                PeerInfo = new PeerInfo();
                PeerInfo.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.Double)
              {
                // Narrowing from double: a value written by this class returns as the same float,
                // but a peer's finer double is rounded to the nearest float.
                CurAngle = (float)ip.ReadDouble();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.Double)
              {
                CurHeight = (float)ip.ReadDouble();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == TType.I64)
              {
                HouseId = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 9:
              if (field.Type == TType.I32)
              {
                // The wire type must be I32; a field of another type is skipped and InteriorType
                // stays as before.
                InteriorType = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs are consumed by type so later fields still line up.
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
        TStruct struc = new TStruct("PositionSpawnRoute");
        op.WriteStructBegin(struc);
        // A single TField is reused; each block resets name, type and ID before writing.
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
        if (__isset.Broadcast)
        {
          field.Name = "Broadcast";
          field.Type = TType.Bool;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteBool(Broadcast);
          op.WriteFieldEnd();
        }
        // The null test keeps a flagged but null reference from reaching Action.Write.
        if (Action != null && __isset.Action)
        {
          field.Name = "Action";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          Action.Write(op);
          op.WriteFieldEnd();
        }
        if (CurPos != null && __isset.CurPos)
        {
          field.Name = "CurPos";
          field.Type = TType.Struct;
          field.ID = 4;
          op.WriteFieldBegin(field);
          CurPos.Write(op);
          op.WriteFieldEnd();
        }
        if (PeerInfo != null && __isset.PeerInfo)
        {
          field.Name = "PeerInfo";
          field.Type = TType.Struct;
          field.ID = 5;
          op.WriteFieldBegin(field);
          PeerInfo.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.CurAngle)
        {
          field.Name = "CurAngle";
          field.Type = TType.Double;
          field.ID = 6;
          op.WriteFieldBegin(field);
          // Widening float to double is exact.
          op.WriteDouble(CurAngle);
          op.WriteFieldEnd();
        }
        if (__isset.CurHeight)
        {
          field.Name = "CurHeight";
          field.Type = TType.Double;
          field.ID = 7;
          op.WriteFieldBegin(field);
          op.WriteDouble(CurHeight);
          op.WriteFieldEnd();
        }
        if (__isset.HouseId)
        {
          field.Name = "HouseId";
          field.Type = TType.I64;
          field.ID = 8;
          op.WriteFieldBegin(field);
          op.WriteI64(HouseId);
          op.WriteFieldEnd();
        }
        if (__isset.InteriorType)
        {
          field.Name = "InteriorType";
          field.Type = TType.I32;
          field.ID = 9;
          op.WriteFieldBegin(field);
          op.WriteI32(InteriorType);
          op.WriteFieldEnd();
        }
        // Terminates the struct so the reader's loop exits on Stop.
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
