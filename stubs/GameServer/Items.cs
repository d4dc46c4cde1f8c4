// Stands in for the game server: items, storage, skills and the shops (main shop, purchases, soul shop, ad stars, VIP gift boxes, stamina and raid points).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using FenneVo;
using M = com.zalronix.p2.OneMessage;
using T = com.zalronix.p2.OneMessage.Type;
using R = com.zalronix.p2.OneMessage.ResultCode;

namespace GameServer
{
    public partial class Server
    {
        void InitItems()
        {
            On(T.ITEM_EQUIP, T.ITEM_EQUIP_RESULT, ItemEquip);
            On(T.ITEM_MOVE, T.ITEM_MOVE_RESULT, ItemMove);
            On(T.ITEM_UPGRADE, T.ITEM_UPGRADE_RESULT, (s, m) => ItemUpgrade(s.Hero, m.itemUpgrade, false));
            On(T.ITEM_LEVELUP, T.ITEM_LEVELUP_RESULT, ItemLevelUp);
            On(T.ITEM_SELL, T.ITEM_SELL_RESULT, ItemSell);
            On(T.SHOP_BUY, T.SHOP_BUY_RESULT, ShopBuy);
            On(T.PAYLOAD_REQUEST, T.PAYLOAD_REQUEST_RESULT, Payload, false);
            On(T.PAYMENTS_REQUEST, T.PAYMENTS_REQUEST_RESULT, Payments, false);
            On(T.STARBOX_BUY, T.STARBOX_BUY_RESULT, StarBoxBuy);
            On(T.AD_VIEW, T.AD_VIEW_RESULT, AdView);
            On(T.WAREHOUSE_EXPANSION, T.WAREHOUSE_EXPANSION_RESULT, StoragePlus);
            On(T.SOULSHOP_REFRESH, T.SOULSHOP_REFRESH_RESULT, SoulShopRefresh);
            On(T.SOULSHOP_BUY, T.SOULSHOP_BUY_RESULT, SoulShopBuy);
            On(T.VIP_GIFTBOX_RECEIVE, T.VIP_GIFTBOX_RECEIVE_RESULT, VipGiftBox);
            On(T.PLAY_POINT_BUY, T.PLAY_POINT_BUY_RESULT, PlayPointBuy);
            On(T.RAID_POINT_BUY, T.RAID_POINT_BUY_RESULT, RaidPointBuy);
            On(T.SKILL_LEVELUP, T.SKILL_LEVELUP_RESULT, SkillLevelUp);
            On(T.SKILL_RESET, T.SKILL_RESET_RESULT, SkillReset);
        }

        /// <summary>
        /// Worn replaces the worn item of the same kind, which goes back to the inventory; a worn costume
        /// is shown (its CostumeView bit), as UI_Equipment shows it.
        /// </summary>
        M ItemEquip(Session s, M m)
        {
            Hero h = s.Hero;
            List<M.Item> items = m.itemEquip.item.Select(u => FindItem(h, u.uid1, u.uid2)).ToList();
            if (items.Count == 0 || items.Any(i => i == null || i.partNum != (int)E_Item_Part.INVAN || Tables.Kind(i.id) > E_Item_Kind.COSTUME_DECOR || ItemJob(i.id) != 0 && ItemJob(i.id) != h.Job))
                return Fail(R.RESULT_MISMATCH_NULL);
            foreach (M.Item item in items)
            {
                foreach (M.Item worn in h.Items.Where(i => i.partNum == (int)E_Item_Part.EQUIP && Tables.Kind(i.id) == Tables.Kind(item.id)))
                    worn.partNum = (int)E_Item_Part.INVAN;
                item.partNum = (int)E_Item_Part.EQUIP;
                if (Tables.IsCostume(item.id))
                    h.CosView |= 1 << (Tables.Kind(item.id) - E_Item_Kind.COSTUME_WEAPON);
            }
            return Ok();
        }

