/*
 * Carries a result code and a list of change entries across a Thrift protocol. Setting either
 * property also raises its flag in __isset. Read fills the object through those setters, and Write
 * sends only flagged fields and leaves out a list that is null. Fields with unknown IDs or
 * unexpected wire types are skipped, not rejected.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class GachaRenewAck : AckBase, TBase
  {
    private GachaResult _Result;
    private List<GachaChangeBase> _GachaChangeList;

    public GachaResult Result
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

    public List<GachaChangeBase> GachaChangeList
    {
      get
      {
        return _GachaChangeList;
      }
      set
      {
        __isset.GachaChangeList = true;
        this._GachaChangeList = value;
      }
    }

    /// <summary>
    /// Write reads these per-field flags. The setters raise them and nothing lowers them, so a
    /// property set to null still counts as set.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool GachaChangeList;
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
                // The cast accepts any 32-bit value, including one that matches no named
                // GachaResult member, and stores it as it is.
                Result = (GachaResult)ip.ReadI32();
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
                  // Each time field 2 arrives, a new list replaces the earlier one, so if it comes
                  // twice only the last copy survives. A header count of 0 leaves an empty list
                  // that is still flagged as set.
                  GachaChangeList = new List<GachaChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    GachaChangeBase _elem1 = new GachaChangeBase();
                    // Each element reads its own struct from the same protocol while still inside
                    // this struct's recursion depth.
                    _elem1.Read(ip);
                    GachaChangeList.Add(_elem1);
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
        TStruct struc = new TStruct("GachaRenewAck");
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
        // Both checks are needed: the flag alone would let a list set to null reach
        // GachaChangeList.Count and throw.
        if (GachaChangeList != null && __isset.GachaChangeList)
        {
          field.Name = "GachaChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, GachaChangeList.Count));
            foreach (GachaChangeBase _iter2 in GachaChangeList)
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
