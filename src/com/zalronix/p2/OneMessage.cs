/*
 * Defines protobuf-net wire contracts: a nested message type carrying one required string field,
 * and five enums whose declared numbers are the integers exchanged with peers. None of the code
 * runs logic of its own. The serializer reads the ProtoContract, ProtoMember and ProtoEnum
 * attributes to map each property to a numbered field and each enum member to a numbered value.
 * Because the numbers, not the C# identifiers, are what travel in the binary encoding, they must
 * stay in step with whatever the other side of the connection uses.
 */
using ProtoBuf;

namespace com.zalronix.p2
{
	public partial class OneMessage : global::ProtoBuf.IExtensible
	{
		public partial class CharacterExit : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Field number 2 and the string type fix this property's binary encoding as a
			/// length-delimited protobuf field. Changing the number would make existing peers read
			/// the value as an unknown field. IsRequired marks it as a field that must be present,
			/// and the Name text is the schema-level name rather than the C# identifier.
			/// </summary>
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string name
			{
				// Reads and writes the field _name with no checks, so a null or empty string
				// passes through unchanged to the serializer.
				get { return _name; }
				set { _name = value; }
			}
		}

		/// <summary>
		/// Each member's Value is written on the wire, so the C# and schema names can be renamed
		/// without changing the binary form. The numbers run from 1 to 24 with none declared for 0,
		/// so default(ResultCode) in C# is 0 and matches no named member.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name = @"ResultCode")]
		public enum ResultCode
		{

			/// <summary>
			/// Value 1 is the only member whose name indicates success. Every other member from 2
			/// upward names some other outcome the receiver must branch on.
			/// </summary>
			[global::ProtoBuf.ProtoEnum(Name = @"RESULT_SUCCESS", Value = 1)]
			RESULT_SUCCESS = 1,

			[global::ProtoBuf.ProtoEnum(Name = @"RESULT_RECERTIFICATION", Value = 2)]
			RESULT_RECERTIFICATION = 2,

			[global::ProtoBuf.ProtoEnum(Name = @"RESULT_INVALID_PACKET", Value = 3)]
			RESULT_INVALID_PACKET = 3,

			[global::ProtoBuf.ProtoEnum(Name = @"RESULT_MISMATCH_GOLD", Value = 4)]
			RESULT_MISMATCH_GOLD = 4,

			[global::ProtoBuf.ProtoEnum(Name = @"RESULT_MISMATCH_SOUL", Value = 5)]
			RESULT_MISMATCH_SOUL = 5,

			[global::ProtoBuf.ProtoEnum(Name = @"RESULT_MISMATCH_CASH", Value = 6)]
			RESULT_MISMATCH_CASH = 6,

			[global::ProtoBuf.ProtoEnum(Name = @"RESULT_MISMATCH_POINT", Value = 7)]
			RESULT_MISMATCH_POINT = 7,

			[global::ProtoBuf.ProtoEnum(Name = @"RESULT_MISMATCH_LEVEL", Value = 8)]
			RESULT_MISMATCH_LEVEL = 8,

			[global::ProtoBuf.ProtoEnum(Name = @"RESULT_MISMATCH_SIZE", Value = 9)]
			RESULT_MISMATCH_SIZE = 9,

			[global::ProtoBuf.ProtoEnum(Name = @"RESULT_MISMATCH_TIME", Value = 10)]
			RESULT_MISMATCH_TIME = 10,

			[global::ProtoBuf.ProtoEnum(Name = @"RESULT_MISMATCH_VAL", Value = 11)]
			RESULT_MISMATCH_VAL = 11,

			[global::ProtoBuf.ProtoEnum(Name = @"RESULT_MISMATCH_STATE", Value = 12)]
			RESULT_MISMATCH_STATE = 12,

			[global::ProtoBuf.ProtoEnum(Name = @"RESULT_MISMATCH_NULL", Value = 13)]
			RESULT_MISMATCH_NULL = 13,

			/// <summary>
			/// RESULT_MISMATCH at 14 is a separate value from the more specific mismatch members at
			/// 4 through 13. A receiver checking for a mismatch has to test each number it cares
			/// about.
			/// </summary>
			[global::ProtoBuf.ProtoEnum(Name = @"RESULT_MISMATCH", Value = 14)]
			RESULT_MISMATCH = 14,

			[global::ProtoBuf.ProtoEnum(Name = @"RESULT_MATCHING_FAIL", Value = 15)]
			RESULT_MATCHING_FAIL = 15,

			[global::ProtoBuf.ProtoEnum(Name = @"RESULT_BUSY", Value = 16)]
			RESULT_BUSY = 16,

			[global::ProtoBuf.ProtoEnum(Name = @"RESULT_ERROR", Value = 17)]
			RESULT_ERROR = 17,