        /// <summary> storage 1 puts an inventory item into the storage, 0 takes it out; each side has its room. </summary>
        M ItemMove(Session s, M m)
        {
            Hero h = s.Hero;
            M.Item item = FindItem(h, m.itemMove.uid1, m.itemMove.uid2);
            int from = m.itemMove.storage == 1 ? (int)E_Item_Part.INVAN : (int)E_Item_Part.STORAGE;
            if (item == null || item.partNum != from || Tables.IsCostume(item.id))
                return Fail(R.RESULT_MISMATCH_NULL);
            if (from == (int)E_Item_Part.INVAN ? h.Items.Count(i => i.partNum == (int)E_Item_Part.STORAGE) >= h.Warehouse : h.Invan(false) >= 24)
                return Fail(R.RESULT_MISMATCH_SIZE);
            item.partNum = from == (int)E_Item_Part.INVAN ? (int)E_Item_Part.STORAGE : (int)E_Item_Part.INVAN;
            return Ok();
        }

        /// <summary>
        /// At enhance level 5, one rating up for stIngameItemData.UpgradeCosts soul (halved in event 5-3), enhance level 0,
        /// and the new rating's ability and options. free: the tutorial's upgrade.
        /// </summary>
        internal M ItemUpgrade(Hero h, M.UUID uid, bool free)
        {
            M.Item item = uid == null ? null : FindItem(h, uid.uid1, uid.uid2);
            if (item == null || Tables.IsCostume(item.id) || item.@class >= (int)E_Rating.S || item.lv < 5)
                return Fail(R.RESULT_MISMATCH_STATE);
            int cost = free ? 0 : new[] { 10, 20, 30, 50, 50 }[item.@class] / (Tables.Event(5, 3) ? 2 : 1);
            if (h.Account.Soul < cost)
                return Fail(R.RESULT_MISMATCH_SOUL);
            h.Account.Soul -= cost;
            M.CommenContent gear = Gear(item.id, item.@class + 1);
            item.@class++;
            item.lv = 0;
            item.exp = ItemData.GetItemCumulativeExp((E_Rating)item.@class, 0);
            item.baseValue = gear.value;
            item.addType.Clear();
            item.addType.AddRange(gear.addType);
            item.addValue.Clear();
            item.addValue.AddRange(gear.addValue);
            M reply = Ok();
            reply.itemUpgradeResult = new M.ItemUpgradeResult { baseValue = item.baseValue };
            reply.itemUpgradeResult.addType.AddRange(item.addType);
            reply.itemUpgradeResult.addValue.AddRange(item.addValue);
            return reply;
        }

        /// <summary>
        /// Pop_ItemLevelUp's rules: up to five inventory materials at 100 gold a material doubling
        /// by the target's rating; each gives stIngameItemData.GetGiveExp (doubled in event 5-0); a
        /// level (at most 5) adds 2% of the ability.
        /// </summary>
        M ItemLevelUp(Session s, M m)
        {
            Hero h = s.Hero;
            M.Item target = FindItem(h, m.itemLevelup.uid1, m.itemLevelup.uid2);
            List<M.Item> food = m.itemLevelup.material.Select(u => FindItem(h, u.uid1, u.uid2)).Distinct().ToList();
            if (target == null || food.Count == 0 || food.Count > 5 || food.Count != m.itemLevelup.material.Count || food.Any(i => i == null || i == target || i.partNum != (int)E_Item_Part.INVAN))
                return Fail(R.RESULT_MISMATCH_NULL);
            int cost = food.Count * (100 << target.@class);
            if (h.Account.Gold < cost)
                return Fail(R.RESULT_MISMATCH_GOLD);
            h.Account.Gold -= cost;
            foreach (M.Item item in food)
                h.Items.Remove(item);
            Enchant(target, food.Sum(i => GiveExp(i, ItemData.GetChapter(target.id))) * (Tables.Event(5, 0) ? 2 : 1));
            return Ok();
        }

        internal static void Enchant(M.Item target, int exp)
        {
            E_Item_Kind kind = Tables.Kind(target.id);
            target.exp = Math.Min(target.exp + exp, ItemData.GetItemCumulativeExp((E_Rating)target.@class, 5));
            while (kind != E_Item_Kind.RING && kind != E_Item_Kind.NECKLACE && target.lv < 5 && target.exp >= ItemData.GetItemCumulativeExp((E_Rating)target.@class, target.lv + 1))
            {
                target.baseValue += (int)(target.baseValue * 0.02f);
                target.lv++;
            }
        }

