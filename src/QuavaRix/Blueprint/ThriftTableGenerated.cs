/*
 * Eight table types each hold one integer-keyed dictionary of records and move it to and from a
 * Thrift protocol. Read rebuilds the dictionary from a stream when the stream carries a map in
 * field 1, and Write emits it as that same field, ID 1, of a struct. The two methods must agree on
 * that ID and on the I32 key and struct value types. Lookups go through the indexer, which needs
 * Records to be non-null. Each record type's own Read and Write handle the nested values, and a
 * per-table flag that Write consults records whether Records was ever assigned.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix.Blueprint
{
  /// <summary>
  /// Wraps a map from integer ID to ClothBag record. A new instance starts with Records null and
  /// its flag false, so it must be read or assigned before the indexer is used.
  /// </summary>
  public class ClothBagTable : TBase
  {
    /// <summary>
    /// Read fills this field through the property, so the flag always follows it.
    /// </summary>
    private Dictionary<int, ClothBag> _Records;
    /// <summary>
    /// Tracks whether Records was ever assigned. Nothing here clears it, so once set it stays set
    /// for the life of the object.
    /// </summary>
    private Isset __isset;

    public Dictionary<int, ClothBag> Records
    {
      get
      {
        return _Records;
      }
      set
      {
        // Assigning marks the field as set even for null. Write still checks for null, so
        // assigning null only suppresses output.
        __isset.Records = true;
        this._Records = value;
      }
    }

    /// <summary>
    /// Looks up one record with TryGetValue. Records must be non-null here, because a fresh table
    /// that was neither read nor assigned has no dictionary to search.
    /// </summary>
    public ClothBag this[int key]
    {
      get
      {
        ClothBag result;

        // テーブルに指定したキーがある場合にのみレコードを返す
        if (Records.TryGetValue(key, out result))
          return result;

        // 該当する要素がない場合、null を返す
        else
          return null;
      }
    }

    public void Read (TProtocol ip)
    {
      // Paired with the decrement in the finally block, so the protocol's depth counter returns to
      // its prior value even if reading throws partway.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        // Fields may arrive in any order and are consumed until the Stop marker. A stream with no
        // field 1 leaves Records as it was before the call.
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // Only a map-typed field 1 is accepted. A field 1 of any other type is skipped, and
              // Records is left unchanged.
              if (field.Type == TType.Map) {
                // Goes through the setter, so the flag becomes true and any earlier dictionary is
                // dropped. If field 1 appears twice, the later map wins.
                Records = new Dictionary<int, ClothBag>();
                TMap _map15 = ip.ReadMapBegin();
                // Runs exactly the count from the map header, reading a key and then a record for
                // each entry. For a header count of 2 it reads key, record, key, record.
                for( int _i16 = 0; _i16 < _map15.Count; ++_i16)
                {
                  int _key17;
                  ClothBag _val18;
                  _key17 = ip.ReadI32();
                  _val18 = new ClothBag();
                  // The record reads itself from the same protocol, which moves the stream past
                  // its fields before the next key.
                  _val18.Read(ip);
                  // Dictionary.Add throws ArgumentException if the stream repeats a key, which
                  // ends the whole Read with Records only partly filled.
                  Records.Add(_key17, _val18);
                }
                ip.ReadMapEnd();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              // Unknown field IDs are skipped by their wire type, so a stream carrying extra
              // fields still reads.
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
      // Same depth pairing as in Read, so the counter is restored if a record's Write throws.
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("ClothBagTable");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // The field is left out entirely when it was never set or is null. An empty map is written,
        // so an empty table written and read back comes out with an empty dictionary, not null, and
        // the indexer on it returns null rather than throwing.
        if (__isset.Records && Records != null) {
          field.Name = "Records";
          field.Type = TType.Map;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            // The header declares I32 keys, struct values and the entry count, and Read uses that
            // count as its loop bound. With keys 3 and 7, the output is the header with count 2,
            // then 3 and its record, then 7 and its record.
            op.WriteMapBegin(new TMap(TType.I32, TType.Struct, Records.Count));
            // Entries go out in the dictionary's enumeration order. Read does not depend on that
            // order, since each record is keyed by the integer written before it.
            foreach (int _iter19 in Records.Keys)
            {
              op.WriteI32(_iter19);
              // Each value is fetched by its key and writes itself. The header's value type
              // promises a struct for every entry.
              Records[_iter19].Write(op);
            }
            op.WriteMapEnd();
          }
          op.WriteFieldEnd();
        }
        // The Stop marker is written even when the field is left out, so an unset table still
        // yields a struct Read can consume, which leaves a fresh reader's Records null.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Holds one flag per optional field. As a struct field of the table, it starts false.
    /// </summary>
    private struct Isset {
      public bool Records;
    }
  }

}
namespace QuavaRix.Blueprint
{
  /// <summary>
  /// Same shape as ClothBagTable, keyed by integer with ThemeShop values. Records is null until it
  /// is assigned or read.
  /// </summary>
  public class ThemeShopTable : TBase
  {
    private Dictionary<int, ThemeShop> _Records;
    private Isset __isset;

    public Dictionary<int, ThemeShop> Records
    {
      get
      {
        return _Records;
      }
      set
      {
        // Setting the flag here is what lets Write emit the map. A table filled only by mutating a
        // dictionary it never assigned would write nothing.
        __isset.Records = true;
        this._Records = value;
      }
    }

    /// <summary>
    /// Looks up a ThemeShop by integer key. Records must already hold a dictionary.
    /// </summary>
    public ThemeShop this[int key]
    {
      get
      {
        ThemeShop result;

        // テーブルに指定したキーがある場合にのみレコードを返す
        if (Records.TryGetValue(key, out result))
          return result;

        // 該当する要素がない場合、null を返す
        else
          return null;
      }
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
              // A mismatched wire type for field 1 falls through to Skip, so the table keeps its
              // previous Records.
              if (field.Type == TType.Map) {
                Records = new Dictionary<int, ThemeShop>();
                TMap _map20 = ip.ReadMapBegin();
                for( int _i21 = 0; _i21 < _map20.Count; ++_i21)
                {
                  int _key22;
                  ThemeShop _val23;
                  _key22 = ip.ReadI32();
                  _val23 = new ThemeShop();
                  _val23.Read(ip);
                  // A key repeated in the stream makes Add throw, and the table is then left with
                  // the entries read so far.
                  Records.Add(_key22, _val23);
                }
                ip.ReadMapEnd();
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
        TStruct struc = new TStruct("ThemeShopTable");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A null or unset map writes no field; an empty one is written, so a reader gets
        // an empty map back.
        if (__isset.Records && Records != null) {
          field.Name = "Records";
          field.Type = TType.Map;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            // The count written here must match the number of pairs that follow, since the reader
            // loops on it. An empty map writes count 0 and no pairs.
            op.WriteMapBegin(new TMap(TType.I32, TType.Struct, Records.Count));
            foreach (int _iter24 in Records.Keys)
            {
              op.WriteI32(_iter24);
              Records[_iter24].Write(op);
            }
            op.WriteMapEnd();
          }
          op.WriteFieldEnd();
        }
        // Closes the struct whether or not field 1 was written.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Starts false, and is set by the Records setter, which Read also uses.
    /// </summary>
    private struct Isset {
      public bool Records;
    }
  }

}
namespace QuavaRix.Blueprint
{
  /// <summary>
  /// Integer-keyed table of ThemeShopPick records, read and written as a single map field with ID
  /// 1.
  /// </summary>
  public class ThemeShopPickTable : TBase
  {
    private Dictionary<int, ThemeShopPick> _Records;
    private Isset __isset;

    public Dictionary<int, ThemeShopPick> Records
    {
      get
      {
        return _Records;
      }
      set
      {
        // Assigning null keeps the flag true but still writes no field, because Write also checks
        // for null.
        __isset.Records = true;
        this._Records = value;
      }
    }

    /// <summary>
    /// Fetches a ThemeShopPick by key. Callers must ensure Records was assigned or read first.
    /// </summary>
    public ThemeShopPick this[int key]
    {
      get
      {
        ThemeShopPick result;

        // テーブルに指定したキーがある場合にのみレコードを返す
        if (Records.TryGetValue(key, out result))
          return result;

        // 該当する要素がない場合、null を返す
        else
          return null;
      }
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
              if (field.Type == TType.Map) {
                // A fresh dictionary replaces the old one on each map-typed field 1, so records
                // from a previous Read are not merged in.
                Records = new Dictionary<int, ThemeShopPick>();
                TMap _map25 = ip.ReadMapBegin();
                for( int _i26 = 0; _i26 < _map25.Count; ++_i26)
                {
                  int _key27;
                  ThemeShopPick _val28;
                  _key27 = ip.ReadI32();
                  _val28 = new ThemeShopPick();
                  _val28.Read(ip);
                  // Keys come straight from the stream, so a duplicate key throws from Add and
                  // stops the Read.
                  Records.Add(_key27, _val28);
                }
                ip.ReadMapEnd();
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
        TStruct struc = new TStruct("ThemeShopPickTable");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A null or unset map writes no field; an empty one is written, so a reader gets
        // an empty map back.
        if (__isset.Records && Records != null) {
          field.Name = "Records";
          field.Type = TType.Map;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            // The header is followed by one I32 key and one struct per entry, in enumeration
            // order.
            op.WriteMapBegin(new TMap(TType.I32, TType.Struct, Records.Count));
            foreach (int _iter29 in Records.Keys)
            {
              op.WriteI32(_iter29);
              Records[_iter29].Write(op);
            }
            op.WriteMapEnd();
          }
          op.WriteFieldEnd();
        }
        // The Stop marker ends the field list that Read loops over.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Flag for the single optional field. It defaults to false on construction.
    /// </summary>
    private struct Isset {
      public bool Records;
    }
  }

}
namespace QuavaRix.Blueprint
{
  /// <summary>
  /// Integer-keyed table of ThemeShopPickSet records, using the same map layout under field ID 1.
  /// </summary>
  public class ThemeShopPickSetTable : TBase
  {
    private Dictionary<int, ThemeShopPickSet> _Records;
    private Isset __isset;

    public Dictionary<int, ThemeShopPickSet> Records
    {
      get
      {
        return _Records;
      }
      set
      {
        // Marks the field as set, so Write will include the map whenever the value is non-null.
        __isset.Records = true;
        this._Records = value;
      }
    }

    /// <summary>
    /// Returns the ThemeShopPickSet for the key. Needs a non-null Records.
    /// </summary>
    public ThemeShopPickSet this[int key]
    {
      get
      {
        ThemeShopPickSet result;

        // テーブルに指定したキーがある場合にのみレコードを返す
        if (Records.TryGetValue(key, out result))
          return result;

        // 該当する要素がない場合、null を返す
        else
          return null;
      }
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
              if (field.Type == TType.Map) {
                // Replaces Records on every accepted map field, which drops any earlier contents.
                Records = new Dictionary<int, ThemeShopPickSet>();
                TMap _map30 = ip.ReadMapBegin();
                for( int _i31 = 0; _i31 < _map30.Count; ++_i31)
                {
                  int _key32;
                  ThemeShopPickSet _val33;
                  _key32 = ip.ReadI32();
                  _val33 = new ThemeShopPickSet();
                  _val33.Read(ip);
                  // Each value is read fully by its own Read before being stored, and Add rejects
                  // a repeated key by throwing.
                  Records.Add(_key32, _val33);
                }
                ip.ReadMapEnd();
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
        TStruct struc = new TStruct("ThemeShopPickSetTable");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A null or unset map writes no field; an empty one is written, so a reader gets
        // an empty map back.
        if (__isset.Records && Records != null) {
          field.Name = "Records";
          field.Type = TType.Map;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            // With three entries, this writes count 3, then three key and record pairs, which Read
            // consumes in a loop of three.
            op.WriteMapBegin(new TMap(TType.I32, TType.Struct, Records.Count));
            foreach (int _iter34 in Records.Keys)
            {
              op.WriteI32(_iter34);
              Records[_iter34].Write(op);
            }
            op.WriteMapEnd();
          }
          op.WriteFieldEnd();
        }
        // Written even when the map is skipped, so the struct is always properly closed.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Defaults to false, and only the property setter changes it.
    /// </summary>
    private struct Isset {
      public bool Records;
    }
  }

}
namespace QuavaRix.Blueprint
{
  /// <summary>
  /// Integer-keyed table of ThemeShopExchange records. It follows the same read, write and lookup
  /// rules as the other tables.
  /// </summary>
  public class ThemeShopExchangeTable : TBase
  {
    private Dictionary<int, ThemeShopExchange> _Records;
    private Isset __isset;

    public Dictionary<int, ThemeShopExchange> Records
    {
      get
      {
        return _Records;
      }
      set
      {
        // The flag set here is the first of the two conditions Write checks before emitting field
        // 1.
        __isset.Records = true;
        this._Records = value;
      }
    }

    /// <summary>
    /// Finds a ThemeShopExchange by key. Records has to be assigned or read before this is called.
    /// </summary>
    public ThemeShopExchange this[int key]
    {
      get
      {
        ThemeShopExchange result;

        // テーブルに指定したキーがある場合にのみレコードを返す
        if (Records.TryGetValue(key, out result))
          return result;

        // 該当する要素がない場合、null を返す
        else
          return null;
      }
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
              // Only a map under field 1 is read, and any other type or ID is skipped by its wire
              // type.
              if (field.Type == TType.Map) {
                Records = new Dictionary<int, ThemeShopExchange>();
                TMap _map35 = ip.ReadMapBegin();
                for( int _i36 = 0; _i36 < _map35.Count; ++_i36)
                {
                  int _key37;
                  ThemeShopExchange _val38;
                  _key37 = ip.ReadI32();
                  _val38 = new ThemeShopExchange();
                  _val38.Read(ip);
                  // A duplicate key in the stream throws here and leaves Records partly filled.
                  Records.Add(_key37, _val38);
                }
                ip.ReadMapEnd();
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
        TStruct struc = new TStruct("ThemeShopExchangeTable");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A null or unset map writes no field; an empty one is written, so a reader gets
        // an empty map back.
        if (__isset.Records && Records != null) {
          field.Name = "Records";
          field.Type = TType.Map;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            // Record count, then key and record pairs, in the dictionary's enumeration order.
            op.WriteMapBegin(new TMap(TType.I32, TType.Struct, Records.Count));
            foreach (int _iter39 in Records.Keys)
            {
              op.WriteI32(_iter39);
              Records[_iter39].Write(op);
            }
            op.WriteMapEnd();
          }
          op.WriteFieldEnd();
        }
        // Ends the field list even when Records was unset or null.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// One flag, false until the Records setter runs.
    /// </summary>
    private struct Isset {
      public bool Records;
    }
  }

}
namespace QuavaRix.Blueprint
{
  /// <summary>
  /// Integer-keyed table of Weather records, stored as one map field under ID 1.
  /// </summary>
  public class WeatherTable : TBase
  {
    private Dictionary<int, Weather> _Records;
    private Isset __isset;

    public Dictionary<int, Weather> Records
    {
      get
      {
        return _Records;
      }
      set
      {
        // The flag survives later assignments of null, so only the null check in Write keeps the
        // field out.
        __isset.Records = true;
        this._Records = value;
      }
    }

    /// <summary>
    /// Gets the Weather record for a key. Records must not be null.
    /// </summary>
    public Weather this[int key]
    {
      get
      {
        Weather result;

        // テーブルに指定したキーがある場合にのみレコードを返す
        if (Records.TryGetValue(key, out result))
          return result;

        // 該当する要素がない場合、null を返す
        else
          return null;
      }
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
              if (field.Type == TType.Map) {
                // Each accepted map field starts from an empty dictionary, so the result holds
                // only the entries of the last map read.
                Records = new Dictionary<int, Weather>();
                TMap _map40 = ip.ReadMapBegin();
                for( int _i41 = 0; _i41 < _map40.Count; ++_i41)
                {
                  int _key42;
                  Weather _val43;
                  _key42 = ip.ReadI32();
                  _val43 = new Weather();
                  _val43.Read(ip);
                  // Add throws on a key that appears twice in the stream, which ends the Read.
                  Records.Add(_key42, _val43);
                }
                ip.ReadMapEnd();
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
        TStruct struc = new TStruct("WeatherTable");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A null or unset map writes no field; an empty one is written, so a reader gets
        // an empty map back.
        if (__isset.Records && Records != null) {
          field.Name = "Records";
          field.Type = TType.Map;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            // The count written here becomes the reader's loop bound. Count 0 gives an empty but
            // present map.
            op.WriteMapBegin(new TMap(TType.I32, TType.Struct, Records.Count));
            foreach (int _iter44 in Records.Keys)
            {
              op.WriteI32(_iter44);
              Records[_iter44].Write(op);
            }
            op.WriteMapEnd();
          }
          op.WriteFieldEnd();
        }
        // Terminates the struct so Read's loop sees the Stop marker.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Defaults to false, and only the Records setter changes it.
    /// </summary>
    private struct Isset {
      public bool Records;
    }
  }

}
namespace QuavaRix.Blueprint
{
  /// <summary>
  /// Integer-keyed table of FurnitureCollection records, read from and written to field 1 as a map.
  /// </summary>
  public class FurnitureCollectionTable : TBase
  {
    private Dictionary<int, FurnitureCollection> _Records;
    private Isset __isset;

    public Dictionary<int, FurnitureCollection> Records
    {
      get
      {
        return _Records;
      }
      set
      {
        // Marks Records as present for Write, even when the value is null.
        __isset.Records = true;
        this._Records = value;
      }
    }

    /// <summary>
    /// Looks up one FurnitureCollection by key. A null Records cannot be searched.
    /// </summary>
    public FurnitureCollection this[int key]
    {
      get
      {
        FurnitureCollection result;

        // テーブルに指定したキーがある場合にのみレコードを返す
        if (Records.TryGetValue(key, out result))
          return result;

        // 該当する要素がない場合、null を返す
        else
          return null;
      }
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
              if (field.Type == TType.Map) {
                // Installs a new dictionary through the setter before the entries are read, so the
                // table is marked set even if an entry read later throws.
                Records = new Dictionary<int, FurnitureCollection>();
                TMap _map45 = ip.ReadMapBegin();
                for( int _i46 = 0; _i46 < _map45.Count; ++_i46)
                {
                  int _key47;
                  FurnitureCollection _val48;
                  _key47 = ip.ReadI32();
                  _val48 = new FurnitureCollection();
                  _val48.Read(ip);
                  // A key repeated in the stream makes Add throw.
                  Records.Add(_key47, _val48);
                }
                ip.ReadMapEnd();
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
        TStruct struc = new TStruct("FurnitureCollectionTable");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A null or unset map writes no field; an empty one is written, so a reader gets
        // an empty map back.
        if (__isset.Records && Records != null) {
          field.Name = "Records";
          field.Type = TType.Map;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            // Writes the I32 key type, the struct value type and the entry count ahead of the
            // pairs.
            op.WriteMapBegin(new TMap(TType.I32, TType.Struct, Records.Count));
            foreach (int _iter49 in Records.Keys)
            {
              op.WriteI32(_iter49);
              Records[_iter49].Write(op);
            }
            op.WriteMapEnd();
          }
          op.WriteFieldEnd();
        }
        // Always written, closing the field list for Read.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Flag for Records, false until it is first assigned.
    /// </summary>
    private struct Isset {
      public bool Records;
    }
  }

}
namespace QuavaRix.Blueprint
{
  /// <summary>
  /// Integer-keyed table of SideQuest records, the last of the tables that share this layout.
  /// </summary>
  public class SideQuestTable : TBase
  {
    private Dictionary<int, SideQuest> _Records;
    private Isset __isset;

    public Dictionary<int, SideQuest> Records
    {
      get
      {
        return _Records;
      }
      set
      {
        // Write emits the map only when this flag is set and the value is non-null.
        __isset.Records = true;
        this._Records = value;
      }
    }

    /// <summary>
    /// Returns the SideQuest for the key. Requires Records to be assigned or read first.
    /// </summary>
    public SideQuest this[int key]
    {
      get
      {
        SideQuest result;

        // テーブルに指定したキーがある場合にのみレコードを返す
        if (Records.TryGetValue(key, out result))
          return result;

        // 該当する要素がない場合、null を返す
        else
          return null;
      }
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
              if (field.Type == TType.Map) {
                // Replaces any existing dictionary whenever a map-typed field 1 is read.
                Records = new Dictionary<int, SideQuest>();
                TMap _map50 = ip.ReadMapBegin();
                for( int _i51 = 0; _i51 < _map50.Count; ++_i51)
                {
                  int _key52;
                  SideQuest _val53;
                  _key52 = ip.ReadI32();
                  _val53 = new SideQuest();
                  _val53.Read(ip);
                  // Stores each record under the key read just before it, and a duplicate key
                  // throws from Add.
                  Records.Add(_key52, _val53);
                }
                ip.ReadMapEnd();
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
        TStruct struc = new TStruct("SideQuestTable");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A null or unset map writes no field; an empty one is written, so a reader gets
        // an empty map back.
        if (__isset.Records && Records != null) {
          field.Name = "Records";
          field.Type = TType.Map;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            // With keys 1 and 2 this writes count 2 followed by 1, its record, 2, its record.
            op.WriteMapBegin(new TMap(TType.I32, TType.Struct, Records.Count));
            foreach (int _iter54 in Records.Keys)
            {
              op.WriteI32(_iter54);
              Records[_iter54].Write(op);
            }
            op.WriteMapEnd();
          }
          op.WriteFieldEnd();
        }
        // Closes the struct whether or not the map field was included.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Single presence flag, false on construction.
    /// </summary>
    private struct Isset {
      public bool Records;
    }
  }

}
