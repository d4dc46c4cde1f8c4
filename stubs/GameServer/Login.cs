// Stands in for the game server: the login steps, the server list and the characters of an account.
using System;
using System.Collections.Generic;
using System.Linq;
using FenneVo;
using M = com.zalronix.p2.OneMessage;
using T = com.zalronix.p2.OneMessage.Type;
using R = com.zalronix.p2.OneMessage.ResultCode;

namespace GameServer
{
    public partial class Server
    {
        /// <summary> This server's state in the list (Pop_ServerSelect.State: 3 is maintenance) and how many accounts it takes. </summary>
        public int Status = 1, Capacity = int.MaxValue;

        void InitLogin()
        {
            On(T.VERSION_CHECK, T.VERSION_CHECK_RESULT, VersionCheck, false);
            On(T.ACCOUNT_CHECK, T.ACCOUNT_CHECK_RESULT, (s, m) => AccountCheck(s, m, true), false);
            On(T.ACCOUNT_NEW_CHECK, T.ACCOUNT_CHECK_RESULT, (s, m) => AccountCheck(s, m, false), false);
            On(T.ACCOUNT_CONNECT, T.ACCOUNT_CONNECT_RESULT, AccountConnect, false);
            On(T.SERVER_LIST, T.SERVER_LIST_RESULT, ServerList, false);
            On(T.SERVER_SELECT, T.SERVER_SELECT_RESULT, ServerSelect, false);
            On(T.USER_CHECK, T.USER_CHECK_RESULT, UserCheck, false);
            On(T.CHARACTER_LIST, T.CHARACTER_LIST_RESULT, (s, m) => s.Account == null ? Fail(R.RESULT_MISMATCH_STATE) : CharacterList(s.Account), false);
            On(T.CHARACTER_CREATE, T.CHARACTER_CREATE_RESULT, CharacterCreate, false);
            On(T.CHARACTER_DELETE, T.CHARACTER_DELETE_RESULT, CharacterDelete, false);
            On(T.CHARACTER_SELECT, T.CHARACTER_SELECT_RESULT, CharacterSelect, false);
            On(T.CHARACTER_SLOT_OPEN, T.CHARACTER_SLOT_OPEN_RESULT, SlotOpen, false);
            On(T.COS_VIEW, 0, (s, m) => { s.Hero.CosView = m.cosView.data; return null; });
            On(T.LOG_OUT, T.LOG_OUT_RESULT, (s, m) => { Leave(s); s.Hero = null; s.Account = null; return Ok(); }, false);
            On(T.ACCOUNT_OUT, T.ACCOUNT_OUT_RESULT, AccountOut, false);
            On(T.PING, T.PING, (s, m) => Ok(), false);
        }

        /// <summary> MainScript's rule: an app older than MinAppVersion (the first part that differs decides) must update. </summary>
        M VersionCheck(Session s, M m)
        {
            string[] need = MinAppVersion.Split('.'), have = (m.versionCheck != null ? m.versionCheck.version ?? string.Empty : string.Empty).Split('.');
            if (have.Length < 4)
                return Fail(R.RESULT_VERSION_MISMATCH);
            for (int i = 0; i < 4; i++)
            {
                int a, b;
                if (!int.TryParse(i < 3 ? need[i] : need[i].Substring(1), out a) || !int.TryParse(i < 3 ? have[i] : have[i].Substring(1), out b))
                    return Fail(R.RESULT_VERSION_MISMATCH);
                if (a > b)
                    return Fail(R.RESULT_VERSION_MISMATCH);
                if (a < b)
                    break;
            }
            M reply = Push(T.VERSION_CHECK_RESULT);
            reply.versionCheckResult = new M.VersionCheckResult { decodeKey = NewKey() };
            s.Send(reply);
            s.Key = reply.versionCheckResult.decodeKey;
            s.Secure = true;
            return null;
        }

        static string Login(M m)
        {
            return m.accountCheck == null || string.IsNullOrEmpty(m.accountCheck.id) ? null : m.accountCheck.interType + ":" + m.accountCheck.id;
        }

        /// <summary> The first check of a login makes its account (guest id or signed-in id). </summary>
        M AccountCheck(Session s, M m, bool create)
        {
            string login = Login(m);
            if (login == null)
                return Fail(R.RESULT_MISMATCH_VAL);
            Account a;
            if (!logins.TryGetValue(login, out a))
            {
                if (!create)
                    return Fail(R.RESULT_MISMATCH_NULL);
                a = new Account { Id = (10000000 + NewUid()).ToString() };
                Accounts[a.Id] = a;
                logins[login] = a;
            }
            s.Account = a;
            return AccountReply(a);
        }

        static M AccountReply(Account a)
        {
            M reply = Ok();
            reply.accountCheckResult = new M.AccountCheckResult { id = a.Id, serverNumber = a.LastServer > 0 ? a.LastServer : 1, status = 1 };
            return reply;
        }

