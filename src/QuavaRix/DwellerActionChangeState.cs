/*
 * Serializes two optional 32-bit values as a Thrift struct: an ActionState enum as field 1 and a
 * DwellerGroupRef integer as field 2. Each setter marks its field present, and Write emits only
 * marked fields, in ID order. Read assigns through the setters, so received fields are marked for
 * a later Write. A field whose wire type is not I32 is skipped, and its property keeps its prior
 * value.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class DwellerActionChangeState : TBase
  {
    private DwellerActionState _ActionState;
    private int _DwellerGroupRef;

    public DwellerActionState ActionState
    {
      get
      {
        return _ActionState;
      }
      set
      {
        __isset.ActionState = true;
        this._ActionState = value;
      }
    }

    public int DwellerGroupRef
    {
      get
      {
        return _DwellerGroupRef;
      }
      set
      {
        __isset.DwellerGroupRef = true;
        this._DwellerGroupRef = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool ActionState;
      public bool DwellerGroupRef;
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
              if (field.Type == TType.I32)
              {
                // The raw integer is cast straight to DwellerActionState; C# allows any int here,
                // so a value with no named member is stored as-is and written back unchanged.
                ActionState = (DwellerActionState)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                DwellerGroupRef = ip.ReadI32();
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
        TStruct struc = new TStruct("DwellerActionChangeState");
        op.WriteStructBegin(struc);
        // One TField is reused for every field; each branch overwrites Name, Type and ID before
        // WriteFieldBegin, so no branch depends on values left by another.
        TField field = new TField();
        if (__isset.ActionState)
        {
          field.Name = "ActionState";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // The enum goes out as its underlying integer, mirroring the cast in Read, so a round
          // trip keeps the exact number.
          op.WriteI32((int)ActionState);
          op.WriteFieldEnd();
        }
        if (__isset.DwellerGroupRef)
        {
          field.Name = "DwellerGroupRef";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(DwellerGroupRef);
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
