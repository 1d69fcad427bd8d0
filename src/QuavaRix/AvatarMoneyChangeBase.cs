/*
 * Wraps up to three nested structs for Thrift serialization: AvatarMoneyChangeCoin,
 * AvatarMoneyChangeCrystal and AvatarMoneyChangeHeart under field IDs 1 to 3. Read creates a new
 * child for each struct-typed field and lets that child's Read consume the nested fields from the
 * same protocol, then resumes its loop. Write passes each present child to its own Write between
 * field header and footer. Any subset of the three may be present, and an absent child stays null.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AvatarMoneyChangeBase : TBase
  {
    private AvatarMoneyChangeCoin _AvatarMoneyChangeCoin;
    private AvatarMoneyChangeCrystal _AvatarMoneyChangeCrystal;
    private AvatarMoneyChangeHeart _AvatarMoneyChangeHeart;

    public AvatarMoneyChangeCoin AvatarMoneyChangeCoin
    {
      get
      {
        return _AvatarMoneyChangeCoin;
      }
      set
      {
        __isset.AvatarMoneyChangeCoin = true;
        this._AvatarMoneyChangeCoin = value;
      }
    }

    public AvatarMoneyChangeCrystal AvatarMoneyChangeCrystal
    {
      get
      {
        return _AvatarMoneyChangeCrystal;
      }
      set
      {
        __isset.AvatarMoneyChangeCrystal = true;
        this._AvatarMoneyChangeCrystal = value;
      }
    }

    public AvatarMoneyChangeHeart AvatarMoneyChangeHeart
    {
      get
      {
        return _AvatarMoneyChangeHeart;
      }
      set
      {
        __isset.AvatarMoneyChangeHeart = true;
        this._AvatarMoneyChangeHeart = value;
      }
    }

    /// <summary>
    /// A flag alone does not decide output here. Write also requires a non-null child, because
    /// assigning null through a setter still raises the flag.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool AvatarMoneyChangeCoin;
      public bool AvatarMoneyChangeCrystal;
      public bool AvatarMoneyChangeHeart;
    }

    public void Read(TProtocol ip)
    {
      // Each child's Read raises the depth again, so the count follows the nesting. The finally
      // block restores it even if a child throws partway through the stream.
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
              // A field 1 of any other type is skipped, and the Coin child stays as it was, which
              // is null on a new object.
              if (field.Type == TType.Struct)
              {
                AvatarMoneyChangeCoin = new AvatarMoneyChangeCoin();
                AvatarMoneyChangeCoin.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                AvatarMoneyChangeCrystal = new AvatarMoneyChangeCrystal();
                AvatarMoneyChangeCrystal.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                AvatarMoneyChangeHeart = new AvatarMoneyChangeHeart();
                AvatarMoneyChangeHeart.Read(ip);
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
        TStruct struc = new TStruct("AvatarMoneyChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Children are written in ID order 1, 2, 3. For example, with only Heart set, the output
        // is one struct field with ID 3 followed by the stop marker.
        if (AvatarMoneyChangeCoin != null && __isset.AvatarMoneyChangeCoin)
        {
          field.Name = "AvatarMoneyChangeCoin";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          AvatarMoneyChangeCoin.Write(op);
          op.WriteFieldEnd();
        }
        if (AvatarMoneyChangeCrystal != null && __isset.AvatarMoneyChangeCrystal)
        {
          field.Name = "AvatarMoneyChangeCrystal";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          AvatarMoneyChangeCrystal.Write(op);
          op.WriteFieldEnd();
        }
        if (AvatarMoneyChangeHeart != null && __isset.AvatarMoneyChangeHeart)
        {
          field.Name = "AvatarMoneyChangeHeart";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          AvatarMoneyChangeHeart.Write(op);
          op.WriteFieldEnd();
        }
        // The stop marker is written even when no child is present. The output is then a
        // well-formed empty struct, which Read decodes to an object with all three children null.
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
