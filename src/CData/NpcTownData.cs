/*
 * Holds a preset town as a Thrift struct with a single field, ID 1: a list of TownObjectCollection
 * structs. Read rebuilds the list and hands each element to TownObjectCollection.Read. Write emits
 * the list header, then each element's own Write, so the nested structs travel inline in the same
 * stream. The field is written only when it has been assigned and is not null; an empty list is
 * still written, with a count of zero.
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
  /// Thrift struct: a preset town shown as an NPC's town, as collections of objects by kind.
  /// </summary>
  public class NpcTownData : TBase
  {
    private List<TownObjectCollection> _ObjectCollections;

    public List<TownObjectCollection> ObjectCollections
    {
      get
      {
        return _ObjectCollections;
      }
      set
      {
        __isset.ObjectCollections = true;
        this._ObjectCollections = value;
      }
    }


    /// <summary>
    /// Marks ObjectCollections as assigned so Write can leave out a list that was never set.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool ObjectCollections;
    }

    public void Read (TProtocol iprot)
    {
      // Nested element reads raise this depth again, and finally lowers it even when a read
      // throws.
      iprot.IncrementRecursionDepth();
      try
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.List) {
                {
                  // A new list replaces any earlier one rather than extending it; assigning
                  // through the property also marks the field as set.
                  ObjectCollections = new List<TownObjectCollection>();
                  TList _list = iprot.ReadListBegin();
                  // The element count comes from the list header, so exactly that many structs are
                  // read before ReadListEnd.
                  for( int _i = 0; _i < _list.Count; ++_i)
                  {
                    TownObjectCollection _elem = new TownObjectCollection();
                    _elem.Read(iprot);
                    ObjectCollections.Add(_elem);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                // A field 1 with a wrong wire type is skipped, and any earlier list stays as it
                // was.
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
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
        TStruct struc = new TStruct("NpcTownData");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        // Both checks are needed: a list assigned and later set to null is left out instead of
        // throwing on Count.
        if (ObjectCollections != null && __isset.ObjectCollections) {
          field.Name = "ObjectCollections";
          field.Type = TType.List;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          {
            // The header declares Struct elements and their count, and exactly that many elements
            // must follow.
            oprot.WriteListBegin(new TList(TType.Struct, ObjectCollections.Count));
            foreach (TownObjectCollection _iter in ObjectCollections)
            {
              _iter.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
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
