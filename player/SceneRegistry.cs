// The host's part of Unity for this game (the start): the scenes the code loads, registered with the engine
// stand-in. Each builder makes the scene's root objects with the behaviours the scripts expect there, the
// values an inspector would have set, and the named children scripts look up by name, path or child index
// (the engine makes the children for the other serialised fields once a builder returns).
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityHost;

namespace Player
{
    /// <summary>
    /// Builds each scene in code when the engine loads it by name. Objects are made in the order
    /// their scripts must wake.
    /// </summary>
    public static class SceneRegistry
    {
        // bundleUrl: MainScript.bundleUrl, the HTTP address Patch.txt and State.txt come from ("http://127.0.0.1:H/").
        public static void Register(string bundleUrl)
        {
            // Each name maps to a builder that receives the scene name, but only the pattern
            // entries below use it.
            Scenes.Register("Splash", s => Splash());
            Scenes.Register("MainLoading", s => MainLoading(bundleUrl));
            Scenes.Register("Lobby", s => Lobby());
            // LobbyLoading is a single canvas tagged LobbyLoading, the same tag the MainLoading
            // object gets.
            Scenes.Register("LobbyLoading", s => Obj("LobbyLoading", null, typeof(Canvas), typeof(LobbyLoading)).tag = "LobbyLoading");
            Scenes.Register("InGameUI", s => InGameUI());
            Scenes.Register("ResultPage", s => ResultPage());
            Scenes.Register("PvpResultPage", s => PvpResultPage());
            // Pattern entries match a name only if its layout resource also exists: Stage3b needs
            // Data/pddata/pdStage3b. Stage, Tutorial and PvB names all go to Stage, which reads
            // that layout.
            Scenes.Register(s => Regex.IsMatch(s, @"^(Stage\d+b?|Tutorial|PvB_Stage_\d+)$") && Layout(s), Stage);
            Scenes.Register("PvP_1", s => PvP());
            // Raid names also need a layout resource, though Rade builds the same fixed scene for
            // every number.
            Scenes.Register(s => Regex.IsMatch(s, @"^Rade_\d+$") && Layout(s), s => Rade());
            Scenes.Register("Mini", s => Mini());
            Scenes.Register("GoogleTest", s => GoogleTest());
            Scenes.Register("TestController", s => TestController());
            // The collision matrix is set once, with the scene list, before any scene loads.
            Layers();
        }

        // The project's Physics 2D layer collision matrix: feet land on the ground, the player's body opens blocks
        // (their trigger boxes are on Default) and meets the PvP opponent's body (OtherPlayerController puts it on
        // OtherPlayerBody), each side's attacks hit the other side's hit boxes (and the ground).
        static void Layers()
        {
            // Layer indices, with 0 being Default. Each Only call below lists a layer, then the
            // layers it meets, and the lists mirror each other: Attack lists Hit and MonsterHit,
            // and Hit and MonsterHit both list Attack back. MonsterBody has no row of its own and
            // appears only in Body's.
            const int Ground = 8, MGround = 9, Bot = 14, Player = 15, Body = 16, Attack = 17, Hit = 18, Other = 19, Monster = 20, MonsterBody = 21, MonsterAttack = 22, MonsterHit = 23, OtherBody = 24;
            LayerMatrix.Only(Player, Ground, MGround);
            LayerMatrix.Only(Monster, Ground, MGround);
            // Body meets Default (layer 0), where the blocks' trigger boxes sit, and both kinds of
            // opposing body.
            LayerMatrix.Only(Body, 0, MonsterBody, OtherBody);
            LayerMatrix.Only(OtherBody, Body);
            LayerMatrix.Only(Attack, Ground, MGround, MonsterHit, Hit);
            // Other and MonsterAttack meet the same targets: Ground, MGround and Hit.
            LayerMatrix.Only(Other, Ground, MGround, Hit);
            // Bot meets MonsterHit but not the player's Hit.
            LayerMatrix.Only(Bot, Ground, MGround, MonsterHit);
            LayerMatrix.Only(MonsterAttack, Ground, MGround, Hit);
            LayerMatrix.Only(Hit, Attack, Other, MonsterAttack);
            LayerMatrix.Only(MonsterHit, Attack, Bot);
        }

        #region Building blocks

        /// <summary>
        /// Makes a named object, parents it when a parent is given (null leaves it at the root),
        /// and adds the listed behaviours in order. Creation order is the wake order every builder
        /// relies on.
        /// </summary>
        static GameObject Obj(string name, Transform parent, params Type[] types)
        {
            GameObject go = new GameObject(name);
            if (parent != null)
                go.transform.SetParent(parent);
            foreach (Type t in types)
                Script(go, t);
            return go;
        }

        static Component Script(GameObject go, Type type)
        {
            // Every behaviour added here goes through this method, so a CObjectSound always comes
            // back with a non-null audioClip.
            Component c = go.AddComponent(type);
            if (c is CObjectSound sound && sound.audioClip == null)
                sound.audioClip = new AudioClip[0];   // a serialised array is never null in Unity
            return c;
        }

        // A window's script goes on after the children the builder made, so that they wake first, as Unity wakes
        // the active objects of a loaded scene before a window's Awake hides it.
        static T Script<T>(GameObject go) where T : Component => (T)Script(go, typeof(T));

        /// <summary>
        /// Returns the T among the extra types when one was listed, and otherwise adds T after
        /// them. Add&lt;Button&gt;(n, p, typeof(Image), typeof(Button)) returns the Button already
        /// added, while Add&lt;Text&gt;(n, p) adds a new Text.
        /// </summary>
        static T Add<T>(string name, Transform parent, params Type[] more) where T : Component
        {
            GameObject go = Obj(name, parent, more);
            return go.GetComponent<T>() ?? Script<T>(go);
        }

        /// <summary>
        /// Hides the object and hands it back, so a builder can make, hide and keep an object in
        /// one expression.
        /// </summary>
        static GameObject Off(GameObject go)
        {
            go.SetActive(false);
            return go;
        }

        // Blank objects along a path under root (made where missing), the last one carrying the given behaviours.
        static GameObject At(Transform root, string path, params Type[] types)
        {
            // For "ButtonGround/LevelUpBtn", the first call makes ButtonGround and later calls
            // find it, so sibling paths share one parent. Only the intermediate parts are looked
            // up; the last part is always a new object, even if one with that name exists.
            string[] parts = path.Split('/');
            for (int i = 0; i < parts.Length - 1; i++)
                root = root.Find(parts[i]) ?? Obj(parts[i], root).transform;
            return Obj(parts[parts.Length - 1], root, types);
        }

        static Text Label(string name, Transform parent, string text)
        {
            Text t = Add<Text>(name, parent);
            t.text = text;
            return t;
        }

        // A button wired as the scene wires it in the inspector.
        static Button Btn(string name, Transform parent, string label, UnityAction onClick)
        {
            // The label is a Text child named Text. A null label or handler leaves that part out,
            // for buttons whose script wires them itself.
            Button b = Add<Button>(name, parent, typeof(Image), typeof(Button));
            if (label != null)
                Label("Text", b.transform, label);
            if (onClick != null)
                b.onClick.AddListener(onClick);
            return b;
        }

        // The icon SUB_ItemIcon and SoaItemIcon read by child index: rating image, icon image, level text (then extras).
        static GameObject Icon(string name, Transform parent, Type script, int extra = 0)
        {
            // Children come in a fixed order: Rating 0, Icon 1, Level 2, then Mark0, Mark1 and so
            // on from 3. With extra 2, the fifth child (index 4) is Mark1. The icon's script is
            // added last, after its children.
            GameObject go = Obj(name, parent, typeof(Image));
            if (script == typeof(SUB_ItemIcon))   // it switches its button on and off
                go.AddComponent<Button>();
            Obj("Rating", go.transform, typeof(Image));
            Obj("Icon", go.transform, typeof(Image));
            Obj("Level", go.transform, typeof(Text));
            for (int i = 0; i < extra; i++)
                Obj("Mark" + i, go.transform, typeof(Image));
            Script(go, script);
            return go;
        }

