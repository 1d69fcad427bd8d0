/*
 * Wraps four optional nested change records, each under its own field ID from 1 to 4, and moves
 * them across a Thrift protocol. Read dispatches on the field ID, builds a new instance of the
 * matching type and lets that instance read its own fields from the same protocol, so nesting
 * depth grows with each level. Write mirrors this in ID order and emits each record only if it was
 * assigned and is non-null. Nothing here limits how many of the four are set at once: a reader
 * keeps every one it finds, and a writer emits every one it holds.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class DwellerMissionChangeBase : TBase
  {
    private DwellerMissionChangeAdd _DwellerMissionChangeAdd;
    private DwellerMissionChangeBoxState _DwellerMissionChangeBoxState;
    private DwellerMissionChangeReOpen _DwellerMissionChangeReOpen;
    private DwellerMissionChangeState _DwellerMissionChangeState;

    public DwellerMissionChangeAdd DwellerMissionChangeAdd
    {
      get
      {
        return _DwellerMissionChangeAdd;
      }
      set
      {
        __isset.DwellerMissionChangeAdd = true;
        this._DwellerMissionChangeAdd = value;
      }
    }

    public DwellerMissionChangeBoxState DwellerMissionChangeBoxState
    {
      get
      {
        return _DwellerMissionChangeBoxState;
      }
      set
      {
        __isset.DwellerMissionChangeBoxState = true;
        this._DwellerMissionChangeBoxState = value;
      }
    }

    public DwellerMissionChangeReOpen DwellerMissionChangeReOpen
    {
      get
      {
        return _DwellerMissionChangeReOpen;
      }
      set
      {
        __isset.DwellerMissionChangeReOpen = true;
        this._DwellerMissionChangeReOpen = value;
      }
    }

    public DwellerMissionChangeState DwellerMissionChangeState
    {
      get
      {
        return _DwellerMissionChangeState;
      }
      set
      {
        __isset.DwellerMissionChangeState = true;
        this._DwellerMissionChangeState = value;
      }
    }

    /// <summary>
    /// Records which properties have been assigned. It starts all false, so a new instance writes
    /// no fields until something is set.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool DwellerMissionChangeAdd;
      public bool DwellerMissionChangeBoxState;
      public bool DwellerMissionChangeReOpen;
      public bool DwellerMissionChangeState;
    }

    public void Read(TProtocol ip)
    {
      // Each nested struct read raises the depth again, so the protocol's recursion limit bounds
      // how deep these records can nest. The finally block undoes the increment even when a read
      // throws.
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
              // The type is checked as well as the ID. A field 1 that is not a struct is skipped
              // and leaves the property as it was, rather than being misread.
              if (field.Type == TType.Struct)
              {
                DwellerMissionChangeAdd = new DwellerMissionChangeAdd();
                // The nested reader consumes everything up to and including its own stop marker,
                // which leaves the stream at this struct's ReadFieldEnd.
                DwellerMissionChangeAdd.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                DwellerMissionChangeBoxState = new DwellerMissionChangeBoxState();
                DwellerMissionChangeBoxState.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                DwellerMissionChangeReOpen = new DwellerMissionChangeReOpen();
                DwellerMissionChangeReOpen.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.Struct)
              {
                DwellerMissionChangeState = new DwellerMissionChangeState();
                DwellerMissionChangeState.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown field IDs are skipped whole, so data carrying extra fields still parses and
            // those fields are dropped.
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
        TStruct struc = new TStruct("DwellerMissionChangeBase");
        op.WriteStructBegin(struc);
        // One TField is reused for every field, and each branch sets Name, Type and ID afresh
        // before writing it.
        TField field = new TField();
        if (DwellerMissionChangeAdd != null && __isset.DwellerMissionChangeAdd)
        {
          field.Name = "DwellerMissionChangeAdd";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          DwellerMissionChangeAdd.Write(op);
          op.WriteFieldEnd();
        }
        if (DwellerMissionChangeBoxState != null && __isset.DwellerMissionChangeBoxState)
        {
          field.Name = "DwellerMissionChangeBoxState";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          DwellerMissionChangeBoxState.Write(op);
          op.WriteFieldEnd();
        }
        if (DwellerMissionChangeReOpen != null && __isset.DwellerMissionChangeReOpen)
        {
          field.Name = "DwellerMissionChangeReOpen";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          DwellerMissionChangeReOpen.Write(op);
          op.WriteFieldEnd();
        }
        if (DwellerMissionChangeState != null && __isset.DwellerMissionChangeState)
        {
          field.Name = "DwellerMissionChangeState";
          field.Type = TType.Struct;
          field.ID = 4;
          op.WriteFieldBegin(field);
          DwellerMissionChangeState.Write(op);
          op.WriteFieldEnd();
        }
        // The stop marker is written in every case. It is what ends the reader's loop, even when
        // no field was written.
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
