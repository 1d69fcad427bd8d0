/*
 * Serializes an acknowledgement with a result code (field 1), a list of money-change entries
 * (field 2), a list of integers (field 3) and a list of outfit-change entries (field 4). Each
 * setter records presence. Write emits the recorded, non-null fields in ID order and then the stop
 * marker. Read dispatches on ID and wire type, builds each list anew, and lets struct elements
 * decode themselves from the same protocol. The two struct lists are handled the same way, while
 * the integer list is read and written as bare I32 values.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class OutfitBeautyReplaceAck : AckBase, TBase
  {
    private OutfitBeautyReplaceResult _Result;
    private List<AvatarMoneyChangeBase> _MoneyChangeList;
    private List<int> _NewBoughtList;
    private List<OutfitChangeBase> _OutfitChangeList;

    public OutfitBeautyReplaceResult Result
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

    public List<AvatarMoneyChangeBase> MoneyChangeList
    {
      get
      {
        return _MoneyChangeList;
      }
      set
      {
        __isset.MoneyChangeList = true;
        this._MoneyChangeList = value;
      }
    }

    public List<int> NewBoughtList
    {
      get
      {
        return _NewBoughtList;
      }
      set
      {
        __isset.NewBoughtList = true;
        this._NewBoughtList = value;
      }
    }

    public List<OutfitChangeBase> OutfitChangeList
    {
      get
      {
        return _OutfitChangeList;
      }
      set
      {
        __isset.OutfitChangeList = true;
        this._OutfitChangeList = value;
      }
    }

    /// <summary>
    /// Flags mark which properties were assigned, and only flagged fields are written. The three
    /// list flags are set even when a null list is assigned, but Write also requires the list to be
    /// non-null.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool MoneyChangeList;
      public bool NewBoughtList;
      public bool OutfitChangeList;
    }

    public void Read(TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop)
          {
            break;
          }
          // Fields may arrive in any order. Each case checks that the wire type is List before
          // decoding, and any other type under the same ID is skipped whole.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                // The cast accepts any 32-bit value, with no check against the enum's members.
                Result = (OutfitBeautyReplaceResult)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List)
              {
                {
                  // A new list is allocated for each occurrence of field 2, replacing the previous
                  // list rather than appending to it.
                  MoneyChangeList = new List<AvatarMoneyChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // The loop runs exactly the header's count. Each new AvatarMoneyChangeBase reads
                  // its own nested struct, which advances the stream past it.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    AvatarMoneyChangeBase _elem1 = new AvatarMoneyChangeBase();
                    _elem1.Read(ip);
                    MoneyChangeList.Add(_elem1);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.List)
              {
                {
                  // This list holds plain 32-bit integers read one after another, with no nested
                  // struct per element.
                  NewBoughtList = new List<int>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    // The element type declared in the list header is not checked here. The values
                    // are read as I32 regardless.
                    int _elem2 = ip.ReadI32();
                    NewBoughtList.Add(_elem2);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.List)
              {
                {
                  // A repeated field 4 leaves only the elements of its last occurrence.
                  OutfitChangeList = new List<OutfitChangeBase>();
                  TList _list3 = ip.ReadListBegin();
                  for (int _i3 = 0; _i3 < _list3.Count; ++_i3)
                  {
                    OutfitChangeBase _elem3 = new OutfitChangeBase();
                    _elem3.Read(ip);
                    OutfitChangeList.Add(_elem3);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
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
        TStruct struc = new TStruct("OutfitBeautyReplaceAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // An empty but assigned list is still sent, as a header with count 0.
        if (MoneyChangeList != null && __isset.MoneyChangeList)
        {
          field.Name = "MoneyChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // For example, two money changes produce a header of (Struct, 2) followed by two
            // nested structs, each written by its own Write.
            op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
            foreach (AvatarMoneyChangeBase _iter4 in MoneyChangeList)
            {
              _iter4.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (NewBoughtList != null && __isset.NewBoughtList)
        {
          field.Name = "NewBoughtList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            // Declared as I32 elements, so three values produce a header of (I32, 3) and then
            // three integers, matching the reader's ReadI32 loop.
            op.WriteListBegin(new TList(TType.I32, NewBoughtList.Count));
            foreach (int _iter5 in NewBoughtList)
            {
              op.WriteI32(_iter5);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Uses the same null-and-flag rule as field 2. This field is written last, before the stop
        // marker.
        if (OutfitChangeList != null && __isset.OutfitChangeList)
        {
          field.Name = "OutfitChangeList";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, OutfitChangeList.Count));
            foreach (OutfitChangeBase _iter6 in OutfitChangeList)
            {
              _iter6.Write(op);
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
