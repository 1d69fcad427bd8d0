/*
 * Wraps an optional SiteChangeAdd struct as Thrift field 1. Read constructs a new SiteChangeAdd
 * and lets it decode itself from the same protocol, nesting one struct inside another. Write hands
 * the protocol to the child's Write between its own field begin and end markers.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class SiteChangeBase : TBase
  {
    private SiteChangeAdd _SiteChangeAdd;

    public SiteChangeAdd SiteChangeAdd
    {
      get
      {
        return _SiteChangeAdd;
      }
      set
      {
        __isset.SiteChangeAdd = true;
        this._SiteChangeAdd = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool SiteChangeAdd;
    }

    public void Read(TProtocol ip)
    {
      // The child's Read increments the same depth counter again, so each level of nesting adds
      // one to it.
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
                // A new instance replaces any earlier child, so reading into a reused object drops
                // the previous one.
                SiteChangeAdd = new SiteChangeAdd();
                SiteChangeAdd.Read(ip);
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
        TStruct struc = new TStruct("SiteChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Null is checked as well as the flag, because assigning null through the setter also sets
        // the flag.
        if (SiteChangeAdd != null && __isset.SiteChangeAdd)
        {
          field.Name = "SiteChangeAdd";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          SiteChangeAdd.Write(op);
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
