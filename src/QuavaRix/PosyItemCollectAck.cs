/*
 * Carries a result code and four lists of change records through a Thrift protocol as fields 1 to
 * 5. The lists hold PosyChangeBase, FameChangeBase, TicketChangeBase and AvatarMoneyChangeBase
 * elements, one type each. Setters flag fields in Isset, and Read assigns through them, so decoded
 * fields are flagged. Write emits the result code whenever flagged, and each list only when it is
 * non-null, flagged and non-empty. A list is written as a header with element type Struct and a
 * count, followed by its elements one by one through their own Write. Read mirrors this by
 * building a new list per field and reading each element into a fresh instance.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class PosyItemCollectAck : AckBase, TBase
  {
    private PosyResult _Result;
    private List<PosyChangeBase> _PosyChangeList;
    private List<FameChangeBase> _FameChangeList;
    private List<TicketChangeBase> _TicketChangeList;
    private List<AvatarMoneyChangeBase> _MoneyChangeList;

    public PosyResult Result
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

    public List<PosyChangeBase> PosyChangeList
    {
      get
      {
        return _PosyChangeList;
      }
      set
      {
        __isset.PosyChangeList = true;
        this._PosyChangeList = value;
      }
    }

    public List<FameChangeBase> FameChangeList
    {
      get
      {
        return _FameChangeList;
      }
      set
      {
        __isset.FameChangeList = true;
        this._FameChangeList = value;
      }
    }

    public List<TicketChangeBase> TicketChangeList
    {
      get
      {
        return _TicketChangeList;
      }
      set
      {
        __isset.TicketChangeList = true;
        this._TicketChangeList = value;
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


    /// <summary>
    /// The flags default to false, so a newly constructed ack that is written at once sends only
    /// the stop marker.
    /// </summary>
    private Isset __isset;
    [Serializable]
    private struct Isset {
      public bool Result;
      public bool PosyChangeList;
      public bool FameChangeList;
      public bool TicketChangeList;
      public bool MoneyChangeList;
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
                // The integer is cast straight to PosyResult, so any value read, including one
                // that matches no named member, is stored as is.
                Result = (PosyResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // Each list field read replaces the previous list with a new one, so if ID 2
                  // appears twice in one stream only the last list survives.
                  PosyChangeList = new List<PosyChangeBase>();
                  TList _list7 = ip.ReadListBegin();
                  // The count from the list header drives the loop. A header count of 0 yields an
                  // empty but non-null list, unlike an omitted field, which leaves the property
                  // null.
                  for( int _i8 = 0; _i8 < _list7.Count; ++_i8)
                  {
                    // Each element is a new instance that consumes its own nested struct from the
                    // stream before the next element begins.
                    PosyChangeBase _elem9 = new PosyChangeBase();
                    _elem9.Read(ip);
                    PosyChangeList.Add(_elem9);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.List) {
                {
                  FameChangeList = new List<FameChangeBase>();
                  TList _list10 = ip.ReadListBegin();
                  for( int _i11 = 0; _i11 < _list10.Count; ++_i11)
                  {
                    FameChangeBase _elem12 = new FameChangeBase();
                    _elem12.Read(ip);
                    FameChangeList.Add(_elem12);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.List) {
                {
                  TicketChangeList = new List<TicketChangeBase>();
                  TList _list13 = ip.ReadListBegin();
                  for( int _i14 = 0; _i14 < _list13.Count; ++_i14)
                  {
                    TicketChangeBase _elem15 = new TicketChangeBase();
                    _elem15.Read(ip);
                    TicketChangeList.Add(_elem15);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.List) {
                {
                  MoneyChangeList = new List<AvatarMoneyChangeBase>();
                  TList _list16 = ip.ReadListBegin();
                  for( int _i17 = 0; _i17 < _list16.Count; ++_i17)
                  {
                    AvatarMoneyChangeBase _elem18 = new AvatarMoneyChangeBase();
                    _elem18.Read(ip);
                    MoneyChangeList.Add(_elem18);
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
        // The decrement in finally keeps the depth count balanced when an element's Read throws
        // partway through a list.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("PosyItemCollectAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Result is written whenever flagged, so an assigned zero value still produces field 1.
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // The enum is sent as its underlying integer, the same form Read casts back from.
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // All three conditions must hold, and an empty list is dropped, so the receiver leaves
        // that property null. For example, an ack with three PosyChangeBase entries and an empty
        // FameChangeList sends field 2 with count 3 and no field 3.
        if (PosyChangeList != null && __isset.PosyChangeList && PosyChangeList.Count != 0) {
          field.Name = "PosyChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header declares element type Struct and the current count; the reader loops on
            // that count, so the foreach must write the same number of elements.
            op.WriteListBegin(new TList(TType.Struct, PosyChangeList.Count));
            foreach (PosyChangeBase _iter19 in PosyChangeList)
            {
              _iter19.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (FameChangeList != null && __isset.FameChangeList && FameChangeList.Count != 0) {
          field.Name = "FameChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, FameChangeList.Count));
            foreach (FameChangeBase _iter20 in FameChangeList)
            {
              _iter20.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (TicketChangeList != null && __isset.TicketChangeList && TicketChangeList.Count != 0) {
          field.Name = "TicketChangeList";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, TicketChangeList.Count));
            foreach (TicketChangeBase _iter21 in TicketChangeList)
            {
              _iter21.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (MoneyChangeList != null && __isset.MoneyChangeList && MoneyChangeList.Count != 0) {
          field.Name = "MoneyChangeList";
          field.Type = TType.List;
          field.ID = 5;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
            foreach (AvatarMoneyChangeBase _iter22 in MoneyChangeList)
            {
              _iter22.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Written after every list that is present, so the reader's loop terminates; fields absent
        // here simply keep the reader's defaults.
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
