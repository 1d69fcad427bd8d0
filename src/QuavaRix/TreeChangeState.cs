/*
 * Describes a change to one tree: its number, state, fruit time and remaining count, sent through
 * a Thrift protocol. Read decodes fields 1 to 4 by ID and wire type and stores each one through
 * its property, which sets the matching Isset flag. Write emits only the flagged fields, in ID
 * order, using one reused TField header. A DateTime has no Thrift type, so FruitAt is carried as
 * its 64-bit tick count.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class TreeChangeState : TBase
  {
    private int _TreeNo;
    private TreeState _State;
    private DateTime _FruitAt;
    private short _RemainCount;

    public int TreeNo
    {
      get
      {
        return _TreeNo;
      }
      set
      {
        __isset.TreeNo = true;
        this._TreeNo = value;
      }
    }

    public TreeState State
    {
      get
      {
        return _State;
      }
      set
      {
        __isset.State = true;
        this._State = value;
      }
    }

    public DateTime FruitAt
    {
      get
      {
        return _FruitAt;
      }
      set
      {
        __isset.FruitAt = true;
        this._FruitAt = value;
      }
    }

    public short RemainCount
    {
      get
      {
        return _RemainCount;
      }
      set
      {
        __isset.RemainCount = true;
        this._RemainCount = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool TreeNo;
      public bool State;
      public bool FruitAt;
      public bool RemainCount;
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
              if (field.Type == TType.I32)
              {
                TreeNo = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                // The enum cast does not check the number. An integer with no named TreeState
                // member is kept as an unnamed value, not rejected.
                State = (TreeState)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I64)
              {
                // The value is rebuilt from a tick count, so its DateTimeKind becomes Unspecified
                // whatever it was before Write. A tick count outside the DateTime range, such as a
                // negative one, makes the constructor throw and ends the read.
                FruitAt = new DateTime(ip.ReadI64());
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I16)
              {
                // Field 4 must arrive as I16. If a sender writes it as I32, the type check fails,
                // the value is skipped, and RemainCount stays unset.
                RemainCount = ip.ReadI16();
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
        // This runs even when a field throws, so the protocol's depth count stays balanced.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("TreeChangeState");
        op.WriteStructBegin(struc);
        // One TField is reused for every field, and its Name, Type and ID are overwritten before
        // each WriteFieldBegin.
        TField field = new TField();
        if (__isset.TreeNo)
        {
          field.Name = "TreeNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(TreeNo);
          op.WriteFieldEnd();
        }
        if (__isset.State)
        {
          field.Name = "State";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32((int)State);
          op.WriteFieldEnd();
        }
        if (__isset.FruitAt)
        {
          field.Name = "FruitAt";
          field.Type = TType.I64;
          field.ID = 3;
          op.WriteFieldBegin(field);
          // Ticks counts 100-nanosecond intervals from DateTime.MinValue, so one second past that
          // instant is written as 10000000.
          op.WriteI64(FruitAt.Ticks);
          op.WriteFieldEnd();
        }
        if (__isset.RemainCount)
        {
          field.Name = "RemainCount";
          field.Type = TType.I16;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI16(RemainCount);
          op.WriteFieldEnd();
        }
        // The stop marker is what ends a reader's field loop. Without it, Read on the other side
        // would keep taking bytes as field headers.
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
