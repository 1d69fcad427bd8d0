/*
 * Holds up to three optional change payloads (an add, a box state change and a line state change)
 * and moves them to and from a Thrift protocol as struct fields 1, 2 and 3. Each property setter
 * raises its flag in the private Isset struct. Write emits a field only when that flag is set and
 * the value is non-null, so an unassigned or null payload is simply absent from the output. Read
 * loops over fields until the Stop marker, builds a fresh nested object for each recognized struct
 * field and hands the stream to that object's own Read.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class BingoChangeBase : TBase
  {
    private BingoChangeAdd _BingoChangeAdd;
    private BingoChangeBoxState _BingoChangeBoxState;
    private BingoChangeLineState _BingoChangeLineState;

    public BingoChangeAdd BingoChangeAdd
    {
      get
      {
        return _BingoChangeAdd;
      }
      set
      {
        // Assigning the property, even to null, marks it set; Write still drops a null value
        // because it also tests for null.
        __isset.BingoChangeAdd = true;
        this._BingoChangeAdd = value;
      }
    }

    public BingoChangeBoxState BingoChangeBoxState
    {
      get
      {
        return _BingoChangeBoxState;
      }
      set
      {
        __isset.BingoChangeBoxState = true;
        this._BingoChangeBoxState = value;
      }
    }

    public BingoChangeLineState BingoChangeLineState
    {
      get
      {
        return _BingoChangeLineState;
      }
      set
      {
        __isset.BingoChangeLineState = true;
        this._BingoChangeLineState = value;
      }
    }

    /// <summary>
    /// Records which properties have been assigned since construction; all flags start false and
    /// nothing in this class clears them.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool BingoChangeAdd;
      public bool BingoChangeBoxState;
      public bool BingoChangeLineState;
    }

    public void Read(TProtocol ip)
    {
      // The depth counter is raised on entry and lowered in the finally block, so nested struct
      // reads count toward the protocol's nesting limit.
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
                // Assigning through the property raises the flag before the nested Read fills the
                // new object, so a received but empty struct is still written back as an empty
                // struct.
                BingoChangeAdd = new BingoChangeAdd();
                BingoChangeAdd.Read(ip);
              }
              else
              {
                // A field with ID 1 but a non-struct type is consumed and discarded rather than
                // failing, and any earlier value of the property is left untouched.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                BingoChangeBoxState = new BingoChangeBoxState();
                BingoChangeBoxState.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                BingoChangeLineState = new BingoChangeLineState();
                BingoChangeLineState.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // Unknown field IDs are consumed and dropped, so they do not reappear on a later
              // Write of this object.
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      }
      finally
      {
        // Runs even when a nested Read throws, keeping the protocol's depth counter balanced.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("BingoChangeBase");
        op.WriteStructBegin(struc);
        // One TField instance is reused for every field; each block overwrites name, type and ID
        // before writing its header.
        TField field = new TField();
        if (BingoChangeAdd != null && __isset.BingoChangeAdd)
        {
          field.Name = "BingoChangeAdd";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          BingoChangeAdd.Write(op);
          op.WriteFieldEnd();
        }
        if (BingoChangeBoxState != null && __isset.BingoChangeBoxState)
        {
          field.Name = "BingoChangeBoxState";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          BingoChangeBoxState.Write(op);
          op.WriteFieldEnd();
        }
        if (BingoChangeLineState != null && __isset.BingoChangeLineState)
        {
          field.Name = "BingoChangeLineState";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          BingoChangeLineState.Write(op);
          op.WriteFieldEnd();
        }
        // The Stop marker is written even when no field was emitted, giving an empty struct that
        // Read accepts as having no changes.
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
