// Stands in for the game server: what it keeps in memory for one run (accounts, characters and what they own) and the client's own tables it prices and rewards with.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FenneVo;
using UnityEngine;
using M = com.zalronix.p2.OneMessage;
using T = com.zalronix.p2.OneMessage.Type;

namespace GameServer
{
    /// <summary> Currencies, tickets, tutorial steps, achievements and VIP belong to the account, as USER_CHECK_RESULT has them. </summary>
    public class Account
    {
        public string Id;
        public long Gold = 10000, Soul = 100, Cash = 100;
        public int Revival, Destruction, SlotCount = 2, LastServer;   // two open slots: a new player makes two characters, the third is bought
        public long Tutorial;
        public int AdCount, AdPoint, AdDay;
        public DateTime NextAd;
        public int VipLevel, VipExp, VipPresent;
        /// <summary> The level whose timed gift runs, the day it started, the day last credited, and today's unused free products (bit i: VipData's free product i). </summary>
        public int VipGift, VipStart, VipDay, VipFree;
        public readonly Dictionary<int, M.Achieve> Achieve = new Dictionary<int, M.Achieve>();
        public readonly SortedDictionary<int, Hero> Slots = new SortedDictionary<int, Hero>();
        public readonly HashSet<string> Payloads = new HashSet<string>(), Orders = new HashSet<string>(), Coupons = new HashSet<string>();

        public bool TutorialDone(int uid)
        {
            return (Tutorial >> (uid - 1) & 1) != 0;
        }
    }

    /// <summary> A character; items keep partNum 0 inventory, 1 storage, 2 worn. </summary>
    public class Hero
    {
        public Account Account;
        public int Slot, Job, CosView;
        public string Name, Id;
        public long Uid1, Uid2, Exp, LastSeen;
        public int SkillPoint, Friendship, Warehouse = 25, WarehouseUps, SkillResets;
        /// <summary> Skill uid the client reads (procure id or PASSIVE_BASE) to the levels of its three subs. </summary>
        public readonly Dictionary<int, int[]> Skills = new Dictionary<int, int[]>();
        public readonly List<M.Item> Items = new List<M.Item>();
        public readonly Dictionary<int, int> Runes = new Dictionary<int, int>(), Pieces = new Dictionary<int, int>();
        public readonly List<M.MonsterCard> Cards = new List<M.MonsterCard>();
        public readonly List<M.Mine> Mines = new List<M.Mine>();
        public readonly HashSet<int> Collection = new HashSet<int>();
        public int PlayPoint = 100, RaidTicket = 3, PvbPoint = 5;
        public DateTime NextPoint;
        /// <summary> Per chapter, the highest absolute stage (in-chapter number + count x difficulty) cleared. </summary>
        public readonly List<int> Cleared = new List<int>();
        public int Day, PointBuys, CountResets, RaidBuys, AttendDay, Attendance;
        public readonly Dictionary<int, int> Plays = new Dictionary<int, int>();
        public readonly HashSet<Hero> Friends = new HashSet<Hero>(), Requests = new HashSet<Hero>(), PointSent = new HashSet<Hero>();
        public readonly List<Mail> Mails = new List<Mail>();
        public int PvpScore, PvpWin, PvpLose, PvbScore;
        public readonly List<int> PvbClear = new List<int>();
        public List<M.CommenContent> ShopStock;
        public List<int> ShopPrice;
        public List<bool> ShopOpen;
        public int ShopDay, ShopResets;
        public Play Play;

        public int Level
        {
            get { return Server.LevelOf(Exp); }
        }

        public int Invan(bool costume)
        {
            return Items.FindAll(i => i.partNum == 0 && Tables.IsCostume(i.id) == costume).Count;
        }
    }

    public class Mail
    {
        public long Uid;
        public int PostId;
        public List<M.CommenContent> Content;
        public DateTime Ends;
    }

    /// <summary> The stage or boss fight being played, and the cards its clear put on the table. </summary>
    public class Play
    {
        public int Chapter, Stage, Lod, Boss;
        public bool Free, Revived;
        public List<M.CommenContent> Draw;
        public int Drawn;
    }

