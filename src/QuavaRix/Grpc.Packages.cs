/*
 * Defines Thrift-serialized message types for packages: a detail struct, a collect request, and
 * collect and read acknowledgements. Each class keeps private backing fields and a private Isset
 * struct, and every property setter raises its flag. Write emits only flagged fields, each under a
 * fixed numeric field ID, and ends with a stop marker; strings, nested structs and lists are also
 * dropped when null or empty. Read loops over incoming fields until the stop marker, stores fields
 * whose ID and wire type both match, and skips anything else. List elements and the nested detail
 * struct are handled by their own Read and Write, inside the parent's recursion-depth bracket.
 */
#pragma warning disable 1591

namespace QuavaRix {
  #region Structs

  /// <summary>
  /// Carries eight optional fields numbered 1 to 8 on the wire; PackageReadAck embeds it as field
  /// 2.
  /// </summary>
  public class PackageDetail : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {
    private long _SenderId;
    private string _Nickname;
    private short _LevelPoint;
    private long _TownId;
    /// <summary>
    /// Travels on the wire only as its Ticks count, not as a date string.
    /// </summary>
    private global::System.DateTime _SendAt;
    private int _ItemRef;
    private short _ItemCount;
    private string _Text;
    /// <summary>
    /// Holds one flag per property; a flag stays false until that property's setter runs, and
    /// nothing here ever clears it.
    /// </summary>
    private Isset __isset;

    public PackageDetail()
    {
    }

    public long SenderId
    {
      get { return _SenderId; }
      // Assigning any value, even 0, marks the field as set, so Write will emit it.
      set { __isset.SenderId = true; _SenderId = value; }
    }

    public string Nickname
    {
      get { return _Nickname; }
      set { __isset.Nickname = true; _Nickname = value; }
    }

    public short LevelPoint
    {
      get { return _LevelPoint; }
      set { __isset.LevelPoint = true; _LevelPoint = value; }
    }

    public long TownId
    {
      get { return _TownId; }
      set { __isset.TownId = true; _TownId = value; }
    }

    public global::System.DateTime SendAt
    {
      get { return _SendAt; }
      set { __isset.SendAt = true; _SendAt = value; }
    }

    public int ItemRef
    {
      get { return _ItemRef; }
      set { __isset.ItemRef = true; _ItemRef = value; }
    }

    public short ItemCount
    {
      get { return _ItemCount; }
      set { __isset.ItemCount = true; _ItemCount = value; }
    }

    public string Text
    {
      get { return _Text; }
      set { __isset.Text = true; _Text = value; }
    }

