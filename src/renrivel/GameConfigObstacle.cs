/*
 * Protobuf-net message for one entry of GameConfigAll's repeated field 4: a required int typeId
 * and prefab string at fields 1 and 2, then two required doubles, bossSpeed and angularSpeed, at 3
 * and 4.
 */
using ProtoBuf;
using System;

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantNameQualifier
namespace renrivel
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"GameConfigObstacle")]
    public class GameConfigObstacle : IExtensible
    {
        private int _typeId;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"typeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int typeId
        {
            get { return _typeId; }
            set { _typeId = value; }
        }

        /// <summary>
        /// Only a name is stored; this class does no loading.
        /// </summary>
        private string _prefab;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"prefab", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string prefab
        {
            get { return _prefab; }
            set { _prefab = value; }
        }

        /// <summary>
        /// Both speeds default to zero and, being required, are written even at zero.
        /// </summary>
        private double _bossSpeed;

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"bossSpeed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public double bossSpeed
        {
            get { return _bossSpeed; }
            set { _bossSpeed = value; }
        }

        private double _angularSpeed;

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"angularSpeed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public double angularSpeed
        {
            get { return _angularSpeed; }
            set { _angularSpeed = value; }
        }

        /// <summary>
        /// Carries any incoming fields other than 1 to 4 through a read and rewrite.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
