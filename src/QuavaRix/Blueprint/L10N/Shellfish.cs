/*
 * Moves a two-field localized record, an integer key and one string, through a Thrift protocol.
 * Setters raise flags in the private Isset struct. Read assigns through those setters as it parses
 * fields up to the stop marker, and Write emits each field only if its flag allows. Field IDs 1
 * and 2 must match between Read, Write and any peer.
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
  /// USAGE:
  /// ID:[贝类BI_ID]
  /// NAME:[贝类BI_名称]
  /// </summary>
  public class Shellfish : TBase
  {
    private int _ID;
    private string _ExtName;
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

    /// <summary>
    /// Nested class-mirror of the primitive types (bool, int, etc) that is used to determine if the value has ever been written
    /// or not.  This is what allows for chained objects to determine whether a field has been explicitly set.
    /// </summary>
    private struct Isset {
      public bool ID;
      public bool ExtName;
    }

    public Shellfish() {
    }

    public void Read (TProtocol ip)
    {
      // Incremented before any read and decremented in finally, keeping the protocol's depth count
      // balanced when an exception escapes.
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
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.String) {
                ExtName = ip.ReadString();
              } else { 
                // A field 2 that is not a string is skipped, so ExtName keeps its previous value
                // and flag.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // Called after every field, including skipped and unknown ones, so each header read is
          // matched by an end.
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
        TStruct struc = new TStruct("Shellfish");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // ID is written whenever it was assigned, even as 0; a never-assigned ID is omitted
        // entirely.
        if (__isset.ID) {
          field.Name = "ID";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ID);
          op.WriteFieldEnd();
        }
        if (__isset.ExtName) {
          // An assigned ExtName of null or "" is not written, so a receiver sees no field 2.
          if (!string.IsNullOrEmpty(ExtName)) {
            field.Name = "ExtName";
            field.Type = TType.String;
            field.ID = 2;
            op.WriteFieldBegin(field);
            op.WriteString(ExtName);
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