        // The OK (0) and cancel (1) buttons of a popup, wired to its handler.
        static Button[] Answer(GameObject popup, Action<int> onButtonUp)
        {
            // The handlers read the popup's field only at click time, so a caller may pass a
            // lambda over a field it assigns after the popup's script is added.
            return new[] { Btn("Btn_Ok", popup.transform, "OK", () => onButtonUp(0)), Btn("Btn_Cancel", popup.transform, "Cancel", () => onButtonUp(1)) };
        }

        // A scroll view showing rows (or cells) of 100 units, that many at a time.
        static SoaScrollView Scroll(GameObject go, int rows)
        {
            // ViewSize is rows times ItemSize: Scroll(go, 5) shows 500 units, which is five
            // 100-unit rows.
            SoaScrollView view = Script<SoaScrollView>(go);
            view.ItemSize = 100f;
            view.ViewSize = rows * 100f;
            return view;
        }

        // An animation clip's event on an animator the object carries (ClipEvent).
        static void Clip(GameObject go, string trigger, string method)
        {
            // The ClipEvent holds the trigger. When the clip ends, the named method is sent with
            // no argument to the behaviours on that same object.
            ClipEvent clip = go.AddComponent<ClipEvent>();
            clip.Trigger = trigger;
            clip.onEnd.AddListener(() => go.SendMessage(method, null));
        }

        static void Entry(EventTrigger trigger, EventTriggerType id, UnityAction<BaseEventData> call)
        {
            // Always adds a new entry, even when the trigger already has one for that event, so
            // the joystick's two Drag entries both run.
            EventTrigger.Entry entry = new EventTrigger.Entry { eventID = id };
            entry.callback.AddListener(call);
            trigger.triggers.Add(entry);
        }

        static Transform Row(string name, Transform parent, int count, Action<int, Transform> item)
        {
            // Makes an empty container and lets item add the children, passing each index and the
            // container. A count of 0 returns an empty row.
            Transform row = Obj(name, parent).transform;
            for (int i = 0; i < count; i++)
                item(i, row);
            return row;
        }

        // An image with a text child (badges, rune slots).
        static GameObject ImgText(string name, Transform parent)
        {
            // The text is child 0 of the image.
            GameObject go = Obj(name, parent, typeof(Image));
            Obj("Text", go.transform, typeof(Text));
            return go;
        }

        static T[] Icons<T>(string name, Transform parent, int count) where T : Component
        {
            // Names start at 1: ("ObtainIcon", p, 4) makes ObtainIcon1 to ObtainIcon4, each an
            // Icon whose script is T.
            T[] icons = new T[count];
            for (int i = 0; i < count; i++)
                icons[i] = Icon(name + (i + 1), parent, typeof(T)).GetComponent<T>();
            return icons;
        }

        static Camera Cam(string name, bool main)
        {
            // Only the main camera gets the MainCamera tag; the GUI camera stays untagged.
            Camera c = Add<Camera>(name, null);
            if (main)
                c.tag = "MainCamera";
            return c;
        }

        static void Events() => Obj("EventSystem", null, typeof(EventSystem));

        /// <summary>
        /// True when a layout resource exists at Data/pddata/pd plus the scene name. It gates both
        /// the pattern scenes and the boss variant.
        /// </summary>
        static bool Layout(string scene) => Resources.Load<TextAsset>("Data/pddata/pd" + scene) != null;

        // The floor characters and monsters stand on: a solid box on the Ground layer whose top is y = 0.
        static void Land(float from, float to)
        {
            // The box is (to − from) wide and 1 high, centred at y −0.5. Land(−20, 20) gives a box
            // 40 wide centred at x 0, spanning y −1 to 0.
            BoxCollider2D floor = Add<BoxCollider2D>("Floor", Obj("Land", null).transform);
            floor.gameObject.layer = (int)FenneVo.E_Layer_Index.Ground;
            floor.tag = "Floor";
            floor.size = new Vector2(to - from, 1f);
            floor.transform.position = new Vector3((from + to) / 2, -0.5f, 0);
        }

        static Transform Point(string name, float x, float y)
        {
            Transform t = Obj(name, null).transform;
            t.position = new Vector3(x, y, 0);
            return t;
        }

        // The stage camera: ScrollCamera follows the player inside the clipping points.
        static void StageCamera(float left, float right)
        {
            // Only the left and right limits change from scene to scene; the top at y 20 and the
            // bottom at y −5 are the same for every stage.
            ScrollCamera sc = Add<ScrollCamera>("Main Camera", null, typeof(Camera));
            sc.tag = "MainCamera";
            sc.Cliapping_Left = Point("Cliapping_Left", left, 0);
            sc.Cliapping_Right = Point("Cliapping_Right", right, 0);
            sc.Cliapping_Top = Point("Cliapping_Top", 0, 20);
            sc.Cliapping_Bottom = Point("Cliapping_Bottom", 0, -5);
        }

        #endregion

        #region Title

        static void Splash()
        {
            Events();
            Cam("Main Camera", true);
            // SoundMgr gets an empty clip array rather than null.
            Obj("SoundMgr", null, typeof(SoundMgr)).GetComponent<SoundMgr>().ArrClip = new AudioClip[0];
            GameObject root = Obj("Splash", null, typeof(Canvas), typeof(Splash));
            Splash splash = root.GetComponent<Splash>();
            splash.canvas = root.GetComponent<Canvas>();
            splash.backgroundPiece = new[] { Add<Image>("BackGround_1", root.transform), Add<Image>("BackGround_2", root.transform) };
        }

        static void MainLoading(string bundleUrl)
        {
            Events();
            Cam("Main Camera", true);
            GameObject loading = Obj("MainLoading", null, typeof(Canvas), typeof(MainLoading));
            loading.tag = "LobbyLoading";   // UI_CharacterSelect sends it SelfDestroy once the lobby is up
            GameObject title = Obj("Title", null, typeof(Canvas), typeof(GraphicRaycaster), typeof(MainScript));
            MainScript main = title.GetComponent<MainScript>();
            main.bundleUrl = bundleUrl;
            // Two empty clip slots.
            main.audioClip = new AudioClip[2];
            main.mainLoading = loading.GetComponent<MainLoading>();

            // The login buttons start hidden under CollectLoginBtn. Each passes its login type to
            // SelectLoginType as an int.
            main.CollectLoginBtn = Off(Obj("CollectLoginBtn", title.transform));
            Btn("Btn_Google", main.CollectLoginBtn.transform, "Google", () => main.SelectLoginType((int)com.zalronix.p2.OneMessage.InterType.INTER_GOOGLE));
            Btn("Btn_Guest", main.CollectLoginBtn.transform, "Guest", () => main.SelectLoginType((int)com.zalronix.p2.OneMessage.InterType.INTER_NONE));

            main.serverSelect = Obj("ServerSelect", title.transform);
            main.txtServer = Label("Txt_Server", main.serverSelect.transform, "");
            // Start sends 0 and the server list button sends 1 to the same OnButtonUp.
            main.buttonStart = Btn("Btn_Start", main.serverSelect.transform, "Start", () => main.OnButtonUp(0));
            Btn("Btn_ServerList", main.serverSelect.transform, "Server list", () => main.OnButtonUp(1));

            // The notice and MainScript are linked both ways, and the notice is hidden last, after
            // its children exist.
            PoP_Notice notice = Add<PoP_Notice>("PoP_Notice", title.transform);
            notice._MainScript = main;
            notice.txtNoti = Label("Txt_Notice", notice.transform, "");
            Btn("Btn_Close", notice.transform, "X", () => notice.OnBaseButtonUp(0));
            main.pu_Notice = notice;
            Off(notice.gameObject);
        }

