/*
 * Describes one shellfish change as an optional removal (field 1) and an optional addition (field
 * 2), and serializes both through Thrift. Read dispatches on field ID and delegates each nested
 * struct to ShellfishChangeRemove or ShellfishChangeAdd, which read from the same protocol. Write
 * does the reverse in ascending ID order. Nothing here stops both parts, or neither, from being
 * set; callers decide what such a change means.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class ShellfishChangeBase : TBase
  {
    private ShellfishChangeRemove _ShellfishChangeRemove;
    private ShellfishChangeAdd _ShellfishChangeAdd;

    public ShellfishChangeRemove ShellfishChangeRemove
    {
      get
      {
        return _ShellfishChangeRemove;
      }
      set
      {
        __isset.ShellfishChangeRemove = true;
        this._ShellfishChangeRemove = value;
      }
    }

    public ShellfishChangeAdd ShellfishChangeAdd
    {
      get
      {
        return _ShellfishChangeAdd;
      }
      set
      {
        __isset.ShellfishChangeAdd = true;
        this._ShellfishChangeAdd = value;
      }
    }

    /// <summary>
    /// The flags record which properties were assigned, whether by a caller or by Read. Write
    /// checks each flag together with a null check.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool ShellfishChangeRemove;
      public bool ShellfishChangeAdd;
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
            // Field 1 must arrive as a struct. Any other type is skipped whole, so the stream
            // stays aligned for the next field header.
            case 1:
              if (field.Type == TType.Struct)
              {
                ShellfishChangeRemove = new ShellfishChangeRemove();
                ShellfishChangeRemove.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                ShellfishChangeAdd = new ShellfishChangeAdd();
                ShellfishChangeAdd.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown field IDs are skipped, so data carrying extra fields still reads without
            // error.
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
        TStruct struc = new TStruct("ShellfishChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // The removal is written before the addition, following ascending IDs. Read does not rely
        // on this order because it dispatches on ID.
        if (ShellfishChangeRemove != null && __isset.ShellfishChangeRemove)
        {
          field.Name = "ShellfishChangeRemove";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          ShellfishChangeRemove.Write(op);
          op.WriteFieldEnd();
        }
        if (ShellfishChangeAdd != null && __isset.ShellfishChangeAdd)
        {
          field.Name = "ShellfishChangeAdd";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          ShellfishChangeAdd.Write(op);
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
