/*
 * Serializes one localized record, keyed by an integer and carrying two strings, through a Thrift
 * protocol in both directions. Assignments go through properties that raise flags in the private
 * Isset struct, and Write emits only flagged fields. Read parses fields until the stop marker and
 * assigns each recognised one through those properties. Field numbers 1, 2 and 3 are the contract
 * between the two methods and any other reader or writer.
 */
using System;
using Thrift;
using Thrift.Collections;
using QuavaRix.Blueprint.L10N;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix.Blueprint.L10N
{
  /// <summary>
  /// 随机获得排列组合多语言ID ： 日本語ID  
  /// name: 日语name字符串（不同语言相应变更）  exp
  /// Description:说明  
  /// </summary>
  public class RandomSet : TBase
  {
    private int _ID;
    private string _ExtName;
    private string _Desc;
    private Isset __isset;

    [ProtoPrimaryKey]
    public int ID
    {
      get
      {
        return _ID;
      }
      set
      {
        __isset.ID = true;
        this._ID = value;
      }
    }

    public string ExtName
    {
      get
      {
        return _ExtName;
      }
      set
      {
        __isset.ExtName = true;
        this._ExtName = value;
      }
    }

    public string Desc
    {
      get
      {
        return _Desc;
      }
      set
      {
        __isset.Desc = true;
        this._Desc = value;
      }
    }

    /// <summary>
    /// Nested class-mirror of the primitive types (bool, int, etc) that is used to determine if the value has ever been written
    /// or not.  This is what allows for chained objects to determine whether a field has been explicitly set.
    /// </summary>
    private struct Isset {
      public bool ID;
      public bool ExtName;
      public bool Desc;
    }

    public RandomSet() {
    }

    public void Read (TProtocol ip)
    {
      // Counts this struct's nesting depth on the protocol; the finally block undoes it on every
      // exit path.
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
              if (field.Type == TType.I32) {
                ID = ip.ReadI32();
              } else { 
                // A type mismatch on a known ID is consumed with Skip instead of failing, so the
                // value is dropped and the flag stays as it was.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.String) {
                ExtName = ip.ReadString();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.String) {
                Desc = ip.ReadString();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Fields this class does not know, such as ID 4, are skipped so the rest of the struct
            // still parses.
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

    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("RandomSet");
        op.WriteStructBegin(struc);
        // A single TField is reused; each block sets Name, Type and ID before WriteFieldBegin, so
        // none of the three may be left out when adding a field.
        TField field = new TField();
        if (__isset.ID) {
          field.Name = "ID";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ID);
          op.WriteFieldEnd();
        }
        if (__isset.ExtName) {
          if (!string.IsNullOrEmpty(ExtName)) {
            field.Name = "ExtName";
            field.Type = TType.String;
            field.ID = 2;
            op.WriteFieldBegin(field);
            op.WriteString(ExtName);
            op.WriteFieldEnd();
          }
        }
        // Desc needs both its flag and a non-empty value; null or "" produces no field 3 at all.
        if (__isset.Desc) {
          if (!string.IsNullOrEmpty(Desc)) {
            field.Name = "Desc";
            field.Type = TType.String;
            field.ID = 3;
            op.WriteFieldBegin(field);
            op.WriteString(Desc);
            op.WriteFieldEnd();
          }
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