			[global::ProtoBuf.ProtoEnum(Name = @"RESULT_PLAYTIMEOUT", Value = 18)]
			RESULT_PLAYTIMEOUT = 18,

			[global::ProtoBuf.ProtoEnum(Name = @"RESULT_ALREADY_PROCESSED", Value = 19)]
			RESULT_ALREADY_PROCESSED = 19,

			[global::ProtoBuf.ProtoEnum(Name = @"RESULT_BLOCK_WAIT", Value = 20)]
			RESULT_BLOCK_WAIT = 20,

			[global::ProtoBuf.ProtoEnum(Name = @"RESULT_CLOSING", Value = 21)]
			RESULT_CLOSING = 21,

			[global::ProtoBuf.ProtoEnum(Name = @"RESULT_EXCESS", Value = 22)]
			RESULT_EXCESS = 22,

			[global::ProtoBuf.ProtoEnum(Name = @"RESULT_CLOSE_WAIT", Value = 23)]
			RESULT_CLOSE_WAIT = 23,

			/// <summary>
			/// As the last member, this holds the highest number, 24. A receiver built against
			/// these 24 members only has names for values up to 24.
			/// </summary>
			[global::ProtoBuf.ProtoEnum(Name = @"RESULT_VERSION_MISMATCH", Value = 24)]
			RESULT_VERSION_MISMATCH = 24
		}

		/// <summary>
		/// Holds two members numbered 1 and 2. As with ResultCode, no member has value 0, so an
		/// unset C# variable of this type holds a number with no name.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name = @"DeviceType")]
		public enum DeviceType
		{

			[global::ProtoBuf.ProtoEnum(Name = @"DEVICE_ANDROID", Value = 1)]
			DEVICE_ANDROID = 1,

			[global::ProtoBuf.ProtoEnum(Name = @"DEVICE_IOS", Value = 2)]
			DEVICE_IOS = 2
		}

		/// <summary>
		/// Numbers run contiguously from 1 to 10, with INTER_NONE taking 1 rather than 0. The
		/// default C# value of 0 is therefore distinct from the INTER_NONE member.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name = @"InterType")]
		public enum InterType
		{

			[global::ProtoBuf.ProtoEnum(Name = @"INTER_NONE", Value = 1)]
			INTER_NONE = 1,

			[global::ProtoBuf.ProtoEnum(Name = @"INTER_MOBILE", Value = 2)]
			INTER_MOBILE = 2,

			[global::ProtoBuf.ProtoEnum(Name = @"INTER_GOOGLE", Value = 3)]
			INTER_GOOGLE = 3,

			[global::ProtoBuf.ProtoEnum(Name = @"INTER_FACEBOOK", Value = 4)]
			INTER_FACEBOOK = 4,

			[global::ProtoBuf.ProtoEnum(Name = @"INTER_TWITTER", Value = 5)]
			INTER_TWITTER = 5,

			[global::ProtoBuf.ProtoEnum(Name = @"INTER_NAVER", Value = 6)]
			INTER_NAVER = 6,

			[global::ProtoBuf.ProtoEnum(Name = @"INTER_DAUM", Value = 7)]
			INTER_DAUM = 7,

			[global::ProtoBuf.ProtoEnum(Name = @"INTER_CACAO", Value = 8)]
			INTER_CACAO = 8,

			[global::ProtoBuf.ProtoEnum(Name = @"INTER_CULTURELAND", Value = 9)]
			INTER_CULTURELAND = 9,

			/// <summary>
			/// The final member takes 10, keeping the sequence gap-free.
			/// </summary>
			[global::ProtoBuf.ProtoEnum(Name = @"INTER_ONE", Value = 10)]
			INTER_ONE = 10
		}

		/// <summary>
		/// Values start at 60001 rather than 1 and run contiguously to 60022. Code converting
		/// between these members and a zero-based index must subtract 60001; for example,
		/// RUNETYPE_COLD at 60003 maps to index 2.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name = @"RuneType")]
		public enum RuneType
		{

			/// <summary>
			/// The ProtoEnum Value and the C# constant are kept identical here and in every other
			/// member. Casting the enum to int therefore yields the same number that is serialized.
			/// </summary>
			[global::ProtoBuf.ProtoEnum(Name = @"RUNETYPE_FLAME", Value = 60001)]
			RUNETYPE_FLAME = 60001,

			[global::ProtoBuf.ProtoEnum(Name = @"RUNETYPE_LAVA", Value = 60002)]
			RUNETYPE_LAVA = 60002,

			[global::ProtoBuf.ProtoEnum(Name = @"RUNETYPE_COLD", Value = 60003)]
			RUNETYPE_COLD = 60003,

			[global::ProtoBuf.ProtoEnum(Name = @"RUNETYPE_FIRE", Value = 60004)]
			RUNETYPE_FIRE = 60004,

