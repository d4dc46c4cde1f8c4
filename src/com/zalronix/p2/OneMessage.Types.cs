/*
 * Defines the numeric message-type codes that protobuf-net reads and writes for OneMessage, as an
 * enum nested in the partial class. Each member has a ProtoEnum attribute whose Value equals its
 * C# constant, so every number on the wire maps to exactly one member. The Name string is the
 * identifier used in the protobuf schema. Most operations come as a request code and a matching
 * _RESULT code. Codes below 11 usually pair with the next number, codes from 11 to 142 usually
 * pair with a result 50 higher, and codes from 200 up mostly pair with the next number again.
 * Members are not declared in numeric order, so the numbers, not the positions, form the contract.
 */
using System;
using ProtoBuf;

namespace com.zalronix.p2
{
	[Serializable, ProtoContract(Name = @"OneMessage")]
	public partial class OneMessage : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The contract name "Type" is the schema name of this nested enum. No member has the value
        /// 0, so default(Type), or any Type field never assigned, holds 0, which is not a named
        /// member; a switch over it lands in its default branch. Protobuf writes enum values as
        /// varints of seven bits per byte, so codes 1 to 127 take one byte and codes from 128 up to
        /// the highest, 999, take two.
        /// </summary>
        [ProtoContract(Name = @"Type")]
		public enum Type
			{
					
			/// <summary>
			/// Codes 1 to 10 pair each request with the next number: VERSION_CHECK 1 goes with
			/// VERSION_CHECK_RESULT 2, and USER_CHECK 3 goes with USER_CHECK_RESULT 4.
			/// </summary>
			[ProtoEnum(Name = @"VERSION_CHECK", Value = 1)]
			VERSION_CHECK = 1,
					
			[ProtoEnum(Name = @"VERSION_CHECK_RESULT", Value = 2)]
			VERSION_CHECK_RESULT = 2,
					
			/// <summary>
			/// This member is declared out of numeric order, ahead of 3. No member named
			/// USER_NEW_CHECK_RESULT exists.
			/// </summary>
			[ProtoEnum(Name = @"USER_NEW_CHECK", Value = 17)]
			USER_NEW_CHECK = 17,
					
			[ProtoEnum(Name = @"USER_CHECK", Value = 3)]
			USER_CHECK = 3,
					
			[ProtoEnum(Name = @"USER_CHECK_RESULT", Value = 4)]
			USER_CHECK_RESULT = 4,
					
			/// <summary>
			/// CHAT 5 has no paired result code. CHAT_CHANNEL uses 159, which lies outside both
			/// pairing bands.
			/// </summary>
			[ProtoEnum(Name = @"CHAT", Value = 5)]
			CHAT = 5,
					
			[ProtoEnum(Name = @"CHAT_CHANNEL", Value = 159)]
			CHAT_CHANNEL = 159,
					
			/// <summary>
			/// RECONNECT has two follow-up codes with different names, RESULT 7 and RESPONSE 8.
			/// Both come directly after the request.
			/// </summary>
			[ProtoEnum(Name = @"RECONNECT", Value = 6)]
			RECONNECT = 6,
					
			[ProtoEnum(Name = @"RECONNECT_RESULT", Value = 7)]
			RECONNECT_RESULT = 7,
					
			[ProtoEnum(Name = @"RECONNECT_RESPONSE", Value = 8)]
			RECONNECT_RESPONSE = 8,
					
			/// <summary>
			/// ACCOUNT_CONNECT 9 with ACCOUNT_CONNECT_RESULT 10 is the last pair that uses the
			/// plus-one rule in the low range.
			/// </summary>
			[ProtoEnum(Name = @"ACCOUNT_CONNECT", Value = 9)]
			ACCOUNT_CONNECT = 9,
					
			[ProtoEnum(Name = @"ACCOUNT_CONNECT_RESULT", Value = 10)]
			ACCOUNT_CONNECT_RESULT = 10,
					
			/// <summary>
			/// From 11 upward, requests pair with results 50 higher. For example, CHARACTER_LIST 11
			/// goes with CHARACTER_LIST_RESULT 61, and ACCOUNT_OUT 12 goes with ACCOUNT_OUT_RESULT
			/// 62.
			/// </summary>
			[ProtoEnum(Name = @"CHARACTER_LIST", Value = 11)]
			CHARACTER_LIST = 11,
					
			[ProtoEnum(Name = @"CHARACTER_LIST_RESULT", Value = 61)]
			CHARACTER_LIST_RESULT = 61,
					
			[ProtoEnum(Name = @"ACCOUNT_OUT", Value = 12)]
			ACCOUNT_OUT = 12,
					
			[ProtoEnum(Name = @"ACCOUNT_OUT_RESULT", Value = 62)]
			ACCOUNT_OUT_RESULT = 62,
					
			/// <summary>
			/// COS_VIEW 16 has no result member, and by the plus-50 rule its result would be 66,
			/// which no member uses.
			/// </summary>
			[ProtoEnum(Name = @"COS_VIEW", Value = 16)]
			COS_VIEW = 16,
					
