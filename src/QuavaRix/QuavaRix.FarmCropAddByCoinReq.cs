/*
 * Carries a list of FarmNo values, a CropRef and a CostCoin as a Thrift struct with field IDs 1, 2
 * and 3. Assigning any property sets its Isset flag, and Write sends only flagged fields. Unlike
 * the list fields of FarmCropAddAck, the list here is written even when empty, as long as it is
 * non-null.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FarmCropAddByCoinReq : ReqBase, TBase
  {
    private List<int> _FarmNoList;
    private int _CropRef;
    private int _CostCoin;

    public List<int> FarmNoList
    {
      get
      {
        return _FarmNoList;
      }
      set
      {
        __isset.FarmNoList = true;
        this._FarmNoList = value;
      }
    }

    public int CropRef
    {
      get
      {
        return _CropRef;
      }
      set
      {
        __isset.CropRef = true;
        this._CropRef = value;
      }
    }

    public int CostCoin
    {
      get
      {
        return _CostCoin;
      }
      set
      {
        __isset.CostCoin = true;
        this._CostCoin = value;
      }
    }


    public void Read (TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.List) {
                {
                  // The list is built from raw I32 values in wire order. For a header count of 2
                  // with values 5 and 9, FarmNoList becomes [5, 9]. A repeated field 1 replaces
                  // the earlier list.
                  FarmNoList = new List<int>();
                  TList _list20 = ip.ReadListBegin();
                  for( int _i21 = 0; _i21 < _list20.Count; ++_i21)
                  {
                    int _elem22;
                    _elem22 = ip.ReadI32();
                    FarmNoList.Add(_elem22);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                CropRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32) {
                // A CostCoin of 0 read from the wire still sets its flag, so it will be written
                // back out.
                CostCoin = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unrecognised IDs are skipped, and their data is not kept anywhere in this object.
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

    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("FarmCropAddByCoinReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // An assigned plot list is sent even when empty, so a reader gets an empty list back.
        if (FarmNoList != null && __isset.FarmNoList) {
          field.Name = "FarmNoList";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            // The header declares I32 elements and the count, then each number follows. For
            // example, [5, 9] writes a count of 2, then 5 and 9.
            op.WriteListBegin(new TList(TType.I32, FarmNoList.Count));
            foreach (int _iter23 in FarmNoList)
            {
              op.WriteI32(_iter23);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (__isset.CropRef) {
          field.Name = "CropRef";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(CropRef);
          op.WriteFieldEnd();
        }
        // Fields 2 and 3 depend only on the flag. An int cannot be null, so no further check is
        // needed.
        if (__isset.CostCoin) {
          field.Name = "CostCoin";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(CostCoin);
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

    /// <summary>
    /// Flags are only ever set, so an assigned field is always included by Write.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool FarmNoList;
      public bool CropRef;
      public bool CostCoin;
    }

  }

}
