/*
 * Carries the answer to a cool-time skip request over Thrift: a result code, a hand-info struct
 * and a list of money changes. Each property setter raises a matching flag in the private Isset
 * struct, and Write emits only flagged fields, so a property that was never assigned is left out
 * of the output entirely. Read walks the incoming fields by ID. It hands nested structs and list
 * elements to their own Read methods and skips anything with an unknown ID or an unexpected wire
 * type.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AvatarSpecialtyMakerHandCoolTimeSkipAck : AckBase, TBase
  {
    private SpecialtyResult _Result;
    private AvatarSpecialtyMakerHandInfo _HandInfo;
    private List<AvatarMoneyChangeBase> _MoneyChangeList;

    public SpecialtyResult Result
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

    public AvatarSpecialtyMakerHandInfo HandInfo
    {
      get
      {
        return _HandInfo;
      }
      set
      {
        __isset.HandInfo = true;
        this._HandInfo = value;
      }
    }

    public List<AvatarMoneyChangeBase> MoneyChangeList
    {
      get
      {
        return _MoneyChangeList;
      }
      set
      {
        __isset.MoneyChangeList = true;
        this._MoneyChangeList = value;
      }
    }

    /// <summary>
    /// Tracks which properties have been assigned through their setters. Read sets these flags only
    /// through the setters, so fields absent from the input keep whatever value and flag they had
    /// before.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool HandInfo;
      public bool MoneyChangeList;
    }

    public void Read(TProtocol ip)
    {
      // Depth is raised before any reading so that nested Read calls on HandInfo and on list
      // elements count toward the protocol's recursion limit. The finally block lowers it again
      // even if a read throws.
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
                // The cast accepts any 32-bit value, so a code with no named SpecialtyResult
                // member still lands in Result unchanged.
                Result = (SpecialtyResult)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                HandInfo = new AvatarSpecialtyMakerHandInfo();
                HandInfo.Read(ip);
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
                  // A fresh list replaces any earlier one, so a repeated field 3 keeps only the
                  // last list read. An empty wire list yields an empty, non-null list.
                  MoneyChangeList = new List<AvatarMoneyChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    AvatarMoneyChangeBase _elem1 = new AvatarMoneyChangeBase();
                    _elem1.Read(ip);
                    MoneyChangeList.Add(_elem1);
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
        TStruct struc = new TStruct("AvatarSpecialtyMakerHandCoolTimeSkipAck");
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
        // Assigning null still sets the flag, so the null check is what keeps Write from calling
        // Write on a missing struct.
        if (HandInfo != null && __isset.HandInfo)
        {
          field.Name = "HandInfo";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          HandInfo.Write(op);
          op.WriteFieldEnd();
        }
        if (MoneyChangeList != null && __isset.MoneyChangeList)
        {
          field.Name = "MoneyChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
            foreach (AvatarMoneyChangeBase _iter2 in MoneyChangeList)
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
