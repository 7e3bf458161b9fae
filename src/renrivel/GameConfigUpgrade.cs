/*
 * Protobuf-net contract for an upgrade row of the config: four required members carried by wire
 * tags 1 to 4, plus an extension store for fields the contract does not know. The tags, not the
 * member names, are what the serialized config holds.
 */
using ProtoBuf;
using System;

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantNameQualifier
namespace renrivel
{
    /// <summary>
    /// One row per upgrade shown in the upgrade screen; name and addtip are language keys.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"GameConfigUpgrade")]
    public class GameConfigUpgrade : IExtensible
    {
        private ITEMTYPE _itemType;

        /// <summary>
        /// TwosComplement writes the enum as a plain varint of its number, so ITEMTYPE values
        /// travel as 0, 1 and 2.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"itemType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ITEMTYPE itemType
        {
            get { return _itemType; }
            set { _itemType = value; }
        }

        private string _name;

        /// <summary>
        /// IsRequired makes the serializer write the string even when it is empty; changing tag 2
        /// would misread existing data.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _icon;

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        private string _addtip;

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"addtip", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string addtip
        {
            get { return _addtip; }
            set { _addtip = value; }
        }

        /// <summary>
        /// Starts null; GetExtensionObject creates it only when asked with createIfMissing, and it
        /// holds unknown fields so they survive a read and rewrite.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// The values are indices into UserInfo.UpgradeLevel, so they must not be renumbered.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"ITEMTYPE")]
        public enum ITEMTYPE
        {
            /// <summary>
            /// Value is the number on the wire and must match the C# value beside it.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"ATK", Value = 0)]
            ATK = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"SPD", Value = 1)]
            SPD = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"TIME", Value = 2)]
            TIME = 2
        }

    }
}
