/*
 * Carries a list of OutfitChangeBase entries together with a 64-bit AvatarId and serializes both
 * with Thrift. Read rebuilds the list from the count in its header and delegates each element to
 * OutfitChangeBase.Read. Write mirrors that with a Struct-typed list header followed by each
 * element's Write.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class OutfitChangeNoti : NotiBase, TBase
  {
    private List<OutfitChangeBase> _OutfitChangeList;
    private long _AvatarId;

    public List<OutfitChangeBase> OutfitChangeList
    {
      get
      {
        return _OutfitChangeList;
      }
      set
      {
        // The list reference is stored as given, so later changes the caller makes to that list
        // appear at Write time.
        __isset.OutfitChangeList = true;
        this._OutfitChangeList = value;
      }
    }

    public long AvatarId
    {
      get
      {
        return _AvatarId;
      }
      set
      {
        __isset.AvatarId = true;
        this._AvatarId = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool OutfitChangeList;
      public bool AvatarId;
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
                  // A fresh list replaces any earlier one. A header count of 0 yields an empty
                  // list that is still flagged, and Write sends it back as an empty list.
                  OutfitChangeList = new List<OutfitChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // For example, a header count of 3 performs three nested struct reads in stream
                  // order and adds them in that same order.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    OutfitChangeBase _elem1 = new OutfitChangeBase();
                    _elem1.Read(ip);
                    OutfitChangeList.Add(_elem1);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64)
              {
                AvatarId = ip.ReadI64();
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
        TStruct struc = new TStruct("OutfitChangeNoti");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // The null check matters because assigning null to the property still raises the flag.
        if (OutfitChangeList != null && __isset.OutfitChangeList)
        {
          field.Name = "OutfitChangeList";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            // The count in the header tells the reader how many structs follow, so it must equal
            // the number of elements written below.
            op.WriteListBegin(new TList(TType.Struct, OutfitChangeList.Count));
            foreach (OutfitChangeBase _iter2 in OutfitChangeList)
            {
              // Each element must be non-null, because its Write is called directly.
              _iter2.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // AvatarId is a value type, so only its flag is checked; an assigned 0 is sent.
        if (__isset.AvatarId)
        {
          field.Name = "AvatarId";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI64(AvatarId);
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
