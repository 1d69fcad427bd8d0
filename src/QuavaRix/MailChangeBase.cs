/*
 * Holds up to two nested changes, a MailChangeAdd under ID 1 and a MailChangeRemove under ID 2,
 * and leaves their encoding to those types. Neither Read nor Write enforces that only one is
 * present, so both may be set, read and written.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  /// <summary>
  /// Used as the element type of MailReadAck.MailChangeList, where each element is read with this
  /// Read.
  /// </summary>
  public class MailChangeBase : TBase
  {
    private MailChangeAdd _MailChangeAdd;
    private MailChangeRemove _MailChangeRemove;

    public MailChangeAdd MailChangeAdd
    {
      get
      {
        return _MailChangeAdd;
      }
      set
      {
        __isset.MailChangeAdd = true;
        this._MailChangeAdd = value;
      }
    }

    public MailChangeRemove MailChangeRemove
    {
      get
      {
        return _MailChangeRemove;
      }
      set
      {
        __isset.MailChangeRemove = true;
        this._MailChangeRemove = value;
      }
    }

    /// <summary>
    /// Separate flags let a change carry just an add, just a remove, or both.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool MailChangeAdd;
      public bool MailChangeRemove;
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
                // The property is assigned before its Read runs, so its flag is raised even if the
                // nested read then throws.
                MailChangeAdd = new MailChangeAdd();
                MailChangeAdd.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                MailChangeRemove = new MailChangeRemove();
                // Reads the removal's list of mail numbers from the same protocol position.
                MailChangeRemove.Read(ip);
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
        TStruct struc = new TStruct("MailChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Each nested struct is written only when it is non-null and its flag is raised. Write
        // keeps ID order, with the add first and the remove second.
        if (MailChangeAdd != null && __isset.MailChangeAdd)
        {
          field.Name = "MailChangeAdd";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          MailChangeAdd.Write(op);
          op.WriteFieldEnd();
        }
        if (MailChangeRemove != null && __isset.MailChangeRemove)
        {
          field.Name = "MailChangeRemove";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          MailChangeRemove.Write(op);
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