        /// <summary> stIngameItemData.GetGiveExp for a material given to gear of the chapter. </summary>
        internal static int GiveExp(M.Item item, int chapter)
        {
            E_Item_Kind kind = Tables.Kind(item.id);
            int b = item.@class * 5;
            if (b <= 0)
                b = 2;
            int level = kind == E_Item_Kind.RING || kind == E_Item_Kind.NECKLACE ? 0 : item.lv;
            float plus = Math.Max((ItemData.GetChapter(item.id) - chapter) * 0.2f, -0.95f);
            int exp = (b + level) * (155 + b + level);
            return exp + (int)(exp * plus);
        }

        /// <summary> COptionFunction.ItemSellMoney each; worn items are not sold. The reply is the new gold total. </summary>
        M ItemSell(Session s, M m)
        {
            Hero h = s.Hero;
            List<M.Item> items = m.itemSell.item.Select(u => FindItem(h, u.uid1, u.uid2)).Distinct().ToList();
            if (items.Count == 0 || items.Count != m.itemSell.item.Count || items.Any(i => i == null || i.partNum == (int)E_Item_Part.EQUIP))
                return Fail(R.RESULT_MISMATCH_NULL);
            foreach (M.Item item in items)
            {
                h.Account.Gold += COptionFunction.ItemSellMoney(0, (E_Rating)item.@class, Math.Max(0, item.lv));
                h.Items.Remove(item);
            }
            M reply = Ok();
            reply.itemSellResult = new M.ItemSellResult { totalGold = h.Account.Gold };
            return reply;
        }

        static bool FindProduct(int uid, out stClientExportShopInfo product, out int tab)
        {
            stClientExportShopInfo[] rows;
            for (tab = 0; tab < 7; tab++)
            {
                ShopData.GetData(tab, out rows);
                foreach (stClientExportShopInfo row in rows)
                {
                    if (row.nShopItemUID == uid)
                    {
                        product = row;
                        return true;
                    }
                }
            }
            product = new stClientExportShopInfo();
            return false;
        }

        /// <summary>
        /// UI_Shop's tabs: a rune, a costume (item 50000 + uid), a card, gear of the job (gem-priced
        /// ones a rating higher), or gold at 1000 a gem. nSellCondition 0 gold, 1 gems, 3 friendship
        /// points; 2 is real money, bought only through the store. A VIP free product costs nothing once a day.
        /// </summary>
        M ShopBuy(Session s, M m)
        {
            Hero h = s.Hero;
            Account a = h.Account;
            long[] cost = new long[4];
            long gold = 0;
            List<M.CommenContent> contents = new List<M.CommenContent>();
            List<int> free;
            VipData.GetData_ListVipFreeItem(out free);
            int freeUsed = 0;
            foreach (int uid in m.shopBuy.id)
            {
                stClientExportShopInfo product;
                int tab;
                if (!FindProduct(uid, out product, out tab) || product.nSellCondition == 2 || product.nSellCondition > 3)
                    return Fail(R.RESULT_MISMATCH_NULL);
                int bit = free.Contains(uid) ? a.VipFree & 1 << free.IndexOf(uid) : 0;
                freeUsed |= bit;
                if (bit == 0)
                    cost[product.nSellCondition] += product.nSellMoney;
                int rating = product.nSellCondition == 1 ? 1 : 0;
                List<int> gear = Tables.Gear.Where(x => Tables.Kind(x) <= E_Item_Kind.SHOES && ItemJob(x) == h.Job).ToList();
                switch (tab)
                {
                    case 0: contents.Add(Pick(Tables.Runes, 1)); break;
                    case 2: contents.Add(Pick(Tables.Cards, 1, rating)); break;
                    case 4: contents.Add(Pick(gear, 1, rating)); break;
                    case 5: gold += product.nSellMoney * 1000L; break;
                    default:
                        if (!Tables.Costumes.Contains(50000 + uid))
                            return Fail(R.RESULT_MISMATCH_NULL);
                        if (h.Items.Any(i => i.id == 50000 + uid))
                            return Fail(R.RESULT_ALREADY_PROCESSED);
                        contents.Add(Content(50000 + uid, 1));
                        break;
                }
            }
            if (contents.Any(c => ItemData.IsMonsterCard(c.id)) && h.Cards.Count >= 190
                || contents.Count(c => Tables.Gear.Contains(c.id)) + h.Invan(false) > 24
                || contents.Count(c => Tables.IsCostume(c.id)) + h.Invan(true) > 48)
                return Fail(R.RESULT_MISMATCH_SIZE);
            if (a.Gold < cost[0])
                return Fail(R.RESULT_MISMATCH_GOLD);
            if (a.Cash < cost[1])
                return Fail(R.RESULT_MISMATCH_CASH);
            if (h.Friendship < cost[3])
                return Fail(R.RESULT_MISMATCH_POINT);
            a.Gold += gold - cost[0];
            a.Cash -= cost[1];
            a.VipFree &= ~freeUsed;
            h.Friendship -= (int)cost[3];
            Grant(h, contents);
            M reply = Ok();
            reply.shopBuyResult = new M.ShopBuyResult { gold = a.Gold, cash = a.Cash, soul = a.Soul, point = h.Friendship };
            reply.shopBuyResult.content.AddRange(contents);
            return reply;
        }

