/*
 * Carries a reply made of a Result code (ID 1, an ArtifactResult sent as I32) and an optional list
 * of ArtifactChangeBase records (ID 2). Read loops over incoming fields until Stop and decodes
 * each list element as a nested struct. Write emits the code when it is flagged, and the list only
 * when it is flagged, non-null and non-empty. Each ArtifactChangeBase element may itself hold a
 * count change, a record addition, or both.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
public class ArtifactItemAddHackAck : AckBase, TBase
{
  private ArtifactResult _Result;
  private List<ArtifactChangeBase> _ArtifactChangeList;

  public ArtifactResult Result
  {
    get
    {
      return _Result;
    }
    set
    {
      __isset.Result = true;
      this._Result = value;
    }
  }

  public List<ArtifactChangeBase> ArtifactChangeList
  {
    get
    {
      return _ArtifactChangeList;
    }
    set
    {
      __isset.ArtifactChangeList = true;
      this._ArtifactChangeList = value;
    }
  }


  private Isset __isset;
  private struct Isset {
    public bool Result;
    public bool ArtifactChangeList;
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
              // Values that match no ArtifactResult member survive the cast unchanged.
              Result = (ArtifactResult)ip.ReadI32();
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.List) {
              {
                // Replaces any list already held. A header count of 0 still yields an empty list
                // with its flag set.
                ArtifactChangeList = new List<ArtifactChangeBase>();
                TList _list32 = ip.ReadListBegin();
                for( int _i33 = 0; _i33 < _list32.Count; ++_i33)
                {
                  ArtifactChangeBase _elem34 = new ArtifactChangeBase();
                  _elem34 = new ArtifactChangeBase();
                  // Each element is read into its own new object, so elements never share state
                  // with one another.
                  _elem34.Read(ip);
                  ArtifactChangeList.Add(_elem34);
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
      TStruct struc = new TStruct("ArtifactItemAddHackAck");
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
      // Both the null check and the Count > 0 check must pass. An empty change list therefore does
      // not appear on the wire, and readers see ArtifactChangeList as null.
      if (__isset.ArtifactChangeList && ArtifactChangeList != null && ArtifactChangeList.Count > 0) {
        field.Name = "ArtifactChangeList";
        field.Type = TType.List;
        field.ID = 2;
        op.WriteFieldBegin(field);
        {
          op.WriteListBegin(new TList(TType.Struct, ArtifactChangeList.Count));
          foreach (ArtifactChangeBase _iter35 in ArtifactChangeList)
          {
            _iter35.Write(op);
          }
          op.WriteListEnd();
        }
        op.WriteFieldEnd();
      }
      // Written even when no field was emitted, so an empty object still forms a complete struct.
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
