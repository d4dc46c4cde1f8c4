using FenneVo;
using GameServer;
using UnityEngine;
using M = com.zalronix.p2.OneMessage;
using static ItemsTests;

// Shops, ads and VIP through the player's commands; what the screen and the server hold afterwards.
[Collection("engine")]
public class ShopTests
{
    // The server's day, which turns at 05:00.
    static int Today => (int)(DateTime.Now.AddHours(-5) - DateTime.MinValue).TotalDays;

    static CharacterInfo Me => CharacterStorage.Current;

    // Equipment for gold, a rune for friendship points, a costume for gems; the server's totals reach the screen.
    [Fact]
    public void TheShopSellsForGoldFriendshipPointsAndGems()
    {
        using GameSession s = new GameSession();
        Hero h = Lobby(s, x => { x.Account.Cash = 1000; x.Friendship = 50; });
        Do(s, "press UI_Lobby.OnButtonUp 7", "press UI_Shop.TabButtonUp 4", "press UI_Shop.ItemSelectButtonUp 1");
        Assert.Contains("TextMoney \"1500\"", s.Screen);
        Do(s, "press Pop_EquipItemSell.OnButtonUp 0");
        M.Item bought = On(s, () => h.Items.Single(i => i.partNum == 0));
        Assert.Equal(8500L, On(s, () => h.Account.Gold));
        Assert.Equal((8500L, bought.uid2), (CharacterStorage.CharacGold, Me.InvanItemData.Single().LIndex2));
        Assert.Contains("szGold \"8500\"", s.Screen);

        Do(s, "press UI_Shop.TabButtonUp 0", "press UI_Shop.ItemSelectButtonUp 2");
        Assert.Contains("szMoneyText \"30\"", s.Screen);
        Do(s, "press Pop_QuestionCash.OnButtonUp 0");
        Assert.Equal((20, 4), On(s, () => (h.Friendship, h.Runes.Values.Sum())));   // three from the start, one bought
        Assert.Equal((20, 4), (Me.friendShipPoint, Me.InvanRunData.Sum(r => r.nBundleCnt)));

        Do(s, "press UI_Shop.TabButtonUp 3", "press UI_Shop.ItemSelectButtonUp 2", "press Pop_QuestionCash.OnButtonUp 0");
        Assert.Equal((700L, 1), On(s, () => (h.Account.Cash, h.Items.Count(i => i.id == 50101))));
        Assert.Equal((700L, 50101), (CharacterStorage.CharacCache, Me.InvanCostumeData.Single().nUID));
    }

    // An owned costume is refused with a toast; a full inventory refuses equipment; a two-costume buy needs two free places.
    [Fact]
    public void TheShopRefusesOwnedCostumesAndFullInventories()
    {
        using GameSession s = new GameSession();
        Hero h = Lobby(s, x =>
        {
            x.Account.Cash = 1000;
            for (int i = 0; i < 24; i++)
                Item(x, 34, 0, 10);
            for (int i = 0; i < 47; i++)
                Item(x, 50102, 0, 0);
        });
        Do(s, "press UI_Lobby.OnButtonUp 7", "press UI_Shop.TabButtonUp 4", "press UI_Shop.ItemSelectButtonUp 1");
        Assert.Contains("인벤토리가 가득 찼습니다.", s.Screen);
        Do(s, "key escape", "press UI_Shop.TabButtonUp 3");
        s.Run("press UI_Shop.ItemSelectButtonUp 3");
        Assert.True(GlobalController.IsOpenPopup(SystemPopUp.E_Type.Toast));
        Assert.False(PopupMgr.Instance.IsOpenPopup(E_UI_Index.QUESTIONCASH));
        Do(s, "press UI_Shop.CostumeImageButtonUp 2", "press UI_Shop.CostumeAllBuyBtn 0");
        Assert.Contains("인벤토리의 공간이 부족합니다.", s.Screen);
        Assert.Equal((10000L, 1000L, 71), On(s, () => (h.Account.Gold, h.Account.Cash, h.Items.Count(i => i.partNum == 0))));
    }

    // A real-money product asks the server for a payload and the store; the store answers unpaid, so nothing is granted.
    [Fact]
    public void ARealMoneyPurchaseEndsUnpaid()
    {
        using GameSession s = new GameSession();
        Hero h = Lobby(s);
        Do(s, "press UI_Lobby.OnButtonUp 7", "press UI_Shop.TabButtonUp 6", "press UI_Shop.ItemSelectButtonUp 1");
        Assert.Contains("szMoneyText \"1200\"", s.Screen);
        Do(s, "press Pop_QuestionCash.OnButtonUp 0");
        Assert.Equal((1, 0, 100L, 0), On(s, () => (h.Account.Payloads.Count, h.Account.Orders.Count, h.Account.Cash, h.Account.VipExp)));
        Assert.Equal(100L, CharacterStorage.CharacCache);
        Assert.False(PopupMgr.Instance.IsOpenPopup(E_UI_Index.OPENCARD));
    }

