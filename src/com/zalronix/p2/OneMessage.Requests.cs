/*
 * Defines the message payloads nested in OneMessage as protobuf-net contracts, with each property
 * mapped to a numbered protobuf field. A caller fills an instance's properties and hands it to the
 * protobuf-net serializer. The serializer writes each property that holds a non-default value as a
 * tag-and-value pair, and reading does the reverse into the private backing fields. Tags that a
 * class does not declare go into that instance's own extension object, so they survive a
 * read-then-write. No state is shared between instances, and only tag numbers and data formats
 * must match the peer, not property or contract names.
 */
namespace com.zalronix.p2
{
	public partial class OneMessage : global::ProtoBuf.IExtensible
	{
		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"VersionCheck")]
		public partial class VersionCheck : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Backing store for the version string; it stays null until set or read. A null value
			/// is left off the wire, so the reader's copy stays null as well.
			/// </summary>
			private string _version;
			/// <summary>
			/// Tag 1 with DataFormat.Default makes this a length-delimited field. That is header
			/// byte (1 &lt;&lt; 3) | 2 = 0x0A, then the UTF-8 byte count as a varint, then the
			/// bytes. The Name text is used only for schema output, so the tag is what the peer
			/// must agree on.
			/// </summary>
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"version", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string version
			{
				get { return _version; }
				// The setter only stores the reference and does no checking or trimming. Whatever
				// string is assigned here is what gets encoded.
				set { _version = value; }
			}

			/// <summary>
			/// Per-instance store for fields whose tags this class does not declare. It starts null
			/// and is created only when the library asks for it, so a message with no unknown
			/// fields carries no extra buffer.
			/// </summary>
			private global::ProtoBuf.IExtension extensionObject;
			/// <summary>
			/// Explicit IExtensible member, reachable only through an IExtensible reference. The
			/// library calls it with createIfMissing true while reading unknown tags, and with
			/// false when only looking, in which case it can return null.
			/// </summary>
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				// Passing the field by ref lets the helper store a newly created extension into
				// this instance on first use. Later calls return that same object, so unknown data
				// read in is written back out as long as the instance is reused.
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		/// <summary>
		/// Sent with ACCOUNT_CHECK, ACCOUNT_NEW_CHECK and ACCOUNT_CONNECT: the login provider, the
		/// account id (guest id or provider user id) and the provider's auth code.
		/// </summary>
		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"AccountCheck")]
		public partial class AccountCheck : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Written with the default format for its type. As with the other optional members, a
			/// value equal to the type's default is not sent, so a receiver cannot tell an unset
			/// provider from the default one.
			/// </summary>
			private InterType _interType;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"interType", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public InterType interType
			{
				get { return _interType; }
				set { _interType = value; }
			}

			/// <summary>
			/// Field 2 is a string, and null is skipped on write. If a message arrives with tag 2
			/// repeated, the last occurrence replaces the earlier ones.
			/// </summary>
			private string _id;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string id
			{
				get { return _id; }
				set { _id = value; }
			}

			/// <summary>
			/// Field 3 is carried as given. Nothing in this class trims, checks or limits it, so
			/// length and content are whatever the caller assigned.
			/// </summary>
			private string _token;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"token", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string token
			{
				get { return _token; }
				set { _token = value; }
			}

			/// <summary>
			/// Unknown-tag storage belongs to this instance only. Copying the three properties into
			/// a fresh AccountCheck does not carry any unknown fields across.
			/// </summary>
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"UserCheck")]
		public partial class UserCheck : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Single optional string at tag 1. An instance with nothing set serializes to zero
			/// bytes, and reading zero bytes gives an instance whose id is null.
			/// </summary>
			private string _id;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string id
			{
				get { return _id; }
				set { _id = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ServerSelect")]
		public partial class ServerSelect : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Sent with TwosComplement, which is a plain varint: 3 goes out as 0x08 0x03 and 300
			/// as 0x08 0xAC 0x02. Any negative value takes ten bytes after the header because the
			/// sign extends to 64 bits.
			/// </summary>
			private int _number;
			/// <summary>
			/// A zero here is not written at all. Sending number 0 and sending an empty body
			/// therefore look identical to the receiver.
			/// </summary>
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CharacterCreate")]
		public partial class CharacterCreate : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// job at tag 1, name at tag 2 and slotNum at tag 3 are independent optionals.
			/// protobuf-net writes them in ascending tag order, but a reader accepts them in any
			/// order.
			/// </summary>
			private int _job;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"job", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int job
			{
				get { return _job; }
				set { _job = value; }
			}

			/// <summary>
			/// The header for this string field is (2 &lt;&lt; 3) | 2 = 0x12. A five-character
			/// ASCII name costs 0x12, 0x05 and five bytes, seven bytes in all.
			/// </summary>
			private string _name;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string name
			{
				get { return _name; }
				set { _name = value; }
			}

			/// <summary>
			/// A slotNum of 0 cannot be told apart from an omitted slotNum on the wire, because
			/// zero defaults are not written.
			/// </summary>
			private int _slotNum;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"slotNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int slotNum
			{
				get { return _slotNum; }
				set { _slotNum = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CharacterSelect")]
		public partial class CharacterSelect : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Same single-varint shape as CharacterDelete, and the contract name is not encoded.
			/// The bytes of one therefore decode cleanly as the other, and nothing in the payload
			/// itself tells them apart.
			/// </summary>
			private int _slotNum;
			/// <summary>
			/// IsRequired = false means the reader does not fail when tag 1 is absent; it just
			/// leaves slotNum at 0.
			/// </summary>
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"slotNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int slotNum
			{
				get { return _slotNum; }
				set { _slotNum = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CharacterDelete")]
		public partial class CharacterDelete : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Kept as an int. Assigning a negative slotNum is legal, but it costs ten bytes after
			/// the 0x08 header.
			/// </summary>
			private int _slotNum;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"slotNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int slotNum
			{
				get { return _slotNum; }
				set { _slotNum = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"TutorialUpdate")]
		public partial class TutorialUpdate : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Four optional members: an int id, two longs and a bool. With all four at their
			/// defaults (0, 0, 0, false) the encoded message is empty.
			/// </summary>
			private int _id;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int id
			{
				get { return _id; }
				set { _id = value; }
			}

			/// <summary>
			/// uid1 and uid2 are separate long fields at tags 2 and 3 and are written
			/// independently. A zero in one is left out while the other is still sent, so both must
			/// be set deliberately.
			/// </summary>
			private long _uid1;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"uid1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long uid1
			{
				get { return _uid1; }
				set { _uid1 = value; }
			}

			/// <summary>
			/// The header byte for a tag-3 varint is (3 &lt;&lt; 3) | 0 = 0x18, so a uid2 of 1
			/// encodes as 0x18 0x01.
			/// </summary>
			private long _uid2;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"uid2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long uid2
			{
				get { return _uid2; }
				set { _uid2 = value; }
			}

			/// <summary>
			/// The bool is sent as varint 1 under header 0x20, and only when true. false is never
			/// written, so a missing tag 4 reads back as false.
			/// </summary>
			private bool _skip;
			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"skip", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public bool skip
			{
				get { return _skip; }
				set { _skip = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"AchieveUpdate")]
		public partial class AchieveUpdate : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// id and count are plain varint ints. A count of 0 is dropped on write, so the
			/// receiver sees no tag 2 and reads 0.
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

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"AchieveCompensation")]
		public partial class AchieveCompensation : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// id at tag 1 and subId at tag 2 are both sent as varints. For id 7 and subId 2 the
			/// body is 0x08 0x07 0x10 0x02.
			/// </summary>
			private int _id;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int id
			{
				get { return _id; }
				set { _id = value; }
			}

			private int _subId;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"subId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int subId
			{
				get { return _subId; }
				set { _subId = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ItemEquip")]
		public partial class ItemEquip : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// A repeated field exposed as a list that is created with the instance. It has no
			/// setter, so the reader appends decoded elements into this same list, and the list is
			/// never null.
			/// </summary>
			private readonly global::System.Collections.Generic.List<UUID> _item = new global::System.Collections.Generic.List<UUID>();
			/// <summary>
			/// There is no IsPacked, so each element gets its own tag-1 entry and three elements
			/// produce three entries in list order. An empty list writes nothing at all.
			/// </summary>
			[global::ProtoBuf.ProtoMember(1, Name = @"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<UUID> item
			{
				// Callers change the contents through this reference. Duplicates and order are
				// kept exactly as added.
				get { return _item; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				// Unknown fields are kept separately from the list. They are not appended to item
				// even when they arrive between item entries.
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ItemMove")]
		public partial class ItemMove : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// uid1, uid2 and storage are three independent varints. A storage of 0 and an absent
			/// storage read back the same way.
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

			/// <summary>
			/// storage is an int at tag 3. Negative values are allowed by the type and cost ten
			/// payload bytes after the 0x18 header.
			/// </summary>
			private int _storage;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"storage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int storage
			{
				get { return _storage; }
				set { _storage = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ItemLevelup")]
		public partial class ItemLevelup : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Pairs a two-long identifier at tags 1 and 2 with a repeated material list at tag 3.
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

			/// <summary>
			/// Elements land here in the order they appear on the wire. Merging into an instance
			/// that already holds elements appends rather than replaces, so a reused instance needs
			/// Clear first.
			/// </summary>
			private readonly global::System.Collections.Generic.List<UUID> _material = new global::System.Collections.Generic.List<UUID>();
			[global::ProtoBuf.ProtoMember(3, Name = @"material", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<UUID> material
			{
				// There is no setter, so replacing the whole list is impossible; callers clear it
				// and add elements instead.
				get { return _material; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ItemSell")]
		public partial class ItemSell : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Same repeated-list shape as ItemEquip at tag 1. Selling no items sends an empty
			/// body, which reads back as an empty list rather than null.
			/// </summary>
			private readonly global::System.Collections.Generic.List<UUID> _item = new global::System.Collections.Generic.List<UUID>();
			[global::ProtoBuf.ProtoMember(1, Name = @"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<UUID> item
			{
				get { return _item; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ShopBuy")]
		public partial class ShopBuy : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Repeated int ids, not packed, so each id costs its own 0x08 header plus its varint.
			/// Ids 5 and 130 encode as 0x08 0x05 0x08 0x82 0x01.
			/// </summary>
			private readonly global::System.Collections.Generic.List<int> _id = new global::System.Collections.Generic.List<int>();
			/// <summary>
			/// Unlike a single int field, list entries equal to zero are still written because
			/// every element is sent, so a zero id survives the round trip.
			/// </summary>
			[global::ProtoBuf.ProtoMember(1, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public global::System.Collections.Generic.List<int> id
			{
				get { return _id; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PaymentsRequest")]
		public partial class PaymentsRequest : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Three optional strings at tags 1 to 3, each length-delimited. Any left null is
			/// omitted, and the reader then leaves the matching property null.
			/// </summary>
			private string _productId;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"productId", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string productId
			{
				get { return _productId; }
				set { _productId = value; }
			}

			/// <summary>
			/// orderId at tag 2 is independent of productId. Either can be sent without the other,
			/// since nothing here enforces that both are present.
			/// </summary>
			private string _orderId;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"orderId", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string orderId
			{
				get { return _orderId; }
				set { _orderId = value; }
			}

			/// <summary>
			/// receipt is carried verbatim as UTF-8 with a varint length prefix. A 200-byte receipt
			/// takes header 0x1A and then a two-byte prefix, 0xC8 0x01.
			/// </summary>
			private string _receipt;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"receipt", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string receipt
			{
				get { return _receipt; }
				set { _receipt = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"StarBoxBuy")]
		public partial class StarBoxBuy : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// index is a single varint at tag 1, and an index of 0 produces an empty body.
			/// </summary>
			private int _index;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int index
			{
				get { return _index; }
				set { _index = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SoulShopRefresh")]
		public partial class SoulShopRefresh : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// cash is a bool at tag 1: true encodes as 0x08 0x01, and false sends nothing.
			/// </summary>
			private bool _cash;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cash", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public bool cash
			{
				get { return _cash; }
				set { _cash = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SoulShopBuy")]
		public partial class SoulShopBuy : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Same single-int shape as StarBoxBuy, so the payload bytes alone do not show which of
			/// the two was built.
			/// </summary>
			private int _index;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int index
			{
				get { return _index; }
				set { _index = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"VipGiftboxReceive")]
		public partial class VipGiftboxReceive : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// level is an int varint, so for level 10 the body is 0x08 0x0A.
			/// </summary>
			private int _level;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CouponRegister")]
		public partial class CouponRegister : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// code is passed through as a string with no normalization. Case, spaces and length
			/// are exactly what the caller set.
			/// </summary>
			private string _code;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"code", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string code
			{
				get { return _code; }
				set { _code = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SkillLevelup")]
		public partial class SkillLevelup : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// id and index are separate varints at tags 1 and 2. An index of 0 is left off, and
			/// the receiver reads 0 either way.
			/// </summary>
			private int _id;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int id
			{
				get { return _id; }
				set { _id = value; }
			}

			private int _index;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int index
			{
				get { return _index; }
				set { _index = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MonsterCardCreate")]
		public partial class MonsterCardCreate : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// A single int id at tag 1. Values from 1 to 127 take one byte after the header, and
			/// 128 and above take two or more.
			/// </summary>
			private int _id;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int id
			{
				get { return _id; }
				set { _id = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MonsterCardUpgrade")]
		public partial class MonsterCardUpgrade : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Two long pairs: uid1/uid2 at tags 1 and 2, and materialUid1/materialUid2 at tags 3
			/// and 4. Each of the four is written on its own, so a zero half of either pair is
			/// omitted.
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

			/// <summary>
			/// materialUid1 at tag 3 uses header 0x18 and materialUid2 at tag 4 uses 0x20. Renaming
			/// these properties is harmless on the wire, but changing their tags is not.
			/// </summary>
			private long _materialUid1;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"materialUid1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long materialUid1
			{
				get { return _materialUid1; }
				set { _materialUid1 = value; }
			}

			private long _materialUid2;
			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"materialUid2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long materialUid2
			{
				get { return _materialUid2; }
				set { _materialUid2 = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MonsterCardEquip")]
		public partial class MonsterCardEquip : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// The uid1/uid2 pair comes first; position at tag 3 completes the message.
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

			/// <summary>
			/// position is an int at tag 3. A position of 0 is not written and reads back as 0.
			/// </summary>
			private int _position;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int position
			{
				get { return _position; }
				set { _position = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MonsterCardLevelup")]
		public partial class MonsterCardLevelup : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Same layout as ItemLevelup: a long pair at tags 1 and 2 and a repeated material list
			/// at tag 3 that is filled in place.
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

			/// <summary>
			/// Read-only and never null. A message with no tag-3 entries leaves it empty.
			/// </summary>
			private readonly global::System.Collections.Generic.List<UUID> _material = new global::System.Collections.Generic.List<UUID>();
			[global::ProtoBuf.ProtoMember(3, Name = @"material", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<UUID> material
			{
				get { return _material; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RuneEquip")]
		public partial class RuneEquip : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Five members: runeID, the uid1/uid2 pair, position and a cash flag at tags 1 to 5.
			/// All are optional, and all are dropped when at their defaults.
			/// </summary>
			private int _runeID;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"runeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int runeID
			{
				get { return _runeID; }
				set { _runeID = value; }
			}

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

			/// <summary>
			/// position here sits at tag 4, one tag later than in MonsterCardEquip, because runeID
			/// takes tag 1.
			/// </summary>
			private int _position;
			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int position
			{
				get { return _position; }
				set { _position = value; }
			}

			/// <summary>
			/// cash at tag 5 has header (5 &lt;&lt; 3) | 0 = 0x28 and is written only when true.
			/// </summary>
			private bool _cash;
			[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"cash", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public bool cash
			{
				get { return _cash; }
				set { _cash = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MailList")]
		public partial class MailList : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// mode is an int varint at tag 1. A mode of 0 and an empty body are the same on the
			/// wire.
			/// </summary>
			private int _mode;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int mode
			{
				get { return _mode; }
				set { _mode = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MailRead")]
		public partial class MailRead : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// uid is one 64-bit value rather than a uid1/uid2 pair. A uid of 2^31 needs a
			/// five-byte varint after the 0x08 header.
			/// </summary>
			private long _uid;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long uid
			{
				get { return _uid; }
				set { _uid = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"FriendRecommendList")]
		public partial class FriendRecommendList : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// name at tag 1 is an optional string, and a null name leaves the body empty.
			/// </summary>
			private string _name;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string name
			{
				get { return _name; }
				set { _name = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ChannelJoin")]
		public partial class ChannelJoin : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// number at tag 1 is a varint, with the same encoding as ServerSelect.
			/// </summary>
			private int _number;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"StageSelect")]
		public partial class StageSelect : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// chapter and stage at tags 1 and 2. For chapter 2 and stage 15 the body is 0x08 0x02
			/// 0x10 0x0F.
			/// </summary>
			private int _chapter;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"chapter", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int chapter
			{
				get { return _chapter; }
				set { _chapter = value; }
			}

			private int _stage;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"stage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int stage
			{
				get { return _stage; }
				set { _stage = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"StageStart")]
		public partial class StageStart : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Keeps the chapter and stage tags of StageSelect and adds buff at tag 3 and tutorial
			/// at tag 4, both ints. A zero in either is not sent.
			/// </summary>
			private int _chapter;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"chapter", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int chapter
			{
				get { return _chapter; }
				set { _chapter = value; }
			}

			private int _stage;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"stage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int stage
			{
				get { return _stage; }
				set { _stage = value; }
			}

			private int _buff;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"buff", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int buff
			{
				get { return _buff; }
				set { _buff = value; }
			}

			/// <summary>
			/// tutorial is an int, not a bool, so any value, including a negative one, passes
			/// through unchanged.
			/// </summary>
			private int _tutorial;
			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"tutorial", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int tutorial
			{
				get { return _tutorial; }
				set { _tutorial = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"StageClear")]
		public partial class StageClear : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Tag order differs from StageSelect: destruction is tag 1, and chapter and stage move
			/// to tags 2 and 3. The two messages are not wire-compatible even where the names
			/// match.
			/// </summary>
			private bool _destruction;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"destruction", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public bool destruction
			{
				get { return _destruction; }
				set { _destruction = value; }
			}

			/// <summary>
			/// Header for chapter is 0x10 here, not 0x08 as in StageSelect, because of the shifted
			/// tag.
			/// </summary>
			private int _chapter;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"chapter", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int chapter
			{
				get { return _chapter; }
				set { _chapter = value; }
			}

			private int _stage;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"stage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int stage
			{
				get { return _stage; }
				set { _stage = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"StageGiveup")]
		public partial class StageGiveup : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// ratio is a 32-bit float. FixedSize gives it wire type 5, so it is always four
			/// little-endian bytes after header 0x0D, whatever the value.
			/// </summary>
			private float _ratio;
			/// <summary>
			/// 0.0f counts as the default and is left off. Other values, including NaN and
			/// infinities, pass through as their bit patterns.
			/// </summary>
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"ratio", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
			public float ratio
			{
				get { return _ratio; }
				set { _ratio = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"DrawingBox")]
		public partial class DrawingBox : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// extra is a bool at tag 1, and false and absent are identical to the reader.
			/// </summary>
			private bool _extra;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"extra", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public bool extra
			{
				get { return _extra; }
				set { _extra = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PvbStart")]
		public partial class PvbStart : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// stage, level and buff at tags 1 to 3, all int varints. buff is an int here but a
			/// bool in MonstercardAction, so the name alone does not give the type.
			/// </summary>
			private int _stage;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"stage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int stage
			{
				get { return _stage; }
				set { _stage = value; }
			}

			private int _level;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int level
			{
				get { return _level; }
				set { _level = value; }
			}

			private int _buff;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"buff", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int buff
			{
				get { return _buff; }
				set { _buff = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PvbClear")]
		public partial class PvbClear : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// time is a signed 32-bit varint. A value of 90000 takes three bytes, 0x90 0xBF 0x05,
			/// after header 0x08.
			/// </summary>
			private int _time;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int time
			{
				get { return _time; }
				set { _time = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MineBuild")]
		public partial class MineBuild : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Mixes scalars and a list: id at tag 1, the repeated card list at tag 2 and complete
			/// at tag 3. The card entries are written between the two scalars, in tag order.
			/// </summary>
			private int _id;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int id
			{
				get { return _id; }
				set { _id = value; }
			}

			/// <summary>
			/// Read-only list created with the instance. An empty list writes nothing, and card
			/// entries keep their order and duplicates.
			/// </summary>
			private readonly global::System.Collections.Generic.List<UUID> _card = new global::System.Collections.Generic.List<UUID>();
			[global::ProtoBuf.ProtoMember(2, Name = @"card", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<UUID> card
			{
				get { return _card; }
			}

			/// <summary>
			/// complete is sent only when true, under header 0x18.
			/// </summary>
			private bool _complete;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"complete", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public bool complete
			{
				get { return _complete; }
				set { _complete = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MineMonster")]
		public partial class MineMonster : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// The uid1/uid2 pair at tags 1 and 2 is followed by id and position at tags 3 and 4.
			/// All four are independent optionals.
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

			private int _id;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int id
			{
				get { return _id; }
				set { _id = value; }
			}

			private int _position;
			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int position
			{
				get { return _position; }
				set { _position = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MineCompensation")]
		public partial class MineCompensation : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// A single int id at tag 1, and an id of 0 gives an empty body.
			/// </summary>
			private int _id;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int id
			{
				get { return _id; }
				set { _id = value; }
			}

			/// <summary>
			/// Unknown-tag data lives only in this field, so it is lost if a caller rebuilds the
			/// message from its id property alone.
			/// </summary>
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PvpGiveup")]
		public partial class PvpGiveup : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// bot at tag 1 is a bool. false is not written, so a message with bot false has an
			/// empty body.
			/// </summary>
			private bool _bot;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"bot", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public bool bot
			{
				get { return _bot; }
				set { _bot = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PvpTimeover")]
		public partial class PvpTimeover : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// hp is a signed int. A negative hp is legal for the type and costs ten bytes after
			/// the header.
			/// </summary>
			private int _hp;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PveJoin")]
		public partial class PveJoin : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// stage and level at tags 1 and 2, and a level of 0 is omitted.
			/// </summary>
			private int _stage;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"stage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int stage
			{
				get { return _stage; }
				set { _stage = value; }
			}

			private int _level;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PveDrawbox")]
		public partial class PveDrawbox : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// select is an int at tag 1. Any value, including 0 and negatives, is accepted by the
			/// type; 0 is simply not sent.
			/// </summary>
			private int _select;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"select", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int select
			{
				get { return _select; }
				set { _select = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PositionSync")]
		public partial class PositionSync : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// x and y are fixed four-byte floats at tags 1 and 2, with headers 0x0D and 0x15. A
			/// full message is ten bytes whatever the coordinates, but a coordinate of 0 is dropped
			/// and shortens it by five.
			/// </summary>
			private float _x;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"x", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
			public float x
			{
				get { return _x; }
				set { _x = value; }
			}

			private float _y;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"y", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
			public float y
			{
				get { return _y; }
				set { _y = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Action")]
		public partial class Action : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// direction, actionID and option are three int varints at tags 1 to 3. The order
			/// differs from PveAction, where index comes first and direction is tag 3.
			/// </summary>
			private int _direction;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"direction", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int direction
			{
				get { return _direction; }
				set { _direction = value; }
			}

			private int _actionID;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"actionID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int actionID
			{
				get { return _actionID; }
				set { _actionID = value; }
			}

			private int _option;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"option", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int option
			{
				get { return _option; }
				set { _option = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"AttackHit")]
		public partial class AttackHit : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// skillID and damage at tags 1 and 2. A damage of 0 is not sent and reads back as 0.
			/// </summary>
			private int _skillID;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"skillID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int skillID
			{
				get { return _skillID; }
				set { _skillID = value; }
			}

			/// <summary>
			/// damage is a signed int, so a negative amount is encoded too, at ten bytes after the
			/// 0x10 header.
			/// </summary>
			private int _damage;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"damage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int damage
			{
				get { return _damage; }
				set { _damage = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MonstercardAction")]
		public partial class MonstercardAction : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Floats x and y come first at tags 1 and 2, then actionID, direction and a bool buff
			/// at tags 3 to 5. PveMonstercardAction shifts every one of these by one tag to fit
			/// index at tag 1.
			/// </summary>
			private float _x;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"x", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
			public float x
			{
				get { return _x; }
				set { _x = value; }
			}

			private float _y;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"y", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
			public float y
			{
				get { return _y; }
				set { _y = value; }
			}

			private int _actionID;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"actionID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int actionID
			{
				get { return _actionID; }
				set { _actionID = value; }
			}

			private int _direction;
			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"direction", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int direction
			{
				get { return _direction; }
				set { _direction = value; }
			}

			/// <summary>
			/// This buff is a bool written only when true, with header 0x28, unlike the int buff
			/// fields of StageStart and PvbStart.
			/// </summary>
			private bool _buff;
			[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"buff", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public bool buff
			{
				get { return _buff; }
				set { _buff = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PvePositionSync")]
		public partial class PvePositionSync : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Like PositionSync, with an index added at tag 1 that pushes x and y to tags 2 and 3
			/// (headers 0x15 and 0x1D). The two layouts cannot be read as each other.
			/// </summary>
			private int _index;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int index
			{
				get { return _index; }
				set { _index = value; }
			}

			private float _x;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"x", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
			public float x
			{
				get { return _x; }
				set { _x = value; }
			}

			private float _y;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"y", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
			public float y
			{
				get { return _y; }
				set { _y = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PveGiveUp")]
		public partial class PveGiveUp : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// index at tag 1 only, so an index of 0 yields an empty body.
			/// </summary>
			private int _index;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int index
			{
				get { return _index; }
				set { _index = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PveAttackHit")]
		public partial class PveAttackHit : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// index, skillID, damage and targetIndex at tags 1 to 4. skillID and damage sit one
			/// tag later than in AttackHit because index comes first.
			/// </summary>
			private int _index;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int index
			{
				get { return _index; }
				set { _index = value; }
			}

			private int _skillID;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"skillID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int skillID
			{
				get { return _skillID; }
				set { _skillID = value; }
			}

			private int _damage;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"damage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int damage
			{
				get { return _damage; }
				set { _damage = value; }
			}

			/// <summary>
			/// targetIndex at tag 4 is independent of index. Nothing here stops them from being
			/// equal.
			/// </summary>
			private int _targetIndex;
			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"targetIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int targetIndex
			{
				get { return _targetIndex; }
				set { _targetIndex = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PveDamageFont")]
		public partial class PveDamageFont : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// index, damage and an isCritical flag at tags 1 to 3.
			/// </summary>
			private int _index;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int index
			{
				get { return _index; }
				set { _index = value; }
			}

			private int _damage;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"damage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int damage
			{
				get { return _damage; }
				set { _damage = value; }
			}

			/// <summary>
			/// isCritical is written only when true, under header 0x18. A missing tag 3 reads back
			/// as false.
			/// </summary>
			private bool _isCritical;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"isCritical", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public bool isCritical
			{
				get { return _isCritical; }
				set { _isCritical = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PveMonstercardAction")]
		public partial class PveMonstercardAction : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// index at tag 1, floats x and y at tags 2 and 3, then actionID, direction and a bool
			/// buff at tags 4 to 6.
			/// </summary>
			private int _index;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int index
			{
				get { return _index; }
				set { _index = value; }
			}

			private float _x;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"x", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
			public float x
			{
				get { return _x; }
				set { _x = value; }
			}

			private float _y;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"y", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
			public float y
			{
				get { return _y; }
				set { _y = value; }
			}

			private int _actionID;
			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"actionID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int actionID
			{
				get { return _actionID; }
				set { _actionID = value; }
			}

			private int _direction;
			[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"direction", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int direction
			{
				get { return _direction; }
				set { _direction = value; }
			}

			/// <summary>
			/// buff at tag 6 uses header 0x30 and is sent only when true.
			/// </summary>
			private bool _buff;
			[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"buff", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public bool buff
			{
				get { return _buff; }
				set { _buff = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PveAction")]
		public partial class PveAction : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// index at tag 1, then actionID at 2, direction at 3 and option at 4. Action has
			/// direction at 1 and actionID at 2, so the shared names do not share tags.
			/// </summary>
			private int _index;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int index
			{
				get { return _index; }
				set { _index = value; }
			}

			private int _actionID;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"actionID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int actionID
			{
				get { return _actionID; }
				set { _actionID = value; }
			}

			private int _direction;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"direction", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int direction
			{
				get { return _direction; }
				set { _direction = value; }
			}

			private int _option;
			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"option", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int option
			{
				get { return _option; }
				set { _option = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PveMonsterTargetChange")]
		public partial class PveMonsterTargetChange : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// index and target at tags 1 and 2, both int varints. A target of 0 is omitted and
			/// reads back as 0.
			/// </summary>
			private int _index;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int index
			{
				get { return _index; }
				set { _index = value; }
			}

			private int _target;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"target", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int target
			{
				get { return _target; }
				set { _target = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				// Each instance keeps its own unknown fields, so target changes decoded into
				// separate objects never share extension data.
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}
	}
}