			/// <summary>
			/// SOULSHOP_BUY 13 maps to 63 and SOULSHOP_REFRESH 14 maps to 64, again exactly 50
			/// apart.
			/// </summary>
			[ProtoEnum(Name = @"SOULSHOP_BUY", Value = 13)]
			SOULSHOP_BUY = 13,
					
			[ProtoEnum(Name = @"SOULSHOP_BUY_RESULT", Value = 63)]
			SOULSHOP_BUY_RESULT = 63,
					
			[ProtoEnum(Name = @"SOULSHOP_REFRESH", Value = 14)]
			SOULSHOP_REFRESH = 14,
					
			[ProtoEnum(Name = @"SOULSHOP_REFRESH_RESULT", Value = 64)]
			SOULSHOP_REFRESH_RESULT = 64,
					
			/// <summary>
			/// CHARACTER_CREATE, CHARACTER_SELECT and CHARACTER_DELETE take the consecutive codes
			/// 20 to 22, with results at 70 to 72.
			/// </summary>
			[ProtoEnum(Name = @"CHARACTER_CREATE", Value = 20)]
			CHARACTER_CREATE = 20,
					
			[ProtoEnum(Name = @"CHARACTER_CREATE_RESULT", Value = 70)]
			CHARACTER_CREATE_RESULT = 70,
					
			[ProtoEnum(Name = @"CHARACTER_SELECT", Value = 21)]
			CHARACTER_SELECT = 21,
					
			[ProtoEnum(Name = @"CHARACTER_SELECT_RESULT", Value = 71)]
			CHARACTER_SELECT_RESULT = 71,
					
			[ProtoEnum(Name = @"CHARACTER_DELETE", Value = 22)]
			CHARACTER_DELETE = 22,
					
			[ProtoEnum(Name = @"CHARACTER_DELETE_RESULT", Value = 72)]
			CHARACTER_DELETE_RESULT = 72,
					
			/// <summary>
			/// Neither ATTENDANCE_RESULT 67 nor ATTENDANCE_RESULT_OK 127 has a request member named
			/// after it. The value 127 is the largest that still fits in a single varint byte.
			/// </summary>
			[ProtoEnum(Name = @"ATTENDANCE_RESULT", Value = 67)]
			ATTENDANCE_RESULT = 67,
					
			[ProtoEnum(Name = @"ATTENDANCE_RESULT_OK", Value = 127)]
			ATTENDANCE_RESULT_OK = 127,
					
			/// <summary>
			/// MAIL_LIST 15 pairs with 65. The mail codes 50 and 51 pair with 100 and 101, so the
			/// plus-50 rule carries into three-digit results.
			/// </summary>
			[ProtoEnum(Name = @"MAIL_LIST", Value = 15)]
			MAIL_LIST = 15,
					
			[ProtoEnum(Name = @"MAIL_LIST_RESULT", Value = 65)]
			MAIL_LIST_RESULT = 65,
					
			[ProtoEnum(Name = @"MAIL_READ", Value = 50)]
			MAIL_READ = 50,
					
			[ProtoEnum(Name = @"MAIL_READ_RESULT", Value = 100)]
			MAIL_READ_RESULT = 100,
					
			[ProtoEnum(Name = @"MAIL_READ_ALL", Value = 51)]
			MAIL_READ_ALL = 51,
					
			[ProtoEnum(Name = @"MAIL_READ_ALL_RESULT", Value = 101)]
			MAIL_READ_ALL_RESULT = 101,
					
			/// <summary>
			/// The friend codes 52 to 55 pair with 102 to 105. FRIEND_REQUEST 37 and FRIEND_ACCEPT
			/// 38, declared further down, pair with 87 and 88.
			/// </summary>
			[ProtoEnum(Name = @"FRIEND_LIST", Value = 52)]
			FRIEND_LIST = 52,
					
			[ProtoEnum(Name = @"FRIEND_LIST_RESULT", Value = 102)]
			FRIEND_LIST_RESULT = 102,
					
			[ProtoEnum(Name = @"FRIEND_REQUEST_LIST", Value = 53)]
			FRIEND_REQUEST_LIST = 53,
					
			[ProtoEnum(Name = @"FRIEND_REQUEST_LIST_RESULT", Value = 103)]
			FRIEND_REQUEST_LIST_RESULT = 103,
					
			[ProtoEnum(Name = @"FRIEND_DELETE", Value = 54)]
			FRIEND_DELETE = 54,
					
			[ProtoEnum(Name = @"FRIEND_DELETE_RESULT", Value = 104)]
			FRIEND_DELETE_RESULT = 104,
					
			[ProtoEnum(Name = @"FRIEND_RECOMMEND_LIST", Value = 55)]
			FRIEND_RECOMMEND_LIST = 55,
					
			[ProtoEnum(Name = @"FRIEND_RECOMMEND_LIST_RESULT", Value = 105)]
			FRIEND_RECOMMEND_LIST_RESULT = 105,
					
			[ProtoEnum(Name = @"FRIEND_REQUEST", Value = 37)]
			FRIEND_REQUEST = 37,
					
			[ProtoEnum(Name = @"FRIEND_REQUEST_RESULT", Value = 87)]
			FRIEND_REQUEST_RESULT = 87,
					
