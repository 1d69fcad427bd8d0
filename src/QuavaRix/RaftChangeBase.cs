/*
 * Carries up to three optional change records under field IDs 1 to 3, each a nested struct of its
 * own type: an added raft, a raft state change and a box state change. Read switches on the field
 * ID, creates the matching object and lets it read itself from the same protocol, so each nested
 * struct is read in full before the next field header. Write emits each record that was assigned
 * and is non-null, in ID order. Nothing here limits a message to one record; it may carry none or
 * all three.
 */
using System;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class RaftChangeBase : Thrift.Protocol.TBase
  {
    private RaftChangeAdd _RaftChangeAdd;
    private RaftChangeState _RaftChangeState;
    private RaftChangeBoxState _RaftChangeBoxState;
    /// <summary>
    /// One flag per property, raised by its setter. Read assigns through the setters, so after a
    /// read the flags mark which fields arrived.
    /// </summary>
    private Isset __isset;
    public RaftChangeAdd RaftChangeAdd
    {
      get
      {
        return _RaftChangeAdd;
      }
      set
      {
        __isset.RaftChangeAdd = true;
        this._RaftChangeAdd = value;
      }
    }

    public RaftChangeState RaftChangeState
    {
      get
      {
        return _RaftChangeState;
      }
      set
      {
        __isset.RaftChangeState = true;
        this._RaftChangeState = value;
      }
    }

    public RaftChangeBoxState RaftChangeBoxState
    {
      get
      {
        return _RaftChangeBoxState;
      }
      set
      {
        __isset.RaftChangeBoxState = true;
        this._RaftChangeBoxState = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol ip)
    {
      // The depth is raised before any nested Read runs, so the protocol tracks recursion across
      // the whole nested tree, and the finally block lowers it again if an exception escapes.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          // A known ID with a non-struct type, or an unknown ID, is skipped by its wire type so
          // the stream stays aligned, and the property keeps its earlier value.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.Struct) {
                RaftChangeAdd = new QuavaRix.RaftChangeAdd();
                RaftChangeAdd.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct) {
                RaftChangeState = new QuavaRix.RaftChangeState();
                RaftChangeState.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct) {
                RaftChangeBoxState = new QuavaRix.RaftChangeBoxState();
                RaftChangeBoxState.Read(ip);
              } else { 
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

    public void Write(Thrift.Protocol.TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("RaftChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Each block overwrites Name, Type and ID before writing, so the one shared TField can be
        // reused safely across fields.
        if (__isset.RaftChangeAdd && RaftChangeAdd != null) {
          field.Name = "RaftChangeAdd";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          RaftChangeAdd.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.RaftChangeState && RaftChangeState != null) {
          field.Name = "RaftChangeState";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          RaftChangeState.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.RaftChangeBoxState && RaftChangeBoxState != null) {
          field.Name = "RaftChangeBoxState";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          RaftChangeBoxState.Write(op);
          op.WriteFieldEnd();
        }
        // The Stop marker is what ends the reader's loop; without it the reader would take the
        // next bytes as another field header.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool RaftChangeAdd;
      public bool RaftChangeState;
      public bool RaftChangeBoxState;
    }
  }
}
