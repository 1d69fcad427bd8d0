/*
 * Carries a reply made of a RaftResult code and a list of RaftChangeBase entries, and converts it
 * to and from a Thrift protocol stream. Each property setter raises a flag in the private Isset
 * struct, and Write emits only flagged fields, so a field never assigned is left out of the
 * stream. Read walks the fields by ID until the Stop marker and assigns them through the same
 * setters, so a decoded object writes back the fields it received.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class RaftBoxHelpCloseAck : AckBase, TBase
  {
    private RaftResult _Result;
    private List<RaftChangeBase> _RaftChangeList;

    public RaftResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        // Assigning even the enum's default value marks Result as present, so Write will send it.
        __isset.Result = true;
        this._Result = value;
      }
    }

    public List<RaftChangeBase> RaftChangeList
    {
      get
      {
        return _RaftChangeList;
      }
      set
      {
        // The flag is raised even when null is assigned; Write still leaves a null list out
        // because it checks both the flag and the reference.
        __isset.RaftChangeList = true;
        this._RaftChangeList = value;
      }
    }

    /// <summary>
    /// All flags start false, so a new instance writes a struct holding only the Stop marker.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool RaftChangeList;
    }

    public void Read(TProtocol ip)
    {
      // Paired with the decrement in finally, so the protocol's nesting count is restored even
      // when reading a nested element throws.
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
                // The enum cast accepts any int, including values not named in RaftResult.
                Result = (RaftResult)ip.ReadI32();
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
                  // A fresh list replaces any earlier one, and a wire count of 0 yields an empty
                  // list rather than null.
                  RaftChangeList = new List<RaftChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    RaftChangeBase _elem1 = new RaftChangeBase();
                    _elem1.Read(ip);
                    RaftChangeList.Add(_elem1);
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
        TStruct struc = new TStruct("RaftBoxHelpCloseAck");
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
        if (RaftChangeList != null && __isset.RaftChangeList)
        {
          field.Name = "RaftChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, RaftChangeList.Count));
            foreach (RaftChangeBase _iter2 in RaftChangeList)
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
