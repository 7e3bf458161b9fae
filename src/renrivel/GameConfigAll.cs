/*
 * Root protobuf-net message for the game configuration: ten repeated fields hold lists of config
 * records, and field 9 holds one optional GameConfigConstant. Deserializing fills the get-only
 * lists in place, and the IExtensible member keeps any fields this class does not declare so they
 * can be written back out.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantNameQualifier
namespace renrivel
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"GameConfigAll")]
    public class GameConfigAll : IExtensible
    {
        /// <summary>
        /// Field initializers already create every list, so a new instance starts with empty,
        /// non-null lists and constants set to null.
        /// </summary>
        public GameConfigAll() { }

        /// <summary>
        /// Readonly and exposed without a setter: callers and the serializer add to this same list
        /// instance rather than replacing it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GameConfigPlayerLevel> _playerLevels = new global::System.Collections.Generic.List<GameConfigPlayerLevel>();

        /// <summary>
        /// The number 1 is what identifies this field on the wire; renaming the property is
        /// harmless, but changing the number stops earlier encoded data from loading into this
        /// list.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"playerLevels", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GameConfigPlayerLevel> playerLevels
        {
            get { return _playerLevels; }
        }

        private readonly global::System.Collections.Generic.List<GameConfigLevel> _levels = new global::System.Collections.Generic.List<GameConfigLevel>();

        /// <summary>
        /// Repeated fields with no entries are omitted from the output and read back as an empty
        /// list.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"levels", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GameConfigLevel> levels
        {
            get { return _levels; }
        }

        private readonly global::System.Collections.Generic.List<GameConfigWave> _waves = new global::System.Collections.Generic.List<GameConfigWave>();

        [global::ProtoBuf.ProtoMember(3, Name = @"waves", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GameConfigWave> waves
        {
            get { return _waves; }
        }

        private readonly global::System.Collections.Generic.List<GameConfigObstacle> _obstacles = new global::System.Collections.Generic.List<GameConfigObstacle>();

        [global::ProtoBuf.ProtoMember(4, Name = @"obstacles", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GameConfigObstacle> obstacles
        {
            get { return _obstacles; }
        }

        private readonly global::System.Collections.Generic.List<GameConfigItem> _items = new global::System.Collections.Generic.List<GameConfigItem>();

        [global::ProtoBuf.ProtoMember(5, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GameConfigItem> items
        {
            get { return _items; }
        }

        private readonly global::System.Collections.Generic.List<GameConfigDropGroup> _dropGroups = new global::System.Collections.Generic.List<GameConfigDropGroup>();

        [global::ProtoBuf.ProtoMember(6, Name = @"dropGroups", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GameConfigDropGroup> dropGroups
        {
            get { return _dropGroups; }
        }

        private readonly global::System.Collections.Generic.List<GameConfigIap> _iaps = new global::System.Collections.Generic.List<GameConfigIap>();

        [global::ProtoBuf.ProtoMember(7, Name = @"iaps", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GameConfigIap> iaps
        {
            get { return _iaps; }
        }

        private readonly global::System.Collections.Generic.List<GameConfigSkin> _skins = new global::System.Collections.Generic.List<GameConfigSkin>();

        [global::ProtoBuf.ProtoMember(8, Name = @"skins", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GameConfigSkin> skins
        {
            get { return _skins; }
        }

        /// <summary>
        /// Unlike the lists, this may be null: it starts null and stays null when the data does not
        /// contain field 9.
        /// </summary>
        private GameConfigConstant _constants;

        /// <summary>
        /// IsRequired false with a null default means a null value is simply not written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"constants", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GameConfigConstant constants
        {
            get { return _constants; }
            set { _constants = value; }
        }

        private readonly global::System.Collections.Generic.List<GameConfigUpgradeLevel> _upgradeLevels = new global::System.Collections.Generic.List<GameConfigUpgradeLevel>();

        /// <summary>
        /// Numbering resumes at 10 after constants, so the numbers 1 to 11 are all in use and a new
        /// field needs 12 or higher.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, Name = @"upgradeLevels", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GameConfigUpgradeLevel> upgradeLevels
        {
            get { return _upgradeLevels; }
        }

        private readonly global::System.Collections.Generic.List<GameConfigUpgrade> _upgrades = new global::System.Collections.Generic.List<GameConfigUpgrade>();

        [global::ProtoBuf.ProtoMember(11, Name = @"upgrades", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GameConfigUpgrade> upgrades
        {
            get { return _upgrades; }
        }

        /// <summary>
        /// Holds data for field numbers not declared here, created on demand by GetExtensionObject
        /// when createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Implemented explicitly, so it is reachable only through an IExtensible reference.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