        M Payload(Session s, M m)
        {
            if (s.Account == null)
                return Fail(R.RESULT_MISMATCH_STATE);
            string payload = Guid.NewGuid().ToString("N");
            s.Account.Payloads.Add(payload);
            M reply = Ok();
            reply.payloadRequestResult = new M.PayloadRequestResult { payload = payload };
            return reply;
        }

        /// <summary>
        /// Only sent after the store answered paid. What can be checked here is checked: the receipt
        /// names this order and product, a payload this account was given and not yet used, and a
        /// real-money product; anything else is refused. Gems: the count the product id ends with.
        /// </summary>
        M Payments(Session s, M m)
        {
            Account a = s.Account;
            M.PaymentsRequest p = m.paymentsRequest;
            if (a == null || p == null || string.IsNullOrEmpty(p.receipt))
                return Fail(R.RESULT_MISMATCH_STATE);
            Func<string, string> field = name => Regex.Match(p.receipt, "\"" + name + "\":\"([^\"]*)\"").Groups[1].Value;
            string payload = field("payload");
            stClientExportShopInfo[] rows;
            ShopData.GetData(6, out rows);
            bool known = rows.Any(row => row.nSellCondition == 2 && row.ProductID == p.productId);
            Match digits = Regex.Match(p.productId ?? string.Empty, "[0-9]+$");
            if (!known || !digits.Success || field("orderId") != p.orderId || field("productId") != p.productId || a.Orders.Contains(p.orderId) || !a.Payloads.Remove(payload))
                return Fail(R.RESULT_MISMATCH_VAL);
            a.Orders.Add(p.orderId);
            int cash = int.Parse(digits.Value);
            a.Cash += cash;
            VipExp(a, cash);
            M reply = Ok();
            reply.paymentsRequestResult = new M.PaymentsRequestResult { cash = cash, exp = cash };
            return reply;
        }

        /// <summary> CharacterVipInfo.SetVipExp: levels up while the points reach the level's need; a new level starts its timed gift. </summary>
        internal static void VipExp(Account a, int gain)
        {
            a.VipExp += gain;
            while (a.VipLevel < VipData.GetMaxLevel() && VipData.GetNeedVipPoint(a.VipLevel) > 0 && a.VipExp >= VipData.GetNeedVipPoint(a.VipLevel))
            {
                a.VipExp -= VipData.GetNeedVipPoint(a.VipLevel);
                a.VipLevel++;
                a.VipGift = a.VipLevel;
                a.VipStart = Today;
                a.VipDay = 0;
            }
        }

        /// <summary> The console's `vip NAME LEVEL`: the character's account gains the VIP points up to that level. </summary>
        public void Vip(string name, int level)
        {
            lock (Sync)
                foreach (Account a in Heroes.Where(x => x.Name == name).Select(x => x.Account).Distinct().ToList())
                    while (a.VipLevel < level && VipData.GetNeedVipPoint(a.VipLevel) > 0)
                        VipExp(a, VipData.GetNeedVipPoint(a.VipLevel) - a.VipExp);
        }

