/*
 * Defines the request to replace a road shop's notice text and the matching reply, both serialized
 * through a Thrift protocol. The request holds one string field; the reply holds a result code and
 * a list of road-shop change records. In both classes, property setters mark Isset flags that
 * Write checks, and Read matches fields by ID and wire type, skipping anything else until the Stop
 * marker.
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
  /// 공지사항 수정
  /// </summary>
  public class RoadShopNoticeModifyReq : ReqBase, TBase
  {
    private string _Notice;
    private Isset __isset;

    public RoadShopNoticeModifyReq()
    {
    }

    public string Notice
    {
      get
      {
        return _Notice;
      }
      set
      {
        // Assigning null or an empty string still raises the flag, though Write will send neither.
        __isset.Notice = true;
        this._Notice = value;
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
              if (field.Type == TType.String) {
                // Only a String-typed field 1 is taken; any other type under ID 1 is skipped and
                // Notice stays unassigned.
                Notice = ip.ReadString();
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
        TStruct struc = new TStruct("RoadShopNoticeModifyReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Needs both a value and the flag: a null or empty Notice is not written even when set, so
        // the receiver's Notice stays null.
        if (!string.IsNullOrEmpty(Notice) && __isset.Notice) {
          field.Name = "Notice";
          field.Type = TType.String;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteString(Notice);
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

    private struct Isset {
      public bool Notice;
    }
  }

  public class RoadShopNoticeModifyAck : AckBase, TBase
  {
    /// <summary>
    /// Result and the change list follow the same flag rules as the request, each written only
    /// after its setter has run.
    /// </summary>
    private RoadShopResult _Result;
    private List<RoadShopChangeBase> _RoadShopChangeList;
    private Isset __isset;

    public RoadShopNoticeModifyAck()
    {
    }

    public RoadShopResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        // Any assignment raises the flag, so a Result of the enum's zero value is still sent.
        __isset.Result = true;
        this._Result = value;
      }
    }

    /// <summary>
    /// 변화시킨 공지사항 정보 항상.
    /// </summary>
    public List<RoadShopChangeBase> RoadShopChangeList
    {
      get
      {
        return _RoadShopChangeList;
      }
      set
      {
        __isset.RoadShopChangeList = true;
        this._RoadShopChangeList = value;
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
                Result = (RoadShopResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // A new list is created for each field 2 that arrives, so a repeated field keeps
                  // only the last list read.
                  RoadShopChangeList = new List<RoadShopChangeBase>();
                  TList _list10 = ip.ReadListBegin();
                  // The loop count comes from the list header: a header of 2 means two nested
                  // RoadShopChangeBase reads before ReadListEnd.
                  for( int _i11 = 0; _i11 < _list10.Count; ++_i11)
                  {
                    RoadShopChangeBase _elem12 = new RoadShopChangeBase();
                    _elem12.Read(ip);
                    RoadShopChangeList.Add(_elem12);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              // Unknown IDs are skipped by type so later fields still parse.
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
        TStruct struc = new TStruct("RoadShopNoticeModifyAck");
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
        // An empty list is dropped along with null, so a reply built with no entries reads back
        // with RoadShopChangeList null, not empty.
        if (RoadShopChangeList != null && __isset.RoadShopChangeList && RoadShopChangeList.Count != 0) {
          field.Name = "RoadShopChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, RoadShopChangeList.Count));
            foreach (RoadShopChangeBase _iter25 in RoadShopChangeList)
            {
              _iter25.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Writing Stop ends the field sequence that Read's loop waits for.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool Result;
      public bool RoadShopChangeList;
    }
  }

}
