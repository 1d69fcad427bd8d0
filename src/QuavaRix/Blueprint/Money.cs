/*
 * Holds a five-field Money record of int values and reads or writes it as a Thrift struct. Setters
 * raise flags in a private Isset struct, and Write emits only the flagged fields, in ID order 1 to
 * 5, followed by a stop marker. Read assigns through the setters and skips unknown IDs or wrong
 * wire types.
 */
using System;
using Thrift;
using Thrift.Protocol;

namespace QuavaRix.Blueprint
{
  /// <summary>
  /// All five properties travel as I32 with field IDs 1 to 5. There are no lists or nested structs,
  /// so neither Read nor Write has element loops.
  /// </summary>
  public class Money : TBase, TAbstractBase
  {
    private int _ID;
    private int _GoogleCoinPack;
    private int _AppleCoinPack;
    private int _GoogleCrystal;
    private int _AppleCrystal;

    /// <summary>
    /// All flags start false, so a newly constructed Money writes only the stop marker.
    /// </summary>
    private Isset __isset;
    
    /// <summary>
    /// 用于打开AppStore ,uint 
    /// </summary>
    public int ID
    {
      get
      {
        return _ID;
      }
      set
      {
        // Any value, 0 included, raises the flag and is then written. No member ever clears a
        // flag.
        __isset.ID = true;
        this._ID = value;
      }
    }

    /// <summary>
    /// GOOGLE平台现金金币兑换比例 ,uint 
    /// </summary>
    public int GoogleCoinPack
    {
      get
      {
        return _GoogleCoinPack;
      }
      set
      {
        __isset.GoogleCoinPack = true;
        this._GoogleCoinPack = value;
      }
    }

    /// <summary>
    /// APPLE平台现金金币兑换比例 ,uint 
    /// </summary>
    public int AppleCoinPack
    {
      get
      {
        return _AppleCoinPack;
      }
      set
      {
        __isset.AppleCoinPack = true;
        this._AppleCoinPack = value;
      }
    }

    /// <summary>
    /// GOOGLE平台现金钻石兑换比例 ,uint 
    /// </summary>
    public int GoogleCrystal
    {
      get
      {
        return _GoogleCrystal;
      }
      set
      {
        __isset.GoogleCrystal = true;
        this._GoogleCrystal = value;
      }
    }

    /// <summary>
    /// APPLE平台现金钻石兑换比例 ,uint 
    /// </summary>
    public int AppleCrystal
    {
      get
      {
        return _AppleCrystal;
      }
      set
      {
        __isset.AppleCrystal = true;
        this._AppleCrystal = value;
      }
    }


    /// <summary>
    /// Reads fields until Stop. Fields missing from the input keep their earlier values and flags,
    /// and a repeated ID overwrites the earlier value.
    /// </summary>
    public void Read (TProtocol ip)
    {
      // Keeps the protocol's nesting counter balanced through the finally block, even if reading
      // throws.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // Under a known ID, any type other than I32 is skipped and leaves the property and
              // its flag unchanged; cases 2 to 5 do the same.
              if (field.Type == TType.I32) {
                ID = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                GoogleCoinPack = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32) {
                AppleCoinPack = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32) {
                GoogleCrystal = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I32) {
                AppleCrystal = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              // Unknown IDs are skipped whole, so extra fields in the input do not stop the read.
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

    /// <summary>
    /// Writes the flagged fields in ascending ID order with one reused TField, whose Name, Type and
    /// ID are set fresh in each block before WriteFieldBegin.
    /// </summary>
    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("Money");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (this.__isset.ID) {
          field.Name = "ID";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ID);
          op.WriteFieldEnd();
        }
        if (this.__isset.GoogleCoinPack) {
          field.Name = "GoogleCoinPack";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(GoogleCoinPack);
          op.WriteFieldEnd();
        }
        if (this.__isset.AppleCoinPack) {
          field.Name = "AppleCoinPack";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(AppleCoinPack);
          op.WriteFieldEnd();
        }
        if (this.__isset.GoogleCrystal) {
          field.Name = "GoogleCrystal";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32(GoogleCrystal);
          op.WriteFieldEnd();
        }
        if (this.__isset.AppleCrystal) {
          field.Name = "AppleCrystal";
          field.Type = TType.I32;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI32(AppleCrystal);
          op.WriteFieldEnd();
        }
        // Read's loop ends on this marker, so it must follow the last field.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// One flag per property, with matching names, raised only by the setters.
    /// </summary>
    private struct Isset {
      public bool ID;
      public bool GoogleCoinPack;
      public bool AppleCoinPack;
      public bool GoogleCrystal;
      public bool AppleCrystal;
    }
  }
}