        /// <summary>
        /// Once a day, the running gift (CharacterVipInfo.GetDayByDayPresent: the level's [days, amount]
        /// of gems, soul, revival tickets, stamina, clear tickets) mails what still has days left, and
        /// the free products with days left are free once today.
        /// </summary>
        void VipDaily(Hero h)
        {
            Account a = h.Account;
            VIP_Info_Client info;
            if (a.VipDay == Today || !VipData.GetData(a.VipGift, out info))
                return;
            a.VipDay = Today;
            int gone = Today - a.VipStart;
            int[][] gifts = { info.nGiftCash, info.nGiftSoul, info.nGiftRecovery, info.nGiftPlayPoint, info.nGiftFastClear };
            int[] ids = { ItemData.id_Gem, ItemData.id_Soul, ItemData.id_TicketRevival, ItemData.id_StaminaPoint, ItemData.id_TicketClear };
            List<M.CommenContent> gift = Enumerable.Range(0, ids.Length).Where(k => gifts[k][0] > gone).Select(k => Content(ids[k], gifts[k][1])).ToList();
            if (gift.Count > 0)
                h.Mails.Add(new Mail { Uid = NewUid(), PostId = 20, Content = gift, Ends = DateTime.UtcNow.AddDays(7) });
            a.VipFree = 0;
            for (int i = 0; 2 * i < info.nBuyFree.Length; i++)
                if (info.nBuyFree[2 * i] > gone)
                    a.VipFree |= 1 << i;
        }

        /// <summary> A star is five ad points; the row's icon is the reward, so many a star (the rows' 5000 gold, 100 soul, 10 gems). </summary>
        M StarBoxBuy(Session s, M m)
        {
            Hero h = s.Hero;
            int index = m.starBoxBuy.index;
            if (index < 0 || index >= AdvertisingShopData.GetDataCount())
                return Fail(R.RESULT_MISMATCH_NULL);
            int stars = AdvertisingShopData.GetCost(index);
            if (h.Account.AdPoint < stars * 5)
                return Fail(R.RESULT_MISMATCH_POINT);
            int icon = AdvertisingShopData.GetIcon(index);
            E_Item_Kind kind = Tables.Kind(icon);
            M.CommenContent content = Content(icon, stars * (kind == E_Item_Kind.GOLD ? 5000 : kind == E_Item_Kind.SOUL ? 50 : kind == E_Item_Kind.GEM ? 2 : 1));
            h.Account.AdPoint -= stars * 5;
            Grant(h, content);
            M reply = Ok();
            reply.starBoxBuyResult = new M.StarBoxBuyResult();
            reply.starBoxBuyResult.content.Add(content);
            return reply;
        }

        /// <summary> UI_ADs: ten a day, five minutes apart, an ad point each. </summary>
        M AdView(Session s, M m)
        {
            Account a = s.Hero.Account;
            if (a.AdCount >= 10)
                return Fail(R.RESULT_EXCESS);
            if (DateTime.UtcNow < a.NextAd)
                return Fail(R.RESULT_MISMATCH_TIME);
            a.AdCount++;
            a.AdPoint++;
            a.NextAd = DateTime.UtcNow.AddMinutes(5);
            return Ok();
        }

        M StoragePlus(Session s, M m)
        {
            Hero h = s.Hero;
            int cost = Tables.StoragePlusCost(h.WarehouseUps);
            if (h.Account.Cash < cost)
                return Fail(R.RESULT_MISMATCH_CASH);
            h.Account.Cash -= cost;
            h.Warehouse += 5;
            h.WarehouseUps++;
            return Ok();
        }

