/*
 * Carries the request for an action on one facility of a main quest as a Thrift struct with two
 * 32-bit fields: the quest reference (ID 1) and a facility number (ID 2). Read assigns each field
 * only when its wire type is I32. Write emits each field only when its setter has run, in ID
 * order, and then writes the stop marker.
 */
using System;
using System.Linq;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class MainQuestFacilityActionReq : ReqBase, TBase
  {
    private int _MainQuestRef;
    /// <summary>
    /// Zero is both a possible value and the default, so only the flag tells an explicit 0 apart
    /// from never set.
    /// </summary>
    private int _FacilityNo;

    public int MainQuestRef
    {
      get
      {
        return _MainQuestRef;
      }
      set
      {
        __isset.MainQuestRef = true;
        this._MainQuestRef = value;
      }
    }

    public int FacilityNo
    {
      get
      {
        return _FacilityNo;
      }
      set
      {
        __isset.FacilityNo = true;
        this._FacilityNo = value;
      }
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
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                MainQuestRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                // Field 2 is handled on its own terms, so the request still parses if the sender
                // leaves out the quest reference, or the other way round.
                FacilityNo = ip.ReadI32();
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
        TStruct struc = new TStruct("MainQuestFacilityActionReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.MainQuestRef) {
          field.Name = "MainQuestRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(MainQuestRef);
          op.WriteFieldEnd();
        }
        // Each field is checked by its own flag, so one can be sent without the other.
        if (__isset.FacilityNo) {
          field.Name = "FacilityNo";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(FacilityNo);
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
    private Isset __isset;
    private struct Isset {
      public bool MainQuestRef;
      public bool FacilityNo;
    }
  }
}
