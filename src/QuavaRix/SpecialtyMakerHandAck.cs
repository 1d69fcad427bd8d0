/*
 * Holds a result code plus up to four optional payloads (money changes, specialty maker changes,
 * hand info and main quest changes) and converts them to and from a Thrift TProtocol. Every
 * property setter raises its own flag in __isset, and Write checks those flags to decide which
 * fields to emit; reference fields must also be non-null. Read walks the incoming fields until the
 * Stop marker. It builds fresh lists and nested structs by calling their own Read on the same
 * protocol, and it stores them through the setters so the flags reflect what arrived.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class SpecialtyMakerHandAck : AckBase, TBase
  {
    private SpecialtyResult _Result;
    private List<AvatarMoneyChangeBase> _MoneyChangeList;
    private List<SpecialtyMakerChangeBase> _SpecialtyMakerChangeList;
    private AvatarSpecialtyMakerHandInfo _HandInfo;
    private List<MainQuestChangeBase> _MainQuestChangeList;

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

    public AvatarSpecialtyMakerHandInfo HandInfo
    {
      get
      {
        return _HandInfo;
      }
      set
      {
        __isset.HandInfo = true;
        this._HandInfo = value;
      }
    }

    public List<MainQuestChangeBase> MainQuestChangeList
    {
      get
      {
        return _MainQuestChangeList;
      }
      set
      {
        __isset.MainQuestChangeList = true;
        this._MainQuestChangeList = value;
      }
    }

    /// <summary>
    /// There is one flag per property, and only the setters raise it. Nothing here clears a flag,
    /// so once a field is assigned it stays present for Write even after being replaced.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool MoneyChangeList;
      public bool SpecialtyMakerChangeList;
      public bool HandInfo;
      public bool MainQuestChangeList;
    }

    public void Read(TProtocol ip)
    {
      // The depth is raised before any reading and lowered in the finally block. Nested structs
      // read further down therefore count toward the protocol's depth limit, and the counter is
      // restored even when a read throws.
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
          // Unknown IDs fall to the default branch and are skipped, so a message carrying extra
          // fields still decodes. If an ID repeats, the later occurrence replaces the earlier
          // value.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                // The raw int is cast straight to the enum, so a number with no matching
                // SpecialtyResult member is kept as is rather than rejected.
                Result = (SpecialtyResult)ip.ReadI32();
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
                  // A new list is created each time field 2 arrives, discarding any earlier
                  // contents. The count comes from the list header, and a count of 0 yields an
                  // empty list that is still marked present.
                  MoneyChangeList = new List<AvatarMoneyChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    // Each element is a fresh object that reads its own struct body from the same
                    // protocol, which moves the stream on to the next element.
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
                  SpecialtyMakerChangeList = new List<SpecialtyMakerChangeBase>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    SpecialtyMakerChangeBase _elem2 = new SpecialtyMakerChangeBase();
                    _elem2.Read(ip);
                    SpecialtyMakerChangeList.Add(_elem2);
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
              if (field.Type == TType.Struct)
              {
                // The nested struct is allocated first so its Read fills it in place; the setter
                // has already marked HandInfo present at this point.
                HandInfo = new AvatarSpecialtyMakerHandInfo();
                HandInfo.Read(ip);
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
                  MainQuestChangeList = new List<MainQuestChangeBase>();
                  TList _list3 = ip.ReadListBegin();
                  for (int _i3 = 0; _i3 < _list3.Count; ++_i3)
                  {
                    MainQuestChangeBase _elem3 = new MainQuestChangeBase();
                    _elem3.Read(ip);
                    MainQuestChangeList.Add(_elem3);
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
        TStruct struc = new TStruct("SpecialtyMakerHandAck");
        op.WriteStructBegin(struc);
        // One TField instance is reused: its name, type and ID are overwritten before each
        // WriteFieldBegin. Fields go out in ascending ID order.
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
        // Assigning null still raises the flag through the setter, so the null check keeps Write
        // from dereferencing the list; such a field is simply omitted.
        if (MoneyChangeList != null && __isset.MoneyChangeList)
        {
          field.Name = "MoneyChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header declares Struct elements and the current count. For example, three money
            // changes give a header of (Struct, 3) followed by three struct bodies.
            op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
            foreach (AvatarMoneyChangeBase _iter4 in MoneyChangeList)
            {
              _iter4.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (SpecialtyMakerChangeList != null && __isset.SpecialtyMakerChangeList)
        {
          field.Name = "SpecialtyMakerChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, SpecialtyMakerChangeList.Count));
            foreach (SpecialtyMakerChangeBase _iter5 in SpecialtyMakerChangeList)
            {
              _iter5.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (HandInfo != null && __isset.HandInfo)
        {
          field.Name = "HandInfo";
          field.Type = TType.Struct;
          field.ID = 4;
          op.WriteFieldBegin(field);
          HandInfo.Write(op);
          op.WriteFieldEnd();
        }
        if (MainQuestChangeList != null && __isset.MainQuestChangeList)
        {
          field.Name = "MainQuestChangeList";
          field.Type = TType.List;
          field.ID = 5;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MainQuestChangeList.Count));
            foreach (MainQuestChangeBase _iter6 in MainQuestChangeList)
            {
              _iter6.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The Stop marker ends the field sequence, and Read depends on it to leave its loop.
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