			[global::ProtoBuf.ProtoEnum(Name = @"RUNETYPE_GALE", Value = 60005)]
			RUNETYPE_GALE = 60005,

			[global::ProtoBuf.ProtoEnum(Name = @"RUNETYPE_LIGHTWEIGHT", Value = 60006)]
			RUNETYPE_LIGHTWEIGHT = 60006,

			[global::ProtoBuf.ProtoEnum(Name = @"RUNETYPE_LIGHTNING", Value = 60007)]
			RUNETYPE_LIGHTNING = 60007,

			[global::ProtoBuf.ProtoEnum(Name = @"RUNETYPE_EARTH", Value = 60008)]
			RUNETYPE_EARTH = 60008,

			[global::ProtoBuf.ProtoEnum(Name = @"RUNETYPE_POISONING", Value = 60009)]
			RUNETYPE_POISONING = 60009,

			[global::ProtoBuf.ProtoEnum(Name = @"RUNETYPE_DISCIPLINE", Value = 60010)]
			RUNETYPE_DISCIPLINE = 60010,

			[global::ProtoBuf.ProtoEnum(Name = @"RUNETYPE_ONSLAUGHT", Value = 60011)]
			RUNETYPE_ONSLAUGHT = 60011,

			[global::ProtoBuf.ProtoEnum(Name = @"RUNETYPE_ROCK", Value = 60012)]
			RUNETYPE_ROCK = 60012,

			[global::ProtoBuf.ProtoEnum(Name = @"RUNETYPE_KNOWLEDGE", Value = 60013)]
			RUNETYPE_KNOWLEDGE = 60013,

			[global::ProtoBuf.ProtoEnum(Name = @"RUNETYPE_INTEGRITY", Value = 60014)]
			RUNETYPE_INTEGRITY = 60014,

			[global::ProtoBuf.ProtoEnum(Name = @"RUNETYPE_QUICKLY", Value = 60015)]
			RUNETYPE_QUICKLY = 60015,

			[global::ProtoBuf.ProtoEnum(Name = @"RUNETYPE_LAND", Value = 60016)]
			RUNETYPE_LAND = 60016,

			[global::ProtoBuf.ProtoEnum(Name = @"RUNETYPE_WISDOM", Value = 60017)]
			RUNETYPE_WISDOM = 60017,

			[global::ProtoBuf.ProtoEnum(Name = @"RUNETYPE_VITALITY", Value = 60018)]
			RUNETYPE_VITALITY = 60018,

			[global::ProtoBuf.ProtoEnum(Name = @"RUNETYPE_IMMORTALITY", Value = 60019)]
			RUNETYPE_IMMORTALITY = 60019,

			[global::ProtoBuf.ProtoEnum(Name = @"RUNETYPE_RIVER", Value = 60020)]
			RUNETYPE_RIVER = 60020,

			[global::ProtoBuf.ProtoEnum(Name = @"RUNETYPE_VAMPIRE", Value = 60021)]
			RUNETYPE_VAMPIRE = 60021,

			/// <summary>
			/// At 60022 this is the highest rune value. There are 22 members in total, since 60022
			/// minus 60001 plus one equals 22.
			/// </summary>
			[global::ProtoBuf.ProtoEnum(Name = @"RUNETYPE_SPROUT", Value = 60022)]
			RUNETYPE_SPROUT = 60022
		}

		/// <summary>
		/// Unlike the other enums, this one declares a member for 0. A freshly constructed or
		/// defaulted ItemType variable therefore already equals NONE.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name = @"ItemType")]
		public enum ItemType
		{
			/// <summary>
			/// NONE at 0 coincides with the C# default of any enum.
			/// </summary>
			[global::ProtoBuf.ProtoEnum(Name = @"NONE", Value = 0)]
			NONE = 0,

			[global::ProtoBuf.ProtoEnum(Name = @"ATT_INCREASE", Value = 1)]
			ATT_INCREASE = 1,

			[global::ProtoBuf.ProtoEnum(Name = @"ELAT_FIRE_INCREASE", Value = 2)]
			ELAT_FIRE_INCREASE = 2,

			[global::ProtoBuf.ProtoEnum(Name = @"ELAT_WATER_INCREASE", Value = 3)]
			ELAT_WATER_INCREASE = 3,

			[global::ProtoBuf.ProtoEnum(Name = @"ELAT_WIND_INCREASE", Value = 4)]
			ELAT_WIND_INCREASE = 4,

			[global::ProtoBuf.ProtoEnum(Name = @"ELAT_LIGHTNING_INCREASE", Value = 5)]
			ELAT_LIGHTNING_INCREASE = 5,

			[global::ProtoBuf.ProtoEnum(Name = @"ELAT_POISON_INCREASE", Value = 6)]
			ELAT_POISON_INCREASE = 6,

