/*
 * Encodes and decodes the reply to a main-quest accept, made of a MainQuestResult code in field 1
 * and a list of MainQuestChangeBase structs in field 2. Both properties raise presence flags when
 * assigned, and Write emits only the flagged fields, skipping the list when it is null. Each list
 * element is read and written by its own Read and Write on the same protocol, so the recursion
 * depth raised here nests around theirs. Unknown or mistyped fields are skipped.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class MainQuestAcceptAck : AckBase, TBase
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

    /// <summary>
    /// Result is an enum value type, so its flag alone decides whether field 1 is written; the list
    /// also needs a non-null check.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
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
                // The wire integer becomes MainQuestResult through an unchecked enum cast, so
                // values with no named member pass through.
                Result = (MainQuestResult)ip.ReadI32();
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
                  // A repeated field 2 replaces any earlier list rather than appending to it.
                  MainQuestChangeList = new List<MainQuestChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    // Each element is a new MainQuestChangeBase filled by its own Read, which
                    // consumes exactly one nested struct from the stream.
                    MainQuestChangeBase _elem1 = new MainQuestChangeBase();
                    _elem1.Read(ip);
                    MainQuestChangeList.Add(_elem1);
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
        TStruct struc = new TStruct("MainQuestAcceptAck");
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
        if (MainQuestChangeList != null && __isset.MainQuestChangeList)
        {
          field.Name = "MainQuestChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The list header declares Struct elements and the current Count, which the reader
            // uses as its loop bound; the list must not change between this call and the foreach
            // below.
            op.WriteListBegin(new TList(TType.Struct, MainQuestChangeList.Count));
            foreach (MainQuestChangeBase _iter2 in MainQuestChangeList)
            {
              _iter2.Write(op);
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
