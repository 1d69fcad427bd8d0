/*
 * Holds one fishing update for Thrift transport: a state string, an actor id, two ints, a sync id
 * and two Vector2f positions. Every property setter also raises a flag in the private Isset
 * struct. Read decodes fields by numeric ID and stores them through those setters, so each decoded
 * field becomes present. Write emits only flagged fields (reference fields only when also
 * non-null) in ascending ID order, so a decoded instance re-encodes with the same fields.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class PondFishingRoute : RouteBase, TBase
  {
    /// <summary>
    /// Backing fields. A value stored here is sent only after its property setter has run, because
    /// Write tests the Isset flag and not the value.
    /// </summary>
    private string _CharacterState;
    private long _ActorId;
    private int _FishRef;
    private int _FishSize;
    private long _SyncId;
    private Vector2f _CorkPos;
    private Vector2f _CurPos;

    public string CharacterState
    {
      get
      {
        return _CharacterState;
      }
      set
      {
        // The flag is raised even when null is assigned; Write still drops a null CharacterState
        // through its separate null test.
        __isset.CharacterState = true;
        this._CharacterState = value;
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

    public int FishRef
    {
      get
      {
        return _FishRef;
      }
      set
      {
        __isset.FishRef = true;
        this._FishRef = value;
      }
    }

    public int FishSize
    {
      get
      {
        return _FishSize;
      }
      set
      {
        __isset.FishSize = true;
        this._FishSize = value;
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

    public Vector2f CorkPos
    {
      get
      {
        return _CorkPos;
      }
      set
      {
        __isset.CorkPos = true;
        this._CorkPos = value;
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

    /// <summary>
    /// One presence flag per field. Being a struct it starts all false, so a fresh instance encodes
    /// as just the stop marker.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool CharacterState;
      public bool ActorId;
      public bool FishRef;
      public bool FishSize;
      public bool SyncId;
      public bool CorkPos;
      public bool CurPos;
    }

    /// <summary>
    /// Reads fields until Stop, in any order. Fields absent from the stream keep their earlier
    /// values and flags, so reusing an instance can mix old and new data; a repeated ID keeps its
    /// last occurrence.
    /// </summary>
    public void Read(TProtocol ip)
    {
      // Balanced by the decrement in finally, so the depth count returns to its entry value even
      // if decoding throws; nested Vector2f reads add their own level.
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
              // The wire type must match; an ID 1 field of another type is skipped whole and
              // CharacterState stays as it was.
              if (field.Type == TType.String)
              {
                CharacterState = ip.ReadString();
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
              if (field.Type == TType.I32)
              {
                FishRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32)
              {
                FishSize = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I64)
              {
                SyncId = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.Struct)
              {
                // The property is assigned before Read, so its flag is already true; if the nested
                // Read throws, CorkPos holds a partly filled object.
                CorkPos = new Vector2f();
                CorkPos.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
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
            // Unknown IDs are skipped by their declared type, so a peer sending extra fields is
            // still readable.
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
        TStruct struc = new TStruct("PondFishingRoute");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Reference fields need both the flag and a non-null value.
        if (CharacterState != null && __isset.CharacterState)
        {
          field.Name = "CharacterState";
          field.Type = TType.String;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteString(CharacterState);
          op.WriteFieldEnd();
        }
        // Value-type fields are written whenever flagged, including zero: ActorId set to 0 is
        // sent, never-set ActorId is not.
        if (__isset.ActorId)
        {
          field.Name = "ActorId";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI64(ActorId);
          op.WriteFieldEnd();
        }
        if (__isset.FishRef)
        {
          field.Name = "FishRef";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(FishRef);
          op.WriteFieldEnd();
        }
        if (__isset.FishSize)
        {
          field.Name = "FishSize";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32(FishSize);
          op.WriteFieldEnd();
        }
        if (__isset.SyncId)
        {
          field.Name = "SyncId";
          field.Type = TType.I64;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI64(SyncId);
          op.WriteFieldEnd();
        }
        if (CorkPos != null && __isset.CorkPos)
        {
          field.Name = "CorkPos";
          field.Type = TType.Struct;
          field.ID = 6;
          op.WriteFieldBegin(field);
          CorkPos.Write(op);
          op.WriteFieldEnd();
        }
        if (CurPos != null && __isset.CurPos)
        {
          field.Name = "CurPos";
          field.Type = TType.Struct;
          field.ID = 7;
          op.WriteFieldBegin(field);
          CurPos.Write(op);
          op.WriteFieldEnd();
        }
        // The stop marker ends the struct; the reader's loop depends on it to terminate.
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
