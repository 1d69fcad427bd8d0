/*
 * Carries one list of BoatChangeBase records as field 1, and moves it to and from a Thrift
 * protocol. Read builds a fresh list and fills it using the element count from the list header,
 * with each element reading its own nested struct. Write emits the list only when it is non-null,
 * flagged and non-empty, then writes the Stop marker.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class BoatChangeNoti : NotiBase, TBase
  {
    private List<BoatChangeBase> _BoatChangeList;
    private Isset __isset;

    public List<BoatChangeBase> BoatChangeList
    {
      get
      {
        return this._BoatChangeList;
      }
      set
      {
        this.__isset.BoatChangeList = true;
        this._BoatChangeList = value;
      }
    }

    public void Read(TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        iprot.ReadStructBegin();
        while (true)
        {
          TField field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
            break;
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.List)
              {
                // Replaces any earlier list, so a repeated field 1 discards the elements read
                // before it.
                this.BoatChangeList = new List<BoatChangeBase>();
                TList tlist = iprot.ReadListBegin();
                // The loop runs exactly the header's count, so a count of 0 yields an empty but
                // flagged list.
                for (int index = 0; index < tlist.Count; ++index)
                {
                  BoatChangeBase boatChangeBase = new BoatChangeBase();
                  boatChangeBase.Read(iprot);
                  this.BoatChangeList.Add(boatChangeBase);
                }
                iprot.ReadListEnd();
                break;
              }
              TProtocolUtil.Skip(iprot, field.Type);
              break;
            default:
              TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol oprot)
    {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct tstruct = new TStruct(nameof (BoatChangeNoti));
        oprot.WriteStructBegin(tstruct);
        // An empty list is not written. A notification sent with zero changes arrives with
        // BoatChangeList null, so on the reading side null stands for both absent and empty.
        if (this.BoatChangeList != null && this.__isset.BoatChangeList && this.BoatChangeList.Count > 0)
        {
          TField field = new TField();
          field.Name = "BoatChangeList";
          field.Type = TType.List;
          field.ID = (short) 1;
          oprot.WriteFieldBegin(field);
          // The header's count is taken before iteration and must equal the number of elements the
          // foreach writes.
          oprot.WriteListBegin(new TList(TType.Struct, this.BoatChangeList.Count));
          foreach (BoatChangeBase boatChange in this.BoatChangeList)
            boatChange.Write(oprot);
          oprot.WriteListEnd();
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    private struct Isset
    {
      public bool BoatChangeList;
    }
  }
}
