/*
 * Reply to a slot-building completion. It carries an I32 result code plus two optional lists, one
 * of slot-building changes and one of raft changes. Setters raise Isset flags. Write sends Result
 * when flagged and each list only when it is also non-null. Read decodes each list by reading its
 * header count, then constructing and reading that many elements in turn. Each element parses its
 * own nested struct from the stream before the next begins. Unknown or mistyped fields are skipped
 * whole.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class SlotBuildingCompleteAck : AckBase, TBase
  {
    /// <summary>
    /// Result has no null state. If a reply omits field 1, Result keeps the enum's zero value with
    /// its flag unset.
    /// </summary>
    private SlotBuildingResult _Result;
    private List<SlotBuildingChangeBase> _SlotBuildingChangeList;
    private List<RaftChangeBase> _RaftChangeList;

    public SlotBuildingResult Result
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

    public List<SlotBuildingChangeBase> SlotBuildingChangeList
    {
      get
      {
        return _SlotBuildingChangeList;
      }
      set
      {
        __isset.SlotBuildingChangeList = true;
        this._SlotBuildingChangeList = value;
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
        __isset.RaftChangeList = true;
        this._RaftChangeList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool SlotBuildingChangeList;
      public bool RaftChangeList;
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
          // Unknown IDs, such as a field 4 from a wider schema, reach default and are skipped
          // whole, keeping the reader aligned with the next field header.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                Result = (SlotBuildingResult)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              // A field 2 sent under another wire type is skipped instead of parsed, so
              // SlotBuildingChangeList keeps its previous value.
              if (field.Type == TType.List)
              {
                {
                  SlotBuildingChangeList = new List<SlotBuildingChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    SlotBuildingChangeBase _elem1 = new SlotBuildingChangeBase();
                    _elem1.Read(ip);
                    SlotBuildingChangeList.Add(_elem1);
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
              if (field.Type == TType.List)
              {
                {
                  RaftChangeList = new List<RaftChangeBase>();
                  // The element type in the list header is not checked here; every element is read
                  // as a RaftChangeBase struct.
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    RaftChangeBase _elem2 = new RaftChangeBase();
                    _elem2.Read(ip);
                    RaftChangeList.Add(_elem2);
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
        TStruct struc = new TStruct("SlotBuildingCompleteAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Result is a value type, so only its flag decides whether field 1 is sent.
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        if (SlotBuildingChangeList != null && __isset.SlotBuildingChangeList)
        {
          field.Name = "SlotBuildingChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, SlotBuildingChangeList.Count));
            foreach (SlotBuildingChangeBase _iter3 in SlotBuildingChangeList)
            {
              _iter3.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // A null list with its flag set is omitted entirely, the same as one never assigned.
        if (RaftChangeList != null && __isset.RaftChangeList)
        {
          field.Name = "RaftChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            // The count is taken up front for the header. For example, three raft changes produce
            // a header of (Struct, 3) followed by three nested structs.
            op.WriteListBegin(new TList(TType.Struct, RaftChangeList.Count));
            foreach (RaftChangeBase _iter4 in RaftChangeList)
            {
              _iter4.Write(op);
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