        #endregion

        #region Lobby

        static SUB_RatingStar Stars(string name, Transform parent)
        {
            // Five star images are made in a row, and SUB_RatingStar goes on the row after them.
            return Script<SUB_RatingStar>(Row(name, parent, 5, (i, r) => Obj("Star" + i, r, typeof(Image))).gameObject);
        }

        // A card slot as SUB_MonsterBottom reads it: its image, a level text and five rating stars.
        static SUB_MonsterBottom Bottom(string name, Transform parent)
        {
            // The card image is on the object itself; its children are the Level text at 0 and the
            // star row at 1.
            GameObject go = Obj(name, parent, typeof(Image));
            Obj("Level", go.transform, typeof(Text));
            Stars("Star", go.transform);
            return Script<SUB_MonsterBottom>(go);
        }

        static SUB_MonsterBottom[] Bottoms(string name, Transform parent, int count)
        {
            // Names start at 1, as in MonsterBottom1 and MonsterBottom2.
            SUB_MonsterBottom[] list = new SUB_MonsterBottom[count];
            for (int i = 0; i < count; i++)
                list[i] = Bottom(name + (i + 1), parent);
            return list;
        }

        // Wake order is creation order: the event system and cameras, PopupMgr (it finds the windows by name),
        // the popups, then the windows, UI_CharacterSelect last (its Awake opens the first window).
        static void Lobby()
        {
            Events();
            Cam("Main Camera", true);
            Cam("GUI Camera", false);
            Obj("EffectManager", null, typeof(EffectManager));   // the card skills' and the monster book's effects

            // PopupMgr sits on the PopUp canvas, made before any popup or window, and every popup
            // below becomes a child of it.
            GameObject popUp = Obj("PopUp", null, typeof(Canvas), typeof(GraphicRaycaster), typeof(PopupMgr));
            Transform pop = popUp.transform;
            PopupMgr mgr = popUp.GetComponent<PopupMgr>();
            // Window is a separate root canvas that holds the windows; it is not under PopUp.
            GameObject window = Obj("Window", null, typeof(Canvas), typeof(GraphicRaycaster));
            Transform win = window.transform;
            mgr.Window = win;
            mgr.MonsterCard = new Transform[4];   // MonsterSummons walks four view slots
            mgr.cardSkillPos = Obj("cardSkillPos", pop).transform;
            mgr.cardSkillPos.localPosition = new Vector3(0, -65, 0);   // the card skill previews play mid-window, clear of the showcase monsters at the origin

            mgr.puTopPlayerInfo = Add<TopPlayerInfo>("TopPlayerInfo", pop);
            GameObject go = Obj("Pop_CharacterSlotBuy", pop);
            // mgr.CharacterSlotBuyPopup is still null here. The handler reads it only on a click,
            // after the next line sets it.
            Answer(go, n => mgr.CharacterSlotBuyPopup.OnButtonUp(n));
            mgr.CharacterSlotBuyPopup = Script<Pop_CharacterSlotBuy>(go);
            mgr.CharacterInfo = Add<Pop_CharacterInfo>("Pop_CharacterInfo", pop);
            go = Obj("Pop_EquipItemInfo", pop);
            // Both paths share the one ButtonGround child that the first call makes.
            At(go.transform, "ButtonGround/LevelUpBtn", typeof(Image), typeof(Button));
            At(go.transform, "ButtonGround/UpGradeBtn", typeof(Image), typeof(Button));
            mgr.EquipItemInfo = Script<Pop_EquipItemInfo>(go);
            go = Obj("Pop_InvanItemInfo", pop);
            Transform buttons = Obj("ButtonGround", go.transform).transform;   // equip, upgrade, sell: Awake takes child 2
            Image equipImg = Add<Image>("EquipBtn", buttons, typeof(Button));
            Image upgradeImg = Add<Image>("UpGradeBtn", buttons, typeof(Button));
            Obj("SellBtn", buttons, typeof(Image), typeof(Button));
            // LevelUpBtn is added after SellBtn, so it becomes child 3 and leaves child 2 where it
            // is.
            Image levelUpImg = Add<Image>("LevelUpBtn", buttons, typeof(Button));
            mgr.InvanItemInfo = Script<Pop_InvanItemInfo>(go);
            mgr.InvanItemInfo.EquipBtnImg = equipImg;
            mgr.InvanItemInfo.UpGradeBtnImg = upgradeImg;
            mgr.InvanItemInfo.LevelUpBtnImg = levelUpImg;
            go = Obj("Pop_EquipItemSell", pop);
            // Buy and Sell both answer Ok; only Cancel sends a different value.
            Button sellBuy = Btn("BuyBtn", go.transform, "Buy", () => mgr.ItemSell.OnButtonUp((int)Respond.Ok));
            Button sellSell = Btn("SellBtn", go.transform, "Sell", () => mgr.ItemSell.OnButtonUp((int)Respond.Ok));
            Button sellCancel = Btn("CancelBtn", go.transform, "Cancel", () => mgr.ItemSell.OnButtonUp((int)Respond.Cancel));
            mgr.ItemSell = Script<Pop_EquipItemSell>(go);
            mgr.ItemSell.BuyBtn = sellBuy;
            mgr.ItemSell.SellBtn = sellSell;
            mgr.ItemSell.CancelBtn = sellCancel;

            go = Obj("Pop_ItemLevelUp", pop, typeof(Animator));
            // Five material icons and two enchant icons, each set in its own row.
            Transform items = Row("ItemCollect", go.transform, 5, (i, r) => Icon("Item" + i, r, typeof(SUB_ItemIcon)));
            Transform enchant = Row("InchantItemCollect", go.transform, 2, (i, r) => Icon("Item" + i, r, typeof(SUB_ItemIcon)));
            At(go.transform, "LevelUpBtn", typeof(Image), typeof(Button));
            At(go.transform, "CancelBtn", typeof(Image), typeof(Button));
            mgr.puItemLevelUp = Script<Pop_ItemLevelUp>(go);
            mgr.puItemLevelUp.ItemCollect = items;
            mgr.puItemLevelUp.InchantItemCollect = enchant;

            go = Obj("Pop_MonsterSelect", pop);
            Transform selectImage = Row("SelectImage", go.transform, 6, (i, r) => Obj("Select" + i, r, typeof(Image)));   // five picks and the newest
            GameObject scroll = Obj("ScrollView", go.transform, typeof(EventTrigger));
            // 35 card slots under the scroll; five 100-unit rows show at a time (ViewSize 500).
            Bottoms("Monster", scroll.transform, 35);
            Transform runes = Row("RuneIcon", go.transform, 4, (i, r) => ImgText("Rune" + i, r));
            Pop_MonsterSelect select = Script<Pop_MonsterSelect>(go);
            select.TransSelectImage = selectImage;
            select.ScrollView = Scroll(scroll, 5);
            select.TransRuneIcon = runes;
            mgr.puMonsterSelect = select;

            go = Obj("Pop_MonsterRuneEquip", pop);
            // No label and no handler: the rune-equip popup is only given the button.
            Button equipBtn = Btn("EquipBtn", go.transform, null, null);
            mgr.puMonsterRuneEquip = Script<Pop_MonsterRuneEquip>(go);
            mgr.puMonsterRuneEquip.equipBtn = equipBtn;
            go = Obj("Pop_CommonSelectWin", pop);
            Answer(go, n => mgr.puCommonSelectWin.OnButtonUp(n));
            mgr.puCommonSelectWin = Script<Pop_CommonSelectWin>(go);
            go = Obj("Pop_QuestionCash", pop);
            // Only the OK button's transform is kept.
            Transform ok = Answer(go, n => mgr.puQuestionCash.OnButtonUp(n))[0].transform;
            mgr.puQuestionCash = Script<Pop_QuestionCash>(go);
            mgr.puQuestionCash.trfOKBtn = ok;
            go = Obj("Pop_CommonWarning", pop);
            Button[] answer = Answer(go, n => mgr.puCommonWarning.OnButtonUp(n));
            mgr.puCommonWarning = Script<Pop_CommonWarning>(go);
            mgr.puCommonWarning.Btn_Ok = answer[0];
            mgr.puCommonWarning.Btn_Cancle = answer[1];
            answer[0].image.enabled = answer[1].image.enabled = false;   // Replace shows the ones a warning uses

            go = Obj("Pop_SoulShop", pop);
            scroll = Obj("SellItemScroll", go.transform, typeof(EventTrigger));
            SUB_ItemIcon[] itemIcons = new SUB_ItemIcon[5];
            SUB_MonsterBottom[] monsterIcons = new SUB_MonsterBottom[5];
            for (int i = 0; i < 5; i++)   // the scroll's children are the rows, each with its item and card icon
            {
                // All five rows share the name SellItemBtn, so they are told apart by index. Each
                // holds its item icon first and its card icon second.
                Transform sell = Obj("SellItemBtn", scroll.transform).transform;
                itemIcons[i] = Icon("SellItem_" + (i + 1), sell, typeof(SUB_ItemIcon)).GetComponent<SUB_ItemIcon>();
                monsterIcons[i] = Bottom("SellMonster_" + (i + 1), sell);
            }
            Transform buy = Obj("BuyWindow", go.transform).transform;
            Btn("BuyBtn", buy, null, null);
            SUB_ItemIcon popupItem = Icon("PopupItemIcon", buy, typeof(SUB_ItemIcon)).GetComponent<SUB_ItemIcon>();
            SUB_MonsterBottom popupMonster = Bottom("PopupMonsterIcon", buy);
            // The result icons sit on the shop itself, outside the buy window.
            SUB_ItemIcon resultItem = Icon("ResultItemIcon", go.transform, typeof(SUB_ItemIcon)).GetComponent<SUB_ItemIcon>();
            SUB_MonsterBottom resultMonster = Bottom("ResultMonsterIcon", go.transform);
            Pop_SoulShop soul = Script<Pop_SoulShop>(go);
            soul.ScrollView = Scroll(scroll, 4);   // row 1 above the view, goods in rows 2-5
            soul.ItemIcon = itemIcons;
            soul.MonsterIcon = monsterIcons;
            soul.TransBuyPopup = buy;
            soul.PopupItemIcon = popupItem;
            soul.PopupMonsterIcon = popupMonster;
            soul.ResultItemIcon = resultItem;
            soul.ResultMonsterIcon = resultMonster;
            mgr.puSoulShop = soul;

            go = Obj("Pop_AchievementAlarm", pop);
            for (int i = 0; i < 3; i++)   // the first three children are the alarm cards, each with its title first
                Obj("Title", Obj("Alarm" + i, go.transform, typeof(Image)).transform, typeof(Text));
            mgr.puAchievementAlarm = Script<Pop_AchievementAlarm>(go);
            mgr.puAchievementAlarm.nImageWidth = 300;   // a card slides in 300 px, stays 2 s, slides out
            mgr.puAchievementAlarm.nImageHeight = 80;
            mgr.puAchievementAlarm.fMoveSpeed = 1f;
            mgr.puAchievementAlarm.fActionTime = 2f;
            mgr.puAchievementAlarm.nInsertDelayTime = 0.5f;
            go = Obj("Pop_OpenCard", pop);
            SoaItemIcon cardIcon = Icon("itemIcon", go.transform, typeof(SoaItemIcon)).GetComponent<SoaItemIcon>();
            mgr.puOpenCard = Script<Pop_OpenCard>(go);
            mgr.puOpenCard.itemIcon = cardIcon;
            // Five empty rating sprite slots.
            mgr.puOpenCard.itemRatings = new Sprite[5];
            // The shadow starts with its image switched off.
            ShadowBackGround shadow = Add<ShadowBackGround>("ShadowBackGround", pop, typeof(Image));
            shadow.BackGround = shadow.GetComponent<Image>();
            shadow.BackGround.enabled = false;
            Obj("LackBackGround", pop, typeof(Image));

            go = Obj("UI_Lobby", win);
            // Two deck slots, MonsterBottom1 and MonsterBottom2, are made before UI_Lobby so they
            // wake first.
            SUB_MonsterBottom[] deck = Bottoms("MonsterBottom", go.transform, 2);
            Button mine = Btn("MineBtn", go.transform, null, null);
            UI_Lobby lobby = Script<UI_Lobby>(go);
            lobby.sub_MonsterBottom = deck;
            // Four empty monster spots.
            lobby.MonsterPos = new Transform[4];
            lobby.BtnPos = new Transform[19];   // where the lobby tutorials point (TutorialMgr)
            // The mine button is wired once the script exists and sends 14 to OnButtonUp.
            mine.onClick.AddListener(() => lobby.OnButtonUp(14));

            go = Obj("UI_Equipment", win);
            Transform equipItem = Obj("EquipItem", go.transform).transform;
            // Seven equipment slots sit directly under EquipItem, named and ordered as the array
            // lists them.
            foreach (string slot in new[] { "WeaponBtn", "HelmetBtn", "ArmorBtn", "GlovesBtn", "ShoesBtn", "NecklaceBtn", "RingBtn" })
                Icon(slot, equipItem, typeof(SUB_ItemIcon));
            Transform costume = Row("CostumeItem", go.transform, 2, (i, r) => Icon("Costume" + i, r, typeof(SUB_ItemIcon)));
            // 24 inventory icons inside one row object, which storage also receives.
            Transform invan = Row("InvanItem", go.transform, 24, (i, r) => Icon("Invan" + i, r, typeof(SUB_ItemIcon)));
            At(go.transform, "BackBtn", typeof(Image), typeof(Button));
            UI_Equipment equip = Script<UI_Equipment>(go);
            equip.EquipItemCollect = equipItem;
            equip.CostumeItemCollect = costume;
            equip.InvanItemCollect = invan;

            go = Obj("UI_Storage", win);
            Transform stored = Row("StorageItem", go.transform, 25, (i, r) => Icon("Storage" + i, r, typeof(SUB_ItemIcon)));
            UI_Storage storage = Script<UI_Storage>(go);
            storage.StorageItemCollect = stored;
            storage.InvanItemCollect = invan;   // the one inventory grid, moved to the open window

            // The card window and the shop are built between storage and the achievement window,
            // which fixes their place in the wake order.
            Lobby_MonsterCard(win);
            // The monster book's prefab (PopupMgr opens it) stands its preview model where the card window's stands.
            Resources.Load<UI_MonsterBook>("UI_Prefab/UI_MonsterBook").MonsterPos.localPosition = new Vector3(-365, -65, 0);
            Lobby_Shop(win);

            go = Obj("UI_AchieveMent", win);
            scroll = Obj("ScrollView", go.transform, typeof(EventTrigger));
            for (int i = 0; i < 5; i++)   // each row: reward button (count text), title, text, gauge (fill), gauge text, x2, highlight, done
            {
                // A row's children, in order: Reward 0 (a button whose Text is its own child 0),
                // Title 1, Explication 2, Gauge 3, GaugeText 4, RewardX2 5, HighLight 6,
                // Completion 7.
                Transform row = Obj("Row" + i, scroll.transform, typeof(Image)).transform;
                Obj("Text", Obj("Reward", row, typeof(Image), typeof(Button)).transform, typeof(Text));
                Obj("Title", row, typeof(Text));
                Obj("Explication", row, typeof(Text));
                GameObject gauge = Obj("Gauge", row);
                Obj("Fill", gauge.transform, typeof(Image));
                // The gauge's bar is its first child, Fill.
                Script<GaugeBar>(gauge).Bar_Rect = (RectTransform)gauge.transform.GetChild(0);
                Obj("GaugeText", row, typeof(Text));
                Obj("RewardX2", row, typeof(Image));
                Obj("HighLight", row, typeof(Image));
                Obj("Completion", row, typeof(Image));
            }
            UI_AchieveMent achieve = Script<UI_AchieveMent>(go);
            // Five empty new-achievement image slots.
            achieve.ImgNewAchieveMent = new Image[5];
            achieve.ScrollView = Scroll(scroll, 4);   // Row0 above the view
            for (int i = 0; i < 5; i++)   // the rows' reward buttons claim, the tabs: daily, weekly, then data display kinds 0-2
            {
                // n copies i for each lambda. The lambdas run after the loop, when i is already 5,
                // so without the copy they would all see 5.
                int n = i;
                // Child 0 of row i is its Reward button.
                scroll.transform.GetChild(i).GetChild(0).GetComponent<Button>().onClick.AddListener(() => achieve.OnButtonUp(n));
                achieve.btTabButton[i] = Btn("Tab" + i, go.transform, null, () => achieve.OnTapButtonUp(n));
            }
            Btn("Btn_Back", go.transform, "Back", achieve.OnBackButton);

            go = Obj("UI_CharacterSelect", win);
            // The six character slots go under SlideView.
            RectTransform slide = (RectTransform)Obj("SlideView", go.transform).transform;
            // Declared null before the lambdas that use it; they run only on a click, after the
            // script is assigned below.
            UI_CharacterSelect characters = null;
            for (int i = 0; i < 6; i++)
            {
                int slot = i;
                Btn("Slot" + i, slide, "", () => characters.OnSelectUp(slot));
            }
            string[] names = { "Btn_Create", "Btn_Delete", "Btn_Left", "Btn_Right", "Btn_Start" };
            for (int i = 0; i < names.Length; i++)
            {
                int n = i;
                // Substring(4) drops the Btn_ prefix, so the labels read Create, Delete, Left,
                // Right and Start, and OnButtonUp receives their positions 0 to 4.
                Btn(names[i], go.transform, names[i].Substring(4), () => characters.OnButtonUp(n));
            }
            // Added as the last of the lobby's objects, after its slots and buttons.
            characters = Script<UI_CharacterSelect>(go);
            characters.SlideView = slide;
        }