    // The day's stock comes from the server; a buy spends soul and hands over that very item; a refresh costs gems.
    [Fact]
    public void TheSoulShopSellsItsStockAndRefreshesForGems()
    {
        using GameSession s = new GameSession();
        Hero h = Lobby(s, x => x.Account.Soul = 1000);
        Do(s, "press UI_Lobby.OnButtonUp 13");
        M.CommenContent first = On(s, () => h.ShopStock[0]);
        int price = On(s, () => h.ShopPrice[0]);
        Assert.Contains("ArrName1 \"" + ItemData.GetName(first.id) + "\"", s.Screen);
        Assert.Contains("ArrCost1 \"" + price + "\"", s.Screen);
        Do(s, "press Pop_SoulShop.OnSelectItemButtonUp 1", "press Pop_SoulShop.OnPopupButtonUp 1");
        Assert.Equal((1000L - price, false), On(s, () => (h.Account.Soul, h.ShopOpen[0])));
        Assert.Equal(0, On(s, () => h.Items.Single(i => i.uid2 == first.uid2).partNum));
        Assert.Equal((1000L - price, first.uid2), (CharacterStorage.CharacSoul, Me.InvanItemData.Single().LIndex2));

        Do(s, "key escape", "press Pop_SoulShop.OnBaseButtonUp 1");
        Assert.Equal((90L, 1), On(s, () => (h.Account.Cash, h.ShopResets)));
        Assert.Equal((90L, 1), (CharacterStorage.CharacCache, Me.nSoulShopResetCount));
        Assert.Contains("ArrName1 \"" + ItemData.GetName(On(s, () => h.ShopStock[0].id)) + "\"", s.Screen);
    }

    // Not enough soul, stamina already full, 24 gear held: each refused before a request; the fifth row, shown once
    // the list's scrollbar is dragged down, still sells.
    // The paid refresh follows the ladder (third: 30), and a stock saved before the last 05:00 is fetched anew (ladder from 10).
    [Fact]
    public void TheSoulShopBlocksWhatCannotBeBoughtAndRenewsAt5()
    {
        using GameSession s = new GameSession();
        Hero h = Lobby(s, x =>
        {
            for (int i = 0; i < 24; i++)
                Item(x, 34, 0, 10);
            x.ShopStock = new List<M.CommenContent>
            {
                new M.CommenContent { id = 39, value = 60, uid1 = x.Uid1, uid2 = 8000 },
                new M.CommenContent { id = ItemData.id_StaminaPoint, value = 20 },
                new M.CommenContent { id = 60001, value = 1 },
                new M.CommenContent { id = 60001, value = 1 },
                new M.CommenContent { id = 60011, value = 1 },
            };
            x.ShopPrice = new List<int> { 50, 50, 500, 500, 40 };
            x.ShopOpen = new List<bool> { true, true, true, true, true };
            x.ShopDay = Today;
            x.ShopResets = 2;
        });
        Do(s, "press UI_Lobby.OnButtonUp 13");
        Assert.Contains("RefreshMoney \"30\"", s.Screen);
        Pop_SoulShop shop = GameSession.Find<Pop_SoulShop>();
        int stamina = Array.FindIndex(shop.ArrName, t => t.text == "플레이 코스트 최대 충전");
        Assert.True(stamina >= 0 && shop.ItemIcon[stamina].gameObject.activeSelf, s.Screen);   // the stamina row has its icon
        string[] warnings = { "인벤토리가 가득 찼습니다.", "스테미너가 가득 찼습니다.", "소울이 부족 합니다." };
        for (int i = 0; i < 3; i++)
        {
            Assert.Contains(warnings[i], Do(s, "press Pop_SoulShop.OnSelectItemButtonUp " + (i + 1), "press Pop_SoulShop.OnPopupButtonUp 1"));
            Do(s, "key escape");
        }
        Assert.Equal((100L, 5), On(s, () => (h.Account.Soul, h.ShopOpen.Count(o => o))));
        Assert.Contains("ArrName4 \"" + ItemData.GetName(60011) + "\"", Do(s, "drag ScrollBar 0 -40"));
        Do(s, "press Pop_SoulShop.OnSelectItemButtonUp 4", "press Pop_SoulShop.OnPopupButtonUp 1");
        Assert.True(s.WaitUntil(() => CharacterStorage.CharacSoul == 60), s.Screen);
        Assert.Contains("ResultItemName \"" + ItemData.GetName(60011) + "\"", s.Screen);
        Assert.Equal((60L, 4), (On(s, () => h.Account.Soul), Me.InvanRunData.Sum(r => r.nBundleCnt)));

        Do(s, "press Pop_SoulShop.AllBackGroundButtonUp", "press Pop_SoulShop.OnBaseButtonUp 0");
        PlayerPrefs.SetString(Me.uid1 + "SoulShopRefreshTicks", (GlobalController.NowTicks - TimeSpan.TicksPerDay).ToString());
        lock (s.Server.Sync)
            h.ShopDay = Today - 1;
        Do(s, "press UI_Lobby.OnButtonUp 13");
        Assert.Contains("RefreshMoney \"10\"", s.Screen);
        Assert.Equal((0, 5), On(s, () => (h.ShopResets, h.ShopStock.Count)));
        Assert.Contains("ArrName1 \"" + ItemData.GetName(On(s, () => h.ShopStock[0].id)) + "\"", s.Screen);
    }

