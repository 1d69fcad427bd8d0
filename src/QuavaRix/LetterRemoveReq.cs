/*
 * Holds one letter number and serializes it as I32 field 1 of a Thrift struct. The setter flags
 * the field, Write emits it only when flagged, and Read fills it from a matching field while
 * skipping anything else.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;


namespace QuavaRix
{
  /// <summary>
  /// 信件移除
  /// </summary>
  public class LetterRemoveReq : ReqBase, TBase
  {
    private int _LetterNo;
    /// <summary>
    /// 信件编号
    /// </summary>
    public int LetterNo
    {
      get {
        return _LetterNo;
      }
      set {
        // Setting 0 still counts as present, so 0 is sent rather than omitted.
        __isset.LetterNo = true;
        this._LetterNo = value;
      }
    }


    private Isset __isset;
    private struct Isset {
      public bool LetterNo;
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
                LetterNo = ip.ReadI32();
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
        // This runs even when a read throws, which keeps the protocol's depth counter balanced for
        // later messages.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("LetterRemoveReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // If LetterNo was never assigned, the struct holds only the stop marker, and a reader
        // keeps its default of 0 with the flag false.
        if (__isset.LetterNo) {
          field.Name = "LetterNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(LetterNo);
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
