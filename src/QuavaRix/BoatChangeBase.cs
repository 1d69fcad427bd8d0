/*
 * Groups four optional change records as struct fields 1 to 4, and moves them to and from a Thrift
 * protocol. Read builds a new object for each matching field and lets it read its own contents.
 * Write emits each member that is flagged and non-null, in ID order, through that member's own
 * Write. Nothing here limits a record to one member, so a reader sees whichever of the four were
 * sent and must check each for null. BoatChangeNoti and BoatBoxSupplyHelpAck read and write their
 * list elements through this class.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class BoatChangeBase : TBase
  {
    private BoatChangeAdd _BoatChangeAdd;
    private BoatChangeState _BoatChangeState;
    private BoatChangeBoxState _BoatChangeBoxState;
    private BoatChangeRewardAt _BoatChangeRewardAt;
    private Isset __isset;

    public BoatChangeAdd BoatChangeAdd
    {
      get
      {
        return this._BoatChangeAdd;
      }
      set
      {
        this.__isset.BoatChangeAdd = true;
        this._BoatChangeAdd = value;
      }
    }

    public BoatChangeState BoatChangeState
    {
      get
      {
        return this._BoatChangeState;
      }
      set
      {
        this.__isset.BoatChangeState = true;
        this._BoatChangeState = value;
      }
    }

    public BoatChangeBoxState BoatChangeBoxState
    {
      get
      {
        return this._BoatChangeBoxState;
      }
      set
      {
        this.__isset.BoatChangeBoxState = true;
        this._BoatChangeBoxState = value;
      }
    }

    public BoatChangeRewardAt BoatChangeRewardAt
    {
      get
      {
        return this._BoatChangeRewardAt;
      }
      set
      {
        this.__isset.BoatChangeRewardAt = true;
        this._BoatChangeRewardAt = value;
      }
    }

    public void Read(TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        iprot.ReadStructBegin();
        while (true)
        {
          TField field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
            break;
          switch (field.ID)
          {
            case 1:
              // Only a Struct-typed field 1 is read; any other wire type is skipped and leaves
              // BoatChangeAdd as it was.
              if (field.Type == TType.Struct)
              {
                this.BoatChangeAdd = new BoatChangeAdd();
                this.BoatChangeAdd.Read(iprot);
                break;
              }
              TProtocolUtil.Skip(iprot, field.Type);
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                // The new instance is assigned through the setter, which flags presence, before it
                // is filled by its own Read. If that Read throws, the property is left holding a
                // partly filled object.
                this.BoatChangeState = new BoatChangeState();
                this.BoatChangeState.Read(iprot);
                break;
              }
              TProtocolUtil.Skip(iprot, field.Type);
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                this.BoatChangeBoxState = new BoatChangeBoxState();
                this.BoatChangeBoxState.Read(iprot);
                break;
              }
              TProtocolUtil.Skip(iprot, field.Type);
              break;
            case 4:
              if (field.Type == TType.Struct)
              {
                this.BoatChangeRewardAt = new BoatChangeRewardAt();
                this.BoatChangeRewardAt.Read(iprot);
                break;
              }
              TProtocolUtil.Skip(iprot, field.Type);
              break;
            default:
              TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Each nested Read has already consumed its struct's Stop marker and end, so this closes
          // only the outer field.
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol oprot)
    {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct tstruct = new TStruct(nameof (BoatChangeBase));
        oprot.WriteStructBegin(tstruct);
        // A flagged but null member is omitted, so a reader ends with that member null and
        // unflagged.
        if (this.BoatChangeAdd != null && this.__isset.BoatChangeAdd)
        {
          TField field = new TField();
          field.Name = "BoatChangeAdd";
          field.Type = TType.Struct;
          field.ID = (short) 1;
          oprot.WriteFieldBegin(field);
          this.BoatChangeAdd.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (this.BoatChangeState != null && this.__isset.BoatChangeState)
        {
          TField field = new TField();
          field.Name = "BoatChangeState";
          field.Type = TType.Struct;
          field.ID = (short) 2;
          oprot.WriteFieldBegin(field);
          this.BoatChangeState.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (this.BoatChangeBoxState != null && this.__isset.BoatChangeBoxState)
        {
          TField field = new TField();
          field.Name = "BoatChangeBoxState";
          field.Type = TType.Struct;
          field.ID = (short) 3;
          oprot.WriteFieldBegin(field);
          this.BoatChangeBoxState.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (this.BoatChangeRewardAt != null && this.__isset.BoatChangeRewardAt)
        {
          TField field = new TField();
          field.Name = "BoatChangeRewardAt";
          field.Type = TType.Struct;
          field.ID = (short) 4;
          oprot.WriteFieldBegin(field);
          this.BoatChangeRewardAt.Write(oprot);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// One flag per member, all false on construction; only the setters change them.
    /// </summary>
    private struct Isset
    {
      public bool BoatChangeAdd;
      public bool BoatChangeState;
      public bool BoatChangeBoxState;
      public bool BoatChangeRewardAt;
    }
  }
}
