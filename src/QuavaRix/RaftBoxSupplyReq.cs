/*
 * Serializes a request carrying one 16-bit box number to and from a Thrift protocol. The BoxNo
 * setter raises a private flag, and Write emits the field only when that flag is up, so a new
 * instance that was never assigned writes an empty struct.
 */
using System;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class RaftBoxSupplyReq : ReqBase, Thrift.Protocol.TBase
  {
    private short _BoxNo;
    /// <summary>
    /// Flags start false, and nothing in this class lowers one, so an explicit assignment of 0
    /// still counts as set and is written.
    /// </summary>
    private Isset __isset;
    public short BoxNo
    {
      get
      {
        return _BoxNo;
      }
      set
      {
        __isset.BoxNo = true;
        this._BoxNo = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol ip)
    {
      // Raises the protocol's nesting depth, and the finally block lowers it again even when
      // reading throws.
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
          // An unknown ID, or field 1 with a type other than I16, is skipped by its wire type so
          // the stream stays aligned, and BoxNo stays unset.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I16) {
                BoxNo = ip.ReadI16();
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
        TStruct struc = new TStruct("RaftBoxSupplyReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.BoxNo) {
          field.Name = "BoxNo";
          field.Type = TType.I16;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI16(BoxNo);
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
      public bool BoxNo;
    }
  }
}
