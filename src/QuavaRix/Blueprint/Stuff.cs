/*
 * Defines three Thrift structs: Stuff, a record of many scalar and string values; Survey, with two
 * DateTime values and a string; and SurveyTable, which maps int keys to Survey records. Every
 * property setter raises a matching flag in a private Isset struct, and Write sends only the
 * flagged fields, so a field that was never assigned is left out of the output. Read walks the
 * incoming fields until the stop marker and assigns through the same setters, so after a read the
 * flags show exactly which fields arrived. SurveyTable.Write calls Survey.Write for each value,
 * and SurveyTable.Read builds each Survey by calling Survey.Read, all on the same protocol.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix.Blueprint {

  /// <summary>
  /// 물품 정보
  /// </summary>
  public class Stuff : TBase, TAbstractBase
  {
    /// <summary>
    /// Code only changes these backing fields through the properties below, and Read uses those
    /// same properties, so every change also sets the matching __isset flag.
    /// </summary>
    private int _ID;
    private string _Name;
    private StuffType _Type;
    private int _Exp;
    private short _LevLimit;
    private int _Price;
    private bool _BoardOrder;
    private bool _RaftOrder;
    private bool _Roulette;
    private bool _TalkTree;
    private string _Desc;
    private StuffRare _Rare;
    private bool _NpcOrder;
    private short _NpcRoadShopRatio;
    private bool _DwellerOrder;
    private bool _BoatOrder;
    private int _RaftCoin;
    private int _RaftExp;
    private int _BoatExp;
    private int _BoatHelpCoin;
    private int _TimeOrderCoin;
    private int _TimeOrderExp;
    private bool _TimeOrder;
    private int _BoardOrderCoin;
    private int _BoardOrderExp;
    private int _NpcOrderCoin;
    private int _NpcOrderExp;
    private int _DwellerMissionExp;
    private int _OrderValue;
    private int _CrystalCost;
    /// <summary>
    /// Holds one flag per property, and all of them start false. Write checks these flags rather
    /// than the values, because 0, false or null can be real values that were set on purpose.
    /// </summary>
    private Isset __isset;

    /// <summary>
    /// A new instance has no flags set, so calling Write on it right away emits only the struct
    /// begin, the stop marker and the struct end.
    /// </summary>
    public Stuff() {}

    public int ID
    {
      get { return _ID;}
      // The flag is set whatever the value is. For example, ID = 0 makes Write emit field 1 with
      // 0, while a Stuff whose ID was never assigned emits no field 1.
      set { __isset.ID = true; _ID = value; }
    }

    public string Name
    {
      get { return _Name;}
      // Setting null or "" still raises the flag, but Write also checks string.IsNullOrEmpty. So
      // Name = "" is left out of the output, and a reader of that output sees Name as unset with a
      // null value.
      set { __isset.Name = true; _Name = value; }
    }

    public StuffType Type
    {
      get { return _Type;}
      // Stores any StuffType value as given. Write casts it back to int, so an undefined enum
      // value is written out unchanged.
      set { __isset.Type = true; _Type = value; }
    }

    public int Exp
    {
      get { return _Exp;}
      set { __isset.Exp = true; _Exp = value; }
    }

    public short LevLimit
    {
      get { return _LevLimit;}
      // This value is a short and is sent as I16, so its range is -32768 to 32767.
      set { __isset.LevLimit = true; _LevLimit = value; }
    }

    public int Price
    {
      get { return _Price;}
      set { __isset.Price = true; _Price = value; }
    }

    public bool BoardOrder
    {
      get { return _BoardOrder;}
      set { __isset.BoardOrder = true; _BoardOrder = value; }
    }

    public bool RaftOrder
    {
      get { return _RaftOrder;}
      set { __isset.RaftOrder = true; _RaftOrder = value; }
    }

    public bool Roulette
    {
      get { return _Roulette;}
      set { __isset.Roulette = true; _Roulette = value; }
    }

    public bool TalkTree
    {
      get { return _TalkTree;}
      set { __isset.TalkTree = true; _TalkTree = value; }
    }

    public string Desc
    {
      get { return _Desc;}
      set { __isset.Desc = true; _Desc = value; }
    }

    public StuffRare Rare
    {
      get { return _Rare;}
      set { __isset.Rare = true; _Rare = value; }
    }

    public bool NpcOrder
    {
      get { return _NpcOrder;}
      set { __isset.NpcOrder = true; _NpcOrder = value; }
    }

    public short NpcRoadShopRatio
    {
      get { return _NpcRoadShopRatio;}
      // NpcRoadShopRatio is also a short and is sent as I16, with the same range as LevLimit.
      set { __isset.NpcRoadShopRatio = true; _NpcRoadShopRatio = value; }
    }

    public bool DwellerOrder
    {
      get { return _DwellerOrder;}
      set { __isset.DwellerOrder = true; _DwellerOrder = value; }
    }

    public bool BoatOrder
    {
      get { return _BoatOrder;}
      set { __isset.BoatOrder = true; _BoatOrder = value; }
    }

    public int RaftCoin
    {
      get { return _RaftCoin;}
      set { __isset.RaftCoin = true; _RaftCoin = value; }
    }

    public int RaftExp
    {
      get { return _RaftExp;}
      set { __isset.RaftExp = true; _RaftExp = value; }
    }

    public int BoatExp
    {
      get { return _BoatExp;}
      set { __isset.BoatExp = true; _BoatExp = value; }
    }

    public int BoatHelpCoin
    {
      get { return _BoatHelpCoin;}
      set { __isset.BoatHelpCoin = true; _BoatHelpCoin = value; }
    }

    public int TimeOrderCoin
    {
      get { return _TimeOrderCoin;}
      set { __isset.TimeOrderCoin = true; _TimeOrderCoin = value; }
    }

    public int TimeOrderExp
    {
      get { return _TimeOrderExp;}
      set { __isset.TimeOrderExp = true; _TimeOrderExp = value; }
    }

    public bool TimeOrder
    {
      get { return _TimeOrder;}
      set { __isset.TimeOrder = true; _TimeOrder = value; }
    }

    public int BoardOrderCoin
    {
      get { return _BoardOrderCoin;}
      set { __isset.BoardOrderCoin = true; _BoardOrderCoin = value; }
    }

    public int BoardOrderExp
    {
      get { return _BoardOrderExp;}
      set { __isset.BoardOrderExp = true; _BoardOrderExp = value; }
    }

    public int NpcOrderCoin
    {
      get { return _NpcOrderCoin;}
      set { __isset.NpcOrderCoin = true; _NpcOrderCoin = value; }
    }

    public int NpcOrderExp
    {
      get { return _NpcOrderExp;}
      set { __isset.NpcOrderExp = true; _NpcOrderExp = value; }
    }

    public int DwellerMissionExp
    {
      get { return _DwellerMissionExp;}
      set { __isset.DwellerMissionExp = true; _DwellerMissionExp = value; }
    }

    public int OrderValue
    {
      get { return _OrderValue;}
      set { __isset.OrderValue = true; _OrderValue = value; }
    }

    public int CrystalCost
    {
      get { return _CrystalCost;}
      set { __isset.CrystalCost = true; _CrystalCost = value; }
    }

    /// <summary>
    /// Reads one struct from the protocol and fills this instance in place. Read does not clear
    /// fields that are missing from the input, so if an instance is reused, its earlier values and
    /// flags stay in place for any field ID that does not appear.
    /// </summary>
    public void Read(TProtocol ip)
    {
      // The try/finally keeps the protocol's nesting counter balanced even when a read throws
      // partway through the struct.
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        // Fields may come in any order. The loop ends only when it meets the stop marker, which
        // Write always emits last.
        while (true)
        {
          TField field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop)
            break;

          // A field counts as handled only when both its ID and its wire type match what is
          // expected. For example, field 5 sent as I32 instead of I16 is skipped, and LevLimit
          // keeps its earlier value.
          bool handled = false;
          switch (field.ID)
          {
            case 1:
              // Assigning through the property rather than the backing field is what sets
              // __isset.ID. Because of this, writing the object again re-emits the field.
              if (field.Type == TType.I32) { ID = ip.ReadI32(); handled = true; }
              break;
            case 2:
              if (field.Type == TType.String) { Name = ip.ReadString(); handled = true; }
              break;
            case 3:
              // The cast does not check the value, so an int with no named StuffType member is
              // stored as it is.
              if (field.Type == TType.I32) { Type = (StuffType)ip.ReadI32(); handled = true; }
              break;
            case 4:
              if (field.Type == TType.I32) { Exp = ip.ReadI32(); handled = true; }
              break;
            case 5:
              // ReadI16 matches the short type of LevLimit, so no conversion is needed.
              if (field.Type == TType.I16) { LevLimit = ip.ReadI16(); handled = true; }
              break;
            case 6:
              if (field.Type == TType.I32) { Price = ip.ReadI32(); handled = true; }
              break;
            case 7:
              if (field.Type == TType.Bool) { BoardOrder = ip.ReadBool(); handled = true; }
              break;
            case 8:
              if (field.Type == TType.Bool) { RaftOrder = ip.ReadBool(); handled = true; }
              break;
            case 9:
              if (field.Type == TType.Bool) { Roulette = ip.ReadBool(); handled = true; }
              break;
            case 10:
              if (field.Type == TType.Bool) { TalkTree = ip.ReadBool(); handled = true; }
              break;
            case 11:
              if (field.Type == TType.String) { Desc = ip.ReadString(); handled = true; }
              break;
            case 12:
              if (field.Type == TType.I32) { Rare = (StuffRare)ip.ReadI32(); handled = true; }
              break;
            case 13:
              if (field.Type == TType.Bool) { NpcOrder = ip.ReadBool(); handled = true; }
              break;
            case 14:
              if (field.Type == TType.I16) { NpcRoadShopRatio = ip.ReadI16(); handled = true; }
              break;
            case 15:
              if (field.Type == TType.Bool) { DwellerOrder = ip.ReadBool(); handled = true; }
              break;
            case 16:
              if (field.Type == TType.Bool) { BoatOrder = ip.ReadBool(); handled = true; }
              break;
            case 17:
              if (field.Type == TType.I32) { RaftCoin = ip.ReadI32(); handled = true; }
              break;
            case 18:
              if (field.Type == TType.I32) { RaftExp = ip.ReadI32(); handled = true; }
              break;
            case 19:
              if (field.Type == TType.I32) { BoatExp = ip.ReadI32(); handled = true; }
              break;
            case 20:
              if (field.Type == TType.I32) { BoatHelpCoin = ip.ReadI32(); handled = true; }
              break;
            case 21:
              if (field.Type == TType.I32) { TimeOrderCoin = ip.ReadI32(); handled = true; }
              break;
            case 22:
              if (field.Type == TType.I32) { TimeOrderExp = ip.ReadI32(); handled = true; }
              break;
            case 23:
              if (field.Type == TType.Bool) { TimeOrder = ip.ReadBool(); handled = true; }
              break;
            case 24:
              if (field.Type == TType.I32) { BoardOrderCoin = ip.ReadI32(); handled = true; }
              break;
            case 25:
              if (field.Type == TType.I32) { BoardOrderExp = ip.ReadI32(); handled = true; }
              break;
            case 26:
              if (field.Type == TType.I32) { NpcOrderCoin = ip.ReadI32(); handled = true; }
              break;
            case 27:
              if (field.Type == TType.I32) { NpcOrderExp = ip.ReadI32(); handled = true; }
              break;
            case 28:
              if (field.Type == TType.I32) { DwellerMissionExp = ip.ReadI32(); handled = true; }
              break;
            case 29:
              if (field.Type == TType.I32) { OrderValue = ip.ReadI32(); handled = true; }
              break;
            case 30:
              if (field.Type == TType.I32) { CrystalCost = ip.ReadI32(); handled = true; }
              break;
          }
          // Unknown field IDs and mistyped known IDs are both consumed here. This keeps the stream
          // aligned with the next field header instead of failing.
          if (!handled)
            TProtocolUtil.Skip(ip, field.Type);
          // ReadFieldEnd runs for every field, whether it was read or skipped, so each
          // ReadFieldBegin has a matching call.
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      }
      finally
      {
        ip.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Writes fields in ascending ID order, one block per flagged property. Each block is a field
    /// header, the value in the same wire type that Read expects for that ID, and a field end.
    /// </summary>
    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        // The struct name passed here is "Stuff". Read never checks it.
        op.WriteStructBegin(new TStruct("Stuff"));
        if (__isset.ID)
        {
          op.WriteFieldBegin(new TField("ID", TType.I32, 1));
          op.WriteI32(ID);
          op.WriteFieldEnd();
        }
        // Name is written only when it is both flagged and non-empty. For example, if Name is set
        // to null, nothing is written for it, and no null reaches WriteString.
        if (__isset.Name && !string.IsNullOrEmpty(Name))
        {
          op.WriteFieldBegin(new TField("Name", TType.String, 2));
          op.WriteString(Name);
          op.WriteFieldEnd();
        }
        if (__isset.Type)
        {
          op.WriteFieldBegin(new TField("Type", TType.I32, 3));
          // The enum goes out as its underlying int. This is the counterpart of the cast in Read's
          // case 3.
          op.WriteI32((int)Type);
          op.WriteFieldEnd();
        }
        if (__isset.Exp)
        {
          op.WriteFieldBegin(new TField("Exp", TType.I32, 4));
          op.WriteI32(Exp);
          op.WriteFieldEnd();
        }
        if (__isset.LevLimit)
        {
          op.WriteFieldBegin(new TField("LevLimit", TType.I16, 5));
          op.WriteI16(LevLimit);
          op.WriteFieldEnd();
        }
        if (__isset.Price)
        {
          op.WriteFieldBegin(new TField("Price", TType.I32, 6));
          op.WriteI32(Price);
          op.WriteFieldEnd();
        }
        if (__isset.BoardOrder)
        {
          op.WriteFieldBegin(new TField("BoardOrder", TType.Bool, 7));
          op.WriteBool(BoardOrder);
          op.WriteFieldEnd();
        }
        if (__isset.RaftOrder)
        {
          op.WriteFieldBegin(new TField("RaftOrder", TType.Bool, 8));
          op.WriteBool(RaftOrder);
          op.WriteFieldEnd();
        }
        if (__isset.Roulette)
        {
          op.WriteFieldBegin(new TField("Roulette", TType.Bool, 9));
          op.WriteBool(Roulette);
          op.WriteFieldEnd();
        }
        if (__isset.TalkTree)
        {
          op.WriteFieldBegin(new TField("TalkTree", TType.Bool, 10));
          op.WriteBool(TalkTree);
          op.WriteFieldEnd();
        }
        // Desc follows the same rule as Name: an empty or null description is dropped from the
        // output even when it is flagged.
        if (__isset.Desc && !string.IsNullOrEmpty(Desc))
        {
          op.WriteFieldBegin(new TField("Desc", TType.String, 11));
          op.WriteString(Desc);
          op.WriteFieldEnd();
        }
        if (__isset.Rare)
        {
          op.WriteFieldBegin(new TField("Rare", TType.I32, 12));
          op.WriteI32((int)Rare);
          op.WriteFieldEnd();
        }
        if (__isset.NpcOrder)
        {
          op.WriteFieldBegin(new TField("NpcOrder", TType.Bool, 13));
          op.WriteBool(NpcOrder);
          op.WriteFieldEnd();
        }
        if (__isset.NpcRoadShopRatio)
        {
          op.WriteFieldBegin(new TField("NpcRoadShopRatio", TType.I16, 14));
          op.WriteI16(NpcRoadShopRatio);
          op.WriteFieldEnd();
        }
        if (__isset.DwellerOrder)
        {
          op.WriteFieldBegin(new TField("DwellerOrder", TType.Bool, 15));
          op.WriteBool(DwellerOrder);
          op.WriteFieldEnd();
        }
        if (__isset.BoatOrder)
        {
          op.WriteFieldBegin(new TField("BoatOrder", TType.Bool, 16));
          op.WriteBool(BoatOrder);
          op.WriteFieldEnd();
        }
        if (__isset.RaftCoin)
        {
          op.WriteFieldBegin(new TField("RaftCoin", TType.I32, 17));
          op.WriteI32(RaftCoin);
          op.WriteFieldEnd();
        }
        if (__isset.RaftExp)
        {
          op.WriteFieldBegin(new TField("RaftExp", TType.I32, 18));
          op.WriteI32(RaftExp);
          op.WriteFieldEnd();
        }
        if (__isset.BoatExp)
        {
          op.WriteFieldBegin(new TField("BoatExp", TType.I32, 19));
          op.WriteI32(BoatExp);
          op.WriteFieldEnd();
        }
        if (__isset.BoatHelpCoin)
        {
          op.WriteFieldBegin(new TField("BoatHelpCoin", TType.I32, 20));
          op.WriteI32(BoatHelpCoin);
          op.WriteFieldEnd();
        }
        if (__isset.TimeOrderCoin)
        {
          op.WriteFieldBegin(new TField("TimeOrderCoin", TType.I32, 21));
          op.WriteI32(TimeOrderCoin);
          op.WriteFieldEnd();
        }
        if (__isset.TimeOrderExp)
        {
          op.WriteFieldBegin(new TField("TimeOrderExp", TType.I32, 22));
          op.WriteI32(TimeOrderExp);
          op.WriteFieldEnd();
        }
        if (__isset.TimeOrder)
        {
          op.WriteFieldBegin(new TField("TimeOrder", TType.Bool, 23));
          op.WriteBool(TimeOrder);
          op.WriteFieldEnd();
        }
        if (__isset.BoardOrderCoin)
        {
          op.WriteFieldBegin(new TField("BoardOrderCoin", TType.I32, 24));
          op.WriteI32(BoardOrderCoin);
          op.WriteFieldEnd();
        }
        if (__isset.BoardOrderExp)
        {
          op.WriteFieldBegin(new TField("BoardOrderExp", TType.I32, 25));
          op.WriteI32(BoardOrderExp);
          op.WriteFieldEnd();
        }
        if (__isset.NpcOrderCoin)
        {
          op.WriteFieldBegin(new TField("NpcOrderCoin", TType.I32, 26));
          op.WriteI32(NpcOrderCoin);
          op.WriteFieldEnd();
        }
        if (__isset.NpcOrderExp)
        {
          op.WriteFieldBegin(new TField("NpcOrderExp", TType.I32, 27));
          op.WriteI32(NpcOrderExp);
          op.WriteFieldEnd();
        }
        if (__isset.DwellerMissionExp)
        {
          op.WriteFieldBegin(new TField("DwellerMissionExp", TType.I32, 28));
          op.WriteI32(DwellerMissionExp);
          op.WriteFieldEnd();
        }
        if (__isset.OrderValue)
        {
          op.WriteFieldBegin(new TField("OrderValue", TType.I32, 29));
          op.WriteI32(OrderValue);
          op.WriteFieldEnd();
        }
        if (__isset.CrystalCost)
        {
          op.WriteFieldBegin(new TField("CrystalCost", TType.I32, 30));
          op.WriteI32(CrystalCost);
          op.WriteFieldEnd();
        }
        // The stop marker is what ends the field loop in Read. Without it, a reader would treat
        // the bytes after this struct as more fields.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// This is a value type held directly inside the class. Each flag is false until the matching
    /// setter runs, and nothing in this code clears a flag again.
    /// </summary>
    private struct Isset
    {
      public bool ID;
      public bool Name;
      public bool Type;
      public bool Exp;
      public bool LevLimit;
      public bool Price;
      public bool BoardOrder;
      public bool RaftOrder;
      public bool Roulette;
      public bool TalkTree;
      public bool Desc;
      public bool Rare;
      public bool NpcOrder;
      public bool NpcRoadShopRatio;
      public bool DwellerOrder;
      public bool BoatOrder;
      public bool RaftCoin;
      public bool RaftExp;
      public bool BoatExp;
      public bool BoatHelpCoin;
      public bool TimeOrderCoin;
      public bool TimeOrderExp;
      public bool TimeOrder;
      public bool BoardOrderCoin;
      public bool BoardOrderExp;
      public bool NpcOrderCoin;
      public bool NpcOrderExp;
      public bool DwellerMissionExp;
      public bool OrderValue;
      public bool CrystalCost;
    }
  }


  /// <summary>
  /// 설문 조사
  /// </summary>
  public class Survey : TBase, TAbstractBase
  {
    /// <summary>
    /// Both DateTime fields go over the wire as their Ticks count. Their Kind is not sent.
    /// </summary>
    private int _ID;
    private DateTime _StartAt;
    private DateTime _EndAt;
    private SurveyType _Type;
    private string _LinkUrl;
    private Isset __isset;

    public Survey() {}

    public int ID
    {
      get { return _ID;}
      set { __isset.ID = true; _ID = value; }
    }

    public DateTime StartAt
    {
      get { return _StartAt;}
      // A value whose Kind is Utc or Local comes back from Read with Kind Unspecified, because
      // only Ticks is written.
      set { __isset.StartAt = true; _StartAt = value; }
    }

    public DateTime EndAt
    {
      get { return _EndAt;}
      set { __isset.EndAt = true; _EndAt = value; }
    }

    public SurveyType Type
    {
      get { return _Type;}
      set { __isset.Type = true; _Type = value; }
    }

    public string LinkUrl
    {
      get { return _LinkUrl;}
      set { __isset.LinkUrl = true; _LinkUrl = value; }
    }

    /// <summary>
    /// Works the same way as Stuff.Read: fields are read until the stop marker, IDs or types that
    /// do not match are skipped, and assignments go through the setters.
    /// </summary>
    public void Read(TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        while (true)
        {
          TField field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop)
            break;

          bool handled = false;
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) { ID = ip.ReadI32(); handled = true; }
              break;
            case 2:
              // new DateTime(long) throws ArgumentOutOfRangeException when the tick count is
              // negative or above DateTime.MaxValue.Ticks. Such an input makes Read fail here, and
              // the finally block still lowers the depth counter.
              if (field.Type == TType.I64) { StartAt = new DateTime(ip.ReadI64()); handled = true; }
              break;
            case 3:
              if (field.Type == TType.I64) { EndAt = new DateTime(ip.ReadI64()); handled = true; }
              break;
            case 4:
              if (field.Type == TType.I32) { Type = (SurveyType)ip.ReadI32(); handled = true; }
              break;
            case 5:
              if (field.Type == TType.String) { LinkUrl = ip.ReadString(); handled = true; }
              break;
          }
          // A field 2 or 3 that arrives as I32 instead of I64 is skipped, which leaves StartAt or
          // EndAt at its earlier value, or at default(DateTime) if it was never set.
          if (!handled)
            TProtocolUtil.Skip(ip, field.Type);
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      }
      finally
      {
        ip.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Emits the five fields in ID order, each only if its flag is set. The one exception is
    /// LinkUrl, which must also be non-empty.
    /// </summary>
    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        op.WriteStructBegin(new TStruct("Survey"));
        if (__isset.ID)
        {
          op.WriteFieldBegin(new TField("ID", TType.I32, 1));
          op.WriteI32(ID);
          op.WriteFieldEnd();
        }
        if (__isset.StartAt)
        {
          op.WriteFieldBegin(new TField("StartAt", TType.I64, 2));
          // Writing Ticks is the inverse of new DateTime(ticks) in Read, so the instant survives a
          // round trip but its Kind does not.
          op.WriteI64(StartAt.Ticks);
          op.WriteFieldEnd();
        }
        if (__isset.EndAt)
        {
          op.WriteFieldBegin(new TField("EndAt", TType.I64, 3));
          op.WriteI64(EndAt.Ticks);
          op.WriteFieldEnd();
        }
        if (__isset.Type)
        {
          op.WriteFieldBegin(new TField("Type", TType.I32, 4));
          op.WriteI32((int)Type);
          op.WriteFieldEnd();
        }
        // An empty LinkUrl is treated as absent, the same way Stuff handles its strings.
        if (__isset.LinkUrl && !string.IsNullOrEmpty(LinkUrl))
        {
          op.WriteFieldBegin(new TField("LinkUrl", TType.String, 5));
          op.WriteString(LinkUrl);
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

    private struct Isset
    {
      public bool ID;
      public bool StartAt;
      public bool EndAt;
      public bool Type;
      public bool LinkUrl;
    }
  }


  /// <summary>
  /// 설문 조사 테이블
  /// </summary>
  public class SurveyTable : TBase, TAbstractBase
  {
    /// <summary>
    /// The dictionary key is the map key read from the wire. Nothing here requires it to equal the
    /// ID of the Survey stored under it.
    /// </summary>
    private Dictionary<int, Survey> _Records;
    private Isset __isset;

    public SurveyTable() {}

    public Dictionary<int, Survey> Records
    {
      get { return _Records;}
      // The setter stores the given dictionary reference. Adding to or removing from that
      // dictionary later changes what Write emits, and the flag stays set.
      set { __isset.Records = true; _Records = value; }
    }

    public void Read(TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        while (true)
        {
          TField field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop)
            break;

          // Only field 1 carrying a map is treated as the table. Any other field, or a field 1 of
          // a different type, falls through to the skip below.
          if (field.ID == 1 && field.Type == TType.Map)
          {
            // Read creates a new dictionary each time and assigns it through the setter. This
            // replaces any earlier table and sets the flag, even when the map on the wire is
            // empty.
            Records = new Dictionary<int, Survey>();
            TMap map = ip.ReadMapBegin();
            // The loop runs once per entry declared in the map header. A header count of 0 gives
            // an empty dictionary, and ReadMapEnd is still called.
            for (int i = 0; i < map.Count; i++)
            {
              // Each entry is an I32 key followed by a Survey struct. This matches the key and
              // value types that Write declares in its map header.
              int key = ip.ReadI32();
              Survey survey = new Survey();
              // Survey.Read raises the protocol's nesting counter one level above the level this
              // method set.
              survey.Read(ip);
              // Dictionary.Add throws ArgumentException on a repeated key. For example, a map that
              // holds key 7 twice stops the read at the second entry.
              Records.Add(key, survey);
            }
            ip.ReadMapEnd();
          }
          else
          {
            // Skipping by field type consumes the whole value, including any nested containers, so
            // the loop continues at the next field header.
            TProtocolUtil.Skip(ip, field.Type);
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
        op.WriteStructBegin(new TStruct("SurveyTable"));
        // An unset or null table writes no field at all; an empty one is written, so a reader gets
        // an empty map back.
        if (__isset.Records && Records != null)
        {
          op.WriteFieldBegin(new TField("Records", TType.Map, 1));
          // The header declares I32 keys, struct values and the current entry count. The loop
          // below must emit exactly that many pairs, so Records must not change while it is being
          // written.
          op.WriteMapBegin(new TMap(TType.I32, TType.Struct, Records.Count));
          foreach (KeyValuePair<int, Survey> entry in Records)
          {
            op.WriteI32(entry.Key);
            // Each Survey writes its own struct begin, its flagged fields and its stop marker.
            // Survey.Read depends on that stop marker to tell where the entry ends.
            entry.Value.Write(op);
          }
          op.WriteMapEnd();
          op.WriteFieldEnd();
        }
        // The stop marker ends the table struct, so SurveyTable.Read leaves its field loop here.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Has a single flag. It is raised either by assigning Records or by Read meeting a field 1
    /// map.
    /// </summary>
    private struct Isset
    {
      public bool Records;
    }
  }

}
