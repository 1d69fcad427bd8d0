/*
 * Wraps one slot-building change as two optional nested structs, an add record and a state record,
 * and serializes it with Thrift. Either, both or neither may be present. Read builds a fresh
 * nested object for each struct field it meets and passes it the same protocol. That object's Read
 * consumes the nested struct up to its own Stop marker before this loop reads the next field
 * header.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class SlotBuildingChangeBase : TBase
  {
    private SlotBuildingChangeAdd _SlotBuildingChangeAdd;
    private SlotBuildingChangeState _SlotBuildingChangeState;

    public SlotBuildingChangeAdd SlotBuildingChangeAdd
    {
      get
      {
        return _SlotBuildingChangeAdd;
      }
      set
      {
        __isset.SlotBuildingChangeAdd = true;
        this._SlotBuildingChangeAdd = value;
      }
    }

    public SlotBuildingChangeState SlotBuildingChangeState
    {
      get
      {
        return _SlotBuildingChangeState;
      }
      set
      {
        __isset.SlotBuildingChangeState = true;
        this._SlotBuildingChangeState = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool SlotBuildingChangeAdd;
      public bool SlotBuildingChangeState;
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
                // A new instance replaces any earlier one, so if field 1 appears twice only the
                // last is kept.
                SlotBuildingChangeAdd = new SlotBuildingChangeAdd();
                SlotBuildingChangeAdd.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                SlotBuildingChangeState = new SlotBuildingChangeState();
                SlotBuildingChangeState.Read(ip);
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
        TStruct struc = new TStruct("SlotBuildingChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Both tests are needed: assigning null through the setter still raises the flag, and
        // without the null test this would call Write on a null reference.
        if (SlotBuildingChangeAdd != null && __isset.SlotBuildingChangeAdd)
        {
          field.Name = "SlotBuildingChangeAdd";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // The nested Write raises the protocol's recursion depth again, so the depth grows by
          // one per level of nesting.
          SlotBuildingChangeAdd.Write(op);
          op.WriteFieldEnd();
        }
        if (SlotBuildingChangeState != null && __isset.SlotBuildingChangeState)
        {
          field.Name = "SlotBuildingChangeState";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          SlotBuildingChangeState.Write(op);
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
