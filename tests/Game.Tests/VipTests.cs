using FenneVo;
using GameServer;
using static ItemsTests;
using T = com.zalronix.p2.OneMessage.Type;

// VIP benefits as a VIP account logs in: the running gift's notice after the day's attendance, the
// day's gift by mail, the free product once a day.
[Collection("engine")]
public class VipTests
{
    [Fact]
    public void AVipLoginShowsTheRunningGiftMailsItAndSellsTheFreeProductOnce()
    {
        using GameSession s = new GameSession();
        s.ToLobby(1, "Vic", h => s.Server.Vip("Vic", 2));
        Hero me = On(s, () => s.Server.Heroes.Single());
        Do(s, "click btn_Ok");
        Assert.True(PopupMgr.Instance.IsOpenPopup(E_UI_Index.VIP_NOTICE), s.Screen);
        Assert.Contains("\"20 gems a day   30 days left\"", s.Screen);
        Assert.Contains("\"200 soul a day   30 days left\"", s.Screen);
        Assert.Contains("\"Free monster card   30 days left\"", s.Screen);
        Assert.True(s.WaitUntil(() => CharacterStorage.PostList.Any(p => p.Title == "VIP daily gift")), s.Screen);
        Assert.Equal((20, 200, 1), On(s, () => (me.Mails.Single().Content[0].value, me.Mails.Single().Content[1].value, me.Account.VipFree)));

        Do(s, "click Pop_VIP_Notice(Clone)/Btn_Close", "press UI_Lobby.OnButtonUp 7", "press UI_Shop.TabButtonUp 2", "press UI_Shop.ItemSelectButtonUp 1");
        Assert.Contains("TextMoney \"0\"", s.Screen);
        Do(s, "press Pop_EquipItemSell.OnButtonUp 0", "press Pop_OpenCard.OnButtonUp");
        Assert.Equal((10000L, 0, 2), On(s, () => (me.Account.Gold, me.Account.VipFree, me.Cards.Count)));
        Assert.Equal((10000L, 2), (CharacterStorage.CharacGold, CharacterStorage.Current.MonsterCardData.Count));

        Do(s, "press UI_Shop.ItemSelectButtonUp 1");
        Assert.Contains("TextMoney \"2000\"", s.Screen);
        Do(s, "press Pop_EquipItemSell.OnButtonUp 0");
        Assert.Equal(8000L, On(s, () => me.Account.Gold));

        // The day's second login: the VIP state again (no attendance), today's free product spent.
        SocialTests.Enter(s, false);
        Assert.True(PopupMgr.Instance.IsOpenPopup(E_UI_Index.VIP_NOTICE) && !PopupMgr.Instance.IsOpenPopup(E_UI_Index.ATTENDANCECHECK), s.Screen);
        int count = 0;
        Assert.False(CharacterStorage.VipInfo.GetCheckShopFreeItemFunc(3001, ref count));
        Assert.Equal((2, 1), (CharacterStorage.VipInfo.VIPLevel, On(s, () => me.Mails.Count)));
    }

    // The gift's days count the day it started: its 30th day still mails the gift and sells free, the 31st neither.
    [Fact]
    public void TheGiftsThirtiethDayIsItsLast()
    {
        using GameSession s = new GameSession();
        SocialTests.Peer vic = new SocialTests.Peer(s, "Vic");
        int today = (int)(DateTime.Now.AddHours(-5) - DateTime.MinValue).TotalDays;
        foreach (int gone in new[] { 29, 30 })
        {
            lock (s.Server.Sync)
            {
                s.Server.Vip("Vic", 2);
                vic.Hero.Account.VipStart = today - gone;
                vic.Hero.AttendDay--;   // the next day
                vic.Hero.Account.VipDay--;
            }
            var r = vic.Ask(new() { type = T.CHARACTER_SELECT, characterSelect = new() }, T.ATTENDANCE_RESULT).attendanceResult;
            CharacterStorage.VipInfo.SetDayByDayPresent(r.vip1, r.vip3);
            CharacterStorage.VipInfo.SetItemFreeBuy(r.vip2);
            int count = 0;
            Assert.Equal((gone, gone == 29, 1), (r.vip1, CharacterStorage.VipInfo.GetCheckShopFreeItemFunc(3001, ref count), On(s, () => vic.Hero.Mails.Count)));
        }
    }
}
