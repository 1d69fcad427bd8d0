/*
 * Carries a Result enum plus three lists of change records: ArtifactChangeBase (field 2),
 * FieldPointChangeBase (field 3) and FieldDecoChangeBase (field 4). Read walks the incoming fields
 * until the stop marker and rebuilds each list it finds from the header's element count, with
 * every element reading itself from the same protocol. Write reverses this, emitting each present
 * list as a struct list of its current size. Only the property setters set presence in __isset,
 * and Read goes through them as well.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FieldDecoRemoveAck : AckBase, TBase
  {
    private QuavaRix.Result _Result;
    private List<ArtifactChangeBase> _ArtifactChangeList;
    private List<FieldPointChangeBase> _FieldPointChangeList;
    private List<FieldDecoChangeBase> _FieldDecoChangeList;

    public QuavaRix.Result Result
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

    public List<ArtifactChangeBase> ArtifactChangeList
    {
      get
      {
        return _ArtifactChangeList;
      }
      set
      {
        __isset.ArtifactChangeList = true;
        this._ArtifactChangeList = value;
      }
    }

    public List<FieldPointChangeBase> FieldPointChangeList
    {
      get
      {
        return _FieldPointChangeList;
      }
      set
      {
        __isset.FieldPointChangeList = true;
        this._FieldPointChangeList = value;
      }
    }

    public List<FieldDecoChangeBase> FieldDecoChangeList
    {
      get
      {
        return _FieldDecoChangeList;
      }
      set
      {
        __isset.FieldDecoChangeList = true;
        this._FieldDecoChangeList = value;
      }
    }

    /// <summary>
    /// Flags start false and are never reset here, so a field stays included in Write after its
    /// first assignment, unless it is later set to null.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool ArtifactChangeList;
      public bool FieldPointChangeList;
      public bool FieldDecoChangeList;
    }

    public void Read(TProtocol ip)
    {
      // Depth rises for this struct and again inside each element's Read, so nested payloads count
      // toward the protocol's limit; the finally block restores the count even on failure.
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
                // The raw integer is cast without validation, so a Result value with no named
                // member is stored as its number.
                Result = (QuavaRix.Result)ip.ReadI32();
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
                  // Creating a new list before reading means a second Read on the same instance
                  // replaces the earlier artifact changes instead of appending to them.
                  ArtifactChangeList = new List<ArtifactChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // Example: a header with count 3 reads three ArtifactChangeBase structs in
                  // order; a count of 0 leaves an empty list that is still marked present.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    ArtifactChangeBase _elem1 = new ArtifactChangeBase();
                    _elem1.Read(ip);
                    ArtifactChangeList.Add(_elem1);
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
              // Only the field's wire type is checked here; every element is then read as a
              // FieldPointChangeBase struct.
              if (field.Type == TType.List)
              {
                {
                  FieldPointChangeList = new List<FieldPointChangeBase>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    FieldPointChangeBase _elem2 = new FieldPointChangeBase();
                    _elem2.Read(ip);
                    FieldPointChangeList.Add(_elem2);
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
              if (field.Type == TType.List)
              {
                {
                  // Each list keeps the order in which its elements arrived, and Write later sends
                  // them in that same order.
                  FieldDecoChangeList = new List<FieldDecoChangeBase>();
                  TList _list3 = ip.ReadListBegin();
                  for (int _i3 = 0; _i3 < _list3.Count; ++_i3)
                  {
                    FieldDecoChangeBase _elem3 = new FieldDecoChangeBase();
                    _elem3.Read(ip);
                    FieldDecoChangeList.Add(_elem3);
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
        TStruct struc = new TStruct("FieldDecoRemoveAck");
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
        // List fields need both a non-null value and a set flag, because assigning null through
        // the setter sets the flag and Write would otherwise reach Count on null.
        if (ArtifactChangeList != null && __isset.ArtifactChangeList)
        {
          field.Name = "ArtifactChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header count is taken from the list now, so the list must not change while the
            // following loop writes its elements, or the count and the elements written would
            // disagree.
            op.WriteListBegin(new TList(TType.Struct, ArtifactChangeList.Count));
            foreach (ArtifactChangeBase _iter4 in ArtifactChangeList)
            {
              _iter4.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (FieldPointChangeList != null && __isset.FieldPointChangeList)
        {
          field.Name = "FieldPointChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, FieldPointChangeList.Count));
            foreach (FieldPointChangeBase _iter5 in FieldPointChangeList)
            {
              _iter5.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (FieldDecoChangeList != null && __isset.FieldDecoChangeList)
        {
          field.Name = "FieldDecoChangeList";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, FieldDecoChangeList.Count));
            foreach (FieldDecoChangeBase _iter6 in FieldDecoChangeList)
            {
              _iter6.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The stop marker follows even when nothing was written, so an instance with no fields set
        // still encodes as a well-formed empty struct.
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