			[ProtoEnum(Name = @"FRIEND_ACCEPT", Value = 38)]
			FRIEND_ACCEPT = 38,
					
			[ProtoEnum(Name = @"FRIEND_ACCEPT_RESULT", Value = 88)]
			FRIEND_ACCEPT_RESULT = 88,
					
			/// <summary>
			/// The band from 120 to 142 pairs with results from 170 to 192. Here, FRIEND_SEND_POINT
			/// 129 goes with 179 and FRIEND_REQUEST_DELETE 130 goes with 180.
			/// </summary>
			[ProtoEnum(Name = @"FRIEND_SEND_POINT", Value = 129)]
			FRIEND_SEND_POINT = 129,
					
			[ProtoEnum(Name = @"FRIEND_SEND_POINT_RESULT", Value = 179)]
			FRIEND_SEND_POINT_RESULT = 179,
					
			[ProtoEnum(Name = @"FRIEND_REQUEST_DELETE", Value = 130)]
			FRIEND_REQUEST_DELETE = 130,
					
			[ProtoEnum(Name = @"FRIEND_REQUEST_DELETE_RESULT", Value = 180)]
			FRIEND_REQUEST_DELETE_RESULT = 180,
					
			/// <summary>
			/// The ACHIEVE codes 56 and 57 pair with 106 and 107.
			/// </summary>
			[ProtoEnum(Name = @"ACHIEVE_UPDATE", Value = 56)]
			ACHIEVE_UPDATE = 56,
					
			[ProtoEnum(Name = @"ACHIEVE_UPDATE_RESULT", Value = 106)]
			ACHIEVE_UPDATE_RESULT = 106,
					
			[ProtoEnum(Name = @"ACHIEVE_COMPENSATION", Value = 57)]
			ACHIEVE_COMPENSATION = 57,
					
			[ProtoEnum(Name = @"ACHIEVE_COMPENSATION_RESULT", Value = 107)]
			ACHIEVE_COMPENSATION_RESULT = 107,
					
			/// <summary>
			/// The PVB codes 58 to 60 pair with 108 to 110. PVB_RANKING 120 begins the 120 band,
			/// with its result at 170.
			/// </summary>
			[ProtoEnum(Name = @"PVB_START", Value = 58)]
			PVB_START = 58,
					
			[ProtoEnum(Name = @"PVB_START_RESULT", Value = 108)]
			PVB_START_RESULT = 108,
					
			[ProtoEnum(Name = @"PVB_CLEAR", Value = 59)]
			PVB_CLEAR = 59,
					
			[ProtoEnum(Name = @"PVB_CLEAR_RESULT", Value = 109)]
			PVB_CLEAR_RESULT = 109,
					
			[ProtoEnum(Name = @"PVB_INFO", Value = 60)]
			PVB_INFO = 60,
					
			[ProtoEnum(Name = @"PVB_INFO_RESULT", Value = 110)]
			PVB_INFO_RESULT = 110,
					
			[ProtoEnum(Name = @"PVB_RANKING", Value = 120)]
			PVB_RANKING = 120,
					
			[ProtoEnum(Name = @"PVB_RANKING_RESULT", Value = 170)]
			PVB_RANKING_RESULT = 170,
					
			/// <summary>
			/// TUTORIAL_UPDATE 121 goes with 171, and the monster card create and rating codes 122
			/// and 123 go with 172 and 173.
			/// </summary>
			[ProtoEnum(Name = @"TUTORIAL_UPDATE", Value = 121)]
			TUTORIAL_UPDATE = 121,
					
			[ProtoEnum(Name = @"TUTORIAL_UPDATE_RESULT", Value = 171)]
			TUTORIAL_UPDATE_RESULT = 171,
					
			[ProtoEnum(Name = @"MONSTERCARD_CREATE", Value = 122)]
			MONSTERCARD_CREATE = 122,
					
			[ProtoEnum(Name = @"MONSTERCARD_CREATE_RESULT", Value = 172)]
			MONSTERCARD_CREATE_RESULT = 172,
					
			[ProtoEnum(Name = @"MONSTERCARD_RATINGUP", Value = 123)]
			MONSTERCARD_RATINGUP = 123,
					
			[ProtoEnum(Name = @"MONSTERCARD_RATINGUP_RESULT", Value = 173)]
			MONSTERCARD_RATINGUP_RESULT = 173,
					
			/// <summary>
			/// Requests 23 to 49 are consecutive, each with a result 50 higher, running from
			/// MONSTERCARD_EQUIP 23 with 73 through the ITEM codes 28 to 34 with 78 to 84, and
			/// ending at REVIVAL 49 with 99.
			/// </summary>
			[ProtoEnum(Name = @"MONSTERCARD_EQUIP", Value = 23)]
			MONSTERCARD_EQUIP = 23,
					
			[ProtoEnum(Name = @"MONSTERCARD_EQUIP_RESULT", Value = 73)]
			MONSTERCARD_EQUIP_RESULT = 73,
					
			[ProtoEnum(Name = @"MONSTERCARD_UNEQUIP", Value = 24)]
			MONSTERCARD_UNEQUIP = 24,
					
			[ProtoEnum(Name = @"MONSTERCARD_UNEQUIP_RESULT", Value = 74)]
			MONSTERCARD_UNEQUIP_RESULT = 74,
					
