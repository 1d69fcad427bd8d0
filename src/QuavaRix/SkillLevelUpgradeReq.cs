using Thrift.Protocol;
using Thrift.Transport;
using System;
using QuavaRix;

namespace QuavaRix {
      /// <summary>
      /// Requests an upgrade for one skill, identified by a single SkillType enum value that
      /// travels as a Thrift I32 in field 1. The setter flags the field as assigned, and Write
      /// includes field 1 only when that flag is set, so an unassigned SkillType is absent on the
      /// wire rather than sent as zero. Read fills the property through the setter and skips any
      /// other field.
      /// </summary>
      public class SkillLevelUpgradeReq : ReqBase, TBase
        {
        private QuavaRix.Blueprint.SkillType _SkillType;
        private Isset __isset;

        public QuavaRix.Blueprint.SkillType SkillType {
          get {
            return _SkillType;
          }
          set {
            __isset.SkillType = true;
            this._SkillType = value;
          }
        }


        public void Read (TProtocol ip)
        {
          // The finally block undoes this increment whether or not reading succeeds.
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
                    // The int is cast without validation, so a number outside the defined
                    // SkillType values is stored as is.
                    SkillType = (QuavaRix.Blueprint.SkillType)ip.ReadI32();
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
            TStruct struc = new TStruct("SkillLevelUpgradeReq");
            op.WriteStructBegin(struc);
            TField field = new TField();
            // A SkillType explicitly set to the enum's zero value is still written, because the
            // check looks at the flag, not the value.
            if (__isset.SkillType) {
              field.Name = "SkillType";
              field.Type = TType.I32;
              field.ID = 1;
              op.WriteFieldBegin(field);
              op.WriteI32((int)SkillType);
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
          public bool SkillType;
        }

      }
}
