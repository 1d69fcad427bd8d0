/*
 * Holds the reply to a package removal, a result code and an optional list of PackageChangeBase
 * entries, and reads and writes it over a Thrift protocol. Both properties flag themselves as
 * present when assigned. Write emits only flagged fields. Read assigns through the properties, so
 * decoded fields carry the flag too. The list elements encode and decode themselves through their
 * own Read and Write, using the same protocol object.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class PackageRemoveAck : AckBase, TBase
  {
    private PackageResult _Result;
    private List<PackageChangeBase> _PackageChangeList;

    public PackageResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        __isset.Result = true;
        this._Result = value;
      }
    }

    public List<PackageChangeBase> PackageChangeList
    {
      get
      {
        return _PackageChangeList;
      }
      set
      {
        __isset.PackageChangeList = true;
        this._PackageChangeList = value;
      }
    }


    private Isset __isset;
    private struct Isset {
      public bool Result;
      public bool PackageChangeList;
    }

    public PackageRemoveAck() {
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
              if (field.Type == TType.I32) {
                // The 32-bit value is cast to PackageResult as it is, without being checked
                // against the enum's members.
                Result = (PackageResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // A fresh list replaces any earlier one, so if field 2 arrives twice only the
                  // last copy is kept. Elements are appended in wire order, one new
                  // PackageChangeBase for each entry counted by the list header.
                  PackageChangeList = new List<PackageChangeBase>();
                  TList _list30 = ip.ReadListBegin();
                  for( int _i31 = 0; _i31 < _list30.Count; ++_i31)
                  {
                    PackageChangeBase _elem32 = new PackageChangeBase();
                    _elem32.Read(ip);
                    PackageChangeList.Add(_elem32);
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

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("PackageRemoveAck");
        op.WriteStructBegin(struc);
        // One TField instance is reused, and each block below overwrites its name, type and ID
        // before writing.
        TField field = new TField();
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // An empty list is not written at all. A list set to zero entries therefore reaches a
        // fresh reader with field 2 absent, and PackageChangeList is null there rather than empty.
        if (PackageChangeList != null && __isset.PackageChangeList && PackageChangeList.Count != 0) {
          field.Name = "PackageChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, PackageChangeList.Count));
            foreach (PackageChangeBase _iter33 in PackageChangeList)
            {
              _iter33.Write(op);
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
