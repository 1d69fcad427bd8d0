/*
 * Returns the result of accepting a side quest plus a list of side-quest changes, encoded as
 * Thrift struct fields 1 and 2. Setters mark each field as assigned. Write sends the marked fields
 * and leaves out the list when it is null or empty. Read rebuilds the list by letting each
 * SideQuestChangeBase read its own struct from the shared protocol.
 */
using System;
using System.Collections.Generic;

using Thrift.Protocol;

namespace QuavaRix
{
  public class SideQuestAcceptAck : AckBase, TBase
  {
    private SideQuestResult _Result;
    private List<SideQuestChangeBase> _SideQuestChangeList;

    private Isset __isset;
    private struct Isset {
      public bool Result;
      public bool SideQuestChangeList;
    }

    public SideQuestResult Result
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

    public void Read (TProtocol ip)
    {
      // The increment and the matching decrement in finally bracket the nested element reads. The
      // depth count returns to its entry value whether Read finishes or throws.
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
                // Any int becomes a SideQuestResult, whether or not it is a defined member, since
                // the cast performs no check.
                Result = (SideQuestResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // Any old list is replaced, not extended. With a header count of 0, the result
                  // is an empty, non-null list with its flag set.
                  SideQuestChangeList = new List<SideQuestChangeBase>();
                  TList _list275 = ip.ReadListBegin();
                  for( int _i276 = 0; _i276 < _list275.Count; ++_i276)
                  {
                    SideQuestChangeBase _elem277 = new SideQuestChangeBase();
                    _elem277.Read(ip);
                    SideQuestChangeList.Add(_elem277);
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
        TStruct struc = new TStruct("SideQuestAcceptAck");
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
        // Because empty lists are not sent, decoding what this method writes never produces the
        // empty list that the read path above can produce from other senders.
        if (SideQuestChangeList != null && __isset.SideQuestChangeList && SideQuestChangeList.Count != 0) {
          field.Name = "SideQuestChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The count goes into the header before any element, so the reader's loop knows how
            // many SideQuestChangeBase structs follow.
            op.WriteListBegin(new TList(TType.Struct, SideQuestChangeList.Count));
            foreach (SideQuestChangeBase _iter278 in SideQuestChangeList)
            {
              _iter278.Write(op);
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
