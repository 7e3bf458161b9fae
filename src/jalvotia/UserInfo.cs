/*
 * Defines a protobuf-net message with a nested LevelInfo message. Each optional scalar sits in a
 * nullable field: its property reads zero while unset, the matching Specified property reports and
 * toggles whether a value is held, and private ShouldSerialize and Reset methods let protobuf-net
 * skip and clear unset values. Repeated fields are getter-only lists filled in place, and an
 * extension object keeps unrecognised fields.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace jalvotia
{
    /// <summary>
    /// Tag numbers in the ProtoMember attributes, not property names, identify fields on the wire;
    /// changing one makes data written under the old number land in another field or be ignored.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"UserInfo")]
    [global::System.Serializable]  
    public class UserInfo : global::ProtoBuf.IExtensible
    {
        public UserInfo() {}

        /// <summary>
        /// Null means the field is unset, which the nullable type keeps separate from a stored
        /// zero.
        /// </summary>
        private long? _Coin;
        /// <summary>
        /// TwosComplement writes a plain varint, so a negative Coin takes ten bytes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long Coin
        {
            // Unset reads as 0 here; only CoinSpecified tells an unset value from a stored 0.
            get { return _Coin ?? default(long); }
            set { _Coin = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool CoinSpecified
        {
            get { return _Coin != null; }
            // Acts only when the requested state differs: setting true on an unset field stores 0,
            // setting false on a set field nulls it, and setting the current state changes
            // nothing.
            set { if (value == (_Coin == null)) _Coin = value ? this.Coin : (long?)null; }
        }
        /// <summary>
        /// protobuf-net finds this private method by its name and writes Coin only when it returns
        /// true.
        /// </summary>
        private bool ShouldSerializeCoin() { return CoinSpecified; }
        private void ResetCoin() { CoinSpecified = false; }

        /// <summary>
        /// The list object is never replaced, so deserialization appends to it and code empties it
        /// with methods such as Clear.
        /// </summary>
        private readonly global::System.Collections.Generic.List<UserInfo.LevelInfo> _LevelInfos = new global::System.Collections.Generic.List<UserInfo.LevelInfo>();
        /// <summary>
        /// Each element is written as a nested LevelInfo message under tag 2.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name=@"LevelInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<UserInfo.LevelInfo> LevelInfos
        {
            get { return _LevelInfos; }
        }

        /// <summary>
        /// Same unset-versus-zero scheme as Coin, in a 32-bit field.
        /// </summary>
        private int? _FinishLevelCount;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"FinishLevelCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int FinishLevelCount
        {
            get { return _FinishLevelCount ?? default(int); }
            set { _FinishLevelCount = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool FinishLevelCountSpecified
        {
            get { return _FinishLevelCount != null; }
            set { if (value == (_FinishLevelCount == null)) _FinishLevelCount = value ? this.FinishLevelCount : (int?)null; }
        }
        private bool ShouldSerializeFinishLevelCount() { return FinishLevelCountSpecified; }
        private void ResetFinishLevelCount() { FinishLevelCountSpecified = false; }

        /// <summary>
        /// One tag 4 entry per string; duplicates are stored as given.
        /// </summary>
        private readonly global::System.Collections.Generic.List<string> _BoughtProducts = new global::System.Collections.Generic.List<string>();
        [global::ProtoBuf.ProtoMember(4, Name=@"BoughtProducts", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<string> BoughtProducts
        {
            get { return _BoughtProducts; }
        }

        private readonly global::System.Collections.Generic.List<int> _OwnSkins = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// Not marked packed, so each skin number is written with its own tag 5 header.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, Name=@"OwnSkins", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> OwnSkins
        {
            get { return _OwnSkins; }
        }

        /// <summary>
        /// Reads 0 while unset, so a stored 0 and an unset value look alike except through
        /// UseSkinSpecified.
        /// </summary>
        private int? _UseSkin;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"UseSkin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int UseSkin
        {
            get { return _UseSkin ?? default(int); }
            set { _UseSkin = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool UseSkinSpecified
        {
            get { return _UseSkin != null; }
            set { if (value == (_UseSkin == null)) _UseSkin = value ? this.UseSkin : (int?)null; }
        }
        private bool ShouldSerializeUseSkin() { return UseSkinSpecified; }
        private void ResetUseSkin() { UseSkinSpecified = false; }

        /// <summary>
        /// Like OwnSkins, an unpacked repeated int, one tag 7 entry per element, kept in list
        /// order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _UpgradeLevel = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(7, Name=@"UpgradeLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> UpgradeLevel
        {
            get { return _UpgradeLevel; }
        }

        private int? _NextRewardTime;
        /// <summary>
        /// Tags jump from 7 to 10; a new member needs a number not used by the other members of
        /// this contract.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"NextRewardTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int NextRewardTime
        {
            get { return _NextRewardTime ?? default(int); }
            set { _NextRewardTime = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool NextRewardTimeSpecified
        {
            get { return _NextRewardTime != null; }
            set { if (value == (_NextRewardTime == null)) _NextRewardTime = value ? this.NextRewardTime : (int?)null; }
        }
        private bool ShouldSerializeNextRewardTime() { return NextRewardTimeSpecified; }
        private void ResetNextRewardTime() { NextRewardTimeSpecified = false; }
        /// <summary>
        /// Created on demand by Extensible.GetExtensionObject when createIfMissing is true, and
        /// null until then.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Tags 1 and 2 here number LevelInfo's own fields and are independent of UserInfo's tags.
        /// </summary>
        [global::System.Serializable]
        [global::ProtoBuf.ProtoContract(Name=@"LevelInfo")]
        public class LevelInfo : global::ProtoBuf.IExtensible
        {
            public LevelInfo() {}

            private int? _LevelStar;
            [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"LevelStar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int LevelStar
            {
                get { return _LevelStar ?? default(int); }
                set { _LevelStar = value; }
            }
            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool LevelStarSpecified
            {
                get { return _LevelStar != null; }
                set { if (value == (_LevelStar == null)) _LevelStar = value ? this.LevelStar : (int?)null; }
            }
            private bool ShouldSerializeLevelStar() { return LevelStarSpecified; }
            private void ResetLevelStar() { LevelStarSpecified = false; }

            /// <summary>
            /// An unset LevelIndex reads 0, identical to a stored 0 unless LevelIndexSpecified is
            /// checked.
            /// </summary>
            private int? _LevelIndex;
            [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"LevelIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int LevelIndex
            {
                get { return _LevelIndex ?? default(int); }
                set { _LevelIndex = value; }
            }
            [global::System.Xml.Serialization.XmlIgnore]
            [global::System.ComponentModel.Browsable(false)]
            public bool LevelIndexSpecified
            {
                get { return _LevelIndex != null; }
                set { if (value == (_LevelIndex == null)) _LevelIndex = value ? this.LevelIndex : (int?)null; }
            }
            private bool ShouldSerializeLevelIndex() { return LevelIndexSpecified; }
            private void ResetLevelIndex() { LevelIndexSpecified = false; }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

    }
}
