/*
 * Moves a map from int keys to GachaTutorial records over a Thrift protocol as its single field,
 * ID 1. Read builds a fresh dictionary and hands each value to GachaTutorial.Read; Write sends a
 * map header with the entry count, then each key followed by its record's own Write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix.Blueprint
{
  /// <summary>
  /// Tutorial records keyed by int. Write sends the map only when it is flagged and non-null. An
  /// empty map is sent too, so an empty table reads back as an empty map.
  /// </summary>
  public class GachaTutorialTable : TBase, TAbstractBase
  {
    private Dictionary<int, GachaTutorial> _Records;

    public Dictionary<int, GachaTutorial> Records
    {
      get
      {
        return _Records;
      }
      set
      {
        __isset.Records = true;
        this._Records = value;
      }
    }


    private Isset __isset;
    private struct Isset
    {
      public bool Records;
    }

    public void Read(TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.Map)
              {
                {
                  // A new dictionary replaces any earlier one, so a read never merges with
                  // existing entries.
                  Records = new Dictionary<int, GachaTutorial>();
                  TMap _map22 = iprot.ReadMapBegin();
                  // The header's Count bounds the loop; a count of 0 leaves an empty dictionary.
                  for( int _i23 = 0; _i23 < _map22.Count; ++_i23)
                  {
                    int _key24;
                    GachaTutorial _val25;
                    _key24 = iprot.ReadI32();
                    _val25 = new GachaTutorial();
                    // The nested read raises the protocol's recursion depth again for as long as
                    // it runs.
                    _val25.Read(iprot);
                    // Add throws on a repeated key; the finally block still restores the depth
                    // count.
                    Records.Add(_key24, _val25);
                  }
                  // Closes the map with the map-end call, pairing with ReadMapBegin.
                  iprot.ReadMapEnd();
                }
              }
              else
              { 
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
        TStruct struc = new TStruct("GachaTutorialTable");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Records && Records != null) {
          {
            field.Name = "Records";
            field.Type = Thrift.Protocol.TType.Map;
            field.ID = 1;
            oprot.WriteFieldBegin(field);
            {
              // The count in the header comes from the same dictionary that is then enumerated, so
              // it matches the entries written.
              oprot.WriteMapBegin(new TMap(TType.I32, Thrift.Protocol.TType.Struct, Records.Count));
              // Entries go out in dictionary enumeration order; Read inserts by key, so order does
              // not matter.
              foreach (int _iter26 in Records.Keys)
              {
                oprot.WriteI32(_iter26);
                // Each value must be non-null, since Write is called on it directly.
                Records[_iter26].Write(oprot);
              }
              oprot.WriteMapEnd();
            }
            oprot.WriteFieldEnd();
          }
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
