/*
 * Carries the list of blocked words as a Thrift struct with a single list field, ID 1, and reads
 * and writes it through a Thrift protocol. Assigning Words sets its presence flag, and Write
 * checks that flag along with null, so only an assigned, non-null list is sent.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace CData
{
  /// <summary>
  /// Thrift struct: the words that names or chat lines may not contain.
  /// </summary>
  public class WordFilter : TBase
  {
    private List<string> _Words;

    public List<string> Words
    {
      get
      {
        return _Words;
      }
      set
      {
        __isset.Words = true;
        this._Words = value;
      }
    }


    private Isset __isset;
    private struct Isset {
      public bool Words;
    }

    public void Read (TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.List) {
                {
                  // Each read builds a new list that replaces any earlier one. The count comes
                  // from the list header, so a header of 3 reads exactly three strings.
                  Words = new List<string>();
                  TList _list = iprot.ReadListBegin();
                  for( int _i = 0; _i < _list.Count; ++_i)
                  {
                    Words.Add(iprot.ReadString());
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                // A field 1 that is not a list is skipped, and any earlier Words list is kept.
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("WordFilter");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        if (Words != null && __isset.Words) {
          field.Name = "Words";
          field.Type = TType.List;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          {
            // The header carries the element type and the current count. An empty list is still
            // written as a zero-length list, so the reader gets an empty Words rather than none.
            oprot.WriteListBegin(new TList(TType.String, Words.Count));
            foreach (string _iter in Words)
            {
              oprot.WriteString(_iter);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

  }

}
