/*
 * Carries a removal result code and a list of letter changes across a Thrift protocol. Each
 * property setter flags its field as present. Write emits only flagged fields, and sends the list
 * only when it is also non-null and non-empty. Read walks the incoming fields until the stop
 * marker, skipping unknown IDs and mismatched types. Because Read assigns through the same
 * setters, a decoded object writes back the fields it received.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;


namespace QuavaRix
{
  /// <summary>
  /// 信件移除
  /// </summary>
  public class LetterRemoveAck : AckBase, TBase
  {
    private LetterResult _Result;
    public LetterResult Result
    {
      get {
        return _Result;
      }
      set {
        // Any assignment, even of the enum's default value, marks Result as present, so Write
        // sends it.
        __isset.Result = true;
        this._Result = value;
      }
    }

    private List<LetterChangeBase> _LetterChangeList;
    /// <summary>
    /// 信件变更列表
    /// </summary>
    public List<LetterChangeBase> LetterChangeList
    {
      get {
        return _LetterChangeList;
      }
      set {
        __isset.LetterChangeList = true;
        this._LetterChangeList = value;
      }
    }


    /// <summary>
    /// All flags start false, so a new instance writes only the stop marker.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool Result;
      public bool LetterChangeList;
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
                // The cast does not check the value, so a 32-bit code the enum does not define is
                // stored as it is.
                Result = (LetterResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // A new list is built each time field 2 arrives, so a repeated field replaces
                  // the earlier one. A zero-length list on the wire gives an empty list that is
                  // still flagged as present.
                  LetterChangeList = new List<LetterChangeBase>();
                  TList _list745 = ip.ReadListBegin();
                  for( int _i746 = 0; _i746 < _list745.Count; ++_i746)
                  {
                    LetterChangeBase _elem747;
                    _elem747 = new LetterChangeBase();
                    _elem747.Read(ip);
                    LetterChangeList.Add(_elem747);
                  }
                  ip.ReadListEnd();
                }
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
        TStruct struc = new TStruct("LetterRemoveAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // A flagged but empty list is treated like an absent one: nothing is written, and the
        // reader leaves the property null. Every element must be non-null, because its own Write
        // is called directly.
        if (LetterChangeList != null && __isset.LetterChangeList && LetterChangeList.Count != 0) {
          field.Name = "LetterChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, LetterChangeList.Count));
            foreach (LetterChangeBase _iter748 in LetterChangeList)
            {
              _iter748.Write(op);
            }
            op.WriteListEnd();

          }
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