        /// <summary>
        /// The free refresh gives the day's stock (a new one once a day, at 05:00); the paid one a new
        /// stock for GetSoulShopResetCost gems. Five goods for soul: gear of the job, pieces, a rune,
        /// tickets or stamina.
        /// </summary>
        M SoulShopRefresh(Session s, M m)
        {
            Hero h = s.Hero;
            if (m.soulShopRefresh != null && m.soulShopRefresh.cash)
            {
                int cost = Tables.SoulShopResetCost(h.ShopResets);
                if (h.Account.Cash < cost)
                    return Fail(R.RESULT_MISMATCH_CASH);
                h.Account.Cash -= cost;
                h.ShopResets++;
                Restock(h);
            }
            else if (h.ShopStock == null || h.ShopDay != Today)
            {
                h.ShopResets = 0;
                Restock(h);
            }
            M reply = Ok();
            reply.soulShopRefreshResult = new M.SoulShopRefreshResult { reset = h.ShopResets };
            reply.soulShopRefreshResult.soulShopItemlist.AddRange(h.ShopStock);
            reply.soulShopRefreshResult.price.AddRange(h.ShopPrice);
            reply.soulShopRefreshResult.isEnable.AddRange(h.ShopOpen);
            return reply;
        }

        void Restock(Hero h)
        {
            h.ShopDay = Today;
            h.ShopStock = new List<M.CommenContent>();
            h.ShopPrice = new List<int>();
            h.ShopOpen = new List<bool>();
            List<int> gear = Tables.Gear.Where(x => ItemJob(x) == h.Job || ItemJob(x) == 0).ToList();
            List<int> goods = new[] { ItemData.id_StaminaPoint, ItemData.id_TicketRevival, ItemData.id_TicketClear }.Where(x => Tables.Kind(x) != 0).ToList();
            for (int i = 0; i < 5; i++)
            {
                M.CommenContent c;
                int price;
                int roll = i == 0 ? 0 : Dice.Next(4);
                if (roll == 0 && gear.Count > 0)
                {
                    c = Pick(gear, 1, Dice.Next(3));
                    price = 50 + 50 * c.@class;
                }
                else if (roll == 1 && Tables.Pieces.Count > 0)
                {
                    c = Pick(Tables.Pieces, 1 + Dice.Next(3));
                    price = 30 * c.value;
                }
                else if (roll == 2 && Tables.Runes.Count > 0)
                {
                    c = Pick(Tables.Runes, 1);
                    price = 40;
                }
                else if (goods.Count > 0)
                {
                    c = Pick(goods, 1);
                    price = 50;
                    if (c.id == ItemData.id_StaminaPoint)
                        c.value = 20;
                }
                else
                    continue;
                if (Tables.Gear.Contains(c.id))
                    Own(h, c);
                h.ShopStock.Add(c);
                h.ShopPrice.Add(price);
                h.ShopOpen.Add(true);
            }
        }

        /// <summary> Pop_SoulShop: RESULT_MISMATCH_NULL (with the index) when already sold. </summary>
        M SoulShopBuy(Session s, M m)
        {
            Hero h = s.Hero;
            int index = m.soulShopBuy.index;
            if (h.ShopStock == null || index < 0 || index >= h.ShopStock.Count)
                return Fail(R.RESULT_MISMATCH_VAL);
            M reply;
            M.CommenContent c = h.ShopStock[index];
            if (!h.ShopOpen[index])
                reply = Fail(R.RESULT_MISMATCH_NULL);
            else if (h.Account.Soul < h.ShopPrice[index])
                return Fail(R.RESULT_MISMATCH_SOUL);
            else if (Tables.Gear.Contains(c.id) && h.Invan(false) >= 24 || c.id == ItemData.id_StaminaPoint && PlayPointNow(h) >= 100)
                return Fail(R.RESULT_MISMATCH_SIZE);
            else
            {
                h.Account.Soul -= h.ShopPrice[index];
                h.ShopOpen[index] = false;
                Grant(h, c);
                reply = Ok();
            }
            reply.soulShopBuyResult = new M.SoulShopBuyResult { index = index };
            return reply;
        }

        static int PlayPointNow(Hero h)
        {
            Regen(h);
            return h.PlayPoint;
        }

