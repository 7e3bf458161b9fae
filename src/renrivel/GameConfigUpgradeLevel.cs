using ProtoBuf;
using System;

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantNameQualifier
namespace renrivel
{
    /// <summary>
    /// One row per level of an upgrade type; the row of the next level holds its price.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"GameConfigUpgradeLevel")]
    public class GameConfigUpgradeLevel : IExtensible
    {
        private ITEMTYPE _itemType;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"itemType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ITEMTYPE itemType
        {
            get { return _itemType; }
            set { _itemType = value; }
        }

        private int _level;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        private int _price;

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int price
        {
            get { return _price; }
            set { _price = value; }
        }

        private double _data;

        /// <summary>
        /// The bonus at this level: ATK damage, SPD as a fraction (0.15 is 15%), TIME in seconds.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"data", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public double data
        {
            get { return _data; }
            set { _data = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// The values are indices into UserInfo.UpgradeLevel, so they must not be renumbered.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"ITEMTYPE")]
        public enum ITEMTYPE
        {
            [global::ProtoBuf.ProtoEnum(Name = @"ATK", Value = 0)]
            ATK = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"SPD", Value = 1)]
            SPD = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"TIME", Value = 2)]
            TIME = 2
        }

    }
}
