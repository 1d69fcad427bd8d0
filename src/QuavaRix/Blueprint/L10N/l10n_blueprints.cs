/*
 * Thrift-serialized tables of localized records, one class per record type, each wrapping a single
 * dictionary from key to record. Read fills a table by building a new dictionary from field 1 of
 * the incoming struct. Write sends that dictionary back as field 1, with each key followed by its
 * record, the order Read expects. The indexer is the lookup path the BlueprintExtensions methods
 * use, and it returns null for an absent key. All tables here use int keys except
 * AppUIStringTable, which uses strings.
 */
namespace QuavaRix.Blueprint.L10N {
  public class AchievementTable : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
    /// <summary>
    /// This stays null until Read meets field 1 or the Records setter runs. Until then the indexer
    /// cannot be used, because it calls TryGetValue on this reference.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, Achievement> _Records;
    /// <summary>
    /// The struct's default leaves the Records flag false, so a freshly constructed table writes no
    /// field 1.
    /// </summary>
    private AchievementTable.Isset __isset;
    public AchievementTable() {
    }

    /// <summary>
    /// A missing key gives null instead of the exception Dictionary's own indexer would throw. For
    /// example, if only keys 1 and 2 were read, this[3] is null.
    /// </summary>
    public Achievement this[int key] { get {
      Achievement record;
      return Records.TryGetValue(key, out record) ? record : null;
    }}

