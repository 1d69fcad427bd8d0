/*
 * Carries a list of FarmNo values and one CropRef as a Thrift struct with field IDs 1 and 2.
 * Setters mark Isset flags, and Read fills the properties through those setters. Write sends a
 * field only if its flag is set, and the list only if it is also non-null.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FarmCropAddReq : ReqBase, TBase
  {
    private List<int> _FarmNoList;
    private int _CropRef;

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


    public void Read (TProtocol ip)
    {
      // Depth is raised on entry and restored in finally, so an exception from the protocol does
      // not leave the counter raised.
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
                  // Any earlier FarmNoList is replaced, so only the last field 1 in a message
                  // counts. A header count of 0 gives an empty list with its flag set.
                  FarmNoList = new List<int>();
                  TList _list24 = ip.ReadListBegin();
                  for( int _i25 = 0; _i25 < _list24.Count; ++_i25)
                  {
                    int _elem26;
                    _elem26 = ip.ReadI32();
                    FarmNoList.Add(_elem26);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                // A field 1 that is not a list is skipped, and FarmNoList keeps its previous
                // value.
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
        TStruct struc = new TStruct("FarmCropAddReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // An assigned plot list is sent even when empty, so a reader gets an empty list back.
        if (FarmNoList != null && __isset.FarmNoList) {
          field.Name = "FarmNoList";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            // For example, a list [4] is written as an I32 list header with count 1, followed by
            // the value 4.
            op.WriteListBegin(new TList(TType.I32, FarmNoList.Count));
            foreach (int _iter27 in FarmNoList)
            {
              op.WriteI32(_iter27);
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
        // Read loops until it sees this Stop marker, so it must close every write.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    private Isset __isset;
    private struct Isset {
      public bool FarmNoList;
      public bool CropRef;
    }

  }

}
