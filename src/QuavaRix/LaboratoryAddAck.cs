/*
 * Holds a result code plus two change lists: LaboratoryChangeBase entries and
 * AvatarMoneyChangeBase entries. It reads and writes these through a Thrift protocol. Each
 * property setter raises a flag in __isset, and Write emits only flagged fields, so a new instance
 * serializes as a bare stop marker. Read walks the incoming fields until the stop marker and fills
 * properties by field ID. It hands each list element to that element type's own Read.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;


namespace QuavaRix
{
  public class LaboratoryAddAck : AckBase, TBase
  {
    private LaboratoryResult _Result;
    private List<LaboratoryChangeBase> _LaboratoryChangeList;
    private List<AvatarMoneyChangeBase> _MoneyChangeList;
    /// <summary>
    /// Records which properties were assigned through their setters. As a struct it starts all
    /// false, and assigning null or 0 still counts as set.
    /// </summary>
    private LaboratoryAddAck.Isset __isset;

    public LaboratoryResult Result
    {
      get
      {
        return this._Result;
      }
      set
      {
        // The flag is raised on every assignment and nothing here lowers it again, so once
        // assigned the field stays eligible for Write.
        this.__isset.Result = true;
        this._Result = value;
      }
    }

    public List<LaboratoryChangeBase> LaboratoryChangeList
    {
      get
      {
        return this._LaboratoryChangeList;
      }
      set
      {
        this.__isset.LaboratoryChangeList = true;
        this._LaboratoryChangeList = value;
      }
    }

    public List<AvatarMoneyChangeBase> MoneyChangeList
    {
      get
      {
        return this._MoneyChangeList;
      }
      set
      {
        this.__isset.MoneyChangeList = true;
        this._MoneyChangeList = value;
      }
    }

    public void Read(TProtocol ip)
    {
      // The depth counter rises on entry and falls in the finally block, so it stays balanced even
      // when a nested element Read throws partway.
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        while (true)
        {
          // Each pass reads one field header. A header of type Stop ends the struct, and its ID is
          // never looked at.
          TField tfield = ip.ReadFieldBegin();
          if (tfield.Type == TType.Stop)
            break;
          // Fields are matched by numeric ID, not by name. An unknown ID, or a known ID with an
          // unexpected wire type, is skipped, so input with extra fields still parses. Fields
          // absent from the input leave their properties as they were, including values from an
          // earlier Read on the same instance.
          switch (tfield.ID)
          {
            case 1:
              // The int is cast to LaboratoryResult without a range check, so a value with no
              // named member is kept as it arrives.
              if (tfield.Type == TType.I32)
                this.Result = (LaboratoryResult) ip.ReadI32();
              else
                TProtocolUtil.Skip(ip, tfield.Type);
              break;
            case 2:
              if (tfield.Type == TType.List)
              {
                // A fresh list replaces any earlier one, so if field 2 arrives twice only the last
                // list survives.
                this.LaboratoryChangeList = new List<LaboratoryChangeBase>();
                TList tlist1 = ip.ReadListBegin();
                // The element count comes from the list header. For a header count of 3, three
                // LaboratoryChangeBase structs are read in sequence, each consuming its fields up
                // to its own stop marker.
                for (int index = 0; index < tlist1.Count; ++index)
                {
                  LaboratoryChangeBase laboratoryChangeBase = new LaboratoryChangeBase();
                  laboratoryChangeBase.Read(ip);
                  this.LaboratoryChangeList.Add(laboratoryChangeBase);
                }
                ip.ReadListEnd();
              }
              else
                TProtocolUtil.Skip(ip, tfield.Type);
              break;
            case 3:
              if (tfield.Type == TType.List)
              {
                this.MoneyChangeList = new List<AvatarMoneyChangeBase>();
                TList tlist2 = ip.ReadListBegin();
                for (int index = 0; index < tlist2.Count; ++index)
                {
                  AvatarMoneyChangeBase moneyChangeBase = new AvatarMoneyChangeBase();
                  moneyChangeBase.Read(ip);
                  this.MoneyChangeList.Add(moneyChangeBase);
                }
                ip.ReadListEnd();
              }
              else
                TProtocolUtil.Skip(ip, tfield.Type);
              break;
            default:
              TProtocolUtil.Skip(ip, tfield.Type);
              break;
          }
          // Runs after every field, skipped ones included, so the protocol's field framing stays
          // in step.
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
        TStruct tstruct = new TStruct(nameof (LaboratoryAddAck));
        op.WriteStructBegin(tstruct);
        // Result is a value type, so it is written whenever its flag is set, even when it holds 0.
        if (this.__isset.Result)
        {
          TField tfield = new TField();
          tfield.Name = nameof (Result);
          tfield.Type = TType.I32;
          tfield.ID = (short) 1;
          op.WriteFieldBegin(tfield);
          op.WriteI32((int) this.Result);
          op.WriteFieldEnd();
        }
        // A list is written only when it is flagged, non-null and non-empty. An empty list is
        // therefore dropped, and a reader of the output sees LaboratoryChangeList as null rather
        // than empty.
        if (this.__isset.LaboratoryChangeList && this.LaboratoryChangeList != null && this.LaboratoryChangeList.Count > 0)
        {
          TField tfield = new TField();
          tfield.Name = "LaboratoryChangeList";
          tfield.Type = TType.List;
          tfield.ID = (short) 2;
          op.WriteFieldBegin(tfield);
          // The header declares struct elements and the list's current Count, which must match the
          // number of elements written after it.
          op.WriteListBegin(new TList(TType.Struct, this.LaboratoryChangeList.Count));
          foreach (LaboratoryChangeBase laboratoryChangeBase in this.LaboratoryChangeList)
            laboratoryChangeBase.Write(op);
          op.WriteListEnd();
          op.WriteFieldEnd();
        }
        // Same rule as the first list: the money list needs a flag, a non-null value and at least
        // one element to appear in the output.
        if (this.__isset.MoneyChangeList && this.MoneyChangeList != null && this.MoneyChangeList.Count > 0)
        {
          TField tfield = new TField();
          tfield.Name = "MoneyChangeList";
          tfield.Type = TType.List;
          tfield.ID = (short) 3;
          op.WriteFieldBegin(tfield);
          op.WriteListBegin(new TList(TType.Struct, this.MoneyChangeList.Count));
          foreach (AvatarMoneyChangeBase moneyChangeBase in this.MoneyChangeList)
            moneyChangeBase.Write(op);
          op.WriteListEnd();
          op.WriteFieldEnd();
        }
        // The stop marker closes the field sequence that Read's loop waits for.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    private struct Isset
    {
      public bool Result;
      public bool LaboratoryChangeList;
      public bool MoneyChangeList;
    }
  }
}
