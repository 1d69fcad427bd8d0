/*
 * Carries the reply to an aquarium add as a Thrift struct: a result code at field 1, a list of
 * aquarium changes at field 2 and a list of money changes at field 3. Each property setter raises
 * its flag in Isset. Read fills the properties through those setters, and Write emits only the
 * flagged slots, so an instance that is read and then written again sends back the fields it
 * received. The nested entries read and write themselves.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AquariumAddAck : AckBase, TBase
  {
    private AquariumResult _Result;
    private List<AquariumChangeBase> _AquariumChangeList;
    private List<AvatarMoneyChangeBase> _MoneyChangeList;

    public AquariumResult Result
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

    public List<AquariumChangeBase> AquariumChangeList
    {
      get
      {
        return _AquariumChangeList;
      }
      set
      {
        __isset.AquariumChangeList = true;
        this._AquariumChangeList = value;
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
    /// Presence flags, one per property. Setters turn them on and nothing here turns them off, so
    /// assigning null to a list leaves its flag set, and Write then relies on its null check to
    /// skip it.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool AquariumChangeList;
      public bool MoneyChangeList;
    }

    /// <summary>
    /// Reads fields until the Stop marker, in whatever order they arrive. A known ID with the wrong
    /// wire type, or an unknown ID, is skipped whole so the stream stays aligned. Flags are not
    /// reset first, so on a reused instance any field missing from the new data keeps its old
    /// value.
    /// </summary>
    public void Read(TProtocol ip)
    {
      // The depth count is paired with the decrement in finally, so it is restored even when a
      // nested read throws.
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
                // The cast keeps any 32-bit value, including one that matches no named
                // AquariumResult member.
                Result = (AquariumResult)ip.ReadI32();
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
                  // A fresh list is built for each occurrence, so a repeated field 2 replaces the
                  // first list rather than adding to it. A count of 0 gives an empty list that is
                  // still flagged.
                  AquariumChangeList = new List<AquariumChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    AquariumChangeBase _elem1 = new AquariumChangeBase();
                    _elem1.Read(ip);
                    AquariumChangeList.Add(_elem1);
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
                  MoneyChangeList = new List<AvatarMoneyChangeBase>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    AvatarMoneyChangeBase _elem2 = new AvatarMoneyChangeBase();
                    _elem2.Read(ip);
                    MoneyChangeList.Add(_elem2);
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
        TStruct struc = new TStruct("AquariumAddAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Result is a value type, so once its flag is set it is written even when it holds 0.
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        if (AquariumChangeList != null && __isset.AquariumChangeList)
        {
          field.Name = "AquariumChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // Example: three entries produce a header of element type Struct and count 3, followed
            // by three nested structs. An empty list that is set still writes a header with count
            // 0.
            op.WriteListBegin(new TList(TType.Struct, AquariumChangeList.Count));
            foreach (AquariumChangeBase _iter3 in AquariumChangeList)
            {
              _iter3.Write(op);
            }
            op.WriteListEnd();
          }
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
            foreach (AvatarMoneyChangeBase _iter4 in MoneyChangeList)
            {
              _iter4.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The Stop marker is what ends the field loop in Read on the receiving side.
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
