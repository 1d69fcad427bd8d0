/*
 * Describes a set of dwellers together with a 16-bit action capacity, and converts it to and from
 * a Thrift protocol. Field ID 1 holds the capacity as an I16, and field ID 2 holds the dwellers as
 * a list of structs, each element reading and writing itself. Every setter raises a private flag,
 * and Write emits only flagged fields; it also skips the list when it is null or empty.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class DwellerInfo : TBase
  {
    /// <summary>
    /// The range is that of a short, -32768 to 32767, which matches the I16 wire type exactly.
    /// </summary>
    private short _DwellerActionCapacity;
    private List<Dweller> _DwellerList;

    public short DwellerActionCapacity
    {
      get
      {
        return _DwellerActionCapacity;
      }
      set
      {
        __isset.DwellerActionCapacity = true;
        this._DwellerActionCapacity = value;
      }
    }

    public List<Dweller> DwellerList
    {
      get
      {
        return _DwellerList;
      }
      set
      {
        __isset.DwellerList = true;
        this._DwellerList = value;
      }
    }


    private Isset __isset;
    private struct Isset {
      public bool DwellerActionCapacity;
      public bool DwellerList;
    }

    public void Read (TProtocol ip)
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
              // A capacity sent as any other type is skipped, not converted, so on a fresh
              // instance the property stays unset.
              if (field.Type == TType.I16) {
                DwellerActionCapacity = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // Replaces any earlier list rather than appending to it.
                  DwellerList = new List<Dweller>();
                  TList _list6 = ip.ReadListBegin();
                  // The header count bounds the loop; a count of 0 still produces an empty,
                  // non-null list that is flagged as set.
                  for (int _i7 = 0; _i7 < _list6.Count; ++_i7)
                  {
                    Dweller _elem8 = new Dweller();
                    _elem8.Read(ip);
                    DwellerList.Add(_elem8);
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

    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try {
        TStruct struc = new TStruct("DwellerInfo");
        op.WriteStructBegin(struc);
        if (__isset.DwellerActionCapacity) {
          TField field = new TField();
          field.Name = "DwellerActionCapacity";
          field.Type = TType.I16;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI16(DwellerActionCapacity);
          op.WriteFieldEnd();
        }
        if (__isset.DwellerList && DwellerList != null) {
          // An empty list is left out entirely, so a reader of this output gets a null DwellerList
          // with its flag unset, not an empty list.
          if (DwellerList.Count > 0) {
            TField field = new TField();
            field.Name = "DwellerList";
            field.Type = TType.List;
            field.ID = 2;
            op.WriteFieldBegin(field);
            {
              op.WriteListBegin(new TList(TType.Struct, DwellerList.Count));
              foreach (Dweller _iter9 in DwellerList)
              {
                _iter9.Write(op);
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
