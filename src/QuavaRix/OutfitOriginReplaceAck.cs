/*
 * Carries an OutfitResult code, a list of OutfitChangeBase entries and a boolean, and serializes
 * them over Thrift. Result travels as an I32 cast to and from the enum. The list is decoded by its
 * header count, with each element handed to OutfitChangeBase.Read, and the boolean uses the
 * protocol's Bool type. Only fields marked by their setters or by Read are written.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class OutfitOriginReplaceAck : AckBase, TBase
  {
    /// <summary>
    /// This holds the enum's zero value until it is assigned or read.
    /// </summary>
    private OutfitResult _Result;
    private List<OutfitChangeBase> _OutfitChangeList;
    private bool _OutfitOriginReplaced;

    public OutfitResult Result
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

    public List<OutfitChangeBase> OutfitChangeList
    {
      get
      {
        return _OutfitChangeList;
      }
      set
      {
        __isset.OutfitChangeList = true;
        this._OutfitChangeList = value;
      }
    }

    public bool OutfitOriginReplaced
    {
      get
      {
        return _OutfitOriginReplaced;
      }
      set
      {
        __isset.OutfitOriginReplaced = true;
        this._OutfitOriginReplaced = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool OutfitChangeList;
      public bool OutfitOriginReplaced;
    }

    public void Read(TProtocol ip)
    {
      // The list elements and their nested parts each add further depth on top of this level.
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
                // The cast accepts any integer, including one that names no OutfitResult member,
                // and Write sends the same number back.
                Result = (OutfitResult)ip.ReadI32();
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
                  // A new list replaces any earlier one, even when the header count is 0.
                  OutfitChangeList = new List<OutfitChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // The loop count comes from the header. For example, 2 means two
                  // OutfitChangeBase structs follow, each read in full before the next begins.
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
            case 3:
              // Only Bool is accepted here. Any other type under ID 3 is skipped, and
              // OutfitOriginReplaced stays false unless it was set earlier.
              if (field.Type == TType.Bool)
              {
                OutfitOriginReplaced = ip.ReadBool();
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
        TStruct struc = new TStruct("OutfitOriginReplaceAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Result has no null state, so the flag alone decides. An instance whose Result was never
        // assigned omits the field, and a reader keeps its own default.
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // A null list with a raised flag is left out rather than written.
        if (OutfitChangeList != null && __isset.OutfitChangeList)
        {
          field.Name = "OutfitChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header's element type is Struct and its count is taken once here, so the list
            // must hold exactly that many non-null elements while the loop runs.
            op.WriteListBegin(new TList(TType.Struct, OutfitChangeList.Count));
            foreach (OutfitChangeBase _iter2 in OutfitChangeList)
            {
              _iter2.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (__isset.OutfitOriginReplaced)
        {
          field.Name = "OutfitOriginReplaced";
          field.Type = TType.Bool;
          field.ID = 3;
          op.WriteFieldBegin(field);
          // When flagged, false is sent explicitly, which differs from leaving the field out.
          op.WriteBool(OutfitOriginReplaced);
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
