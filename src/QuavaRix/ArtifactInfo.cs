/*
 * Holds one optional list of ArtifactItem structs (ID 1). Each element reads and writes its own
 * fields, and this class only frames them with a list header carrying the element count. Presence
 * follows the __isset flag raised by the setter, and Write also skips a null or empty list.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
public class ArtifactInfo : TBase
{
  private List<ArtifactItem> _ArtifactItemList;

  public List<ArtifactItem> ArtifactItemList
  {
    get
    {
      return _ArtifactItemList;
    }
    set
    {
      __isset.ArtifactItemList = true;
      this._ArtifactItemList = value;
    }
  }


  private Isset __isset;
  private struct Isset {
    public bool ArtifactItemList;
  }

  public void Read (TProtocol ip)
  {
    // Each nested ArtifactItem Read raises the depth again, so the counter sits one level higher
    // while an element is being decoded.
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
                // Assigning through the property marks the field present even when the header
                // count is 0, which leaves an empty, non-null list.
                ArtifactItemList = new List<ArtifactItem>();
                TList _list34 = ip.ReadListBegin();
                for( int _i35 = 0; _i35 < _list34.Count; ++_i35)
                {
                  ArtifactItem _elem36 = new ArtifactItem();
                  _elem36 = new ArtifactItem();
                  _elem36.Read(ip);
                  ArtifactItemList.Add(_elem36);
                }
                ip.ReadListEnd();
              }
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
      TStruct struc = new TStruct("ArtifactInfo");
      op.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.ArtifactItemList && ArtifactItemList != null && ArtifactItemList.Count > 0) {
        field.Name = "ArtifactItemList";
        field.Type = TType.List;
        field.ID = 1;
        op.WriteFieldBegin(field);
        {
          op.WriteListBegin(new TList(TType.Struct, ArtifactItemList.Count));
          foreach (ArtifactItem _iter37 in ArtifactItemList)
          {
            // Elements are written in list order and must be non-null; calling Write on a null
            // entry throws NullReferenceException.
            _iter37.Write(op);
          }
          op.WriteListEnd();
        }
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
