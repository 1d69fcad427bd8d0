/*
 * Asks to accept the side quest identified by SideQuestRef, sent as a Thrift struct whose only
 * optional field has ID 1. Write includes the field only after the setter has run, and Read
 * restores it through that same setter.
 */
using System;

using Thrift.Protocol;

namespace QuavaRix
{
  public class SideQuestAcceptReq : ReqBase, TBase
  {
    private int _SideQuestRef;

    /// <summary>
    /// The flag, not the value, decides whether the field is present. SideQuestRef = 0 set
    /// explicitly is written, while an unset 0 is not.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool SideQuestRef;
    }

    public int SideQuestRef
    {
      get
      {
        return _SideQuestRef;
      }
      set
      {
        __isset.SideQuestRef = true;
        this._SideQuestRef = value;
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
              // A field 1 that arrives with another type is skipped, so SideQuestRef and its flag
              // stay as they were.
              if (field.Type == TType.I32) {
                SideQuestRef = ip.ReadI32();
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

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("SideQuestAcceptReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.SideQuestRef) {
          field.Name = "SideQuestRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(SideQuestRef);
          op.WriteFieldEnd();
        }
        // The stop marker ends the struct, and Read's loop exits when it reaches it.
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