        // The card window: its pages and the child layouts their Awake reads.
        static void Lobby_MonsterCard(Transform win)
        {
            GameObject go = Obj("UI_MonsterCard", win);
            // Every page goes under ChoicePage, and all of them are hidden together at the end.
            Transform pages = Obj("ChoicePage", go.transform).transform;

            GameObject page = Obj("StatPage", pages);
            Transform statRunes = Row("RuneIcon", page.transform, 4, (i, r) =>
            {
                Transform slot = Obj("Rune" + i, r).transform;   // the icon first, then the count
                Obj("Icon", slot, typeof(Image));
                Obj("Count", slot, typeof(Text));
            });
            SUB_MonsterBottom statIcon = Bottom("MonsterIcon", page.transform);
            UI_MonsterStatPage stat = Script<UI_MonsterStatPage>(page);
            stat.TransRuneIcon = statRunes;
            stat.sub_MonsterBottom = statIcon;

            page = Obj("EquipPage", pages);
            Transform[] equipRunes = new Transform[2];
            // Two rune rows, RuneIcon0 and RuneIcon1, each holding four image-and-text slots.
            for (int k = 0; k < 2; k++)
                equipRunes[k] = Row("RuneIcon" + k, page.transform, 4, (i, r) => ImgText("Rune" + i, r));
            // Monster_1 and Monster_2 are both under one EquipBtn object.
            SUB_MonsterBottom[] equipped = Bottoms("Monster_", Obj("EquipBtn", page.transform).transform, 2);
            UI_MonsterEquipPage equip = Script<UI_MonsterEquipPage>(page);
            equip.TransRuneIcon = equipRunes;
            equip.sub_MonsterBottom = equipped;

            page = Obj("RunePage", pages);
            Transform equipRune = Row("EquipBtn", page.transform, 4, (i, r) =>
            {
                // Each equip slot is a button with Icon at 0, HighLight at 1, and at 2 a Count
                // image whose text is its child.
                Transform slot = Obj("Equip_" + (i + 1), r, typeof(Image), typeof(Button)).transform;
                Obj("Icon", slot, typeof(Image));
                Obj("HighLight", slot, typeof(Image));
                ImgText("Count", slot);
            });
            // Ten inventory rune slots, Arr_1 to Arr_10.
            Transform invanRune = Row("InvanBtn", page.transform, 10, (i, r) => ImgText("Arr_" + (i + 1), r));
            UI_MonsterRunePage rune = Script<UI_MonsterRunePage>(page);
            rune.EquipRuneCollet = equipRune;
            rune.InvanRuneCollect = invanRune;

            page = Obj("RatingPage", pages);
            SoaItemIcon piece = Icon("pieceIcon", page.transform, typeof(SoaItemIcon)).GetComponent<SoaItemIcon>();
            SoaItemIcon soul = Icon("soulIcon", page.transform, typeof(SoaItemIcon)).GetComponent<SoaItemIcon>();
            SUB_MonsterBottom ratingTarget = Bottom("targetIcon", page.transform);
            UI_RatingUpPage rating = Script<UI_RatingUpPage>(page);
            rating.targetIcon = ratingTarget;
            rating.pieceIcon = piece;
            rating.soulIcon = soul;

            // The level-up and combination pages carry an Animator; when their Action clip ends,
            // EndAnimation is sent to the page.
            page = Obj("LevelUpPage", pages, typeof(Animator));
            SUB_MonsterBottom[] material = Bottoms("Material", page.transform, 5);
            SUB_MonsterBottom[] target = Bottoms("Target", page.transform, 2);
            UI_MonsterLevelPage levelUp = Script<UI_MonsterLevelPage>(page);
            Clip(page, "Action", "EndAnimation");
            levelUp.material = material;
            levelUp.levelUpTarget = target;

            page = Obj("CombinationPage", pages, typeof(Animator));
            // Four star rows, in the same order as the four fields set below.
            SUB_RatingStar[] stars = { Stars("BeforeRating", page.transform), Stars("AfterRating", page.transform), Stars("ratingSubject1", page.transform), Stars("ratingSubject2", page.transform) };
            UI_MonsterCombinationPage combination = Script<UI_MonsterCombinationPage>(page);
            Clip(page, "Action", "EndAnimation");
            combination.BeforeRating = stars[0];
            combination.AfterRating = stars[1];
            combination.ratingSubject1 = stars[2];
            combination.ratingSubject2 = stars[3];

            page = Obj("MakingPage", pages);
            SUB_MonsterBottom makingTarget = Bottom("targetIcon", page.transform);
            GameObject pieceScroll = Obj("scrollPiece", page.transform, typeof(EventTrigger));
            // With two extras, each icon's children are Rating, Icon, Level, Mark0 and Mark1, so
            // GetChild(4) is Mark1, which receives the Plus image.
            for (int i = 0; i < 10; i++)   // the soul, then the pieces, five a row: child 4 is the blind, its child the plus
                Obj("Plus", Icon("Piece" + i, pieceScroll.transform, typeof(SoaItemIcon), 2).transform.GetChild(4), typeof(Image));
            UI_MakingPage making = Script<UI_MakingPage>(page);
            // One 100-unit row shows at a time (ViewSize 100).
            making.scrollPiece = Scroll(pieceScroll, 1);
            making.targetIcon = makingTarget;
            // The first At call makes ChoiceBtn and the other four find it.
            foreach (string b in new[] { "StatBtn", "EquipBtn", "LevelUpBtn", "CombinationBtn", "RuneBtn" })
                At(go.transform, "ChoiceBtn/" + b, typeof(Image), typeof(Button));
            // At with no behaviours gives a blank BottomMonsterIcon, which then holds eight slots,
            // Icon_1 to Icon_8.
            SUB_MonsterBottom[] bottoms = Bottoms("Icon_", At(go.transform, "BottomImage/BottomMonsterIcon").transform, 8);
            Transform monsterPos = Obj("MonsterPosition", go.transform).transform;
            monsterPos.localPosition = new Vector3(-365, -65, 0);   // the preview model stands left (where FullAni plays), clear of the card skill
            At(go.transform, "BackBtn", typeof(Image), typeof(Button));

            Ui_MonsterCard card = Script<Ui_MonsterCard>(go);
            card.ui_StatPage = stat;
            card.ui_EquipPage = equip;
            card.ui_RunePage = rune;
            card.ui_RatingPage = rating;
            card.ui_LevelUpPage = levelUp;
            card.ui_CombinationPage = combination;
            card.ui_MackingPage = making;
            card.sub_MonsterBottom = bottoms;
            card.MonsterPos = monsterPos;
            // The card list scroll shows six rows, 600 units.
            card.ScrollView = Scroll(Obj("ScrollView", go.transform, typeof(EventTrigger)), 6);
            foreach (Transform p in pages)   // each page's SetActive shows it
                p.gameObject.SetActive(false);
        }

