/*
 * Holds one record of an I16 level and thirteen 32-bit integers, and moves it to and from a Thrift
 * protocol. Each setter raises a flag in the private Isset struct. Write sends only flagged
 * fields, and Read assigns through the setters, so decoded fields are flagged too. Lv is field 1,
 * CoinPerCrystal is field 2, and CoinPack1 to CoinPack12 are fields 3 to 14. Read and Write must
 * agree on every ID and type.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix.Blueprint
{
  /// <summary>
  /// 金幣商場
  /// </summary>
  public class CoinPack : TBase
  {
    /// <summary>
    /// 等級
    /// </summary>
    public short Lv
    {
      get
      {
        return _Lv;
      }
      set
      {
        // Flagging happens on any assignment, so a level of 0 is still written.
        __isset.Lv = true;
        this._Lv = value;
      }
    }

    /// <summary>
    /// 1鑽換幾金幣
    /// </summary>
    public int CoinPerCrystal
    {
      get
      {
        return _CoinPerCrystal;
      }
      set
      {
        // The value is kept exactly as assigned. No member here checks its range or derives it
        // from another field.
        __isset.CoinPerCrystal = true;
        this._CoinPerCrystal = value;
      }
    }

    /// <summary>
    /// 1鑽4000金幣
    /// </summary>
    public int CoinPack1
    {
      // Every CoinPack property is a plain stored integer. Nothing in this class computes it from
      // Lv or CoinPerCrystal, so any formula has to be applied before the value is set.
      get
      {
        return _CoinPack1;
      }
      set
      {
        __isset.CoinPack1 = true;
        this._CoinPack1 = value;
      }
    }

    /// <summary>
    /// 1鑽(CoinPerCrystal+50+(Lv-1)*2)金幣
    /// </summary>
    public int CoinPack2
    {
      get
      {
        return _CoinPack2;
      }
      set
      {
        __isset.CoinPack2 = true;
        this._CoinPack2 = value;
      }
    }

    /// <summary>
    /// 2鑽(CoinPerCrystal+50+(Lv-1)*5/2)金幣
    /// </summary>
    public int CoinPack3
    {
      get
      {
        return _CoinPack3;
      }
      set
      {
        __isset.CoinPack3 = true;
        this._CoinPack3 = value;
      }
    }

    /// <summary>
    /// 5鑽(CoinPerCrystal+50*3+(Lv-1)*3)金幣
    /// </summary>
    public int CoinPack4
    {
      get
      {
        return _CoinPack4;
      }
      set
      {
        __isset.CoinPack4 = true;
        this._CoinPack4 = value;
      }
    }

    /// <summary>
    /// 10鑽(CoinPerCrystal+50*4+Lv*7/2)
    /// </summary>
    public int CoinPack5
    {
      get
      {
        return _CoinPack5;
      }
      set
      {
        __isset.CoinPack5 = true;
        this._CoinPack5 = value;
      }
    }

    /// <summary>
    /// 每次商會隨機出現2個金幣包(25%出現)
    /// </summary>
    public int CoinPack6
    {
      get
      {
        return _CoinPack6;
      }
      set
      {
        __isset.CoinPack6 = true;
        this._CoinPack6 = value;
      }
    }

    /// <summary>
    /// 隨機給4000~10000
    /// </summary>
    public int CoinPack7
    {
      get
      {
        return _CoinPack7;
      }
      set
      {
        __isset.CoinPack7 = true;
        this._CoinPack7 = value;
      }
    }

    /// <summary>
    /// 隨機給8000~26000
    /// </summary>
    public int CoinPack8
    {
      get
      {
        return _CoinPack8;
      }
      set
      {
        __isset.CoinPack8 = true;
        this._CoinPack8 = value;
      }
    }

    /// <summary>
    /// 隨機給16000~52000
    /// </summary>
    public int CoinPack9
    {
      get
      {
        return _CoinPack9;
      }
      set
      {
        __isset.CoinPack9 = true;
        this._CoinPack9 = value;
      }
    }

    /// <summary>
    /// 隨機給32000~104000
    /// </summary>
    public int CoinPack10
    {
      get
      {
        return _CoinPack10;
      }
      set
      {
        __isset.CoinPack10 = true;
        this._CoinPack10 = value;
      }
    }

    /// <summary>
    /// 隨機給64000~208000
    /// </summary>
    public int CoinPack11
    {
      get
      {
        return _CoinPack11;
      }
      set
      {
        __isset.CoinPack11 = true;
        this._CoinPack11 = value;
      }
    }

    /// <summary>
    /// 隨機給128000~416000
    /// </summary>
    public int CoinPack12
    {
      get
      {
        return _CoinPack12;
      }
      set
      {
        __isset.CoinPack12 = true;
        this._CoinPack12 = value;
      }
    }

    public void Read (TProtocol ip)
    {
      // The matching decrement sits in finally, so the depth counter is restored even when
      // decoding fails.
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
              // Field 1 must arrive as I16. A level encoded as I32 does not match and is skipped,
              // leaving Lv unset.
              if (field.Type == TType.I16) {
                Lv = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              // Fields 2 to 14 all require I32. Any other wire type for them is skipped instead of
              // being converted.
              if (field.Type == TType.I32) {
                CoinPerCrystal = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32) {
                CoinPack1 = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32) {
                CoinPack2 = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I32) {
                CoinPack3 = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I32) {
                CoinPack4 = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.I32) {
                CoinPack5 = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == TType.I32) {
                CoinPack6 = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 9:
              if (field.Type == TType.I32) {
                CoinPack7 = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 10:
              if (field.Type == TType.I32) {
                CoinPack8 = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 11:
              if (field.Type == TType.I32) {
                CoinPack9 = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 12:
              if (field.Type == TType.I32) {
                CoinPack10 = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 13:
              if (field.Type == TType.I32) {
                CoinPack11 = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 14:
              if (field.Type == TType.I32) {
                CoinPack12 = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs are skipped, so extra fields in the input do not stop decoding.
            default: 
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // Runs after every field, skipped ones included, to close that field's framing.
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
    /// Writes each flagged field in ID order inside a struct frame named CoinPack, then a Stop
    /// marker. Unflagged fields are left out.
    /// </summary>
    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("CoinPack");
        op.WriteStructBegin(struc);
        // A single TField is reused. Each block resets name, type and ID before writing its
        // header.
        TField field = new TField();
        if (__isset.Lv) {
          field.Name = "Lv";
          // The type here has to stay I16 to match both WriteI16 and the check in Read.
          field.Type = TType.I16;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI16(Lv);
          op.WriteFieldEnd();
        }
        if (__isset.CoinPerCrystal) {
          field.Name = "CoinPerCrystal";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(CoinPerCrystal);
          op.WriteFieldEnd();
        }
        // For the packs, the ID is the pack number plus 2. For example, CoinPack1 is ID 3 and
        // CoinPack12 is ID 14.
        if (__isset.CoinPack1) {
          field.Name = "CoinPack1";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(CoinPack1);
          op.WriteFieldEnd();
        }
        if (__isset.CoinPack2) {
          field.Name = "CoinPack2";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32(CoinPack2);
          op.WriteFieldEnd();
        }
        if (__isset.CoinPack3) {
          field.Name = "CoinPack3";
          field.Type = TType.I32;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI32(CoinPack3);
          op.WriteFieldEnd();
        }
        if (__isset.CoinPack4) {
          field.Name = "CoinPack4";
          field.Type = TType.I32;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteI32(CoinPack4);
          op.WriteFieldEnd();
        }
        if (__isset.CoinPack5) {
          field.Name = "CoinPack5";
          field.Type = TType.I32;
          field.ID = 7;
          op.WriteFieldBegin(field);
          op.WriteI32(CoinPack5);
          op.WriteFieldEnd();
        }
        if (__isset.CoinPack6) {
          field.Name = "CoinPack6";
          field.Type = TType.I32;
          field.ID = 8;
          op.WriteFieldBegin(field);
          op.WriteI32(CoinPack6);
          op.WriteFieldEnd();
        }
        if (__isset.CoinPack7) {
          field.Name = "CoinPack7";
          field.Type = TType.I32;
          field.ID = 9;
          op.WriteFieldBegin(field);
          op.WriteI32(CoinPack7);
          op.WriteFieldEnd();
        }
        if (__isset.CoinPack8) {
          field.Name = "CoinPack8";
          field.Type = TType.I32;
          field.ID = 10;
          op.WriteFieldBegin(field);
          op.WriteI32(CoinPack8);
          op.WriteFieldEnd();
        }
        if (__isset.CoinPack9) {
          field.Name = "CoinPack9";
          field.Type = TType.I32;
          field.ID = 11;
          op.WriteFieldBegin(field);
          op.WriteI32(CoinPack9);
          op.WriteFieldEnd();
        }
        if (__isset.CoinPack10) {
          field.Name = "CoinPack10";
          field.Type = TType.I32;
          field.ID = 12;
          op.WriteFieldBegin(field);
          op.WriteI32(CoinPack10);
          op.WriteFieldEnd();
        }
        if (__isset.CoinPack11) {
          field.Name = "CoinPack11";
          field.Type = TType.I32;
          field.ID = 13;
          op.WriteFieldBegin(field);
          op.WriteI32(CoinPack11);
          op.WriteFieldEnd();
        }
        if (__isset.CoinPack12) {
          field.Name = "CoinPack12";
          field.Type = TType.I32;
          field.ID = 14;
          op.WriteFieldBegin(field);
          op.WriteI32(CoinPack12);
          op.WriteFieldEnd();
        }
        // Ends the field list, which is what lets Read's loop exit.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// A short, so levels are limited to -32768 to 32767, matching the I16 wire type.
    /// </summary>
    private short _Lv;
    private int _CoinPerCrystal;
    private int _CoinPack1;
    private int _CoinPack2;
    private int _CoinPack3;
    private int _CoinPack4;
    private int _CoinPack5;
    private int _CoinPack6;
    private int _CoinPack7;
    private int _CoinPack8;
    private int _CoinPack9;
    private int _CoinPack10;
    private int _CoinPack11;
    private int _CoinPack12;
    /// <summary>
    /// All values start at 0 and all flags false. Writing a fresh instance sends no fields.
    /// </summary>
    public CoinPack() {
    }
    /// <summary>
    /// <seealso cref="Isset"/> for each field.
    /// </summary>
    private Isset __isset;
    /// <summary>
    /// One flag per property, set only by that property's setter.
    /// </summary>
    private struct Isset {
      public bool Lv;
      public bool CoinPerCrystal;
      public bool CoinPack1;
      public bool CoinPack2;
      public bool CoinPack3;
      public bool CoinPack4;
      public bool CoinPack5;
      public bool CoinPack6;
      public bool CoinPack7;
      public bool CoinPack8;
      public bool CoinPack9;
      public bool CoinPack10;
      public bool CoinPack11;
      public bool CoinPack12;
    }
  }

}
