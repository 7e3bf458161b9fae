/*
 * Protobuf-net message for one level, an entry of GameConfigAll's repeated field 2: eleven fields
 * numbered 1 to 11, with two repeated int lists, scores at 2 and rewards at 8, and nine required
 * scalars including a background prefab name, a scale range and a speed.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantNameQualifier
namespace renrivel
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"GameConfigLevel")]
    public class GameConfigLevel : IExtensible
    {
        /// <summary>
        /// Lists start empty from their field initializers, so scores and rewards are never null
        /// even when the data lacks them.
        /// </summary>
        public GameConfigLevel() { }

        private int _levelId;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"levelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int levelId
        {
            get { return _levelId; }
            set { _levelId = value; }
        }

        /// <summary>
        /// Get-only like the other lists: deserialization appends each incoming number to this
        /// instance, in the order they were written.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _scores = new global::System.Collections.Generic.List<int>();

        /// <summary>
        /// Without IsPacked, each score is written as its own tagged varint; the list may be empty
        /// and may contain duplicates.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"scores", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> scores
        {
            get { return _scores; }
        }

        private int _totalWave;

        /// <summary>
        /// totalWave is a separate count; it is not derived from any list here.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"totalWave", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int totalWave
        {
            get { return _totalWave; }
            set { _totalWave = value; }
        }

        private int _obstacleDG;

        /// <summary>
        /// obstacleDG and itemDG at fields 4 and 6 are stored as plain ints; this class does not
        /// resolve them against any other list.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"obstacleDG", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int obstacleDG
        {
            get { return _obstacleDG; }
            set { _obstacleDG = value; }
        }

        private int _bossTypeId;

        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"bossTypeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int bossTypeId
        {
            get { return _bossTypeId; }
            set { _bossTypeId = value; }
        }

        private int _itemDG;

        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"itemDG", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int itemDG
        {
            get { return _itemDG; }
            set { _itemDG = value; }
        }

        private string _bgPrefab;

        /// <summary>
        /// The background prefab is stored only as a name string.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"bgPrefab", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string bgPrefab
        {
            get { return _bgPrefab; }
            set { _bgPrefab = value; }
        }

        private readonly global::System.Collections.Generic.List<int> _rewards = new global::System.Collections.Generic.List<int>();

        [global::ProtoBuf.ProtoMember(8, Name = @"rewards", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> rewards
        {
            get { return _rewards; }
        }

        /// <summary>
        /// minScale and maxScale are independent ints; nothing here checks their order.
        /// </summary>
        private int _minScale;

        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"minScale", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int minScale
        {
            get { return _minScale; }
            set { _minScale = value; }
        }

        private int _maxScale;

        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"maxScale", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int maxScale
        {
            get { return _maxScale; }
            set { _maxScale = value; }
        }

        private double _obSpeed;

        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"obSpeed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public double obSpeed
        {
            get { return _obSpeed; }
            set { _obSpeed = value; }
        }

        /// <summary>
        /// Keeps undeclared incoming fields from the data for later re-serialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
