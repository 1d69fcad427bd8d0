/*
 * Holds one record of eighteen optional values and moves it to and from a Thrift protocol. Each
 * property setter stores its value and raises the matching flag in the private Isset struct. Write
 * checks those flags, so only assigned fields are sent. Read fills fields through the same
 * setters, so every field it decodes is flagged as well. Field IDs tie the wire form to the
 * properties: 1 is ID, 2 to 13 are Item1 to Item12, 14 to 17 are the four integer lists, and 18 is
 * RewardCrystal. Read and Write must keep the same ID-to-type pairing, so a change to one side
 * needs the same change on the other.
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
  /// 套裝內容
  /// </summary>
  public class ClothCollection : TBase
  {
    /// <summary>
    /// 套裝ID
    /// </summary>
    public int ID
    {
      get
      {
        return _ID;
      }
      set
      {
        // The flag records that a value was assigned, not that it differs from the default.
        // Setting ID to 0 still marks it, so Write sends a zero.
        __isset.ID = true;
        this._ID = value;
      }
    }

    /// <summary>
    /// 子服飾ID
    /// </summary>
    public int Item1
    {
      get
      {
        return _Item1;
      }
      set
      {
        // The same set-then-flag pattern repeats for Item1 to Item12, each paired with a field ID
        // one higher than its number (Item1 is ID 2, Item12 is ID 13).
        __isset.Item1 = true;
        this._Item1 = value;
      }
    }

    /// <summary>
    /// 子服飾ID
    /// </summary>
    public int Item2
    {
      get
      {
        return _Item2;
      }
      set
      {
        __isset.Item2 = true;
        this._Item2 = value;
      }
    }

    /// <summary>
    /// 子服飾ID
    /// </summary>
    public int Item3
    {
      get
      {
        return _Item3;
      }
      set
      {
        __isset.Item3 = true;
        this._Item3 = value;
      }
    }

    /// <summary>
    /// 子服飾ID
    /// </summary>
    public int Item4
    {
      get
      {
        return _Item4;
      }
      set
      {
        __isset.Item4 = true;
        this._Item4 = value;
      }
    }

    /// <summary>
    /// 子服飾ID
    /// </summary>
    public int Item5
    {
      get
      {
        return _Item5;
      }
      set
      {
        __isset.Item5 = true;
        this._Item5 = value;
      }
    }

    /// <summary>
    /// 子服飾ID
    /// </summary>
    public int Item6
    {
      get
      {
        return _Item6;
      }
      set
      {
        __isset.Item6 = true;
        this._Item6 = value;
      }
    }

    /// <summary>
    /// 子服飾ID
    /// </summary>
    public int Item7
    {
      get
      {
        return _Item7;
      }
      set
      {
        __isset.Item7 = true;
        this._Item7 = value;
      }
    }

    /// <summary>
    /// 子服飾ID
    /// </summary>
    public int Item8
    {
      get
      {
        return _Item8;
      }
      set
      {
        __isset.Item8 = true;
        this._Item8 = value;
      }
    }

    /// <summary>
    /// 子服飾ID
    /// </summary>
    public int Item9
    {
      get
      {
        return _Item9;
      }
      set
      {
        __isset.Item9 = true;
        this._Item9 = value;
      }
    }

    /// <summary>
    /// 子服飾ID
    /// </summary>
    public int Item10
    {
      get
      {
        return _Item10;
      }
      set
      {
        __isset.Item10 = true;
        this._Item10 = value;
      }
    }

    /// <summary>
    /// 子服飾ID
    /// </summary>
    public int Item11
    {
      get
      {
        return _Item11;
      }
      set
      {
        __isset.Item11 = true;
        this._Item11 = value;
      }
    }

    /// <summary>
    /// 子服飾ID
    /// </summary>
    public int Item12
    {
      get
      {
        return _Item12;
      }
      set
      {
        __isset.Item12 = true;
        this._Item12 = value;
      }
    }

    /// <summary>
    /// 預覽模型1～4
    /// </summary>
    public List<int> PreviewSet1
    {
      get
      {
        return _PreviewSet1;
      }
      set
      {
        // Only the reference is stored. Later changes the caller makes to this list show up in the
        // next Write. Assigning null still raises the flag, but Write skips a null list.
        __isset.PreviewSet1 = true;
        this._PreviewSet1 = value;
      }
    }

    /// <summary>
    /// 預覽模型1～4
    /// </summary>
    public List<int> PreviewSet2
    {
      get
      {
        return _PreviewSet2;
      }
      set
      {
        __isset.PreviewSet2 = true;
        this._PreviewSet2 = value;
      }
    }

    /// <summary>
    /// 預覽模型1～4
    /// </summary>
    public List<int> PreviewSet3
    {
      get
      {
        return _PreviewSet3;
      }
      set
      {
        __isset.PreviewSet3 = true;
        this._PreviewSet3 = value;
      }
    }

    /// <summary>
    /// 預覽模型1～4
    /// </summary>
    public List<int> PreviewSet4
    {
      get
      {
        return _PreviewSet4;
      }
      set
      {
        __isset.PreviewSet4 = true;
        this._PreviewSet4 = value;
      }
    }

    /// <summary>
    /// 收集獎勵鑽數量：靜態旳奇盒1個，模糊的奇盒3個，刺青人物的奇盒6個
    /// </summary>
    public int RewardCrystal
    {
      get
      {
        return _RewardCrystal;
      }
      set
      {
        __isset.RewardCrystal = true;
        this._RewardCrystal = value;
      }
    }

    /// <summary>
    /// Decodes fields until the Stop marker, dispatching on field ID. A field missing from the
    /// input keeps whatever value and flag the instance already had, so reading into a reused
    /// object can mix old and new data.
    /// </summary>
    public void Read (TProtocol ip)
    {
      // Paired with the decrement in the finally block, so the protocol's depth counter is
      // restored even if a read throws partway through.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          // Each pass consumes one field header. The loop ends only at the Stop marker, which
          // Write emits last.
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          // The numeric ID, not the field name, selects the target property, so renaming a
          // property does not change the wire format but renumbering does.
          switch (field.ID)
          {
            case 1:
              // The wire type must match before reading. For example, a field 1 that arrives as a
              // string is skipped, and ID keeps its earlier value and flag.
              if (field.Type == TType.I32) {
                ID = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                Item1 = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32) {
                Item2 = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32) {
                Item3 = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I32) {
                Item4 = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I32) {
                Item5 = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.I32) {
                Item6 = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == TType.I32) {
                Item7 = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 9:
              if (field.Type == TType.I32) {
                Item8 = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 10:
              if (field.Type == TType.I32) {
                Item9 = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 11:
              if (field.Type == TType.I32) {
                Item10 = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 12:
              if (field.Type == TType.I32) {
                Item11 = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 13:
              if (field.Type == TType.I32) {
                Item12 = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 14:
              if (field.Type == TType.List) {
                {
                  // A fresh list replaces any earlier one rather than being appended to. If field
                  // 14 appears twice, only the last occurrence survives.
                  PreviewSet1 = new List<int>();
                  TList _list6 = ip.ReadListBegin();
                  // The element count comes from the list header. A header with count 3 makes the
                  // loop read exactly three 32-bit integers, and a count of 0 leaves an empty list
                  // that is still flagged.
                  for( int _i7 = 0; _i7 < _list6.Count; ++_i7)
                  {
                    int _elem8;
                    _elem8 = ip.ReadI32();
                    PreviewSet1.Add(_elem8);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 15:
              if (field.Type == TType.List) {
                {
                  PreviewSet2 = new List<int>();
                  TList _list9 = ip.ReadListBegin();
                  for( int _i10 = 0; _i10 < _list9.Count; ++_i10)
                  {
                    int _elem11;
                    _elem11 = ip.ReadI32();
                    PreviewSet2.Add(_elem11);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 16:
              if (field.Type == TType.List) {
                {
                  PreviewSet3 = new List<int>();
                  TList _list12 = ip.ReadListBegin();
                  for( int _i13 = 0; _i13 < _list12.Count; ++_i13)
                  {
                    int _elem14;
                    _elem14 = ip.ReadI32();
                    PreviewSet3.Add(_elem14);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 17:
              if (field.Type == TType.List) {
                {
                  PreviewSet4 = new List<int>();
                  TList _list15 = ip.ReadListBegin();
                  for( int _i16 = 0; _i16 < _list15.Count; ++_i16)
                  {
                    int _elem17;
                    _elem17 = ip.ReadI32();
                    PreviewSet4.Add(_elem17);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 18:
              if (field.Type == TType.I32) {
                RewardCrystal = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs are skipped with their full payload, so input carrying extra fields from
            // a wider schema still decodes the known ones.
            default: 
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // Called after every field, including skipped ones, to keep the protocol's field framing
          // balanced.
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      }
      finally
      {
        ip.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Emits the flagged fields in ascending ID order, then a Stop marker, inside a struct frame.
    /// The recursion depth is restored in finally, just as in Read.
    /// </summary>
    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("ClothCollection");
        op.WriteStructBegin(struc);
        // One TField instance is reused. Each block overwrites its name, type and ID before
        // WriteFieldBegin, so every block must set all three.
        TField field = new TField();
        // Integer fields depend only on their flag. An unassigned field is left out entirely,
        // which Read then sees as absent.
        if (__isset.ID) {
          field.Name = "ID";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ID);
          op.WriteFieldEnd();
        }
        if (__isset.Item1) {
          field.Name = "Item1";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(Item1);
          op.WriteFieldEnd();
        }
        if (__isset.Item2) {
          field.Name = "Item2";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(Item2);
          op.WriteFieldEnd();
        }
        if (__isset.Item3) {
          field.Name = "Item3";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32(Item3);
          op.WriteFieldEnd();
        }
        if (__isset.Item4) {
          field.Name = "Item4";
          field.Type = TType.I32;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI32(Item4);
          op.WriteFieldEnd();
        }
        if (__isset.Item5) {
          field.Name = "Item5";
          field.Type = TType.I32;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteI32(Item5);
          op.WriteFieldEnd();
        }
        if (__isset.Item6) {
          field.Name = "Item6";
          field.Type = TType.I32;
          field.ID = 7;
          op.WriteFieldBegin(field);
          op.WriteI32(Item6);
          op.WriteFieldEnd();
        }
        if (__isset.Item7) {
          field.Name = "Item7";
          field.Type = TType.I32;
          field.ID = 8;
          op.WriteFieldBegin(field);
          op.WriteI32(Item7);
          op.WriteFieldEnd();
        }
        if (__isset.Item8) {
          field.Name = "Item8";
          field.Type = TType.I32;
          field.ID = 9;
          op.WriteFieldBegin(field);
          op.WriteI32(Item8);
          op.WriteFieldEnd();
        }
        if (__isset.Item9) {
          field.Name = "Item9";
          field.Type = TType.I32;
          field.ID = 10;
          op.WriteFieldBegin(field);
          op.WriteI32(Item9);
          op.WriteFieldEnd();
        }
        if (__isset.Item10) {
          field.Name = "Item10";
          field.Type = TType.I32;
          field.ID = 11;
          op.WriteFieldBegin(field);
          op.WriteI32(Item10);
          op.WriteFieldEnd();
        }
        if (__isset.Item11) {
          field.Name = "Item11";
          field.Type = TType.I32;
          field.ID = 12;
          op.WriteFieldBegin(field);
          op.WriteI32(Item11);
          op.WriteFieldEnd();
        }
        if (__isset.Item12) {
          field.Name = "Item12";
          field.Type = TType.I32;
          field.ID = 13;
          op.WriteFieldBegin(field);
          op.WriteI32(Item12);
          op.WriteFieldEnd();
        }
        // A list is written only when it is non-null, flagged and non-empty. An empty list is
        // omitted, so a fresh reader leaves PreviewSet1 null instead of empty, and the flag stays
        // false.
        if (PreviewSet1 != null && __isset.PreviewSet1 && PreviewSet1.Count != 0) {
          field.Name = "PreviewSet1";
          field.Type = TType.List;
          field.ID = 14;
          op.WriteFieldBegin(field);
          {
            // The header count is taken from the live list. For example, [7, 9] writes an I32 list
            // header with count 2, followed by 7 and 9.
            op.WriteListBegin(new TList(TType.I32, PreviewSet1.Count));
            foreach (int _iter18 in PreviewSet1)
            {
              op.WriteI32(_iter18);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (PreviewSet2 != null && __isset.PreviewSet2 && PreviewSet2.Count != 0) {
          field.Name = "PreviewSet2";
          field.Type = TType.List;
          field.ID = 15;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.I32, PreviewSet2.Count));
            foreach (int _iter19 in PreviewSet2)
            {
              op.WriteI32(_iter19);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (PreviewSet3 != null && __isset.PreviewSet3 && PreviewSet3.Count != 0) {
          field.Name = "PreviewSet3";
          field.Type = TType.List;
          field.ID = 16;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.I32, PreviewSet3.Count));
            foreach (int _iter20 in PreviewSet3)
            {
              op.WriteI32(_iter20);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (PreviewSet4 != null && __isset.PreviewSet4 && PreviewSet4.Count != 0) {
          field.Name = "PreviewSet4";
          field.Type = TType.List;
          field.ID = 17;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.I32, PreviewSet4.Count));
            foreach (int _iter21 in PreviewSet4)
            {
              op.WriteI32(_iter21);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (__isset.RewardCrystal) {
          field.Name = "RewardCrystal";
          field.Type = TType.I32;
          field.ID = 18;
          op.WriteFieldBegin(field);
          op.WriteI32(RewardCrystal);
          op.WriteFieldEnd();
        }
        // Terminates the field sequence. Read's loop depends on this marker to stop.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Backing fields start at 0 or null. Only the flags tell whether a zero or null was assigned
    /// or is just the default.
    /// </summary>
    private int _ID;
    private int _Item1;
    private int _Item2;
    private int _Item3;
    private int _Item4;
    private int _Item5;
    private int _Item6;
    private int _Item7;
    private int _Item8;
    private int _Item9;
    private int _Item10;
    private int _Item11;
    private int _Item12;
    private List<int> _PreviewSet1;
    private List<int> _PreviewSet2;
    private List<int> _PreviewSet3;
    private List<int> _PreviewSet4;
    private int _RewardCrystal;
    /// <summary>
    /// Leaves every flag false, so a Write straight after construction sends an empty struct.
    /// </summary>
    public ClothCollection() {
    }
    /// <summary>
    /// <seealso cref="Isset"/> for each field.
    /// </summary>
    private Isset __isset;
    /// <summary>
    /// One bool per property, raised only by that property's setter.
    /// </summary>
    private struct Isset {
      public bool ID;
      public bool Item1;
      public bool Item2;
      public bool Item3;
      public bool Item4;
      public bool Item5;
      public bool Item6;
      public bool Item7;
      public bool Item8;
      public bool Item9;
      public bool Item10;
      public bool Item11;
      public bool Item12;
      public bool PreviewSet1;
      public bool PreviewSet2;
      public bool PreviewSet3;
      public bool PreviewSet4;
      public bool RewardCrystal;
    }
  }

}
