/*
 * Defines protobuf-net message classes for level data: a GameLevels root that holds lists of
 * GameLevel and LevelGroup messages. Each optional scalar is stored as a nullable int so that its
 * presence survives a round trip. It is exposed through a plain property that reads 0 when absent
 * and a Specified property that reports presence. Repeated fields are get-only lists that the
 * serializer fills in place. Every class implements IExtensible, keeping unrecognised fields in a
 * lazily created extension object so they are written back.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;
using System.Xml.Serialization;
namespace jalvotia
{
  /// <summary>
  /// Member numbers, not property names, identify fields on the wire, so changing or reusing a
  /// number breaks existing data.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"GameLevels")]
  [global::System.Serializable]
  public class GameLevels : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Readonly and never replaced; deserialization appends to these lists instead of assigning
    /// them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GameLevel> _Levels = new global::System.Collections.Generic.List<GameLevel>();
    /// <summary>
    /// Written after Levels as field 2; list order is kept through a round trip.
    /// </summary>
    private readonly global::System.Collections.Generic.List<LevelGroup> _Groups = new global::System.Collections.Generic.List<LevelGroup>();


    [global::ProtoBuf.ProtoContract(Name=@"GameLevel")]
    [global::System.Serializable]
    public class GameLevel : global::ProtoBuf.IExtensible
    {
      private readonly global::System.Collections.Generic.List<int> _LineCounts = new global::System.Collections.Generic.List<int>();
      private readonly global::System.Collections.Generic.List<int> _RowCounts = new global::System.Collections.Generic.List<int>();
      private readonly global::System.Collections.Generic.List<int> _Cells = new global::System.Collections.Generic.List<int>();
      /// <summary>
      /// Null means the field was absent from the input, which is different from an explicit 0.
      /// </summary>
      private int? _SquareSize;
      private int? _Index;
      private int? _RewardCoin;

      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"SquareSize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int SquareSize
      {
        // An absent value reads as 0, so SquareSizeSpecified is needed to tell absence from an
        // explicit 0.
        get { return _SquareSize ?? default(int); }
        set { _SquareSize = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool SquareSizeSpecified
      {
        get { return _SquareSize != null; }
        // Changes state only when it differs: setting true on an absent value stores 0, setting
        // false clears the value, and setting the state it already has does nothing.
        set { if (value == (_SquareSize == null)) _SquareSize = value ? this.SquareSize : (int?)null; }
      }
      /// <summary>
      /// Serializers that use the ShouldSerialize pattern find this method by name, so an absent
      /// value is not written.
      /// </summary>
      private bool ShouldSerializeSquareSize() { return SquareSizeSpecified; }
      /// <summary>
      /// Counterpart of the Reset pattern; it clears the value back to absent.
      /// </summary>
      private void ResetSquareSize() { SquareSizeSpecified = false; }

      /// <summary>
      /// Packed is not set, so each element is written with its own tag as a plain varint, and a
      /// negative value takes ten bytes.
      /// </summary>
      [global::ProtoBuf.ProtoMember(2, Name=@"LineCounts", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public global::System.Collections.Generic.List<int> LineCounts
      {
        get { return _LineCounts; }
      }

      [global::ProtoBuf.ProtoMember(3, Name=@"RowCounts", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public global::System.Collections.Generic.List<int> RowCounts
      {
        get { return _RowCounts; }
      }

      [global::ProtoBuf.ProtoMember(4, Name=@"Cells", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public global::System.Collections.Generic.List<int> Cells
      {
        get { return _Cells; }
      }

      [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"Index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int Index
      {
        // Index is the value that level lookups compare against, as HasLevelInfo does in the user
        // data.
        get { return _Index ?? default(int); }
        set { _Index = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool IndexSpecified
      {
        get { return _Index != null; }
        set { if (value == (_Index == null)) _Index = value ? this.Index : (int?)null; }
      }
      private bool ShouldSerializeIndex() { return IndexSpecified; }
      private void ResetIndex() { IndexSpecified = false; }

      [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"RewardCoin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int RewardCoin
      {
        get { return _RewardCoin ?? default(int); }
        set { _RewardCoin = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool RewardCoinSpecified
      {
        get { return _RewardCoin != null; }
        set { if (value == (_RewardCoin == null)) _RewardCoin = value ? this.RewardCoin : (int?)null; }
      }
      private bool ShouldSerializeRewardCoin() { return RewardCoinSpecified; }
      private void ResetRewardCoin() { RewardCoinSpecified = false; }
      /// <summary>
      /// Holds unrecognised fields; Extensible.GetExtensionObject creates it only when
      /// createIfMissing is true.
      /// </summary>
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    /// <summary>
    /// Nested inside GameLevels like GameLevel; member numbers restart at 1 in each message.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"LevelGroup")]
    [global::System.Serializable]
    public class LevelGroup : global::ProtoBuf.IExtensible
    {
      private readonly global::System.Collections.Generic.List<int> _RandomLevelReward = new global::System.Collections.Generic.List<int>();
      private int? _SquareSize;
      private int? _UnlockCoin;

      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"SquareSize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int SquareSize
      {
        get { return _SquareSize ?? default(int); }
        set { _SquareSize = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool SquareSizeSpecified
      {
        get { return _SquareSize != null; }
        set { if (value == (_SquareSize == null)) _SquareSize = value ? this.SquareSize : (int?)null; }
      }
      private bool ShouldSerializeSquareSize() { return SquareSizeSpecified; }
      private void ResetSquareSize() { SquareSizeSpecified = false; }

      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"UnlockCoin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int UnlockCoin
      {
        // Same rule as the other optional fields: 0 when absent, with UnlockCoinSpecified
        // reporting presence.
        get { return _UnlockCoin ?? default(int); }
        set { _UnlockCoin = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool UnlockCoinSpecified
      {
        get { return _UnlockCoin != null; }
        set { if (value == (_UnlockCoin == null)) _UnlockCoin = value ? this.UnlockCoin : (int?)null; }
      }
      private bool ShouldSerializeUnlockCoin() { return UnlockCoinSpecified; }
      private void ResetUnlockCoin() { UnlockCoinSpecified = false; }

      /// <summary>
      /// Repeated ints, written element by element like the lists in GameLevel.
      /// </summary>
      [global::ProtoBuf.ProtoMember(3, Name=@"RandomLevelReward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public global::System.Collections.Generic.List<int> RandomLevelReward
      {
        get { return _RandomLevelReward; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    /// <summary>
    /// DataFormat.Default writes each GameLevel as a length-prefixed embedded message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"Levels", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GameLevel> Levels
    {
      get { return _Levels; }
    }

    [global::ProtoBuf.ProtoMember(2, Name=@"Groups", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<LevelGroup> Groups
    {
      get { return _Groups; }
    }
      private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Extension hook for the root message, separate from the hooks on the nested messages.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
