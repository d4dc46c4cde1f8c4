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
    public static class SceneRegistry
    {
        // bundleUrl: MainScript.bundleUrl, the HTTP address Patch.txt and State.txt come from ("http://127.0.0.1:H/").
        public static void Register(string bundleUrl)
        {
            Scenes.Register("Splash", s => Splash());
            Scenes.Register("MainLoading", s => MainLoading(bundleUrl));
            Scenes.Register("Lobby", s => Lobby());
            Scenes.Register("LobbyLoading", s => Obj("LobbyLoading", null, typeof(Canvas), typeof(LobbyLoading)).tag = "LobbyLoading");
            Scenes.Register("InGameUI", s => InGameUI());
            Scenes.Register("ResultPage", s => ResultPage());
            Scenes.Register("PvpResultPage", s => PvpResultPage());
            Scenes.Register(s => Regex.IsMatch(s, @"^(Stage\d+b?|Tutorial|PvB_Stage_\d+)$") && Layout(s), Stage);
            Scenes.Register("PvP_1", s => PvP());
            Scenes.Register(s => Regex.IsMatch(s, @"^Rade_\d+$") && Layout(s), s => Rade());
            Scenes.Register("Mini", s => Mini());
            Scenes.Register("GoogleTest", s => GoogleTest());
            Scenes.Register("TestController", s => TestController());
        }

        #region Building blocks

        static GameObject Obj(string name, Transform parent, params Type[] types)
        {
            GameObject go = new GameObject(name);
            if (parent != null)
                go.transform.SetParent(parent);
            foreach (Type t in types)
                if (go.AddComponent(t) is CObjectSound sound && sound.audioClip == null)
                    sound.audioClip = new AudioClip[0];   // a serialised array is never null in Unity
            return go;
        }

        static T Add<T>(string name, Transform parent, params Type[] more) where T : Component
        {
            GameObject go = Obj(name, parent, more);
            return go.GetComponent<T>() ?? go.AddComponent<T>();
        }

        static GameObject Off(GameObject go)
        {
            go.SetActive(false);
            return go;
        }

        static Transform T(GameObject go) => go.transform;

        // Blank objects along a path under root (made where missing), the last one carrying the given behaviours.
        static GameObject At(Transform root, string path, params Type[] types)
        {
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
            GameObject go = Obj(name, parent, typeof(Image), typeof(Button));
            Obj("Rating", go.transform, typeof(Image));
            Obj("Icon", go.transform, typeof(Image));
            Obj("Level", go.transform, typeof(Text));
            for (int i = 0; i < extra; i++)
                Obj("Mark" + i, go.transform, typeof(Image));
            go.AddComponent(script);
            return go;
        }

        // The OK (0) and cancel (1) buttons of a popup, wired to its handler.
        static Button[] Answer(Component popup, Action<int> onButtonUp)
        {
            return new[] { Btn("Btn_Ok", popup.transform, "OK", () => onButtonUp(0)), Btn("Btn_Cancel", popup.transform, "Cancel", () => onButtonUp(1)) };
        }

        static Transform Row(string name, Transform parent, int count, Action<int, Transform> item)
        {
            Transform row = Obj(name, parent).transform;
            for (int i = 0; i < count; i++)
                item(i, row);
            return row;
        }

        // An image with a text child (badges, rune slots).
        static GameObject ImgText(string name, Transform parent)
        {
            GameObject go = Obj(name, parent, typeof(Image));
            Obj("Text", go.transform, typeof(Text));
            return go;
        }

        static T[] Icons<T>(string name, Transform parent, int count) where T : Component
        {
            T[] icons = new T[count];
            for (int i = 0; i < count; i++)
                icons[i] = Icon(name + (i + 1), parent, typeof(T)).GetComponent<T>();
            return icons;
        }

        static Camera Cam(string name, bool main)
        {
            Camera c = Add<Camera>(name, null);
            if (main)
                c.tag = "MainCamera";
            return c;
        }

        static void Events() => Obj("EventSystem", null, typeof(EventSystem));

        static bool Layout(string scene) => Resources.Load<TextAsset>("Data/pddata/pd" + scene) != null;

        // The floor characters and monsters stand on: a solid box on the Ground layer whose top is y = 0.
        static void Land(float from, float to)
        {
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
            main.audioClip = new AudioClip[2];
            main.mainLoading = loading.GetComponent<MainLoading>();

            main.CollectLoginBtn = Off(Obj("CollectLoginBtn", title.transform));
            Btn("Btn_Google", main.CollectLoginBtn.transform, "Google", () => main.SelectLoginType((int)com.zalronix.p2.OneMessage.InterType.INTER_GOOGLE));
            Btn("Btn_Guest", main.CollectLoginBtn.transform, "Guest", () => main.SelectLoginType((int)com.zalronix.p2.OneMessage.InterType.INTER_NONE));

            main.serverSelect = Obj("ServerSelect", title.transform);
            main.txtServer = Label("Txt_Server", main.serverSelect.transform, "");
            main.buttonStart = Btn("Btn_Start", main.serverSelect.transform, "Start", () => main.OnButtonUp(0));
            Btn("Btn_ServerList", main.serverSelect.transform, "Server list", () => main.OnButtonUp(1));

            PoP_Notice notice = Add<PoP_Notice>("PoP_Notice", title.transform);
            notice._MainScript = main;
            notice.txtNoti = Label("Txt_Notice", notice.transform, "");
            Btn("Btn_Close", notice.transform, "X", () => notice.OnBaseButtonUp(0));
            main.pu_Notice = notice;
            Off(notice.gameObject);
        }

        #endregion

        #region Lobby

        // Wake order is creation order: the event system and cameras, PopupMgr (it finds the windows by name),
        // the popups, then the windows, UI_CharacterSelect last (its Awake opens the first window).
        static void Lobby()
        {
            Events();
            Cam("Main Camera", true);
            Cam("GUI Camera", false);

            GameObject popUp = Obj("PopUp", null, typeof(Canvas), typeof(GraphicRaycaster), typeof(PopupMgr));
            Transform pop = popUp.transform;
            PopupMgr mgr = popUp.GetComponent<PopupMgr>();
            GameObject window = Obj("Window", null, typeof(Canvas), typeof(GraphicRaycaster));
            mgr.Window = window.transform;
            mgr.MonsterCard = new Transform[4];   // MonsterSummons walks four view slots

            mgr.puTopPlayerInfo = Add<TopPlayerInfo>("TopPlayerInfo", pop);
            mgr.CharacterSlotBuyPopup = Add<Pop_CharacterSlotBuy>("Pop_CharacterSlotBuy", pop);
            Answer(mgr.CharacterSlotBuyPopup, mgr.CharacterSlotBuyPopup.OnButtonUp);
            mgr.CharacterInfo = Add<Pop_CharacterInfo>("Pop_CharacterInfo", pop);
            mgr.EquipItemInfo = Add<Pop_EquipItemInfo>("Pop_EquipItemInfo", pop);
            At(mgr.EquipItemInfo.transform, "ButtonGround/LevelUpBtn", typeof(Image), typeof(Button));
            At(mgr.EquipItemInfo.transform, "ButtonGround/UpGradeBtn", typeof(Image), typeof(Button));
            mgr.InvanItemInfo = Add<Pop_InvanItemInfo>("Pop_InvanItemInfo", pop);
            Transform buttons = Obj("ButtonGround", mgr.InvanItemInfo.transform).transform;   // equip, upgrade, sell: Awake takes child 2
            mgr.InvanItemInfo.EquipBtnImg = Add<Image>("EquipBtn", buttons, typeof(Button));
            mgr.InvanItemInfo.UpGradeBtnImg = Add<Image>("UpGradeBtn", buttons, typeof(Button));
            Obj("SellBtn", buttons, typeof(Image), typeof(Button));
            mgr.InvanItemInfo.LevelUpBtnImg = Add<Image>("LevelUpBtn", buttons, typeof(Button));
            mgr.ItemSell = Add<Pop_EquipItemSell>("Pop_EquipItemSell", pop);

            Pop_ItemLevelUp levelUp = Add<Pop_ItemLevelUp>("Pop_ItemLevelUp", pop, typeof(Animator));
            levelUp.ItemCollect = Row("ItemCollect", levelUp.transform, 5, (i, r) => Icon("Item" + i, r, typeof(SUB_ItemIcon)));
            levelUp.InchantItemCollect = Row("InchantItemCollect", levelUp.transform, 2, (i, r) => Icon("Item" + i, r, typeof(SUB_ItemIcon)));
            At(levelUp.transform, "LevelUpBtn", typeof(Image), typeof(Button));
            At(levelUp.transform, "CancelBtn", typeof(Image), typeof(Button));
            mgr.puItemLevelUp = levelUp;

            Pop_MonsterSelect select = Add<Pop_MonsterSelect>("Pop_MonsterSelect", pop);
            select.TransSelectImage = Row("SelectImage", select.transform, 2, (i, r) => Obj("Select" + i, r, typeof(Image)));
            select.ScrollView = Add<SoaScrollView>("ScrollView", select.transform, typeof(EventTrigger));
            for (int i = 0; i < 35; i++)
                Obj("Monster" + i, select.ScrollView.transform, typeof(Image), typeof(SUB_MonsterBottom));
            select.TransRuneIcon = Row("RuneIcon", select.transform, 4, (i, r) => ImgText("Rune" + i, r));
            mgr.puMonsterSelect = select;

            mgr.puMonsterRuneEquip = Add<Pop_MonsterRuneEquip>("Pop_MonsterRuneEquip", pop);
            mgr.puMonsterRuneEquip.equipBtn = Add<Button>("EquipBtn", mgr.puMonsterRuneEquip.transform, typeof(Image), typeof(Button));
            mgr.puCommonSelectWin = Add<Pop_CommonSelectWin>("Pop_CommonSelectWin", pop);
            Answer(mgr.puCommonSelectWin, mgr.puCommonSelectWin.OnButtonUp);
            mgr.puQuestionCash = Add<Pop_QuestionCash>("Pop_QuestionCash", pop);
            mgr.puQuestionCash.trfOKBtn = Answer(mgr.puQuestionCash, mgr.puQuestionCash.OnButtonUp)[0].transform;
            Pop_CommonWarning warning = Add<Pop_CommonWarning>("Pop_CommonWarning", pop);
            Button[] answer = Answer(warning, warning.OnButtonUp);
            warning.Btn_Ok = answer[0];
            warning.Btn_Cancle = answer[1];
            mgr.puCommonWarning = warning;

            Pop_SoulShop soul = Add<Pop_SoulShop>("Pop_SoulShop", pop);
            soul.ScrollView = Add<SoaScrollView>("SellItemScroll", soul.transform, typeof(EventTrigger));
            soul.ItemIcon = Icons<SUB_ItemIcon>("SellItem_", Obj("SellItemBtn", soul.ScrollView.transform).transform, 5);
            soul.TransBuyPopup = Obj("BuyWindow", soul.transform).transform;
            Obj("BuyBtn", soul.TransBuyPopup, typeof(Image), typeof(Button));
            soul.PopupItemIcon = Icon("PopupItemIcon", soul.TransBuyPopup, typeof(SUB_ItemIcon)).GetComponent<SUB_ItemIcon>();
            soul.ResultItemIcon = Icon("ResultItemIcon", soul.transform, typeof(SUB_ItemIcon)).GetComponent<SUB_ItemIcon>();
            mgr.puSoulShop = soul;

            Pop_AchievementAlarm alarm = Add<Pop_AchievementAlarm>("Pop_AchievementAlarm", pop);
            for (int i = 0; i < 3; i++)   // the first three children are the alarm cards, each with its title first
                Obj("Title", Obj("Alarm" + i, alarm.transform, typeof(Image)).transform, typeof(Text));
            mgr.puAchievementAlarm = alarm;
            mgr.puOpenCard = Add<Pop_OpenCard>("Pop_OpenCard", pop);
            mgr.puOpenCard.itemRatings = new Sprite[5];
            ShadowBackGround shadow = Add<ShadowBackGround>("ShadowBackGround", pop, typeof(Image));
            shadow.BackGround = shadow.GetComponent<Image>();
            shadow.BackGround.enabled = false;
            Obj("LackBackGround", pop, typeof(Image));

            Transform win = window.transform;
            UI_Lobby lobby = Add<UI_Lobby>("UI_Lobby", win);
            lobby.MonsterPos = new Transform[4];
            Btn("MineBtn", lobby.transform, null, () => lobby.OnButtonUp(14));

            GameObject equipment = Obj("UI_Equipment", win);   // its Awake uses the icons, so they wake first
            Transform equipItem = Obj("EquipItem", equipment.transform).transform;
            foreach (string slot in new[] { "WeaponBtn", "HelmetBtn", "ArmorBtn", "GlovesBtn", "ShoesBtn", "NecklaceBtn", "RingBtn" })
                Icon(slot, equipItem, typeof(SUB_ItemIcon));
            Transform costume = Row("CostumeItem", equipment.transform, 2, (i, r) => Icon("Costume" + i, r, typeof(SUB_ItemIcon)));
            Transform invan = Row("InvanItem", equipment.transform, 24, (i, r) => Icon("Invan" + i, r, typeof(SUB_ItemIcon)));
            At(equipment.transform, "BackBtn", typeof(Image), typeof(Button));
            UI_Equipment equip = equipment.AddComponent<UI_Equipment>();
            equip.EquipItemCollect = equipItem;
            equip.CostumeItemCollect = costume;
            equip.InvanItemCollect = invan;

            UI_Storage storage = Add<UI_Storage>("UI_Storage", win);
            storage.StorageItemCollect = Row("StorageItem", storage.transform, 25, (i, r) => Icon("Storage" + i, r, typeof(SUB_ItemIcon)));

            Ui_MonsterCard card = Add<Ui_MonsterCard>("UI_MonsterCard", win);
            Transform pages = Obj("ChoicePage", card.transform).transform;
            card.ui_StatPage = Add<UI_MonsterStatPage>("StatPage", pages);
            card.ui_StatPage.TransRuneIcon = Row("RuneIcon", card.ui_StatPage.transform, 4, (i, r) => Obj("Text", ImgText("Rune" + i, r).transform, typeof(Image)));
            card.ui_EquipPage = Add<UI_MonsterEquipPage>("EquipPage", pages);
            card.ui_EquipPage.TransRuneIcon = new Transform[2];
            for (int k = 0; k < 2; k++)
                card.ui_EquipPage.TransRuneIcon[k] = Row("RuneIcon" + k, card.ui_EquipPage.transform, 4, (i, r) => ImgText("Rune" + i, r));
            At(card.ui_EquipPage.transform, "EquipBtn/Monster_1", typeof(Image), typeof(Button));
            card.ui_RunePage = Add<UI_MonsterRunePage>("RunePage", pages);
            card.ui_RunePage.EquipRuneCollet = Row("EquipBtn", card.ui_RunePage.transform, 4, (i, r) =>
            {
                Transform slot = Obj("Equip_" + (i + 1), r, typeof(Image), typeof(Button)).transform;
                Obj("Icon", slot, typeof(Image));
                Obj("HighLight", slot, typeof(Image));
                ImgText("Count", slot);
            });
            card.ui_RunePage.InvanRuneCollect = Row("InvanBtn", card.ui_RunePage.transform, 10, (i, r) => ImgText("Arr_" + (i + 1), r));
            card.ui_LevelUpPage = Add<UI_MonsterLevelPage>("LevelUpPage", pages, typeof(Animator));
            card.ui_CombinationPage = Add<UI_MonsterCombinationPage>("CombinationPage", pages, typeof(Animator));
            card.ui_RatingPage = Add<UI_RatingUpPage>("RatingPage", pages);
            card.ui_MackingPage = Add<UI_MakingPage>("MakingPage", pages);
            foreach (string b in new[] { "StatBtn", "EquipBtn", "LevelUpBtn", "CombinationBtn", "RuneBtn" })
                At(card.transform, "ChoiceBtn/" + b, typeof(Image), typeof(Button));
            card.sub_MonsterBottom = new SUB_MonsterBottom[8];
            for (int i = 0; i < 8; i++)
                card.sub_MonsterBottom[i] = At(card.transform, "BottomImage/BottomMonsterIcon/Icon_" + (i + 1), typeof(Image), typeof(SUB_MonsterBottom)).GetComponent<SUB_MonsterBottom>();
            card.MonsterPos = Obj("MonsterPosition", card.transform).transform;
            At(card.transform, "BackBtn", typeof(Image), typeof(Button));

            UI_Shop shop = Add<UI_Shop>("UI_Shop", win);
            shop.ShopItemTrans = new Transform[5];
            for (int i = 0; i < 5; i++)
            {
                Transform item = Obj("ShopItem" + i, shop.transform, typeof(Image), typeof(Button)).transform;
                Obj("Icon", item, typeof(Image));
                ImgText("Free", item);
                shop.ShopItemTrans[i] = item;
            }
            shop.TransSellCostume = Obj("SellCostume", shop.transform).transform;
            Row("Costumes", shop.TransSellCostume, 12, (i, r) =>
            {
                Transform icon = Obj("Costume" + i, r, typeof(Image), typeof(Button)).transform;
                Obj("Icon", icon, typeof(Image));
                Obj("Name", icon, typeof(Text));
                ImgText("Money", icon);
            });
            shop.TransCostumeCharacter = Obj("CostumeCharacter", shop.transform).transform;
            Obj("BackGround", shop.TransCostumeCharacter, typeof(Image));
            Obj("CharacterPos", shop.TransCostumeCharacter);
            Obj("Frame", shop.TransCostumeCharacter, typeof(Image));
            Row("Option", shop.TransCostumeCharacter, 2, (i, r) => Obj("Text" + i, r, typeof(Text)));
            GameObject radio = Obj("RadioBtn", shop.transform);   // the buttons wake before their group selects one
            foreach (string tab in new[] { "Gold", "Gem", "Rune", "Costume", "Vip" })
                Obj(tab, radio.transform, typeof(Image), typeof(EventTrigger), typeof(Radio_Button));
            shop.RadioBtn = radio.AddComponent<Radio_Group>();

            UI_AchieveMent achieve = Add<UI_AchieveMent>("UI_AchieveMent", win);
            achieve.ImgNewAchieveMent = new Image[5];
            achieve.ScrollView = Add<SoaScrollView>("ScrollView", achieve.transform, typeof(EventTrigger));
            for (int i = 0; i < 5; i++)   // each row: reward button (count text), title, text, gauge (fill), gauge text, x2, highlight, done
            {
                Transform row = Obj("Row" + i, achieve.ScrollView.transform, typeof(Image)).transform;
                Obj("Text", Obj("Reward", row, typeof(Image), typeof(Button)).transform, typeof(Text));
                Obj("Title", row, typeof(Text));
                Obj("Explication", row, typeof(Text));
                GameObject gauge = Obj("Gauge", row);
                Obj("Fill", gauge.transform, typeof(Image));
                gauge.AddComponent<GaugeBar>().Bar_Rect = (RectTransform)gauge.transform.GetChild(0);
                Obj("GaugeText", row, typeof(Text));
                Obj("RewardX2", row, typeof(Image));
                Obj("HighLight", row, typeof(Image));
                Obj("Completion", row, typeof(Image));
            }

            UI_CharacterSelect characters = Add<UI_CharacterSelect>("UI_CharacterSelect", win);
            characters.SlideView = (RectTransform)Obj("SlideView", characters.transform).transform;
            for (int i = 0; i < 6; i++)
            {
                int slot = i;
                Btn("Slot" + i, characters.SlideView, "", () => characters.OnSelectUp(slot));
            }
            string[] names = { "Btn_Create", "Btn_Delete", "Btn_Left", "Btn_Right", "Btn_Start" };
            for (int i = 0; i < names.Length; i++)
            {
                int n = i;
                Btn(names[i], characters.transform, names[i].Substring(4), () => characters.OnButtonUp(n));
            }
        }

        #endregion

        #region In game

        static void InGameUI()
        {
            Events();
            Cam("GUI Camera", false);
            GameObject root = Obj("InGameUI", null, typeof(Canvas), typeof(GraphicRaycaster));
            Transform ui = root.transform;
            Obj("Joystick", ui, typeof(Image), typeof(Joystick));
            InGameBtn[] cards = new InGameBtn[2];
            SoaItemIcon[] cardIcons = new SoaItemIcon[2];
            for (int i = 0; i < 2; i++)   // the card button's fifth child is its "ready" mark
            {
                GameObject b = Icon("CardBtn" + i, ui, typeof(SoaItemIcon), 2);
                cardIcons[i] = b.GetComponent<SoaItemIcon>();
                cardIcons[i].IconType = SoaItemIcon.E_Icon_Type.INGAME_MONSTERCARD;
                cards[i] = b.AddComponent<InGameBtn>();
            }
            GameObject counter = Obj("Counter", ui);
            Off(Obj("RadeTimeCount", counter.transform));
            GameObject pvp = Off(Obj("PvpCounter", counter.transform));
            Transform frame = Obj("Frame", pvp.transform).transform;
            foreach (string n in new[] { "Timer", "Label", "Versus" })   // PvB hides child 0 / child 2
                Obj(n, frame, typeof(Image));
            Off(Obj("OtherCharacter", ui));
            GameObject option = Off(Obj("Option", ui, typeof(Image), typeof(Button)));
            Toggle auto = Off(Obj("AutoBtnToggle", ui, typeof(Image), typeof(Toggle))).GetComponent<Toggle>();
            Label("Text", auto.transform, "Auto");

            PopupIngameCommon common = Add<PopupIngameCommon>("PopupIngameCommon", ui);   // opened by CommonPopupOpen
            common.BtnOk = Btn("BtnOk", common.transform, "OK", () => common.OnButtonUp((int)FenneVo.E_MB.Ok));
            common.BtnCancel = Btn("BtnCancel", common.transform, "Cancel", () => common.OnButtonUp((int)FenneVo.E_MB.Cancel));
            Btn("BtnAds", common.transform, "Ad", () => common.OnButtonUp((int)FenneVo.E_MB.Ads));
            Off(common.gameObject);
            SpriteFont combo = Add<SpriteFont>("ComboFont", ui, typeof(Animator));
            combo.HighLight = Resources.Load<Material>("Material/SpriteFontHighLight");

            root.AddComponent<StageLoading>();
            InterfaceMgr mgr = root.AddComponent<InterfaceMgr>();
            mgr.audioClip = new AudioClip[0];
            mgr.ui_IngameCommon = common;
            mgr.ComboFont = combo;
            mgr.CardBtn = cards;
            mgr.CardIcon = cardIcons;
            mgr.SkillBtn = new InGameBtn[3];
            mgr.ProgressSkill = new Image[4];
            mgr.DotStand = new Transform[4];
            mgr.ProgressCard = new Image[2];
            mgr.alphaChangeUI = new Image[0];
            mgr.AutoBtnToggle = auto;
            auto.onValueChanged.AddListener(mgr.ToggleAutoHunting);
            option.GetComponent<Button>().onClick.AddListener(mgr.OptionTouchUp);
        }

        // Stage{n}, Stage{n}b, Tutorial, PvB_Stage_{n}: the blocks the layout names, in its order, 20 apart from x = 10.
        static void Stage(string scene)
        {
            List<FenneVo.PDBlockData> layout = ChapterData.GetPDData(scene);
            float end = 10 + 20 * layout.Count;
            StageCamera(-10, end + 10);
            Land(-20, end + 20);
            GameController game = Add<GameController>("GameController", null);
            game.tag = "GameController";
            game.StartPosition = Point("StartPosition", 0, 1);
            game.GoalPosition = Point("GoalPosition", end, 1);
            game.StandByBossStage = !scene.EndsWith("b") && Layout(scene + "b");
            BlockController prev = null;
            for (int i = 0; i < layout.Count; i++)
            {
                BlockController block = Add<BlockController>(layout[i].name, null, typeof(Rigidbody2D));
                block.tag = "BlockController";
                block.GetComponent<Rigidbody2D>().gravityScale = 0;
                block.transform.position = new Vector3(10 + 20 * i, 0, 0);
                block.GameCtrl = game;
                block.eProcceedType = BlockController.E_ProceedType.Trigger;
                // The layout's trigger box replaces this one; a disabled trigger stands in until then.
                block.Trigger = Add<BoxCollider2D>("Trigger", Obj("Wall", block.transform).transform);
                block.Trigger.isTrigger = true;
                block.Trigger.enabled = false;
                if (prev != null)
                    prev.NextBlock = block;
                prev = block;
            }
            // The last block has no next one; it names itself so the engine makes no block for the empty field.
            if (prev != null)
                prev.NextBlock = prev;
        }

        static void PvP()
        {
            StageCamera(-15, 15);
            Land(-20, 20);
            OtherPlayerController pvp = Add<OtherPlayerController>("OtherPlayerController", null);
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
            for (int i = 0; i < 4; i++)
            {
                Transform card = Obj("Card" + i, cards, typeof(Image), typeof(Button)).transform;
                Icon("Icon", card, typeof(SoaItemIcon));
            }
            SoaItemIcon[] obtain = Icons<SoaItemIcon>("ObtainIcon", Obj("Obtain", canvas).transform, 4);
            Transform back = Obj("BattleResultBackGround", canvas).transform;
            GameObject normal = Obj("BtnBackGroundNomal", back);
            GameObject rade = Obj("BtnBackGroundRade", back);
            Obj("ImgStamp", canvas, typeof(Image));

            ClearWindow clear = root.AddComponent<ClearWindow>();
            clear.CardCollection = cards;
            clear.ObtainIcon = obtain;
            clear.BtnCollectNomal = normal;
            clear.BtnCollectRade = rade;
            clear.backGroundPiece = new Image[2];
            for (int i = 0; i < 4; i++)
            {
                int n = i;
                cards.GetChild(i).GetComponent<Button>().onClick.AddListener(() => clear.OnCardSelectUp(n));
            }
            Btn("BtnRetry", normal.transform, "Retry", () => clear.OnButtonUp(10));
            Btn("BtnNextStage", normal.transform, "Next stage", () => clear.OnButtonUp(11));
            Btn("BtnGotoStageSelect", normal.transform, "Stage select", () => clear.OnButtonUp(12));
            Btn("BtnBossSelect", rade.transform, "Boss select", () => clear.OnButtonUp(13));
            clear.BtnOnMore = Btn("BtnOnMore", canvas, "One more", null);
        }

        static void PvpResultPage()
        {
            Events();
            Cam("Main Camera", true);
            GameObject root = Obj("PvpResult", null, typeof(Canvas), typeof(GraphicRaycaster));
            PvpResultWindow result = root.AddComponent<PvpResultWindow>();
            result.audioClip = new AudioClip[0];
            result.backGroundPiece = new Image[2];
            result.TransText = Row("ResultText", root.transform, 5, (i, r) => Obj("Text" + i, r, typeof(Text)));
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
            Mini mini = root.AddComponent<Mini>();
            mini.character = Resources.Load<GameObject>("PrefabCharacter/Character_Archer");
            mini.rectTwig = (RectTransform)Obj("Twig", root.transform, typeof(Image)).transform;
            mini.objStart = Obj("Start", root.transform);
            mini.btnStart = Btn("BtnStart", mini.objStart.transform, "Start", null);
            mini.objRetry = Obj("Retry", root.transform);
            mini.btnRetry = Btn("BtnRetry", mini.objRetry.transform, "Retry", null);
        }

        static void GoogleTest()
        {
            Events();
            Cam("Main Camera", true);
            GameObject root = Obj("GoogleTest", null, typeof(Canvas), typeof(GraphicRaycaster));
            GoogleTest test = root.AddComponent<GoogleTest>();
            test.text = new Text[3];
            test.dynamicText = new Text[5];
            string[] labels = { "SignOut", "Authenticate", "GetUserEmail", "GetServerAuthCode", "-", "GetAccessToken" };
            for (int i = 0; i < labels.Length; i++)
            {
                int n = i;
                Btn("Btn_" + labels[i], root.transform, labels[i], () => test.OnButton(n));
            }
        }

        // A test stage: TestController wakes the monsters placed under it.
        static void TestController()
        {
            StageCamera(-10, 30);
            Land(-20, 40);
            GameObject root = Obj("TestController", null);
            for (int i = 0; i < 2; i++)
            {
                GameObject mon = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("PrefabMonster/Mon1000"));
                mon.transform.SetParent(root.transform);
                mon.transform.position = new Vector3(4 + 3 * i, 0, 0);
            }
            root.AddComponent<TestController>();
        }

        #endregion
    }
}
