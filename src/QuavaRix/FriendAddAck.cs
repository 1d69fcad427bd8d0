/*
 * Answers a friend-add request with a FriendResult enum in field 1, friend changes in field 2 and
 * main quest changes in field 3. Read walks the fields by ID, builds a new list for each list
 * field and lets each element read its own struct from the same protocol. Write emits the same
 * fields in ID order, guarded by presence flags and, for lists, a null check. Unknown or mistyped
 * fields are skipped on read, so extra fields from a sender do not break reading.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FriendAddAck : AckBase, TBase
  {
    private FriendResult _Result;
    private List<FriendChangeBase> _FriendChangeList;
    private List<MainQuestChangeBase> _MainQuestChangeList;

    public FriendResult Result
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

    public List<FriendChangeBase> FriendChangeList
    {
      get
      {
        return _FriendChangeList;
      }
      set
      {
        __isset.FriendChangeList = true;
        this._FriendChangeList = value;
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

    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool FriendChangeList;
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
                // The enum cast keeps any 32-bit value, including ones with no named member.
                Result = (FriendResult)ip.ReadI32();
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
                  // The list is replaced on each occurrence of field 2 and elements are appended
                  // in wire order, so a header count of 2 gives a two-element list.
                  FriendChangeList = new List<FriendChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    FriendChangeBase _elem1 = new FriendChangeBase();
                    _elem1.Read(ip);
                    FriendChangeList.Add(_elem1);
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
                  // Main quest changes follow the same pattern. A mistyped field 3 is skipped and
                  // leaves the property null.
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
        // Balances the depth increment even when an element Read throws midway.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("FriendAddAck");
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
        // A FriendChangeList assigned null is flagged but skipped here, so the receiver sees the
        // field as absent.
        if (FriendChangeList != null && __isset.FriendChangeList)
        {
          field.Name = "FriendChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header carries Struct as the element type and the current count. An empty list
            // is still written as a present field with count 0.
            op.WriteListBegin(new TList(TType.Struct, FriendChangeList.Count));
            foreach (FriendChangeBase _iter3 in FriendChangeList)
            {
              _iter3.Write(op);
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
            foreach (MainQuestChangeBase _iter4 in MainQuestChangeList)
            {
              _iter4.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The stop marker closes the struct, which ends the field loop of the matching Read.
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
