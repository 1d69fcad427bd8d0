/*
 * Describes one box state change as five scalar fields: BoatRef (I32), BoxNo (I16), BoxState and
 * HelpState (enums carried as I32) and HelperId (I64). It moves them to and from a Thrift
 * protocol. Setters flag presence, and Read sets each field that arrives with the expected type
 * while skipping the rest. Write emits every flagged field in ID order with no null checks, since
 * all values are value types. A field that was never set stays off the wire, so a reader keeps its
 * default and an unset flag.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class BoatChangeBoxState : TBase
  {
    private int _BoatRef;
    private short _BoxNo;
    private BoatBoxState _BoxState;
    private BoatBoxHelpState _HelpState;
    private long _HelperId;
    private Isset __isset;

    public int BoatRef
    {
      get
      {
        return this._BoatRef;
      }
      set
      {
        this.__isset.BoatRef = true;
        this._BoatRef = value;
      }
    }

    public short BoxNo
    {
      get
      {
        return this._BoxNo;
      }
      set
      {
        this.__isset.BoxNo = true;
        this._BoxNo = value;
      }
    }

    public BoatBoxState BoxState
    {
      get
      {
        return this._BoxState;
      }
      set
      {
        this.__isset.BoxState = true;
        this._BoxState = value;
      }
    }

    public BoatBoxHelpState HelpState
    {
      get
      {
        return this._HelpState;
      }
      set
      {
        this.__isset.HelpState = true;
        this._HelpState = value;
      }
    }

    public long HelperId
    {
      get
      {
        return this._HelperId;
      }
      set
      {
        this.__isset.HelperId = true;
        this._HelperId = value;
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
              if (field.Type == TType.I32)
              {
                this.BoatRef = iprot.ReadI32();
                break;
              }
              TProtocolUtil.Skip(iprot, field.Type);
              break;
            case 2:
              if (field.Type == TType.I16)
              {
                this.BoxNo = iprot.ReadI16();
                break;
              }
              TProtocolUtil.Skip(iprot, field.Type);
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                // The raw int32 is cast to BoatBoxState with no range check, so any number sent is
                // stored unchanged. Write casts it back to int, so such values round-trip intact.
                this.BoxState = (BoatBoxState) iprot.ReadI32();
                break;
              }
              TProtocolUtil.Skip(iprot, field.Type);
              break;
            case 4:
              if (field.Type == TType.I32)
              {
                // HelpState gets the same unchecked cast as BoxState.
                this.HelpState = (BoatBoxHelpState) iprot.ReadI32();
                break;
              }
              TProtocolUtil.Skip(iprot, field.Type);
              break;
            case 5:
              if (field.Type == TType.I64)
              {
                // HelperId needs a 64-bit wire type. A field 5 sent as I32 fails the type test and
                // is skipped, leaving HelperId unset.
                this.HelperId = iprot.ReadI64();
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
        TStruct tstruct = new TStruct(nameof (BoatChangeBoxState));
        oprot.WriteStructBegin(tstruct);
        if (this.__isset.BoatRef)
        {
          TField field = new TField();
          field.Name = "BoatRef";
          field.Type = TType.I32;
          field.ID = (short) 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(this.BoatRef);
          oprot.WriteFieldEnd();
        }
        if (this.__isset.BoxNo)
        {
          TField field = new TField();
          field.Name = "BoxNo";
          field.Type = TType.I16;
          field.ID = (short) 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(this.BoxNo);
          oprot.WriteFieldEnd();
        }
        // BoxState is written whenever it is flagged, including when it holds the enum's zero
        // value.
        if (this.__isset.BoxState)
        {
          TField field = new TField();
          field.Name = "BoxState";
          field.Type = TType.I32;
          field.ID = (short) 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int) this.BoxState);
          oprot.WriteFieldEnd();
        }
        if (this.__isset.HelpState)
        {
          TField field = new TField();
          field.Name = "HelpState";
          field.Type = TType.I32;
          field.ID = (short) 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int) this.HelpState);
          oprot.WriteFieldEnd();
        }
        // This is the only 64-bit field, so its wire type must stay I64 to match the type test in
        // Read.
        if (this.__isset.HelperId)
        {
          TField field = new TField();
          field.Name = "HelperId";
          field.Type = TType.I64;
          field.ID = (short) 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(this.HelperId);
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

    /// <summary>
    /// One flag per field, all false on a new instance; only the property setters turn them on.
    /// </summary>
    private struct Isset
    {
      public bool BoatRef;
      public bool BoxNo;
      public bool BoxState;
      public bool HelpState;
      public bool HelperId;
    }
  }
}
