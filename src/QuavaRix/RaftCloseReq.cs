/*
 * Carries two optional 32-bit values, RewardCoin and RewardRaftPoint, as Thrift fields 1 and 2.
 * Each setter records that its value was assigned. Write sends only the assigned fields in ID
 * order, followed by a Stop marker, and Read restores them through the same setters. An instance
 * with neither value set writes an empty struct, and reading that back leaves both flags false.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class RaftCloseReq : ReqBase, TBase
  {
    private int _RewardCoin;
    private int _RewardRaftPoint;

    public int RewardCoin
    {
      get
      {
        return _RewardCoin;
      }
      set
      {
        // The flag depends only on assignment, not on the value, so zero and negative amounts are
        // stored and sent like any other.
        __isset.RewardCoin = true;
        this._RewardCoin = value;
      }
    }

    public int RewardRaftPoint
    {
      get
      {
        return _RewardRaftPoint;
      }
      set
      {
        __isset.RewardRaftPoint = true;
        this._RewardRaftPoint = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool RewardCoin;
      public bool RewardRaftPoint;
    }

    /// <summary>
    /// Fields may arrive in any order, and a repeated ID overwrites the earlier value. Each field
    /// ends up assigned only if a correctly typed copy was read.
    /// </summary>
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
              // If field 1 arrives with another wire type, it is skipped, and RewardCoin stays
              // unassigned and is left out of any later Write.
              if (field.Type == TType.I32)
              {
                RewardCoin = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                RewardRaftPoint = ip.ReadI32();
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
        TStruct struc = new TStruct("RaftCloseReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // The two fields are independent. For example, setting only RewardRaftPoint to 50 writes
        // field 2 with 50, then Stop, and no field 1.
        if (__isset.RewardCoin)
        {
          field.Name = "RewardCoin";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(RewardCoin);
          op.WriteFieldEnd();
        }
        if (__isset.RewardRaftPoint)
        {
          field.Name = "RewardRaftPoint";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(RewardRaftPoint);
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
