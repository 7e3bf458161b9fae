/*
 * Protobuf-net message for one entry of GameConfigAll's repeated field 7: nine required fields, of
 * which typeId and coinReward are ints, price is a double and the other six are strings.
 */
using ProtoBuf;
using System;

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantNameQualifier
namespace renrivel
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"GameConfigIap")]
    public class GameConfigIap : IExtensible
    {
        /// <summary>
        /// Defaults to zero until set; because the member is required, a zero is still written out.
        /// </summary>
        private int _typeId;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"typeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int typeId
        {
            get { return _typeId; }
            set { _typeId = value; }
        }

        /// <summary>
        /// Strings are written length-prefixed as UTF-8 under the Default data format.
        /// </summary>
        private string _name;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private int _coinReward;

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"coinReward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int coinReward
        {
            get { return _coinReward; }
            set { _coinReward = value; }
        }

        /// <summary>
        /// sku at field 4 and skuios at field 9 are independent strings; this class does not pick
        /// between them.
        /// </summary>
        private string _sku;

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"sku", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string sku
        {
            get { return _sku; }
            set { _sku = value; }
        }

        private string _eventName;

        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"eventName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string eventName
        {
            get { return _eventName; }
            set { _eventName = value; }
        }

        /// <summary>
        /// The numeric price here and the text iapPrice at field 8 are stored separately, and
        /// nothing keeps them in agreement.
        /// </summary>
        private double _price;

        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public double price
        {
            get { return _price; }
            set { _price = value; }
        }

        private string _icon;

        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        private string _iapPrice;

        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"iapPrice", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string iapPrice
        {
            get { return _iapPrice; }
            set { _iapPrice = value; }
        }

        private string _skuios;

        /// <summary>
        /// Field 9 is the highest number used, so any added field needs 10 or higher to keep
        /// existing data readable.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"skuios", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string skuios
        {
            get { return _skuios; }
            set { _skuios = value; }
        }

        /// <summary>
        /// Preserves incoming fields beyond 1 to 9 so they survive a read and rewrite.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
