/*
 * Wraps two optional nested structs, BarnItemChangeCount as field 1 and BarnChangeCapacity as
 * field 2, as one Thrift struct. Read creates a fresh instance for each struct field it meets and
 * lets that instance read its own contents from the same protocol, so the recursion depth rises
 * one level per nesting. Write delegates to each nested Write in the same way. Either field, both
 * or neither may appear, and a field absent on the wire leaves its property as it was.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class BarnChangeBase : TBase
  {
    private BarnItemChangeCount _BarnItemChangeCount;
    private BarnChangeCapacity _BarnChangeCapacity;

    public BarnItemChangeCount BarnItemChangeCount
    {
      get
      {
        return _BarnItemChangeCount;
      }
      set
      {
        __isset.BarnItemChangeCount = true;
        this._BarnItemChangeCount = value;
      }
    }

    public BarnChangeCapacity BarnChangeCapacity
    {
      get
      {
        return _BarnChangeCapacity;
      }
      set
      {
        __isset.BarnChangeCapacity = true;
        this._BarnChangeCapacity = value;
      }
    }

    /// <summary>
    /// These presence flags are set by the property setters, and Read sets them too because it
    /// assigns through the properties.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool BarnItemChangeCount;
      public bool BarnChangeCapacity;
    }

    public void Read(TProtocol ip)
    {
      // Depth is raised before reading and lowered in the finally block, so it stays balanced even
      // when a nested Read throws.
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
                BarnItemChangeCount = new BarnItemChangeCount();
                BarnItemChangeCount.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                BarnChangeCapacity = new BarnChangeCapacity();
                BarnChangeCapacity.Read(ip);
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
        TStruct struc = new TStruct("BarnChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Both the flag and a non-null value are required: assigning null marks the field present,
        // but the field is then left out rather than written.
        if (BarnItemChangeCount != null && __isset.BarnItemChangeCount)
        {
          field.Name = "BarnItemChangeCount";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          BarnItemChangeCount.Write(op);
          op.WriteFieldEnd();
        }
        if (BarnChangeCapacity != null && __isset.BarnChangeCapacity)
        {
          field.Name = "BarnChangeCapacity";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          BarnChangeCapacity.Write(op);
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
