/*
 * Declares the protobuf-net message contracts, nested in OneMessage, that carry game records:
 * items, reward entries, monster cards with their runes and pieces, skills, mines, characters,
 * friends, mail, ranks, servers and heroes. Each class is a plain bag of properties marked with a
 * ProtoMember number. The serializer reads and writes binary data by those numbers and their data
 * formats only, so the tag numbers and formats are the contract; property names are not. Larger
 * records hold smaller ones, for example Character lists Item, Skill, MonsterCard and Mine, and
 * MonsterCard lists Rune. Every class keeps an extension slot through IExtensible. No class checks
 * values or ties one field to another.
 */
namespace com.zalronix.p2
{
	public partial class OneMessage : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The rest of CharacterExit, whose name member stands in OneMessage.cs. No code reads or
		/// sends CHARACTER_EXIT, so the field before name is not known and is left out.
		/// </summary>
		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CharacterExit")]
		public partial class CharacterExit : global::ProtoBuf.IExtensible
		{
			private string _name;

			/// <summary>
			/// Starts null and is only created on demand. When a message is read, fields whose tag
			/// matches no member of this class are kept here, and they are written back out if the
			/// same instance is serialized again.
			/// </summary>
			private global::ProtoBuf.IExtension extensionObject;
			/// <summary>
			/// This is an explicit interface member, so protobuf-net reaches it only through
			/// IExtensible. With createIfMissing false it may return null when nothing has been
			/// stored. With true it allocates the slot so that unknown fields have somewhere to go.
			/// </summary>
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				// The field is passed by ref so the helper can store a newly created extension in
				// this instance's own field. Without that, every call would start empty again.
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		/// <summary>
		/// The two halves of a server-side unique id (items, cards, characters, friends).
		/// </summary>
		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"UUID")]
		public partial class UUID : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Written as a plain varint, not zigzag. A value such as 300 takes 2 bytes after the
			/// one-byte key, but any negative long, even -1, takes the full 10 bytes.
			/// </summary>
			private long _uid1;
			/// <summary>
			/// Because the member is not required and has no declared default, a value of 0 is
			/// skipped when writing. A reader therefore sees 0 both when the field was sent as 0
			/// and when it was absent.
			/// </summary>
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"uid1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long uid1
			{
				get { return _uid1; }
				set { _uid1 = value; }
			}

			/// <summary>
			/// Tag 2 pairs with uid1 at tag 1. If both halves are 0, nothing at all is written and
			/// the UUID serializes to zero bytes.
			/// </summary>
			private long _uid2;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"uid2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long uid2
			{
				get { return _uid2; }
				set { _uid2 = value; }
			}

			/// <summary>
			/// Each class has its own extension slot. Unknown fields kept on a UUID stay with that
			/// UUID object and are not shared with other instances.
			/// </summary>
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Item")]
		public partial class Item : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Item carries its own uid1 and uid2 at tags 2 and 3 rather than embedding a UUID
			/// message. To move an id between the two types, copy the two longs one by one.
			/// </summary>
			private int _id;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int id
			{
				get { return _id; }
				set { _id = value; }
			}

			/// <summary>
			/// In this class the uid pair sits at tags 2 and 3, while UUID uses 1 and 2. The
			/// numbers are per class, so bytes written for one type cannot be read as the other.
			/// </summary>
			private long _uid1;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"uid1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long uid1
			{
				get { return _uid1; }
				set { _uid1 = value; }
			}

			private long _uid2;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"uid2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long uid2
			{
				get { return _uid2; }
				set { _uid2 = value; }
			}

			private int _class;
			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"class", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int @class
			{
				get { return _class; }
				set { _class = value; }
			}

			/// <summary>
			/// A level held as an int varint. 0 is omitted on the wire.
			/// </summary>
			private int _lv;
			[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int lv
			{
				get { return _lv; }
				set { _lv = value; }
			}

			/// <summary>
			/// Here exp is an int, while Character.exp is a long. Copying Character.exp into this
			/// field needs an explicit cast and can lose high bits.
			/// </summary>
			private int _exp;
			[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int exp
			{
				get { return _exp; }
				set { _exp = value; }
			}

			/// <summary>
			/// A stack count. Like every scalar here it is not range-checked, so negative counts
			/// are accepted and cost 10 bytes each on the wire.
			/// </summary>
			private int _number;
			[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int number
			{
				get { return _number; }
				set { _number = value; }
			}

			private int _quality;
			[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"quality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int quality
			{
				get { return _quality; }
				set { _quality = value; }
			}

			/// <summary>
			/// A plain int varint at tag 9. Nothing in this class derives it from or compares it
			/// with the other fields.
			/// </summary>
			private int _baseValue;
			[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"baseValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int baseValue
			{
				get { return _baseValue; }
				set { _baseValue = value; }
			}

			/// <summary>
			/// Tag 10. A value of 0 is skipped when writing, like the other optional scalars.
			/// </summary>
			private int _partNum;
			[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"partNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int partNum
			{
				get { return _partNum; }
				set { _partNum = value; }
			}

			/// <summary>
			/// The list is readonly, has only a getter, and is created with the object, so it is
			/// never null. protobuf-net fills it by calling Add, which means reading into an
			/// existing Item appends to what is already there instead of replacing it.
			/// </summary>
			private readonly global::System.Collections.Generic.List<int> _addType = new global::System.Collections.Generic.List<int>();
			/// <summary>
			/// No IsPacked is set, so each element is written with its own key. For example, [1, 2,
			/// 3] becomes three pairs of a one-byte key and a one-byte value, 6 bytes in all. An
			/// empty list writes nothing.
			/// </summary>
			[global::ProtoBuf.ProtoMember(11, Name = @"addType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public global::System.Collections.Generic.List<int> addType
			{
				get { return _addType; }
			}

			/// <summary>
			/// Nothing keeps this list the same length as addType. The serializer writes and reads
			/// the two lists on their own.
			/// </summary>
			private readonly global::System.Collections.Generic.List<float> _addValue = new global::System.Collections.Generic.List<float>();
			/// <summary>
			/// FixedSize stores each float as 4 little-endian bytes after a one-byte key. For
			/// example, three entries take 3 × (1 + 4) = 15 bytes.
			/// </summary>
			[global::ProtoBuf.ProtoMember(12, Name = @"addValue", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
			public global::System.Collections.Generic.List<float> addValue
			{
				get { return _addValue; }
			}

			/// <summary>
			/// Unknown tags kept here are written out again after the known fields when this Item
			/// is serialized.
			/// </summary>
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		/// <summary>
		/// A reward or content entry (item, rune, card, piece or currency); value is the amount, or the
		/// base ability of an item.
		/// </summary>
		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CommenContent")]
		public partial class CommenContent : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// CommenContent numbers its fields differently from Item: class is tag 2 here but tag
			/// 4 there, and the uid pair sits at 3 and 4. Convert between the two property by
			/// property.
			/// </summary>
			private int _id;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int id
			{
				get { return _id; }
				set { _id = value; }
			}

			private int _class;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"class", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int @class
			{
				get { return _class; }
				set { _class = value; }
			}

			private long _uid1;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"uid1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long uid1
			{
				get { return _uid1; }
				set { _uid1 = value; }
			}

			private long _uid2;
			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"uid2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long uid2
			{
				get { return _uid2; }
				set { _uid2 = value; }
			}

			/// <summary>
			/// A signed int varint. A positive amount such as 100 takes 1 byte after the key, while
			/// a negative one takes 10.
			/// </summary>
			private int _value;
			[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int value
			{
				get { return _value; }
				// Inside a setter, the bare name value means the setter's implicit parameter, not
				// this property. This line therefore stores the incoming number and does not
				// recurse.
				set { _value = value; }
			}

			private int _quality;
			[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"quality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int quality
			{
				get { return _quality; }
				set { _quality = value; }
			}

			/// <summary>
			/// Same append-on-read, never-null list as in Item, but at tag 7.
			/// </summary>
			private readonly global::System.Collections.Generic.List<int> _addType = new global::System.Collections.Generic.List<int>();
			[global::ProtoBuf.ProtoMember(7, Name = @"addType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public global::System.Collections.Generic.List<int> addType
			{
				get { return _addType; }
			}

			/// <summary>
			/// Tag 8 with 4-byte floats. Its length is independent of addType.
			/// </summary>
			private readonly global::System.Collections.Generic.List<float> _addValue = new global::System.Collections.Generic.List<float>();
			[global::ProtoBuf.ProtoMember(8, Name = @"addValue", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
			public global::System.Collections.Generic.List<float> addValue
			{
				get { return _addValue; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MonsterCard")]
		public partial class MonsterCard : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Card identity comes from id and class at tags 1 and 2, and the uid pair at tags 4
			/// and 5.
			/// </summary>
			private int _id;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int id
			{
				get { return _id; }
				set { _id = value; }
			}

			private int _class;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"class", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int @class
			{
				get { return _class; }
				set { _class = value; }
			}

			private int _lv;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int lv
			{
				get { return _lv; }
				set { _lv = value; }
			}

			/// <summary>
			/// The pair again sits at its own tag numbers (4 and 5) in this class.
			/// </summary>
			private long _uid1;
			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"uid1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long uid1
			{
				get { return _uid1; }
				set { _uid1 = value; }
			}

			private long _uid2;
			[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"uid2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long uid2
			{
				get { return _uid2; }
				set { _uid2 = value; }
			}

			/// <summary>
			/// Tag 6. An int with no bound enforced here.
			/// </summary>
			private int _position;
			[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int position
			{
				get { return _position; }
				set { _position = value; }
			}

			/// <summary>
			/// Tag 7. An int, so it tops out at int.MaxValue, unlike the long exp on Character.
			/// </summary>
			private int _exp;
			[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int exp
			{
				get { return _exp; }
				set { _exp = value; }
			}

			/// <summary>
			/// The list holds Rune messages. Each element is written under tag 8 as a
			/// length-prefixed nested message. A Rune whose fields are all 0 still costs 2 bytes
			/// (key plus a zero length), so the element count survives a round trip.
			/// </summary>
			private readonly global::System.Collections.Generic.List<Rune> _rune = new global::System.Collections.Generic.List<Rune>();
			/// <summary>
			/// DataFormat.Default on a list of message types means each Rune is encoded as an
			/// ordinary nested message.
			/// </summary>
			[global::ProtoBuf.ProtoMember(8, Name = @"rune", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<Rune> rune
			{
				get { return _rune; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MonsterCardPiece")]
		public partial class MonsterCardPiece : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Identifies which card the pieces belong to, as an int id.
			/// </summary>
			private int _id;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int id
			{
				get { return _id; }
				set { _id = value; }
			}

			/// <summary>
			/// A count of pieces. A count of 0 is not written, so a piece entry with 0 pieces
			/// arrives with only its id.
			/// </summary>
			private int _number;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int number
			{
				get { return _number; }
				set { _number = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Rune")]
		public partial class Rune : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Tag 1. When several Rune entries share a list, nothing here stops two from having
			/// the same position.
			/// </summary>
			private int _position;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int position
			{
				get { return _position; }
				set { _position = value; }
			}

			/// <summary>
			/// Tag 2. A plain int varint.
			/// </summary>
			private int _runeID;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"runeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int runeID
			{
				get { return _runeID; }
				set { _runeID = value; }
			}

			/// <summary>
			/// Unlike the int value on CommenContent, this is a float stored in 4 fixed bytes. 0.0f
			/// is not written.
			/// </summary>
			private float _value;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"value", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
			public float value
			{
				get { return _value; }
				// As on CommenContent, value here is the setter's parameter, so this assigns the
				// float passed in.
				set { _value = value; }
			}

			/// <summary>
			/// Tag 4. An int count.
			/// </summary>
			private int _number;
			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int number
			{
				get { return _number; }
				set { _number = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Skill")]
		public partial class Skill : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// The skill is named by id.
			/// </summary>
			private int _id;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int id
			{
				get { return _id; }
				set { _id = value; }
			}

			/// <summary>
			/// lv1, lv2 and lv3 are three separate fields at tags 2 to 4 rather than a list, so
			/// exactly these three exist on every Skill, and any left at 0 are skipped on the wire.
			/// </summary>
			private int _lv1;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"lv1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int lv1
			{
				get { return _lv1; }
				set { _lv1 = value; }
			}

			private int _lv2;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"lv2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int lv2
			{
				get { return _lv2; }
				set { _lv2 = value; }
			}

			private int _lv3;
			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"lv3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int lv3
			{
				get { return _lv3; }
				set { _lv3 = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Mine")]
		public partial class Mine : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Tag 1. Mines in a list are told apart by this id.
			/// </summary>
			private int _id;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int id
			{
				get { return _id; }
				set { _id = value; }
			}

			/// <summary>
			/// An int at tag 2. This class gives no meaning to particular values.
			/// </summary>
			private int _state;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int state
			{
				get { return _state; }
				set { _state = value; }
			}

			private int _level;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int level
			{
				get { return _level; }
				set { _level = value; }
			}

			/// <summary>
			/// A 64-bit value at tag 4. Like all the longs here, it is a plain varint, so a
			/// negative value takes 10 bytes.
			/// </summary>
			private long _endTime;
			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long endTime
			{
				get { return _endTime; }
				set { _endTime = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Character")]
		public partial class Character : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Tag 1. An int varint.
			/// </summary>
			private int _slotNum;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"slotNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int slotNum
			{
				get { return _slotNum; }
				set { _slotNum = value; }
			}

			/// <summary>
			/// This string is written as length-prefixed UTF-8 under tag 2. A null string is not
			/// written, and a reader leaves the property null when the tag is absent.
			/// </summary>
			private string _Id;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string Id
			{
				get { return _Id; }
				set { _Id = value; }
			}

			/// <summary>
			/// A long, so experience beyond int.MaxValue fits here, while Item and MonsterCard keep
			/// exp as an int.
			/// </summary>
			private long _exp;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long exp
			{
				get { return _exp; }
				set { _exp = value; }
			}

			private int _skillPoint;
			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"skillPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int skillPoint
			{
				get { return _skillPoint; }
				set { _skillPoint = value; }
			}

			private int _friendshipPoint;
			[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"friendshipPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int friendshipPoint
			{
				get { return _friendshipPoint; }
				set { _friendshipPoint = value; }
			}

			private int _warehouseSize;
			[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"warehouseSize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int warehouseSize
			{
				get { return _warehouseSize; }
				set { _warehouseSize = value; }
			}

			/// <summary>
			/// Tags 7 to 12 are all readonly lists that are never null and append on read.
			/// Deserializing a second message into the same Character adds to every list.
			/// </summary>
			private readonly global::System.Collections.Generic.List<Skill> _skill = new global::System.Collections.Generic.List<Skill>();
			[global::ProtoBuf.ProtoMember(7, Name = @"skill", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<Skill> skill
			{
				get { return _skill; }
			}

			/// <summary>
			/// This rune list holds CommenContent entries, while MonsterCard.rune holds Rune. The
			/// element types are unrelated and cannot be moved between the two lists directly.
			/// </summary>
			private readonly global::System.Collections.Generic.List<CommenContent> _rune = new global::System.Collections.Generic.List<CommenContent>();
			[global::ProtoBuf.ProtoMember(8, Name = @"rune", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<CommenContent> rune
			{
				get { return _rune; }
			}

			/// <summary>
			/// Each Item is nested as its own length-prefixed message under tag 9.
			/// </summary>
			private readonly global::System.Collections.Generic.List<Item> _item = new global::System.Collections.Generic.List<Item>();
			[global::ProtoBuf.ProtoMember(9, Name = @"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<Item> item
			{
				get { return _item; }
			}

			/// <summary>
			/// Full MonsterCard messages, each with its own nested rune list.
			/// </summary>
			private readonly global::System.Collections.Generic.List<MonsterCard> _monsterCard = new global::System.Collections.Generic.List<MonsterCard>();
			[global::ProtoBuf.ProtoMember(10, Name = @"monsterCard", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<MonsterCard> monsterCard
			{
				get { return _monsterCard; }
			}

			/// <summary>
			/// Piece counts keyed by id. Nothing merges entries that have the same id.
			/// </summary>
			private readonly global::System.Collections.Generic.List<MonsterCardPiece> _monsterCardPiece = new global::System.Collections.Generic.List<MonsterCardPiece>();
			[global::ProtoBuf.ProtoMember(11, Name = @"monsterCardPiece", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<MonsterCardPiece> monsterCardPiece
			{
				get { return _monsterCardPiece; }
			}

			/// <summary>
			/// Tag 12. Mine entries are kept in the order they were read.
			/// </summary>
			private readonly global::System.Collections.Generic.List<Mine> _mine = new global::System.Collections.Generic.List<Mine>();
			[global::ProtoBuf.ProtoMember(12, Name = @"mine", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<Mine> mine
			{
				get { return _mine; }
			}

			/// <summary>
			/// Tag 13 follows the lists. protobuf-net writes members in tag order whatever their
			/// order in the source.
			/// </summary>
			private int _skillResetNum;
			[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"skillResetNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int skillResetNum
			{
				get { return _skillResetNum; }
				set { _skillResetNum = value; }
			}

			/// <summary>
			/// Tag 14, the highest tag in Character. An int counter, skipped when 0.
			/// </summary>
			private int _warehouseSizeUpNum;
			[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"warehouseSizeUpNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int warehouseSizeUpNum
			{
				get { return _warehouseSizeUpNum; }
				set { _warehouseSizeUpNum = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CharacterView")]
		public partial class CharacterView : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Tag 1, followed by the level at tag 2. Both are int varints.
			/// </summary>
			private int _job;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"job", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int job
			{
				get { return _job; }
				set { _job = value; }
			}

			private int _lv;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int lv
			{
				get { return _lv; }
				set { _lv = value; }
			}

			/// <summary>
			/// The uid pair sits at tags 3 and 4 in this class.
			/// </summary>
			private long _uid1;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"uid1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long uid1
			{
				get { return _uid1; }
				set { _uid1 = value; }
			}

			private long _uid2;
			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"uid2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long uid2
			{
				get { return _uid2; }
				set { _uid2 = value; }
			}

			/// <summary>
			/// A UTF-8 string at tag 5. A null name is simply not written.
			/// </summary>
			private string _name;
			[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string name
			{
				get { return _name; }
				set { _name = value; }
			}

			/// <summary>
			/// Tag 6. Same name as Character.slotNum, but a different tag number, since each class
			/// numbers its own fields.
			/// </summary>
			private int _slotNum;
			[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"slotNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int slotNum
			{
				get { return _slotNum; }
				set { _slotNum = value; }
			}

			/// <summary>
			/// Items nested under tag 7 on the same append-on-read, never-null pattern.
			/// </summary>
			private readonly global::System.Collections.Generic.List<Item> _item = new global::System.Collections.Generic.List<Item>();
			[global::ProtoBuf.ProtoMember(7, Name = @"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<Item> item
			{
				get { return _item; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		/// <summary>
		/// Costume visibility bits: 1 weapon, 2 armour, 4 decoration.
		/// </summary>
		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CosView")]
		public partial class CosView : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// One int holds several flags, so values combine by bitwise OR; for example, 1 | 4
			/// gives 5. Nothing here masks off other bits. A value of 0 is not written, so a
			/// CosView with no bits set serializes to zero bytes.
			/// </summary>
			private int _data;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"data", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int data
			{
				get { return _data; }
				set { _data = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Achieve")]
		public partial class Achieve : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// An achievement entry: id at tag 1, then two counters at tags 2 and 3.
			/// </summary>
			private int _id;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int id
			{
				get { return _id; }
				set { _id = value; }
			}

			private int _count;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int count
			{
				get { return _count; }
				set { _count = value; }
			}

			/// <summary>
			/// Kept as a separate counter from count. Nothing here relates the two.
			/// </summary>
			private int _compensationCount;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"compensationCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int compensationCount
			{
				get { return _compensationCount; }
				set { _compensationCount = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Friend")]
		public partial class Friend : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// The uid pair leads this class at tags 1 and 2, and the display fields follow.
			/// </summary>
			private long _uid1;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"uid1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long uid1
			{
				get { return _uid1; }
				set { _uid1 = value; }
			}

			private long _uid2;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"uid2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long uid2
			{
				get { return _uid2; }
				set { _uid2 = value; }
			}

			private int _job;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"job", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int job
			{
				get { return _job; }
				set { _job = value; }
			}

			private int _lv;
			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int lv
			{
				get { return _lv; }
				set { _lv = value; }
			}

			private string _name;
			[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string name
			{
				get { return _name; }
				set { _name = value; }
			}

			/// <summary>
			/// The lowercase id is a string at tag 6. It is unrelated to the int id used by most
			/// other classes and to Character.Id, which is tag 2.
			/// </summary>
			private string _id;
			[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string id
			{
				get { return _id; }
				set { _id = value; }
			}

			/// <summary>
			/// A 64-bit varint at tag 7. Like the other longs here, it is not zigzag-encoded.
			/// </summary>
			private long _time;
			[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long time
			{
				get { return _time; }
				set { _time = value; }
			}

			/// <summary>
			/// A bool with DataFormat.Default is written as a one-byte varint 1 when true. false is
			/// the default and is skipped.
			/// </summary>
			private bool _point;
			[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"point", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public bool point
			{
				get { return _point; }
				set { _point = value; }
			}

			/// <summary>
			/// The two scores are independent ints at tags 9 and 10.
			/// </summary>
			private int _pvbScore;
			[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"pvbScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int pvbScore
			{
				get { return _pvbScore; }
				set { _pvbScore = value; }
			}

			private int _pvpScore;
			[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"pvpScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int pvpScore
			{
				get { return _pvpScore; }
				set { _pvpScore = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SystemChat")]
		public partial class SystemChat : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// A name string at tag 1, followed by two ints.
			/// </summary>
			private string _name;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string name
			{
				get { return _name; }
				set { _name = value; }
			}

			private int _type;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int type
			{
				get { return _type; }
				set { _type = value; }
			}

			/// <summary>
			/// Tag 3. An int that this class does not link to any Item.
			/// </summary>
			private int _itemID;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"itemID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int itemID
			{
				get { return _itemID; }
				set { _itemID = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Mail")]
		public partial class Mail : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Mail uses a single long uid at tag 1, not the uid1/uid2 pair used elsewhere.
			/// </summary>
			private long _uid;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long uid
			{
				get { return _uid; }
				set { _uid = value; }
			}

			private int _mailID;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"mailID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int mailID
			{
				get { return _mailID; }
				set { _mailID = value; }
			}

			/// <summary>
			/// Tag 3. An int. This class gives no meaning to particular values.
			/// </summary>
			private int _reward;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"reward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int reward
			{
				get { return _reward; }
				set { _reward = value; }
			}

			/// <summary>
			/// Tag 4. A long varint.
			/// </summary>
			private long _leftTime;
			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"leftTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long leftTime
			{
				get { return _leftTime; }
				set { _leftTime = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Card")]
		public partial class Card : global::ProtoBuf.IExtensible
		{
			private int _cardID;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cardID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int cardID
			{
				get { return _cardID; }
				set { _cardID = value; }
			}

			private int _clss;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"clss", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int clss
			{
				get { return _clss; }
				set { _clss = value; }
			}

			/// <summary>
			/// Tag 3. Named level here, where most other classes use lv.
			/// </summary>
			private int _level;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int level
			{
				get { return _level; }
				set { _level = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Server")]
		public partial class Server : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Tag 1. An int varint.
			/// </summary>
			private int _num;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int num
			{
				get { return _num; }
				set { _num = value; }
			}

			/// <summary>
			/// An int at tag 2 with no meaning given to its values here.
			/// </summary>
			private int _status;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int status
			{
				get { return _status; }
				set { _status = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RankInfo")]
		public partial class RankInfo : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Ranking entries carry job, name, level and score first (tags 1 to 4), then the uid
			/// pair at tags 5 and 6.
			/// </summary>
			private int _job;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"job", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int job
			{
				get { return _job; }
				set { _job = value; }
			}

			private string _name;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string name
			{
				get { return _name; }
				set { _name = value; }
			}

			private int _lv;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int lv
			{
				get { return _lv; }
				set { _lv = value; }
			}

			/// <summary>
			/// Tag 4. An int varint, so a negative score costs 10 bytes.
			/// </summary>
			private int _score;
			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int score
			{
				get { return _score; }
				set { _score = value; }
			}

			private long _uid1;
			[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"uid1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long uid1
			{
				get { return _uid1; }
				set { _uid1 = value; }
			}

			private long _uid2;
			[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"uid2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long uid2
			{
				get { return _uid2; }
				set { _uid2 = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"User")]
		public partial class User : global::ProtoBuf.IExtensible
		{
			private int _job;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"job", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int job
			{
				get { return _job; }
				set { _job = value; }
			}

			private int _lv;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int lv
			{
				get { return _lv; }
				set { _lv = value; }
			}

			private string _name;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string name
			{
				get { return _name; }
				set { _name = value; }
			}

			/// <summary>
			/// A single nested message, null until set. When null it is not written. When a CosView
			/// is set, even one with data 0, a key and zero length are written, so the reader gets
			/// a non-null CosView. Whether the object is present can therefore differ from what its
			/// value shows.
			/// </summary>
			private CosView _cosnView;
			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"cosnView", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public CosView cosnView
			{
				get { return _cosnView; }
				set { _cosnView = value; }
			}

			/// <summary>
			/// Tag 5. Written as 1 only when true.
			/// </summary>
			private bool _isBot;
			[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"isBot", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public bool isBot
			{
				get { return _isBot; }
				set { _isBot = value; }
			}

			/// <summary>
			/// Tags 6 to 8 are readonly lists, created with the User and appended to on read.
			/// </summary>
			private readonly global::System.Collections.Generic.List<Item> _item = new global::System.Collections.Generic.List<Item>();
			[global::ProtoBuf.ProtoMember(6, Name = @"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<Item> item
			{
				get { return _item; }
			}

			private readonly global::System.Collections.Generic.List<Skill> _skill = new global::System.Collections.Generic.List<Skill>();
			[global::ProtoBuf.ProtoMember(7, Name = @"skill", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<Skill> skill
			{
				get { return _skill; }
			}

			/// <summary>
			/// Each MonsterCard here brings its full nested rune list with it.
			/// </summary>
			private readonly global::System.Collections.Generic.List<MonsterCard> _monsterCard = new global::System.Collections.Generic.List<MonsterCard>();
			[global::ProtoBuf.ProtoMember(8, Name = @"monsterCard", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<MonsterCard> monsterCard
			{
				get { return _monsterCard; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Hero")]
		public partial class Hero : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Three int stats at tags 1 to 3. Each is skipped when 0.
			/// </summary>
			private int _attack;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"attack", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int attack
			{
				get { return _attack; }
				set { _attack = value; }
			}

			private int _defend;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"defend", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int defend
			{
				get { return _defend; }
				set { _defend = value; }
			}

			private int _hp;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int hp
			{
				get { return _hp; }
				set { _hp = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"HeroItem")]
		public partial class HeroItem : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// The only field in this class: an int at tag 1. A HeroItem with itemID 0 writes no
			/// bytes.
			/// </summary>
			private int _itemID;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"itemID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int itemID
			{
				get { return _itemID; }
				set { _itemID = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			/// <summary>
			/// As in every class here, the slot keeps unknown tags so that reading a HeroItem and
			/// writing it again does not drop data.
			/// </summary>
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}
	}
}
