/*
 * Reads and writes a wrapper whose only field, ID 1, holds a nested Raft. Read creates a new Raft
 * and passes it the same protocol, so the nested struct's bytes are consumed inline before the
 * outer loop reads the next field header. Write likewise calls the nested Write between the field
 * markers.
 */
using System;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class RaftChangeAdd : Thrift.Protocol.TBase
  {
    private Raft _NewRaft;
    private Isset __isset;
    public Raft NewRaft
    {
      get
      {
        return _NewRaft;
      }
      set
      {
        __isset.NewRaft = true;
        this._NewRaft = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol ip)
    {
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
          switch (field.ID)
          {
            case 1:
              // A field 1 of any non-struct type is skipped, so NewRaft stays null and its flag
              // stays clear.
              if (field.Type == TType.Struct) {
                // If field 1 arrives twice, the later instance replaces the earlier one.
                NewRaft = new QuavaRix.Raft();
                NewRaft.Read(ip);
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
        TStruct struc = new TStruct("RaftChangeAdd");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Assigning null still raises the flag, so the null check stops Write from calling into
        // it, and the field is left out as if it had never been set.
        if (__isset.NewRaft && NewRaft != null) {
          field.Name = "NewRaft";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          NewRaft.Write(op);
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

    private struct Isset {
      public bool NewRaft;
    }
  }
}
