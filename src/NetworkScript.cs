/*
 * Runs the client's session over two Connector sockets, one to the login server and one to the
 * game server. Update drains both every frame, and each message read passes through ReadMessage to
 * the single handler registered in callMethods for its Type. Requests go out through Send, which
 * prefers the game connector. Login must follow a set order: Connect(LoginServer),
 * SendVersionCheck, SetEncryptionkey, ExcuteLogin, a server choice, ConnectGameServer, then the
 * USER_CHECK and CHARACTER_LIST replies, with eLoginProcess recording how far it got. Chat, notice
 * and system lines land in static collections that the UI reads after OnChatReplace fires.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;

using UnityEngine;
using GooglePlayGames;
using Billing;

using FenneVo;
using com.zalronix.p2;

/// <summary>
/// The client's network hub: owns the login and game server connections, reads both every frame
/// and hands each message to the one handler registered for its Type, drives the login steps and
/// builds every request the screens send.
/// </summary>
public class NetworkScript : MonoBehaviour
{
    /// <summary>
    /// A message handler; because the message carries its own Type, one method can serve several
    /// types, as ReceiveChat does.
    /// </summary>
    public delegate void OnReadMessage(OneMessage message);

    /// <summary>
    /// The login step MainScript resumes at when the title scene loads.
    /// </summary>
    public enum LoginProcess
    {
        VersionCheck,       // nothing done yet: patch file, connect, version check
        UserCheck,          // logged in on the game server: check the user again
        AccountNewCheck,    // account known: check it again without signing in
        LoginTypeSelect,    // connected and keyed: pick the login type
    }

    /// <summary>
    /// Picks which connector Connect builds: the login server at Define.strIP and
    /// Define.PortVerCheck, or the game server at gameServerIp and gameServerPort.
    /// </summary>
    public enum E_ConnectPath
    {
        LoginServer,
        GameServer,
    }

    /// <summary>
    /// A rotating notice; TopPlayerInfo counts repeat down and drops it at zero.
    /// </summary>
    public class NoticeChat
    {
        public string text;
        public int repeat;
    }

    private static NetworkScript s_Instance;

    /// <summary>
    /// Created on first use when no instance exists: a new GameObject kept across scene loads gets
    /// the component, and Awake, which runs inside AddComponent, also stores it in s_Instance.
    /// </summary>
    public static NetworkScript Instance
    {
        get
        {
            if (s_Instance == null)
            {
                GameObject go = new GameObject("NetworkScript");
                DontDestroyOnLoad(go);
                s_Instance = go.AddComponent<NetworkScript>();
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// Tests for an instance without creating one, which reading Instance would do.
    /// </summary>
    public static bool IsInstance { get { return s_Instance != null; } }

    /// <summary>
    /// Set here by the CHAT_SERVER_CONNECT_RESULT reply in ReceiveChat.
    /// </summary>
    public static int channelNumber;
    /// <summary>
    /// The chat lines shown, each formatted as "name : text"; SendChatChannel and ClearChating
    /// empty it.
    /// </summary>
    public static List<string> ListChate = new List<string>();
    public static List<NoticeChat> ListNotice = new List<NoticeChat>();
    /// <summary>
    /// System messages queue up in arrival order for the UI to dequeue.
    /// </summary>
    public static Queue<OneMessage.SystemChat> QueueSystem = new Queue<OneMessage.SystemChat>();
    /// <summary>
    /// Raised when a chat line, a notice or a system message arrives.
    /// </summary>
    public static event Action OnChatReplace;

    public static string deviceModel = "PC";
    public static string androidId = string.Empty;

    // 클립보드가 없으니 복사한 글만 보관
    private static string clipBoard;
    /// <summary>
    /// One HttpClient is shared by every Get call instead of one per request.
    /// </summary>
    private static readonly HttpClient http = new HttpClient();

    /// <summary>
    /// Null until Connect builds them, and null again after DisConnect clears the one that dropped;
    /// Update skips a null connector.
    /// </summary>
    public Connector loginConnector;
    public Connector gameConnector;
    /// <summary>
    /// One-shot: ReceivePing clears it before calling it, so it must be set again before each
    /// SendPing that needs a reply callback.
    /// </summary>
    public Action OnPingReCall;
    /// <summary>
    /// The account id from the last successful account check or link reply, sent as the USER_CHECK
    /// id; DeleteAllUserInfo clears it.
    /// </summary>
    public string connectID;
    public AndroidJavaObject activity;
    /// <summary>
    /// Called on a successful ACCOUNT_CHECK reply with the server number and the reply status cast
    /// to Pop_ServerSelect.State.
    /// </summary>
    public Action<int, Pop_ServerSelect.State> AccountCheckCallBack;
    /// <summary>
    /// Login failure callback: it gets false for account check failures on the login side, and true
    /// for failures once the game server is involved (connect, USER_CHECK, character list).
    /// </summary>
    public Action<bool> failed;
    public LoginProcess eLoginProcess = LoginProcess.VersionCheck;
    /// <summary>
    /// Must be set before ConnectGameServer, which connects to this address and port.
    /// </summary>
    public string gameServerIp;
    public int gameServerPort;
    /// <summary>
    /// The store's order id of the last paid purchase, or empty after an unpaid one.
    /// </summary>
    public string orderID;

    /// <summary>
    /// Null until SetEncryptionkey; while it is null, Send writes unencrypted and Connect gives new
    /// connectors no key.
    /// </summary>
    private string encryptionkey;
    private bool pushOn;
    /// <summary>
    /// The provider and id of the last SendAccountCheck, reused by SaveLogin and
    /// SendAccountNewCheck.
    /// </summary>
    private OneMessage.InterType loginType;
    private string accountID;
    /// <summary>
    /// Holds at most one handler per Type; types with no entry are dropped on read.
    /// </summary>
    private Dictionary<OneMessage.Type, OnReadMessage> callMethods = new Dictionary<OneMessage.Type, OnReadMessage>();

    void Awake()
    {
        // Claims the static slot here, so an instance placed in a scene, and not only one made by
        // Instance, is the one everyone uses.
        s_Instance = this;
        activity = new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");

        // Replies and pushes that no screen registers for.
        RegisterCallMethod(OneMessage.Type.PING, ReceivePing);
        RegisterCallMethod(OneMessage.Type.ACCOUNT_CHECK_RESULT, ReceiveAccountCheck);
        RegisterCallMethod(OneMessage.Type.ACCOUNT_CONNECT_RESULT, ReceiveAccountConnect);
        RegisterCallMethod(OneMessage.Type.USER_CHECK_RESULT, ReceiveUserCheck);
        // Four chat-related types share ReceiveChat, which switches on message.type.
        RegisterCallMethod(OneMessage.Type.CHAT, ReceiveChat);
        RegisterCallMethod(OneMessage.Type.NOTICE_CHAT, ReceiveChat);
        RegisterCallMethod(OneMessage.Type.SYSTEM_CHAT, ReceiveChat);
        RegisterCallMethod(OneMessage.Type.CHAT_SERVER_CONNECT_RESULT, ReceiveChat);
    }

    void Update()
    {
        // Both connectors are polled every frame, login first, so replies from either server are
        // handled on the main thread.
        Read(loginConnector);
        Read(gameConnector);
    }

    void OnDestroy()
    {
        // Only the registered instance clears the slot, so destroying another copy leaves the live
        // one reachable.
        if (s_Instance == this)
            s_Instance = null;

        // Both sockets are closed when the object goes away.
        if (loginConnector != null) loginConnector.Disconnect();
        if (gameConnector != null) gameConnector.Disconnect();
    }

    /// <summary>
    /// onRead hands on one message a call, the relayed ACTION, POSITION_SYNC, MONSTERCARD_ACTION
    /// and their PVE twins too (PopMessage drops those), so it runs while data is waiting.
    /// </summary>
    void Read(Connector connector)
    {
        // A connector not yet made, or cleared by DisConnect, is skipped.
        if (connector == null) return;

        // The socket is checked for null before Available is read, so a connector whose socket is
        // gone stops the loop instead of reading a closed socket.
        do
        {
            connector.onRead();
        }
        while (connector.socket != null && connector.socket.Available > 0);
    }

    /// <summary>
    /// The handler is looked up first and then called, so it may replace or remove itself.
    /// </summary>
    void ReadMessage(OneMessage message)
    {
        OnReadMessage handler;
        // A message whose Type has no handler is ignored and nothing is logged.
        if (!callMethods.TryGetValue(message.type, out handler))
            return;

        // A handler's exception is logged here and goes no further, so onRead carries on with the
        // messages after it.
        try
        {
            handler(message);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// One handler per Type: a new one replaces the old, null removes it.
    /// </summary>
    public void RegisterCallMethod(OneMessage.Type type, OnReadMessage handler = null)
    {
        // Passing null, or leaving out the handler, unregisters the type, so its later replies are
        // dropped.
        if (handler == null)
            callMethods.Remove(type);
        else
            callMethods[type] = handler;
    }

    /// <summary>
    /// Requests go to the game server once it is connected, before that to the login server;
    /// after the version check every message is encrypted.
    /// </summary>
    void Send(OneMessage message, bool progress = true)
    {
        Connector connector = gameConnector != null ? gameConnector : loginConnector;

        try
        {
            // The third argument turns encryption on once a key is set; progress is passed through
            // unchanged, and callers pass false for frequent in-game traffic that must not show
            // the loading display.
            connector.Write(message, progress, encryptionkey != null);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// For requests that carry no body, only a Type.
    /// </summary>
    void Send(OneMessage.Type type, bool progress = true)
    {
        Send(new OneMessage { type = type }, progress);
    }

    // 연결이 끊기면 알리고 게임을 끝낸다.
    void DisConnect(Connector connector)
    {
        // Only the dropped connector's field is cleared; the other connection stays open.
        if (connector == loginConnector) loginConnector = null;
        if (connector == gameConnector) gameConnector = null;

        // No reconnect is tried: closing the popup quits the application.
        GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.CheckTheNetwork, null, (popup, eSP) =>
        {
            popup.Close();

            Application.Quit();
        });
    }

    #region Login
    public Connector Connect(E_ConnectPath path)
    {
        Connector connector;
        // Each call builds a fresh connector and stores it in the matching field, so Send starts
        // using a new game connector at once.
        if (path == E_ConnectPath.LoginServer)
            connector = loginConnector = new Connector(Define.strIP, Define.PortVerCheck, ReadMessage);
        else
            connector = gameConnector = new Connector(gameServerIp, gameServerPort, ReadMessage);

        // Hooking DisConnect lets a dropped socket clear its field and raise the network popup.
        connector.NoticDisConnect = DisConnect;
        // A connector built after the key exists, such as the game connector, is keyed here; one
        // built before gets the key from SetEncryptionkey.
        if (encryptionkey != null)
            connector.SetEncryptionkey(encryptionkey);

        return connector;
    }

    public void SendVersionCheck()
    {
        // Sends the app version; encryptionkey is still null at this point, so this message goes
        // out unencrypted.
        Send(new OneMessage { type = OneMessage.Type.VERSION_CHECK, versionCheck = new OneMessage.VersionCheck { version = Application.version } });
    }

    public void SetEncryptionkey(string key)
    {
        encryptionkey = key;
        // Needs loginConnector to exist, so Connect(LoginServer) must have run first.
        loginConnector.SetEncryptionkey(key);
        if (gameConnector != null)
            gameConnector.SetEncryptionkey(key);

        // Once the key is set, the title can go on to login type selection.
        eLoginProcess = LoginProcess.LoginTypeSelect;
    }

    /// <summary>
    /// INTER_NONE signs in as the stored login type once there was a login, else as a guest with
    /// the stored account id (made on the first guest login). connectAccount links the account
    /// that is logged in to the provider instead (ACCOUNT_CONNECT).
    /// </summary>
    public void ExcuteLogin(OneMessage.InterType provider, bool connectAccount)
    {
        // "Had Login" is 1 only after SaveLogin, and then the saved provider wins. For example, a
        // player who once logged in with Google is authenticated with Google again, while a saved
        // guest login reads back as INTER_NONE and stays a guest.
        if (provider == OneMessage.InterType.INTER_NONE && PlayerPrefs.GetInt("Had Login") == 1)
        {
            provider = (OneMessage.InterType)PlayerPrefs.GetInt("LoginType");
        }

        OneMessage.Type type = connectAccount ? OneMessage.Type.ACCOUNT_CONNECT : OneMessage.Type.ACCOUNT_CHECK;
        switch (provider)
        {
            case OneMessage.InterType.INTER_NONE:
                // The guest id is made once as a 32-digit hex GUID and saved at once, so every
                // later guest login sends the same id; guests send an empty token.
                string id = PlayerPrefs.GetString("AccountID");
                if (string.IsNullOrEmpty(id))
                {
                    id = Guid.NewGuid().ToString("N");
                    PlayerPrefs.SetString("AccountID", id);
                    PlayerPrefs.Save();
                }
                SendAccountCheck(type, provider, id, string.Empty);
                break;

            case OneMessage.InterType.INTER_GOOGLE:
                // Google login needs two callbacks: authentication, then a server auth code, which
                // is sent as the token together with the Play Games user id.
                PlayGamesPlatform.Instance.Authenticate((success, result) =>
                {
                    if (!success)
                    {
                        LoginFailed(connectAccount);
                        return;
                    }

                    PlayGamesPlatform.Instance.GetServerAuthCode((status, authCode) =>
                    {
                        SendAccountCheck(type, provider, PlayGamesPlatform.Instance.GetUserId(), authCode);
                    });
                });
                break;

            default:
                // No other provider's SDK is in this build.
                LoginFailed(connectAccount);
                break;
        }
    }

    void SendAccountCheck(OneMessage.Type type, OneMessage.InterType provider, string id, string token)
    {
        // Stored before sending, so SaveLogin and SendAccountNewCheck use what this check sent.
        loginType = provider;
        accountID = id;
        Send(new OneMessage { type = type, accountCheck = new OneMessage.AccountCheck { interType = provider, id = id, token = token } });
    }

    void LoginFailed(bool connectAccount)
    {
        // A failed link shows an info popup and leaves the current login alone; a failed login
        // goes to failed with false.
        if (connectAccount)
            GlobalController.Instance.OpenPopUp(SystemPopUp.E_Type.Info, "계정 연동에 실패했습니다.", null);
        else
            failed.Call(false);
    }

    void SaveLogin(OneMessage message)
    {
        // Saving the provider is what lets the next ExcuteLogin with INTER_NONE skip the choice of
        // login type.
        connectID = message.accountCheckResult.id;

        PlayerPrefs.SetInt("Had Login", 1);
        PlayerPrefs.SetInt("LoginType", (int)loginType);
        PlayerPrefs.Save();
    }

    void ReceiveAccountCheck(OneMessage message)
    {
        // Any result other than success ends here and saves nothing.
        if (message.result != OneMessage.ResultCode.RESULT_SUCCESS)
        {
            failed.Call(false);
            return;
        }

        SaveLogin(message);
        // From here the title can resume with ACCOUNT_NEW_CHECK instead of signing in again.
        eLoginProcess = LoginProcess.AccountNewCheck;
        AccountCheckCallBack.Call(message.accountCheckResult.serverNumber, (Pop_ServerSelect.State)message.accountCheckResult.status);
    }

    void ReceiveAccountConnect(OneMessage message)
    {
        // A successful link saves the new provider but changes neither eLoginProcess nor the
        // callbacks.
        if (message.result == OneMessage.ResultCode.RESULT_SUCCESS)
            SaveLogin(message);
        else
            LoginFailed(true);
    }

    /// <summary>
    /// Checks the account of the last check again, without signing in to the provider.
    /// </summary>
    public void SendAccountNewCheck()
    {
        // Sends no token, only the provider and id stored by the last SendAccountCheck.
        Send(new OneMessage { type = OneMessage.Type.ACCOUNT_NEW_CHECK, accountCheck = new OneMessage.AccountCheck { interType = loginType, id = accountID } });
    }

    public void SendServerList()
    {
        Send(OneMessage.Type.SERVER_LIST);
    }

    public void SendServerSelect(int serverNumber)
    {
        Send(new OneMessage { type = OneMessage.Type.SERVER_SELECT, serverSelect = new OneMessage.ServerSelect { number = serverNumber } });
    }

    public void ConnectGameServer()
    {
        Connector connector = Connect(E_ConnectPath.GameServer);
        // If the socket did not connect, the field is cleared so Send falls back to the login
        // connector, and failed gets true.
        if (!connector.IsConnect())
        {
            gameConnector = null;
            failed.Call(true);
            return;
        }

        // Sent through the new game connector, since Send now prefers it.
        SendUserCheck();
    }

    /// <summary>
    /// The login on the game server, with the account the login server checked.
    /// </summary>
    public void SendUserCheck()
    {
        // connectID must already hold the id from the account check reply.
        Send(new OneMessage { type = OneMessage.Type.USER_CHECK, userCheck = new OneMessage.UserCheck { id = connectID } });
    }

    /// <summary>
    /// Takes the account's state, then asks for the characters and moves to the lobby.
    /// </summary>
    void ReceiveUserCheck(OneMessage message)
    {
        if (message.result != OneMessage.ResultCode.RESULT_SUCCESS)
        {
            failed.Call(true);
            return;
        }

        OneMessage.UserCheckResult user = message.userCheckResult;
        // Server time is synced first, then the wallet, slot, tutorial, ad and VIP state are
        // copied into CharacterStorage.
        GlobalController.TimeSync(user.time);
        CharacterStorage.SetGold(user.gold);
        CharacterStorage.SetSoul(user.soul);
        CharacterStorage.SetGem(user.cash);
        CharacterStorage.SetRevival(user.revival);
        CharacterStorage.SetDestruction(user.destruction);
        CharacterStorage.openSlotCnt = user.slotCount;
        CharacterStorage.InitTutorial(user.tutorial);
        CharacterStorage.ADSCount = user.adCount;
        CharacterStorage.ADSPoint = user.adPoint;
        CharacterStorage.nVipPresentFlag = user.vipPresent;
        // Achievements arrive as a list and are handed over as an array.
        AchievemenInfoManager.GetInstance().RecvAchievementList(user.achieve.ToArray());
        eLoginProcess = LoginProcess.UserCheck;

        // The request goes out before its handler is registered; this works because the reply can
        // only be delivered by a later onRead, after this method returns.
        SendCallCharacterList();
        RegisterCallMethod(OneMessage.Type.CHARACTER_LIST_RESULT, (list) =>
        {
            // The handler unregisters itself first, so only this first reply leads to the lobby,
            // and later CHARACTER_LIST_RESULT replies go to whatever is registered then.
            RegisterCallMethod(OneMessage.Type.CHARACTER_LIST_RESULT, null);
            if (list.result != OneMessage.ResultCode.RESULT_SUCCESS)
            {
                failed.Call(true);
                return;
            }

            CharacterStorage.SetCharacterList(list.characterListResult.character, list.characterListResult.cosnView);
            // Needs a MainLoading object in the loaded scene to move on to the lobby.
            FindObjectOfType<MainLoading>().LobbyLoad();
        });
    }

    public void SendCallCharacterList()
    {
        Send(OneMessage.Type.CHARACTER_LIST);
    }

    public void SendLogout()
    {
        Send(OneMessage.Type.LOG_OUT);
    }

    public void SendAccount_Out()
    {
        Send(OneMessage.Type.ACCOUNT_OUT);
    }

    public void Logout()
    {
        // Signs out of Play Games only; saved login keys and connections are kept.
        PlayGamesPlatform.Instance.SignOut();
    }

    /// <summary>
    /// Forgets the stored login, leaves the game server and starts the title over at the login
    /// type selection.
    /// </summary>
    public void DeleteAllUserInfo()
    {
        // With these keys gone, the next ExcuteLogin(INTER_NONE) makes a new guest id instead of
        // reusing the old login.
        PlayerPrefs.DeleteKey("Had Login");
        PlayerPrefs.DeleteKey("LoginType");
        PlayerPrefs.DeleteKey("AccountID");
        PlayerPrefs.Save();
        connectID = null;

        if (gameConnector != null)
        {
            // Only the game connection is closed; the keyed login connection stays, so the title
            // resumes at LoginTypeSelect without a new version check.
            gameConnector.Disconnect();
            gameConnector = null;
        }

        eLoginProcess = LoginProcess.LoginTypeSelect;
        AssetManager.LoadLevel("MainLoading");
    }

    public void SendPing()
    {
        // Sent without the loading display; the reply runs OnPingReCall.
        Send(OneMessage.Type.PING, false);
    }

    void ReceivePing(OneMessage message)
    {
        // Copied and cleared before the call, so the callback may set a new OnPingReCall for the
        // next ping without it being wiped.
        Action call = OnPingReCall;
        OnPingReCall = null;
        call.Call();
    }
    #endregion

    #region Character, tutorial, achievement
    public void SendCharacterCreate(int job, string name, int slot)
    {
        Send(new OneMessage { type = OneMessage.Type.CHARACTER_CREATE, characterCreate = new OneMessage.CharacterCreate { job = job, name = name, slotNum = slot } });
    }

    public void SendCharacterSelect(int slot)
    {
        Send(new OneMessage { type = OneMessage.Type.CHARACTER_SELECT, characterSelect = new OneMessage.CharacterSelect { slotNum = slot } });
    }

    public void SendCharacterDelete(int slot)
    {
        Send(new OneMessage { type = OneMessage.Type.CHARACTER_DELETE, characterDelete = new OneMessage.CharacterDelete { slotNum = slot } });
    }

    public void SendCharacterSlotOpen()
    {
        Send(OneMessage.Type.CHARACTER_SLOT_OPEN);
    }

    /// <summary>
    /// Costume visibility bits (1 weapon, 2 armour, 4 decoration); there is no reply.
    /// </summary>
    public void CostumeView(int flags)
    {
        // Flags combine, so 5 (1 | 4) shows the weapon and the decoration and hides the armour.
        Send(new OneMessage { type = OneMessage.Type.COS_VIEW, cosView = new OneMessage.CosView { data = flags } }, false);
    }

    public void SendTutorialUpdate(int step, long uid1 = 0, long uid2 = 0, bool skip = false)
    {
        // uid1 and uid2 default to 0 for steps that name no item.
        Send(new OneMessage { type = OneMessage.Type.TUTORIAL_UPDATE, tutorialUpdate = new OneMessage.TutorialUpdate { id = step, uid1 = uid1, uid2 = uid2, skip = skip } });
    }

    // 게임 중에도 보내므로 로딩 표시는 없다.
    public void SendAchieveUpdate(int achieveId, int addCount)
    {
        Send(new OneMessage { type = OneMessage.Type.ACHIEVE_UPDATE, achieveUpdate = new OneMessage.AchieveUpdate { id = achieveId, count = addCount } }, false);
    }

    public void SendAchieveCompensation(int achieveId, int step)
    {
        // The step goes out as subId.
        Send(new OneMessage { type = OneMessage.Type.ACHIEVE_COMPENSATION, achieveCompensation = new OneMessage.AchieveCompensation { id = achieveId, subId = step } });
    }

    public void SendAttendanceCheck_OK()
    {
        Send(OneMessage.Type.ATTENDANCE_RESULT_OK, false);
    }
    #endregion

    #region Item, shop, purchase
    /// <summary>
    /// Packs the two halves of an item or card id into the message's UUID.
    /// </summary>
    static OneMessage.UUID ToUUID(long uid1, long uid2)
    {
        return new OneMessage.UUID { uid1 = uid1, uid2 = uid2 };
    }

    public void SendItemEquip(long uid1, long uid2)
    {
        OneMessage.ItemEquip equip = new OneMessage.ItemEquip();
        // The single-item form sends a list of one.
        equip.item.Add(ToUUID(uid1, uid2));
        Send(new OneMessage { type = OneMessage.Type.ITEM_EQUIP, itemEquip = equip });
    }

    public void SendItemEquip(List<SoaGUID> items)
    {
        OneMessage.ItemEquip equip = new OneMessage.ItemEquip();
        // Each SoaGUID's LIndex1 and LIndex2 become one UUID, in list order.
        foreach (SoaGUID guid in items)
            equip.item.Add(ToUUID(guid.LIndex1, guid.LIndex2));
        Send(new OneMessage { type = OneMessage.Type.ITEM_EQUIP, itemEquip = equip });
    }

    /// <summary>
    /// toStorage 1 puts the item into the storage, 0 takes it out.
    /// </summary>
    public void SendItemMove(long uid1, long uid2, int toStorage)
    {
        Send(new OneMessage { type = OneMessage.Type.ITEM_MOVE, itemMove = new OneMessage.ItemMove { uid1 = uid1, uid2 = uid2, storage = toStorage } });
    }

    public void SendItemUpGrade(long uid1, long uid2)
    {
        Send(new OneMessage { type = OneMessage.Type.ITEM_UPGRADE, itemUpgrade = ToUUID(uid1, uid2) });
    }

    public void SendItemLevelUp(long uid1, long uid2, OneMessage.UUID[] materials)
    {
        OneMessage.ItemLevelup levelup = new OneMessage.ItemLevelup { uid1 = uid1, uid2 = uid2 };
        // Materials are sent in the order given.
        levelup.material.AddRange(materials);
        Send(new OneMessage { type = OneMessage.Type.ITEM_LEVELUP, itemLevelup = levelup });
    }

    public void SendItemSell(List<OneMessage.UUID> items)
    {
        OneMessage.ItemSell sell = new OneMessage.ItemSell();
        sell.item.AddRange(items);
        Send(new OneMessage { type = OneMessage.Type.ITEM_SELL, itemSell = sell });
    }

    public void SendShopBuy(int shopItemId)
    {
        // Wrapped in a list of one, so both forms build the same SHOP_BUY.
        SendShopBuy(new List<int> { shopItemId });
    }

    public void SendShopBuy(List<int> shopItemIds)
    {
        OneMessage.ShopBuy buy = new OneMessage.ShopBuy();
        buy.id.AddRange(shopItemIds);
        Send(new OneMessage { type = OneMessage.Type.SHOP_BUY, shopBuy = buy });
    }

    public void SendPayloadRequest()
    {
        Send(OneMessage.Type.PAYLOAD_REQUEST);
    }

    public void InitializePurchasing()
    {
        Store.Initialize();
    }

    /// <summary>
    /// Buys the product from the store; only a paid purchase sends its receipt to the server. A
    /// cancelled one leaves no order id and the shop waits for nothing.
    /// </summary>
    public void BuyProductID(string productId, string payload)
    {
        Store.Purchase(productId, payload, (paid, orderId, receipt) =>
        {
            // Set in both cases, so an order id from an earlier purchase never outlives a
            // cancelled one.
            orderID = paid ? orderId : string.Empty;
            if (paid)
            {
                Send(new OneMessage { type = OneMessage.Type.PAYMENTS_REQUEST, paymentsRequest = new OneMessage.PaymentsRequest { productId = productId, orderId = orderId, receipt = receipt } });
            }
        });
    }

    public void SendStarBoxBuy(int index)
    {
        Send(new OneMessage { type = OneMessage.Type.STARBOX_BUY, starBoxBuy = new OneMessage.StarBoxBuy { index = index } });
    }

    public void SendADView()
    {
        Send(OneMessage.Type.AD_VIEW);
    }

    public void SendStoragePlus()
    {
        Send(OneMessage.Type.WAREHOUSE_EXPANSION);
    }

    public void SendSoulShopRefresh(bool payWithCash)
    {
        // true asks the server to charge cash for the refresh.
        Send(new OneMessage { type = OneMessage.Type.SOULSHOP_REFRESH, soulShopRefresh = new OneMessage.SoulShopRefresh { cash = payWithCash } });
    }

    public void SendSoulShopBuy(int index)
    {
        Send(new OneMessage { type = OneMessage.Type.SOULSHOP_BUY, soulShopBuy = new OneMessage.SoulShopBuy { index = index } });
    }

    public void Send_AcceptVipGiftBox(int vipLevelPage)
    {
        Send(new OneMessage { type = OneMessage.Type.VIP_GIFTBOX_RECEIVE, vipGiftboxReceive = new OneMessage.VipGiftboxReceive { level = vipLevelPage } });
    }

    public void SendCouponRegister(string code)
    {
        Send(new OneMessage { type = OneMessage.Type.COUPON_REGISTER, couponRegister = new OneMessage.CouponRegister { code = code } });
    }

    public void SendPlayPointBuy()
    {
        Send(OneMessage.Type.PLAY_POINT_BUY);
    }

    public void SendRadePointBuy()
    {
        Send(OneMessage.Type.RAID_POINT_BUY);
    }

    public void SendSkillLevelUp(int skillId, int skillIndex)
    {
        Send(new OneMessage { type = OneMessage.Type.SKILL_LEVELUP, skillLevelup = new OneMessage.SkillLevelup { id = skillId, index = skillIndex } });
    }

    public void SendSkillReset()
    {
        Send(OneMessage.Type.SKILL_RESET);
    }
    #endregion

    #region Monster card
    public void SendMonsterCreate(int cardId)
    {
        Send(new OneMessage { type = OneMessage.Type.MONSTERCARD_CREATE, monsterCardCreate = new OneMessage.MonsterCardCreate { id = cardId } });
    }

    public void SendCardSell(long uid1, long uid2)
    {
        Send(new OneMessage { type = OneMessage.Type.MONSTERCARD_SELL, monsterCardSell = ToUUID(uid1, uid2) });
    }

    public void SendMonsterUpgrade(long uid1, long uid2, long materialUid1, long materialUid2)
    {
        // The card to upgrade and the material card, each given as a UUID pair.
        Send(new OneMessage { type = OneMessage.Type.MONSTERCARD_UPGRADE, monsterCardUpgrade = new OneMessage.MonsterCardUpgrade { uid1 = uid1, uid2 = uid2, materialUid1 = materialUid1, materialUid2 = materialUid2 } });
    }

    public void SendMonsterCardEquip(long uid1, long uid2, int position)
    {
        Send(new OneMessage { type = OneMessage.Type.MONSTERCARD_EQUIP, monsterCardEquip = new OneMessage.MonsterCardEquip { uid1 = uid1, uid2 = uid2, position = position } });
    }

    public void SendMonsterCardUnEquip(long uid1, long uid2)
    {
        Send(new OneMessage { type = OneMessage.Type.MONSTERCARD_UNEQUIP, monsterCardUnequip = ToUUID(uid1, uid2) });
    }

    public void SendMonsterCardLevelUp(long uid1, long uid2, OneMessage.UUID[] food)
    {
        OneMessage.MonsterCardLevelup levelup = new OneMessage.MonsterCardLevelup { uid1 = uid1, uid2 = uid2 };
        // The food cards are sent in the order given.
        levelup.material.AddRange(food);
        Send(new OneMessage { type = OneMessage.Type.MONSTERCARD_LEVELUP, monsterCardLevelup = levelup });
    }

    public void SendMonsterCardRatingUp(long uid1, long uid2)
    {
        Send(new OneMessage { type = OneMessage.Type.MONSTERCARD_RATINGUP, monsterCardRatingup = ToUUID(uid1, uid2) });
    }

    public void SendRuneEquip(int runeId, long cardUid1, long cardUid2, int slot, bool payWithCash)
    {
        // The rune goes into the given slot on the card named by the UUID pair; payWithCash is
        // sent as cash.
        Send(new OneMessage { type = OneMessage.Type.RUNE_EQUIP, runeEquip = new OneMessage.RuneEquip { runeID = runeId, uid1 = cardUid1, uid2 = cardUid2, position = slot, cash = payWithCash } });
    }
    #endregion

    #region Mail, friend, chat
    /// <summary>
    /// mode 0 asks for the whole mailbox, 1 for what came since the last list.
    /// </summary>
    public void SendMailList(int mode)
    {
        Send(new OneMessage { type = OneMessage.Type.MAIL_LIST, mailList = new OneMessage.MailList { mode = mode } });
    }

    public void SendMailRead(long mailUid)
    {
        // uid names one mail.
        Send(new OneMessage { type = OneMessage.Type.MAIL_READ, mailRead = new OneMessage.MailRead { uid = mailUid } });
    }

    public void SendAllMailRead()
    {
        Send(OneMessage.Type.MAIL_READ_ALL);
    }

    public void SendFriendList()
    {
        Send(OneMessage.Type.FRIEND_LIST);
    }

    public void SendFriendRequestList()
    {
        Send(OneMessage.Type.FRIEND_REQUEST_LIST);
    }

    /// <summary>
    /// An empty name asks for plain recommendations.
    /// </summary>
    public void SendFriendRecommendList(string searchName)
    {
        Send(new OneMessage { type = OneMessage.Type.FRIEND_RECOMMEND_LIST, friendRecommendList = new OneMessage.FriendRecommendList { name = searchName } });
    }

    public void SendFriendRequest(long uid1, long uid2)
    {
        // All the friend requests address the other player by a UUID pair.
        Send(new OneMessage { type = OneMessage.Type.FRIEND_REQUEST, friendRequest = ToUUID(uid1, uid2) });
    }

    public void SendFriendAccept(long uid1, long uid2)
    {
        Send(new OneMessage { type = OneMessage.Type.FRIEND_ACCEPT, friendAccept = ToUUID(uid1, uid2) });
    }

    public void SendFriendDelete(long uid1, long uid2)
    {
        Send(new OneMessage { type = OneMessage.Type.FRIEND_DELETE, friendDelete = ToUUID(uid1, uid2) });
    }

    public void SendFriendRequestDelete(long uid1, long uid2)
    {
        Send(new OneMessage { type = OneMessage.Type.FRIEND_REQUEST_DELETE, friendRequestDelete = ToUUID(uid1, uid2) });
    }

    public void SendFriendSendPoint(long uid1, long uid2)
    {
        Send(new OneMessage { type = OneMessage.Type.FRIEND_SEND_POINT, friendSendPoint = ToUUID(uid1, uid2) });
    }

    public void SendRankerInfo(long uid1, long uid2)
    {
        Send(new OneMessage { type = OneMessage.Type.HERO_INFO, heroInfo = ToUUID(uid1, uid2) });
    }

    /// <summary>
    /// The line comes back as a CHAT push, to the sender as well.
    /// </summary>
    public void SendChat(string senderName, string text)
    {
        Send(new OneMessage { type = OneMessage.Type.CHAT, chat = new OneMessage.Chat { name = senderName, text = text } }, false);
    }

    /// <summary>
    /// Asks for the chat of the channel just joined, which replaces the lines shown.
    /// </summary>
    public void SendChatChannel(int channel)
    {
        // The lines are cleared and listeners told before the request, so the old channel's lines
        // vanish even before the reply arrives.
        ListChate.Clear();
        OnChatReplace.Call();
        Send(new OneMessage { type = OneMessage.Type.CHAT_CHANNEL, chatChannel = new OneMessage.ChannelJoin { number = channel } }, false);
    }

    public void SendChannelJoin(int channel)
    {
        // Unlike SendChatChannel, this shows the loading display and keeps the current lines.
        Send(new OneMessage { type = OneMessage.Type.CHANNEL_JOIN, channelJoin = new OneMessage.ChannelJoin { number = channel } });
    }

    /// <summary>
    /// Joins the chat on entering character select; the reply names the channel.
    /// </summary>
    public void ChannelJoin()
    {
        Send(OneMessage.Type.CHAT_SERVER_CONNECT, false);
    }

    public static void ClearChating()
    {
        // Does not raise OnChatReplace, so views refresh only on the next chat event.
        ListChate.Clear();
    }

    void ReceiveChat(OneMessage message)
    {
        switch (message.type)
        {
            case OneMessage.Type.CHAT:
                // For example, name "A" and text "hi" become "A : hi".
                ListChate.Add(string.Format("{0} : {1}", message.chat.name, message.chat.text));
                break;
            case OneMessage.Type.NOTICE_CHAT:
                ListNotice.Add(new NoticeChat { text = message.noticeChat.text, repeat = message.noticeChat.repeat });
                break;
            case OneMessage.Type.SYSTEM_CHAT:
                // The whole SystemChat body is queued.
                QueueSystem.Enqueue(message.systemChat);
                break;
            case OneMessage.Type.CHAT_SERVER_CONNECT_RESULT:
                // Only stores the channel and returns early, so OnChatReplace is not raised for
                // this reply.
                channelNumber = message.channelJoinResult.number;
                return;
        }

        // Raised once per chat, notice or system message.
        OnChatReplace.Call();
    }
    #endregion

    #region Stage, boss, dungeon
    public void SendStageSelect(int chapter, int stageInChapter)
    {
        // Takes the chapter and the stage within it; SendStageReset sends the same shape.
        Send(new OneMessage { type = OneMessage.Type.STAGE_SELECT, stageSelect = new OneMessage.StageSelect { chapter = chapter, stage = stageInChapter } });
    }

    public void SendStageStart(int chapter, int stage, int buyBuff, int tutorial)
    {
        // buyBuff and tutorial go out as ints.
        Send(new OneMessage { type = OneMessage.Type.STAGE_START, stageStart = new OneMessage.StageStart { chapter = chapter, stage = stage, buff = buyBuff, tutorial = tutorial } });
    }

    public void SendStageReset(int chapter, int stageInChapter)
    {
        Send(new OneMessage { type = OneMessage.Type.STAGE_RESET, stageReset = new OneMessage.StageSelect { chapter = chapter, stage = stageInChapter } });
    }

    /// <summary>
    /// (false, -1, -1) after a play; destruction true clears the given stage with a ticket.
    /// </summary>
    public void SendStageClear(bool destruction, int chapter, int stage)
    {
        Send(new OneMessage { type = OneMessage.Type.STAGE_CLEAR, stageClear = new OneMessage.StageClear { destruction = destruction, chapter = chapter, stage = stage } });
    }

    public void SendStageGiveup(float clearRatio)
    {
        // clearRatio is passed through as ratio.
        Send(new OneMessage { type = OneMessage.Type.STAGE_GIVEUP, stageGiveup = new OneMessage.StageGiveup { ratio = clearRatio } });
    }

    public void SendDrawingBox(bool extraCard)
    {
        Send(new OneMessage { type = OneMessage.Type.DRAWING_BOX, drawingBox = new OneMessage.DrawingBox { extra = extraCard } });
    }

    public void SendRevival()
    {
        Send(OneMessage.Type.REVIVAL);
    }

    public void SendPVBStart(int stageUid, int lod, int buyBuff)
    {
        // lod is sent as the level field.
        Send(new OneMessage { type = OneMessage.Type.PVB_START, pvbStart = new OneMessage.PvbStart { stage = stageUid, level = lod, buff = buyBuff } });
    }

    public void SendPVBClear(int remainSeconds)
    {
        // remainSeconds is sent as time.
        Send(new OneMessage { type = OneMessage.Type.PVB_CLEAR, pvbClear = new OneMessage.PvbClear { time = remainSeconds } });
    }

    public void SendPVBInfo()
    {
        Send(OneMessage.Type.PVB_INFO);
    }

    public void SendPVBRanking()
    {
        Send(OneMessage.Type.PVB_RANKING);
    }

    public void SendMineBuild(int mineId, List<OneMessage.UUID> cards = null, bool completeNow = false)
    {
        OneMessage.MineBuild build = new OneMessage.MineBuild { id = mineId, complete = completeNow };
        // With no cards given, the card list goes out empty.
        if (cards != null)
            build.card.AddRange(cards);
        Send(new OneMessage { type = OneMessage.Type.MINE_BUILD, mineBuild = build });
    }

    public void SendMineMonster(long cardUid1, long cardUid2, int mineId, int position)
    {
        Send(new OneMessage { type = OneMessage.Type.MINE_MONSTER, mineMonster = new OneMessage.MineMonster { uid1 = cardUid1, uid2 = cardUid2, id = mineId, position = position } });
    }

    public void SendMineCompensation(int mineId)
    {
        Send(new OneMessage { type = OneMessage.Type.MINE_COMPENSATION, mineCompensation = new OneMessage.MineCompensation { id = mineId } });
    }
    #endregion

    #region PvP
    // 매칭 중에는 취소 팝업이 떠 있으므로 로딩 표시를 하지 않는다.
    public void SendPVPMatching()
    {
        Send(OneMessage.Type.PVP_MATCHING, false);
    }

    public void SendPVPMatchingStop()
    {
        // Unlike the matching request, stopping shows the loading display.
        Send(OneMessage.Type.PVP_MATCHING_STOP);
    }

    public void SendPVPInfo()
    {
        Send(OneMessage.Type.PVP_INFO);
    }

    public void SendPVPReady()
    {
        Send(OneMessage.Type.PVP_READY, false);
    }

    /// <summary>
    /// false: this player died; true: the bot opponent died.
    /// </summary>
    public void SendPVPGiveUp(bool botLost)
    {
        Send(new OneMessage { type = OneMessage.Type.PVP_GIVEUP, pvpGiveup = new OneMessage.PvpGiveup { bot = botLost } }, false);
    }

    /// <summary>
    /// The HP percent against a player; 200, 300 and 400 are win, loss and draw against a bot.
    /// </summary>
    public void SendPVPTimeOverCS(int hpPercentOrCode)
    {
        Send(new OneMessage { type = OneMessage.Type.PVP_TIMEOVER_CS, pvpTimeover = new OneMessage.PvpTimeover { hp = hpPercentOrCode } }, false);
    }

    public void SendPVPFightEnd()
    {
        Send(OneMessage.Type.PVP_FIGHT_END);
    }

    public void SendPositionSync(Vector2 pos)
    {
        // The Vector2 goes out as two floats, x and y.
        Send(new OneMessage { type = OneMessage.Type.POSITION_SYNC, positionSync = new OneMessage.PositionSync { x = pos.x, y = pos.y } }, false);
    }

    public void SendAction(int direction, int actionId, int option)
    {
        // Real-time combat messages skip the loading display.
        Send(new OneMessage { type = OneMessage.Type.ACTION, action = new OneMessage.Action { direction = direction, actionID = actionId, option = option } }, false);
    }

    public void SendAttackHit(int damage, int skillId)
    {
        Send(new OneMessage { type = OneMessage.Type.ATTACK_HIT, attackHit = new OneMessage.AttackHit { damage = damage, skillID = skillId } }, false);
    }

    public void SendMonstercardCardAction(int direction, Vector2 pos, int actionId, bool buff)
    {
        Send(new OneMessage { type = OneMessage.Type.MONSTERCARD_ACTION, monstercardAction = new OneMessage.MonstercardAction { direction = direction, x = pos.x, y = pos.y, actionID = actionId, buff = buff } }, false);
    }
    #endregion

    #region PvE raid
    public void SendPveJoin(int stage, int level)
    {
        // Joining shows no loading display; PVE_JOIN_STOP does.
        Send(new OneMessage { type = OneMessage.Type.PVE_JOIN, pveJoin = new OneMessage.PveJoin { stage = stage, level = level } }, false);
    }

    public void SendPVEJoinStop()
    {
        Send(OneMessage.Type.PVE_JOIN_STOP);
    }

    public void SendPveReady()
    {
        Send(OneMessage.Type.PVE_READY, false);
    }

    public void SendPvePing()
    {
        // A ping sent during the raid, without the loading display.
        Send(OneMessage.Type.PVE_GAME_PING_CS, false);
    }

    public void SendPveClear()
    {
        Send(OneMessage.Type.PVE_GAME_CLEAR, false);
    }

    public void SendPveDrawBox(int selectedCard)
    {
        Send(new OneMessage { type = OneMessage.Type.PVE_DRAWBOX, pveDrawbox = new OneMessage.PveDrawbox { select = selectedCard } });
    }

    /// <summary>
    /// The party's PVE_GIVEUP handler kills pveGiveUp.index.
    /// </summary>
    public void SendPveDeath(int index)
    {
        Send(new OneMessage { type = OneMessage.Type.PVE_GIVEUP, pveGiveUp = new OneMessage.PveGiveUp { index = index } }, false);
    }

    public void SendPveAction(int index, int direction, int actionId, int option)
    {
        // index says which party member acts; SendPveDeath uses the same index.
        Send(new OneMessage { type = OneMessage.Type.PVE_ACTION, pveAction = new OneMessage.PveAction { index = index, direction = direction, actionID = actionId, option = option } }, false);
    }

    public void SendPvePositionSync(int index, Vector2 pos)
    {
        Send(new OneMessage { type = OneMessage.Type.PVE_POSITION_SYNC, pvePositionSync = new OneMessage.PvePositionSync { index = index, x = pos.x, y = pos.y } }, false);
    }

    public void SendPveAttackHit(int index, int damage, int skillId, int targetIndex)
    {
        // index is the attacker and targetIndex names the one hit.
        Send(new OneMessage { type = OneMessage.Type.PVE_ATTACK_HIT, pveAttackHit = new OneMessage.PveAttackHit { index = index, damage = damage, skillID = skillId, targetIndex = targetIndex } }, false);
    }

    public void SendPveAttackDamageFont(int index, int damage, bool critical)
    {
        Send(new OneMessage { type = OneMessage.Type.PVE_DAMAGE_FONT, pveDamageFont = new OneMessage.PveDamageFont { index = index, damage = damage, isCritical = critical } }, false);
    }

    public void SendPveMonsterAction(int index, int direction, Vector2 pos, int actionId, bool buff)
    {
        Send(new OneMessage { type = OneMessage.Type.PVE_MONSTERCARD_ACTION, pveMonstercardAction = new OneMessage.PveMonstercardAction { index = index, direction = direction, x = pos.x, y = pos.y, actionID = actionId, buff = buff } }, false);
    }

    public void SendPveMonsterTargetChange(int monsterIndex, int targetIndex)
    {
        // monsterIndex picks the monster and targetIndex its new target.
        Send(new OneMessage { type = OneMessage.Type.PVE_MONSTER_TARGET_CHANGE, pveMonsterTargetChange = new OneMessage.PveMonsterTargetChange { index = monsterIndex, target = targetIndex } }, false);
    }
    #endregion

    #region Platform
    public void PushOnOff(bool on)
    {
        pushOn = on;
    }

    public void UpdateApp(string url)
    {
        Application.OpenURL(url);
    }

    public void CopyToClipBoard(string text)
    {
        clipBoard = text;
    }

    /// <summary>
    /// A fire-and-forget HTTP GET.
    /// </summary>
    public void Get(string url)
    {
        http.GetAsync(url);
    }

    /// <summary>
    /// {message, callback object, callback method, "button1,button2,button3"}: the native dialog
    /// answers the pressed button's index through SendMessage. There is no native dialog here, so
    /// the question is only logged and stays unanswered.
    /// </summary>
    public void FlexibleAlertDlg(object[] args)
    {
        // Only the first element, the message, is used.
        Debug.Log(args[0]);
    }
    #endregion
}
