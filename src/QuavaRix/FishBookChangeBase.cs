/*
 * Bundles up to three kinds of fish book change, collect reward, add and new size, each an
 * optional nested struct in Thrift fields 1, 2 and 3. Every setter raises its own flag, and Write
 * emits each part only when it is flagged and non-null. Any combination from none to all three may
 * be sent, since nothing here limits a message to one kind. Read creates a fresh object for each
 * struct field it meets and lets that type parse its own contents.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FishBookChangeBase : TBase
  {
    private FishBookItemChangeCollectReward _FishBookItemChangeCollectReward;
    private FishBookItemChangeAdd _FishBookItemChangeAdd;
    private FishBookItemChangeNewSize _FishBookItemChangeNewSize;

    public FishBookItemChangeCollectReward FishBookItemChangeCollectReward
    {
      get
      {
        return _FishBookItemChangeCollectReward;
      }
      set
      {
        __isset.FishBookItemChangeCollectReward = true;
        this._FishBookItemChangeCollectReward = value;
      }
    }

    public FishBookItemChangeAdd FishBookItemChangeAdd
    {
      get
      {
        return _FishBookItemChangeAdd;
      }
      set
      {
        __isset.FishBookItemChangeAdd = true;
        this._FishBookItemChangeAdd = value;
      }
    }

    public FishBookItemChangeNewSize FishBookItemChangeNewSize
    {
      get
      {
        return _FishBookItemChangeNewSize;
      }
      set
      {
        __isset.FishBookItemChangeNewSize = true;
        this._FishBookItemChangeNewSize = value;
      }
    }

    /// <summary>
    /// Separate flags let Write tell an unassigned part from one that was set; the three flags map
    /// to fields 1 to 3.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool FishBookItemChangeCollectReward;
      public bool FishBookItemChangeAdd;
      public bool FishBookItemChangeNewSize;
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
          // Parts can arrive in any order and each case is independent, so a message with fields 3
          // and 1 fills both properties.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.Struct)
              {
                // Creating a new object per occurrence means a repeated field 1 replaces the
                // earlier part instead of merging with it.
                FishBookItemChangeCollectReward = new FishBookItemChangeCollectReward();
                FishBookItemChangeCollectReward.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                FishBookItemChangeAdd = new FishBookItemChangeAdd();
                FishBookItemChangeAdd.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                FishBookItemChangeNewSize = new FishBookItemChangeNewSize();
                FishBookItemChangeNewSize.Read(ip);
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
        // The decrement in finally keeps the depth count balanced if a nested Read throws.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("FishBookChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // The null check plus the flag means a part set to null through the setter is flagged but
        // skipped, so readers see it as absent.
        if (FishBookItemChangeCollectReward != null && __isset.FishBookItemChangeCollectReward)
        {
          field.Name = "FishBookItemChangeCollectReward";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          FishBookItemChangeCollectReward.Write(op);
          op.WriteFieldEnd();
        }
        if (FishBookItemChangeAdd != null && __isset.FishBookItemChangeAdd)
        {
          field.Name = "FishBookItemChangeAdd";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          FishBookItemChangeAdd.Write(op);
          op.WriteFieldEnd();
        }
        if (FishBookItemChangeNewSize != null && __isset.FishBookItemChangeNewSize)
        {
          field.Name = "FishBookItemChangeNewSize";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          FishBookItemChangeNewSize.Write(op);
          op.WriteFieldEnd();
        }
        // The stop marker is written even when no part was sent, which still gives a valid empty
        // struct.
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
