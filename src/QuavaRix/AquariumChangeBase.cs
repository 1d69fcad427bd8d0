/*
 * Serves as the entry type of the change lists in AquariumAddAck and AquariumChangeNoti. It has
 * six optional slots at field IDs 1 to 6: add, state, fish add, fish remove, fish tank state and
 * move. Each setter marks its slot in Isset. Read fills whichever slots appear by building the
 * matching type and letting it read itself, and Write emits every slot that is flagged and
 * non-null, in ID order. Nothing here limits an entry to one filled slot, so a consumer has to
 * test each property for null.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AquariumChangeBase : TBase
  {
    private AquariumChangeAdd _AquariumChangeAdd;
    private AquariumChangeState _AquariumChangeState;
    private AquariumChangeFishAdd _AquariumChangeFishAdd;
    private AquariumChangeFishRemove _AquariumChangeFishRemove;
    private AquariumChangeFishTankState _AquariumChangeFishTankState;
    private AquariumChangeMove _AquariumChangeMove;

    public AquariumChangeAdd AquariumChangeAdd
    {
      get
      {
        return _AquariumChangeAdd;
      }
      set
      {
        __isset.AquariumChangeAdd = true;
        this._AquariumChangeAdd = value;
      }
    }

    public AquariumChangeState AquariumChangeState
    {
      get
      {
        return _AquariumChangeState;
      }
      set
      {
        __isset.AquariumChangeState = true;
        this._AquariumChangeState = value;
      }
    }

    public AquariumChangeFishAdd AquariumChangeFishAdd
    {
      get
      {
        return _AquariumChangeFishAdd;
      }
      set
      {
        __isset.AquariumChangeFishAdd = true;
        this._AquariumChangeFishAdd = value;
      }
    }

    public AquariumChangeFishRemove AquariumChangeFishRemove
    {
      get
      {
        return _AquariumChangeFishRemove;
      }
      set
      {
        __isset.AquariumChangeFishRemove = true;
        this._AquariumChangeFishRemove = value;
      }
    }

    public AquariumChangeFishTankState AquariumChangeFishTankState
    {
      get
      {
        return _AquariumChangeFishTankState;
      }
      set
      {
        __isset.AquariumChangeFishTankState = true;
        this._AquariumChangeFishTankState = value;
      }
    }

    public AquariumChangeMove AquariumChangeMove
    {
      get
      {
        return _AquariumChangeMove;
      }
      set
      {
        __isset.AquariumChangeMove = true;
        this._AquariumChangeMove = value;
      }
    }

    /// <summary>
    /// Presence flags for the six slots, which setters only ever turn on. Assigning null keeps the
    /// flag set, and Write then drops the slot through its null check.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool AquariumChangeAdd;
      public bool AquariumChangeState;
      public bool AquariumChangeFishAdd;
      public bool AquariumChangeFishRemove;
      public bool AquariumChangeFishTankState;
      public bool AquariumChangeMove;
    }

    /// <summary>
    /// Loops field by field until the Stop marker. Slots may arrive in any order and more than one
    /// may be present. Each recognised slot is read into its own property.
    /// </summary>
    public void Read(TProtocol ip)
    {
      // Example: an add entry inside AquariumAddAck raises the depth once in the ack's Read, again
      // here and again in AquariumChangeAdd.Read, before the Aquarium reads itself.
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
                AquariumChangeAdd = new AquariumChangeAdd();
                AquariumChangeAdd.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                // Each slot is built fresh for each occurrence, so a repeated ID replaces the
                // object read earlier.
                AquariumChangeState = new AquariumChangeState();
                AquariumChangeState.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                AquariumChangeFishAdd = new AquariumChangeFishAdd();
                AquariumChangeFishAdd.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.Struct)
              {
                AquariumChangeFishRemove = new AquariumChangeFishRemove();
                AquariumChangeFishRemove.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.Struct)
              {
                AquariumChangeFishTankState = new AquariumChangeFishTankState();
                AquariumChangeFishTankState.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.Struct)
              {
                AquariumChangeMove = new AquariumChangeMove();
                AquariumChangeMove.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // IDs outside 1 to 6 are skipped whole, so the slots after them still read correctly.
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
        TStruct struc = new TStruct("AquariumChangeBase");
        op.WriteStructBegin(struc);
        // The single TField is reused for every slot. Its name, type and ID are reset before each
        // WriteFieldBegin.
        TField field = new TField();
        // Example: with only AquariumChangeFishRemove set, the output is field 4 holding that
        // struct, then Stop, because the other five checks fall through.
        if (AquariumChangeAdd != null && __isset.AquariumChangeAdd)
        {
          field.Name = "AquariumChangeAdd";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          AquariumChangeAdd.Write(op);
          op.WriteFieldEnd();
        }
        if (AquariumChangeState != null && __isset.AquariumChangeState)
        {
          field.Name = "AquariumChangeState";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          AquariumChangeState.Write(op);
          op.WriteFieldEnd();
        }
        if (AquariumChangeFishAdd != null && __isset.AquariumChangeFishAdd)
        {
          field.Name = "AquariumChangeFishAdd";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          AquariumChangeFishAdd.Write(op);
          op.WriteFieldEnd();
        }
        if (AquariumChangeFishRemove != null && __isset.AquariumChangeFishRemove)
        {
          field.Name = "AquariumChangeFishRemove";
          field.Type = TType.Struct;
          field.ID = 4;
          op.WriteFieldBegin(field);
          AquariumChangeFishRemove.Write(op);
          op.WriteFieldEnd();
        }
        if (AquariumChangeFishTankState != null && __isset.AquariumChangeFishTankState)
        {
          field.Name = "AquariumChangeFishTankState";
          field.Type = TType.Struct;
          field.ID = 5;
          op.WriteFieldBegin(field);
          AquariumChangeFishTankState.Write(op);
          op.WriteFieldEnd();
        }
        if (AquariumChangeMove != null && __isset.AquariumChangeMove)
        {
          field.Name = "AquariumChangeMove";
          field.Type = TType.Struct;
          field.ID = 6;
          op.WriteFieldBegin(field);
          AquariumChangeMove.Write(op);
          op.WriteFieldEnd();
        }
        // Stop is written even when no slot was emitted. That gives an empty struct, which reads
        // back with all six properties null.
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
