/*
 * Protobuf-net message for one entry of GameConfigAll's repeated field 1, holding four required
 * ints: level, maxExp, startCardAmount and unlockCard at fields 1 to 4.
 */
using ProtoBuf;
using System;

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantNameQualifier
namespace renrivel
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"GameConfigPlayerLevel")]
    public class GameConfigPlayerLevel : IExtensible
    {
        /// <summary>
        /// The empty constructor leaves every int at zero until deserialization or the setters fill
        /// it.
        /// </summary>
        public GameConfigPlayerLevel() { }

        /// <summary>
        /// Nothing here ties level to the entry's position in GameConfigAll's list, so gaps or
        /// duplicates are kept as given.
        /// </summary>
        private int _level;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        private int _maxExp;

        /// <summary>
        /// Written even when zero, since every member of this message is required.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"maxExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int maxExp
        {
            get { return _maxExp; }
            set { _maxExp = value; }
        }

        private int _startCardAmount;

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"startCardAmount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int startCardAmount
        {
            get { return _startCardAmount; }
            set { _startCardAmount = value; }
        }

        private int _unlockCard;

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"unlockCard", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int unlockCard
        {
            get { return _unlockCard; }
            set { _unlockCard = value; }
        }

        /// <summary>
        /// Holds undeclared incoming fields so re-serializing keeps them.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
