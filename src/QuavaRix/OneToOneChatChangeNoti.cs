/*
 * Carries a list of OneToOneChatChangeBase entries for Thrift transport. Read rebuilds the list
 * from field 1, using the element count in the list header, and lets each element read itself.
 * Write sends the count and then each element in list order. The list is written only when it was
 * assigned through the setter and is non-null, and elements are read and written inside this
 * struct's recursion-depth count.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class OneToOneChatChangeNoti : NotiBase, TBase
  {
    private List<OneToOneChatChangeBase> _OneToOneChatChangeList;

    public List<OneToOneChatChangeBase> OneToOneChatChangeList
    {
      get
      {
        return _OneToOneChatChangeList;
      }
      set
      {
        __isset.OneToOneChatChangeList = true;
        this._OneToOneChatChangeList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool OneToOneChatChangeList;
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
                  // The list is replaced, not appended to, each time field 1 is read. A header
                  // count of 3 yields exactly three elements read in sequence, and a count of 0
                  // yields an empty list.
                  OneToOneChatChangeList = new List<OneToOneChatChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    OneToOneChatChangeBase _elem1 = new OneToOneChatChangeBase();
                    _elem1.Read(ip);
                    OneToOneChatChangeList.Add(_elem1);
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
        TStruct struc = new TStruct("OneToOneChatChangeNoti");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (OneToOneChatChangeList != null && __isset.OneToOneChatChangeList)
        {
          field.Name = "OneToOneChatChangeList";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            // The header's count is taken from the list before the loop, and the reader uses it to
            // know how many elements follow, so the list must keep its size while being written.
            op.WriteListBegin(new TList(TType.Struct, OneToOneChatChangeList.Count));
            foreach (OneToOneChatChangeBase _iter2 in OneToOneChatChangeList)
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
