/*
 * Protobuf-net message holding three required ints: groupId at field 1, typeId at 2 and weight at
 * 3. GameConfigAll collects these as its repeated field 6.
 */
using ProtoBuf;
using System;

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantNameQualifier
namespace renrivel
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"GameConfigDropGroup")]
    public class GameConfigDropGroup : IExtensible
    {
        /// <summary>
        /// Nothing here restricts the values; zero and negative numbers serialize like any other.
        /// </summary>
        private int _groupId;
        private int _typeId;
        private int _weight;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"groupId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int groupId
        {
            get { return _groupId; }
            set { _groupId = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"typeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int typeId
        {
            get { return _typeId; }
            set { _typeId = value; }
        }

        /// <summary>
        /// Written even when zero because the field is required.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"weight", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int weight
        {
            get { return _weight; }
            set { _weight = value; }
        }

        /// <summary>
        /// Keeps undeclared fields from incoming data so re-serializing does not lose them.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
