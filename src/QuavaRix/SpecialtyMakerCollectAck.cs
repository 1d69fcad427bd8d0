/*
 * Carries a SpecialtyResult code and five lists of change records (avatar level, silo, barn,
 * ticket and specialty maker), serialised as Thrift fields 1 to 6. Each setter raises a flag in
 * Isset. Read assigns through those setters, building each list from the element count in its
 * header and decoding every element with that element type's own Read. Write sends the result and
 * each non-null flagged list in ID order. Any field may be absent, so code using a decoded
 * instance should expect null lists.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class SpecialtyMakerCollectAck : AckBase, TBase
  {
    /// <summary>
    /// Result is an enum sent as I32, and it is written only when assigned.
    /// </summary>
    private SpecialtyResult _Result;
    /// <summary>
    /// The five lists start null and stay null unless assigned or read from the stream.
    /// </summary>
    private List<AvatarLevelChangeBase> _LevelChangeList;
    private List<SiloChangeBase> _SiloChangeList;
    private List<BarnChangeBase> _BarnChangeList;
    private List<TicketChangeBase> _TicketChangeList;
    private List<SpecialtyMakerChangeBase> _SpecialtyMakerChangeList;

    public SpecialtyResult Result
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

    public List<AvatarLevelChangeBase> LevelChangeList
    {
      get
      {
        return _LevelChangeList;
      }
      set
      {
        __isset.LevelChangeList = true;
        this._LevelChangeList = value;
      }
    }

    public List<SiloChangeBase> SiloChangeList
    {
      get
      {
        return _SiloChangeList;
      }
      set
      {
        __isset.SiloChangeList = true;
        this._SiloChangeList = value;
      }
    }

    public List<BarnChangeBase> BarnChangeList
    {
      get
      {
        return _BarnChangeList;
      }
      set
      {
        __isset.BarnChangeList = true;
        this._BarnChangeList = value;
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

    public List<SpecialtyMakerChangeBase> SpecialtyMakerChangeList
    {
      get
      {
        return _SpecialtyMakerChangeList;
      }
      set
      {
        __isset.SpecialtyMakerChangeList = true;
        this._SpecialtyMakerChangeList = value;
      }
    }

    private Isset __isset;
    /// <summary>
    /// There is one presence flag per property. Read sets them only through the setters and never
    /// clears them.
    /// </summary>
    private struct Isset
    {
      public bool Result;
      public bool LevelChangeList;
      public bool SiloChangeList;
      public bool BarnChangeList;
      public bool TicketChangeList;
      public bool SpecialtyMakerChangeList;
    }

    public void Read(TProtocol ip)
    {
      // The depth increment is undone in finally, even when an element read throws partway through
      // a list.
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
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                // The cast to SpecialtyResult accepts any int, even one with no named member.
                Result = (SpecialtyResult)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              // A field 2 that is not a list is skipped whole, and LevelChangeList keeps its prior
              // value.
              if (field.Type == TType.List)
              {
                {
                  // A new list is created for each occurrence of field 2, replacing rather than
                  // extending any earlier list.
                  LevelChangeList = new List<AvatarLevelChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // Reads exactly Count elements. With Count 3, three AvatarLevelChangeBase
                  // objects are created and each is filled by its own Read, then ReadListEnd
                  // closes the list.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    AvatarLevelChangeBase _elem1 = new AvatarLevelChangeBase();
                    _elem1.Read(ip);
                    LevelChangeList.Add(_elem1);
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
              // The silo, barn, ticket and specialty maker lists (fields 3 to 6) follow the same
              // pattern as field 2, each with its own element type and list counter.
              if (field.Type == TType.List)
              {
                {
                  SiloChangeList = new List<SiloChangeBase>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    SiloChangeBase _elem2 = new SiloChangeBase();
                    _elem2.Read(ip);
                    SiloChangeList.Add(_elem2);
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
                  BarnChangeList = new List<BarnChangeBase>();
                  TList _list3 = ip.ReadListBegin();
                  for (int _i3 = 0; _i3 < _list3.Count; ++_i3)
                  {
                    BarnChangeBase _elem3 = new BarnChangeBase();
                    _elem3.Read(ip);
                    BarnChangeList.Add(_elem3);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.List)
              {
                {
                  TicketChangeList = new List<TicketChangeBase>();
                  TList _list4 = ip.ReadListBegin();
                  for (int _i4 = 0; _i4 < _list4.Count; ++_i4)
                  {
                    TicketChangeBase _elem4 = new TicketChangeBase();
                    _elem4.Read(ip);
                    TicketChangeList.Add(_elem4);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.List)
              {
                {
                  // An empty list header still gives a non-null empty list, marked as present.
                  SpecialtyMakerChangeList = new List<SpecialtyMakerChangeBase>();
                  TList _list5 = ip.ReadListBegin();
                  for (int _i5 = 0; _i5 < _list5.Count; ++_i5)
                  {
                    SpecialtyMakerChangeBase _elem5 = new SpecialtyMakerChangeBase();
                    _elem5.Read(ip);
                    SpecialtyMakerChangeList.Add(_elem5);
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
              // Any ID outside 1 to 6 is skipped, so extra fields from a sender are ignored.
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          ip.ReadFieldEnd();
        }
        // ReadStructEnd runs only after the Stop marker, once all six fields and any unknown ones
        // have been consumed.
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
        TStruct struc = new TStruct("SpecialtyMakerCollectAck");
        op.WriteStructBegin(struc);
        // The single TField is refilled with Name, Type and ID before every WriteFieldBegin.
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
        // A list is written only when it is both non-null and flagged. Assigning null sets the
        // flag but still omits the field.
        if (LevelChangeList != null && __isset.LevelChangeList)
        {
          field.Name = "LevelChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header records element type Struct and the Count at this moment, and the foreach
            // then writes the elements. The list must not change while it is written, or the count
            // and the elements sent would disagree.
            op.WriteListBegin(new TList(TType.Struct, LevelChangeList.Count));
            foreach (AvatarLevelChangeBase _iter6 in LevelChangeList)
            {
              _iter6.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The remaining lists repeat this header-then-elements sequence under their own field IDs
        // 3, 4, 5 and 6.
        if (SiloChangeList != null && __isset.SiloChangeList)
        {
          field.Name = "SiloChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, SiloChangeList.Count));
            foreach (SiloChangeBase _iter7 in SiloChangeList)
            {
              _iter7.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (BarnChangeList != null && __isset.BarnChangeList)
        {
          field.Name = "BarnChangeList";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, BarnChangeList.Count));
            foreach (BarnChangeBase _iter8 in BarnChangeList)
            {
              _iter8.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (TicketChangeList != null && __isset.TicketChangeList)
        {
          field.Name = "TicketChangeList";
          field.Type = TType.List;
          field.ID = 5;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, TicketChangeList.Count));
            foreach (TicketChangeBase _iter9 in TicketChangeList)
            {
              _iter9.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // An empty but flagged list is still sent, as a header with count 0 and no elements.
        if (SpecialtyMakerChangeList != null && __isset.SpecialtyMakerChangeList)
        {
          field.Name = "SpecialtyMakerChangeList";
          field.Type = TType.List;
          field.ID = 6;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, SpecialtyMakerChangeList.Count));
            foreach (SpecialtyMakerChangeBase _iter10 in SpecialtyMakerChangeList)
            {
              _iter10.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The stop marker is written after the last list whether or not any field was present.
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
