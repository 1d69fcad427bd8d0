/*
 * Carries one PondFishingPlayer as nested struct field 1 and reads and writes it through the
 * player's own Read and Write. Presence comes from the setter flag, and Write also requires the
 * player to be non-null.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class PondFishingContestChangePlayerJoin : TBase
  {
    private PondFishingPlayer _Player;

    public PondFishingPlayer Player
    {
      get
      {
        return _Player;
      }
      set
      {
        __isset.Player = true;
        this._Player = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Player;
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
              if (field.Type == TType.Struct)
              {
                // Player is assigned before its fields are read, so it is marked present even when
                // the nested struct turns out empty or the read fails part way.
                Player = new PondFishingPlayer();
                Player.Read(ip);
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
        TStruct struc = new TStruct("PondFishingContestChangePlayerJoin");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Setting Player to null keeps the flag raised but drops field 1, so the written struct
        // then holds only the stop marker.
        if (Player != null && __isset.Player)
        {
          field.Name = "Player";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          Player.Write(op);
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
