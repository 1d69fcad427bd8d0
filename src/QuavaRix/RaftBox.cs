/*
 * Holds one raft box, made of a 64-bit helper ID, a box number and two enum states, and serializes
 * it over Thrift. Raft creates one instance per list element and calls its Read and Write. Setters
 * raise Isset flags, and Write sends only the flagged fields, in ID order from 1 to 4. Read
 * decodes through the setters, which flags every field it finds.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class RaftBox : TBase
  {
    /// <summary>
    /// HelperId is the only 64-bit field, so it is read and written with ReadI64 and WriteI64
    /// rather than the I32 calls.
    /// </summary>
    private long _HelperId;
    private int _BoxNo;
    private RaftBoxHelpState _HelpState;
    private RaftBoxState _BoxState;

    public long HelperId
    {
      get
      {
        return _HelperId;
      }
      set
      {
        __isset.HelperId = true;
        this._HelperId = value;
      }
    }

    public int BoxNo
    {
      get
      {
        return _BoxNo;
      }
      set
      {
        __isset.BoxNo = true;
        this._BoxNo = value;
      }
    }

    public RaftBoxHelpState HelpState
    {
      get
      {
        return _HelpState;
      }
      set
      {
        __isset.HelpState = true;
        this._HelpState = value;
      }
    }

    public RaftBoxState BoxState
    {
      get
      {
        return _BoxState;
      }
      set
      {
        __isset.BoxState = true;
        this._BoxState = value;
      }
    }

    /// <summary>
    /// All four fields are value types, so these flags alone decide what is written. A field left
    /// at 0 without being assigned is omitted, not sent as 0.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool HelperId;
      public bool BoxNo;
      public bool HelpState;
      public bool BoxState;
    }

    /// <summary>
    /// Loops until the Stop marker. An unknown ID, or a known ID arriving with another wire type,
    /// is skipped. For example, HelperId sent as I32 is skipped and leaves the field unchanged.
    /// </summary>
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
              if (field.Type == TType.I64)
              {
                HelperId = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                BoxNo = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                // The integer is cast without validation, so an unnamed value is kept and later
                // written back unchanged.
                HelpState = (RaftBoxHelpState)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32)
              {
                BoxState = (RaftBoxState)ip.ReadI32();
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
        // This restores the protocol's depth count even if reading throws.
        ip.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// The write side mirrors Read. Each field's type and ID must match the cases there for the
    /// data to round-trip.
    /// </summary>
    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("RaftBox");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.HelperId)
        {
          field.Name = "HelperId";
          field.Type = TType.I64;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI64(HelperId);
          op.WriteFieldEnd();
        }
        if (__isset.BoxNo)
        {
          field.Name = "BoxNo";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(BoxNo);
          op.WriteFieldEnd();
        }
        if (__isset.HelpState)
        {
          field.Name = "HelpState";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32((int)HelpState);
          op.WriteFieldEnd();
        }
        if (__isset.BoxState)
        {
          field.Name = "BoxState";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          // The enum is sent as its raw integer value.
          op.WriteI32((int)BoxState);
          op.WriteFieldEnd();
        }
        // The Stop field marks the end of this box's fields, so the reader in Raft can move on to
        // the next element.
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
