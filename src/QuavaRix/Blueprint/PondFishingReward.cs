/*
 * Holds three 32-bit integer reward values and converts them to and from a Thrift protocol stream.
 * Each property setter records in a private flag struct that its value was assigned, and Write
 * emits only flagged fields, so a fresh object with nothing assigned writes an empty struct. Read
 * walks field headers until the Stop marker and assigns through the setters, so every value it
 * reads is flagged and will be written again.
 */
using System;
using Thrift.Protocol;
namespace QuavaRix.Blueprint
{
  public class PondFishingReward : Thrift.Protocol.TBase
  {
    private int _RewardOrder;
    private int _RewardExp;
    private int _RewardFame;
    /// <summary>
    /// Starts with every flag false; a flag becomes true on any assignment, including assigning 0,
    /// and nothing in this class clears it.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool RewardOrder;
      public bool RewardExp;
      public bool RewardFame;
    }

    public int RewardOrder {
      get {
        return _RewardOrder;
      }
      set {
        __isset.RewardOrder = true;
        this._RewardOrder = value;
      }
    }

    public int RewardExp {
      get {
        return _RewardExp;
      }
      set {
        __isset.RewardExp = true;
        this._RewardExp = value;
      }
    }

    public int RewardFame {
      get {
        return _RewardFame;
      }
      set {
        __isset.RewardFame = true;
        this._RewardFame = value;
      }
    }


    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Paired with the decrement in the finally block, so the protocol's nesting count stays
      // balanced even when reading throws part-way through.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          // Fields are matched by numeric ID, not by name, and may arrive in any order; an ID with
          // an unexpected wire type, or an unknown ID such as 4, is skipped rather than failing.
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                RewardOrder = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                RewardExp = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                RewardFame = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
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

    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("PondFishingReward");
        oprot.WriteStructBegin(struc);
        // A single TField is reused; each block below overwrites Name, Type and ID before
        // WriteFieldBegin, so those three assignments must stay together.
        TField field = new TField();
        if (__isset.RewardOrder) {
          field.Name = "RewardOrder";
          field.Type = TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(RewardOrder);
          oprot.WriteFieldEnd();
        }
        if (__isset.RewardExp) {
          field.Name = "RewardExp";
          field.Type = TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(RewardExp);
          oprot.WriteFieldEnd();
        }
        if (__isset.RewardFame) {
          field.Name = "RewardFame";
          field.Type = TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(RewardFame);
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

  }
}
