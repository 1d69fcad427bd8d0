/*
 * Carries one optional list of 32-bit artifact numbers (ID 1) as a Thrift struct. Read rebuilds
 * the list from the element count in the list header. Write emits it only when the flag is set and
 * the list is non-null and non-empty.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
public class ArtifactChangeRecordAdd : TBase
{
  private List<int> _AddArtifactList;

  public List<int> AddArtifactList
  {
    get
    {
      return _AddArtifactList;
    }
    set
    {
      __isset.AddArtifactList = true;
      this._AddArtifactList = value;
    }
  }


  private Isset __isset;
  private struct Isset {
    public bool AddArtifactList;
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
                // Any old list is replaced rather than appended to.
                AddArtifactList = new List<int>();
                TList _list38 = ip.ReadListBegin();
                // For a header count of 2, exactly two I32 values are read, in order, and added.
                for( int _i39 = 0; _i39 < _list38.Count; ++_i39)
                {
                  int _elem40 = 0;
                  _elem40 = ip.ReadI32();
                  AddArtifactList.Add(_elem40);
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
      TStruct struc = new TStruct("ArtifactChangeRecordAdd");
      op.WriteStructBegin(struc);
      TField field = new TField();
      // An empty list is not written, so a round trip turns an assigned empty list into an unset,
      // null property on the reading side.
      if (__isset.AddArtifactList && AddArtifactList != null && AddArtifactList.Count > 0) {
        field.Name = "AddArtifactList";
        field.Type = TType.List;
        field.ID = 1;
        op.WriteFieldBegin(field);
        {
          // Duplicates are kept: the loop writes every element as stored, so [5, 5] goes out as a
          // two-element list.
          op.WriteListBegin(new TList(TType.I32, AddArtifactList.Count));
          foreach (int _iter41 in AddArtifactList)
          {
            op.WriteI32(_iter41);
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
