using ProtoBuf;
using System;

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantNameQualifier
namespace renrivel
{
    /// <summary>
    /// One row per wave of a level; waves run in waveId order, starting at 1.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"GameConfigWave")]
    public class GameConfigWave : IExtensible
    {
        private int _levelId;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"levelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int levelId
        {
            get { return _levelId; }
            set { _levelId = value; }
        }

        private int _waveId;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"waveId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int waveId
        {
            get { return _waveId; }
            set { _waveId = value; }
        }

        private int _obCount;

        /// <summary>
        /// Rocks thrown in this wave; 0 or less spawns the level's boss instead.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"obCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int obCount
        {
            get { return _obCount; }
            set { _obCount = value; }
        }

        private string _items;

        /// <summary>
        /// Comma list of delays in whole seconds, one timed item each; empty for none.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string items
        {
            get { return _items; }
            set { _items = value; }
        }

        private int _nextTime;

        /// <summary>
        /// Whole seconds until the next wave starts.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"nextTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nextTime
        {
            get { return _nextTime; }
            set { _nextTime = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
