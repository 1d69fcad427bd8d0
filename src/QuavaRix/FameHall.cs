/*
 * Holds one fame-hall entry for transfer over the Thrift protocol: a turn id, a reference number,
 * a list of records and an optional comment block. Each public setter raises a flag in the private
 * Isset struct, and Write emits only flagged fields, so a freshly constructed object serializes as
 * an empty struct. Read walks the incoming fields by ID. It hands nested records and the comment
 * to their own Read methods and skips anything with an unknown ID or an unexpected wire type. Read
 * and Write share only the backing fields and flags, and neither depends on the other being called
 * first.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FameHall : TBase
  {
    private long _TurnId;
    private int _FameRef;
    private List<FameHallRecord> _RecordList;
    private FameHallComment _Comment;

    public long TurnId
    {
      get
      {
        return _TurnId;
      }
      set
      {
        __isset.TurnId = true;
        this._TurnId = value;
      }
    }

    public int FameRef
    {
      get
      {
        return _FameRef;
      }
      set
      {
        __isset.FameRef = true;
        this._FameRef = value;
      }
    }

    public List<FameHallRecord> RecordList
    {
      get
      {
        return _RecordList;
      }
      set
      {
        __isset.RecordList = true;
        this._RecordList = value;
      }
    }

    public FameHallComment Comment
    {
      get
      {
        return _Comment;
      }
      set
      {
        __isset.Comment = true;
        this._Comment = value;
      }
    }

    /// <summary>
    /// Records which properties were assigned; the backing fields are private, so a value only
    /// becomes writable through a setter or through Read.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool TurnId;
      public bool FameRef;
      public bool RecordList;
      public bool Comment;
    }

    /// <summary>
    /// Loops until the Stop marker. A field that arrives twice overwrites the earlier value, and a
    /// field with the wrong type leaves the current value and its flag unchanged.
    /// </summary>
    public void Read(TProtocol ip)
    {
      // Paired with the decrement in finally, so the depth count stays balanced even when a nested
      // read throws.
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
              if (field.Type == TType.I64)
              {
                // Assigning through the property raises the TurnId flag, so a value read here will
                // be written again by Write.
                TurnId = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                FameRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.List)
              {
                {
                  // A fresh list replaces any previous one, so records are never merged. A list
                  // header with count 0 yields an empty list that is still flagged.
                  RecordList = new List<FameHallRecord>();
                  TList _list1 = ip.ReadListBegin();
                  // Runs exactly the count given in the list header, and each element is read in
                  // wire order, so the list keeps the sender's order.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    FameHallRecord _elem1 = new FameHallRecord();
                    _elem1.Read(ip);
                    RecordList.Add(_elem1);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.Struct)
              {
                Comment = new FameHallComment();
                Comment.Read(ip);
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
        // One TField instance is reused and overwritten for each field written below.
        TStruct struc = new TStruct("FameHall");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // TurnId is a value type, so only the flag decides whether it is written; a TurnId of 0
        // goes out if it was assigned.
        if (__isset.TurnId)
        {
          field.Name = "TurnId";
          field.Type = TType.I64;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI64(TurnId);
          op.WriteFieldEnd();
        }
        if (__isset.FameRef)
        {
          field.Name = "FameRef";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(FameRef);
          op.WriteFieldEnd();
        }
        // Setting RecordList to null still raises its flag. The null test keeps Write from
        // dereferencing it, and the field is then left out entirely.
        if (RecordList != null && __isset.RecordList)
        {
          field.Name = "RecordList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, RecordList.Count));
            foreach (FameHallRecord _iter2 in RecordList)
            {
              _iter2.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (Comment != null && __isset.Comment)
        {
          field.Name = "Comment";
          field.Type = TType.Struct;
          field.ID = 4;
          op.WriteFieldBegin(field);
          Comment.Write(op);
          op.WriteFieldEnd();
        }
        // The Stop marker is what ends the loop in Read.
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
