/*
 * Asks for one page of helpers, carrying a single 16-bit page number as field 1 of
 * FriendHelperPaperReq. Assigning PageNo flags it in __isset, and Write sends it only when that
 * flag is set. Read fills the value through the same setter, skips other IDs or wire types, and
 * stops at the Stop marker.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FriendHelperPaperReq : ReqBase, TBase
  {
    private short _PageNo;

    public short PageNo
    {
      get
      {
        return _PageNo;
      }
      set
      {
        __isset.PageNo = true;
        this._PageNo = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool PageNo;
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
              if (field.Type == TType.I16)
              {
                // No range check is applied, so zero or negative page numbers are stored as
                // received.
                PageNo = ip.ReadI16();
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
        TStruct struc = new TStruct("FriendHelperPaperReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A never-assigned PageNo means the struct is written with no fields, not as page 0.
        if (__isset.PageNo)
        {
          field.Name = "PageNo";
          field.Type = TType.I16;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI16(PageNo);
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
