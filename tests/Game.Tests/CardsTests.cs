using FenneVo;
using GameServer;
using UnityEngine;
using UnityHost;
using M = com.zalronix.p2.OneMessage;

// The monster card jobs: the card window UI_Lobby.OnButtonUp(6) opens, its pages by OnTabButtonUp, and the book.
[Collection("engine")]
public class CardsTests
{
    // A guest with one character (tutorials done) whose server state setup fills, back in the lobby.
    internal static Hero Lobby(GameSession s, Action<Hero> setup)
    {
        s.ToLobby();
        Hero h = Hero(s);
        lock (s.Server.Sync)
            setup(h);
        Enter(s);
        return h;
    }

    // Logs in again (a new start of the game) and takes the character into the lobby.
    internal static void Enter(GameSession s)
    {
        // A new start: the card window's statics (the selection, the pages' shared callback) begin empty.
        typeof(Ui_MonsterCard).GetField("OnSelect", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        Ui_MonsterCard.selectCard = null;
        Pop_MonsterSelect.selection.Clear();
        s.Boot();
        Assert.True(s.WaitUntil(() => GameSession.Shown("ServerSelect")), "auto login\n" + s.Screen);
        s.Run("press MainScript.OnButtonUp 0");
        Assert.True(s.WaitUntil(() => CharacterStorage.MyCharacter.Count > 0 && s.Run("press UI_CharacterSelect.OnSelectUp 0") == "" && CharacterMovement.Gamer != null), "character list\n" + s.Screen);
        s.Run("press UI_CharacterSelect.OnButtonUp 4");
        Assert.True(s.WaitUntil(() => PopupMgr.IsInstance && PopupMgr.Instance.IsOpenWindow(E_UI_Index.LOBBY)), "lobby\n" + s.Screen);
    }

    internal static Hero Hero(GameSession s)
    {
        lock (s.Server.Sync)
            return s.Server.Heroes.Single();
    }

    internal static M.MonsterCard Card(Hero h, int id, int rating, int level = 1)
    {
        M.MonsterCard c = new M.MonsterCard { id = id, @class = rating, lv = level, exp = CardData.GetItemCumulativeExp((E_Rating)rating, level), uid1 = h.Uid1, uid2 = 900 + h.Cards.Count };
        h.Cards.Add(c);
        return c;
    }

    internal static T Locked<T>(GameSession s, Func<T> read)
    {
        lock (s.Server.Sync)
            return read();
    }

    internal static bool Open(E_UI_Index popup) => PopupMgr.Instance.IsOpenPopup(popup);

    static string Warning => PopupMgr.Instance.puCommonWarning.szText.text;

    static IngameCardData Selected => Ui_MonsterCard.selectCard;

    // The strip is sorted equipped first, then by rating and level: bottom icon i shows card i - 1.
    static void Cards(GameSession s, int tab)
    {
        s.Run("press UI_Lobby.OnButtonUp 6");
        s.Run("press Ui_MonsterCard.OnTabButtonUp " + tab);
    }

    [Fact]
    public void SellsAFreeCardForItsPriceAndKeepsALockedOne()
    {
        using GameSession s = new GameSession();
        M.MonsterCard golem = null;
        Hero h = Lobby(s, x => golem = Card(x, 11020, 2, 5));
        Cards(s, 0);
        s.Run("press Ui_MonsterCard.OnButtonUpBottomIcon 1");
        Assert.Equal("Lv.5 Stone Golem", GameSession.Find<Ui_MonsterCard>().MonsterCardName.text);
        Assert.Equal("Stone Golem Strike", GameSession.Find<UI_MonsterStatPage>().SkillNameText.text);
        s.Run("press Ui_MonsterCard.SkillButtonUp");   // the skill's preview plays and ends, clear of the preview model
        Assert.True(s.WaitUntil(() => PopupMgr.Instance.IsEventEnable(), 5));
        Assert.Null(Engine.LastException);
        s.Run("press Ui_MonsterCard.OnLockToggle true");
        s.Run("press Ui_MonsterCard.OnButtonUpSell");
        Assert.False(Open(E_UI_Index.EQUIPITEMINFO_SELL));

        // The lock is kept on the device: it holds after the next login.
        Enter(s);
        Cards(s, 0);
        s.Run("press Ui_MonsterCard.OnButtonUpBottomIcon 1");
        Assert.True(Selected.locked);
        s.Run("press Ui_MonsterCard.OnLockToggle false");
        s.Run("press Ui_MonsterCard.OnButtonUpSell");
        Assert.Equal("2400", GameSession.Find<Pop_EquipItemSell>().TextMoney.text);   // ItemSellMoney(1, B, 5)
        s.Run("press Pop_EquipItemSell.OnButtonUp 0");
        Assert.True(s.WaitUntil(() => Locked(s, () => !h.Cards.Contains(golem))), s.Screen);
        Assert.Equal(12400, Locked(s, () => h.Account.Gold));
        Assert.True(s.WaitUntil(() => CharacterStorage.CharacGold == 12400));
        Assert.DoesNotContain(CharacterStorage.Current.MonsterCardData, c => c.nUID == 11020);
    }

    [Fact]
    public void EquipsASummonSlotThatCantBeSoldAndKeepsTheAutoFlag()
    {
        using GameSession s = new GameSession();
        M.MonsterCard goblin = null;
        Hero h = Lobby(s, x => goblin = Card(x, 11010, 1, 3));
        Cards(s, 1);
        s.Run("press Ui_MonsterCard.OnButtonUpBottomIcon 1");
        s.Run("press UI_MonsterEquipPage.OnEquip_1 true");
        Assert.True(s.WaitUntil(() => Selected.byPosition == 2), s.Screen);
        Assert.Equal(2, Locked(s, () => goblin.position));
        Assert.Equal("Goblin", GameSession.Find<UI_MonsterEquipPage>().MonsterName[1].text);

        s.Run("press UI_MonsterEquipPage.OnAuto_1 false");
        Assert.Equal(1, PlayerPrefs.GetInt(CharacterStorage.Current.uid1 + "MonsterAouto_1"));
        s.Run("press Ui_MonsterCard.OnButtonUpSell");
        Assert.False(Open(E_UI_Index.EQUIPITEMINFO_SELL));

        s.Run("press UI_MonsterEquipPage.OnEquip_1 false");
        Assert.True(s.WaitUntil(() => Locked(s, () => goblin.position) == 0), s.Screen);
    }

    [Fact]
    public void LevelsUpWithMaterialsForGoldByRatingUpToFive()
    {
        using GameSession s = new GameSession();
        M.MonsterCard goblin = null;
        Hero h = Lobby(s, x => { goblin = Card(x, 11010, 1, 3); Card(x, 11000, 0); Card(x, 11000, 0); Card(x, 11020, 2, 5); });
        Cards(s, 2);
        s.Run("press Ui_MonsterCard.OnButtonUpBottomIcon 1");
        s.Run("press UI_MonsterLevelPage.OnButtonUpEnchant 1");
        Assert.Equal("최대 레벨입니다.", Warning);   // Stone Golem is level 5 already
        Assert.False(Open(E_UI_Index.MONSTERSELECT));
        s.Run("press Pop_CommonWarning.OnButtonUp 0");

        s.Run("press Ui_MonsterCard.OnButtonUpBottomIcon 2");
        s.Run("press UI_MonsterLevelPage.OnButtonUpEnchant 1");
        // Row 0 of the popup sits above the first shown (buttons 5 on); the free cards: Stone Golem, Slime C, D, D.
        s.Run("press Pop_MonsterSelect.OnButtonUpMonsterCard 7");
        s.Run("press Pop_MonsterSelect.OnButtonUpMonsterCard 8");
        s.Run("press Pop_MonsterSelect.OnButtonUpBtn 0");
        Assert.Equal("400", GameSession.Find<UI_MonsterLevelPage>().EnchantMoney.text);   // 200 a material for a C card
        s.Run("press UI_MonsterLevelPage.OnButtonUpEnchant 0");
        Assert.True(s.WaitUntil(() => CharacterStorage.CharacGold == 9600), s.Screen);
        Assert.Equal((9600L, 3), Locked(s, () => (h.Account.Gold, h.Cards.Count)));
        Assert.Equal((goblin.lv, goblin.exp), (Selected.byLevel, Selected.nCardExp));
        Assert.True(goblin.exp > CardData.GetItemCumulativeExp(E_Rating.C, 3));
        Assert.True(s.WaitUntil(() => PopupMgr.Instance.IsEventEnable(), 5));   // the animation's end gives input back
    }

    [Fact]
    public void CombinesTwoLevelFiveCardsIntoTheNextRatingForSoul()
    {
        using GameSession s = new GameSession();
        Hero h = Lobby(s, x => { Card(x, 11020, 2, 5); Card(x, 11020, 2, 5); Card(x, 11010, 1, 3); });
        Cards(s, 3);
        s.Run("press Ui_MonsterCard.OnButtonUpBottomIcon 3");   // Goblin, level 3
        s.Run("press UI_MonsterCombinationPage.OnButtonUpCombi 1");
        Assert.Equal("합성 조건이 맞지 않습니다.", Warning);
        Assert.False(Open(E_UI_Index.MONSTERSELECT_COM));
        s.Run("press Pop_CommonWarning.OnButtonUp 0");

        s.Run("press Ui_MonsterCard.OnButtonUpBottomIcon 1");
        s.Run("press UI_MonsterCombinationPage.OnButtonUpCombi 1");
        s.Run("press Pop_MonsterSelect.OnButtonUpMonsterCard 5");   // the only B card at level 5
        s.Run("press Pop_MonsterSelect.OnButtonUpBtn 0");
        Assert.Equal("50", GameSession.Find<UI_MonsterCombinationPage>().CombiSoulText.text);
        s.Run("press UI_MonsterCombinationPage.OnButtonUpCombi 0");
        Assert.True(s.WaitUntil(() => CharacterStorage.CharacSoul == 50), s.Screen);
        Assert.Equal(3, Locked(s, () => h.Cards.Count));
        M.MonsterCard golem = Locked(s, () => h.Cards.Single(c => c.id == 11020));
        Assert.Equal((3, 1, 50L), Locked(s, () => (golem.@class, golem.lv, h.Account.Soul)));
        Assert.Equal((golem.uid2, E_Rating.A, 1, 50L), (Selected.LIndex2, Selected.eRating, (int)Selected.byLevel, CharacterStorage.CharacSoul));
        Assert.True(s.WaitUntil(() => PopupMgr.Instance.IsEventEnable(), 5));   // the animation's end gives input back
        Assert.False(Open(E_UI_Index.MONSTERSELECT_COM));   // closed as it was opened
    }

    [Fact]
    public void RaisesARatingWithPiecesToppedUpBySoul()
    {
        using GameSession s = new GameSession();
        M.MonsterCard slime = null;
        Hero h = Lobby(s, x => { slime = Card(x, 11000, 0); Card(x, 11010, 0); x.Pieces[41000] = 15; x.Account.Soul = 2000; });
        Cards(s, 5);
        s.Run("press Ui_MonsterCard.OnButtonUpBottomIcon 2");   // Goblin D: no pieces
        s.Run("press UI_RatingUpPage.OnButtonPiece");
        Assert.True(Open(E_UI_Index.STAGE_NAVIGATION));
        s.Run("press Pop_Navigation.OnBackPressed");

        s.Run("press Ui_MonsterCard.OnButtonUpBottomIcon 3");   // Slime D
        Assert.Equal("Slime", Selected.szName);
        s.Run("press UI_RatingUpPage.OnButtonSoul");   // soul only tops up a piece bet
        Assert.Equal("0/20", GameSession.Find<UI_RatingUpPage>().PieceCountText.text);
        s.Run("press UI_RatingUpPage.OnButtonPiece");
        for (int i = 0; i < 6; i++)
            s.Run("press UI_RatingUpPage.OnButtonSoul");
        Assert.Equal("20/20", GameSession.Find<UI_RatingUpPage>().PieceCountText.text);   // 15 + 5 x 300 soul, no more
        s.Run("press UI_RatingUpPage.OnButtonRatingUp");
        Assert.True(s.WaitUntil(() => CharacterStorage.CharacSoul == 500), s.Screen);
        Assert.Equal(1, Locked(s, () => slime.@class));
        Assert.Equal((500L, 0), Locked(s, () => (h.Account.Soul, h.Pieces.GetValueOrDefault(41000))));
        Assert.Equal((E_Rating.C, 1), (Selected.eRating, (int)Selected.byLevel));
    }

    [Fact]
    public void MakesACardFromItsPiecesAndSoul()
    {
        using GameSession s = new GameSession();
        Hero h = Lobby(s, x => { x.Pieces[41030] = 7; x.Account.Soul = 1000; });
        Cards(s, 6);
        // The piece row shows the soul and then every piece (41000 .. 41050); row 0 sits above it (buttons 5 on).
        s.Run("press UI_MakingPage.OnButtonPiece 6");   // Slime: none, navigation
        Assert.True(Open(E_UI_Index.STAGE_NAVIGATION));
        s.Run("press Pop_Navigation.OnBackPressed");
        s.Run("press UI_MakingPage.OnButtonPiece 9");   // Wyvern: 7 of 10
        for (int i = 0; i < 4; i++)
            s.Run("press UI_MakingPage.OnButtonPiece 5");   // soul in steps of 300
        UI_MakingPage making = GameSession.Find<UI_MakingPage>();
        Assert.Equal("10/10", making.PieceCountText.text);
        s.Run("press UI_MakingPage.OnButtonMake");
        Assert.True(s.WaitUntil(() => CharacterStorage.Current.MonsterCardData.Exists(c => c.nUID == 11030 && c.eRating == E_Rating.D)), s.Screen);
        Assert.True(Locked(s, () => h.Cards.Any(c => c.id == 11030)));
        Assert.Equal((100L, 0), Locked(s, () => (h.Account.Soul, h.Pieces.GetValueOrDefault(41030))));
        Assert.Equal(100, CharacterStorage.CharacSoul);
    }

    [Fact]
    public void EquipsRunesInTheSlotsOfTheRating()
    {
        using GameSession s = new GameSession();
        M.MonsterCard goblin = null, golem = null;
        Hero h = Lobby(s, x => { goblin = Card(x, 11010, 1, 3); golem = Card(x, 11020, 0); x.Runes[60001] = 3; x.Runes[60011] = 1; });
        Cards(s, 4);   // the rune list: Fire (60001) x3, Swift (60011) x1
        s.Run("press Ui_MonsterCard.OnButtonUpBottomIcon 3");   // Stone Golem D: no slot
        s.Run("press UI_MonsterRunePage.OnButtonUpRuneSlot 0");
        s.Run("press Pop_MonsterRuneEquip.OnButtonUpMain 0");
        s.Run("press UI_MonsterRunePage.OnButtonUpRuneEquipSlot 0");
        s.Run("press Pop_MonsterRuneEquip.OnButtonUpMain 2");

        s.Run("press Ui_MonsterCard.OnButtonUpBottomIcon 1");   // Goblin C: one slot
        s.Run("press UI_MonsterRunePage.OnButtonUpRuneSlot 0");
        s.Run("press Pop_MonsterRuneEquip.OnButtonUpMain 0");
        s.Run("press UI_MonsterRunePage.OnButtonUpRuneEquipSlot 1");   // beyond the rating: nothing
        s.Run("press UI_MonsterRunePage.OnButtonUpRuneEquipSlot 0");
        Assert.True(s.WaitUntil(() => Selected.stRuneData[0].nBundleCnt == 1), s.Screen);
        s.Run("press Pop_MonsterRuneEquip.OnButtonUpMain 1");   // with gems
        s.Run("press UI_MonsterRunePage.OnButtonUpRuneEquipSlot 0");
        Assert.True(s.WaitUntil(() => Selected.stRuneData[0].nBundleCnt == 2), s.Screen);
        Assert.Equal(70, CharacterStorage.CharacCache);
        Assert.Equal((60001, 2, 70L, 2, 0), Locked(s, () => (goblin.rune[0].runeID, goblin.rune[0].number, h.Account.Cash, h.Runes.Values.Sum(), golem.rune.Count)));
        Assert.Equal(goblin.rune[0].value, Selected.stRuneData[0].stOption[0].fOptionValue);

        // Another rune in the slot destroys the one there, once Pop_CommonSelectWin is answered.
        s.Run("press Pop_MonsterRuneEquip.OnButtonUpMain 2");
        s.Run("press UI_MonsterRunePage.OnButtonUpRuneSlot 1");
        s.Run("press Pop_MonsterRuneEquip.OnButtonUpMain 0");
        s.Run("press UI_MonsterRunePage.OnButtonUpRuneEquipSlot 0");
        Assert.True(Open(E_UI_Index.COMMONSELECT));
        s.Run("press Pop_CommonSelectWin.OnButtonUp 0");
        Assert.False(Open(E_UI_Index.COMMONSELECT));
        Assert.True(s.WaitUntil(() => Locked(s, () => goblin.rune[0].runeID) == 60011), s.Screen);
        Assert.Equal(1, Locked(s, () => goblin.rune[0].number));
    }

    // A card that the server holds with one rune, not all four slots, comes at login with that rune in its slot.
    [Fact]
    public void ACardWithOneRuneComesWithItInItsSlot()
    {
        using GameSession s = new GameSession();
        Lobby(s, x => Card(x, 11010, 1, 3).rune.Add(new M.Rune { position = 0, runeID = 60001, number = 2, value = 0.02f }));
        Cards(s, 4);
        s.Run("press Ui_MonsterCard.OnButtonUpBottomIcon 1");
        Assert.Equal((60001, 2, 0), (Selected.stRuneData[0].nUID, Selected.stRuneData[0].nBundleCnt, Selected.stRuneData[1].nUID));
    }

    [Fact]
    public void BookShowsEveryCardDimmingTheOnesNotCollected()
    {
        using GameSession s = new GameSession();
        Lobby(s, x => { x.Collection.Add(11020); x.Collection.Add(11050); });
        s.Run("press UI_Lobby.OnButtonUp 9");
        UI_MonsterBook book = GameSession.Find<UI_MonsterBook>();
        Assert.NotNull(book);
        // Two rows of six, every card of the table: Rabbit, Slime, Goblin, Stone Golem ..., then the Skeleton in its
        // six attributes; the character holds Slime (its first card), Stone Golem and the first Skeleton.
        bool[] bright = Enumerable.Range(6, 12).Select(k => book.TransMonsterGroub[k / 6].GetChild(k % 6).GetComponent<UnityEngine.UI.Image>().color.Equals(Color.white)).ToArray();
        Assert.Equal(new[] { false, true, false, true, false, false, true, false, false, false, false, false }, bright);
        Assert.Equal(("Rabbit", "Skeleton"), (book.TransMonsterGroub[1].GetComponentInChildren<UnityEngine.UI.Text>().text, book.TransMonsterGroub[2].GetComponentInChildren<UnityEngine.UI.Text>().text));
        s.Run("press UI_MonsterBook.OnSelectButtonUp 6");
        Assert.Equal("Rabbit", book.LeftViewText[0].text);
        s.Run("press UI_MonsterBook.SkillButtonUp");
        Assert.True(s.WaitUntil(() => PopupMgr.Instance.IsEventEnable(), 5));   // the rabbit's card skill plays, ends and gives input back
        Assert.Null(Engine.LastException);   // clear of the preview model
        s.Run("press UI_MonsterBook.OnBaseButtonUp 1");
        Assert.True(PopupMgr.Instance.IsOpenWindow(E_UI_Index.CARD));
    }
}
