/*
 * Holds a bingo card as a Thrift struct: a list of BingoBox entries as field 1, a list of
 * BingoLine entries as field 2 and an expiry time as field 3. Each list is encoded as a header
 * with the element type and count, followed by each element's own struct encoding, so reading and
 * writing recurse into BingoBox and BingoLine. The expiry travels as the DateTime's 64-bit tick
 * count.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class Bingo : TBase
  {
    private List<BingoBox> _BoxList;
    private List<BingoLine> _LineList;
    private DateTime _ExpireAt;

    public List<BingoBox> BoxList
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

    public List<BingoLine> LineList
    {
      get
      {
        return _LineList;
      }
      set
      {
        __isset.LineList = true;
        this._LineList = value;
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
      public bool BoxList;
      public bool LineList;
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
              if (field.Type == TType.List)
              {
                {
                  // A new list replaces any existing one, so reading into a reused instance does
                  // not append to the old entries.
                  BoxList = new List<BingoBox>();
                  TList _list1 = ip.ReadListBegin();
                  // The header's count drives the loop: a count of 3 reads exactly three BingoBox
                  // structs in order, and a count of 0 leaves an empty list that is still marked
                  // present.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    BingoBox _elem1 = new BingoBox();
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
            case 2:
              if (field.Type == TType.List)
              {
                {
                  LineList = new List<BingoLine>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    BingoLine _elem2 = new BingoLine();
                    _elem2.Read(ip);
                    LineList.Add(_elem2);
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
                // The ticks become a DateTime of Kind Unspecified, whatever kind was written, and
                // a tick value outside the DateTime range makes the constructor throw.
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
        TStruct struc = new TStruct("Bingo");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (BoxList != null && __isset.BoxList)
        {
          field.Name = "BoxList";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            // The header's count is taken from the list before its elements are written, so the
            // list must not change while Write runs.
            op.WriteListBegin(new TList(TType.Struct, BoxList.Count));
            foreach (BingoBox _iter3 in BoxList)
            {
              _iter3.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (LineList != null && __isset.LineList)
        {
          field.Name = "LineList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, LineList.Count));
            foreach (BingoLine _iter4 in LineList)
            {
              _iter4.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // ExpireAt is a value type, so only its flag is checked, and a value that was set but left
        // at its default is sent as 0 ticks.
        if (__isset.ExpireAt)
        {
          field.Name = "ExpireAt";
          field.Type = TType.I64;
          field.ID = 3;
          op.WriteFieldBegin(field);
          // Only Ticks is written, so the DateTime's Kind is not carried across.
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
