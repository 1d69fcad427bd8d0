/*
 * Holds a street shop's state and moves it to and from a Thrift protocol: a capacity, a list of
 * shop items, the time advertising becomes possible and a notice text. Each property setter
 * records in the private Isset flags that a value was assigned. Write sends only the fields whose
 * flag is set, so an object built field by field sends just what the caller touched. Read fills
 * the same properties through those setters, so a decoded object re-encodes with the fields that
 * arrived, apart from empty lists and empty strings, which Write drops.
 */
using QuavaRix.Blueprint;using System;using System.Collections;using System.Collections.Generic;using System.Net;using Thrift;using Thrift.Collections;using System.Runtime.Serialization;using Thrift.Protocol;using Thrift.Transport;namespace QuavaRix {

	/// <summary>
	/// 길거리상점
	/// </summary>
	public class RoadShop : TBase, TAbstractBase
	{
	  /// <summary>
	  /// Values live here, while presence is tracked separately in __isset, so a Capacity of 0 that
	  /// was assigned and one never assigned look the same here but differ on the wire.
	  /// </summary>
	  private short _Capacity;
	  private List<RoadShopItem> _RoadShopItemList;
	  private DateTime _CanAdvertAt;
	  private string _Notice;

	  public short Capacity
	  {
	    get
	    {
	      return _Capacity;
	    }
	    set
	    {
	      // The flag is set on every assignment, even of a default value or null; Write adds null
	      // and emptiness checks only for the reference fields.
	      __isset.Capacity = true;
	      this._Capacity = value;
	    }
	  }

	  public List<RoadShopItem> RoadShopItemList
	  {
	    get
	    {
	      return _RoadShopItemList;
	    }
	    set
	    {
	      __isset.RoadShopItemList = true;
	      this._RoadShopItemList = value;
	    }
	  }

	  /// <summary>
	  /// 광고가능시각
	  /// </summary>
  	public DateTime CanAdvertAt
  	{
  	  get
  	  {
  	    return _CanAdvertAt;
  	  }
  	  set
  	  {
  	    __isset.CanAdvertAt = true;
  	    _CanAdvertAt = value;
  	  }
  	}

	  /// <summary>
	  /// 공지사항
	  /// </summary>
  	public string Notice
  	{
  	  get
  	  {
  	    return _Notice;
  	  }
  	  set
  	  {
  	    __isset.Notice = true;
  	    this._Notice = value;
  	  }
  	}

	  /// <summary>
	  /// Reads fields until the Stop marker, matching each by ID and wire type. A known ID carrying
	  /// an unexpected type is skipped rather than failing, and so is any unknown ID. Fields absent
	  /// from the input leave the current values and flags untouched, so reading into a reused
	  /// instance keeps earlier data.
	  /// </summary>
	  public void Read (Thrift.Protocol.TProtocol iprot)
	  {
	    // The depth guard limits nesting through the item structs, and the finally block lowers it
	    // again even when reading throws.
	    iprot.IncrementRecursionDepth();
	    try
	    {
	      TField field;
	      iprot.ReadStructBegin();
	      while (true)
	      {
	        field = iprot.ReadFieldBegin();
	        if (field.Type == Thrift.Protocol.TType.Stop) {
	          break;
	        }
	        switch (field.ID)
	        {
	          case 1:
	            if (field.Type == TType.I16) {
	              Capacity = iprot.ReadI16();
	            } else { 
	              TProtocolUtil.Skip(iprot, field.Type);
	            }
	            break;
	          case 2:
	            if (field.Type == TType.List) {
	              {
	                // A fresh list replaces any earlier one, and each element reads its own struct
	                // from the same protocol in wire order.
	                RoadShopItemList = new List<RoadShopItem>();
	                TList _list194 = iprot.ReadListBegin();
	                for( int _i195 = 0; _i195 < _list194.Count; ++_i195)
	                {
	                  RoadShopItem _elem196 = new RoadShopItem();
	                  _elem196 = new RoadShopItem();
	                  _elem196.Read(iprot);
	                  RoadShopItemList.Add(_elem196);
	                }
	                iprot.ReadListEnd();
	              }
	            } else { 
	              TProtocolUtil.Skip(iprot, field.Type);
	            }
	            break;
	          case 3:
	            if (field.Type == TType.I64) {
	              // Field 3 carries DateTime ticks, matching Write's CanAdvertAt.Ticks; the
	              // DateTimeKind is not carried, so the rebuilt value has Unspecified kind.
	              CanAdvertAt = new DateTime(iprot.ReadI64());
	            } else { 
	              TProtocolUtil.Skip(iprot, field.Type);
	            }
	            break;
	          case 4:
	            if (field.Type == TType.String) {
	              Notice = iprot.ReadString();
	            } else { 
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

	  public void Write(Thrift.Protocol.TProtocol oprot)
	  {
	    oprot.IncrementRecursionDepth();
	    try
	    {
	      TStruct struc = new TStruct("RoadShop");
	      TField field = new TField();
	      oprot.WriteStructBegin(struc);
	      if (__isset.Capacity) {
	        field.Name = "Capacity";
	        field.Type = TType.I16;
	        field.ID = 1;
	        oprot.WriteFieldBegin(field);
	        oprot.WriteI16(Capacity);
	        oprot.WriteFieldEnd();
	      }
	      // An empty list is not written at all. With RoadShopItemList set to a zero-count list,
	      // field 2 is omitted, and a reader then leaves its RoadShopItemList null.
	      if (RoadShopItemList != null && __isset.RoadShopItemList) {
	        if (RoadShopItemList.Count > 0) {
	          field.Name = "RoadShopItemList";
	          field.Type = TType.List;
	          field.ID = 2;
	          oprot.WriteFieldBegin(field);
	          {
	            oprot.WriteListBegin(new TList(TType.Struct, RoadShopItemList.Count));
	            foreach (RoadShopItem _iter197 in RoadShopItemList)
	            {
	              _iter197.Write(oprot);
	            }
	            oprot.WriteListEnd();
	          }
	          oprot.WriteFieldEnd();
	        }
	      }
	      if (__isset.CanAdvertAt) {
	        field.Name = "CanAdvertAt";
	        field.Type = TType.I64;
	        field.ID = 3;
	        oprot.WriteFieldBegin(field);
	        oprot.WriteI64(CanAdvertAt.Ticks);
	        oprot.WriteFieldEnd();
	      }
	      // A null or empty Notice is omitted even when flagged, so an empty string comes back as
	      // null after a round trip.
	      if (__isset.Notice && !string.IsNullOrEmpty(Notice)) {
	        field.Name = "Notice";
	        field.Type = TType.String;
	        field.ID = 4;
	        oprot.WriteFieldBegin(field);
	        oprot.WriteString(Notice);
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

	  private Isset __isset;
	  private struct Isset {
	    public bool Capacity;
	    public bool RoadShopItemList;
	    public bool CanAdvertAt;
	    public bool Notice;
	  }
	}

}
