/*
 * Wraps one string, Code, as Thrift field 1 of a request type derived from ReqBase. Read stores
 * the string through the setter when field 1 arrives as a String and skips everything else. Write
 * emits Code only if it was set and is not null, then closes the struct with a stop marker.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class CouponRewardCollectReq : ReqBase, TBase
  {
    private string _Code;

    public string Code
    {
      get
      {
        return _Code;
      }
      set
      {
        // Assigning null still sets the flag; Write checks for null separately.
        __isset.Code = true;
        this._Code = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Code;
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
              // A field 1 of any other type is skipped, which leaves Code null and unflagged on a
              // fresh object.
              if (field.Type == TType.String)
              {
                Code = ip.ReadString();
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
        TStruct struc = new TStruct("CouponRewardCollectReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (Code != null && __isset.Code)
        {
          field.Name = "Code";
          field.Type = TType.String;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteString(Code);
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