        // The shop window: item rows (icon, free badge), costume rows (icon, name, price) and the tab group.
        static void Lobby_Shop(Transform win)
        {
            GameObject go = Obj("UI_Shop", win);
            Transform[] shopItems = new Transform[5];
            for (int i = 0; i < 5; i++)
            {
                // Each shop item is a button with Icon at 0 and a Free badge at 1.
                Transform item = Obj("ShopItem" + i, go.transform, typeof(Image), typeof(Button)).transform;
                Obj("Icon", item, typeof(Image));
                ImgText("Free", item);
                shopItems[i] = item;
            }
            Transform sellCostume = Obj("SellCostume", go.transform).transform;
            // Twelve costume entries, each with Icon 0, Name 1 and Money 2 (an image with its
            // text).
            Row("Costumes", sellCostume, 12, (i, r) =>
            {
                Transform icon = Obj("Costume" + i, r, typeof(Image), typeof(Button)).transform;
                Obj("Icon", icon, typeof(Image));
                Obj("Name", icon, typeof(Text));
                ImgText("Money", icon);
            });
            // CostumeCharacter's children are BackGround, CharacterPos, Frame, then the Option row
            // of two texts.
            Transform character = Obj("CostumeCharacter", go.transform).transform;
            Obj("BackGround", character, typeof(Image));
            Obj("CharacterPos", character);
            Obj("Frame", character, typeof(Image));
            Row("Option", character, 2, (i, r) => Obj("Text" + i, r, typeof(Text)));
            GameObject radio = Obj("RadioBtn", go.transform);
            // One radio button for each name in UI_Shop.Tab, in the enum's order; the group script
            // goes on their parent after them.
            foreach (string tab in Enum.GetNames(typeof(UI_Shop.Tab)))
                Script<Radio_Button>(Obj(tab, radio.transform, typeof(Image), typeof(EventTrigger)));
            Radio_Group group = Script<Radio_Group>(radio);

            UI_Shop shop = Script<UI_Shop>(go);
            shop.ShopItemTrans = shopItems;
            shop.TransSellCostume = sellCostume;
            shop.TransCostumeCharacter = character;
            shop.RadioBtn = group;
            // Item i's button sends i to ItemSelectButtonUp, and n keeps each index.
            for (int i = 0; i < 5; i++)
            {
                int n = i;
                shopItems[i].GetComponent<Button>().onClick.AddListener(() => shop.ItemSelectButtonUp(n));
            }
        }