    public System.Collections.Generic.Dictionary<int, Achievement> Records {
      get {
        return _Records;
      }
      // Assigning through the setter marks the field as set even when the value is null. Write
      // also checks for null, so a null assignment writes nothing.
      set {
        __isset.Records = true;
        _Records = value;
      }
    }
    /// <summary>
    /// Reads fields until the Stop marker and keeps only field 1. The recursion depth is raised
    /// before any read and lowered in the finally block, so it is restored even when a read throws
    /// partway through.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol ip) {
      ip.IncrementRecursionDepth();
      try {
        Thrift.Protocol.TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          // Fields are dispatched by id, and case 1 also checks the wire type before parsing.
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.Map) {
                // A fresh dictionary replaces any earlier one, so reading into a table that
                // already holds records discards them. Assigning through the property also sets
                // the Isset flag that Write checks.
                Records = new System.Collections.Generic.Dictionary<int, Achievement>();
                Thrift.Protocol.TMap _map34 = ip.ReadMapBegin();
                // The loop count comes from the map header. A header with count 3 makes three
                // passes, each reading an int key and then one full record struct.
                for( int _i35 = 0; _i35 < _map34.Count; ++_i35)
                {
                  int _key36;
                  // Each entry gets its own new record object. Its Read must consume exactly one
                  // nested struct, or the next key is read from the wrong place.
                  Achievement _val37 = new Achievement();
                  _key36 = ip.ReadI32();
                  _val37.Read(ip);
                  // Dictionary.Add throws ArgumentException if the stream repeats a key, which
                  // ends the read with only the entries seen so far in Records.
                  Records.Add(_key36, _val37);
                }
                // ReadMapEnd closes the map before the field end is read, pairing with WriteMapEnd
                // in Write.
                ip.ReadMapEnd();
              } else { 
                // A field 1 with a non-map type is consumed by Skip rather than parsed, so the
                // reader stays aligned with the next field and Records keeps its previous value.
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              // Fields with any other id are consumed and ignored in the same way.
              Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // ReadFieldEnd runs after every field, whether it was parsed or skipped, before the next
          // field header is read.
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      } finally {
        ip.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Writes a struct with at most one field, id 1 with a map of int key to struct. Nothing is
    /// written for an unset or null map; an empty one is written, so reading that output back
    /// gives an empty map.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol op) {
      // Like Read, this raises the recursion depth and lowers it in finally, so an exception from
      // a nested record's Write still restores the depth.
      op.IncrementRecursionDepth();
      try {
        // Read never checks this name; it matches the field only by id 1 and the Map type.
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AchievementTable");
        op.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.Records && Records != null) {
          field.Name = "Records";
          // Read's case 1 tests for exactly this Map type and id 1, and changing either one makes
          // Read skip the records.
          field.Type = Thrift.Protocol.TType.Map;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            // For a table holding keys 4 and 9, the output is the field header, then a map header
            // of I32 to Struct with count 2, then 4 and its record, then 9 and its record, the map
            // end, and finally the Stop marker.
            op.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Records.Count));
            // Entries go out in the dictionary's enumeration order. Read does not depend on that
            // order, because it files each record under its key as it arrives.
            foreach (int _iter46 in Records.Keys)
            {
              op.WriteI32(_iter46);
              // Each value writes itself as a nested struct. A null value stored under a key
              // throws NullReferenceException here, after the map header has already been written.
              Records[_iter46].Write(op);
            }
            op.WriteMapEnd();
          }
          op.WriteFieldEnd();
        }
        // The Stop marker is written even when field 1 was skipped. An unset table serializes as a
        // bare struct.
        op.WriteFieldStop();
        op.WriteStructEnd();
      } finally {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Holds one flag per optional field. Records is the only one, and only its setter changes it.
    /// </summary>
    private struct Isset {
      public bool Records;
    }
  }
  /// <summary>
  /// Animal table with the same layout and rules as the Achievement table. The key is int, the map
  /// is field 1, and a null or unset map is not written.
  /// </summary>
  public class AnimalTable : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
    private System.Collections.Generic.Dictionary<int, Animal> _Records;
    private AnimalTable.Isset __isset;
    public AnimalTable() {
    }

    /// <summary>
    /// The Animal indexer works like the Achievement one, including the need for Records to be
    /// non-null before the first lookup.
    /// </summary>
    public Animal this[int key] { get {
      Animal record;
      return Records.TryGetValue(key, out record) ? record : null;
    }}

    public System.Collections.Generic.Dictionary<int, Animal> Records {
      get {
        return _Records;
      }
      set {
        __isset.Records = true;
        _Records = value;
      }
    }
    /// <summary>
    /// The parse is the same as in AchievementTable.Read: only a map in field 1 is kept, and other
    /// fields are skipped.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol ip) {
      ip.IncrementRecursionDepth();
      try {
        Thrift.Protocol.TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.Map) {
                // Keys are read with ReadI32 before each Animal record, matching the I32 key type
                // that Write declares in its map header.
                Records = new System.Collections.Generic.Dictionary<int, Animal>();
                Thrift.Protocol.TMap _map34 = ip.ReadMapBegin();
                for( int _i35 = 0; _i35 < _map34.Count; ++_i35)
                {
                  int _key36;
                  Animal _val37 = new Animal();
                  _key36 = ip.ReadI32();
                  _val37.Read(ip);
                  Records.Add(_key36, _val37);
                }
                ip.ReadMapEnd();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      } finally {
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(Thrift.Protocol.TProtocol op) {
      op.IncrementRecursionDepth();
      try {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AnimalTable");
        op.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // The field is omitted unless it was set and is non-null; an empty map is still written.
        if (__isset.Records && Records != null) {
          field.Name = "Records";
          field.Type = Thrift.Protocol.TType.Map;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            op.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Records.Count));
            foreach (int _iter46 in Records.Keys)
            {
              op.WriteI32(_iter46);
              Records[_iter46].Write(op);
            }
            op.WriteMapEnd();
          }
          op.WriteFieldEnd();
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      } finally {
        op.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool Records;
    }
  }
  /// <summary>
  /// String-keyed variant of the same table. Keys are written and read as Thrift strings, and
  /// everything else matches the int-keyed tables.
  /// </summary>
  public class AppUIStringTable : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
    private System.Collections.Generic.Dictionary<string, AppUIString> _Records;
    private AppUIStringTable.Isset __isset;
    public AppUIStringTable() {
    }

    /// <summary>
    /// Lookups use the dictionary's default string comparer, so they are ordinal and
    /// case-sensitive: keys that differ only in letter case are separate entries. A null key makes
    /// TryGetValue throw ArgumentNullException rather than return null.
    /// </summary>
    public AppUIString this[string key] { get {
      AppUIString record;
      return Records.TryGetValue(key, out record) ? record : null;
    }}

    public System.Collections.Generic.Dictionary<string, AppUIString> Records {
      get {
        return _Records;
      }
      set {
        __isset.Records = true;
        _Records = value;
      }
    }
    public void Read (Thrift.Protocol.TProtocol ip) {
      ip.IncrementRecursionDepth();
      try {
        Thrift.Protocol.TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.Map) {
                Records = new System.Collections.Generic.Dictionary<string, AppUIString>();
                Thrift.Protocol.TMap _map46 = ip.ReadMapBegin();
                for( int _i47 = 0; _i47 < _map46.Count; ++_i47)
                {
                  string _key48;
                  AppUIString _val49 = new AppUIString();
                  // The key is read as a string before its record, mirroring the String key type
                  // that Write declares in its map header.
                  _key48 = ip.ReadString();
                  _val49.Read(ip);
                  // A repeated string key throws here, just as a repeated int key does in the
                  // other tables.
                  Records.Add(_key48, _val49);
                }
                ip.ReadMapEnd();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      } finally {
        ip.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Emits the same single-map struct, differing only in the String key type and the table name.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol op) {
      op.IncrementRecursionDepth();
      try {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AppUIStringTable");
        op.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.Records && Records != null) {
          field.Name = "Records";
          field.Type = Thrift.Protocol.TType.Map;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            op.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.String, Thrift.Protocol.TType.Struct, Records.Count));
            foreach (string _iter58 in Records.Keys)
            {
              // Each string key is written before its record, the order Read's loop expects.
              op.WriteString(_iter58);
              Records[_iter58].Write(op);
            }
            op.WriteMapEnd();
          }
          op.WriteFieldEnd();
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      } finally {
        op.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool Records;
    }
  }
  /// <summary>
  /// Aquarium table with the same int-keyed map in field 1 and the same null handling on
  /// write.
  /// </summary>
  public class AquariumTable : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
    /// <summary>
    /// Aquarium records are keyed by int here, the same key the extension method takes from
    /// record.ID.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, Aquarium> _Records;
    private AquariumTable.Isset __isset;
    public AquariumTable() {
    }

    public Aquarium this[int key] { get {
      Aquarium record;
      return Records.TryGetValue(key, out record) ? record : null;
    }}

    public System.Collections.Generic.Dictionary<int, Aquarium> Records {
      get {
        return _Records;
      }
      set {
        __isset.Records = true;
        _Records = value;
      }
    }
    public void Read (Thrift.Protocol.TProtocol ip) {
      ip.IncrementRecursionDepth();
      try {
        Thrift.Protocol.TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.Map) {
                // As in every table, a second field 1 in the same struct replaces the records read
                // from the first.
                Records = new System.Collections.Generic.Dictionary<int, Aquarium>();
                Thrift.Protocol.TMap _map34 = ip.ReadMapBegin();
                for( int _i35 = 0; _i35 < _map34.Count; ++_i35)
                {
                  int _key36;
                  Aquarium _val37 = new Aquarium();
                  _key36 = ip.ReadI32();
                  _val37.Read(ip);
                  Records.Add(_key36, _val37);
                }
                ip.ReadMapEnd();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      } finally {
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(Thrift.Protocol.TProtocol op) {
      op.IncrementRecursionDepth();
      try {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AquariumTable");
        op.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // A null or unset map writes no field; an empty one is written, so a reader gets
        // an empty map back.
        if (__isset.Records && Records != null) {
          field.Name = "Records";
          field.Type = Thrift.Protocol.TType.Map;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            op.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Records.Count));
            foreach (int _iter46 in Records.Keys)
            {
              op.WriteI32(_iter46);
              Records[_iter46].Write(op);
            }
            op.WriteMapEnd();
          }
          op.WriteFieldEnd();
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      } finally {
        op.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool Records;
    }
  }
  /// <summary>
  /// Artifact table, laid out like the Achievement table with int keys in field 1.
  /// </summary>
  public class ArtifactTable : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
    private System.Collections.Generic.Dictionary<int, Artifact> _Records;
    private ArtifactTable.Isset __isset;
    public ArtifactTable() {
    }

    public Artifact this[int key] { get {
      Artifact record;
      return Records.TryGetValue(key, out record) ? record : null;
    }}

    public System.Collections.Generic.Dictionary<int, Artifact> Records {
      get {
        return _Records;
      }
      set {
        __isset.Records = true;
        _Records = value;
      }
    }
    public void Read (Thrift.Protocol.TProtocol ip) {
      ip.IncrementRecursionDepth();
      try {
        Thrift.Protocol.TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.Map) {
                Records = new System.Collections.Generic.Dictionary<int, Artifact>();
                Thrift.Protocol.TMap _map34 = ip.ReadMapBegin();
                for( int _i35 = 0; _i35 < _map34.Count; ++_i35)
                {
                  int _key36;
                  Artifact _val37 = new Artifact();
                  _key36 = ip.ReadI32();
                  _val37.Read(ip);
                  Records.Add(_key36, _val37);
                }
                ip.ReadMapEnd();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      } finally {
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(Thrift.Protocol.TProtocol op) {
      op.IncrementRecursionDepth();
      try {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ArtifactTable");
        op.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // The same two conditions decide whether field 1 is written at all.
        if (__isset.Records && Records != null) {
          field.Name = "Records";
          field.Type = Thrift.Protocol.TType.Map;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            op.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Records.Count));
            foreach (int _iter46 in Records.Keys)
            {
              op.WriteI32(_iter46);
              Records[_iter46].Write(op);
            }
            op.WriteMapEnd();
          }
          op.WriteFieldEnd();
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      } finally {
        op.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool Records;
    }
  }
  /// <summary>
  /// Int-keyed table of RandomSet records with the same Read and Write rules. No L10N overload in
  /// BlueprintExtensions indexes it.
  /// </summary>
  public class RandomSetTable : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
    private System.Collections.Generic.Dictionary<int, RandomSet> _Records;
    private RandomSetTable.Isset __isset;
    public RandomSetTable() {
    }

    public RandomSet this[int key] { get {
      RandomSet record;
      // An absent key returns null here, as in every table.
      return Records.TryGetValue(key, out record) ? record : null;
    }}

    public System.Collections.Generic.Dictionary<int, RandomSet> Records {
      get {
        return _Records;
      }
      set {
        __isset.Records = true;
        _Records = value;
      }
    }
    public void Read (Thrift.Protocol.TProtocol ip) {
      ip.IncrementRecursionDepth();
      try {
        Thrift.Protocol.TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.Map) {
                Records = new System.Collections.Generic.Dictionary<int, RandomSet>();
                Thrift.Protocol.TMap _map34 = ip.ReadMapBegin();
                for( int _i35 = 0; _i35 < _map34.Count; ++_i35)
                {
                  int _key36;
                  RandomSet _val37 = new RandomSet();
                  _key36 = ip.ReadI32();
                  _val37.Read(ip);
                  Records.Add(_key36, _val37);
                }
                ip.ReadMapEnd();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      } finally {
        ip.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Writes under the struct name RandomSetTable with the same field-1 rules as the other
    /// int-keyed tables.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol op) {
      op.IncrementRecursionDepth();
      try {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("RandomSetTable");
        op.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.Records && Records != null) {
          field.Name = "Records";
          field.Type = Thrift.Protocol.TType.Map;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            op.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Records.Count));
            foreach (int _iter46 in Records.Keys)
            {
              op.WriteI32(_iter46);
              Records[_iter46].Write(op);
            }
            op.WriteMapEnd();
          }
          op.WriteFieldEnd();
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      } finally {
        op.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool Records;
    }
  }
  /// <summary>
  /// Int-keyed BeautyShop table, which BlueprintExtensions indexes with a record's ID.
  /// </summary>
  public class BeautyShopTable : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
    private System.Collections.Generic.Dictionary<int, BeautyShop> _Records;
    private BeautyShopTable.Isset __isset;
    public BeautyShopTable() {
    }

    public BeautyShop this[int key] { get {
      BeautyShop record;
      return Records.TryGetValue(key, out record) ? record : null;
    }}

    public System.Collections.Generic.Dictionary<int, BeautyShop> Records {
      get {
        return _Records;
      }
      set {
        __isset.Records = true;
        _Records = value;
      }
    }
    public void Read (Thrift.Protocol.TProtocol ip) {
      ip.IncrementRecursionDepth();
      try {
        Thrift.Protocol.TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.Map) {
                Records = new System.Collections.Generic.Dictionary<int, BeautyShop>();
                Thrift.Protocol.TMap _map34 = ip.ReadMapBegin();
                for( int _i35 = 0; _i35 < _map34.Count; ++_i35)
                {
                  int _key36;
                  BeautyShop _val37 = new BeautyShop();
                  _key36 = ip.ReadI32();
                  _val37.Read(ip);
                  Records.Add(_key36, _val37);
                }
                ip.ReadMapEnd();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      } finally {
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(Thrift.Protocol.TProtocol op) {
      op.IncrementRecursionDepth();
      try {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("BeautyShopTable");
        op.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Field 1 is skipped unless set and non-null.
        if (__isset.Records && Records != null) {
          field.Name = "Records";
          field.Type = Thrift.Protocol.TType.Map;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            op.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Records.Count));
            foreach (int _iter46 in Records.Keys)
            {
              op.WriteI32(_iter46);
              Records[_iter46].Write(op);
            }
            op.WriteMapEnd();
          }
          op.WriteFieldEnd();
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      } finally {
        op.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool Records;
    }
  }
  /// <summary>
  /// Int-keyed table that BlueprintExtensions indexes with a BingoMission's No, so its map keys are
  /// compared against No values.
  /// </summary>
  public class BingoMissionTable : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
    private System.Collections.Generic.Dictionary<int, BingoMission> _Records;
    private BingoMissionTable.Isset __isset;
    public BingoMissionTable() {
    }

    public BingoMission this[int key] { get {
      BingoMission record;
      // If a No of 7 is absent from the map, the extension lookup gets null from here.
      return Records.TryGetValue(key, out record) ? record : null;
    }}

    public System.Collections.Generic.Dictionary<int, BingoMission> Records {
      get {
        return _Records;
      }
      set {
        __isset.Records = true;
        _Records = value;
      }
    }
    public void Read (Thrift.Protocol.TProtocol ip) {
      ip.IncrementRecursionDepth();
      try {
        Thrift.Protocol.TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.Map) {
                Records = new System.Collections.Generic.Dictionary<int, BingoMission>();
                Thrift.Protocol.TMap _map34 = ip.ReadMapBegin();
                for( int _i35 = 0; _i35 < _map34.Count; ++_i35)
                {
                  int _key36;
                  BingoMission _val37 = new BingoMission();
                  _key36 = ip.ReadI32();
                  _val37.Read(ip);
                  // A BingoMission map that repeats a key fails the read here, like any other
                  // table.
                  Records.Add(_key36, _val37);
                }
                ip.ReadMapEnd();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          ip.ReadFieldEnd();
        }
        // ReadStructEnd runs only after the Stop marker breaks the loop.
        ip.ReadStructEnd();
      } finally {
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(Thrift.Protocol.TProtocol op) {
      op.IncrementRecursionDepth();
      try {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("BingoMissionTable");
        op.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.Records && Records != null) {
          field.Name = "Records";
          field.Type = Thrift.Protocol.TType.Map;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            // The map header declares I32 keys, matching ReadI32 in Read.
            op.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Records.Count));
            foreach (int _iter46 in Records.Keys)
            {
              op.WriteI32(_iter46);
              Records[_iter46].Write(op);
            }
            op.WriteMapEnd();
          }
          op.WriteFieldEnd();
        }
        // The Stop marker ends the struct whether or not field 1 was written, and it is what ends
        // the reader's loop in Read.
        op.WriteFieldStop();
        op.WriteStructEnd();
      } finally {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// The same single flag as the other tables, false until Records is assigned.
    /// </summary>
    private struct Isset {
      public bool Records;
    }
  }
}
