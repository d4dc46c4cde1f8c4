/*
 * OneMessage carries every client-server message as one protobuf-net contract: a header of type,
 * result and count, then one optional member per payload kind, each a nested message. The sender
 * sets type and fills the matching payload member. The receiver picks a handler by type and reads
 * that member; UI_PvpLobby, for example, reads pvpInfoResult and pvpMatchingResult this way. Every
 * property is a plain accessor over its backing field, so any payload absent from the bytes stays
 * null after reading. Field numbers alone decide the wire layout, and the Name strings never
 * appear in the binary encoding.
 */
namespace com.zalronix.p2
{
	public partial class OneMessage : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Fields 1 to 3 are the header of every message. Each payload member's field number is 1000
		/// plus the Type code of the message that carries it (STAGE_SELECT 18 gives stageSelect
		/// 1018); a member shared by several Types takes the first one's code. A new member follows the
		/// same rule, so two members never share a number.
		/// </summary>
		private Type _type;
		/// <summary>
		/// Marked required, so protobuf-net writes it even when it holds the enum's default value.
		/// Handlers are registered per Type value, as NetworkScript.RegisterCallMethod is used in
		/// UI_PvpLobby. Its key is field 1 with wire type 0, the single byte 8.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Type type
		{
			get { return _type; }
			set { _type = value; }
		}

		private ResultCode _result;
		/// <summary>
		/// If a message leaves this out, it reads as default(ResultCode). The lobby handlers
		/// compare it with RESULT_SUCCESS using Equals before touching any payload.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public ResultCode result
		{
			get { return _result; }
			set { _result = value; }
		}

		private int _count;
		/// <summary>
		/// TwosComplement is the plain protobuf varint, so a negative count always takes ten bytes,
		/// while 0 to 127 take one.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int count
		{
			get { return _count; }
			set { _count = value; }
		}

		private VersionCheck _versionCheck;
		/// <summary>
		/// Nested payloads use DataFormat.Default, which protobuf-net writes as a length-prefixed
		/// embedded message (wire type 2). The key here is (1001 &lt;&lt; 3) | 2 = 8010, and that
		/// fits in two varint bytes. Every number up to 2047 gives a key of at most 16383, so each
		/// payload key in this class is two bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1001, IsRequired = false, Name = @"versionCheck", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public VersionCheck versionCheck
		{
			get { return _versionCheck; }
			set { _versionCheck = value; }
		}

		private VersionCheckResult _versionCheckResult;
		/// <summary>
		/// Here the reply sits right after its request, 1002 after 1001, which under the numbering
		/// rule means Type codes 1 and 2.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1002, IsRequired = false, Name = @"versionCheckResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public VersionCheckResult versionCheckResult
		{
			get { return _versionCheckResult; }
			set { _versionCheckResult = value; }
		}

		private UserCheck _userCheck;
		/// <summary>
		/// userCheck and userCheckResult are also consecutive, 1003 and 1004, like the version
		/// check pair.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1003, IsRequired = false, Name = @"userCheck", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public UserCheck userCheck
		{
			get { return _userCheck; }
			set { _userCheck = value; }
		}

