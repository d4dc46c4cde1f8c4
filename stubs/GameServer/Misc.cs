// Stands in for the game server: achievements, daily attendance, tutorial steps and coupons.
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
        /// <summary> Coupon code to the RewardPostData post it mails, once an account. </summary>
        public readonly Dictionary<string, int> Coupons = new Dictionary<string, int> { { "WELCOME", 2 } };

        void InitMisc()
        {
            On(T.ACHIEVE_UPDATE, T.ACHIEVE_UPDATE_RESULT, AchieveUpdate, false);
            On(T.ACHIEVE_COMPENSATION, T.ACHIEVE_COMPENSATION_RESULT, AchieveCompensation);
            On(T.ATTENDANCE_RESULT_OK, 0, (s, m) => null);
            On(T.TUTORIAL_UPDATE, T.TUTORIAL_UPDATE_RESULT, TutorialUpdate, false);
            On(T.COUPON_REGISTER, T.COUPON_REGISTER, Coupon);
        }

        static M.Achieve Achieve(Account a, int id)
        {
            M.Achieve achieve;
            if (!a.Achieve.TryGetValue(id, out achieve))
                a.Achieve[id] = achieve = new M.Achieve { id = id };
            return achieve;
        }

        /// <summary> The steps' thresholds of an achievement (kind * 100 + detail), by step. </summary>
        static List<stAchievementInfo_Client> Steps(int id)
        {
            return Tables.Achievements.Where(x => x.nUID / 100 == id).OrderBy(x => x.nStep).ToList();
        }

        /// <summary>
        /// The count grows by the amount (306, the PvP rank, shrinks); 503, 707 and 1008 take a
        /// negative amount as going back to the last step reached. The reply carries the amount taken.
        /// </summary>
        M AchieveUpdate(Session s, M m)
        {
            List<stAchievementInfo_Client> steps = Steps(m.achieveUpdate.id);
            if (s.Account == null || steps.Count == 0)
                return Fail(R.RESULT_MISMATCH_NULL);
            M.Achieve achieve = Achieve(s.Account, m.achieveUpdate.id);
            int add = m.achieveUpdate.count;
            bool within = achieve.count < steps[steps.Count - 1].nFinishedCount;
            if (achieve.id == 306)
                achieve.count -= add;
            else if (add < 0 && (achieve.id == 503 || achieve.id == 707 || achieve.id == 1008))
                achieve.count = steps.Count == 1 ? 0 : steps.Where(x => x.nFinishedCount <= achieve.count).Select(x => x.nFinishedCount).DefaultIfEmpty(0).Max();
            else
                achieve.count += add;
            M reply = Ok();
            reply.achieveUpdateResult = new M.AchieveUpdateResult { id = achieve.id, count = add, isSuccess = within || achieve.id == 306 };
            return reply;
        }

        /// <summary>
        /// A reached step not claimed yet (compensationCount is the mask of claimed steps, bit n for step
        /// n, as AchievemenInfoManager reads it); its reward post comes by mail, the event post while event
        /// 0/d runs for data display kind d (0 or 1), as AchievemenInfoManager.Set_EventCompensation_2X.
        /// </summary>
        M AchieveCompensation(Session s, M m)
        {
            int step = m.achieveCompensation.subId;
            List<stAchievementInfo_Client> steps = Steps(m.achieveCompensation.id);
            if (step < 0 || step >= steps.Count)
                return Fail(R.RESULT_MISMATCH_NULL);
            M.Achieve achieve = Achieve(s.Account, m.achieveCompensation.id);
            int need = steps[step].nFinishedCount;
            if ((achieve.compensationCount >> step & 1) != 0 || (achieve.id == 306 ? achieve.count > need : achieve.count < need))
                return Fail(R.RESULT_MISMATCH_STATE);
            achieve.compensationCount |= 1 << step;
            stAchievementInfo_Client row = steps[step];
            int post = row.nDisplayKind <= 1 && Tables.Event(0, row.nDisplayKind) ? row.nEvent_PostUID : row.nPostUID;
            SendMail(s.Hero, post, Post(post));
            M reply = Ok();
            reply.achieveCompensationResult = new M.AchieveCompensationResult { id = achieve.id, subId = step, compensationResult = achieve.compensationCount };
            return reply;
        }

        /// <summary>
        /// The login's first select and the day's first: the VIP state, which the client has from nothing
        /// else (vipRate the level, vip3 the level whose gift runs, vip1 its days gone, vip2 today's unused
        /// free products; each receipt refills the client's daily VIP counts). The day's first is the
        /// attendance: the next of seven days, the daily (and on Thursdays by the clock, as
        /// GlobalController.ReceiveAttendance reads it, the weekly) achievements start over.
        /// </summary>
        void Attendance(Session s, Hero h, bool login)
        {
            Account a = h.Account;
            bool first = h.AttendDay != Today;
            if (!first && !login)
                return;
            if (first)
            {
                h.AttendDay = Today;
                h.Attendance = h.Attendance % 7 + 1;
                bool weekly = DateTime.Now.DayOfWeek == DayOfWeek.Thursday;
                foreach (M.Achieve achieve in a.Achieve.Values.Where(x => x.id / 100 == 7 || weekly && x.id / 100 == 8))
                    achieve.count = achieve.compensationCount = 0;
            }
            VipDaily(h);
            M push = Push(T.ATTENDANCE_RESULT);
            push.attendanceResult = new M.AttendanceResult { isAttendance = first, attendance = h.Attendance, vipRate = a.VipLevel, vip1 = Today - a.VipStart, vip2 = a.VipFree, vip3 = a.VipGift };
            s.Send(push);
        }

        /// <summary>
        /// The step is done. Five steps act as the tutorial told: 12 buys the soul shop's first good
        /// for free (the client marks it bought), 16 enhances the weapon with three A-rated rings,
        /// 26 upgrades the item for free (its ITEM_UPGRADE_RESULT goes first), 27 gives one of the
        /// first rune (the client's InvanRunData is sorted by uid) and equips it in the card's first
        /// slot (its RUNE_EQUIP_RESULT goes first), 33 builds the core and the gold mine at level 1
        /// and puts the rabbit to work in the mine for 120 s.
        /// </summary>
        M TutorialUpdate(Session s, M m)
        {
            Account a = s.Account;
            int id = m.tutorialUpdate.id;
            if (a == null || id < 1 || id > 63)
                return Fail(R.RESULT_MISMATCH_VAL);
            Hero h = s.Hero;
            M.Item item = h == null ? null : FindItem(h, m.tutorialUpdate.uid1, m.tutorialUpdate.uid2);
            M.MonsterCard card = h == null ? null : FindCard(h, m.tutorialUpdate.uid1, m.tutorialUpdate.uid2);
            if (!a.TutorialDone(id) && h != null && id == 12 && h.ShopStock != null && h.ShopOpen[0])
            {
                h.ShopOpen[0] = false;
                Grant(h, h.ShopStock[0]);
            }
            if (!a.TutorialDone(id) && item != null && id == 16)
                Enchant(item, 3 * GiveExp(new M.Item { id = item.id, @class = (int)E_Rating.A }, ItemData.GetChapter(item.id)));
            if (!a.TutorialDone(id) && item != null && id == 26)
            {
                M upgrade = ItemUpgrade(h, new M.UUID { uid1 = item.uid1, uid2 = item.uid2 }, true);
                upgrade.type = T.ITEM_UPGRADE_RESULT;
                s.Send(upgrade);
            }
            if (!a.TutorialDone(id) && card != null && id == 27)
            {
                int rune = h.Runes.Count > 0 ? h.Runes.Keys.Min() : Tables.Runes[0];
                Grant(h, Content(rune, 1));
                M equip = RuneEquip(s, new M { runeEquip = new M.RuneEquip { runeID = rune, uid1 = card.uid1, uid2 = card.uid2, position = 0 } });
                equip.type = T.RUNE_EQUIP_RESULT;
                s.Send(equip);
            }
            if (!a.TutorialDone(id) && h != null && id == 33 && h.Mines.Count == 0)
            {
                h.Mines.Add(new M.Mine { id = 10, level = 1 });
                h.Mines.Add(new M.Mine { id = 120, level = 1, state = (int)DungeonState.Work, endTime = NowMs + 120000 });
                Grant(h, Content(Tables.Rabbit, 1));
                h.Cards[h.Cards.Count - 1].position = 10;   // dungeon 1, slot 0
            }
            a.Tutorial |= 1L << (id - 1);
            return Ok();
        }

        M Coupon(Session s, M m)
        {
            int post;
            string code = m.couponRegister == null ? null : m.couponRegister.code;
            if (code == null || !Coupons.TryGetValue(code.Trim(), out post))
                return Fail(R.RESULT_MISMATCH_NULL);
            if (!s.Account.Coupons.Add(code.Trim()))
                return Fail(R.RESULT_ALREADY_PROCESSED);
            SendMail(s.Hero, post, Post(post));
            return Ok();
        }
    }
}
