/*
 * Carries one 32-bit FieldDecoNo as Thrift field 1. Read fills it through the setter, which marks
 * it present. Write sends it only when it is present and otherwise emits just the stop marker.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FieldDecoRemoveReq : ReqBase, TBase
  {
    private int _FieldDecoNo;

    public int FieldDecoNo
    {
      get
      {
        return _FieldDecoNo;
      }
      set
      {
        // The flag, not the value, decides presence: FieldDecoNo = 0 is written, while an
        // untouched instance writes nothing.
        __isset.FieldDecoNo = true;
        this._FieldDecoNo = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool FieldDecoNo;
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
                // Going through the property rather than the backing field is what marks the value
                // present for a later Write.
                FieldDecoNo = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // Any other field ID is skipped by its type, so extra fields do not break decoding.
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
        TStruct struc = new TStruct("FieldDecoRemoveReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.FieldDecoNo)
        {
          field.Name = "FieldDecoNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(FieldDecoNo);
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