        /// <summary> Links a provider login to the account signed in here, unless another account has it. </summary>
        M AccountConnect(Session s, M m)
        {
            string login = Login(m);
            Account other;
            if (s.Account == null || login == null)
                return Fail(R.RESULT_MISMATCH_STATE);
            if (logins.TryGetValue(login, out other) && other != s.Account)
                return Fail(R.RESULT_ALREADY_PROCESSED);
            logins[login] = s.Account;
            return AccountReply(s.Account);
        }

        M ServerList(Session s, M m)
        {
            M reply = Ok();
            reply.serverListResult = new M.ServerListResult { maxNumber = 1 };
            if (s.Account != null && s.Account.LastServer > 0)
                reply.serverListResult.latest.Add(s.Account.LastServer);
            reply.serverListResult.server.Add(new M.Server { num = 1, status = Status });
            return reply;
        }

        /// <summary> One server, this one: the same port serves the game protocol; closed in maintenance, full at Capacity accounts. </summary>
        M ServerSelect(Session s, M m)
        {
            if (s.Account == null)
                return Fail(R.RESULT_MISMATCH_STATE);
            if (m.serverSelect == null || m.serverSelect.number != 1 || Status == 3)
                return Fail(R.RESULT_CLOSING);
            if (s.Account.LastServer != 1 && Accounts.Values.Count(x => x.LastServer == 1) >= Capacity)
                return Fail(R.RESULT_EXCESS);
            s.Account.LastServer = 1;
            M reply = Ok();
            reply.serverSelectResult = new M.ServerSelectResult { ip = "127.0.0.1", port = Port };
            return reply;
        }

        M UserCheck(Session s, M m)
        {
            Account a;
            if (m.userCheck == null || m.userCheck.id == null || !Accounts.TryGetValue(m.userCheck.id, out a))
                return Fail(R.RESULT_MISMATCH_NULL);
            Tables.Load();
            s.Account = a;
            s.Hero = null;
            M reply = Ok();
            M.UserCheckResult u = reply.userCheckResult = new M.UserCheckResult
            {
                gold = a.Gold, soul = a.Soul, cash = a.Cash, revival = a.Revival, destruction = a.Destruction, slotCount = a.SlotCount,
                tutorial = a.Tutorial, time = NowMs, adCount = a.AdCount, adPoint = a.AdPoint, vipPresent = a.VipPresent,
            };
            foreach (int id in Tables.Achievements.Select(x => x.nUID / 100).Distinct())
                u.achieve.Add(Achieve(a, id));
            return reply;
        }

        M CharacterList(Account a)
        {
            M reply = Ok();
            reply.characterListResult = new M.CharacterListResult();
            foreach (Hero h in a.Slots.Values)
            {
                M.CharacterView view = new M.CharacterView { job = h.Job, lv = h.Level, uid1 = h.Uid1, uid2 = h.Uid2, name = h.Name, slotNum = h.Slot };
                view.item.AddRange(h.Items.Where(i => i.partNum == (int)E_Item_Part.EQUIP));
                reply.characterListResult.character.Add(view);
                reply.characterListResult.cosnView.Add(new M.CosView { data = h.CosView });
            }
            return reply;
        }

        /// <summary>
        /// An open free slot, a job the account has not got, a name no one has. The new character wears
        /// the first gear of each of its job's five kinds and has a C card (rune slots: its rating) and
        /// runes for its tutorials.
        /// </summary>
        M CharacterCreate(Session s, M m)
        {
            Account a = s.Account;
            M.CharacterCreate c = m.characterCreate;
            if (a == null || c == null)
                return Fail(R.RESULT_MISMATCH_STATE);
            Tables.Load();
            if (c.slotNum < 0 || c.slotNum >= a.SlotCount)
                return Fail(R.RESULT_MISMATCH_SIZE);
            if (a.Slots.ContainsKey(c.slotNum) || a.Slots.Values.Any(x => x.Job == c.job))
                return Fail(R.RESULT_MISMATCH_STATE);
            if (Tables.Job(c.job, 1).nUID == 0 || string.IsNullOrWhiteSpace(c.name) || NameWidth(c.name) > 16)
                return Fail(R.RESULT_MISMATCH_VAL);
            if (Heroes.Any(x => x.Name == c.name))
                return Fail(R.RESULT_ALREADY_PROCESSED);

            Hero h = new Hero { Account = a, Slot = c.slotNum, Job = c.job, Name = c.name, Uid1 = NewUid(), Uid2 = NewUid(), Id = Dice.Next(100000, 1000000).ToString(), Day = Today };
            foreach (int id in Tables.SkillIds(c.job))
                h.Skills[id] = new int[3];
            for (E_Item_Kind kind = E_Item_Kind.WEAPON; kind <= E_Item_Kind.SHOES; kind++)
            {
                int id = Tables.Gear.FirstOrDefault(x => Tables.Kind(x) == kind && ItemJob(x) == c.job);
                if (id == 0)
                    continue;
                Grant(h, Gear(id, 0));
                h.Items[h.Items.Count - 1].partNum = (int)E_Item_Part.EQUIP;
            }
            if (Tables.Cards.Count > 0)
                Grant(h, Content(Tables.Cards[0], 1, 1));
            if (Tables.Runes.Count > 0)
                Grant(h, Content(Tables.Runes[0], 3));
            a.Slots[c.slotNum] = h;
            return Ok();
        }

