/*
 * Carries the reply to a main-quest facility action as a Thrift struct: a result code in field 1
 * and a list of main-quest change records in field 2. Read sends both through their setters so the
 * Isset flags record what arrived, and it skips unknown IDs or mismatched wire types. Write emits
 * the result when it was assigned, and the list only when it was assigned, non-null and non-empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class MainQuestFacilityActionAck : AckBase, TBase
  {
    private MainQuestResult _Result;
    private List<MainQuestChangeBase> _MainQuestChangeList;

    public MainQuestResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        // Setters only ever turn flags on, so assigning null to the list still marks it set.
        __isset.Result = true;
        this._Result = value;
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
              if (field.Type == TType.I32) {
                // Any 32-bit value is accepted by the cast, including ones outside the named
                // MainQuestResult members.
                Result = (MainQuestResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // A new list is created on every occurrence of field 2, so a repeated field
                  // replaces the earlier list rather than adding to it.
                  MainQuestChangeList = new List<MainQuestChangeBase>();
                  TList _list110 = ip.ReadListBegin();
                  // For a header count of 2, two elements are created, and each reads its own
                  // nested struct.
                  for( int _i111 = 0; _i111 < _list110.Count; ++_i111)
                  {
                    MainQuestChangeBase _elem112;
                    _elem112 = new MainQuestChangeBase();
                    _elem112.Read(ip);
                    MainQuestChangeList.Add(_elem112);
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
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("MainQuestFacilityActionAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // An empty list is not sent, so a reader of this output ends with a null list instead of
        // an empty one.
        if (MainQuestChangeList != null && __isset.MainQuestChangeList && MainQuestChangeList.Count != 0) {
          field.Name = "MainQuestChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MainQuestChangeList.Count));
            foreach (MainQuestChangeBase _iter113 in MainQuestChangeList)
            {
              _iter113.Write(op);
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
    private Isset __isset;
    private struct Isset {
      public bool Result;
      public bool MainQuestChangeList;
    }
  }
}