			[ProtoEnum(Name = @"MONSTERCARD_LEVELUP", Value = 25)]
			MONSTERCARD_LEVELUP = 25,
					
			[ProtoEnum(Name = @"MONSTERCARD_LEVELUP_RESULT", Value = 75)]
			MONSTERCARD_LEVELUP_RESULT = 75,
					
			[ProtoEnum(Name = @"MONSTERCARD_UPGRADE", Value = 26)]
			MONSTERCARD_UPGRADE = 26,
					
			[ProtoEnum(Name = @"MONSTERCARD_UPGRADE_RESULT", Value = 76)]
			MONSTERCARD_UPGRADE_RESULT = 76,
					
			[ProtoEnum(Name = @"MONSTERCARD_SELL", Value = 27)]
			MONSTERCARD_SELL = 27,
					
			[ProtoEnum(Name = @"MONSTERCARD_SELL_RESULT", Value = 77)]
			MONSTERCARD_SELL_RESULT = 77,
					
			[ProtoEnum(Name = @"ITEM_EQUIP", Value = 28)]
			ITEM_EQUIP = 28,
					
			[ProtoEnum(Name = @"ITEM_EQUIP_RESULT", Value = 78)]
			ITEM_EQUIP_RESULT = 78,
					
			[ProtoEnum(Name = @"ITEM_UNEQUIP", Value = 29)]
			ITEM_UNEQUIP = 29,
					
			[ProtoEnum(Name = @"ITEM_UNEQUIP_RESULT", Value = 79)]
			ITEM_UNEQUIP_RESULT = 79,
					
			[ProtoEnum(Name = @"ITEM_UPGRADE", Value = 30)]
			ITEM_UPGRADE = 30,
					
			[ProtoEnum(Name = @"ITEM_UPGRADE_RESULT", Value = 80)]
			ITEM_UPGRADE_RESULT = 80,
					
			[ProtoEnum(Name = @"ITEM_LEVELUP", Value = 31)]
			ITEM_LEVELUP = 31,
					
			[ProtoEnum(Name = @"ITEM_LEVELUP_RESULT", Value = 81)]
			ITEM_LEVELUP_RESULT = 81,
					
			[ProtoEnum(Name = @"ITEM_SELL", Value = 32)]
			ITEM_SELL = 32,
					
			[ProtoEnum(Name = @"ITEM_SELL_RESULT", Value = 82)]
			ITEM_SELL_RESULT = 82,
					
			[ProtoEnum(Name = @"ITEM_BUY", Value = 33)]
			ITEM_BUY = 33,
					
			[ProtoEnum(Name = @"ITEM_BUY_RESULT", Value = 83)]
			ITEM_BUY_RESULT = 83,
					
			[ProtoEnum(Name = @"ITEM_MOVE", Value = 34)]
			ITEM_MOVE = 34,
					
			[ProtoEnum(Name = @"ITEM_MOVE_RESULT", Value = 84)]
			ITEM_MOVE_RESULT = 84,
					
			[ProtoEnum(Name = @"SKILL_LEVELUP", Value = 35)]
			SKILL_LEVELUP = 35,
					
			[ProtoEnum(Name = @"SKILL_LEVELUP_RESULT", Value = 85)]
			SKILL_LEVELUP_RESULT = 85,
					
			[ProtoEnum(Name = @"RUNE_EQUIP", Value = 36)]
			RUNE_EQUIP = 36,
					
			[ProtoEnum(Name = @"RUNE_EQUIP_RESULT", Value = 86)]
			RUNE_EQUIP_RESULT = 86,
					
			/// <summary>
			/// LOG_OUT 39 maps to 89. It fills the gap left between the friend codes 37 and 38 and
			/// the stage codes starting at 40.
			/// </summary>
			[ProtoEnum(Name = @"LOG_OUT", Value = 39)]
			LOG_OUT = 39,
					
			[ProtoEnum(Name = @"LOG_OUT_RESULT", Value = 89)]
			LOG_OUT_RESULT = 89,
					
			/// <summary>
			/// STAGE_SELECT 18 and STAGE_RESET 19 take the spare low numbers, while STAGE_START,
			/// STAGE_CLEAR and STAGE_GIVEUP use 40 to 42. The stage codes therefore do not form one
			/// consecutive run.
			/// </summary>
			[ProtoEnum(Name = @"STAGE_SELECT", Value = 18)]
			STAGE_SELECT = 18,
					
			[ProtoEnum(Name = @"STAGE_SELECT_RESULT", Value = 68)]
			STAGE_SELECT_RESULT = 68,
					
			[ProtoEnum(Name = @"STAGE_START", Value = 40)]
			STAGE_START = 40,
					
			[ProtoEnum(Name = @"STAGE_START_RESULT", Value = 90)]
			STAGE_START_RESULT = 90,
					
			[ProtoEnum(Name = @"STAGE_RESET", Value = 19)]
			STAGE_RESET = 19,
					
			[ProtoEnum(Name = @"STAGE_RESET_RESULT", Value = 69)]
			STAGE_RESET_RESULT = 69,
					