    /// <summary>
    /// The client's tables through its own readers, each read only if nothing (an in-process client)
    /// read it before; the lists below are what the handlers draw rewards and stock from.
    /// </summary>
    public static class Tables
    {
        public static readonly List<int> Gear = new List<int>(), Costumes = new List<int>(), Runes = new List<int>(), Pieces = new List<int>(), Cards = new List<int>();
        public static readonly List<stAchievementInfo_Client> Achievements = new List<stAchievementInfo_Client>();
        /// <summary> Stage number by chapter * 1000 + in-chapter number. </summary>
        public static readonly Dictionary<int, int> Stages = new Dictionary<int, int>();
        /// <summary> The card tutorial step 33 gives and puts to work: no draw, shop, factory or new character gives it. </summary>
        public const int Rabbit = 10001;
        static readonly Dictionary<int, long> events = new Dictionary<int, long>();
        static bool loaded;

        public static void SetResources()
        {
            if (!Directory.Exists(UnityHost.Engine.ResourcesRoot))
                UnityHost.Engine.ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
        }

        public static void Load()
        {
            if (loaded)
                return;
            stClientItemData item;
            stClientCharacterData job;
            stClientExportShopInfo[] shop;
            if (!ItemData.GetData(ItemData.id_Gold, out item))
                ItemData.ReadData();
            CharacterData.CalculateState(1, 1, out job);
            if (job.nUID == 0)
            {
                CharacterData.ReadData();
                CharacterData.ReadPlaypointData();
            }
            if (CardData.GetList().Count == 0)
                CardData.ReadData();
            bool shopRead = false;
            for (int i = 0; i < 7; i++)
                shopRead |= ShopData.GetData(i, out shop);
            if (!shopRead)
                ShopData.ReadData();
            if (ChapterData.TotalChapterCount == 0)
                ChapterData.ReadData();
            if (RewardPostData.GetPost(1) == null)
                RewardPostData.ReadData();
            if (AdvertisingShopData.GetDataCount() == 0)
                AdvertisingShopData.ReadData();
            if (BossCombatData.Data == null || BossCombatData.Data.Length == 0)
                BossCombatData.ReadData();
            if (VipData.GetMaxLevel() < 0)
                VipData.ReadData();
            int[] rating = new int[3], need = new int[3];
            bool built = false;
            for (int kind = 1; kind <= 4; kind++)
            {
                for (int level = 1; level <= 4; level++)
                {
                    DungeonsConstructionConsumptionManager.GetInstance().GetConsumptionMonsterCardInfo((E_DUNGEON_KIND)kind, 0, level, ref rating, ref need);
                    built |= need[0] != 0;
                }
            }
            if (!built)
            {
                System.Collections.IEnumerator read = DungeonsConstructionConsumptionManager.GetInstance().InitDungeonsConstructionConsumptionData();
                while (read.MoveNext())
                {
                }
            }

            for (int id = 1; id <= ItemData.maxRuneId; id++)
            {
                if (!ItemData.GetData(id, out item))
                    continue;
                if (item.eKind <= E_Item_Kind.RING)
                    Gear.Add(id);
                else if (item.eKind <= E_Item_Kind.COSTUME_DECOR)
                    Costumes.Add(id);
                else if (item.eKind == E_Item_Kind.RUNE)
                    Runes.Add(id);
                else if (item.eKind == E_Item_Kind.MONSTERPIECE)
                    Pieces.Add(id);
            }
            for (int n = 1; n < 10000; n++)
            {
                int area, chapter;
                if (!ChapterData.IsStage(n))
                    continue;
                ChapterData.WhereIsStage(n, out area, out chapter);
                Stages[chapter * 1000 + ChapterData.GetChapterInStageNumber(n)] = n;
            }
            foreach (stClientCardData card in CardData.GetList().Where(x => x.nUID != Rabbit))
                Cards.Add(card.nUID);
            Cards.Sort();

            byte[] bytes = AssetManager.Load<TextAsset>("Data/AchievementData_Client").bytes;
            int offset = 0;
            int count = LanvatiaConverter.ByteToValue<int>(bytes, ref offset);
            for (int i = 0; i < count; i++)
                Achievements.Add(LanvatiaConverter.ByteToValue<stAchievementInfo_Client>(bytes, ref offset));

            // Data/EventData, read as GlobalController.ReadEventData does: kind*100+detail, start, end.
            foreach (string line in AssetManager.Load<TextAsset>("Data/EventData").text.Split('\n'))
            {
                if (line.Length >= 34)
                    events[int.Parse(line.Substring(0, 6))] = long.Parse(line.Substring(21, 13));
            }
            loaded = true;
        }