        #endregion

        #region In game

        // loading: with StageLoading, which makes the Gamer from the chosen character and loads the stage.
        static void InGameUI(bool loading = true)
        {
            Events();
            Cam("GUI Camera", false);
            Obj("EffectManager", null, typeof(EffectManager));   // the characters' skills, cards and hit effects
            GameObject root = Obj("InGameUI", null, typeof(Canvas), typeof(GraphicRaycaster));
            Transform ui = root.transform;
            // The stick's touch area, with the scene's EventTrigger entries: touch, drag and release move it, a swipe down drops.
            GameObject stick = Obj("Joystick", ui);
            EventTrigger touch = Add<EventTrigger>("touchRect", stick.transform, typeof(Image));
            Joystick joystick = Script<Joystick>(stick);
            // Entries are added in this order, and Drag gets two, so every drag runs TouchDrag and
            // then SlideDrag.
            Entry(touch, EventTriggerType.PointerDown, joystick.TouchDown);
            Entry(touch, EventTriggerType.Drag, joystick.TouchDrag);
            Entry(touch, EventTriggerType.EndDrag, joystick.TouchEndDrag);
            Entry(touch, EventTriggerType.PointerUp, joystick.TouchUp);
            Entry(touch, EventTriggerType.BeginDrag, joystick.SlideBeginDrag);
            Entry(touch, EventTriggerType.Drag, joystick.SlideDrag);
            InGameBtn[] cards = new InGameBtn[2];
            SoaItemIcon[] cardIcons = new SoaItemIcon[2];
            for (int i = 0; i < 2; i++)   // the card button's fifth child is its "ready" mark
            {
                // Icons with two extra marks have the children Rating, Icon, Level, Mark0 and
                // Mark1. Icon adds the SoaItemIcon, and InGameBtn is added after it.
                GameObject b = Icon("CardBtn" + i, ui, typeof(SoaItemIcon), 2);
                cardIcons[i] = b.GetComponent<SoaItemIcon>();
                // Both card icons are set as in-game monster cards.
                cardIcons[i].IconType = SoaItemIcon.E_Icon_Type.INGAME_MONSTERCARD;
                cards[i] = Script<InGameBtn>(b);
            }
            GameObject counter = Obj("Counter", ui);
            // RadeTimeCount and PvpCounter start hidden under Counter.
            Off(Obj("RadeTimeCount", counter.transform));
            GameObject pvp = Off(Obj("PvpCounter", counter.transform));
            Transform frame = Obj("Frame", pvp.transform).transform;
            foreach (string n in new[] { "Timer", "Label", "Versus" })   // PvB hides child 0 / child 2
                Obj(n, frame, typeof(Image));
            // OtherCharacter, Option and the auto toggle also start hidden.
            Off(Obj("OtherCharacter", ui));
            GameObject option = Off(Obj("Option", ui, typeof(Image), typeof(Button)));
            Toggle auto = Off(Obj("AutoBtnToggle", ui, typeof(Image), typeof(Toggle))).GetComponent<Toggle>();
            Label("Text", auto.transform, "Auto");

            PopupIngameCommon common = Add<PopupIngameCommon>("PopupIngameCommon", ui);   // opened by CommonPopupOpen
            // The three buttons send E_MB's Ok, Cancel and Ads values as ints. The popup is hidden
            // once they exist.
            common.BtnOk = Btn("BtnOk", common.transform, "OK", () => common.OnButtonUp((int)FenneVo.E_MB.Ok));
            common.BtnCancel = Btn("BtnCancel", common.transform, "Cancel", () => common.OnButtonUp((int)FenneVo.E_MB.Cancel));
            Btn("BtnAds", common.transform, "Ad", () => common.OnButtonUp((int)FenneVo.E_MB.Ads));
            Off(common.gameObject);
            SpriteFont combo = Add<SpriteFont>("ComboFont", ui, typeof(Animator));
            // A highlight material loaded from Resources.
            combo.HighLight = Resources.Load<Material>("Material/SpriteFontHighLight");

            // Each control under the base the tutorial hides and shows, with the inspector's normal, pressed and
            // cooling-down sprites (the tutorial's guard lessons wait for IsHighLight, the pressed one).
            InGameBtn[] Pad(string name, int count)
            {
                // Each pad is its own Base object under the UI, so a control's base can be taken
                // as its parent.
                Transform pad = Obj(name + "Base", ui).transform;
                InGameBtn[] list = new InGameBtn[count];
                for (int i = 0; i < count; i++)
                {
                    // A single control keeps the bare name (AttackBtn), while several get indices
                    // (SkillBtn0 to SkillBtn2).
                    list[i] = Add<InGameBtn>(count == 1 ? name : name + i, pad, typeof(Image), typeof(EventTrigger));
                    list[i].BtnNomal = Resources.Load<Sprite>("InGameBtn/Normal");
                    list[i].BtnClick = Resources.Load<Sprite>("InGameBtn/Click");
                    list[i].BtnInActive = Resources.Load<Sprite>("InGameBtn/InActive");
                }
                return list;
            }
            InGameBtn[] skills = Pad("SkillBtn", 3);
            InGameBtn attack = Pad("AttackBtn", 1)[0], jump = Pad("JumpBtn", 1)[0], downJump = Pad("DownJumpBtn", 1)[0], avoid = Pad("AvoidBtn", 1)[0];

            // StageLoading goes on before InterfaceMgr, and both come after every UI child. The
            // test scene passes false and makes its Gamer itself.
            if (loading)
                Script<StageLoading>(root);
            InterfaceMgr mgr = Script<InterfaceMgr>(root);
            // Each base is the control's parent, the Base object that Pad made.
            mgr.SkillBtnBase = skills[0].transform.parent.gameObject;
            mgr.AttackBtn = attack;
            mgr.AttackBtnBase = attack.transform.parent.gameObject;
            mgr.JumpBtn = jump;
            mgr.JumpBtnBase = jump.transform.parent.gameObject;
            mgr.DownJumpBtn = downJump;
            mgr.DownJumpBtnBase = downJump.transform.parent.gameObject;
            mgr.AvoidBtn = avoid;
            mgr.AvoidBtnBase = avoid.transform.parent.gameObject;
            mgr.ui_IngameCommon = common;
            mgr.ComboFont = combo;
            mgr.CardBtn = cards;
            mgr.CardIcon = cardIcons;
            mgr.SkillBtn = skills;
            // Four skill-progress and dot slots and two card-progress slots, all empty;
            // alphaChangeUI is an empty array rather than null.
            mgr.ProgressSkill = new Image[4];
            mgr.DotStand = new Transform[4];
            mgr.ProgressCard = new Image[2];
            mgr.alphaChangeUI = new Image[0];
            mgr.AutoBtnToggle = auto;
            // The toggle and the option button are wired once the manager exists.
            auto.onValueChanged.AddListener(mgr.ToggleAutoHunting);
            option.GetComponent<Button>().onClick.AddListener(mgr.OptionTouchUp);
        }

