/*
 * Protobuf-net message of seven required scalar settings: two ints at fields 1 and 2 and five
 * doubles at fields 3 to 7. It is carried as the single optional constants field of GameConfigAll,
 * so one instance serves the whole configuration.
 */
using ProtoBuf;
using System;

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantNameQualifier
namespace renrivel
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"GameConfigConstant")]
    public class GameConfigConstant : IExtensible
    {
        /// <summary>
        /// Backing fields default to zero, so a fresh instance holds zeros until the setters or the
        /// deserializer fill it.
        /// </summary>
        private int _CARDS_PER_LUCKYGIFT;
        private int _g;
        private double _OBSTACLE_MIN_HEIGHT;
        private double _OBSTACLE_MAX_HEIGHT;
        private double _OBSTACLE_SPEED_X;
        private double _MAX_SHOOT_SPEED;
        private double _COLLIDE_SPEED_FACTOR;

        /// <summary>
        /// IsRequired true makes protobuf-net write the value even when it is zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"CARDS_PER_LUCKYGIFT", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int CARDS_PER_LUCKYGIFT
        {
            get { return _CARDS_PER_LUCKYGIFT; }
            set { _CARDS_PER_LUCKYGIFT = value; }
        }

        /// <summary>
        /// The Name given here only labels the field; the binary form identifies it by the number 2
        /// alone.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"g", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int g
        {
            get { return _g; }
            set { _g = value; }
        }

        /// <summary>
        /// The min and max heights are separate fields; nothing in this class keeps the first below
        /// the second.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"OBSTACLE_MIN_HEIGHT", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public double OBSTACLE_MIN_HEIGHT
        {
            get { return _OBSTACLE_MIN_HEIGHT; }
            set { _OBSTACLE_MIN_HEIGHT = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"OBSTACLE_MAX_HEIGHT", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public double OBSTACLE_MAX_HEIGHT
        {
            get { return _OBSTACLE_MAX_HEIGHT; }
            set { _OBSTACLE_MAX_HEIGHT = value; }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"OBSTACLE_SPEED_X", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public double OBSTACLE_SPEED_X
        {
            get { return _OBSTACLE_SPEED_X; }
            set { _OBSTACLE_SPEED_X = value; }
        }

        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"MAX_SHOOT_SPEED", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public double MAX_SHOOT_SPEED
        {
            get { return _MAX_SHOOT_SPEED; }
            set { _MAX_SHOOT_SPEED = value; }
        }

        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"COLLIDE_SPEED_FACTOR", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public double COLLIDE_SPEED_FACTOR
        {
            get { return _COLLIDE_SPEED_FACTOR; }
            set { _COLLIDE_SPEED_FACTOR = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
