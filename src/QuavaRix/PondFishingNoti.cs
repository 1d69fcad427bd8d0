/*
 * Notification carrying a list of contest change entries. Read replaces the list with a new one
 * sized by the count in the list header and decodes each element through that element's own Read.
 * Write emits the list only when it is non-null and was assigned through the setter. It writes the
 * element count first so the reader knows how many structs follow.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class PondFishingNoti : NotiBase, TBase
  {
    private List<PondFishingContestChangeBase> _PondFishingContestChangeList;

    public List<PondFishingContestChangeBase> PondFishingContestChangeList
    {
      get
      {
        return _PondFishingContestChangeList;
      }
      set
      {
        __isset.PondFishingContestChangeList = true;
        this._PondFishingContestChangeList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool PondFishingContestChangeList;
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
                  // The list is assigned through the setter before any element is read. Even a
                  // zero-length list therefore leaves a non-null empty list and a raised flag, and
                  // Write sends it back as an empty list rather than omitting it.
                  PondFishingContestChangeList = new List<PondFishingContestChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // The count comes from the stream: for a header of 3 the loop reads exactly
                  // three element structs, then ReadListEnd closes the list.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    PondFishingContestChangeBase _elem1 = new PondFishingContestChangeBase();
                    _elem1.Read(ip);
                    PondFishingContestChangeList.Add(_elem1);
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
        TStruct struc = new TStruct("PondFishingNoti");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (PondFishingContestChangeList != null && __isset.PondFishingContestChangeList)
        {
          field.Name = "PondFishingContestChangeList";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            // Elements are declared as struct type with the list's current count, which must match
            // the number of element Write calls that follow.
            op.WriteListBegin(new TList(TType.Struct, PondFishingContestChangeList.Count));
            foreach (PondFishingContestChangeBase _iter2 in PondFishingContestChangeList)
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