			[ProtoEnum(Name = @"STAGE_CLEAR", Value = 41)]
			STAGE_CLEAR = 41,
					
			[ProtoEnum(Name = @"STAGE_CLEAR_RESULT", Value = 91)]
			STAGE_CLEAR_RESULT = 91,
					
			[ProtoEnum(Name = @"STAGE_GIVEUP", Value = 42)]
			STAGE_GIVEUP = 42,
					
			[ProtoEnum(Name = @"STAGE_GIVEUP_RESULT", Value = 92)]
			STAGE_GIVEUP_RESULT = 92,
					
			/// <summary>
			/// CHANNEL_JOIN 43 and CHANNEL_MOVE 44 pair with 93 and 94. This is unrelated to
			/// CHAT_CHANNEL 159.
			/// </summary>
			[ProtoEnum(Name = @"CHANNEL_JOIN", Value = 43)]
			CHANNEL_JOIN = 43,
					
			[ProtoEnum(Name = @"CHANNEL_JOIN_RESULT", Value = 93)]
			CHANNEL_JOIN_RESULT = 93,
					
			[ProtoEnum(Name = @"CHANNEL_MOVE", Value = 44)]
			CHANNEL_MOVE = 44,
					
			[ProtoEnum(Name = @"CHANNEL_MOVE_RESULT", Value = 94)]
			CHANNEL_MOVE_RESULT = 94,
					
			[ProtoEnum(Name = @"SKILL_RESET", Value = 45)]
			SKILL_RESET = 45,
					
			[ProtoEnum(Name = @"SKILL_RESET_RESULT", Value = 95)]
			SKILL_RESET_RESULT = 95,
					
			[ProtoEnum(Name = @"WAREHOUSE_EXPANSION", Value = 46)]
			WAREHOUSE_EXPANSION = 46,
					
			[ProtoEnum(Name = @"WAREHOUSE_EXPANSION_RESULT", Value = 96)]
			WAREHOUSE_EXPANSION_RESULT = 96,
					
			/// <summary>
			/// DRAWING_BOX 47 pairs with 97. The separate PVE_DRAWBOX 835 follows the plus-one rule
			/// instead.
			/// </summary>
			[ProtoEnum(Name = @"DRAWING_BOX", Value = 47)]
			DRAWING_BOX = 47,
					
			[ProtoEnum(Name = @"DRAWING_BOX_RESULT", Value = 97)]
			DRAWING_BOX_RESULT = 97,
					
			[ProtoEnum(Name = @"SHOP_BUY", Value = 48)]
			SHOP_BUY = 48,
					
			[ProtoEnum(Name = @"SHOP_BUY_RESULT", Value = 98)]
			SHOP_BUY_RESULT = 98,
					
			[ProtoEnum(Name = @"REVIVAL", Value = 49)]
			REVIVAL = 49,
					
			[ProtoEnum(Name = @"REVIVAL_RESULT", Value = 99)]
			REVIVAL_RESULT = 99,
					
			/// <summary>
			/// The MINE codes 135 to 137 and the following purchase codes up to 142 pair with 185
			/// to 192. Codes 131 to 134 and 181 to 184 are unused.
			/// </summary>
			[ProtoEnum(Name = @"MINE_BUILD", Value = 135)]
			MINE_BUILD = 135,
					
			[ProtoEnum(Name = @"MINE_BUILD_RESULT", Value = 185)]
			MINE_BUILD_RESULT = 185,
					
			[ProtoEnum(Name = @"MINE_MONSTER", Value = 136)]
			MINE_MONSTER = 136,
					
			[ProtoEnum(Name = @"MINE_MONSTER_RESULT", Value = 186)]
			MINE_MONSTER_RESULT = 186,
					
			[ProtoEnum(Name = @"MINE_COMPENSATION", Value = 137)]
			MINE_COMPENSATION = 137,
					
			[ProtoEnum(Name = @"MINE_COMPENSATION_RESULT", Value = 187)]
			MINE_COMPENSATION_RESULT = 187,
					
			[ProtoEnum(Name = @"VIP_GIFTBOX_RECEIVE", Value = 138)]
			VIP_GIFTBOX_RECEIVE = 138,
					
			[ProtoEnum(Name = @"VIP_GIFTBOX_RECEIVE_RESULT", Value = 188)]
			VIP_GIFTBOX_RECEIVE_RESULT = 188,
					
			[ProtoEnum(Name = @"CHARACTER_SLOT_OPEN", Value = 139)]
			CHARACTER_SLOT_OPEN = 139,
					
			[ProtoEnum(Name = @"CHARACTER_SLOT_OPEN_RESULT", Value = 189)]
			CHARACTER_SLOT_OPEN_RESULT = 189,
					
			/// <summary>
			/// PVB_POINT_BUY, RAID_POINT_BUY and PLAY_POINT_BUY take 140 to 142. Their results at
			/// 190 to 192 are the highest values in the plus-50 band.
			/// </summary>
			[ProtoEnum(Name = @"PVB_POINT_BUY", Value = 140)]
			PVB_POINT_BUY = 140,
					
			[ProtoEnum(Name = @"PVB_POINT_BUY_RESULT", Value = 190)]
			PVB_POINT_BUY_RESULT = 190,
					
