/*
 * Holds one NPC record and converts it to and from a Thrift protocol stream. Each property setter
 * records in the private Isset flags that its field was assigned. Write emits only flagged fields,
 * and also drops flagged strings and lists that are null or empty. Read walks the incoming fields
 * until the stop marker, matches each by numeric ID and wire type, and assigns it through the
 * setter so its flag is raised; anything unknown or of another type is skipped. The two speed
 * floats travel as 32-bit integers that carry their raw bit pattern, converted with BitConverter
 * in both directions.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix.Blueprint
{
  /// <summary>
  /// NPC Data.
  /// </summary>
  public class Npc : TBase
  {
    /// <summary>
    /// Backing values for the properties, each paired with a flag in __isset. Write checks the flag
    /// rather than the value, so a field that was never assigned is not sent even though it holds
    /// its type default.
    /// </summary>
    private int _ID;
    private string _Name;
    private Gender _Gender;
    private bool _Active;
    private string _ExistenceCond;
    private int _BuildingID;
    private bool _BeyondBridge;
    private Vector2f _IndoorPos;
    private string _BoneName;
    private List<string> _AnimSets;
    /// <summary>
    /// Action here is the type from QuavaRix.Blueprint, which Read fills by casting an I32, not
    /// System.Action. A type in the enclosing namespace takes precedence over the file-level using
    /// System directive.
    /// </summary>
    private Action _DefaultActionString;
    private List<Action> _ActionStrings;
    private int _HairColorID;
    private int _SkinColorID;
    private int _Hair;
    private int _Face;
    private int _Body;
    private int _HeadAcc;
    private int _BodyAcc;
    private int _LeftHand;
    private int _RightHand;
    private string _DefaultAgentState;
    private List<string> _DialogFiles;
    private string _DefaultLookAtPos;
    private float _WalkSpeed;
    private float _RunSpeed;

    /// <summary>
    /// Unique Identifier
    /// </summary>
    public int ID
    {
      get
      {
        return _ID;
      }
      set
      {
        // Any assignment marks the field present, including 0, so Write sends it. Nothing clears
        // the flag afterwards, so every later Write includes the field.
        __isset.ID = true;
        this._ID = value;
      }
    }

    /// <summary>
    /// NPC Prefab Name
    /// </summary>
    public string Name
    {
      get
      {
        return _Name;
      }
      set
      {
        __isset.Name = true;
        this._Name = value;
      }
    }

    /// <summary>
    /// Gender
    /// </summary>
    public Gender Gender
    {
      get
      {
        return _Gender;
      }
      set
      {
        __isset.Gender = true;
        this._Gender = value;
      }
    }

    /// <summary>
    /// Is this NPC Active
    /// </summary>
    public bool Active
    {
      get
      {
        return _Active;
      }
      set
      {
        __isset.Active = true;
        this._Active = value;
      }
    }

    /// <summary>
    /// Existence Condition
    /// </summary>
    public string ExistenceCond
    {
      get
      {
        return _ExistenceCond;
      }
      set
      {
        __isset.ExistenceCond = true;
        this._ExistenceCond = value;
      }
    }

    /// <summary>
    /// Building ID
    /// </summary>
    public int BuildingID
    {
      get
      {
        return _BuildingID;
      }
      set
      {
        __isset.BuildingID = true;
        this._BuildingID = value;
      }
    }

    /// <summary>
    /// Beyond Bridge
    /// </summary>
    public bool BeyondBridge
    {
      get
      {
        return _BeyondBridge;
      }
      set
      {
        __isset.BeyondBridge = true;
        this._BeyondBridge = value;
      }
    }

    /// <summary>
    /// Indoor Position
    /// </summary>
    public Vector2f IndoorPos
    {
      get
      {
        return _IndoorPos;
      }
      set
      {
        __isset.IndoorPos = true;
        this._IndoorPos = value;
      }
    }

    /// <summary>
    /// Bone Name
    /// </summary>
    public string BoneName
    {
      get
      {
        return _BoneName;
      }
      set
      {
        __isset.BoneName = true;
        this._BoneName = value;
      }
    }

    /// <summary>
    /// Animation Sets
    /// </summary>
    public List<string> AnimSets
    {
      get
      {
        return _AnimSets;
      }
      set
      {
        // The list is stored by reference, so later changes made through the getter are what Write
        // sees. Assigning null still raises the flag, but Write then omits the field.
        __isset.AnimSets = true;
        this._AnimSets = value;
      }
    }

    /// <summary>
    /// Default Action String
    /// </summary>
    public Action DefaultActionString
    {
      get
      {
        return _DefaultActionString;
      }
      set
      {
        __isset.DefaultActionString = true;
        this._DefaultActionString = value;
      }
    }

    /// <summary>
    /// Action Strings
    /// </summary>
    public List<Action> ActionStrings
    {
      get
      {
        return _ActionStrings;
      }
      set
      {
        __isset.ActionStrings = true;
        this._ActionStrings = value;
      }
    }

    /// <summary>
    /// Hair Color
    /// </summary>
    public int HairColorID
    {
      get
      {
        return _HairColorID;
      }
      set
      {
        __isset.HairColorID = true;
        this._HairColorID = value;
      }
    }

    /// <summary>
    /// Skin Color
    /// </summary>
    public int SkinColorID
    {
      get
      {
        return _SkinColorID;
      }
      set
      {
        __isset.SkinColorID = true;
        this._SkinColorID = value;
      }
    }

    /// <summary>
    /// Hair Texture
    /// </summary>
    public int Hair
    {
      get
      {
        return _Hair;
      }
      set
      {
        __isset.Hair = true;
        this._Hair = value;
      }
    }

    /// <summary>
    /// Face Texture
    /// </summary>
    public int Face
    {
      get
      {
        return _Face;
      }
      set
      {
        __isset.Face = true;
        this._Face = value;
      }
    }

    /// <summary>
    /// Body Texture
    /// </summary>
    public int Body
    {
      get
      {
        return _Body;
      }
      set
      {
        __isset.Body = true;
        this._Body = value;
      }
    }

    /// <summary>
    /// Head Accesory
    /// </summary>
    public int HeadAcc
    {
      get
      {
        return _HeadAcc;
      }
      set
      {
        __isset.HeadAcc = true;
        this._HeadAcc = value;
      }
    }

    /// <summary>
    /// Body Accesory
    /// </summary>
    public int BodyAcc
    {
      get
      {
        return _BodyAcc;
      }
      set
      {
        __isset.BodyAcc = true;
        this._BodyAcc = value;
      }
    }

    /// <summary>
    /// Left Hand
    /// </summary>
    public int LeftHand
    {
      get
      {
        return _LeftHand;
      }
      set
      {
        __isset.LeftHand = true;
        this._LeftHand = value;
      }
    }

    /// <summary>
    /// Right Hand
    /// </summary>
    public int RightHand
    {
      get
      {
        return _RightHand;
      }
      set
      {
        __isset.RightHand = true;
        this._RightHand = value;
      }
    }

    /// <summary>
    /// Default Agent State
    /// </summary>
    public string DefaultAgentState
    {
      get
      {
        return _DefaultAgentState;
      }
      set
      {
        __isset.DefaultAgentState = true;
        this._DefaultAgentState = value;
      }
    }

    /// <summary>
    /// Dialog Files
    /// </summary>
    public List<string> DialogFiles
    {
      get
      {
        return _DialogFiles;
      }
      set
      {
        __isset.DialogFiles = true;
        this._DialogFiles = value;
      }
    }

    /// <summary>
    /// Default Look At Position
    /// </summary>
    public string DefaultLookAtPos
    {
      get
      {
        return _DefaultLookAtPos;
      }
      set
      {
        __isset.DefaultLookAtPos = true;
        this._DefaultLookAtPos = value;
      }
    }

    /// <summary>
    /// Walk Speed
    /// </summary>
    public float WalkSpeed
    {
      get
      {
        return _WalkSpeed;
      }
      set
      {
        __isset.WalkSpeed = true;
        this._WalkSpeed = value;
      }
    }

    /// <summary>
    /// Elapsed Time To Running
    /// </summary>
    public float RunSpeed
    {
      get
      {
        return _RunSpeed;
      }
      set
      {
        __isset.RunSpeed = true;
        this._RunSpeed = value;
      }
    }


    /// <summary>
    /// All flags start false in a new instance because bool struct fields default to false. Only
    /// the property setters change them, so Read raises flags solely for the fields it actually
    /// decodes.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool ID;
      public bool Name;
      public bool Gender;
      public bool Active;
      public bool ExistenceCond;
      public bool BuildingID;
      public bool BeyondBridge;
      public bool IndoorPos;
      public bool BoneName;
      public bool AnimSets;
      public bool DefaultActionString;
      public bool ActionStrings;
      public bool HairColorID;
      public bool SkinColorID;
      public bool Hair;
      public bool Face;
      public bool Body;
      public bool HeadAcc;
      public bool BodyAcc;
      public bool LeftHand;
      public bool RightHand;
      public bool DefaultAgentState;
      public bool DialogFiles;
      public bool DefaultLookAtPos;
      public bool WalkSpeed;
      public bool RunSpeed;
    }

    /// <summary>
    /// Leaves every field at its type default with no flags raised, so writing a fresh instance
    /// produces only the struct framing and the stop marker.
    /// </summary>
    public Npc() {
    }

    #region TBase Members
    /// <summary>
    /// Decodes a struct from ip into this instance. Nothing is reset first, so fields absent from
    /// the input keep their earlier value and flag, and reusing an instance can mix old and new
    /// data.
    /// </summary>
    public void Read (TProtocol ip)
    {
      // Counts this nesting level on the protocol's recursion-depth counter. The finally block
      // undoes it even when decoding throws, and the nested Vector2f read under field 8 adds a
      // level of its own.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        // The loop has no count. It consumes field headers until the stop marker that Write ends
        // every struct with.
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          // Dispatch goes by field ID, not by name. Each case reads the value only when the wire
          // type matches the expected one; otherwise the value is skipped and the property stays
          // as it was. If an ID repeats in the stream, the later value overwrites the earlier one.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                ID = ip.ReadI32();
              }
              else {
                // Skip consumes the whole mismatched value, including nested containers, so the
                // next ReadFieldBegin starts at the following field header.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.String) {
                Name = ip.ReadString();
              }
              else {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32) {
                // The cast accepts any 32-bit value, including ones that match no named Gender
                // member. No range check is made before assigning.
                Gender = (QuavaRix.Blueprint.Gender)ip.ReadI32();
              }
              else {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.Bool) {
                Active = ip.ReadBool();
              }
              else {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.String) {
                ExistenceCond = ip.ReadString();
              }
              else {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I32) {
                BuildingID = ip.ReadI32();
              }
              else {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.Bool) {
                BeyondBridge = ip.ReadBool();
              }
              else {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == TType.Struct) {
                // The new Vector2f is assigned through the setter before its own Read runs, so the
                // IndoorPos flag is already raised even if that nested read throws.
                IndoorPos = new Vector2f();
                IndoorPos.Read(ip);
              }
              else {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 9:
              if (field.Type == TType.String) {
                BoneName = ip.ReadString();
              }
              else {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 10:
              if (field.Type == TType.List) {
                {
                  // A new list replaces any earlier one, so a repeated field 10 discards previous
                  // entries instead of appending to them. The element count comes from the list
                  // header, and a count of 0 yields an empty list that is not null.
                  AnimSets = new List<string>();
                  TList _list0 = ip.ReadListBegin();
                  for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                  {
                    string _elem2;
                    _elem2 = ip.ReadString();
                    AnimSets.Add(_elem2);
                  }
                  // Closing the list is required before ReadFieldEnd, matching the WriteListEnd
                  // call in Write.
                  ip.ReadListEnd();
                }
              }
              else {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 11:
              if (field.Type == TType.I32) {
                // Decoded the same way as Gender: a plain cast of the I32, which Write produces
                // with (int)DefaultActionString.
                DefaultActionString = (QuavaRix.Blueprint.Action)ip.ReadI32();
              }
              else {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 12:
              if (field.Type == TType.List) {
                {
                  // Elements are read one by one as I32 values and cast to Action, matching the
                  // I32 element type that Write declares for this list.
                  ActionStrings = new List<Action>();
                  TList _list3 = ip.ReadListBegin();
                  for( int _i4 = 0; _i4 < _list3.Count; ++_i4)
                  {
                    Action _elem5;
                    _elem5 = (QuavaRix.Blueprint.Action)ip.ReadI32();
                    ActionStrings.Add(_elem5);
                  }
                  ip.ReadListEnd();
                }
              }
              else {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 13:
              if (field.Type == TType.I32) {
                HairColorID = ip.ReadI32();
              }
              else {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 14:
              if (field.Type == TType.I32) {
                SkinColorID = ip.ReadI32();
              }
              else {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 15:
              if (field.Type == TType.I32) {
                Hair = ip.ReadI32();
              }
              else {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 16:
              if (field.Type == TType.I32) {
                Face = ip.ReadI32();
              }
              else {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 17:
              if (field.Type == TType.I32) {
                Body = ip.ReadI32();
              }
              else {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 18:
              if (field.Type == TType.I32) {
                HeadAcc = ip.ReadI32();
              }
              else {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 19:
              if (field.Type == TType.I32) {
                BodyAcc = ip.ReadI32();
              }
              else {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 20:
              if (field.Type == TType.I32) {
                LeftHand = ip.ReadI32();
              }
              else {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 21:
              if (field.Type == TType.I32) {
                RightHand = ip.ReadI32();
              }
              else {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 22:
              if (field.Type == TType.String) {
                DefaultAgentState = ip.ReadString();
              }
              else {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 23:
              if (field.Type == TType.List) {
                {
                  // Built the same way as AnimSets: a fresh list per occurrence of field 23, sized
                  // by the header count.
                  DialogFiles = new List<string>();
                  TList _list6 = ip.ReadListBegin();
                  for( int _i7 = 0; _i7 < _list6.Count; ++_i7)
                  {
                    string _elem8;
                    _elem8 = ip.ReadString();
                    DialogFiles.Add(_elem8);
                  }
                  ip.ReadListEnd();
                }
              }
              else {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 24:
              if (field.Type == TType.String) {
                DefaultLookAtPos = ip.ReadString();
              }
              else {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 25:
              if (field.Type == TType.I32) {
                                // The I32 carries the raw IEEE 754 bits of the float. GetBytes
                                // followed by ToSingle reinterprets them, so an input of
                                // 1065353216 (0x3F800000) becomes 1.0f. Both calls use the
                                // platform byte order, so they cancel out and the exact bits are
                                // kept.
                                byte[] tmp_9 = BitConverter.GetBytes(ip.ReadI32());
                                WalkSpeed = BitConverter.ToSingle(tmp_9, 0);
              }
              else {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 26:
              if (field.Type == TType.I32) {
                                byte[] tmp_10 = BitConverter.GetBytes(ip.ReadI32());
                                RunSpeed = BitConverter.ToSingle(tmp_10, 0);
              }
              else {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown field IDs are skipped, so data that contains extra fields still reads.
            default: 
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          ip.ReadFieldEnd();
        }
        // Reached only through the stop-marker break. An exception thrown earlier leaves the
        // instance partly filled with the fields already decoded.
        ip.ReadStructEnd();
      }
      finally
      {
        ip.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Encodes the flagged fields in ascending ID order from 1 to 26, then writes the stop marker
    /// that Read waits for.
    /// </summary>
    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("Npc");
        op.WriteStructBegin(struc);
        // One TField is reused for every field. Its name, type and ID are all overwritten before
        // each WriteFieldBegin.
        TField field = new TField();
        if (__isset.ID) {
          field.Name = "ID";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ID);
          op.WriteFieldEnd();
        }
        // Strings are written only when flagged and non-empty. A Name set to null or empty is
        // dropped and reads back as null with its flag off.
        if (__isset.Name && !string.IsNullOrEmpty(Name)) {
          field.Name = "Name";
          field.Type = TType.String;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteString(Name);
          op.WriteFieldEnd();
        }
        if (__isset.Gender) {
          field.Name = "Gender";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Gender);
          op.WriteFieldEnd();
        }
        // Bools and ints need only the flag, so a flagged false or 0 is still written, unlike the
        // empty strings and lists.
        if (__isset.Active) {
          field.Name = "Active";
          field.Type = TType.Bool;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteBool(Active);
          op.WriteFieldEnd();
        }
        if (__isset.ExistenceCond && !string.IsNullOrEmpty(ExistenceCond)) {
          field.Name = "ExistenceCond";
          field.Type = TType.String;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteString(ExistenceCond);
          op.WriteFieldEnd();
        }
        if (__isset.BuildingID) {
          field.Name = "BuildingID";
          field.Type = TType.I32;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteI32(BuildingID);
          op.WriteFieldEnd();
        }
        if (__isset.BeyondBridge) {
          field.Name = "BeyondBridge";
          field.Type = TType.Bool;
          field.ID = 7;
          op.WriteFieldBegin(field);
          op.WriteBool(BeyondBridge);
          op.WriteFieldEnd();
        }
        // This field needs both a value and the flag, so a null IndoorPos is left out even when it
        // was explicitly assigned.
        if (IndoorPos != null && __isset.IndoorPos) {
          field.Name = "IndoorPos";
          field.Type = TType.Struct;
          field.ID = 8;
          op.WriteFieldBegin(field);
          IndoorPos.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.BoneName && !string.IsNullOrEmpty(BoneName)) {
          field.Name = "BoneName";
          field.Type = TType.String;
          field.ID = 9;
          op.WriteFieldBegin(field);
          op.WriteString(BoneName);
          op.WriteFieldEnd();
        }
        // An empty list is left out, so after a round trip the reader sees null and an unset flag
        // rather than an empty list.
        if (AnimSets != null && __isset.AnimSets && AnimSets.Count != 0) {
          field.Name = "AnimSets";
          field.Type = TType.List;
          field.ID = 10;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.String, AnimSets.Count));
            foreach (string _iter11 in AnimSets)
            {
              op.WriteString(_iter11);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (__isset.DefaultActionString) {
          field.Name = "DefaultActionString";
          field.Type = TType.I32;
          field.ID = 11;
          op.WriteFieldBegin(field);
          // The enum goes out as its underlying int, the form that Read casts back.
          op.WriteI32((int)DefaultActionString);
          op.WriteFieldEnd();
        }
        if (ActionStrings != null && __isset.ActionStrings && ActionStrings.Count != 0) {
          field.Name = "ActionStrings";
          field.Type = TType.List;
          field.ID = 12;
          op.WriteFieldBegin(field);
          {
            // The header states the element type and count before any element, and the loop writes
            // exactly Count elements to match it.
            op.WriteListBegin(new TList(TType.I32, ActionStrings.Count));
            foreach (Action _iter12 in ActionStrings)
            {
              op.WriteI32((int)_iter12);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (__isset.HairColorID) {
          field.Name = "HairColorID";
          field.Type = TType.I32;
          field.ID = 13;
          op.WriteFieldBegin(field);
          op.WriteI32(HairColorID);
          op.WriteFieldEnd();
        }
        if (__isset.SkinColorID) {
          field.Name = "SkinColorID";
          field.Type = TType.I32;
          field.ID = 14;
          op.WriteFieldBegin(field);
          op.WriteI32(SkinColorID);
          op.WriteFieldEnd();
        }
        if (__isset.Hair) {
          field.Name = "Hair";
          field.Type = TType.I32;
          field.ID = 15;
          op.WriteFieldBegin(field);
          op.WriteI32(Hair);
          op.WriteFieldEnd();
        }
        if (__isset.Face) {
          field.Name = "Face";
          field.Type = TType.I32;
          field.ID = 16;
          op.WriteFieldBegin(field);
          op.WriteI32(Face);
          op.WriteFieldEnd();
        }
        if (__isset.Body) {
          field.Name = "Body";
          field.Type = TType.I32;
          field.ID = 17;
          op.WriteFieldBegin(field);
          op.WriteI32(Body);
          op.WriteFieldEnd();
        }
        if (__isset.HeadAcc) {
          field.Name = "HeadAcc";
          field.Type = TType.I32;
          field.ID = 18;
          op.WriteFieldBegin(field);
          op.WriteI32(HeadAcc);
          op.WriteFieldEnd();
        }
        if (__isset.BodyAcc) {
          field.Name = "BodyAcc";
          field.Type = TType.I32;
          field.ID = 19;
          op.WriteFieldBegin(field);
          op.WriteI32(BodyAcc);
          op.WriteFieldEnd();
        }
        if (__isset.LeftHand) {
          field.Name = "LeftHand";
          field.Type = TType.I32;
          field.ID = 20;
          op.WriteFieldBegin(field);
          op.WriteI32(LeftHand);
          op.WriteFieldEnd();
        }
        if (__isset.RightHand) {
          field.Name = "RightHand";
          field.Type = TType.I32;
          field.ID = 21;
          op.WriteFieldBegin(field);
          op.WriteI32(RightHand);
          op.WriteFieldEnd();
        }
        // Same rule as Name: a flagged but null or empty string is not written.
        if (__isset.DefaultAgentState && !string.IsNullOrEmpty(DefaultAgentState)) {
          field.Name = "DefaultAgentState";
          field.Type = TType.String;
          field.ID = 22;
          op.WriteFieldBegin(field);
          op.WriteString(DefaultAgentState);
          op.WriteFieldEnd();
        }
        if (DialogFiles != null && __isset.DialogFiles && DialogFiles.Count != 0) {
          field.Name = "DialogFiles";
          field.Type = TType.List;
          field.ID = 23;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.String, DialogFiles.Count));
            foreach (string _iter13 in DialogFiles)
            {
              op.WriteString(_iter13);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (__isset.DefaultLookAtPos && !string.IsNullOrEmpty(DefaultLookAtPos)) {
          field.Name = "DefaultLookAtPos";
          field.Type = TType.String;
          field.ID = 24;
          op.WriteFieldBegin(field);
          op.WriteString(DefaultLookAtPos);
          op.WriteFieldEnd();
        }
        if (__isset.WalkSpeed) {
          field.Name = "WalkSpeed";
          field.Type = TType.I32;
          field.ID = 25;
          op.WriteFieldBegin(field);
                    // Reverses the decoding in Read. The float's four bytes are reinterpreted as
                    // an int, so 1.0f goes out as 1065353216 and the field is tagged I32 even
                    // though it holds a float.
                    byte[] tmp_14 = BitConverter.GetBytes(WalkSpeed);
                    op.WriteI32(BitConverter.ToInt32(tmp_14, 0));
          op.WriteFieldEnd();
        }
        if (__isset.RunSpeed) {
          field.Name = "RunSpeed";
          field.Type = TType.I32;
          field.ID = 26;
          op.WriteFieldBegin(field);
                    byte[] tmp_15 = BitConverter.GetBytes(RunSpeed);
                    op.WriteI32(BitConverter.ToInt32(tmp_15, 0));
          op.WriteFieldEnd();
        }
        // Ends the field list. Read's loop stops only when it sees this marker.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        // Balances the increment above on every path, including exceptions from the nested
        // IndoorPos.Write.
        op.DecrementRecursionDepth();
      }
    }

    #endregion

  }

}