        /// <summary> GlobalController.IsEvent: the event is listed and has not ended. </summary>
        public static bool Event(int kind, int detail)
        {
            long end;
            return events.TryGetValue(kind * 100 + detail, out end) && end > DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        public static E_Item_Kind Kind(int id)
        {
            return ItemData.GetKind(id);
        }

        public static bool IsCostume(int id)
        {
            E_Item_Kind kind = Kind(id);
            return kind >= E_Item_Kind.COSTUME_WEAPON && kind <= E_Item_Kind.COSTUME_DECOR;
        }

        public static stClientCharacterData Job(int job, int level)
        {
            stClientCharacterData data;
            CharacterData.CalculateState(job, level, out data);
            return data;
        }

        /// <summary> The uids UI_CharacterSelect maps back to skill classes, one per class. </summary>
        public static int[] SkillIds(int job)
        {
            stClientCharacterData data = Job(job, 1);
            return new[] { data.nFirstProcureID, data.nSecondProcureID, data.nThirdProcureID, data.nCountBuffID, data.nCountAttackID, (int)soa.E_Skill_Id.PASSIVE_BASE };
        }

        /// <summary>
        /// CharacterInfo's price ladders by count (GetSkillResetCost, GetStoragePlusCost,
        /// GetSoulShopResetCost): a CharacterInfo can't be made here, its constructor reaches for
        /// GlobalController through stIngameItemData.BasicAbility.
        /// </summary>
        public static int SkillResetCost(int count)
        {
            return count == 0 ? 100 : count == 1 ? 300 : count == 2 ? 500 : 1000;
        }

        public static int StoragePlusCost(int count)
        {
            int[] cost = { 30, 50, 100, 200, 300 };
            return count < 10 ? cost[count / 2] : 500;
        }

        public static int SoulShopResetCost(int count)
        {
            int[] cost = { 10, 30, 50, 100, 150 };
            return count < 10 ? cost[count / 2] : 200;
        }
    }

    /// <summary> The bookkeeping every domain shares: days, stamina, experience, rewards and mail. </summary>
    public partial class Server
    {
        /// <summary> Accounts by id (the connectID the client shows), and by "login type:login id". </summary>
        public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        readonly Dictionary<string, Account> logins = new Dictionary<string, Account>();
        long serial = 1000;

        internal long NewUid()
        {
            return ++serial;
        }

        public IEnumerable<Hero> Heroes
        {
            get { return Accounts.Values.SelectMany(a => a.Slots.Values); }
        }

        internal Session Of(Hero h)
        {
            return Online.FirstOrDefault(s => s.Hero == h);
        }

        internal void Tell(Hero h, M message)
        {
            Session s = Of(h);
            if (s != null)
                s.Send(message);
        }

        /// <summary> CharacterInfo.CalculateLevel: the level rises while exp reaches levelupExp[level - 1]. </summary>
        public static int LevelOf(long exp)
        {
            int level = 1;
            while (level <= CharacterData.levelupExp.Length && exp >= CharacterData.levelupExp[level - 1])
                level++;
            return level;
        }

        /// <summary> The day turns at 05:00, as GlobalController.GetExpectedRefreshTicks. </summary>
        internal static int Today
        {
            get { return (int)(DateTime.Now.AddHours(-5) - DateTime.MinValue).TotalDays; }
        }

        internal static long NowMs
        {
            get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
        }

        /// <summary> Daily counts start over; raid tickets refill to 3 (UI_RadeLobby sets, not adds), boss points to 5. </summary>
        void Daily(Hero h)
        {
            Account a = h.Account;
            if (a.AdDay != Today)
            {
                a.AdDay = Today;
                a.AdCount = 0;
            }
            if (h.Day == Today)
                return;
            h.Day = Today;
            h.Plays.Clear();
            h.PointBuys = h.CountResets = h.RaidBuys = 0;
            h.PointSent.Clear();
            h.RaidTicket = 3;
            h.PvbPoint = Math.Max(h.PvbPoint, 5);
        }

