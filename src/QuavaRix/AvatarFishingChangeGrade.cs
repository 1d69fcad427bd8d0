/*
 * Carries two int values as a Thrift struct: Grade under field ID 1 and Size under ID 2.
 * AvatarFishingChangeBase reads and writes it as its own field 1. Read loops over field headers
 * until the stop marker and keeps a value only when both ID and wire type match. Write sends each
 * field only if its setter has been called.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AvatarFishingChangeGrade : TBase
  {
    private int _Grade;
    private int _Size;

    public int Grade
    {
      get
      {
        return _Grade;
      }
      set
      {
        __isset.Grade = true;
        this._Grade = value;
      }
    }

    public int Size
    {
      get
      {
        return _Size;
      }
      set
      {
        __isset.Size = true;
        this._Size = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Grade;
      public bool Size;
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
          // Matching uses the numeric ID alone, never the name. For example, an incoming ID 2
          // typed I32 sets Size whatever name the sender gave it, so changing an ID number changes
          // which property a value lands in.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                Grade = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                Size = ip.ReadI32();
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
        TStruct struc = new TStruct("AvatarFishingChangeGrade");
        op.WriteStructBegin(struc);
        // One TField is reused for both fields. Each block sets Name, Type and ID again before
        // WriteFieldBegin, so a block that skipped one of these would carry the previous field's
        // value.
        TField field = new TField();
        if (__isset.Grade)
        {
          field.Name = "Grade";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(Grade);
          op.WriteFieldEnd();
        }
        if (__isset.Size)
        {
          field.Name = "Size";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(Size);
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