    /// <summary>
    /// Fills this instance from the protocol by assigning through the property setters, so every
    /// field read also gets its Isset flag. Fields absent from the input keep whatever value and
    /// flag the instance already had. Reading into a reused object can therefore mix old and new
    /// data.
    /// </summary>
    public void Read(Thrift.Protocol.TProtocol ip)
    {
      // Paired with the decrement in the finally block, so the depth count is restored even when
      // reading throws partway through.
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        while (true)
        {
          // Fields may arrive in any order; the loop dispatches on each field header rather than
          // on position.
          Thrift.Protocol.TField field = ip.ReadFieldBegin();
          // The stop marker written by the sender's WriteFieldStop is the only way out of this
          // loop.
          if (field.Type == Thrift.Protocol.TType.Stop)
          {
            break;
          }
          // A field is accepted only when both its ID and its wire type match; a matching ID with
          // the wrong type is skipped and leaves the property untouched.
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I64)
              {
                SenderId = ip.ReadI64();
              }
              else
              {
                // Skipping consumes the whole value, nested contents included, so the next
                // ReadFieldBegin starts at the following field header.
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.String)
              {
                Nickname = ip.ReadString();
              }
              else
              {
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I16)
              {
                LevelPoint = ip.ReadI16();
              }
              else
              {
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I64)
              {
                TownId = ip.ReadI64();
              }
              else
              {
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.I64)
              {
                // Rebuilds the DateTime from the raw tick count that Write sends. For example,
                // 10,000,000 ticks read back as one second after DateTime's minimum value.
                SendAt = new global::System.DateTime(ip.ReadI64());
              }
              else
              {
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.I32)
              {
                ItemRef = ip.ReadI32();
              }
              else
              {
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.I16)
              {
                ItemCount = ip.ReadI16();
              }
              else
              {
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == Thrift.Protocol.TType.String)
              {
                Text = ip.ReadString();
              }
              else
              {
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown field IDs are consumed and ignored, so a sender with extra fields can still
            // be read.
            default:
              Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // Runs for stored, skipped and unknown fields alike, keeping the protocol's field
          // framing balanced.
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
    /// Serializes flagged fields in ascending ID order, then the stop marker that the Read loop
    /// needs to terminate.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        // The struct name is passed to the protocol; fields on the wire are matched by ID, not by
        // this name.
        op.WriteStructBegin(new Thrift.Protocol.TStruct("PackageDetail"));
        if (__isset.SenderId)
        {
          op.WriteFieldBegin(new Thrift.Protocol.TField("SenderId", Thrift.Protocol.TType.I64, 1));
          op.WriteI64(SenderId);
          op.WriteFieldEnd();
        }
        // An empty or null string is left out even when flagged. With Nickname = "", field 2 is
        // never written and the reader leaves Nickname unset.
        if (__isset.Nickname && !string.IsNullOrEmpty(Nickname))
        {
          op.WriteFieldBegin(new Thrift.Protocol.TField("Nickname", Thrift.Protocol.TType.String, 2));
          op.WriteString(Nickname);
          op.WriteFieldEnd();
        }
        if (__isset.LevelPoint)
        {
          op.WriteFieldBegin(new Thrift.Protocol.TField("LevelPoint", Thrift.Protocol.TType.I16, 3));
          op.WriteI16(LevelPoint);
          op.WriteFieldEnd();
        }
        if (__isset.TownId)
        {
          op.WriteFieldBegin(new Thrift.Protocol.TField("TownId", Thrift.Protocol.TType.I64, 4));
          op.WriteI64(TownId);
          op.WriteFieldEnd();
        }
        if (__isset.SendAt)
        {
          op.WriteFieldBegin(new Thrift.Protocol.TField("SendAt", Thrift.Protocol.TType.I64, 5));
          // Only the tick count is written, so the DateTime Kind is not carried across; the
          // reader's constructor gives the default Kind.
          op.WriteI64(SendAt.Ticks);
          op.WriteFieldEnd();
        }
        if (__isset.ItemRef)
        {
          op.WriteFieldBegin(new Thrift.Protocol.TField("ItemRef", Thrift.Protocol.TType.I32, 6));
          op.WriteI32(ItemRef);
          op.WriteFieldEnd();
        }
        if (__isset.ItemCount)
        {
          op.WriteFieldBegin(new Thrift.Protocol.TField("ItemCount", Thrift.Protocol.TType.I16, 7));
          op.WriteI16(ItemCount);
          op.WriteFieldEnd();
        }
        // Same rule as Nickname: an empty Text is dropped rather than sent as an empty string.
        if (__isset.Text && !string.IsNullOrEmpty(Text))
        {
          op.WriteFieldBegin(new Thrift.Protocol.TField("Text", Thrift.Protocol.TType.String, 8));
          op.WriteString(Text);
          op.WriteFieldEnd();
        }
        // Must come after every field; without it the reader's loop would run past this struct's
        // data.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// A value-type field, so all flags start false with a new instance.
    /// </summary>
    private struct Isset
    {
      public bool SenderId;
      public bool Nickname;
      public bool LevelPoint;
      public bool TownId;
      public bool SendAt;
      public bool ItemRef;
      public bool ItemCount;
      public bool Text;
    }
  }
  #endregion

  #region QuavaRix.PackageItemCollect.Req

  /// <summary>
  /// Carries a single optional PackageNo as field 1. ReqBase is inherited but nothing from it is
  /// written here.
  /// </summary>
  public class PackageItemCollectReq : ReqBase, Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {
    private int _PackageNo;
    private Isset __isset;

    public PackageItemCollectReq()
    {
    }

    public int PackageNo
    {
      get { return _PackageNo; }
      // Setting PackageNo to 0 still flags it, so 0 is sent as an explicit value rather than
      // omitted.
      set { __isset.PackageNo = true; _PackageNo = value; }
    }

    /// <summary>
    /// Same loop as PackageDetail.Read; only field 1 of wire type I32 is stored, and all other
    /// fields are skipped.
    /// </summary>
    public void Read(Thrift.Protocol.TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        while (true)
        {
          Thrift.Protocol.TField field = ip.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop)
          {
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32)
              {
                PackageNo = ip.ReadI32();
              }
              else
              {
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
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

    public void Write(Thrift.Protocol.TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        op.WriteStructBegin(new Thrift.Protocol.TStruct("PackageItemCollectReq"));
        // When PackageNo was never assigned, the request goes out as an empty struct holding only
        // the stop marker.
        if (__isset.PackageNo)
        {
          op.WriteFieldBegin(new Thrift.Protocol.TField("PackageNo", Thrift.Protocol.TType.I32, 1));
          op.WriteI32(PackageNo);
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
      public bool PackageNo;
    }
  }

  #endregion
  #region PackageItemCollect.Ack

  /// <summary>
  /// Reports the outcome code plus three change lists. Each list is read and written element by
  /// element through the element type's own Read and Write.
  /// </summary>
  public class PackageItemCollectAck : AckBase, Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {
    /// <summary>
    /// Travels as its underlying int value under field 1.
    /// </summary>
    private PackageResult _Result;
    private global::System.Collections.Generic.List<PackageChangeBase> _PackageChangeList;
    private global::System.Collections.Generic.List<BarnChangeBase> _BarnChangeList;
    private global::System.Collections.Generic.List<SiloChangeBase> _SiloChangeList;
    private Isset __isset;

    public PackageItemCollectAck()
    {
    }

    public PackageResult Result
    {
      get { return _Result; }
      set { __isset.Result = true; _Result = value; }
    }

    public global::System.Collections.Generic.List<PackageChangeBase> PackageChangeList
    {
      get { return _PackageChangeList; }
      set { __isset.PackageChangeList = true; _PackageChangeList = value; }
    }

    public global::System.Collections.Generic.List<BarnChangeBase> BarnChangeList
    {
      get { return _BarnChangeList; }
      set { __isset.BarnChangeList = true; _BarnChangeList = value; }
    }

    public global::System.Collections.Generic.List<SiloChangeBase> SiloChangeList
    {
      get { return _SiloChangeList; }
      set { __isset.SiloChangeList = true; _SiloChangeList = value; }
    }

    /// <summary>
    /// Each list field replaces the current list with a new one, so a repeated list field in the
    /// input keeps only the last occurrence.
    /// </summary>
    public void Read(Thrift.Protocol.TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        while (true)
        {
          Thrift.Protocol.TField field = ip.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop)
          {
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32)
              {
                // The enum cast does not check the value, so an int with no named PackageResult
                // member is stored as is.
                Result = (PackageResult)ip.ReadI32();
              }
              else
              {
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.List)
              {
                PackageChangeList = new global::System.Collections.Generic.List<PackageChangeBase>();
                // The list header gives the element count the loop reads. A header count of 3
                // reads exactly three element structs; a count of 0 yields an empty, non-null
                // list.
                Thrift.Protocol.TList packageList = ip.ReadListBegin();
                for (int i = 0; i < packageList.Count; i++)
                {
                  // Each element is a fresh instance filled by its own Read, which consumes
                  // exactly one nested struct from the stream.
                  PackageChangeBase packageChange = new PackageChangeBase();
                  packageChange.Read(ip);
                  PackageChangeList.Add(packageChange);
                }
                // Closes the list framing before ReadFieldEnd closes the field.
                ip.ReadListEnd();
              }
              else
              {
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.List)
              {
                BarnChangeList = new global::System.Collections.Generic.List<BarnChangeBase>();
                Thrift.Protocol.TList barnList = ip.ReadListBegin();
                for (int i = 0; i < barnList.Count; i++)
                {
                  BarnChangeBase barnChange = new BarnChangeBase();
                  barnChange.Read(ip);
                  BarnChangeList.Add(barnChange);
                }
                ip.ReadListEnd();
              }
              else
              {
                // A list field arriving with another wire type is skipped whole, and
                // BarnChangeList keeps its previous value.
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.List)
              {
                SiloChangeList = new global::System.Collections.Generic.List<SiloChangeBase>();
                Thrift.Protocol.TList siloList = ip.ReadListBegin();
                for (int i = 0; i < siloList.Count; i++)
                {
                  SiloChangeBase siloChange = new SiloChangeBase();
                  siloChange.Read(ip);
                  SiloChangeList.Add(siloChange);
                }
                ip.ReadListEnd();
              }
              else
              {
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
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

    /// <summary>
    /// Writes Result first, then each list that is flagged, non-null and non-empty, in field order
    /// 2, 3, 4.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        op.WriteStructBegin(new Thrift.Protocol.TStruct("PackageItemCollectAck"));
        if (__isset.Result)
        {
          op.WriteFieldBegin(new Thrift.Protocol.TField("Result", Thrift.Protocol.TType.I32, 1));
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // Null and empty lists are omitted entirely. An empty list sent this way comes back on the
        // reading side as an unset, null property rather than an empty list.
        if (__isset.PackageChangeList && PackageChangeList != null && PackageChangeList.Count != 0)
        {
          op.WriteFieldBegin(new Thrift.Protocol.TField("PackageChangeList", Thrift.Protocol.TType.List, 2));
          // The declared count is taken from the list just before the loop; the elements written
          // must match it, because the reader trusts this count.
          op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, PackageChangeList.Count));
          foreach (PackageChangeBase packageChange in PackageChangeList)
          {
            // Elements are written back to back with no separators; each element's own Write
            // frames itself.
            packageChange.Write(op);
          }
          op.WriteListEnd();
          op.WriteFieldEnd();
        }
        if (__isset.BarnChangeList && BarnChangeList != null && BarnChangeList.Count != 0)
        {
          op.WriteFieldBegin(new Thrift.Protocol.TField("BarnChangeList", Thrift.Protocol.TType.List, 3));
          op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, BarnChangeList.Count));
          foreach (BarnChangeBase barnChange in BarnChangeList)
          {
            barnChange.Write(op);
          }
          op.WriteListEnd();
          op.WriteFieldEnd();
        }
        // Same omission rule as the other lists: an unset, null or empty SiloChangeList sends no
        // field 4 at all.
        if (__isset.SiloChangeList && SiloChangeList != null && SiloChangeList.Count != 0)
        {
          op.WriteFieldBegin(new Thrift.Protocol.TField("SiloChangeList", Thrift.Protocol.TType.List, 4));
          op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, SiloChangeList.Count));
          foreach (SiloChangeBase siloChange in SiloChangeList)
          {
            siloChange.Write(op);
          }
          op.WriteListEnd();
          op.WriteFieldEnd();
        }
        // Terminates the struct after the last present field, however many fields were omitted.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// One flag per property; the list flags record assignment only, while the null and empty
    /// checks happen in Write.
    /// </summary>
    private struct Isset
    {
      public bool Result;
      public bool PackageChangeList;
      public bool BarnChangeList;
      public bool SiloChangeList;
    }
  }

  #endregion

  #region PackageRead.Req

  #endregion
  #region PackageRead.Ack

  /// <summary>
  /// Reports an outcome code, an optional nested PackageDetail and a list of package changes, under
  /// field IDs 1, 2 and 3.
  /// </summary>
  public class PackageReadAck : AckBase, Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {
    private PackageResult _Result;
    private PackageDetail _PackageDetail;
    private global::System.Collections.Generic.List<PackageChangeBase> _PackageChangeList;
    private Isset __isset;

    public PackageReadAck()
    {
    }

    public PackageResult Result
    {
      get { return _Result; }
      set { __isset.Result = true; _Result = value; }
    }

    /// <summary>
    /// The property shares its type's name, so the class body uses this.PackageDetail to make the
    /// reference to the property explicit.
    /// </summary>
    public PackageDetail PackageDetail
    {
      get { return _PackageDetail; }
      set { __isset.PackageDetail = true; _PackageDetail = value; }
    }

    public global::System.Collections.Generic.List<PackageChangeBase> PackageChangeList
    {
      get { return _PackageChangeList; }
      set { __isset.PackageChangeList = true; _PackageChangeList = value; }
    }

    public void Read(Thrift.Protocol.TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        while (true)
        {
          Thrift.Protocol.TField field = ip.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop)
          {
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32)
              {
                Result = (PackageResult)ip.ReadI32();
              }
              else
              {
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              // A nested struct must arrive with wire type Struct; its fields are then consumed by
              // PackageDetail.Read, which stops at the inner stop marker.
              if (field.Type == Thrift.Protocol.TType.Struct)
              {
                // A new instance is created before reading, so no values from an earlier detail
                // carry over into the new one.
                this.PackageDetail = new PackageDetail();
                this.PackageDetail.Read(ip);
              }
              else
              {
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.List)
              {
                // Replaces any existing list, as in PackageItemCollectAck, then reads the number
                // of elements given by the list header.
                PackageChangeList = new global::System.Collections.Generic.List<PackageChangeBase>();
                Thrift.Protocol.TList packageList = ip.ReadListBegin();
                for (int i = 0; i < packageList.Count; i++)
                {
                  PackageChangeBase packageChange = new PackageChangeBase();
                  packageChange.Read(ip);
                  PackageChangeList.Add(packageChange);
                }
                ip.ReadListEnd();
              }
              else
              {
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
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

    public void Write(Thrift.Protocol.TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        op.WriteStructBegin(new Thrift.Protocol.TStruct("PackageReadAck"));
        if (__isset.Result)
        {
          op.WriteFieldBegin(new Thrift.Protocol.TField("Result", Thrift.Protocol.TType.I32, 1));
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // A flagged but null detail is omitted instead of being written as an empty struct; the
        // reader then leaves PackageDetail unset.
        if (__isset.PackageDetail && this.PackageDetail != null)
        {
          op.WriteFieldBegin(new Thrift.Protocol.TField("PackageDetail", Thrift.Protocol.TType.Struct, 2));
          // The nested Write adds its own struct framing and stop marker inside this field.
          this.PackageDetail.Write(op);
          op.WriteFieldEnd();
        }
        // An empty or null change list is not sent, so the reader sees PackageChangeList as unset.
        if (__isset.PackageChangeList && PackageChangeList != null && PackageChangeList.Count != 0)
        {
          op.WriteFieldBegin(new Thrift.Protocol.TField("PackageChangeList", Thrift.Protocol.TType.List, 3));
          op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, PackageChangeList.Count));
          foreach (PackageChangeBase packageChange in PackageChangeList)
          {
            packageChange.Write(op);
          }
          op.WriteListEnd();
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

    /// <summary>
    /// Tracks assignment of Result, PackageDetail and PackageChangeList; Write checks these flags
    /// before emitting each field.
    /// </summary>
    private struct Isset
    {
      public bool Result;
      public bool PackageDetail;
      public bool PackageChangeList;
    }
  }

  #endregion
}