        /// <summary> CharacterInfo.CalculatePlayPoint: +1 every 2 minutes up to 100. </summary>
        internal static void Regen(Hero h)
        {
            DateTime now = DateTime.UtcNow;
            if (h.PlayPoint >= 100)
                return;
            if (h.NextPoint == default(DateTime))
                h.NextPoint = now.AddMinutes(2);
            while (h.PlayPoint < 100 && now >= h.NextPoint)
            {
                h.PlayPoint++;
                h.NextPoint = h.NextPoint.AddMinutes(2);
            }
        }

        /// <summary> CharacterInfo.UsePlayPoint: spending from the top starts the 2-minute clock. </summary>
        internal static void UsePoints(Hero h, int points)
        {
            Regen(h);
            if (h.PlayPoint >= 100)
                h.NextPoint = DateTime.UtcNow.AddMinutes(2);
            h.PlayPoint = Math.Max(0, h.PlayPoint - points);
        }

        internal static int PointLeftMs(Hero h)
        {
            Regen(h);
            return h.PlayPoint >= 100 ? 0 : (int)Math.Max(0, (h.NextPoint - DateTime.UtcNow).TotalMilliseconds);
        }

        /// <summary> As ClearWindow: a skill point a level gained, and stamina topped up to 100. </summary>
        internal static void GainExp(Hero h, long exp)
        {
            int level = h.Level;
            h.Exp += exp;
            int gained = h.Level - level;
            if (gained <= 0)
                return;
            h.SkillPoint += gained;
            Regen(h);
            h.PlayPoint = Math.Max(h.PlayPoint, 100);
        }

        /// <summary> Base ability by kind, chapter and rating; gear of rating r gets min(r, 3) options. </summary>
        internal M.CommenContent Gear(int id, int rating)
        {
            stClientItemData data;
            ItemData.GetData(id, out data);
            int basis = data.eKind == E_Item_Kind.WEAPON ? 60 : data.eKind <= E_Item_Kind.SHOES ? 25 : data.eKind <= E_Item_Kind.RING ? 40 : 0;
            M.CommenContent c = new M.CommenContent { id = id, @class = rating, quality = Dice.Next(100) < 70 ? 0 : Dice.Next(100) < 80 ? 1 : 2 };
            c.value = (int)(basis * Math.Max(1, (int)data.byChapter) * (1 + 0.3 * rating) * (0.9 + 0.2 * Dice.NextDouble()));
            for (int i = 0; i < Math.Min(rating, 3) && basis > 0; i++)
            {
                c.addType.Add(1 + Dice.Next(25));
                c.addValue.Add(0.01f * (rating + 1));
            }
            return c;
        }

        /// <summary> A reward of id: a card of the rating, gear of the rating, or value of anything counted. </summary>
        internal M.CommenContent Content(int id, int value, int rating = 0)
        {
            if (ItemData.IsMonsterCard(id))
                return new M.CommenContent { id = id, @class = rating, value = 1 };
            E_Item_Kind kind = Tables.Kind(id);
            if (kind >= E_Item_Kind.WEAPON && kind <= E_Item_Kind.COSTUME_DECOR)
                return Gear(id, rating);
            return new M.CommenContent { id = id, value = value };
        }

        /// <summary> The posts of a RewardPostData row as contents (icon = item id, count). </summary>
        internal List<M.CommenContent> Post(int postId)
        {
            List<M.CommenContent> list = new List<M.CommenContent>();
            foreach (ClientPost p in RewardPostData.GetPost(postId) ?? new ClientPost[0])
                list.Add(Content(p.IconID, p.Count));
            return list;
        }

        internal M.CommenContent Pick(List<int> ids, int value, int rating = 0)
        {
            return Content(ids[Dice.Next(ids.Count)], value, rating);
        }

