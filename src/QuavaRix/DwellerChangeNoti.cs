/*
 * Carries a notification holding a list of dweller changes, sent as a Thrift list of structs under
 * field ID 1, with each element handled by DwellerChangeBase.Read or Write. Read and Write are
 * declared with new and so hide NotiBase's members, meaning a call made through a NotiBase-typed
 * reference runs the base version instead.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class DwellerChangeNoti : NotiBase
  {
    private List<DwellerChangeBase> _DwellerChangeList;

    public List<DwellerChangeBase> DwellerChangeList
    {
      get
      {
        return _DwellerChangeList;
      }
      set
      {
        __isset.DwellerChangeList = true;
        this._DwellerChangeList = value;
      }
    }


    private Isset __isset;
    private struct Isset {
      public bool DwellerChangeList;
    }

    public new void Read (TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try {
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
                  // A fresh list is created each time field 1 arrives, so a repeated field
                  // replaces the earlier list instead of appending to it.
                  DwellerChangeList = new List<DwellerChangeBase>();
                  TList _list53 = ip.ReadListBegin();
                  // The element count comes from the list header, and each element is read in full
                  // before the next; a header of 3 yields three nested Read calls.
                  for (int _i54 = 0; _i54 < _list53.Count; ++_i54)
                  {
                    DwellerChangeBase _elem55 = new DwellerChangeBase();
                    _elem55.Read(ip);
                    DwellerChangeList.Add(_elem55);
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
      } finally {
        ip.DecrementRecursionDepth();
      }
    }

    public new void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try {
        TStruct struc = new TStruct("DwellerChangeNoti");
        op.WriteStructBegin(struc);
        if (__isset.DwellerChangeList && DwellerChangeList != null) {
          // An empty list writes no field at all, so reading the output back leaves
          // DwellerChangeList null rather than empty; a set list of 0 elements round-trips to
          // null.
          if (DwellerChangeList.Count > 0) {
            TField field = new TField();
            field.Name = "DwellerChangeList";
            field.Type = TType.List;
            field.ID = 1;
            op.WriteFieldBegin(field);
            {
              op.WriteListBegin(new TList(TType.Struct, DwellerChangeList.Count));
              foreach (DwellerChangeBase _iter56 in DwellerChangeList)
              {
                _iter56.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      } finally {
        op.DecrementRecursionDepth();
      }
    }

  }

}