        /// <summary> The VIP level's gift box (VipData's GiftBoxID post), once each, at that level or above. </summary>
        M VipGiftBox(Session s, M m)
        {
            Hero h = s.Hero;
            Account a = h.Account;
            int level = m.vipGiftboxReceive.level;
            VIP_Info_Client info;
            if (level > a.VipLevel || !VipData.GetData(level, out info))
                return Fail(R.RESULT_MISMATCH_LEVEL);
            if ((a.VipPresent >> level & 1) != 0)
                return Fail(R.RESULT_ALREADY_PROCESSED);
            a.VipPresent |= 1 << level;
            List<M.CommenContent> contents = Post(info.GiftBoxID);
            Grant(h, contents);
            M reply = Ok();
            reply.vipGiftboxReceiveResult = new M.VipGiftboxReceiveResult();
            reply.vipGiftboxReceiveResult.baseContent.AddRange(contents);
            return reply;
        }

        /// <summary> Pop_StageMap: +120 stamina for VipData's price of the day's nth purchase, so many a day. </summary>
        M PlayPointBuy(Session s, M m)
        {
            Hero h = s.Hero;
            if (h.PointBuys >= VipData.GetPlayCostBuyAble(h.Account.VipLevel))
                return Fail(R.RESULT_EXCESS);
            int cost = VipData.GetPlayPointBuyGem(h.PointBuys);
            if (h.Account.Cash < cost)
                return Fail(R.RESULT_MISMATCH_CASH);
            Regen(h);
            h.Account.Cash -= cost;
            h.PlayPoint += 120;
            h.PointBuys++;
            return Ok();
        }

        /// <summary> UI_RadeLobby: +3 raid points, as many times a day as the VIP level allows. </summary>
        M RaidPointBuy(Session s, M m)
        {
            Hero h = s.Hero;
            int allowed;
            VipData.GetPlayPointRaidPointBuyNumber(h.Account.VipLevel, out allowed);
            if (h.RaidBuys >= allowed)
                return Fail(R.RESULT_EXCESS);
            int cost = VipData.GetRadeCountResetGem(h.RaidBuys);
            if (h.Account.Cash < cost)
                return Fail(R.RESULT_MISMATCH_CASH);
            h.Account.Cash -= cost;
            h.RaidTicket += 3;
            h.RaidBuys++;
            return Ok();
        }

        /// <summary>
        /// CharacterInfo's skill rules: actives and counters to 3 at level + 2 points, passives to 10
        /// at 1 point; the second active needs level 5, the third level 10.
        /// </summary>
        M SkillLevelUp(Session s, M m)
        {
            Hero h = s.Hero;
            int[] levels;
            int kind = Array.IndexOf(Tables.SkillIds(h.Job), m.skillLevelup.id);
            int sub = kind == 3 || kind == 4 ? 0 : m.skillLevelup.index;
            if (kind < 0 || !h.Skills.TryGetValue(m.skillLevelup.id, out levels) || sub < 0 || sub > 2)
                return Fail(R.RESULT_MISMATCH_NULL);
            if (levels[sub] >= (kind == 5 ? 10 : 3))
                return Fail(R.RESULT_MISMATCH_STATE);
            if (kind == 1 && h.Level < 5 || kind == 2 && h.Level < 10)
                return Fail(R.RESULT_MISMATCH_LEVEL);
            int cost = kind == 5 ? 1 : levels[sub] + 2;
            if (h.SkillPoint < cost)
                return Fail(R.RESULT_MISMATCH_POINT);
            h.SkillPoint -= cost;
            levels[sub]++;
            return Ok();
        }

        /// <summary> Every point spent comes back, for GetSkillResetCost gems by the count of resets. </summary>
        M SkillReset(Session s, M m)
        {
            Hero h = s.Hero;
            int cost = Tables.SkillResetCost(h.SkillResets);
            if (h.Account.Cash < cost)
                return Fail(R.RESULT_MISMATCH_CASH);
            int points = 0;
            int passive = (int)soa.E_Skill_Id.PASSIVE_BASE;
            foreach (KeyValuePair<int, int[]> skill in h.Skills)
            {
                for (int i = 0; i < 3; i++)
                {
                    for (int l = 0; l < skill.Value[i]; l++)
                        points += skill.Key == passive ? 1 : l + 2;
                    skill.Value[i] = 0;
                }
            }
            h.Account.Cash -= cost;
            h.SkillResets++;
            h.SkillPoint += points;
            M reply = Ok();
            reply.skillResetResult = new M.SkillResetResult { points = points };
            return reply;
        }
    }
}
