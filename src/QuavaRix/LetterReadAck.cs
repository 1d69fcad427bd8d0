/*
 * Holds the response to a letter read: a result code, a list of letter changes and a letter
 * detail, with Thrift Read and Write methods. Properties mark themselves as set through the
 * private Isset struct. Write emits field 1 whenever its flag is set, and fields 2 and 3 only when
 * they are flagged and non-null, in ascending ID order. Read loops over incoming fields until the
 * stop marker and skips unknown IDs and mismatched types, so a peer sending extra or retyped
 * fields does not break decoding.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class LetterReadAck : AckBase, TBase
  {
    private LetterResult _Result;
    private List<LetterChangeBase> _LetterChangeList;
    private LetterDetail _LetterDetail;

    public LetterResult Result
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

    public List<LetterChangeBase> LetterChangeList
    {
      get
      {
        return _LetterChangeList;
      }
      set
      {
        __isset.LetterChangeList = true;
        this._LetterChangeList = value;
      }
    }

    public LetterDetail LetterDetail
    {
      get
      {
        return _LetterDetail;
      }
      set
      {
        __isset.LetterDetail = true;
        this._LetterDetail = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool LetterChangeList;
      public bool LetterDetail;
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
                // The raw integer is cast straight to LetterResult, so a value with no named
                // member still yields an enum holding that number.
                Result = (LetterResult)ip.ReadI32();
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
                  // The list is created before its header is read, so a list with a count of zero
                  // still leaves a non-null, empty list with its flag set.
                  LetterChangeList = new List<LetterChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    // Each element is a new LetterChangeBase that reads its own struct; elements
                    // are added in wire order.
                    LetterChangeBase _elem1 = new LetterChangeBase();
                    _elem1.Read(ip);
                    LetterChangeList.Add(_elem1);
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
              if (field.Type == TType.Struct)
              {
                LetterDetail = new LetterDetail();
                LetterDetail.Read(ip);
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
        TStruct struc = new TStruct("LetterReadAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // The enum is written as its underlying integer, matching the cast in Read.
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        if (LetterChangeList != null && __isset.LetterChangeList)
        {
          field.Name = "LetterChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header carries the element count, read before the loop runs, and Read relies on
            // it to know how many elements to decode, so the list must not change while it is
            // being written.
            op.WriteListBegin(new TList(TType.Struct, LetterChangeList.Count));
            foreach (LetterChangeBase _iter2 in LetterChangeList)
            {
              _iter2.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (LetterDetail != null && __isset.LetterDetail)
        {
          field.Name = "LetterDetail";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          LetterDetail.Write(op);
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
