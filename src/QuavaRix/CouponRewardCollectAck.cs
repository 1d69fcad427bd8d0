/*
 * Holds a CouponResult and a list of MailChangeBase entries and moves them through a Thrift
 * protocol. Result travels as an I32 and is cast to and from the enum. The list is read element by
 * element, with each MailChangeBase reading itself from the same protocol. It is written the same
 * way, after a list header that gives the element type and count. Setters mark __isset, and Write
 * sends a field only when it is flagged and, for the list, also non-null.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class CouponRewardCollectAck : AckBase, TBase
  {
    private CouponResult _Result;
    private List<MailChangeBase> _MailChangeList;

    public CouponResult Result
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

    public List<MailChangeBase> MailChangeList
    {
      get
      {
        return _MailChangeList;
      }
      set
      {
        __isset.MailChangeList = true;
        this._MailChangeList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool MailChangeList;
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
                // The cast does not check the value; an integer with no matching CouponResult
                // member is stored as it is.
                Result = (CouponResult)ip.ReadI32();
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
                  // A new list replaces any earlier one, so if field 2 appears twice only the last
                  // list received is kept.
                  MailChangeList = new List<MailChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // The loop runs for the count in the list header; a count of 0 yields an empty
                  // list that is still flagged.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    MailChangeBase _elem1 = new MailChangeBase();
                    _elem1.Read(ip);
                    MailChangeList.Add(_elem1);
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
        TStruct struc = new TStruct("CouponRewardCollectAck");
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
        // Both checks are needed: the setter flags even a null assignment, and reading Count on
        // null below would throw.
        if (MailChangeList != null && __isset.MailChangeList)
        {
          field.Name = "MailChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header declares Struct elements and the current count; every element must then
            // be written, because Read consumes exactly that many.
            op.WriteListBegin(new TList(TType.Struct, MailChangeList.Count));
            foreach (MailChangeBase _iter2 in MailChangeList)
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