			[ProtoEnum(Name = @"RAID_POINT_BUY", Value = 141)]
			RAID_POINT_BUY = 141,
					
			[ProtoEnum(Name = @"RAID_POINT_BUY_RESULT", Value = 191)]
			RAID_POINT_BUY_RESULT = 191,
					
			[ProtoEnum(Name = @"PLAY_POINT_BUY", Value = 142)]
			PLAY_POINT_BUY = 142,
					
			[ProtoEnum(Name = @"PLAY_POINT_BUY_RESULT", Value = 192)]
			PLAY_POINT_BUY_RESULT = 192,
					
			/// <summary>
			/// From 200 up, results follow the request by one: PAYLOAD 200 goes with 201, and
			/// PAYMENTS 204 goes with 205. Codes 202 and 203 are unused.
			/// </summary>
			[ProtoEnum(Name = @"PAYLOAD_REQUEST", Value = 200)]
			PAYLOAD_REQUEST = 200,
					
			[ProtoEnum(Name = @"PAYLOAD_REQUEST_RESULT", Value = 201)]
			PAYLOAD_REQUEST_RESULT = 201,
					
			[ProtoEnum(Name = @"PAYMENTS_REQUEST", Value = 204)]
			PAYMENTS_REQUEST = 204,
					
			[ProtoEnum(Name = @"PAYMENTS_REQUEST_RESULT", Value = 205)]
			PAYMENTS_REQUEST_RESULT = 205,
					
			[ProtoEnum(Name = @"HERO_INFO", Value = 206)]
			HERO_INFO = 206,
					
			[ProtoEnum(Name = @"HERO_INFO_RESULT", Value = 207)]
			HERO_INFO_RESULT = 207,
					
			[ProtoEnum(Name = @"AD_VIEW", Value = 208)]
			AD_VIEW = 208,
					
			[ProtoEnum(Name = @"AD_VIEW_RESULT", Value = 209)]
			AD_VIEW_RESULT = 209,
					
			[ProtoEnum(Name = @"STARBOX_BUY", Value = 210)]
			STARBOX_BUY = 210,
					
			[ProtoEnum(Name = @"STARBOX_BUY_RESULT", Value = 211)]
			STARBOX_BUY_RESULT = 211,
					
			/// <summary>
			/// The PVP codes run from 800 to 815. The C# name and the ProtoEnum Name of
			/// PVP_MATCHINGRESULT both lack the underscore that other result names use. Renaming
			/// the C# identifier leaves the wire value unchanged, but editing the Name string
			/// changes the schema name.
			/// </summary>
			[ProtoEnum(Name = @"PVP_MATCHING", Value = 800)]
			PVP_MATCHING = 800,
					
			[ProtoEnum(Name = @"PVP_MATCHINGRESULT", Value = 801)]
			PVP_MATCHINGRESULT = 801,
					
			[ProtoEnum(Name = @"PVP_READY", Value = 802)]
			PVP_READY = 802,
					
			/// <summary>
			/// PVP_READY, PVP_START, PVP_GIVEUP and PVP_GAMESET, codes 802 to 805, have no paired
			/// result members.
			/// </summary>
			[ProtoEnum(Name = @"PVP_START", Value = 803)]
			PVP_START = 803,
					
			[ProtoEnum(Name = @"PVP_GIVEUP", Value = 804)]
			PVP_GIVEUP = 804,
					
			[ProtoEnum(Name = @"PVP_GAMESET", Value = 805)]
			PVP_GAMESET = 805,
					
			[ProtoEnum(Name = @"PVP_INFO", Value = 806)]
			PVP_INFO = 806,
					
			[ProtoEnum(Name = @"PVP_INFO_RESULT", Value = 807)]
			PVP_INFO_RESULT = 807,
					
			[ProtoEnum(Name = @"PVP_RANKING", Value = 808)]
			PVP_RANKING = 808,
					
			[ProtoEnum(Name = @"PVP_RANKING_RESULT", Value = 809)]
			PVP_RANKING_RESULT = 809,
					
			/// <summary>
			/// PVP_TIMEOVER_SC 810 and PVP_TIMEOVER_CS 811 are distinct codes, so a handler
			/// matching one never receives the other.
			/// </summary>
			[ProtoEnum(Name = @"PVP_TIMEOVER_SC", Value = 810)]
			PVP_TIMEOVER_SC = 810,
					
			[ProtoEnum(Name = @"PVP_TIMEOVER_CS", Value = 811)]
			PVP_TIMEOVER_CS = 811,
					
			[ProtoEnum(Name = @"PVP_MATCHING_STOP", Value = 812)]
			PVP_MATCHING_STOP = 812,
					
			[ProtoEnum(Name = @"PVP_MATCHING_STOP_RESULT", Value = 813)]
			PVP_MATCHING_STOP_RESULT = 813,
					
			/// <summary>
			/// PVP_FIGHT_RESULT 814 and PVP_FIGHT_END 815 close the PVP block. Codes 816 to 819 are
			/// unused before the PVE block.
			/// </summary>
			[ProtoEnum(Name = @"PVP_FIGHT_RESULT", Value = 814)]
			PVP_FIGHT_RESULT = 814,
					
