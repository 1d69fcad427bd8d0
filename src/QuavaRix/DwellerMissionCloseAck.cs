/*
 * Carries the outcome of a mission close: a DwellerMissionResult code plus three lists of change
 * records, for missions, cloth bags and mail, under field IDs 1 to 4. Read loops over incoming
 * fields, casting the result code and rebuilding each list. For each list it reads the count, then
 * that many nested structs, each of which reads itself from the same protocol. Write emits the
 * result only if it was assigned, and each list only if it was assigned and non-null, always in ID
 * order. Only the four fields declared here take part in Read and Write.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class DwellerMissionCloseAck : AckBase, TBase
  {
    private DwellerMissionResult _Result;
    private List<DwellerMissionChangeBase> _DwellerMissionChangeList;
    private List<ClothBagChangeBase> _ClothBagChangeList;
    private List<MailChangeBase> _MailChangeList;

    public DwellerMissionResult Result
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

    public List<DwellerMissionChangeBase> DwellerMissionChangeList
    {
      get
      {
        return _DwellerMissionChangeList;
      }
      set
      {
        __isset.DwellerMissionChangeList = true;
        this._DwellerMissionChangeList = value;
      }
    }

    public List<ClothBagChangeBase> ClothBagChangeList
    {
      get
      {
        return _ClothBagChangeList;
      }
      set
      {
        __isset.ClothBagChangeList = true;
        this._ClothBagChangeList = value;
      }
    }

    public List<MailChangeBase> MailChangeList
    {
      get
      {
        return _MailChangeList;
      }
      set
      {
        __isset.MailChangeList = true;
        this._MailChangeList = value;
      }
    }

    /// <summary>
    /// One flag per field. The result code is a value type, so its flag is the only way Write knows
    /// whether it was assigned.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool DwellerMissionChangeList;
      public bool ClothBagChangeList;
      public bool MailChangeList;
    }

    public void Read(TProtocol ip)
    {
      // Counts this level of nesting; the list elements below raise it again as they read
      // themselves. The finally block restores it whichever way Read exits.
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
                // A result sent with any type other than I32 is skipped. On a new instance this
                // leaves Result unset and its flag false, so it would not be written back.
                Result = (DwellerMissionResult)ip.ReadI32();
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
                  // The list is replaced, not appended to, so a second field 2 discards the first.
                  // With a count of 0 the property ends up as an empty list, not null.
                  DwellerMissionChangeList = new List<DwellerMissionChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // The loop relies on the count from the list header. Each element must consume
                  // exactly its own struct for the next one to start in the right place.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    DwellerMissionChangeBase _elem1 = new DwellerMissionChangeBase();
                    _elem1.Read(ip);
                    DwellerMissionChangeList.Add(_elem1);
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
                  ClothBagChangeList = new List<ClothBagChangeBase>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    ClothBagChangeBase _elem2 = new ClothBagChangeBase();
                    _elem2.Read(ip);
                    ClothBagChangeList.Add(_elem2);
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
                  // Mail changes follow the same pattern: the element count comes from the header
                  // and each MailChangeBase reads its own fields.
                  MailChangeList = new List<MailChangeBase>();
                  TList _list3 = ip.ReadListBegin();
                  for (int _i3 = 0; _i3 < _list3.Count; ++_i3)
                  {
                    MailChangeBase _elem3 = new MailChangeBase();
                    _elem3.Read(ip);
                    MailChangeList.Add(_elem3);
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
              // IDs other than 1 to 4 are stepped over along with their whole value, so extra
              // fields are dropped rather than breaking the parse.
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
        TStruct struc = new TStruct("DwellerMissionCloseAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // The enum is sent as its integer value. A Result that was never set is omitted rather
          // than sent as 0.
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        if (DwellerMissionChangeList != null && __isset.DwellerMissionChangeList)
        {
          field.Name = "DwellerMissionChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The count written here is the list's Count at this moment. An empty list is still
            // written as a field with zero elements, whereas a null one is omitted.
            op.WriteListBegin(new TList(TType.Struct, DwellerMissionChangeList.Count));
            foreach (DwellerMissionChangeBase _iter4 in DwellerMissionChangeList)
            {
              _iter4.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (ClothBagChangeList != null && __isset.ClothBagChangeList)
        {
          field.Name = "ClothBagChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, ClothBagChangeList.Count));
            foreach (ClothBagChangeBase _iter5 in ClothBagChangeList)
            {
              _iter5.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (MailChangeList != null && __isset.MailChangeList)
        {
          field.Name = "MailChangeList";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MailChangeList.Count));
            foreach (MailChangeBase _iter6 in MailChangeList)
            {
              _iter6.Write(op);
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
