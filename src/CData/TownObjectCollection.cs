/*
 * Carries one group of town objects as a Thrift struct: Key as string field 1 and Objects as field
 * 2, a list of TownObjectData structs. It is the element type of NpcTownData's list, so its Read
 * and Write run in the middle of that stream and consume or emit exactly one struct up to its stop
 * marker. Each property setter records the assignment in __isset. Write leaves out a field that is
 * unassigned or null, so a reader sees it as absent rather than empty.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace CData
{
  /// <summary>
  /// Thrift struct: the objects of one kind in a preset town; Key names the kind ("Factory", "Ranch", "Livestock", ...).
  /// </summary>
  public class TownObjectCollection : TBase
  {
    private string _Key;

    public string Key
    {
      get
      {
        return _Key;
      }
      set
      {
        __isset.Key = true;
        this._Key = value;
      }
    }

    private List<TownObjectData> _Objects;

    public List<TownObjectData> Objects
    {
      get
      {
        return _Objects;
      }
      set
      {
        __isset.Objects = true;
        this._Objects = value;
      }
    }


    /// <summary>
    /// Tracks which of Key and Objects were assigned; an absent flag keeps that field out of Write.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool Key;
      public bool Objects;
    }

    public void Read (TProtocol iprot)
    {
      // Paired with the decrement in finally, so nested TownObjectData reads count one level
      // deeper and the count is restored when a read throws.
      iprot.IncrementRecursionDepth();
      try
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          // The stop marker ends this struct; the next read then belongs to the caller, such as
          // NpcTownData's list loop.
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.String) {
                // A Key with a wrong wire type is skipped and keeps its previous value.
                Key = iprot.ReadString();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // A new list replaces any earlier Objects, and the element count comes from the
                  // list header.
                  Objects = new List<TownObjectData>();
                  TList _list = iprot.ReadListBegin();
                  for( int _i = 0; _i < _list.Count; ++_i)
                  {
                    TownObjectData _elem = new TownObjectData();
                    // Each element consumes its own struct, stop marker included, before the next
                    // one is read.
                    _elem.Read(iprot);
                    Objects.Add(_elem);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              // Unknown field IDs are skipped, so extra fields in the data do not break the read.
              TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("TownObjectCollection");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        // A null or never-assigned Key is left out entirely rather than written as an empty
        // string.
        if (Key != null && __isset.Key) {
          field.Name = "Key";
          field.Type = TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Key);
          oprot.WriteFieldEnd();
        }
        if (Objects != null && __isset.Objects) {
          field.Name = "Objects";
          field.Type = TType.List;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          {
            // The header's element count must match the number of structs the loop writes, or the
            // reader falls out of step.
            oprot.WriteListBegin(new TList(TType.Struct, Objects.Count));
            foreach (TownObjectData _iter in Objects)
            {
              _iter.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        // Ends the struct so that the enclosing list in NpcTownData can continue with its next
        // element.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

  }

}