			[ProtoEnum(Name = @"PVP_FIGHT_END", Value = 815)]
			PVP_FIGHT_END = 815,
					
			/// <summary>
			/// The PVE codes run from 820 to 845, with 837 to 839 unused. Only JOIN, JOIN_STOP and
			/// DRAWBOX have RESULT partners, each one number higher.
			/// </summary>
			[ProtoEnum(Name = @"PVE_JOIN", Value = 820)]
			PVE_JOIN = 820,
					
			[ProtoEnum(Name = @"PVE_JOIN_RESULT", Value = 821)]
			PVE_JOIN_RESULT = 821,
					
			[ProtoEnum(Name = @"PVE_JOIN_STOP", Value = 822)]
			PVE_JOIN_STOP = 822,
					
			[ProtoEnum(Name = @"PVE_JOIN_STOP_RESULT", Value = 823)]
			PVE_JOIN_STOP_RESULT = 823,
					
			[ProtoEnum(Name = @"PVE_USER_INFO", Value = 824)]
			PVE_USER_INFO = 824,
					
			/// <summary>
			/// PVE_GAME_PING_SC 825 and PVE_GAME_PING_CS 826 are separate codes, both distinct from
			/// PING 999.
			/// </summary>
			[ProtoEnum(Name = @"PVE_GAME_PING_SC", Value = 825)]
			PVE_GAME_PING_SC = 825,
					
			[ProtoEnum(Name = @"PVE_GAME_PING_CS", Value = 826)]
			PVE_GAME_PING_CS = 826,
					
			[ProtoEnum(Name = @"PVE_HOST", Value = 827)]
			PVE_HOST = 827,
					
			[ProtoEnum(Name = @"PVE_READY", Value = 828)]
			PVE_READY = 828,
					
			[ProtoEnum(Name = @"PVE_START", Value = 829)]
			PVE_START = 829,
					
			[ProtoEnum(Name = @"PVE_GIVEUP", Value = 830)]
			PVE_GIVEUP = 830,
					
			[ProtoEnum(Name = @"PVE_PLAY_USER_OUT", Value = 831)]
			PVE_PLAY_USER_OUT = 831,
					
			[ProtoEnum(Name = @"PVE_GAME_CLEAR", Value = 832)]
			PVE_GAME_CLEAR = 832,
					
			[ProtoEnum(Name = @"PVE_GAMESET", Value = 833)]
			PVE_GAMESET = 833,
					
			[ProtoEnum(Name = @"PVE_TIMEOVER", Value = 834)]
			PVE_TIMEOVER = 834,
					
			[ProtoEnum(Name = @"PVE_DRAWBOX", Value = 835)]
			PVE_DRAWBOX = 835,
					
			[ProtoEnum(Name = @"PVE_DRAWBOX_RESULT", Value = 836)]
			PVE_DRAWBOX_RESULT = 836,
					
			/// <summary>
			/// The first four of these, 840 to 843, match POSITION_SYNC, ACTION, ATTACK_HIT and
			/// MONSTERCARD_ACTION at 850 to 853 with a PVE_ prefix, each exactly 10 lower.
			/// PVE_DAMAGE_FONT and PVE_MONSTER_TARGET_CHANGE have no unprefixed match.
			/// </summary>
			[ProtoEnum(Name = @"PVE_POSITION_SYNC", Value = 840)]
			PVE_POSITION_SYNC = 840,
					
			[ProtoEnum(Name = @"PVE_ACTION", Value = 841)]
			PVE_ACTION = 841,
					
			[ProtoEnum(Name = @"PVE_ATTACK_HIT", Value = 842)]
			PVE_ATTACK_HIT = 842,
					
			[ProtoEnum(Name = @"PVE_MONSTERCARD_ACTION", Value = 843)]
			PVE_MONSTERCARD_ACTION = 843,
					
			[ProtoEnum(Name = @"PVE_DAMAGE_FONT", Value = 844)]
			PVE_DAMAGE_FONT = 844,
					
			[ProtoEnum(Name = @"PVE_MONSTER_TARGET_CHANGE", Value = 845)]
			PVE_MONSTER_TARGET_CHANGE = 845,
					
			/// <summary>
			/// ACCOUNT_CHECK 846 and ACCOUNT_NEW_CHECK 847 come just before ACCOUNT_CHECK_RESULT
			/// 848. This parallels USER_CHECK 3 and USER_NEW_CHECK 17 with USER_CHECK_RESULT 4.
			/// </summary>
			[ProtoEnum(Name = @"ACCOUNT_CHECK", Value = 846)]
			ACCOUNT_CHECK = 846,
					
			[ProtoEnum(Name = @"ACCOUNT_NEW_CHECK", Value = 847)]
			ACCOUNT_NEW_CHECK = 847,
					
			[ProtoEnum(Name = @"ACCOUNT_CHECK_RESULT", Value = 848)]
			ACCOUNT_CHECK_RESULT = 848,
					
			[ProtoEnum(Name = @"POSITION_SYNC", Value = 850)]
			POSITION_SYNC = 850,
					
			[ProtoEnum(Name = @"ACTION", Value = 851)]
			ACTION = 851,
					
