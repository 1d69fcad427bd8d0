/*
 * Serializes a single Notice string as field 1 of a Thrift struct. Read takes it back by field ID
 * and skips any field it does not recognize or whose wire type is not a string.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class RoadShopChangeNotice : TBase
  {
    private string _Notice;

    public string Notice
    {
      get
      {
        return _Notice;
      }
      set
      {
        __isset.Notice = true;
        this._Notice = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Notice;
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
              // Only a String-typed field 1 is accepted. Any other type is skipped, so Notice
              // keeps its previous value and flag.
              if (field.Type == TType.String)
              {
                // Setting Notice through its property marks it as set, so a value read here,
                // including an empty string, is sent again by Write.
                Notice = ip.ReadString();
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
        TStruct struc = new TStruct("RoadShopChangeNotice");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Both conditions must hold, so a Notice never assigned and one explicitly assigned null
        // both leave field 1 out of the output.
        if (Notice != null && __isset.Notice)
        {
          field.Name = "Notice";
          field.Type = TType.String;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteString(Notice);
          op.WriteFieldEnd();
        }
        // The stop marker is written even when no field was, so an empty notice still forms a
        // struct that Read finishes on its first field read.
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
