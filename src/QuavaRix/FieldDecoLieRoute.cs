/*
 * Serializes three optional 64-bit values, ActorId, FieldDecoId and SyncId, as Thrift fields 1, 2
 * and 3. Setters record presence in __isset. Read walks the incoming fields until the stop marker
 * and assigns known IDs through the setters. Write emits only the present fields in ID order,
 * followed by the stop marker.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FieldDecoLieRoute : RouteBase, TBase
  {
    private long _ActorId;
    private long _FieldDecoId;
    private long _SyncId;

    public long ActorId
    {
      get
      {
        return _ActorId;
      }
      set
      {
        __isset.ActorId = true;
        this._ActorId = value;
      }
    }

    public long FieldDecoId
    {
      get
      {
        return _FieldDecoId;
      }
      set
      {
        __isset.FieldDecoId = true;
        this._FieldDecoId = value;
      }
    }

    public long SyncId
    {
      get
      {
        return _SyncId;
      }
      set
      {
        __isset.SyncId = true;
        this._SyncId = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool ActorId;
      public bool FieldDecoId;
      public bool SyncId;
    }

    public void Read(TProtocol ip)
    {
      // Depth is raised on entry and restored in finally, so an exception from the protocol still
      // leaves the depth counter balanced.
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
              if (field.Type == TType.I64)
              {
                ActorId = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64)
              {
                FieldDecoId = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Field 3 must arrive as I64. Any other wire type, or any ID other than 1 to 3, is
            // skipped so the stream stays aligned on the next field.
            case 3:
              if (field.Type == TType.I64)
              {
                SyncId = ip.ReadI64();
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
        TStruct struc = new TStruct("FieldDecoLieRoute");
        op.WriteStructBegin(struc);
        // Example: with ActorId = 5 and SyncId = 9 set but FieldDecoId unset, the output holds
        // field 1 = 5, field 3 = 9 and the stop marker, with no entry for ID 2.
        TField field = new TField();
        if (__isset.ActorId)
        {
          field.Name = "ActorId";
          field.Type = TType.I64;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI64(ActorId);
          op.WriteFieldEnd();
        }
        if (__isset.FieldDecoId)
        {
          field.Name = "FieldDecoId";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI64(FieldDecoId);
          op.WriteFieldEnd();
        }
        if (__isset.SyncId)
        {
          field.Name = "SyncId";
          field.Type = TType.I64;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI64(SyncId);
          op.WriteFieldEnd();
        }
        // The stop marker is written unconditionally, so an instance with no fields set still
        // produces a well-formed empty struct.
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
