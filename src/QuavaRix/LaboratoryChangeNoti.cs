/*
 * Carries one optional list of LaboratoryChangeBase entries as field 1 and converts it to and from
 * a Thrift protocol. Read builds a new list, sized by the count in the list header, and fills it
 * through LaboratoryChangeBase.Read. Write emits the list only when it is flagged, non-null and
 * non-empty, so an instance without changes writes only the stop marker.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;


namespace QuavaRix
{
  public class LaboratoryChangeNoti : NotiBase, TBase
  {
    private List<LaboratoryChangeBase> _LaboratoryChangeList;
    /// <summary>
    /// Its one flag starts false and is raised by the setter even when null is assigned.
    /// </summary>
    private LaboratoryChangeNoti.Isset __isset;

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
              if (tfield.Type == TType.List)
              {
                // Reading replaces the list rather than appending, so any list from an earlier
                // Read on this instance is discarded.
                this.LaboratoryChangeList = new List<LaboratoryChangeBase>();
                TList tlist = ip.ReadListBegin();
                // The header count drives the loop. A count of 0 produces an empty list, but Write
                // would never emit that case, since it omits empty lists.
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
        TStruct tstruct = new TStruct(nameof (LaboratoryChangeNoti));
        op.WriteStructBegin(tstruct);
        // An empty list is dropped here, so after a round trip the receiving side sees null
        // instead of an empty list.
        if (this.__isset.LaboratoryChangeList && this.LaboratoryChangeList != null && this.LaboratoryChangeList.Count > 0)
        {
          TField tfield = new TField();
          tfield.Name = "LaboratoryChangeList";
          tfield.Type = TType.List;
          tfield.ID = (short) 1;
          op.WriteFieldBegin(tfield);
          // The declared count is taken from Count right before the elements are written, and the
          // two must agree for the reader to parse them.
          op.WriteListBegin(new TList(TType.Struct, this.LaboratoryChangeList.Count));
          foreach (LaboratoryChangeBase laboratoryChangeBase in this.LaboratoryChangeList)
            laboratoryChangeBase.Write(op);
          op.WriteListEnd();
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

    private struct Isset
    {
      public bool LaboratoryChangeList;
    }
  }
}
