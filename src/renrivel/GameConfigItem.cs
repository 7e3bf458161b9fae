/*
 * Protobuf-net message for one entry of GameConfigAll's repeated field 5: an int typeId, a prefab
 * string, and an itemType drawn from the nested ITEMTYPE enum, all required.
 */
using ProtoBuf;
using System;

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantNameQualifier
namespace renrivel
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"GameConfigItem")]
    public class GameConfigItem : IExtensible
    {
        private int _typeId;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"typeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int typeId
        {
            get { return _typeId; }
            set { _typeId = value; }
        }

        private string _prefab;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"prefab", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string prefab
        {
            get { return _prefab; }
            set { _prefab = value; }
        }

        /// <summary>
        /// Enum values go on the wire as their integer number, so BOMB is written as 0 even though
        /// it is the default.
        /// </summary>
        private ITEMTYPE _itemType;

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"itemType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ITEMTYPE itemType
        {
            get { return _itemType; }
            set { _itemType = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Each member's ProtoEnum Value equals its C# value; the wire numbers, not the names,
        /// identify members, so changing one would make existing data read back as a different
        /// member.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"ITEMTYPE")]
        public enum ITEMTYPE
        {
            [global::ProtoBuf.ProtoEnum(Name = @"BOMB", Value = 0)]
            BOMB = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"FREEZE", Value = 1)]
            FREEZE = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"SHIELD", Value = 2)]
            SHIELD = 2,
            [global::ProtoBuf.ProtoEnum(Name = @"INVINCIBLE", Value = 3)]
            INVINCIBLE = 3,
            [global::ProtoBuf.ProtoEnum(Name = @"BONUS", Value = 4)]
            BONUS = 4,
            /// <summary>
            /// The six members use the contiguous numbers 0 to 5.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"STONE", Value = 5)]
            STONE = 5
        }

    }
}
