/*
 * Carries a crystal cost sum in field 1 and a tree number in field 2 across a Thrift protocol.
 * Both are 32-bit integers, and only the values that were assigned are written.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class TreeFruitBearNowReq : ReqBase, TBase
  {
    private int _CostCrystalSum;
    private int _TreeNo;

    public int CostCrystalSum
    {
      get
      {
        return _CostCrystalSum;
      }
      set
      {
        // Setting the value marks it present, even when the value is 0, so Write emits it.
        __isset.CostCrystalSum = true;
        this._CostCrystalSum = value;
      }
    }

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

    private Isset __isset;
    private struct Isset
    {
      public bool CostCrystalSum;
      public bool TreeNo;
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
              // Both fields are I32, so the ID, not the type, decides which property is filled. An
              // I32 with ID 1 becomes CostCrystalSum, and one with ID 2 becomes TreeNo.
              if (field.Type == TType.I32)
              {
                CostCrystalSum = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                TreeNo = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // Any other ID, such as 3, is skipped along with its payload, so extra fields from a
              // sender do not break reading.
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
        TStruct struc = new TStruct("TreeFruitBearNowReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Unassigned fields are left out entirely, so a reader sees them as missing, not as 0. If
        // only TreeNo was set, just field 2 and the stop marker are written.
        if (__isset.CostCrystalSum)
        {
          field.Name = "CostCrystalSum";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(CostCrystalSum);
          op.WriteFieldEnd();
        }
        if (__isset.TreeNo)
        {
          field.Name = "TreeNo";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(TreeNo);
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
