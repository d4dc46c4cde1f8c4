/*
 * Declares the message bodies that protobuf-net reads from and writes to the wire, each as a
 * contract class nested in OneMessage. Every class follows one pattern: a private backing field
 * per value, a property carrying a fixed field number and encoding, and an extension store that
 * keeps fields the class does not declare. Single values decode to their C# defaults when absent,
 * and repeated values arrive in getter-only lists that the serializer fills in place. The classes
 * hold no logic and share no state. A caller picks the class that matches the message it expects,
 * deserializes the bytes into it, then reads the properties.
 */
namespace com.zalronix.p2
{
	public partial class OneMessage : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// decodeKey is the AES-256 key (32 characters) for every later message on both connections.
		/// </summary>
		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"VersionCheckResult")]
		public partial class VersionCheckResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// A reply that carries no field 1 leaves this null, and a null key is left out when
			/// the object is written, so readers of the key have to allow for null.
			/// </summary>
			private string _decodeKey;
			/// <summary>
			/// Only the number 1 and the string format reach the bytes, so the property or Name
			/// text can change freely, but changing the number breaks every peer that reads the old
			/// layout. DataFormat.Default on a string means a length-prefixed UTF-8 value.
			/// </summary>
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"decodeKey", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string decodeKey
			{
				get { return _decodeKey; }
				set { _decodeKey = value; }
			}

			/// <summary>
			/// Holds fields in the incoming bytes whose numbers this class does not declare, so
			/// they survive a read-then-write round trip. It stays null until protobuf-net asks for
			/// it with createIfMissing set to true.
			/// </summary>
			private global::ProtoBuf.IExtension extensionObject;
			/// <summary>
			/// An explicit interface implementation, so it can be reached only through an
			/// IExtensible reference, never as a public method on the class. With createIfMissing
			/// false the helper hands back the field as it stands, which may still be null.
			/// </summary>
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				// Passing the field by ref lets the helper store a newly made extension straight
				// into this instance, so later calls reuse it instead of creating a second store.
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		/// <summary>
		/// id is the account's connect id; serverNumber and status (a Pop_ServerSelect.State) preselect
		/// the server panel.
		/// </summary>
		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"AccountCheckResult")]
		public partial class AccountCheckResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Reads as null when field 1 is missing from the bytes. It is kept as text, so nothing
			/// here checks its length or form.
			/// </summary>
			private string _id;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string id
			{
				get { return _id; }
				set { _id = value; }
			}

			/// <summary>
			/// TwosComplement is a plain varint: 300 goes out as the two bytes 0xAC 0x02. Because
			/// IsRequired is false, a zero is not written, so an explicit 0 and a missing field
			/// decode to the same value.
			/// </summary>
			private int _serverNumber;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"serverNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int serverNumber
			{
				get { return _serverNumber; }
				set { _serverNumber = value; }
			}

			/// <summary>
			/// Typed as a plain int, so any number the server sends decodes without a range check.
			/// Turning it into the state type named above is left to the reader, and a missing
			/// field reads as 0.
			/// </summary>
			private int _status;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int status
			{
				get { return _status; }
				set { _status = value; }
			}

			/// <summary>
			/// The same lazily created unknown-field store as in every class here. It is per
			/// instance and not shared with the enclosing OneMessage.
			/// </summary>
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		/// <summary>
		/// The account's state on the game server: currencies, revival and clear tickets, open
		/// character slots, the tutorial bit mask, the server time (ms since 1970), the achievement
		/// list, today's ad views and ad points, and the claimed VIP gift box bits.
		/// </summary>
		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"UserCheckResult")]
		public partial class UserCheckResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// The currencies are 64-bit. As a varint, a balance of 1,000,000 takes three bytes
			/// (0xC0 0x84 0x3D), so large values cost little extra on the wire.
			/// </summary>
			private long _gold;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long gold
			{
				get { return _gold; }
				set { _gold = value; }
			}

			/// <summary>
			/// Encoded like gold. TwosComplement does no zigzag step, so a negative value, if one
			/// is ever set, would take the full ten varint bytes.
			/// </summary>
			private long _soul;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"soul", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long soul
			{
				get { return _soul; }
				set { _soul = value; }
			}

			/// <summary>
			/// A zero balance is never written and reads back as 0, which is the same result as a
			/// reply that leaves the field out.
			/// </summary>
			private long _cash;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"cash", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long cash
			{
				get { return _cash; }
				set { _cash = value; }
			}

			/// <summary>
			/// An int, unlike the long currencies above. A zero count is omitted on write and reads
			/// back as 0.
			/// </summary>
			private int _revival;
			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"revival", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int revival
			{
				get { return _revival; }
				set { _revival = value; }
			}

			/// <summary>
			/// Field 5. When it is absent the value is 0, the same as an explicit zero.
			/// </summary>
			private int _destruction;
			[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"destruction", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int destruction
			{
				get { return _destruction; }
				set { _destruction = value; }
			}

			/// <summary>
			/// An int count. A missing field leaves 0, so a reader that sizes a slot list from this
			/// value gets an empty list in that case.
			/// </summary>
			private int _slotCount;
			[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"slotCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int slotCount
			{
				get { return _slotCount; }
				set { _slotCount = value; }
			}

			/// <summary>
			/// A long gives 64 flag positions. Step n is tested with (tutorial &amp; (1L &lt;&lt;
			/// n)) != 0, so a value of 8 means that only step 3 is set. Writing 1 &lt;&lt; n
			/// without the L shifts an int, and C# masks int shift counts to five bits, so for n =
			/// 35 it would test bit 3 instead.
			/// </summary>
			private long _tutorial;
			[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"tutorial", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long tutorial
			{
				get { return _tutorial; }
				set { _tutorial = value; }
			}

			/// <summary>
			/// Milliseconds need 64 bits: an int tops out at 2,147,483,647, which is only about
			/// 24.8 days of milliseconds. DateTimeOffset.FromUnixTimeMilliseconds(time) turns the
			/// value into a date.
			/// </summary>
			private long _time;
			[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long time
			{
				get { return _time; }
				set { _time = value; }
			}

			/// <summary>
			/// The list is readonly and created up front, so it is never null: a reply with no
			/// achieve entries leaves it empty. protobuf-net appends decoded items to this same
			/// list, so merging new bytes into an object that already holds entries adds to them
			/// instead of replacing them.
			/// </summary>
			private readonly global::System.Collections.Generic.List<Achieve> _achieve = new global::System.Collections.Generic.List<Achieve>();
			/// <summary>
			/// Repeated fields take no IsRequired flag. Each element is written as its own field 9
			/// entry, and an empty list writes nothing at all.
			/// </summary>
			[global::ProtoBuf.ProtoMember(9, Name = @"achieve", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<Achieve> achieve
			{
				get { return _achieve; }
			}

			/// <summary>
			/// An int counter. A reply without field 10 reads as 0.
			/// </summary>
			private int _adCount;
			[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"adCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int adCount
			{
				get { return _adCount; }
				set { _adCount = value; }
			}

			/// <summary>
			/// Kept apart from adCount under its own field number 11. Zero is omitted on the wire.
			/// </summary>
			private int _adPoint;
			[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"adPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int adPoint
			{
				get { return _adPoint; }
				set { _adPoint = value; }
			}

			/// <summary>
			/// 32 flag positions, fewer than the long tutorial mask. Box k is tested with
			/// (vipPresent &amp; (1 &lt;&lt; k)) != 0, so boxes 0 and 2 claimed gives 5.
			/// </summary>
			private int _vipPresent;
			[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"vipPresent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int vipPresent
			{
				get { return _vipPresent; }
				set { _vipPresent = value; }
			}

			/// <summary>
			/// Unknown fields received with this object are kept here, so passing it through
			/// unchanged does not drop data the class does not model.
			/// </summary>
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ServerListResult")]
		public partial class ServerListResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Zero is not written, so a missing maxNumber and a real zero cannot be told apart.
			/// </summary>
			private int _maxNumber;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"maxNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int maxNumber
			{
				get { return _maxNumber; }
				set { _maxNumber = value; }
			}

			/// <summary>
			/// The list is not packed: each number is written as its own entry with key 0x10 (field
			/// 2, varint), so [3, 7] becomes 10 03 10 07. protobuf-net also accepts a packed block
			/// for this field when reading.
			/// </summary>
			private readonly global::System.Collections.Generic.List<int> _latest = new global::System.Collections.Generic.List<int>();
			[global::ProtoBuf.ProtoMember(2, Name = @"latest", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public global::System.Collections.Generic.List<int> latest
			{
				get { return _latest; }
			}

			/// <summary>
			/// Filled in the order the entries arrive. Each Server entry is a length-prefixed
			/// nested message, and nothing here sorts the entries or checks for duplicates.
			/// </summary>
			private readonly global::System.Collections.Generic.List<Server> _server = new global::System.Collections.Generic.List<Server>();
			[global::ProtoBuf.ProtoMember(3, Name = @"server", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<Server> server
			{
				get { return _server; }
			}

			/// <summary>
			/// The unknown-field store for this message.
			/// </summary>
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ServerSelectResult")]
		public partial class ServerSelectResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Reads as null when missing. The address stays text, so any parsing into an address
			/// object happens in the caller.
			/// </summary>
			private string _ip;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string ip
			{
				get { return _ip; }
				set { _ip = value; }
			}

			/// <summary>
			/// A missing field yields 0, so a reply without a port number cannot be told apart from
			/// one that sends 0.
			/// </summary>
			private int _port;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"port", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int port
			{
				get { return _port; }
				set { _port = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CharacterListResult")]
		public partial class CharacterListResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Two independent lists. Nothing in this class ties a character entry to a cosnView
			/// entry by position or requires the two counts to match.
			/// </summary>
			private readonly global::System.Collections.Generic.List<CharacterView> _character = new global::System.Collections.Generic.List<CharacterView>();
			[global::ProtoBuf.ProtoMember(1, Name = @"character", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<CharacterView> character
			{
				get { return _character; }
			}

			/// <summary>
			/// The name cosnView is the field's contract name, so it must match the peer's schema
			/// exactly. Only the number 2 decides where the values land in the bytes.
			/// </summary>
			private readonly global::System.Collections.Generic.List<CosView> _cosnView = new global::System.Collections.Generic.List<CosView>();
			[global::ProtoBuf.ProtoMember(2, Name = @"cosnView", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<CosView> cosnView
			{
				get { return _cosnView; }
			}

			/// <summary>
			/// The same lazily created unknown-field store as the other classes.
			/// </summary>
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CharacterSelectResult")]
		public partial class CharacterSelectResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// A nested message stays null when field 1 is absent, so readers need to check it
			/// before use. When present it is length-prefixed and decoded as a whole Character.
			/// </summary>
			private Character _character;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"character", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public Character character
			{
				get { return _character; }
				set { _character = value; }
			}

			/// <summary>
			/// An int that reads as 0 when the reply leaves it out.
			/// </summary>
			private int _playPoint;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"playPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int playPoint
			{
				get { return _playPoint; }
				set { _playPoint = value; }
			}

			/// <summary>
			/// Never null. An empty list means that no clearedStage entries were sent, and repeated
			/// stage numbers are kept as they arrive.
			/// </summary>
			private readonly global::System.Collections.Generic.List<int> _clearedStage = new global::System.Collections.Generic.List<int>();
			[global::ProtoBuf.ProtoMember(3, Name = @"clearedStage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public global::System.Collections.Generic.List<int> clearedStage
			{
				get { return _clearedStage; }
			}

			/// <summary>
			/// An int of milliseconds covers up to about 24.8 days (2,147,483,647 ms), so a value
			/// of 90,000 means a minute and a half.
			/// </summary>
			private int _pointLeftMs;
			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"pointLeftMs", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int pointLeftMs
			{
				get { return _pointLeftMs; }
				set { _pointLeftMs = value; }
			}

			/// <summary>
			/// Elements are 64-bit. Each is its own field 5 varint entry, so a large value costs
			/// only as many bytes as its magnitude needs.
			/// </summary>
			private readonly global::System.Collections.Generic.List<long> _cardCollectionList = new global::System.Collections.Generic.List<long>();
			[global::ProtoBuf.ProtoMember(5, Name = @"cardCollectionList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public global::System.Collections.Generic.List<long> cardCollectionList
			{
				get { return _cardCollectionList; }
			}

			/// <summary>
			/// Zero is omitted on write and reads back as 0.
			/// </summary>
			private int _raidTicket;
			[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"raidTicket", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int raidTicket
			{
				get { return _raidTicket; }
				set { _raidTicket = value; }
			}

			/// <summary>
			/// Kept separate from playPoint under field 7. Both are plain ints.
			/// </summary>
			private int _pvbPlayPoint;
			[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"pvbPlayPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int pvbPlayPoint
			{
				get { return _pvbPlayPoint; }
				set { _pvbPlayPoint = value; }
			}

			/// <summary>
			/// The unknown-field store for this message.
			/// </summary>
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CharacterDeleteResult")]
		public partial class CharacterDeleteResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// The only field in this message. A zero slot number is not written, so a reply for
			/// slot 0 carries no bytes for this field and still reads as 0.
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

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"AchieveUpdateResult")]
		public partial class AchieveUpdateResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Zero is omitted, so an id of 0 and a missing id decode alike.
			/// </summary>
			private int _id;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int id
			{
				get { return _id; }
				set { _id = value; }
			}

			/// <summary>
			/// An int count that reads 0 when absent.
			/// </summary>
			private int _count;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int count
			{
				get { return _count; }
				set { _count = value; }
			}

			/// <summary>
			/// A bool uses Default format, a varint of 0 or 1. False is omitted, so a reply without
			/// field 3 reads as false and cannot be told apart from an explicit false.
			/// </summary>
			private bool _isSuccess;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"isSuccess", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public bool isSuccess
			{
				get { return _isSuccess; }
				set { _isSuccess = value; }
			}

			/// <summary>
			/// The unknown-field store for this message.
			/// </summary>
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"AchieveCompensationResult")]
		public partial class AchieveCompensationResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Together with subId this is a pair of ints. Each one is 0 when absent.
			/// </summary>
			private int _id;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int id
			{
				get { return _id; }
				set { _id = value; }
			}

			/// <summary>
			/// Field 2. It is decoded on its own, with no link to id enforced here.
			/// </summary>
			private int _subId;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"subId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int subId
			{
				get { return _subId; }
				set { _subId = value; }
			}

			/// <summary>
			/// An int, not a bool. Any number decodes without a check, and a missing field gives 0.
			/// </summary>
			private int _compensationResult;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"compensationResult", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int compensationResult
			{
				get { return _compensationResult; }
				set { _compensationResult = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"StageSelectResult")]
		public partial class StageSelectResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// The only value in this message. It reads as 0 if the server leaves it out.
			/// </summary>
			private int _playNumber;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"playNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int playNumber
			{
				get { return _playNumber; }
				set { _playNumber = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"StageClearResult")]
		public partial class StageClearResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// A long, though the gold beside it is an int.
			/// </summary>
			private long _exp;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long exp
			{
				get { return _exp; }
				set { _exp = value; }
			}

			/// <summary>
			/// An int here, unlike the long gold in UserCheckResult. Adding it to a long total in
			/// C# promotes it to long, so the sum itself does not wrap.
			/// </summary>
			private int _gold;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int gold
			{
				get { return _gold; }
				set { _gold = value; }
			}

			/// <summary>
			/// Never null. Each CommenContent element is a length-prefixed nested message under
			/// field 3.
			/// </summary>
			private readonly global::System.Collections.Generic.List<CommenContent> _baseContent = new global::System.Collections.Generic.List<CommenContent>();
			[global::ProtoBuf.ProtoMember(3, Name = @"baseContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<CommenContent> baseContent
			{
				get { return _baseContent; }
			}

			/// <summary>
			/// Has the same element type as baseContent but is kept in its own list under field 4.
			/// The class relates the two lists in no way.
			/// </summary>
			private readonly global::System.Collections.Generic.List<CommenContent> _drawContent = new global::System.Collections.Generic.List<CommenContent>();
			[global::ProtoBuf.ProtoMember(4, Name = @"drawContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<CommenContent> drawContent
			{
				get { return _drawContent; }
			}

			/// <summary>
			/// The unknown-field store for this message.
			/// </summary>
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"StageGiveupResult")]
		public partial class StageGiveupResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// A long, like the exp in StageClearResult.
			/// </summary>
			private long _exp;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long exp
			{
				get { return _exp; }
				set { _exp = value; }
			}

			/// <summary>
			/// A long here, while StageClearResult carries gold as an int. Code shared between the
			/// two messages has to handle both widths.
			/// </summary>
			private long _gold;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long gold
			{
				get { return _gold; }
				set { _gold = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PveDrawboxResult")]
		public partial class PveDrawboxResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Zero is omitted, so index 0 and a missing index both read as 0.
			/// </summary>
			private int _index;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int index
			{
				get { return _index; }
				set { _index = value; }
			}

			/// <summary>
			/// An int under field 2. Any value decodes, with no range check.
			/// </summary>
			private int _select;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"select", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PvbClearResult")]
		public partial class PvbClearResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// An int score that reads as 0 when missing.
			/// </summary>
			private int _score;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int score
			{
				get { return _score; }
				set { _score = value; }
			}

			/// <summary>
			/// Zero is not written, so a rank of 0 and no rank at all look the same.
			/// </summary>
			private int _rank;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int rank
			{
				get { return _rank; }
				set { _rank = value; }
			}

			/// <summary>
			/// A long, so values past 2,147,483,647 decode without wrapping.
			/// </summary>
			private long _gold;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long gold
			{
				get { return _gold; }
				set { _gold = value; }
			}

			/// <summary>
			/// Each id is its own field 4 varint entry. Order and duplicates are kept exactly as
			/// received.
			/// </summary>
			private readonly global::System.Collections.Generic.List<int> _rewardId = new global::System.Collections.Generic.List<int>();
			[global::ProtoBuf.ProtoMember(4, Name = @"rewardId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public global::System.Collections.Generic.List<int> rewardId
			{
				get { return _rewardId; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MineBuildResult")]
		public partial class MineBuildResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// A zero id is omitted and reads back as 0.
			/// </summary>
			private int _id;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int id
			{
				get { return _id; }
				set { _id = value; }
			}

			/// <summary>
			/// Stored as a long. A missing field reads as 0.
			/// </summary>
			private long _etime;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"etime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long etime
			{
				get { return _etime; }
				set { _etime = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MineMonsterResult")]
		public partial class MineMonsterResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// The only field, a long that is 0 when absent.
			/// </summary>
			private long _etime;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"etime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long etime
			{
				get { return _etime; }
				set { _etime = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MineCompensationResult")]
		public partial class MineCompensationResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// The same long field as in the other mine messages, under field 1.
			/// </summary>
			private long _etime;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"etime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long etime
			{
				get { return _etime; }
				set { _etime = value; }
			}

			/// <summary>
			/// A single nested CommenContent, not a list as in the other reward messages, so it is
			/// null when field 2 is missing, while the list properties elsewhere are always empty
			/// rather than null.
			/// </summary>
			private CommenContent _content;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public CommenContent content
			{
				get { return _content; }
				set { _content = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"AttendanceResult")]
		public partial class AttendanceResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// False is omitted, so a missing field and an explicit false both decode as false.
			/// </summary>
			private bool _isAttendance;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"isAttendance", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public bool isAttendance
			{
				get { return _isAttendance; }
				set { _isAttendance = value; }
			}

			/// <summary>
			/// An int that reads as 0 when absent.
			/// </summary>
			private int _attendance;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"attendance", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int attendance
			{
				get { return _attendance; }
				set { _attendance = value; }
			}

			/// <summary>
			/// Zero is omitted on write. The value is kept exactly as sent, with no scaling applied
			/// here.
			/// </summary>
			private int _vipRate;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"vipRate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int vipRate
			{
				get { return _vipRate; }
				set { _vipRate = value; }
			}

			/// <summary>
			/// vip1, vip2 and vip3 are three separate fields, 4 to 6, not a list, so each decodes
			/// on its own and a missing one reads as 0.
			/// </summary>
			private int _vip1;
			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"vip1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int vip1
			{
				get { return _vip1; }
				set { _vip1 = value; }
			}

			/// <summary>
			/// Field 5. It is independent of vip1 and vip3.
			/// </summary>
			private int _vip2;
			[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"vip2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int vip2
			{
				get { return _vip2; }
				set { _vip2 = value; }
			}

			/// <summary>
			/// Field 6. It reads as 0 when the reply leaves it out.
			/// </summary>
			private int _vip3;
			[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"vip3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int vip3
			{
				get { return _vip3; }
				set { _vip3 = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MailListResult")]
		public partial class MailListResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Never null. An empty mailbox decodes to an empty list, and entries keep their wire
			/// order.
			/// </summary>
			private readonly global::System.Collections.Generic.List<Mail> _mail = new global::System.Collections.Generic.List<Mail>();
			[global::ProtoBuf.ProtoMember(1, Name = @"mail", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<Mail> mail
			{
				get { return _mail; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MailReadResult")]
		public partial class MailReadResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Each element is a length-prefixed CommenContent. No entries leaves the list empty,
			/// never null.
			/// </summary>
			private readonly global::System.Collections.Generic.List<CommenContent> _mailContent = new global::System.Collections.Generic.List<CommenContent>();
			[global::ProtoBuf.ProtoMember(1, Name = @"mailContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<CommenContent> mailContent
			{
				get { return _mailContent; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MailReadAllResult")]
		public partial class MailReadAllResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Not packed: every int is a separate field 1 entry, so [5, 10] goes out as 08 05 08
			/// 0A.
			/// </summary>
			private readonly global::System.Collections.Generic.List<int> _point = new global::System.Collections.Generic.List<int>();
			[global::ProtoBuf.ProtoMember(1, Name = @"point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public global::System.Collections.Generic.List<int> point
			{
				get { return _point; }
			}

			/// <summary>
			/// Holds the same Mail type as MailListResult but under field 2, so the field numbers
			/// differ between the two messages.
			/// </summary>
			private readonly global::System.Collections.Generic.List<Mail> _mail = new global::System.Collections.Generic.List<Mail>();
			[global::ProtoBuf.ProtoMember(2, Name = @"mail", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<Mail> mail
			{
				get { return _mail; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PublicChat")]
		public partial class PublicChat : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// A single text field. It reads as null when field 1 is absent.
			/// </summary>
			private string _text;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"text", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string text
			{
				get { return _text; }
				set { _text = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"NoticeChat")]
		public partial class NoticeChat : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// A null text is omitted on write and reads back as null.
			/// </summary>
			private string _text;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"text", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string text
			{
				get { return _text; }
				set { _text = value; }
			}

			/// <summary>
			/// An int that reads as 0 when it is not sent. Nothing here limits its range.
			/// </summary>
			private int _repeat;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"repeat", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int repeat
			{
				get { return _repeat; }
				set { _repeat = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Chat")]
		public partial class Chat : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Field 1. It is null when the sender's name is not carried.
			/// </summary>
			private string _name;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string name
			{
				get { return _name; }
				set { _name = value; }
			}

			/// <summary>
			/// Field 2, so the name and the text can each be missing on their own.
			/// </summary>
			private string _text;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"text", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string text
			{
				get { return _text; }
				set { _text = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ChannelJoinResult")]
		public partial class ChannelJoinResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// A zero channel number is omitted and reads back as 0.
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

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ItemSellResult")]
		public partial class ItemSellResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// A long total. MonsterCardSellResult has the same shape under the same field number.
			/// </summary>
			private long _totalGold;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"totalGold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long totalGold
			{
				get { return _totalGold; }
				set { _totalGold = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ItemUpgradeResult")]
		public partial class ItemUpgradeResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// An int that is 0 when absent.
			/// </summary>
			private int _baseValue;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"baseValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int baseValue
			{
				get { return _baseValue; }
				set { _baseValue = value; }
			}

			/// <summary>
			/// Each element is written as its own field 2 varint entry. The class does not enforce
			/// that this list and addValue have the same length.
			/// </summary>
			private readonly global::System.Collections.Generic.List<int> _addType = new global::System.Collections.Generic.List<int>();
			[global::ProtoBuf.ProtoMember(2, Name = @"addType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public global::System.Collections.Generic.List<int> addType
			{
				get { return _addType; }
			}

			/// <summary>
			/// FixedSize writes each float as four little-endian IEEE 754 bytes, so 1.5f is 00 00
			/// C0 3F. A value such as 0.1f cannot be stored exactly.
			/// </summary>
			private readonly global::System.Collections.Generic.List<float> _addValue = new global::System.Collections.Generic.List<float>();
			[global::ProtoBuf.ProtoMember(3, Name = @"addValue", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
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

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"HeroInfoResult")]
		public partial class HeroInfoResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// A nested Hero that stays null when field 1 is absent.
			/// </summary>
			private Hero _hero;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public Hero hero
			{
				get { return _hero; }
				set { _hero = value; }
			}

			/// <summary>
			/// Never null. HeroItem entries are appended in wire order.
			/// </summary>
			private readonly global::System.Collections.Generic.List<HeroItem> _item = new global::System.Collections.Generic.List<HeroItem>();
			[global::ProtoBuf.ProtoMember(2, Name = @"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<HeroItem> item
			{
				get { return _item; }
			}

			/// <summary>
			/// Field 3. It holds Card entries, separate from the item list.
			/// </summary>
			private readonly global::System.Collections.Generic.List<Card> _card = new global::System.Collections.Generic.List<Card>();
			[global::ProtoBuf.ProtoMember(3, Name = @"card", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<Card> card
			{
				get { return _card; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SoulShopBuyResult")]
		public partial class SoulShopBuyResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// The only field. Index 0 is omitted and reads as 0.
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

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SoulShopRefreshResult")]
		public partial class SoulShopRefreshResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// An int that is 0 when missing.
			/// </summary>
			private int _reset;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"reset", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int reset
			{
				get { return _reset; }
				set { _reset = value; }
			}

			/// <summary>
			/// Never null. Each entry is a length-prefixed CommenContent, and the list keeps the
			/// order of the bytes.
			/// </summary>
			private readonly global::System.Collections.Generic.List<CommenContent> _soulShopItemlist = new global::System.Collections.Generic.List<CommenContent>();
			[global::ProtoBuf.ProtoMember(2, Name = @"soulShopItemlist", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<CommenContent> soulShopItemlist
			{
				get { return _soulShopItemlist; }
			}

			/// <summary>
			/// One varint entry per price, each under field 3. The class enforces no pairing with
			/// soulShopItemlist.
			/// </summary>
			private readonly global::System.Collections.Generic.List<int> _price = new global::System.Collections.Generic.List<int>();
			[global::ProtoBuf.ProtoMember(3, Name = @"price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public global::System.Collections.Generic.List<int> price
			{
				get { return _price; }
			}

			/// <summary>
			/// Each bool is its own field 4 varint, so false then true writes 20 00 20 01. Unlike
			/// single bool fields, false entries in a list are still written, so positions are
			/// kept.
			/// </summary>
			private readonly global::System.Collections.Generic.List<bool> _isEnable = new global::System.Collections.Generic.List<bool>();
			[global::ProtoBuf.ProtoMember(4, Name = @"isEnable", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<bool> isEnable
			{
				get { return _isEnable; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"VipGiftboxReceiveResult")]
		public partial class VipGiftboxReceiveResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// The only field, a list that is never null and is empty when nothing is sent.
			/// </summary>
			private readonly global::System.Collections.Generic.List<CommenContent> _baseContent = new global::System.Collections.Generic.List<CommenContent>();
			[global::ProtoBuf.ProtoMember(1, Name = @"baseContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<CommenContent> baseContent
			{
				get { return _baseContent; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PvpMatchingResult")]
		public partial class PvpMatchingResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// A single bool that reads false when omitted.
			/// </summary>
			private bool _left;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"left", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public bool left
			{
				get { return _left; }
				set { _left = value; }
			}

			/// <summary>
			/// An int that is 0 when the field is missing.
			/// </summary>
			private int _job;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"job", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int job
			{
				get { return _job; }
				set { _job = value; }
			}

			/// <summary>
			/// An int level. Zero is omitted on write.
			/// </summary>
			private int _lv;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int lv
			{
				get { return _lv; }
				set { _lv = value; }
			}

			/// <summary>
			/// One of two 64-bit fields, uid1 and uid2. Each is decoded on its own, and nothing
			/// here combines them.
			/// </summary>
			private long _uid1;
			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"uid1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long uid1
			{
				get { return _uid1; }
				set { _uid1 = value; }
			}

			/// <summary>
			/// Field 5. A missing value reads as 0.
			/// </summary>
			private long _uid2;
			[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"uid2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long uid2
			{
				get { return _uid2; }
				set { _uid2 = value; }
			}

			/// <summary>
			/// Reads as null when field 6 is absent.
			/// </summary>
			private string _name;
			[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string name
			{
				get { return _name; }
				set { _name = value; }
			}

			/// <summary>
			/// A single nested CosView, which is null when field 7 is absent, unlike the CosView
			/// list in CharacterListResult.
			/// </summary>
			private CosView _cosnView;
			[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"cosnView", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public CosView cosnView
			{
				get { return _cosnView; }
				set { _cosnView = value; }
			}

			/// <summary>
			/// False is omitted, so an explicit false and a missing flag both give false.
			/// </summary>
			private bool _isBot;
			[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"isBot", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public bool isBot
			{
				get { return _isBot; }
				set { _isBot = value; }
			}

			/// <summary>
			/// An int that is 0 when not sent.
			/// </summary>
			private int _ranking;
			[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"ranking", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int ranking
			{
				get { return _ranking; }
				set { _ranking = value; }
			}

			/// <summary>
			/// Field 10. Fields 1 to 15 use a one-byte key, so a field numbered 16 or higher would
			/// take two key bytes per entry.
			/// </summary>
			private int _score;
			[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int score
			{
				get { return _score; }
				set { _score = value; }
			}

			/// <summary>
			/// Never null. Item entries are appended under field 11 as they arrive.
			/// </summary>
			private readonly global::System.Collections.Generic.List<Item> _item = new global::System.Collections.Generic.List<Item>();
			[global::ProtoBuf.ProtoMember(11, Name = @"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<Item> item
			{
				get { return _item; }
			}

			/// <summary>
			/// Field 12. Empty when the reply carries no skills.
			/// </summary>
			private readonly global::System.Collections.Generic.List<Skill> _skill = new global::System.Collections.Generic.List<Skill>();
			[global::ProtoBuf.ProtoMember(12, Name = @"skill", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<Skill> skill
			{
				get { return _skill; }
			}

			/// <summary>
			/// Field 13, the highest number used in this message. Entries are length-prefixed
			/// nested MonsterCard messages.
			/// </summary>
			private readonly global::System.Collections.Generic.List<MonsterCard> _monsterCard = new global::System.Collections.Generic.List<MonsterCard>();
			[global::ProtoBuf.ProtoMember(13, Name = @"monsterCard", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<MonsterCard> monsterCard
			{
				get { return _monsterCard; }
			}

			/// <summary>
			/// The unknown-field store for this message.
			/// </summary>
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PvpGameSet")]
		public partial class PvpGameSet : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// False is not written, so a reply without field 1 reads as false.
			/// </summary>
			private bool _isWin;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"isWin", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public bool isWin
			{
				get { return _isWin; }
				set { _isWin = value; }
			}

			/// <summary>
			/// An int that is 0 when omitted.
			/// </summary>
			private int _score;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int score
			{
				get { return _score; }
				set { _score = value; }
			}

			/// <summary>
			/// Field 3. Zero and absence decode alike.
			/// </summary>
			private int _ranking;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"ranking", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int ranking
			{
				get { return _ranking; }
				set { _ranking = value; }
			}

			/// <summary>
			/// A long, like the soul currency in UserCheckResult.
			/// </summary>
			private long _soul;
			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"soul", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long soul
			{
				get { return _soul; }
				set { _soul = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PvpInfoResult")]
		public partial class PvpInfoResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// The same score and ranking field numbers, 1 and 2, as PvbInfoResult uses for score
			/// and rank, so the numbering overlaps between the two messages.
			/// </summary>
			private int _score;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int score
			{
				get { return _score; }
				set { _score = value; }
			}

			/// <summary>
			/// An int that reads as 0 when absent.
			/// </summary>
			private int _ranking;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"ranking", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int ranking
			{
				get { return _ranking; }
				set { _ranking = value; }
			}

			/// <summary>
			/// Win and lose counts are separate ints. A missing count reads as 0.
			/// </summary>
			private int _win;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"win", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int win
			{
				get { return _win; }
				set { _win = value; }
			}

			/// <summary>
			/// Field 4. It is independent of win.
			/// </summary>
			private int _lose;
			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"lose", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int lose
			{
				get { return _lose; }
				set { _lose = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PvpFightResult")]
		public partial class PvpFightResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// False is omitted on write and reads back as false.
			/// </summary>
			private bool _isWin;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"isWin", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public bool isWin
			{
				get { return _isWin; }
				set { _isWin = value; }
			}

			/// <summary>
			/// A second bool under field 2, decoded apart from isWin.
			/// </summary>
			private bool _isUnearned;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"isUnearned", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public bool isUnearned
			{
				get { return _isUnearned; }
				set { _isUnearned = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PveJoinResult")]
		public partial class PveJoinResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// The only field. Zero is omitted, so index 0 carries no bytes.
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

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PveUserInfo")]
		public partial class PveUserInfo : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Never null. User entries are appended in the order received.
			/// </summary>
			private readonly global::System.Collections.Generic.List<User> _user = new global::System.Collections.Generic.List<User>();
			[global::ProtoBuf.ProtoMember(1, Name = @"user", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<User> user
			{
				get { return _user; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PveGameSet")]
		public partial class PveGameSet : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Field 1 here, while StageClearResult carries its drawContent as field 4. The same
			/// name does not mean the same number.
			/// </summary>
			private readonly global::System.Collections.Generic.List<CommenContent> _drawContent = new global::System.Collections.Generic.List<CommenContent>();
			[global::ProtoBuf.ProtoMember(1, Name = @"drawContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<CommenContent> drawContent
			{
				get { return _drawContent; }
			}

			/// <summary>
			/// An int gold that is 0 when the field is missing.
			/// </summary>
			private int _gold;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int gold
			{
				get { return _gold; }
				set { _gold = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PvePlayUserOut")]
		public partial class PvePlayUserOut : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// The same single index shape as PveJoinResult. Only the class chosen by the reader
			/// tells the two apart.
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

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"StarBoxBuyResult")]
		public partial class StarBoxBuyResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Never null. Entries keep their wire order.
			/// </summary>
			private readonly global::System.Collections.Generic.List<CommenContent> _content = new global::System.Collections.Generic.List<CommenContent>();
			[global::ProtoBuf.ProtoMember(1, Name = @"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<CommenContent> content
			{
				get { return _content; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"FriendListResult")]
		public partial class FriendListResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// A single Friend list under field 1. FriendRequestListResult and
			/// FriendRecommendListResult have the identical layout.
			/// </summary>
			private readonly global::System.Collections.Generic.List<Friend> _list = new global::System.Collections.Generic.List<Friend>();
			[global::ProtoBuf.ProtoMember(1, Name = @"list", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<Friend> list
			{
				get { return _list; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"FriendRequestListResult")]
		public partial class FriendRequestListResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Since only field numbers and types reach the wire, bytes written for one of the
			/// three friend lists read into another without error. The class chosen is what tells
			/// them apart.
			/// </summary>
			private readonly global::System.Collections.Generic.List<Friend> _list = new global::System.Collections.Generic.List<Friend>();
			[global::ProtoBuf.ProtoMember(1, Name = @"list", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<Friend> list
			{
				get { return _list; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"FriendRecommendListResult")]
		public partial class FriendRecommendListResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// The same layout as the two friend list classes above, with a list that is never null
			/// and empty when nothing is sent.
			/// </summary>
			private readonly global::System.Collections.Generic.List<Friend> _list = new global::System.Collections.Generic.List<Friend>();
			[global::ProtoBuf.ProtoMember(1, Name = @"list", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<Friend> list
			{
				get { return _list; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PvbRankingResult")]
		public partial class PvbRankingResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Never null. RankInfo entries are appended in wire order, and nothing here sorts
			/// them.
			/// </summary>
			private readonly global::System.Collections.Generic.List<RankInfo> _rankInfo = new global::System.Collections.Generic.List<RankInfo>();
			[global::ProtoBuf.ProtoMember(1, Name = @"rankInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<RankInfo> rankInfo
			{
				get { return _rankInfo; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PvbInfoResult")]
		public partial class PvbInfoResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// An int that is 0 when it is not sent.
			/// </summary>
			private int _score;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int score
			{
				get { return _score; }
				set { _score = value; }
			}

			/// <summary>
			/// Field 2. Zero and absence read the same.
			/// </summary>
			private int _rank;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int rank
			{
				get { return _rank; }
				set { _rank = value; }
			}

			/// <summary>
			/// Not packed: [1, 2] goes out as 18 01 18 02, each entry keyed 0x18 (field 3, varint).
			/// </summary>
			private readonly global::System.Collections.Generic.List<int> _clearInfo = new global::System.Collections.Generic.List<int>();
			[global::ProtoBuf.ProtoMember(3, Name = @"clearInfo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public global::System.Collections.Generic.List<int> clearInfo
			{
				get { return _clearInfo; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MonsterCardCreateResult")]
		public partial class MonsterCardCreateResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Two 64-bit fields, each decoded separately and each 0 when absent.
			/// </summary>
			private long _uid1;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"uid1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long uid1
			{
				get { return _uid1; }
				set { _uid1 = value; }
			}

			/// <summary>
			/// Field 2. Nothing here ties it to uid1.
			/// </summary>
			private long _uid2;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"uid2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MonsterCardSellResult")]
		public partial class MonsterCardSellResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// A long total under field 1, laid out like ItemSellResult.
			/// </summary>
			private long _totalGold;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"totalGold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long totalGold
			{
				get { return _totalGold; }
				set { _totalGold = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MonsterCardUpgradeResult")]
		public partial class MonsterCardUpgradeResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// A single nested MonsterCard that is null when field 1 is missing.
			/// </summary>
			private MonsterCard _card;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"card", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public MonsterCard card
			{
				get { return _card; }
				set { _card = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RuneEquipResult")]
		public partial class RuneEquipResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// A FixedSize float takes four bytes even for small values. Zero is omitted, so 0.0f
			/// and a missing field both read as 0.
			/// </summary>
			private float _totalValue;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"totalValue", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
			public float totalValue
			{
				get { return _totalValue; }
				set { _totalValue = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ShopBuyResult")]
		public partial class ShopBuyResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Never null. CommenContent entries are appended under field 1.
			/// </summary>
			private readonly global::System.Collections.Generic.List<CommenContent> _content = new global::System.Collections.Generic.List<CommenContent>();
			[global::ProtoBuf.ProtoMember(1, Name = @"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<CommenContent> content
			{
				get { return _content; }
			}

			/// <summary>
			/// The currency fields are longs, as in UserCheckResult, and each is 0 when omitted.
			/// </summary>
			private long _gold;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long gold
			{
				get { return _gold; }
				set { _gold = value; }
			}

			/// <summary>
			/// Field 3. Zero is not written.
			/// </summary>
			private long _cash;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"cash", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long cash
			{
				get { return _cash; }
				set { _cash = value; }
			}

			/// <summary>
			/// Field 4. It decodes apart from the other currencies.
			/// </summary>
			private long _soul;
			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"soul", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long soul
			{
				get { return _soul; }
				set { _soul = value; }
			}

			/// <summary>
			/// An int, unlike the long currencies beside it.
			/// </summary>
			private int _point;
			[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int point
			{
				get { return _point; }
				set { _point = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PayloadRequestResult")]
		public partial class PayloadRequestResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// A string that reads as null when missing. Its content is passed through as text and
			/// is not examined here.
			/// </summary>
			private string _payload;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"payload", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string payload
			{
				get { return _payload; }
				set { _payload = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PaymentsRequestResult")]
		public partial class PaymentsRequestResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// An int here, while UserCheckResult holds cash as a long, so a value above
			/// 2,147,483,647 cannot be carried in this message.
			/// </summary>
			private int _cash;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cash", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int cash
			{
				get { return _cash; }
				set { _cash = value; }
			}

			/// <summary>
			/// An int that is 0 when the field is absent.
			/// </summary>
			private int _exp;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int exp
			{
				get { return _exp; }
				set { _exp = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}

		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SkillResetResult")]
		public partial class SkillResetResult : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// The only field. Zero points is omitted and reads back as 0.
			/// </summary>
			private int _points;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"points", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int points
			{
				get { return _points; }
				set { _points = value; }
			}

			/// <summary>
			/// The unknown-field store, created only when protobuf-net first needs it.
			/// </summary>
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}
	}
}