		private UserCheckResult _userCheckResult;
		[global::ProtoBuf.ProtoMember(1004, IsRequired = false, Name = @"userCheckResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public UserCheckResult userCheckResult
		{
			get { return _userCheckResult; }
			set { _userCheckResult = value; }
		}

		private Chat _chat;
		/// <summary>
		/// General chat has its own number; noticeChat, systemChat and publicChat use 1900 to 1902,
		/// so each kind of chat is read from a different member.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1005, IsRequired = false, Name = @"chat", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Chat chat
		{
			get { return _chat; }
			set { _chat = value; }
		}

		private SoulShopBuy _soulShopBuy;
		/// <summary>
		/// From here to vipGiftboxReceive, a reply sits 50 above its request: soulShopBuy is 1013
		/// and soulShopBuyResult is 1063.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1013, IsRequired = false, Name = @"soulShopBuy", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public SoulShopBuy soulShopBuy
		{
			get { return _soulShopBuy; }
			set { _soulShopBuy = value; }
		}

		private SoulShopRefresh _soulShopRefresh;
		/// <summary>
		/// Pairs with soulShopRefreshResult at 1064, 50 higher.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1014, IsRequired = false, Name = @"soulShopRefresh", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public SoulShopRefresh soulShopRefresh
		{
			get { return _soulShopRefresh; }
			set { _soulShopRefresh = value; }
		}

		private MailList _mailList;
		/// <summary>
		/// Pairs with mailListResult at 1065.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1015, IsRequired = false, Name = @"mailList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public MailList mailList
		{
			get { return _mailList; }
			set { _mailList = value; }
		}

		private CosView _cosView;
		/// <summary>
		/// Request-only cosView payload. The costume bits that UI_PvpLobby decodes come from the
		/// cosnView field inside pvpMatchingResult, not from this member.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1016, IsRequired = false, Name = @"cosView", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public CosView cosView
		{
			get { return _cosView; }
			set { _cosView = value; }
		}

		private StageSelect _stageSelect;
		/// <summary>
		/// Its reply is stageSelectResult at 1068.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1018, IsRequired = false, Name = @"stageSelect", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public StageSelect stageSelect
		{
			get { return _stageSelect; }
			set { _stageSelect = value; }
		}

		private StageSelect _stageReset;
		/// <summary>
		/// Uses the same StageSelect type as stageSelect, so the two bodies look identical; only
		/// the member, 1018 or 1019, tells a select from a reset.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1019, IsRequired = false, Name = @"stageReset", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public StageSelect stageReset
		{
			get { return _stageReset; }
			set { _stageReset = value; }
		}

		private CharacterCreate _characterCreate;
		[global::ProtoBuf.ProtoMember(1020, IsRequired = false, Name = @"characterCreate", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public CharacterCreate characterCreate
		{
			get { return _characterCreate; }
			set { _characterCreate = value; }
		}

		private CharacterSelect _characterSelect;
		/// <summary>
		/// characterSelect at 1021 and characterDelete at 1022 pair with 1071 and 1072 in the
		/// result block.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1021, IsRequired = false, Name = @"characterSelect", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public CharacterSelect characterSelect
		{
			get { return _characterSelect; }
			set { _characterSelect = value; }
		}

		private CharacterDelete _characterDelete;
		[global::ProtoBuf.ProtoMember(1022, IsRequired = false, Name = @"characterDelete", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public CharacterDelete characterDelete
		{
			get { return _characterDelete; }
			set { _characterDelete = value; }
		}

		private MonsterCardEquip _monsterCardEquip;
		/// <summary>
		/// Pairs with monsterCardEquip... no: monsterCardEquip has its own MonsterCardEquip body,
		/// while unequip below carries only an id.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1023, IsRequired = false, Name = @"monsterCardEquip", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public MonsterCardEquip monsterCardEquip
		{
			get { return _monsterCardEquip; }
			set { _monsterCardEquip = value; }
		}

		private UUID _monsterCardUnequip;
		/// <summary>
		/// Bare UUID body. Several members share UUID: monsterCardSell, itemUpgrade, friendRequest,
		/// friendAccept, friendDelete, monsterCardRatingup, friendSendPoint, friendRequestDelete
		/// and heroInfo. The member number, not the body type, tells which action the id is for.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1024, IsRequired = false, Name = @"monsterCardUnequip", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public UUID monsterCardUnequip
		{
			get { return _monsterCardUnequip; }
			set { _monsterCardUnequip = value; }
		}

		private MonsterCardLevelup _monsterCardLevelup;
		[global::ProtoBuf.ProtoMember(1025, IsRequired = false, Name = @"monsterCardLevelup", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public MonsterCardLevelup monsterCardLevelup
		{
			get { return _monsterCardLevelup; }
			set { _monsterCardLevelup = value; }
		}

		private MonsterCardUpgrade _monsterCardUpgrade;
		/// <summary>
		/// monsterCardUpgrade at 1026 pairs with monsterCardUpgradeResult at 1076, and
		/// monsterCardSell at 1027 with 1077.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1026, IsRequired = false, Name = @"monsterCardUpgrade", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public MonsterCardUpgrade monsterCardUpgrade
		{
			get { return _monsterCardUpgrade; }
			set { _monsterCardUpgrade = value; }
		}

		private UUID _monsterCardSell;
		[global::ProtoBuf.ProtoMember(1027, IsRequired = false, Name = @"monsterCardSell", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public UUID monsterCardSell
		{
			get { return _monsterCardSell; }
			set { _monsterCardSell = value; }
		}

		private ItemEquip _itemEquip;
		[global::ProtoBuf.ProtoMember(1028, IsRequired = false, Name = @"itemEquip", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public ItemEquip itemEquip
		{
			get { return _itemEquip; }
			set { _itemEquip = value; }
		}

		private UUID _itemUpgrade;
		/// <summary>
		/// Request body is just the item's UUID; the reply is itemUpgradeResult at 1080.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1030, IsRequired = false, Name = @"itemUpgrade", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public UUID itemUpgrade
		{
			get { return _itemUpgrade; }
			set { _itemUpgrade = value; }
		}

		private ItemLevelup _itemLevelup;
		[global::ProtoBuf.ProtoMember(1031, IsRequired = false, Name = @"itemLevelup", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public ItemLevelup itemLevelup
		{
			get { return _itemLevelup; }
			set { _itemLevelup = value; }
		}

		private ItemSell _itemSell;
		/// <summary>
		/// itemSell at 1032 pairs with itemSellResult at 1082.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1032, IsRequired = false, Name = @"itemSell", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public ItemSell itemSell
		{
			get { return _itemSell; }
			set { _itemSell = value; }
		}

		private ItemMove _itemMove;
		[global::ProtoBuf.ProtoMember(1034, IsRequired = false, Name = @"itemMove", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public ItemMove itemMove
		{
			get { return _itemMove; }
			set { _itemMove = value; }
		}

		private SkillLevelup _skillLevelup;
		[global::ProtoBuf.ProtoMember(1035, IsRequired = false, Name = @"skillLevelup", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public SkillLevelup skillLevelup
		{
			get { return _skillLevelup; }
			set { _skillLevelup = value; }
		}

		private RuneEquip _runeEquip;
		/// <summary>
		/// runeEquip at 1036 pairs with runeEquipResult at 1086.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1036, IsRequired = false, Name = @"runeEquip", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public RuneEquip runeEquip
		{
			get { return _runeEquip; }
			set { _runeEquip = value; }
		}

		private UUID _friendRequest;
		/// <summary>
		/// friendRequest and friendAccept are consecutive UUID members, 1037 and 1038, each
		/// carrying only the other player's id.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1037, IsRequired = false, Name = @"friendRequest", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public UUID friendRequest
		{
			get { return _friendRequest; }
			set { _friendRequest = value; }
		}

		private UUID _friendAccept;
		[global::ProtoBuf.ProtoMember(1038, IsRequired = false, Name = @"friendAccept", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public UUID friendAccept
		{
			get { return _friendAccept; }
			set { _friendAccept = value; }
		}

		private StageStart _stageStart;
		/// <summary>
		/// stageStart is 1040, and stageClear and stageGiveup are 1041 and 1042; the last two pair
		/// with 1091 and 1092.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1040, IsRequired = false, Name = @"stageStart", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public StageStart stageStart
		{
			get { return _stageStart; }
			set { _stageStart = value; }
		}

		private StageClear _stageClear;
		[global::ProtoBuf.ProtoMember(1041, IsRequired = false, Name = @"stageClear", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public StageClear stageClear
		{
			get { return _stageClear; }
			set { _stageClear = value; }
		}

		private StageGiveup _stageGiveup;
		[global::ProtoBuf.ProtoMember(1042, IsRequired = false, Name = @"stageGiveup", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public StageGiveup stageGiveup
		{
			get { return _stageGiveup; }
			set { _stageGiveup = value; }
		}

		private ChannelJoin _channelJoin;
		/// <summary>
		/// Pairs with channelJoinResult at 1093. chatChannel at 1159 reuses the ChannelJoin body
		/// under a different number, so a handler must read the member that matches the message
		/// type.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1043, IsRequired = false, Name = @"channelJoin", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public ChannelJoin channelJoin
		{
			get { return _channelJoin; }
			set { _channelJoin = value; }
		}

		private DrawingBox _drawingBox;
		[global::ProtoBuf.ProtoMember(1047, IsRequired = false, Name = @"drawingBox", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public DrawingBox drawingBox
		{
			get { return _drawingBox; }
			set { _drawingBox = value; }
		}

		private ShopBuy _shopBuy;
		/// <summary>
		/// shopBuy at 1048 pairs with shopBuyResult at 1098, and mailRead at 1050 with 1100.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1048, IsRequired = false, Name = @"shopBuy", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public ShopBuy shopBuy
		{
			get { return _shopBuy; }
			set { _shopBuy = value; }
		}

		private MailRead _mailRead;
		[global::ProtoBuf.ProtoMember(1050, IsRequired = false, Name = @"mailRead", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public MailRead mailRead
		{
			get { return _mailRead; }
			set { _mailRead = value; }
		}

		private UUID _friendDelete;
		/// <summary>
		/// friendDelete is another UUID-only member, read from 1054 rather than from the
		/// friendRequest or friendAccept numbers.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1054, IsRequired = false, Name = @"friendDelete", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public UUID friendDelete
		{
			get { return _friendDelete; }
			set { _friendDelete = value; }
		}

		private FriendRecommendList _friendRecommendList;
		/// <summary>
		/// friendRecommendList at 1055 pairs with friendRecommendListResult at 1105.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1055, IsRequired = false, Name = @"friendRecommendList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public FriendRecommendList friendRecommendList
		{
			get { return _friendRecommendList; }
			set { _friendRecommendList = value; }
		}

		private AchieveUpdate _achieveUpdate;
		/// <summary>
		/// achieveUpdate at 1056 and achieveCompensation at 1057 pair with 1106 and 1107.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1056, IsRequired = false, Name = @"achieveUpdate", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public AchieveUpdate achieveUpdate
		{
			get { return _achieveUpdate; }
			set { _achieveUpdate = value; }
		}

		private AchieveCompensation _achieveCompensation;
		[global::ProtoBuf.ProtoMember(1057, IsRequired = false, Name = @"achieveCompensation", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public AchieveCompensation achieveCompensation
		{
			get { return _achieveCompensation; }
			set { _achieveCompensation = value; }
		}

		private PvbStart _pvbStart;
		[global::ProtoBuf.ProtoMember(1058, IsRequired = false, Name = @"pvbStart", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PvbStart pvbStart
		{
			get { return _pvbStart; }
			set { _pvbStart = value; }
		}

		private PvbClear _pvbClear;
		/// <summary>
		/// pvbClear at 1059 pairs with pvbClearResult at 1109; pvbStart at 1058 is a separate
		/// member.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1059, IsRequired = false, Name = @"pvbClear", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PvbClear pvbClear
		{
			get { return _pvbClear; }
			set { _pvbClear = value; }
		}

		private CharacterListResult _characterListResult;
		/// <summary>
		/// A reply-only member: this class has no body type for a matching request.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1061, IsRequired = false, Name = @"characterListResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public CharacterListResult characterListResult
		{
			get { return _characterListResult; }
			set { _characterListResult = value; }
		}

		private SoulShopBuyResult _soulShopBuyResult;
		[global::ProtoBuf.ProtoMember(1063, IsRequired = false, Name = @"soulShopBuyResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public SoulShopBuyResult soulShopBuyResult
		{
			get { return _soulShopBuyResult; }
			set { _soulShopBuyResult = value; }
		}

		private SoulShopRefreshResult _soulShopRefreshResult;
		[global::ProtoBuf.ProtoMember(1064, IsRequired = false, Name = @"soulShopRefreshResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public SoulShopRefreshResult soulShopRefreshResult
		{
			get { return _soulShopRefreshResult; }
			set { _soulShopRefreshResult = value; }
		}

		private MailListResult _mailListResult;
		[global::ProtoBuf.ProtoMember(1065, IsRequired = false, Name = @"mailListResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public MailListResult mailListResult
		{
			get { return _mailListResult; }
			set { _mailListResult = value; }
		}

		private AttendanceResult _attendanceResult;
		[global::ProtoBuf.ProtoMember(1067, IsRequired = false, Name = @"attendanceResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public AttendanceResult attendanceResult
		{
			get { return _attendanceResult; }
			set { _attendanceResult = value; }
		}

		private StageSelectResult _stageSelectResult;
		/// <summary>
		/// Reply to stageSelect, 1068 - 50 = 1018.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1068, IsRequired = false, Name = @"stageSelectResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public StageSelectResult stageSelectResult
		{
			get { return _stageSelectResult; }
			set { _stageSelectResult = value; }
		}

		private CharacterSelectResult _characterSelectResult;
		[global::ProtoBuf.ProtoMember(1071, IsRequired = false, Name = @"characterSelectResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public CharacterSelectResult characterSelectResult
		{
			get { return _characterSelectResult; }
			set { _characterSelectResult = value; }
		}

		private CharacterDeleteResult _characterDeleteResult;
		[global::ProtoBuf.ProtoMember(1072, IsRequired = false, Name = @"characterDeleteResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public CharacterDeleteResult characterDeleteResult
		{
			get { return _characterDeleteResult; }
			set { _characterDeleteResult = value; }
		}

		private MonsterCardUpgradeResult _monsterCardUpgradeResult;
		[global::ProtoBuf.ProtoMember(1076, IsRequired = false, Name = @"monsterCardUpgradeResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public MonsterCardUpgradeResult monsterCardUpgradeResult
		{
			get { return _monsterCardUpgradeResult; }
			set { _monsterCardUpgradeResult = value; }
		}

		private MonsterCardSellResult _monsterCardSellResult;
		[global::ProtoBuf.ProtoMember(1077, IsRequired = false, Name = @"monsterCardSellResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public MonsterCardSellResult monsterCardSellResult
		{
			get { return _monsterCardSellResult; }
			set { _monsterCardSellResult = value; }
		}

		private ItemUpgradeResult _itemUpgradeResult;
		[global::ProtoBuf.ProtoMember(1080, IsRequired = false, Name = @"itemUpgradeResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public ItemUpgradeResult itemUpgradeResult
		{
			get { return _itemUpgradeResult; }
			set { _itemUpgradeResult = value; }
		}

		private ItemSellResult _itemSellResult;
		[global::ProtoBuf.ProtoMember(1082, IsRequired = false, Name = @"itemSellResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public ItemSellResult itemSellResult
		{
			get { return _itemSellResult; }
			set { _itemSellResult = value; }
		}

		private RuneEquipResult _runeEquipResult;
		[global::ProtoBuf.ProtoMember(1086, IsRequired = false, Name = @"runeEquipResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public RuneEquipResult runeEquipResult
		{
			get { return _runeEquipResult; }
			set { _runeEquipResult = value; }
		}

		private StageClearResult _stageClearResult;
		[global::ProtoBuf.ProtoMember(1091, IsRequired = false, Name = @"stageClearResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public StageClearResult stageClearResult
		{
			get { return _stageClearResult; }
			set { _stageClearResult = value; }
		}

		private StageGiveupResult _stageGiveupResult;
		[global::ProtoBuf.ProtoMember(1092, IsRequired = false, Name = @"stageGiveupResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public StageGiveupResult stageGiveupResult
		{
			get { return _stageGiveupResult; }
			set { _stageGiveupResult = value; }
		}

		private ChannelJoinResult _channelJoinResult;
		[global::ProtoBuf.ProtoMember(1093, IsRequired = false, Name = @"channelJoinResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public ChannelJoinResult channelJoinResult
		{
			get { return _channelJoinResult; }
			set { _channelJoinResult = value; }
		}

		private SkillResetResult _skillResetResult;
		[global::ProtoBuf.ProtoMember(1095, IsRequired = false, Name = @"skillResetResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public SkillResetResult skillResetResult
		{
			get { return _skillResetResult; }
			set { _skillResetResult = value; }
		}

		private ShopBuyResult _shopBuyResult;
		[global::ProtoBuf.ProtoMember(1098, IsRequired = false, Name = @"shopBuyResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public ShopBuyResult shopBuyResult
		{
			get { return _shopBuyResult; }
			set { _shopBuyResult = value; }
		}

		private MailReadResult _mailReadResult;
		[global::ProtoBuf.ProtoMember(1100, IsRequired = false, Name = @"mailReadResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public MailReadResult mailReadResult
		{
			get { return _mailReadResult; }
			set { _mailReadResult = value; }
		}

		private MailReadAllResult _mailReadAllResult;
		[global::ProtoBuf.ProtoMember(1101, IsRequired = false, Name = @"mailReadAllResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public MailReadAllResult mailReadAllResult
		{
			get { return _mailReadAllResult; }
			set { _mailReadAllResult = value; }
		}

		private FriendListResult _friendListResult;
		/// <summary>
		/// UI_PvpLobby reads this on FRIEND_LIST_RESULT. It walks list and copies each Friend's
		/// uids, job, level, name, id, time, point flag and both scores into a FriendInfo. Under
		/// the numbering rule, the Type code is 102.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1102, IsRequired = false, Name = @"friendListResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public FriendListResult friendListResult
		{
			get { return _friendListResult; }
			set { _friendListResult = value; }
		}

		private FriendRequestListResult _friendRequestListResult;
		[global::ProtoBuf.ProtoMember(1103, IsRequired = false, Name = @"friendRequestListResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public FriendRequestListResult friendRequestListResult
		{
			get { return _friendRequestListResult; }
			set { _friendRequestListResult = value; }
		}

		private FriendRecommendListResult _friendRecommendListResult;
		[global::ProtoBuf.ProtoMember(1105, IsRequired = false, Name = @"friendRecommendListResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public FriendRecommendListResult friendRecommendListResult
		{
			get { return _friendRecommendListResult; }
			set { _friendRecommendListResult = value; }
		}

		private AchieveUpdateResult _achieveUpdateResult;
		[global::ProtoBuf.ProtoMember(1106, IsRequired = false, Name = @"achieveUpdateResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public AchieveUpdateResult achieveUpdateResult
		{
			get { return _achieveUpdateResult; }
			set { _achieveUpdateResult = value; }
		}

		private AchieveCompensationResult _achieveCompensationResult;
		[global::ProtoBuf.ProtoMember(1107, IsRequired = false, Name = @"achieveCompensationResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public AchieveCompensationResult achieveCompensationResult
		{
			get { return _achieveCompensationResult; }
			set { _achieveCompensationResult = value; }
		}

		private PvbClearResult _pvbClearResult;
		[global::ProtoBuf.ProtoMember(1109, IsRequired = false, Name = @"pvbClearResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PvbClearResult pvbClearResult
		{
			get { return _pvbClearResult; }
			set { _pvbClearResult = value; }
		}

		private PvbInfoResult _pvbInfoResult;
		/// <summary>
		/// pvbInfoResult at 1110 and pvbRankingResult at 1170 are separate reply members with
		/// separate bodies.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1110, IsRequired = false, Name = @"pvbInfoResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PvbInfoResult pvbInfoResult
		{
			get { return _pvbInfoResult; }
			set { _pvbInfoResult = value; }
		}

		private TutorialUpdate _tutorialUpdate;
		/// <summary>
		/// tutorialUpdate is a standalone member at 1121.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1121, IsRequired = false, Name = @"tutorialUpdate", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public TutorialUpdate tutorialUpdate
		{
			get { return _tutorialUpdate; }
			set { _tutorialUpdate = value; }
		}

		private MonsterCardCreate _monsterCardCreate;
		/// <summary>
		/// Pairs with monsterCardCreateResult at 1172, again 50 higher.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1122, IsRequired = false, Name = @"monsterCardCreate", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public MonsterCardCreate monsterCardCreate
		{
			get { return _monsterCardCreate; }
			set { _monsterCardCreate = value; }
		}

		private UUID _monsterCardRatingup;
		/// <summary>
		/// monsterCardRatingup, friendSendPoint and friendRequestDelete, at 1123, 1129 and 1130,
		/// are more UUID-only members.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1123, IsRequired = false, Name = @"monsterCardRatingup", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public UUID monsterCardRatingup
		{
			get { return _monsterCardRatingup; }
			set { _monsterCardRatingup = value; }
		}

		private UUID _friendSendPoint;
		[global::ProtoBuf.ProtoMember(1129, IsRequired = false, Name = @"friendSendPoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public UUID friendSendPoint
		{
			get { return _friendSendPoint; }
			set { _friendSendPoint = value; }
		}

		private UUID _friendRequestDelete;
		[global::ProtoBuf.ProtoMember(1130, IsRequired = false, Name = @"friendRequestDelete", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public UUID friendRequestDelete
		{
			get { return _friendRequestDelete; }
			set { _friendRequestDelete = value; }
		}

		private MineBuild _mineBuild;
		/// <summary>
		/// mineBuild, mineMonster and mineCompensation, at 1135 to 1137, pair with 1185 to 1187.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1135, IsRequired = false, Name = @"mineBuild", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public MineBuild mineBuild
		{
			get { return _mineBuild; }
			set { _mineBuild = value; }
		}

		private MineMonster _mineMonster;
		[global::ProtoBuf.ProtoMember(1136, IsRequired = false, Name = @"mineMonster", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public MineMonster mineMonster
		{
			get { return _mineMonster; }
			set { _mineMonster = value; }
		}

		private MineCompensation _mineCompensation;
		[global::ProtoBuf.ProtoMember(1137, IsRequired = false, Name = @"mineCompensation", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public MineCompensation mineCompensation
		{
			get { return _mineCompensation; }
			set { _mineCompensation = value; }
		}

		private VipGiftboxReceive _vipGiftboxReceive;
		/// <summary>
		/// vipGiftboxReceive at 1138 pairs with 1188, the last pair spaced by 50.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1138, IsRequired = false, Name = @"vipGiftboxReceive", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public VipGiftboxReceive vipGiftboxReceive
		{
			get { return _vipGiftboxReceive; }
			set { _vipGiftboxReceive = value; }
		}

		private ChannelJoin _chatChannel;
		/// <summary>
		/// Same ChannelJoin body as channelJoin at 1043; only the field number tells a chat channel
		/// join from a game channel join.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1159, IsRequired = false, Name = @"chatChannel", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public ChannelJoin chatChannel
		{
			get { return _chatChannel; }
			set { _chatChannel = value; }
		}

		private PvbRankingResult _pvbRankingResult;
		[global::ProtoBuf.ProtoMember(1170, IsRequired = false, Name = @"pvbRankingResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PvbRankingResult pvbRankingResult
		{
			get { return _pvbRankingResult; }
			set { _pvbRankingResult = value; }
		}

		private MonsterCardCreateResult _monsterCardCreateResult;
		[global::ProtoBuf.ProtoMember(1172, IsRequired = false, Name = @"monsterCardCreateResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public MonsterCardCreateResult monsterCardCreateResult
		{
			get { return _monsterCardCreateResult; }
			set { _monsterCardCreateResult = value; }
		}

		private MineBuildResult _mineBuildResult;
		[global::ProtoBuf.ProtoMember(1185, IsRequired = false, Name = @"mineBuildResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public MineBuildResult mineBuildResult
		{
			get { return _mineBuildResult; }
			set { _mineBuildResult = value; }
		}

		private MineMonsterResult _mineMonsterResult;
		[global::ProtoBuf.ProtoMember(1186, IsRequired = false, Name = @"mineMonsterResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public MineMonsterResult mineMonsterResult
		{
			get { return _mineMonsterResult; }
			set { _mineMonsterResult = value; }
		}

		private MineCompensationResult _mineCompensationResult;
		[global::ProtoBuf.ProtoMember(1187, IsRequired = false, Name = @"mineCompensationResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public MineCompensationResult mineCompensationResult
		{
			get { return _mineCompensationResult; }
			set { _mineCompensationResult = value; }
		}

		private VipGiftboxReceiveResult _vipGiftboxReceiveResult;
		[global::ProtoBuf.ProtoMember(1188, IsRequired = false, Name = @"vipGiftboxReceiveResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public VipGiftboxReceiveResult vipGiftboxReceiveResult
		{
			get { return _vipGiftboxReceiveResult; }
			set { _vipGiftboxReceiveResult = value; }
		}

		private PayloadRequestResult _payloadRequestResult;
		/// <summary>
		/// From here on a reply sits right after its request: paymentsRequest and its result are
		/// 1204 and 1205, heroInfo is 1206 and 1207, starBoxBuy is 1210 and 1211.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1201, IsRequired = false, Name = @"payloadRequestResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PayloadRequestResult payloadRequestResult
		{
			get { return _payloadRequestResult; }
			set { _payloadRequestResult = value; }
		}

		private PaymentsRequest _paymentsRequest;
		[global::ProtoBuf.ProtoMember(1204, IsRequired = false, Name = @"paymentsRequest", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PaymentsRequest paymentsRequest
		{
			get { return _paymentsRequest; }
			set { _paymentsRequest = value; }
		}

		private PaymentsRequestResult _paymentsRequestResult;
		[global::ProtoBuf.ProtoMember(1205, IsRequired = false, Name = @"paymentsRequestResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PaymentsRequestResult paymentsRequestResult
		{
			get { return _paymentsRequestResult; }
			set { _paymentsRequestResult = value; }
		}

		private UUID _heroInfo;
		/// <summary>
		/// The hero lookup sends only a UUID; the details come back in heroInfoResult.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1206, IsRequired = false, Name = @"heroInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public UUID heroInfo
		{
			get { return _heroInfo; }
			set { _heroInfo = value; }
		}

		private HeroInfoResult _heroInfoResult;
		[global::ProtoBuf.ProtoMember(1207, IsRequired = false, Name = @"heroInfoResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public HeroInfoResult heroInfoResult
		{
			get { return _heroInfoResult; }
			set { _heroInfoResult = value; }
		}

		private StarBoxBuy _starBoxBuy;
		[global::ProtoBuf.ProtoMember(1210, IsRequired = false, Name = @"starBoxBuy", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public StarBoxBuy starBoxBuy
		{
			get { return _starBoxBuy; }
			set { _starBoxBuy = value; }
		}

		private StarBoxBuyResult _starBoxBuyResult;
		[global::ProtoBuf.ProtoMember(1211, IsRequired = false, Name = @"starBoxBuyResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public StarBoxBuyResult starBoxBuyResult
		{
			get { return _starBoxBuyResult; }
			set { _starBoxBuyResult = value; }
		}

		private PvpMatchingResult _pvpMatchingResult;
		/// <summary>
		/// UI_PvpLobby reads left, job, lv, uid1, uid2, name, cosnView, isBot, ranking, score and
		/// the item, skill and monsterCard lists from it to build the opponent. Under the numbering
		/// rule its Type code is 801.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1801, IsRequired = false, Name = @"pvpMatchingResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PvpMatchingResult pvpMatchingResult
		{
			get { return _pvpMatchingResult; }
			set { _pvpMatchingResult = value; }
		}

		private PvpGiveup _pvpGiveup;
		/// <summary>
		/// pvpGiveup at 1804 and pvpGameSet at 1805 are separate members, so a give-up and a game
		/// result are read from different fields.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1804, IsRequired = false, Name = @"pvpGiveup", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PvpGiveup pvpGiveup
		{
			get { return _pvpGiveup; }
			set { _pvpGiveup = value; }
		}

		private PvpGameSet _pvpGameSet;
		[global::ProtoBuf.ProtoMember(1805, IsRequired = false, Name = @"pvpGameSet", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PvpGameSet pvpGameSet
		{
			get { return _pvpGameSet; }
			set { _pvpGameSet = value; }
		}

		private PvpInfoResult _pvpInfoResult;
		/// <summary>
		/// UI_PvpLobby copies score, ranking, win and lose from this into CharacterStorage.Current;
		/// under the numbering rule its Type code is 807.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1807, IsRequired = false, Name = @"pvpInfoResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PvpInfoResult pvpInfoResult
		{
			get { return _pvpInfoResult; }
			set { _pvpInfoResult = value; }
		}

		private PvpTimeover _pvpTimeover;
		/// <summary>
		/// pvpTimeover at 1811 and pvpFightResult at 1814 finish the block of PvP members.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1811, IsRequired = false, Name = @"pvpTimeover", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PvpTimeover pvpTimeover
		{
			get { return _pvpTimeover; }
			set { _pvpTimeover = value; }
		}

		private PvpFightResult _pvpFightResult;
		[global::ProtoBuf.ProtoMember(1814, IsRequired = false, Name = @"pvpFightResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PvpFightResult pvpFightResult
		{
			get { return _pvpFightResult; }
			set { _pvpFightResult = value; }
		}

		private PveJoin _pveJoin;
		/// <summary>
		/// pveJoin and pveJoinResult are consecutive, 1820 and 1821.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1820, IsRequired = false, Name = @"pveJoin", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PveJoin pveJoin
		{
			get { return _pveJoin; }
			set { _pveJoin = value; }
		}

		private PveJoinResult _pveJoinResult;
		[global::ProtoBuf.ProtoMember(1821, IsRequired = false, Name = @"pveJoinResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PveJoinResult pveJoinResult
		{
			get { return _pveJoinResult; }
			set { _pveJoinResult = value; }
		}

		private PveUserInfo _pveUserInfo;
		/// <summary>
		/// pveUserInfo at 1824 stands alone, with no reply member next to it.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1824, IsRequired = false, Name = @"pveUserInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PveUserInfo pveUserInfo
		{
			get { return _pveUserInfo; }
			set { _pveUserInfo = value; }
		}

		private PveGiveUp _pveGiveUp;
		/// <summary>
		/// pveGiveUp at 1830 and pvePlayUserOut at 1831 are separate members.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1830, IsRequired = false, Name = @"pveGiveUp", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PveGiveUp pveGiveUp
		{
			get { return _pveGiveUp; }
			set { _pveGiveUp = value; }
		}

		private PvePlayUserOut _pvePlayUserOut;
		[global::ProtoBuf.ProtoMember(1831, IsRequired = false, Name = @"pvePlayUserOut", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PvePlayUserOut pvePlayUserOut
		{
			get { return _pvePlayUserOut; }
			set { _pvePlayUserOut = value; }
		}

		private PveGameSet _pveGameSet;
		[global::ProtoBuf.ProtoMember(1833, IsRequired = false, Name = @"pveGameSet", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PveGameSet pveGameSet
		{
			get { return _pveGameSet; }
			set { _pveGameSet = value; }
		}

		private PveDrawbox _pveDrawbox;
		/// <summary>
		/// pveDrawbox and pveDrawboxResult are consecutive, 1835 and 1836.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1835, IsRequired = false, Name = @"pveDrawbox", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PveDrawbox pveDrawbox
		{
			get { return _pveDrawbox; }
			set { _pveDrawbox = value; }
		}

		private PveDrawboxResult _pveDrawboxResult;
		[global::ProtoBuf.ProtoMember(1836, IsRequired = false, Name = @"pveDrawboxResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PveDrawboxResult pveDrawboxResult
		{
			get { return _pveDrawboxResult; }
			set { _pveDrawboxResult = value; }
		}

		private PvePositionSync _pvePositionSync;
		/// <summary>
		/// The in-game sync members come in two sets 10 apart: pvePositionSync, pveAction,
		/// pveAttackHit and pveMonstercardAction are 1840 to 1843. positionSync, action, attackHit
		/// and monstercardAction are 1850 to 1853.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1840, IsRequired = false, Name = @"pvePositionSync", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PvePositionSync pvePositionSync
		{
			get { return _pvePositionSync; }
			set { _pvePositionSync = value; }
		}

		private PveAction _pveAction;
		[global::ProtoBuf.ProtoMember(1841, IsRequired = false, Name = @"pveAction", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PveAction pveAction
		{
			get { return _pveAction; }
			set { _pveAction = value; }
		}

		private PveAttackHit _pveAttackHit;
		[global::ProtoBuf.ProtoMember(1842, IsRequired = false, Name = @"pveAttackHit", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PveAttackHit pveAttackHit
		{
			get { return _pveAttackHit; }
			set { _pveAttackHit = value; }
		}

		private PveMonstercardAction _pveMonstercardAction;
		[global::ProtoBuf.ProtoMember(1843, IsRequired = false, Name = @"pveMonstercardAction", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PveMonstercardAction pveMonstercardAction
		{
			get { return _pveMonstercardAction; }
			set { _pveMonstercardAction = value; }
		}

		private PveDamageFont _pveDamageFont;
		[global::ProtoBuf.ProtoMember(1844, IsRequired = false, Name = @"pveDamageFont", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PveDamageFont pveDamageFont
		{
			get { return _pveDamageFont; }
			set { _pveDamageFont = value; }
		}

		private PveMonsterTargetChange _pveMonsterTargetChange;
		/// <summary>
		/// pveMonsterTargetChange at 1845 has no matching member in the 1850 set.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1845, IsRequired = false, Name = @"pveMonsterTargetChange", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PveMonsterTargetChange pveMonsterTargetChange
		{
			get { return _pveMonsterTargetChange; }
			set { _pveMonsterTargetChange = value; }
		}

		private AccountCheck _accountCheck;
		/// <summary>
		/// Unlike its neighbours, the reply is two above the request: accountCheck is 1846 and
		/// accountCheckResult is 1848.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1846, IsRequired = false, Name = @"accountCheck", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public AccountCheck accountCheck
		{
			get { return _accountCheck; }
			set { _accountCheck = value; }
		}

		private AccountCheckResult _accountCheckResult;
		[global::ProtoBuf.ProtoMember(1848, IsRequired = false, Name = @"accountCheckResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public AccountCheckResult accountCheckResult
		{
			get { return _accountCheckResult; }
			set { _accountCheckResult = value; }
		}

		private PositionSync _positionSync;
		[global::ProtoBuf.ProtoMember(1850, IsRequired = false, Name = @"positionSync", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PositionSync positionSync
		{
			get { return _positionSync; }
			set { _positionSync = value; }
		}

		private Action _action;
		/// <summary>
		/// Within this namespace the simple name Action means this message type, so a delegate here
		/// has to be written System.Action.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1851, IsRequired = false, Name = @"action", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Action action
		{
			get { return _action; }
			set { _action = value; }
		}

		private AttackHit _attackHit;
		[global::ProtoBuf.ProtoMember(1852, IsRequired = false, Name = @"attackHit", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public AttackHit attackHit
		{
			get { return _attackHit; }
			set { _attackHit = value; }
		}

		private MonstercardAction _monstercardAction;
		[global::ProtoBuf.ProtoMember(1853, IsRequired = false, Name = @"monstercardAction", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public MonstercardAction monstercardAction
		{
			get { return _monstercardAction; }
			set { _monstercardAction = value; }
		}

		private ServerListResult _serverListResult;
		/// <summary>
		/// serverListResult is 1861, and serverSelect and serverSelectResult are the consecutive
		/// pair 1862 and 1863.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1861, IsRequired = false, Name = @"serverListResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public ServerListResult serverListResult
		{
			get { return _serverListResult; }
			set { _serverListResult = value; }
		}

		private ServerSelect _serverSelect;
		[global::ProtoBuf.ProtoMember(1862, IsRequired = false, Name = @"serverSelect", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public ServerSelect serverSelect
		{
			get { return _serverSelect; }
			set { _serverSelect = value; }
		}

		private ServerSelectResult _serverSelectResult;
		[global::ProtoBuf.ProtoMember(1863, IsRequired = false, Name = @"serverSelectResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public ServerSelectResult serverSelectResult
		{
			get { return _serverSelectResult; }
			set { _serverSelectResult = value; }
		}

		private CouponRegister _couponRegister;
		/// <summary>
		/// couponRegister at 1866 has no result member of its own.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1866, IsRequired = false, Name = @"couponRegister", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public CouponRegister couponRegister
		{
			get { return _couponRegister; }
			set { _couponRegister = value; }
		}

		private NoticeChat _noticeChat;
		/// <summary>
		/// noticeChat, systemChat and publicChat are 1900 to 1902. Their keys, for example 1902 * 8
		/// + 2 = 15218, still fit in two varint bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1900, IsRequired = false, Name = @"noticeChat", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public NoticeChat noticeChat
		{
			get { return _noticeChat; }
			set { _noticeChat = value; }
		}

		private SystemChat _systemChat;
		[global::ProtoBuf.ProtoMember(1901, IsRequired = false, Name = @"systemChat", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public SystemChat systemChat
		{
			get { return _systemChat; }
			set { _systemChat = value; }
		}

		private PublicChat _publicChat;
		/// <summary>
		/// Setting one payload does not clear the others, and protobuf-net writes every member that
		/// is not null, so one message can carry several payloads.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1902, IsRequired = false, Name = @"publicChat", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PublicChat publicChat
		{
			get { return _publicChat; }
			set { _publicChat = value; }
		}

		/// <summary>
		/// Null until extension data is needed. protobuf-net keeps fields it does not recognize
		/// here while reading and writes them back out on serialization.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			// Implemented explicitly, so it is reachable only through an IExtensible reference.
			// With createIfMissing false it returns the current field, which may be null; with
			// true it creates the store on first use.
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