        // Stage{n}, Stage{n}b, Tutorial, PvB_Stage_{n}: the blocks the layout names, in its order, 20 apart from x = 10.
        static void Stage(string scene)
        {
            // Blocks stand 20 apart starting at x 10. With three blocks they sit at 10, 30 and 50;
            // end is 70, the camera spans −10 to 80, the floor −20 to 90, and the goal sits at 70.
            List<FenneVo.PDBlockData> layout = ChapterData.GetPDData(scene);
            float end = 10 + 20 * layout.Count;
            StageCamera(-10, end + 10);
            Land(-20, end + 20);
            GameController game = Add<GameController>("GameController", null);
            game.tag = "GameController";
            game.StartPosition = Point("StartPosition", 0, 1);
            game.GoalPosition = Point("GoalPosition", end, 1);
            // A boss stage is pending when this scene is not itself a b variant and a b layout
            // exists: Stage2 with pdStage2b gives true, and Stage2b gives false.
            game.StandByBossStage = !scene.EndsWith("b") && Layout(scene + "b");
            BlockController prev = null;
            // An empty layout skips this loop, makes no blocks and leaves the goal at x 10.
            for (int i = 0; i < layout.Count; i++)
            {
                // Each block is named after its layout entry and made in layout order, the same
                // order the NextBlock chain follows.
                BlockController block = Add<BlockController>(layout[i].name, null, typeof(Rigidbody2D));
                block.tag = "BlockController";
                // Gravity 0 keeps each block where it is placed.
                block.GetComponent<Rigidbody2D>().gravityScale = 0;
                block.GameCtrl = game;
                block.eProcceedType = BlockController.E_ProceedType.Trigger;
                // The layout's trigger box replaces this one; a disabled trigger stands in until then.
                block.Trigger = Add<BoxCollider2D>("Trigger", Obj("Wall", block.transform).transform);
                block.Trigger.isTrigger = true;
                block.Trigger.enabled = false;
                block.transform.position = new Vector3(10 + 20 * i, 0, 0);   // its children move with it
                // Each block becomes the previous block's NextBlock.
                if (prev != null)
                    prev.NextBlock = block;
                prev = block;
            }
            // The last block has no next one; it names itself so the engine makes no block for the empty field.
            if (prev != null)
                prev.NextBlock = prev;
            // The tutorial's opening clip ends by starting the tutorial's steps.
            if (scene == "Tutorial")
                Obj("Opening", null, typeof(ClipEvent)).GetComponent<ClipEvent>().onEnd.AddListener(() => TutorialMgr.Instance.StartTuto_1());
        }

        static void PvP()
        {
            // The two players start at x −4 and 4, one unit up, inside a camera range of −15 to
            // 15.
            StageCamera(-15, 15);
            Land(-20, 20);
            OtherPlayerController pvp = Add<OtherPlayerController>("OtherPlayerController", null);
            // The PvP and raid controllers take the GameController tag, just as a stage's
            // GameController does.
            pvp.tag = "GameController";
            pvp.LeftPosition = Point("LeftPosition", -4, 1);
            pvp.RigthPosition = Point("RigthPosition", 4, 1);
        }

        static void Rade()
        {
            StageCamera(-15, 25);
            Land(-20, 30);
            RadePlayerController rade = Add<RadePlayerController>("RadePlayerController", null);
            rade.tag = "GameController";
            // Three player spots, 2 apart.
            rade.PlayerPos = new[] { Point("PlayerPos0", -2, 1), Point("PlayerPos1", 0, 1), Point("PlayerPos2", 2, 1) };
        }

        #endregion

        #region Results

