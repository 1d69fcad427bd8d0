/*
 * Carries a RanchResult value together with three lists of change entries (ranch, main quest, side
 * quest) through a Thrift protocol. The result is an enum at field 1, and the lists sit at fields
 * 2, 3 and 4. Each list is read and written element by element, and every element is handed to its
 * own type's Read or Write. Write includes a field only when its setter has run and, for lists,
 * only when the list is non-null.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  /// <summary>
  /// Field IDs here differ from RanchCompleteNowAck, where MoneyChangeList takes 3 and pushes the
  /// quest lists to 4 and 5. Data written by one class therefore does not line up with the other's
  /// fields.
  /// </summary>
  public class RanchCompleteAck : AckBase, TBase
  {
    private RanchResult _Result;
    private List<RanchChangeBase> _RanchChangeList;
    private List<MainQuestChangeBase> _MainQuestChangeList;
    private List<SideQuestChangeBase> _SideQuestChangeList;

    public RanchResult Result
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

    public List<RanchChangeBase> RanchChangeList
    {
      get
      {
        return _RanchChangeList;
      }
      set
      {
        __isset.RanchChangeList = true;
        this._RanchChangeList = value;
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

    public List<SideQuestChangeBase> SideQuestChangeList
    {
      get
      {
        return _SideQuestChangeList;
      }
      set
      {
        __isset.SideQuestChangeList = true;
        this._SideQuestChangeList = value;
      }
    }

    /// <summary>
    /// Flags start false, so a new ack with nothing assigned writes only the stop marker, and even
    /// Result is then absent.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool RanchChangeList;
      public bool MainQuestChangeList;
      public bool SideQuestChangeList;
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
                // If no valid field 1 arrives, Result stays at default(RanchResult), the enum
                // value 0, whether or not the enum names a member for it.
                Result = (RanchResult)ip.ReadI32();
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
                  // Each list is rebuilt from scratch when its field arrives. A list absent from
                  // the stream keeps whatever the property already held, which is null on a new
                  // instance.
                  RanchChangeList = new List<RanchChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // The header count drives the loop: a count of 3 reads three nested
                  // RanchChangeBase structs in sequence, then ReadListEnd.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    RanchChangeBase _elem1 = new RanchChangeBase();
                    _elem1.Read(ip);
                    RanchChangeList.Add(_elem1);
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
                  MainQuestChangeList = new List<MainQuestChangeBase>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    MainQuestChangeBase _elem2 = new MainQuestChangeBase();
                    _elem2.Read(ip);
                    MainQuestChangeList.Add(_elem2);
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
                  SideQuestChangeList = new List<SideQuestChangeBase>();
                  TList _list3 = ip.ReadListBegin();
                  for (int _i3 = 0; _i3 < _list3.Count; ++_i3)
                  {
                    SideQuestChangeBase _elem3 = new SideQuestChangeBase();
                    _elem3.Read(ip);
                    SideQuestChangeList.Add(_elem3);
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
              // Unknown IDs are skipped whole, including any nested content, so extra fields from
              // a sender do not break decoding.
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
        TStruct struc = new TStruct("RanchCompleteAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Result is a value type, so only the flag decides; an explicitly assigned 0 is still
        // written.
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        if (RanchChangeList != null && __isset.RanchChangeList)
        {
          field.Name = "RanchChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The count goes into the header before iterating; changing the list during the
            // foreach makes it throw, so the list must stay fixed while Write runs.
            op.WriteListBegin(new TList(TType.Struct, RanchChangeList.Count));
            foreach (RanchChangeBase _iter4 in RanchChangeList)
            {
              _iter4.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (MainQuestChangeList != null && __isset.MainQuestChangeList)
        {
          field.Name = "MainQuestChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MainQuestChangeList.Count));
            foreach (MainQuestChangeBase _iter5 in MainQuestChangeList)
            {
              _iter5.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Fields are emitted in ascending ID order. Read does not depend on that order because it
        // dispatches on each ID.
        if (SideQuestChangeList != null && __isset.SideQuestChangeList)
        {
          field.Name = "SideQuestChangeList";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, SideQuestChangeList.Count));
            foreach (SideQuestChangeBase _iter6 in SideQuestChangeList)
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
