/*
 * Request carrying a 16-bit Grade (ID 1) and an integer ItemRef (ID 2), serialized to and from a
 * Thrift protocol. Setters flag each field as set. Write emits only flagged fields, so an
 * unassigned Grade or ItemRef is left out of the message entirely.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FishBookItemRewardCollectReq : ReqBase, TBase
  {
    private short _Grade;
    private int _ItemRef;

    public short Grade
    {
      get
      {
        return _Grade;
      }
      set
      {
        // The flag is raised on every assignment, including 0, so an explicit zero grade is still
        // sent.
        __isset.Grade = true;
        this._Grade = value;
      }
    }

    public int ItemRef
    {
      get
      {
        return _ItemRef;
      }
      set
      {
        __isset.ItemRef = true;
        this._ItemRef = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Grade;
      public bool ItemRef;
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
              // Grade must arrive as I16; an I32 value under ID 1 is skipped and Grade stays
              // unset.
              if (field.Type == TType.I16)
              {
                Grade = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                ItemRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // Fields with any other ID are consumed by Skip and dropped.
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
        TStruct struc = new TStruct("FishBookItemRewardCollectReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // For example, with Grade = 2 and ItemRef = 105 assigned, this writes I16 field 1 holding
        // 2, I32 field 2 holding 105, then the stop marker.
        if (__isset.Grade)
        {
          field.Name = "Grade";
          field.Type = TType.I16;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI16(Grade);
          op.WriteFieldEnd();
        }
        if (__isset.ItemRef)
        {
          field.Name = "ItemRef";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(ItemRef);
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
