/*
 * Carries a list of AquariumChangeBase entries as field 1 of a Thrift struct. It derives from
 * NotiBase and uses the same list encoding as field 2 of AquariumAddAck. Read rebuilds the list
 * entry by entry, with each entry reading itself. Write sends the list, count first, only when it
 * is flagged and non-null.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AquariumChangeNoti : NotiBase, TBase
  {
    private List<AquariumChangeBase> _AquariumChangeList;

    public List<AquariumChangeBase> AquariumChangeList
    {
      get
      {
        return _AquariumChangeList;
      }
      set
      {
        __isset.AquariumChangeList = true;
        this._AquariumChangeList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool AquariumChangeList;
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
              if (field.Type == TType.List)
              {
                {
                  // The list is replaced, not added to, each time field 1 arrives. A count of 0
                  // leaves an empty list that is still flagged.
                  AquariumChangeList = new List<AquariumChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // Example: a header with count 3 means three AquariumChangeBase.Read calls, each
                  // consuming one nested struct up to its own Stop.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    AquariumChangeBase _elem1 = new AquariumChangeBase();
                    _elem1.Read(ip);
                    AquariumChangeList.Add(_elem1);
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
        TStruct struc = new TStruct("AquariumChangeNoti");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (AquariumChangeList != null && __isset.AquariumChangeList)
        {
          field.Name = "AquariumChangeList";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            // The header records element type Struct and the list's current Count, so the list
            // must not change while it is being written, or the count and the elements would
            // disagree.
            op.WriteListBegin(new TList(TType.Struct, AquariumChangeList.Count));
            foreach (AquariumChangeBase _iter2 in AquariumChangeList)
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
