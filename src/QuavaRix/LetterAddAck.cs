/*
 * An acknowledgement for adding a letter, carrying a LetterResult code, lists of BingoChangeBase,
 * LetterChangeBase and MainQuestChangeBase entries, and a nested LetterPaperInfo, as Thrift fields
 * 1 to 5. Every setter flags its field as present, and Write emits flagged fields in id order,
 * dropping reference fields that are flagged but null. Read loops until Stop, dispatching on field
 * id and wire type, so fields may come in any order. Unknown ids are skipped, and a field with the
 * wrong type is skipped and left unset. Each list and the nested struct are built fresh and filled
 * through the element type's own Read.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class LetterAddAck : AckBase, TBase
  {
    private LetterResult _Result;
    private List<BingoChangeBase> _BingoChangeList;
    private List<LetterChangeBase> _LetterChangeList;
    private LetterPaperInfo _LetterPaperInfo;
    private List<MainQuestChangeBase> _MainQuestChangeList;

    public LetterResult Result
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

    public List<BingoChangeBase> BingoChangeList
    {
      get
      {
        return _BingoChangeList;
      }
      set
      {
        __isset.BingoChangeList = true;
        this._BingoChangeList = value;
      }
    }

    public List<LetterChangeBase> LetterChangeList
    {
      get
      {
        return _LetterChangeList;
      }
      set
      {
        __isset.LetterChangeList = true;
        this._LetterChangeList = value;
      }
    }

    public LetterPaperInfo LetterPaperInfo
    {
      get
      {
        return _LetterPaperInfo;
      }
      set
      {
        __isset.LetterPaperInfo = true;
        this._LetterPaperInfo = value;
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
    /// There is one flag per field and all start false, so a newly constructed ack writes nothing
    /// but a Stop marker until properties are assigned.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool BingoChangeList;
      public bool LetterChangeList;
      public bool LetterPaperInfo;
      public bool MainQuestChangeList;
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
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                // Cast without a range check, so an unknown result code survives as its numeric
                // value.
                Result = (LetterResult)ip.ReadI32();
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
                  // The list is created and flagged before its elements are read, and a repeated
                  // field 2 replaces the earlier list rather than extending it.
                  BingoChangeList = new List<BingoChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // Runs once per element the header announces; with a count of 0 the result is an
                  // empty list that is still flagged as present.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    BingoChangeBase _elem1 = new BingoChangeBase();
                    _elem1.Read(ip);
                    BingoChangeList.Add(_elem1);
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
                  LetterChangeList = new List<LetterChangeBase>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    LetterChangeBase _elem2 = new LetterChangeBase();
                    _elem2.Read(ip);
                    LetterChangeList.Add(_elem2);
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
                // A new LetterPaperInfo replaces any earlier instance and is flagged before its
                // own Read consumes the nested fields.
                LetterPaperInfo = new LetterPaperInfo();
                LetterPaperInfo.Read(ip);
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
                  // Field 5 follows the same list pattern, using its own variables so it stays
                  // independent of fields 2 and 3.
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
          // Closes each field whether it was read or skipped, keeping the protocol in step for the
          // next ReadFieldBegin.
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      }
      finally
      {
        // Runs even if a nested Read throws, so the depth count does not carry over into the next
        // message.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("LetterAddAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Result is a value type, so only its flag decides whether field 1 is sent.
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        if (BingoChangeList != null && __isset.BingoChangeList)
        {
          field.Name = "BingoChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header declares Struct elements and the current count, and the reader relies on
            // that count to know how many nested structs follow.
            op.WriteListBegin(new TList(TType.Struct, BingoChangeList.Count));
            foreach (BingoChangeBase _iter4 in BingoChangeList)
            {
              _iter4.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (LetterChangeList != null && __isset.LetterChangeList)
        {
          field.Name = "LetterChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, LetterChangeList.Count));
            foreach (LetterChangeBase _iter5 in LetterChangeList)
            {
              _iter5.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The nested paper info is written as a struct field between the list fields, keeping ids
        // in ascending order.
        if (LetterPaperInfo != null && __isset.LetterPaperInfo)
        {
          field.Name = "LetterPaperInfo";
          field.Type = TType.Struct;
          field.ID = 4;
          op.WriteFieldBegin(field);
          LetterPaperInfo.Write(op);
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
        // The Stop marker is always written, even when no field is flagged, so Read on the other
        // side ends its loop.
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