        /// <summary>
        /// Puts a content into the character's state the way CharacterInfo.AddContent reads it back;
        /// a card or an item gets its uids here, in the content the client is sent.
        /// </summary>
        internal void Grant(Hero h, M.CommenContent c)
        {
            Account a = h.Account;
            if (ItemData.IsMonsterCard(c.id))
            {
                Own(h, c);
                h.Cards.Add(new M.MonsterCard { id = c.id, @class = c.@class, lv = 1, exp = CardData.GetItemCumulativeExp((E_Rating)c.@class, 1), uid1 = c.uid1, uid2 = c.uid2 });
                h.Collection.Add(c.id);
                return;
            }
            if (ItemData.IsPiece(c.id))
            {
                Add(h.Pieces, c.id, c.value);
                return;
            }
            switch (Tables.Kind(c.id))
            {
                case E_Item_Kind.RUNE: Add(h.Runes, c.id, c.value); return;
                case E_Item_Kind.GOLD: a.Gold += c.value; return;
                case E_Item_Kind.SOUL: a.Soul += c.value; return;
                case E_Item_Kind.GEM: a.Cash += c.value; return;
                case E_Item_Kind.POINT_FRENDSHIP: h.Friendship += c.value; return;
                case E_Item_Kind.TICKET_REVIVAL: a.Revival += c.value; return;
                case E_Item_Kind.TICKET_CLEAR: a.Destruction += c.value; return;
                case E_Item_Kind.POINT_PLAY: h.PlayPoint += c.value; return;
            }
            Own(h, c);
            M.Item item = new M.Item { id = c.id, uid1 = c.uid1, uid2 = c.uid2, @class = c.@class, quality = c.quality, baseValue = c.value, exp = ItemData.GetItemCumulativeExp((E_Rating)c.@class, 0) };
            item.addType.AddRange(c.addType);
            item.addValue.AddRange(c.addValue);
            h.Items.Add(item);
        }

        /// <summary> New uids, unless the content already carries them (the soul shop's stock does). </summary>
        internal void Own(Hero h, M.CommenContent c)
        {
            if (c.uid2 != 0)
                return;
            c.uid1 = h.Uid1;
            c.uid2 = NewUid();
        }

        internal void Grant(Hero h, IEnumerable<M.CommenContent> contents)
        {
            foreach (M.CommenContent c in contents)
                Grant(h, c);
        }

        internal static void Add(Dictionary<int, int> counts, int id, int n)
        {
            int have;
            counts.TryGetValue(id, out have);
            if (have + n == 0)
                counts.Remove(id);
            else
                counts[id] = have + n;
        }

        internal static int Count(Dictionary<int, int> counts, int id)
        {
            int have;
            counts.TryGetValue(id, out have);
            return have;
        }

        internal static M.Item FindItem(Hero h, long uid1, long uid2)
        {
            return h.Items.Find(i => i.uid1 == uid1 && i.uid2 == uid2);
        }

        internal static M.MonsterCard FindCard(Hero h, long uid1, long uid2)
        {
            return h.Cards.Find(c => c.uid1 == uid1 && c.uid2 == uid2);
        }

        internal static Hero FindHero(IEnumerable<Hero> heroes, long uid1, long uid2)
        {
            return heroes.FirstOrDefault(x => x.Uid1 == uid1 && x.Uid2 == uid2);
        }

        /// <summary> A week's mail (or the days given); the client hears of it at once (MAIL_LIST_RESULT, added by uid). </summary>
        internal void SendMail(Hero h, int postId, List<M.CommenContent> content, double days = 7)
        {
            Mail mail = new Mail { Uid = NewUid(), PostId = postId, Content = content, Ends = DateTime.UtcNow.AddDays(days) };
            h.Mails.Add(mail);
            Tell(h, MailList(new[] { mail }));
        }

        internal static M MailList(IEnumerable<Mail> mails)
        {
            M m = Push(T.MAIL_LIST_RESULT);
            m.mailListResult = new M.MailListResult();
            foreach (Mail mail in mails)
                m.mailListResult.mail.Add(ToMail(mail));
            return m;
        }

        internal static M.Mail ToMail(Mail mail)
        {
            return new M.Mail { uid = mail.Uid, mailID = mail.PostId, reward = mail.Content.Count > 0 ? mail.Content[0].id : 0, leftTime = (long)(mail.Ends - DateTime.UtcNow).TotalMilliseconds };
        }
    }
}
