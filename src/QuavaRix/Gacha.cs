/*
 * Holds a pick count, a list of boxes and an expiry time, and serialises them over a Thrift
 * protocol. Read walks the field headers until Stop and fills properties through setters that
 * raise the matching __isset flag. Nested GachaBox entries are read and written by their own Read
 * and Write, so each one adds one more level of protocol recursion depth. Write emits only flagged
 * fields, and BoxList must also be non-null.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class Gacha : TBase
  {
    private int _PickCount;
    private List<GachaBox> _BoxList;
    private DateTime _ExpireAt;

    public int PickCount
    {
      get
      {
        return _PickCount;
      }
      set
      {
        __isset.PickCount = true;
        this._PickCount = value;
      }
    }

    public List<GachaBox> BoxList
    {
      get
      {
        return _BoxList;
      }
      set
      {
        __isset.BoxList = true;
        this._BoxList = value;
      }
    }

    public DateTime ExpireAt
    {
      get
      {
        return _ExpireAt;
      }
      set
      {
        __isset.ExpireAt = true;
        this._ExpireAt = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool PickCount;
      public bool BoxList;
      public bool ExpireAt;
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
                PickCount = ip.ReadI32();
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
                  // A fresh list replaces any earlier one, so if field 2 appears twice the last
                  // copy wins. A count of 0 yields an empty list that is still flagged and is
                  // written back as an empty list.
                  BoxList = new List<GachaBox>();
                  TList _list1 = ip.ReadListBegin();
                  // Each element is a whole GachaBox struct, read in order and appended, so the
                  // list keeps its wire order.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    GachaBox _elem1 = new GachaBox();
                    _elem1.Read(ip);
                    BoxList.Add(_elem1);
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
              if (field.Type == TType.I64)
              {
                // The I64 is taken as DateTime ticks (100 ns units from 0001-01-01), matching
                // ExpireAt.Ticks in Write. The result has Kind Unspecified, so a UTC value that is
                // written out comes back without its UTC mark. Ticks of 0 give DateTime.MinValue.
                ExpireAt = new DateTime(ip.ReadI64());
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
        TStruct struc = new TStruct("Gacha");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.PickCount)
        {
          field.Name = "PickCount";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(PickCount);
          op.WriteFieldEnd();
        }
        // Both checks are needed because a flagged null list is skipped rather than dereferenced.
        // Every element must be non-null, since each one writes itself.
        if (BoxList != null && __isset.BoxList)
        {
          field.Name = "BoxList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, BoxList.Count));
            foreach (GachaBox _iter2 in BoxList)
            {
              _iter2.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (__isset.ExpireAt)
        {
          field.Name = "ExpireAt";
          field.Type = TType.I64;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI64(ExpireAt.Ticks);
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