			[global::ProtoBuf.ProtoEnum(Name = @"CRT_INCREASE", Value = 7)]
			CRT_INCREASE = 7,

			[global::ProtoBuf.ProtoEnum(Name = @"CRT_RESISTANCE", Value = 8)]
			CRT_RESISTANCE = 8,

			[global::ProtoBuf.ProtoEnum(Name = @"DEF_INCREASE", Value = 9)]
			DEF_INCREASE = 9,

			[global::ProtoBuf.ProtoEnum(Name = @"ELDF_FIRE_INCREASE", Value = 10)]
			ELDF_FIRE_INCREASE = 10,

			[global::ProtoBuf.ProtoEnum(Name = @"ELDF_WATER_INCREASE", Value = 11)]
			ELDF_WATER_INCREASE = 11,

			[global::ProtoBuf.ProtoEnum(Name = @"ELDF_WIND_INCREASE", Value = 12)]
			ELDF_WIND_INCREASE = 12,

			[global::ProtoBuf.ProtoEnum(Name = @"ELDF_LIGHTNING_INCREASE", Value = 13)]
			ELDF_LIGHTNING_INCREASE = 13,

			[global::ProtoBuf.ProtoEnum(Name = @"ELDF_POISON_INCREASE", Value = 14)]
			ELDF_POISON_INCREASE = 14,

			[global::ProtoBuf.ProtoEnum(Name = @"DMG_DECREASE", Value = 15)]
			DMG_DECREASE = 15,

			[global::ProtoBuf.ProtoEnum(Name = @"CND_BURN_RESISTANCE", Value = 16)]
			CND_BURN_RESISTANCE = 16,

			[global::ProtoBuf.ProtoEnum(Name = @"CND_FREEZE_RESISTANCE", Value = 17)]
			CND_FREEZE_RESISTANCE = 17,

			[global::ProtoBuf.ProtoEnum(Name = @"CND_SLOW_RESISTANCE", Value = 18)]
			CND_SLOW_RESISTANCE = 18,

			[global::ProtoBuf.ProtoEnum(Name = @"CND_SHOCK_RESISTANCE", Value = 19)]
			CND_SHOCK_RESISTANCE = 19,

			[global::ProtoBuf.ProtoEnum(Name = @"CND_POISON_RESISTANCE", Value = 20)]
			CND_POISON_RESISTANCE = 20,

			[global::ProtoBuf.ProtoEnum(Name = @"CND_STURN_RESISTANCE", Value = 21)]
			CND_STURN_RESISTANCE = 21,

			[global::ProtoBuf.ProtoEnum(Name = @"CND_FASC_RESISTANCE", Value = 22)]
			CND_FASC_RESISTANCE = 22,

			[global::ProtoBuf.ProtoEnum(Name = @"HPSE_HEAL", Value = 23)]
			HPSE_HEAL = 23,

			[global::ProtoBuf.ProtoEnum(Name = @"HP_DRAIN", Value = 24)]
			HP_DRAIN = 24,

			[global::ProtoBuf.ProtoEnum(Name = @"HP_INCREASE", Value = 25)]
			HP_INCREASE = 25,

			[global::ProtoBuf.ProtoEnum(Name = @"BOS_ATT_INCREASE", Value = 26)]
			BOS_ATT_INCREASE = 26,

			[global::ProtoBuf.ProtoEnum(Name = @"BOS_CRT_INCREASE", Value = 27)]
			BOS_CRT_INCREASE = 27,

			[global::ProtoBuf.ProtoEnum(Name = @"BOSD_DECREASE", Value = 28)]
			BOSD_DECREASE = 28,

			/// <summary>
			/// ATT_SPDUP at 29 ends the contiguous run from 0.
			/// </summary>
			[global::ProtoBuf.ProtoEnum(Name = @"ATT_SPDUP", Value = 29)]
			ATT_SPDUP = 29,

			/// <summary>
			/// The numbering jumps from 29 to 35, and no member is declared for 30 through 34.
			/// Casting one of those integers to ItemType yields a value that matches no member
			/// name, for example in a switch or in Enum.IsDefined.
			/// </summary>
			[global::ProtoBuf.ProtoEnum(Name = @"MOVE_SPDUP", Value = 35)]
			MOVE_SPDUP = 35,

			[global::ProtoBuf.ProtoEnum(Name = @"EXP_INCREASE", Value = 36)]
			EXP_INCREASE = 36,

			/// <summary>
			/// The highest declared value is 37. A lookup table indexed directly by the numeric
			/// value would need 38 slots, including the undeclared 30 to 34.
			/// </summary>
			[global::ProtoBuf.ProtoEnum(Name = @"CARD_COOLTIME_DECREASE", Value = 37)]
			CARD_COOLTIME_DECREASE = 37
		}
	}
}
