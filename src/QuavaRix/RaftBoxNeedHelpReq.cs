/*
 * Carries a single 16-bit BoxNo over a Thrift protocol: Write sends field 1 only after BoxNo has
 * been assigned, and Read assigns it through the setter when field 1 arrives typed I16.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class RaftBoxNeedHelpReq : ReqBase, TBase
  {
    private short _BoxNo;

    public short BoxNo
    {
      get
      {
        return _BoxNo;
      }
      set
      {
        // Any assignment, including 0, marks BoxNo as present so that Write sends it.
        __isset.BoxNo = true;
        this._BoxNo = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool BoxNo;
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
              // A field 1 with another wire type is skipped, leaving BoxNo and its flag as they
              // were.
              if (field.Type == TType.I16)
              {
                BoxNo = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // Skip consumes an unknown field whole, so extra fields from a peer do not break the
              // read.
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
        TStruct struc = new TStruct("RaftBoxNeedHelpReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.BoxNo)
        {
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
  }
}