        // ClearWindow's Awake hides the card and reward icons, so they wake before it.
        static void ResultPage()
        {
            Events();
            Cam("Main Camera", true);
            GameObject root = Obj("ClearCanvas", null, typeof(Canvas), typeof(GraphicRaycaster), typeof(Animator));
            Transform canvas = root.transform;
            Transform cards = Obj("CardCollection", canvas).transform;
            // The fourth card is the raid's (its CardOrder 0..3); the animator hides it on the other results.
            int count = GlobalController.LoadStageType == FenneVo.StageType.Rade ? 4 : 3;
            for (int i = 0; i < count; i++)
            {
                // Card i is a button with its icon as child 0.
                Transform card = Obj("Card" + i, cards, typeof(Image), typeof(Button)).transform;
                Icon("Icon", card, typeof(SoaItemIcon));
            }
            // Four obtain icons, ObtainIcon1 to ObtainIcon4.
            SoaItemIcon[] obtain = Icons<SoaItemIcon>("ObtainIcon", Obj("Obtain", canvas).transform, 4);
            Transform back = Obj("BattleResultBackGround", canvas).transform;
            // Separate button groups for normal and raid results, each given its own buttons
            // below.
            GameObject normal = Obj("BtnBackGroundNomal", back);
            GameObject rade = Obj("BtnBackGroundRade", back);
            Obj("ImgStamp", canvas, typeof(Image));

            ClearWindow clear = Script<ClearWindow>(root);
            clear.CardCollection = cards;
            clear.ObtainIcon = obtain;
            clear.BtnCollectNomal = normal;
            clear.BtnCollectRade = rade;
            clear.backGroundPiece = new Image[2];
            // Card i sends i to OnCardSelectUp.
            for (int i = 0; i < count; i++)
            {
                int n = i;
                cards.GetChild(i).GetComponent<Button>().onClick.AddListener(() => clear.OnCardSelectUp(n));
            }
            // Retry, next stage, stage select and boss select send 10 to 13, in that order.
            Btn("BtnRetry", normal.transform, "Retry", () => clear.OnButtonUp(10));
            Btn("BtnNextStage", normal.transform, "Next stage", () => clear.OnButtonUp(11));
            Btn("BtnGotoStageSelect", normal.transform, "Stage select", () => clear.OnButtonUp(12));
            Btn("BtnBossSelect", rade.transform, "Boss select", () => clear.OnButtonUp(13));
            // After a draw the picked card opens, then every card; one more (50 gems) turns them face down to pick
            // again (ActNumber 2), close goes on to the result (ActNumber 5).
            clear.BtnOnMore = Btn("BtnOnMore", canvas, "One more", () => clear.OnButtonUp(0));
            Btn("BtnClose", canvas, "Close", () => clear.OnButtonUp(1));
            // SelectAni starts hidden; when its clip ends, AllCardOpen is sent to the ClearWindow.
            GameObject opened = Off(Obj("SelectAni", canvas));
            clear.SelectAni = opened.transform;
            opened.AddComponent<ClipEvent>().onEnd.AddListener(() => clear.SendMessage("AllCardOpen", null));
            Clip(root, "ActNumber=1", "GaugeSetting");   // the result's clips fill the exp gauge
            Clip(root, "ActNumber=5", "GaugeSetting");
            // When the ActNumber=2 clip ends, every card becomes clickable again and CardClose is
            // sent with each card's index.
            ClipEvent again = root.AddComponent<ClipEvent>();
            again.Trigger = "ActNumber=2";
            again.onEnd.AddListener(() =>
            {
                // count is the same 3 or 4 the cards were made with.
                for (int i = 0; i < count; i++)
                {
                    cards.GetChild(i).GetComponent<Button>().interactable = true;
                    clear.SendMessage("CardClose", i);
                }
            });
        }

        static void PvpResultPage()
        {
            Events();
            Cam("Main Camera", true);
            GameObject root = Obj("PvpResult", null, typeof(Canvas), typeof(GraphicRaycaster));
            PvpResultWindow result = Script<PvpResultWindow>(root);
            result.backGroundPiece = new Image[2];
            // Five result texts in one row.
            result.TransText = Row("ResultText", root.transform, 5, (i, r) => Obj("Text" + i, r, typeof(Text)));
            // The four buttons send 0 to 3 in the order they are made.
            result.btn_FriendADD = Btn("Btn_FriendAdd", root.transform, "Add friend", () => result.OnButtonUp(0));
            result.tryAgain = Btn("Btn_TryAgain", root.transform, "Rematch", () => result.OnButtonUp(1));
            Btn("Btn_Town", root.transform, "Town", () => result.OnButtonUp(2));
            Btn("Btn_PvpList", root.transform, "PvP list", () => result.OnButtonUp(3));
        }

        #endregion

        #region Scenes no code loads (--scene)

        static void Mini()
        {
            Events();
            Cam("Main Camera", true);
            GameObject root = Obj("Mini", null, typeof(Canvas), typeof(GraphicRaycaster));
            Mini mini = Script<Mini>(root);
            // The archer prefab is loaded from Resources.
            mini.character = Resources.Load<GameObject>("PrefabCharacter/Character_Archer");
            mini.rectTwig = (RectTransform)Obj("Twig", root.transform, typeof(Image)).transform;
            mini.objStart = Obj("Start", root.transform);
            // The start and retry buttons get no handlers here; Mini is only given the buttons.
            mini.btnStart = Btn("BtnStart", mini.objStart.transform, "Start", null);
            mini.objRetry = Obj("Retry", root.transform);
            mini.btnRetry = Btn("BtnRetry", mini.objRetry.transform, "Retry", null);
            // The retry panel's clip plays as it opens (with the game stopped: on unscaled time) and turns the retry button back on.
            ClipEvent retry = mini.objRetry.AddComponent<ClipEvent>();
            retry.Unscaled = true;
            retry.onEnd.AddListener(() => mini.btnRetry.interactable = true);
        }

        static void GoogleTest()
        {
            Events();
            Cam("Main Camera", true);
            GameObject root = Obj("GoogleTest", null, typeof(Canvas), typeof(GraphicRaycaster));
            GoogleTest test = Script<GoogleTest>(root);
            // Three and five empty text slots.
            test.text = new Text[3];
            test.dynamicText = new Text[5];
            // Index 4 is null, so no button is made for it, but the other indices keep their
            // places: GetAccessToken still sends 5.
            string[] labels = { "SignOut", "Authenticate", "GetUserEmail", "GetServerAuthCode", null, "GetAccessToken" };
            for (int i = 0; i < labels.Length; i++)
            {
                int n = i;
                if (labels[i] != null)
                    Btn("Btn_" + labels[i], root.transform, labels[i], () => test.OnButton(n));
            }
        }

        // A test stage: TestController wakes the monsters placed under it. They stand as GameController places a
        // stage's monsters (stage 1's, with their layout data, then Init), after what comes before a stage in the
        // game: the tables the title reads, stage 1 chosen, the in-game UI and the Gamer that StageLoading makes.
        static void TestController()
        {
            // Title is made before everything else, so its Call runs first in the wake order.
            Script<Awoken>(Obj("Title", null)).Call = () =>
            {
                GlobalController.Instance.ReadData();
                CharacterStorage.Icon = AssetManager.LoadAll<Sprite>("Icon_Common/ui_character_1");
                GlobalController.LoadStage = 1;
            };
            // The in-game UI without StageLoading; the StageLoading object below does that work
            // instead.
            InGameUI(false);
            Cam("Main Camera", true);
            Land(-20, 40);
            GameObject root = Obj("TestController", null);
            List<MonsterMovement> monsters = new List<MonsterMovement>();
            // Only the first block of Stage1's layout supplies monsters. Each one comes from
            // PrefabMonster/Mon plus its nUID and is placed under the root at its layout x and y.
            foreach (FenneVo.PDBlockData.MonsterInfo m in ChapterData.GetPDData("Stage1")[0].monsterData)
            {
                GameObject mon = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("PrefabMonster/Mon" + m.data.nUID));
                mon.transform.SetParent(root.transform);
                mon.transform.position = new Vector3(m.x, m.y, 0);
                MonsterMovement movement = mon.GetComponent<MonsterMovement>();
                movement.Data = m.data;
                monsters.Add(movement);
            }
            // Made after the monsters, so it wakes after them. It builds the Gamer named Tester
            // from CharacterData.CalculateState, loads its skills and effects, and only then calls
            // Init(true) on each monster, in placement order.
            Script<Awoken>(Obj("StageLoading", null)).Call = () =>
            {
                CharacterData.CalculateState(1, 1, out FenneVo.stClientCharacterData hero);
                CharacterMovement.Gamer = GlobalController.Instance.CreateCharacter(true, new CharacterInfo(0, 0, "Tester", 1, hero));
                CharacterMovement.Gamer.LoadCharacterSkill(null);
                CharacterMovement.Gamer.LoadCardSkill();
                CharacterMovement.Gamer.LoadShareEffect();
                CharacterMovement.Gamer.ApplyAfterInGame();
                monsters.ForEach(mon => mon.Init(true));
            };
            // TestController goes on last, after its monsters.
            Script<TestController>(root);
        }

        // Calls Call in its Awake, in the scene's wake order.
        sealed class Awoken : MonoBehaviour
        {
            /// <summary>
            /// Set by the builder right after the component is added.
            /// </summary>
            public Action Call;

            void Awake() => Call();
        }

        #endregion
    }
}
