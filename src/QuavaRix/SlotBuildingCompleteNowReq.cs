/*
 * Request carrying two optional I32 fields, CostCrystalSum and SlotBuildingNo, serialized with
 * Thrift under the same set-flag rules as the other structs. Write sends only assigned fields, and
 * Read keeps only fields whose ID and type both match.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class SlotBuildingCompleteNowReq : ReqBase, TBase
  {
    /// <summary>
    /// Only carried here: nothing in this class checks its sign or range, so a negative value is
    /// written and read back unchanged.
    /// </summary>
    private int _CostCrystalSum;
    private int _SlotBuildingNo;

    public int CostCrystalSum
    {
      get
      {
        return _CostCrystalSum;
      }
      set
      {
        __isset.CostCrystalSum = true;
        this._CostCrystalSum = value;
      }
    }

    public int SlotBuildingNo
    {
      get
      {
        return _SlotBuildingNo;
      }
      set
      {
        __isset.SlotBuildingNo = true;
        this._SlotBuildingNo = value;
      }
    }

    /// <summary>
    /// Lets a sender leave either field out. For example, a request with only SlotBuildingNo = 5 is
    /// written with field 2 alone and read back with CostCrystalSum at 0 and unflagged.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool CostCrystalSum;
      public bool SlotBuildingNo;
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
          // Only IDs 1 and 2 of type I32 are kept; anything else, including an I32 under ID 3, is
          // skipped.
          switch (field.ID)
          {
            case 1:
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
                SlotBuildingNo = ip.ReadI32();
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
        TStruct struc = new TStruct("SlotBuildingCompleteNowReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.CostCrystalSum)
        {
          field.Name = "CostCrystalSum";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(CostCrystalSum);
          op.WriteFieldEnd();
        }
        // Written after CostCrystalSum to keep ascending ID order, though Read accepts the two in
        // either order.
        if (__isset.SlotBuildingNo)
        {
          field.Name = "SlotBuildingNo";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(SlotBuildingNo);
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