        /// <summary> UI_CharacterCreate's width: an ASCII letter or digit counts 1, anything else 2. </summary>
        static int NameWidth(string name)
        {
            return name.Sum(ch => ch < 128 && char.IsLetterOrDigit(ch) ? 1 : 2);
        }

        internal static int ItemJob(int id)
        {
            stClientItemData data;
            ItemData.GetData(id, out data);
            return data.byJob;
        }

        M CharacterDelete(Session s, M m)
        {
            Hero h;
            if (s.Account == null || m.characterDelete == null || !s.Account.Slots.TryGetValue(m.characterDelete.slotNum, out h))
                return Fail(R.RESULT_MISMATCH_NULL);
            s.Account.Slots.Remove(h.Slot);
            foreach (Hero x in Heroes)
            {
                x.Friends.Remove(h);
                x.Requests.Remove(h);
            }
            if (s.Hero == h)
                s.Hero = null;
            M reply = Ok();
            reply.characterDeleteResult = new M.CharacterDeleteResult { slotNum = h.Slot };
            return reply;
        }

        /// <summary> The attendance (the day's first) and the VIP state (the login's first select) go before the character. </summary>
        M CharacterSelect(Session s, M m)
        {
            Hero h;
            if (s.Account == null || m.characterSelect == null || !s.Account.Slots.TryGetValue(m.characterSelect.slotNum, out h))
                return Fail(R.RESULT_MISMATCH_NULL);
            bool login = s.Hero == null;
            Leave(s);
            s.Hero = h;
            h.Play = null;
            Daily(h);
            Attendance(s, h, login);
            M reply = Ok();
            M.Character c = new M.Character
            {
                slotNum = h.Slot, Id = h.Id, exp = h.Exp, skillPoint = h.SkillPoint, friendshipPoint = h.Friendship,
                warehouseSize = h.Warehouse, skillResetNum = h.SkillResets, warehouseSizeUpNum = h.WarehouseUps,
            };
            foreach (KeyValuePair<int, int[]> skill in h.Skills)
                c.skill.Add(new M.Skill { id = skill.Key, lv1 = skill.Value[0], lv2 = skill.Value[1], lv3 = skill.Value[2] });
            foreach (KeyValuePair<int, int> rune in h.Runes)
                c.rune.Add(new M.CommenContent { id = rune.Key, value = rune.Value });
            c.item.AddRange(h.Items);
            c.monsterCard.AddRange(h.Cards);
            foreach (KeyValuePair<int, int> piece in h.Pieces)
                c.monsterCardPiece.Add(new M.MonsterCardPiece { id = piece.Key, number = piece.Value });
            c.mine.AddRange(h.Mines);
            M.CharacterSelectResult r = reply.characterSelectResult = new M.CharacterSelectResult
            {
                character = c, playPoint = h.PlayPoint, pointLeftMs = PointLeftMs(h), raidTicket = h.RaidTicket, pvbPlayPoint = h.PvbPoint,
            };
            r.clearedStage.AddRange(h.Cleared);
            // UI_CharacterSelect unpacks 64 cards a long, low byte first, bit 7 first in a byte.
            foreach (int id in h.Collection)
            {
                int p = id - 10001;
                while (r.cardCollectionList.Count <= p / 64)
                    r.cardCollectionList.Add(0);
                r.cardCollectionList[p / 64] |= 1L << (p % 64 / 8 * 8 + 7 - p % 8);
            }
            return reply;
        }

        /// <summary> Pop_CharacterSlotBuy's price: 500 gems a slot index; no more than three slots. </summary>
        M SlotOpen(Session s, M m)
        {
            Account a = s.Account;
            if (a == null)
                return Fail(R.RESULT_MISMATCH_STATE);
            if (a.SlotCount >= 3)
                return Fail(R.RESULT_EXCESS);
            int price = Math.Min(a.SlotCount * 500, 3000);
            if (a.Cash < price)
                return Fail(R.RESULT_MISMATCH_CASH);
            a.Cash -= price;
            a.SlotCount++;
            return Ok();
        }

        M AccountOut(Session s, M m)
        {
            Account a = s.Account;
            if (a == null)
                return Fail(R.RESULT_MISMATCH_STATE);
            Leave(s);
            foreach (Hero h in a.Slots.Values.ToList())
                CharacterDelete(s, new M { characterDelete = new M.CharacterDelete { slotNum = h.Slot } });
            Accounts.Remove(a.Id);
            foreach (string login in logins.Where(x => x.Value == a).Select(x => x.Key).ToList())
                logins.Remove(login);
            s.Account = null;
            return Ok();
        }
    }
}
