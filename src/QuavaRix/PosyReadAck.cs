/*
 * Pairs a PosyResult code with an optional nested PosyDetail and moves both through a Thrift
 * protocol as fields 1 and 2. The nested struct is decoded and encoded by PosyDetail's own Read
 * and Write, called between this struct's field begin and field end markers. Write sends the
 * detail only when it is non-null and flagged, so setting PosyDetail to null flags it without
 * sending anything.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class PosyReadAck : AckBase, TBase
  {
    private PosyResult _Result;
    private PosyDetail _PosyDetail;

    public PosyResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        __isset.Result = true;
        this._Result = value;
      }
    }

    public PosyDetail PosyDetail
    {
      get
      {
        return _PosyDetail;
      }
      set
      {
        __isset.PosyDetail = true;
        this._PosyDetail = value;
      }
    }


    private Isset __isset;
    [Serializable]
    private struct Isset {
      public bool Result;
      public bool PosyDetail;
    }

    public void Read (TProtocol ip)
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
              if (field.Type == TType.I32) {
                // The cast accepts any 32-bit value, so a code with no named PosyResult member is
                // stored unchanged.
                Result = (PosyResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct) {
                // A new PosyDetail is created for each field 2, so its own flags start clear and
                // reflect only what this stream carries.
                PosyDetail = new PosyDetail();
                PosyDetail.Read(ip);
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

    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("PosyReadAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // The null check guards the nested Write call, which would otherwise dereference a flagged
        // null.
        if (PosyDetail != null && __isset.PosyDetail) {
          field.Name = "PosyDetail";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          PosyDetail.Write(op);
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