    // An ad (the stand-in reports Finished) earns a point, five make a star; the first star box gives 5000 gold.
    [Fact]
    public void AdsEarnStarsForTheStarShop()
    {
        using GameSession s = new GameSession();
        Hero h = Lobby(s, x => x.Account.AdPoint = 4);
        Do(s, "press UI_Lobby.SubOnButtonUp 2", "press UI_ADs.OnButtonUp 1");
        Assert.Contains("szADSCount \"(9/10)\"", s.Screen);
        Assert.Contains("szStarPoint \"1\"", s.Screen);
        Assert.Equal((1, 5), On(s, () => (h.Account.AdCount, h.Account.AdPoint)));

        Do(s, "press UI_ADs.ItemSelectButtonUp 1", "press Pop_QuestionCash.OnButtonUp 0");
        Assert.Equal((15000L, 0), On(s, () => (h.Account.Gold, h.Account.AdPoint)));
        Assert.Equal((15000L, 0), (CharacterStorage.CharacGold, CharacterStorage.ADSPoint));
        Assert.Contains("szStarPoint \"0\"", s.Screen);
    }

    // Five minutes between ads, ten a day, and a box needs its stars (five for the gem box): each refused with a toast.
    [Fact]
    public void AdsWaitFiveMinutesStopAtTenAndBoxesNeedTheirStars()
    {
        using GameSession s = new GameSession();
        Hero h = Lobby(s, x => { x.Account.AdPoint = 9; x.Account.AdCount = 8; x.Account.AdDay = Today; });
        Do(s, "press UI_Lobby.SubOnButtonUp 2", "press UI_ADs.OnButtonUp 1");
        s.Run("press UI_ADs.OnButtonUp 1");
        Assert.True(GlobalController.IsOpenPopup(SystemPopUp.E_Type.Toast));
        Assert.Equal(9, On(s, () => h.Account.AdCount));

        for (int i = 0; i < 2; i++)   // five minutes later, twice
        {
            lock (s.Server.Sync)
                h.Account.NextAd = DateTime.MinValue;
            CharacterStorage.ADSpointBaseTime = DateTime.MinValue;
            s.Wait(0.5);
            s.Run("press UI_ADs.OnButtonUp 1");
        }
        Assert.True(GlobalController.IsOpenPopup(SystemPopUp.E_Type.Toast));
        Assert.Contains("szADSCount \"(0/10)\"", s.Screen);
        Assert.Equal((10, 11), On(s, () => (h.Account.AdCount, h.Account.AdPoint)));

        Do(s, "press UI_ADs.ItemSelectButtonUp 3");
        s.Run("press Pop_QuestionCash.OnButtonUp 0");
        Assert.True(GlobalController.IsOpenPopup(SystemPopUp.E_Type.Toast));
        Assert.Equal((100L, 11), On(s, () => (h.Account.Cash, h.Account.AdPoint)));
    }

    // Paid gems (the test's own store answer) raise the VIP level on both sides; its popup opens, and the
    // level's gift box is claimed once.
    [Fact]
    public void PaidGemsRaiseTheVipLevelAndItsGiftBoxIsClaimedOnce()
    {
        using GameSession s = new GameSession();
        Hero h = Lobby(s);
        try
        {
            Billing.Store.SetPaid(true);
            Do(s, "press UI_Lobby.OnButtonUp 7", "press UI_Shop.TabButtonUp 6", "press UI_Shop.ItemSelectButtonUp 1", "press Pop_QuestionCash.OnButtonUp 0");
        }
        finally
        {
            Billing.Store.SetPaid(false);
        }
        Assert.Equal((200L, 1, 0, 1), On(s, () => (h.Account.Cash, h.Account.VipLevel, h.Account.VipExp, h.Account.Orders.Count)));
        Assert.Equal((200L, 1), (CharacterStorage.CharacCache, CharacterStorage.VipInfo.VIPLevel));
        s.Wait(1);
        Do(s, "press Pop_OpenCard.OnButtonUp");
        Assert.True(s.WaitUntil(() => PopupMgr.Instance.IsOpenPopup(E_UI_Index.VIP_POST), 10), s.Screen);
        Assert.Contains("Text_Rating \"1\"", s.Screen);

        Do(s, "press Pop_VIP.OnBaseButtonUp 4");
        Assert.Equal((300L, 2, 1 << 1), On(s, () => (h.Account.Cash, h.Account.Revival, h.Account.VipPresent)));
        Assert.Equal((300L, 2), (CharacterStorage.CharacCache, CharacterStorage.CharacRevival));
        Assert.False(CharacterStorage.CheckVipPresentFlagFunc(1));
        Do(s, "press Pop_VIP.OnBaseButtonUp 4");
        Assert.Equal(300L, On(s, () => h.Account.Cash));
    }
}
