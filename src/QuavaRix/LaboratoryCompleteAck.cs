/*
 * Holds a result code and a list of LaboratoryChangeBase entries as fields 1 and 2, read from and
 * written to a Thrift protocol. Setters raise __isset flags, and Write emits Result whenever it is
 * flagged. The list is written only when it is flagged, non-null and non-empty. Read dispatches on
 * field ID, skips anything unexpected, and reads list elements through LaboratoryChangeBase.Read.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;


namespace QuavaRix
{
  public class LaboratoryCompleteAck : AckBase, TBase
  {
    private LaboratoryResult _Result;
    private List<LaboratoryChangeBase> _LaboratoryChangeList;
    /// <summary>
    /// A struct of flags that all start false. It lets Write send a Result of 0 only when it was
    /// actually assigned.
    /// </summary>
    private LaboratoryCompleteAck.Isset __isset;

    public LaboratoryResult Result
    {
      get
      {
        return this._Result;
      }
      set
      {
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

    public void Read(TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        while (true)
        {
          TField tfield = ip.ReadFieldBegin();
          if (tfield.Type == TType.Stop)
            break;
          switch (tfield.ID)
          {
            case 1:
              // The int is cast to LaboratoryResult without checking that the value is a named
              // member.
              if (tfield.Type == TType.I32)
                this.Result = (LaboratoryResult) ip.ReadI32();
              else
                TProtocolUtil.Skip(ip, tfield.Type);
              break;
            case 2:
              if (tfield.Type == TType.List)
              {
                // A new list replaces any earlier one, and its length follows the count in the
                // list header. A header count of 2 reads exactly two elements before ReadListEnd.
                this.LaboratoryChangeList = new List<LaboratoryChangeBase>();
                TList tlist = ip.ReadListBegin();
                for (int index = 0; index < tlist.Count; ++index)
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
            default:
              TProtocolUtil.Skip(ip, tfield.Type);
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
        TStruct tstruct = new TStruct(nameof (LaboratoryCompleteAck));
        op.WriteStructBegin(tstruct);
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
        // Flagged but empty or null lists are left out, so a reader of the output keeps
        // LaboratoryChangeList null.
        if (this.__isset.LaboratoryChangeList && this.LaboratoryChangeList != null && this.LaboratoryChangeList.Count > 0)
        {
          TField tfield = new TField();
          tfield.Name = "LaboratoryChangeList";
          tfield.Type = TType.List;
          tfield.ID = (short) 2;
          op.WriteFieldBegin(tfield);
          op.WriteListBegin(new TList(TType.Struct, this.LaboratoryChangeList.Count));
          foreach (LaboratoryChangeBase laboratoryChangeBase in this.LaboratoryChangeList)
            laboratoryChangeBase.Write(op);
          op.WriteListEnd();
          op.WriteFieldEnd();
        }
        // Ends the field sequence so the reader's loop stops at this struct's boundary.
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
    }
  }
}
