/*
 * Holds one ID-and-string pair and moves it to and from a Thrift protocol, with the ID carried as
 * a 32-bit integer and the value as a string. Setters raise flags that decide what Write sends,
 * and Read assigns through those setters.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix.Blueprint
{
  /// <summary>
  /// 常數
  /// </summary>
  public class Constant : TBase
  {
    /// <summary>
    /// 常數ID
    /// </summary>
    public ConstantType ID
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

    /// <summary>
    /// 常數值
    /// </summary>
    public string Value
    {
      get
      {
        return _Value;
      }
      set
      {
        __isset.Value = true;
        this._Value = value;
      }
    }

    public void Read (TProtocol ip)
    {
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
                // The enum cast accepts any 32-bit value, including ones with no named
                // ConstantType member, so an unknown ID reads in without error.
                ID = (ConstantType)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.String) {
                Value = ip.ReadString();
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

    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("Constant");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.ID) {
          field.Name = "ID";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // Cast back to int for the wire, so the enum's numeric values form the wire format.
          op.WriteI32((int)ID);
          op.WriteFieldEnd();
        }
        // Value needs to be flagged and non-empty. An empty string is left out, and a fresh reader
        // then leaves Value null and unflagged.
        if (!string.IsNullOrEmpty(Value) && __isset.Value) {
          field.Name = "Value";
          field.Type = TType.String;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteString(Value);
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

    private ConstantType _ID;
    private string _Value;
    /// <summary>
    /// Starts with both flags false and Value null.
    /// </summary>
    public Constant() {
    }
    /// <summary>
    /// <seealso cref="Isset"/> for each field.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool ID;
      public bool Value;
    }
  }

}
