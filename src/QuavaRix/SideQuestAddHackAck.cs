/*
 * Carries a side-quest result code and a list of side-quest changes as Thrift fields 1 and 2. It
 * uses the same layout as the accept acknowledgement, but under its own struct name. Property
 * setters mark what was assigned, and Write checks those marks along with whether the list is null
 * or empty. Read fills the properties and hands each list element to SideQuestChangeBase.
 */
using System;
using System.Collections.Generic;

using Thrift.Protocol;

namespace QuavaRix
{
  public class SideQuestAddHackAck : AckBase, TBase
  {
    private SideQuestResult _Result;
    private List<SideQuestChangeBase> _SideQuestChangeList;

    /// <summary>
    /// Both flags are false on construction, so a new instance writes only the stop marker until
    /// Result or the list is set.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool Result;
      public bool SideQuestChangeList;
    }

    public SideQuestResult Result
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

    public List<SideQuestChangeBase> SideQuestChangeList
    {
      get
      {
        return _SideQuestChangeList;
      }
      set
      {
        __isset.SideQuestChangeList = true;
        this._SideQuestChangeList = value;
      }
    }

    public void Read (TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          // The loop runs until the stop marker, so fields may arrive in any order. If an ID is
          // repeated, the last occurrence wins.
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                Result = (SideQuestResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  SideQuestChangeList = new List<SideQuestChangeBase>();
                  TList _list279 = ip.ReadListBegin();
                  for( int _i280 = 0; _i280 < _list279.Count; ++_i280)
                  {
                    // Each element is a fresh object read from the current stream position. Its
                    // Read consumes the element's whole struct before the next iteration.
                    SideQuestChangeBase _elem281 = new SideQuestChangeBase();
                    _elem281.Read(ip);
                    SideQuestChangeList.Add(_elem281);
                  }
                  ip.ReadListEnd();
                }
              } else { 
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
        // The struct name is passed to the protocol. Whether it appears on the wire depends on the
        // protocol in use.
        TStruct struc = new TStruct("SideQuestAddHackAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // For example, a list of two changes writes a header of Struct and 2, then both elements.
        // A list of zero writes nothing for field 2.
        if (SideQuestChangeList != null && __isset.SideQuestChangeList && SideQuestChangeList.Count != 0) {
          field.Name = "SideQuestChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, SideQuestChangeList.Count));
            foreach (SideQuestChangeBase _iter282 in SideQuestChangeList)
            {
              _iter282.Write(op);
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
