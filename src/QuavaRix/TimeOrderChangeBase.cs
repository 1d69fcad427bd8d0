/*
 * Reads and writes, over a Thrift protocol, a container that can hold up to three nested change
 * records, each under its own field ID: 1 for the add record, 2 for the box-state record and 3 for
 * the state record. Read walks the incoming fields until the stop marker. For each known struct
 * field it builds a new nested object and passes the protocol to that object's own Read. Unknown
 * IDs and mismatched types are skipped. Write does the reverse, emitting in ID order only the
 * slots that were assigned and are non-null. The acknowledgement types in the later files carry
 * lists of these containers.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class TimeOrderChangeBase : TBase
  {
    /// <summary>
    /// The three slots are independent, and nothing here requires exactly one to be filled, so an
    /// instance may carry none, one or several.
    /// </summary>
    private TimeOrderChangeAdd _TimeOrderChangeAdd;
    private TimeOrderChangeBoxState _TimeOrderChangeBoxState;
    private TimeOrderChangeState _TimeOrderChangeState;

    public TimeOrderChangeAdd TimeOrderChangeAdd
    {
      get
      {
        return _TimeOrderChangeAdd;
      }
      set
      {
        // The flag is raised even when value is null. Write still omits the field in that case
        // because it also tests for null.
        __isset.TimeOrderChangeAdd = true;
        this._TimeOrderChangeAdd = value;
      }
    }

    public TimeOrderChangeBoxState TimeOrderChangeBoxState
    {
      get
      {
        return _TimeOrderChangeBoxState;
      }
      set
      {
        __isset.TimeOrderChangeBoxState = true;
        this._TimeOrderChangeBoxState = value;
      }
    }

    public TimeOrderChangeState TimeOrderChangeState
    {
      get
      {
        return _TimeOrderChangeState;
      }
      set
      {
        __isset.TimeOrderChangeState = true;
        this._TimeOrderChangeState = value;
      }
    }

    /// <summary>
    /// Flags start false and are never cleared. Once a property is assigned, by a caller or by
    /// Read, it stays marked for writing.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool TimeOrderChangeAdd;
      public bool TimeOrderChangeBoxState;
      public bool TimeOrderChangeState;
    }

    public void Read(TProtocol ip)
    {
      // The increment and the decrement in finally bracket the whole body, so the protocol's depth
      // counter stays balanced even if a nested Read throws.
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
                // A fresh instance is created for each occurrence, so if field 1 appears twice the
                // later copy wins.
                TimeOrderChangeAdd = new TimeOrderChangeAdd();
                TimeOrderChangeAdd.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                TimeOrderChangeBoxState = new TimeOrderChangeBoxState();
                TimeOrderChangeBoxState.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                TimeOrderChangeState = new TimeOrderChangeState();
                TimeOrderChangeState.Read(ip);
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
        TStruct struc = new TStruct("TimeOrderChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (TimeOrderChangeAdd != null && __isset.TimeOrderChangeAdd)
        {
          field.Name = "TimeOrderChangeAdd";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          TimeOrderChangeAdd.Write(op);
          op.WriteFieldEnd();
        }
        if (TimeOrderChangeBoxState != null && __isset.TimeOrderChangeBoxState)
        {
          field.Name = "TimeOrderChangeBoxState";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          TimeOrderChangeBoxState.Write(op);
          op.WriteFieldEnd();
        }
        if (TimeOrderChangeState != null && __isset.TimeOrderChangeState)
        {
          field.Name = "TimeOrderChangeState";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          TimeOrderChangeState.Write(op);
          op.WriteFieldEnd();
        }
        // The stop marker ends the field sequence, and Read's loop depends on it to finish.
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