			[ProtoEnum(Name = @"ATTACK_HIT", Value = 852)]
			ATTACK_HIT = 852,
					
			[ProtoEnum(Name = @"MONSTERCARD_ACTION", Value = 853)]
			MONSTERCARD_ACTION = 853,
					
			/// <summary>
			/// SERVER_LIST, SERVER_SELECT and DAILY_POINT use the consecutive pairs from 860 to
			/// 865. COUPON_REGISTER 866 has no result member.
			/// </summary>
			[ProtoEnum(Name = @"SERVER_LIST", Value = 860)]
			SERVER_LIST = 860,
					
			[ProtoEnum(Name = @"SERVER_LIST_RESULT", Value = 861)]
			SERVER_LIST_RESULT = 861,
					
			[ProtoEnum(Name = @"SERVER_SELECT", Value = 862)]
			SERVER_SELECT = 862,
					
			[ProtoEnum(Name = @"SERVER_SELECT_RESULT", Value = 863)]
			SERVER_SELECT_RESULT = 863,
					
			[ProtoEnum(Name = @"DAILY_POINT", Value = 864)]
			DAILY_POINT = 864,
					
			[ProtoEnum(Name = @"DAILY_POINT_RESULT", Value = 865)]
			DAILY_POINT_RESULT = 865,
					
			[ProtoEnum(Name = @"COUPON_REGISTER", Value = 866)]
			COUPON_REGISTER = 866,
					
			/// <summary>
			/// The chat codes 900 to 902 are separate from CHAT 5 and CHAT_CHANNEL 159.
			/// CHARACTER_EXIT 939 and SERVER_NUMBER 940 follow after a gap.
			/// </summary>
			[ProtoEnum(Name = @"NOTICE_CHAT", Value = 900)]
			NOTICE_CHAT = 900,
					
			[ProtoEnum(Name = @"SYSTEM_CHAT", Value = 901)]
			SYSTEM_CHAT = 901,
					
			[ProtoEnum(Name = @"PUBLIC_CHAT", Value = 902)]
			PUBLIC_CHAT = 902,
					
			[ProtoEnum(Name = @"CHARACTER_EXIT", Value = 939)]
			CHARACTER_EXIT = 939,
					
			[ProtoEnum(Name = @"SERVER_NUMBER", Value = 940)]
			SERVER_NUMBER = 940,
					
			[ProtoEnum(Name = @"PVE_GAMESET_UPDATE", Value = 947)]
			PVE_GAMESET_UPDATE = 947,
					
			[ProtoEnum(Name = @"CHAT_SERVER_CONNECT", Value = 948)]
			CHAT_SERVER_CONNECT = 948,
					
			[ProtoEnum(Name = @"CHAT_SERVER_CONNECT_RESULT", Value = 949)]
			CHAT_SERVER_CONNECT_RESULT = 949,
					
			/// <summary>
			/// The codes from 950 to 957 have no request counterparts. The exception is
			/// RANKING_UPDATE 952, whose RANKING_UPDATE_RESULT is 958 rather than 953, because 953
			/// is CASH_UPDATE.
			/// </summary>
			[ProtoEnum(Name = @"SERVER_STATUS", Value = 950)]
			SERVER_STATUS = 950,
					
			[ProtoEnum(Name = @"SOUL_UPDATE", Value = 951)]
			SOUL_UPDATE = 951,
					
			[ProtoEnum(Name = @"RANKING_UPDATE", Value = 952)]
			RANKING_UPDATE = 952,
					
			[ProtoEnum(Name = @"CASH_UPDATE", Value = 953)]
			CASH_UPDATE = 953,
					
			[ProtoEnum(Name = @"ITEM_UPDATE", Value = 954)]
			ITEM_UPDATE = 954,
					
			[ProtoEnum(Name = @"GOLD_UPDATE", Value = 955)]
			GOLD_UPDATE = 955,
					
			[ProtoEnum(Name = @"FRIENDSHIP_UPDATE", Value = 956)]
			FRIENDSHIP_UPDATE = 956,
					
			[ProtoEnum(Name = @"VIP_WAREHOUSE_EXPANSION", Value = 957)]
			VIP_WAREHOUSE_EXPANSION = 957,
					
			/// <summary>
			/// SERVER_ERROR_RESULT 990 is declared before RANKING_UPDATE_RESULT 958. Declaration
			/// order has no effect on the values written.
			/// </summary>
			[ProtoEnum(Name = @"SERVER_ERROR_RESULT", Value = 990)]
			SERVER_ERROR_RESULT = 990,
					
			[ProtoEnum(Name = @"RANKING_UPDATE_RESULT", Value = 958)]
			RANKING_UPDATE_RESULT = 958,
					
			/// <summary>
			/// SERVER_SETTING 998 and PING 999 are the two highest codes.
			/// </summary>
			[ProtoEnum(Name = @"SERVER_SETTING", Value = 998)]
			SERVER_SETTING = 998,
					
			/// <summary>
			/// PING is the last member and has no trailing comma, so a member added after it needs
			/// a comma here. Any new member also needs a value that no existing member already
			/// uses.
			/// </summary>
			[ProtoEnum(Name = @"PING", Value = 999)]
			PING = 999
					}
			
	}
	
}
