// Stands in for the game server: stages (entry, clear, give-up, sweep, reward draw, revival) and boss combat with its ranking.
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
        void InitStages()
        {
            On(T.STAGE_SELECT, T.STAGE_SELECT_RESULT, StageSelect);
            On(T.STAGE_START, T.STAGE_START_RESULT, StageStart);
            On(T.STAGE_RESET, T.STAGE_RESET_RESULT, StageReset);
            On(T.STAGE_CLEAR, T.STAGE_CLEAR_RESULT, StageClear);
            On(T.STAGE_GIVEUP, T.STAGE_GIVEUP_RESULT, StageGiveup);
            On(T.DRAWING_BOX, T.DRAWING_BOX_RESULT, DrawingBox);
            On(T.REVIVAL, T.REVIVAL_RESULT, Revival);
            On(T.PVB_START, T.PVB_START_RESULT, PvbStart);
            On(T.PVB_CLEAR, T.PVB_CLEAR_RESULT, PvbClear);
            On(T.PVB_INFO, T.PVB_INFO_RESULT, PvbInfo);
            On(T.PVB_RANKING, T.PVB_RANKING_RESULT, PvbRanking);
            On(T.HERO_INFO, T.HERO_INFO_RESULT, HeroInfo);
        }

        /// <summary> Program's `cleared NAME CHAPTER N`: the chapter's progress, the absolute stage N. </summary>
        public void SetCleared(string name, int chapter, int n)
        {
            lock (Sync)
                foreach (Hero h in Heroes.Where(x => x.Name == name))
                {
                    while (h.Cleared.Count <= chapter)
                        h.Cleared.Add(0);
                    h.Cleared[chapter] = n;
                }
        }

        /// <summary> Program's `hero NAME`: what the server holds for that character. </summary>
        public string Describe(string name)
        {
            lock (Sync)
                return string.Concat(Heroes.Where(x => x.Name == name).Select(h => string.Format("{0} Lv.{1} gold {2} gems {3} soul {4} revival {5} cleared [{6}] items [{7}] pieces [{8}] runes [{9}] play {10} cards [{11}] mines [{12}]\n",
                    h.Name, h.Level, h.Account.Gold, h.Account.Cash, h.Account.Soul, h.Account.Revival, string.Join(",", h.Cleared), string.Join(",", h.Items.Select(i => i.id)),
                    string.Join(",", h.Pieces.Select(x => x.Key + "x" + x.Value)), string.Join(",", h.Runes.Select(x => x.Key + "x" + x.Value)), h.Play == null ? "-" : h.Play.Stage + (h.Play.Revived ? " revived" : ""),
                    string.Join(",", h.Cards.Select(c => c.id + " " + (E_Rating)c.@class + " at " + c.position + string.Concat(c.rune.Where(r => r.runeID != 0).Select(r => " slot" + r.position + " " + r.runeID + "x" + r.number)))),
                    string.Join(",", h.Mines.Select(x => x.id + " lv" + x.level + " " + (DungeonState)x.state + (x.endTime > 0 ? " " + (x.endTime - NowMs) / 1000 + "s" : ""))))));
        }

        static int Progress(Hero h, int chapter)
        {
            return chapter < h.Cleared.Count ? h.Cleared[chapter] : 0;
        }

        /// <summary> Plays of a stage today count over its three difficulties, as STAGE_SELECT asks by in-chapter number. </summary>
        static int PlayKey(int chapter, int inStage)
        {
            return chapter * 1000 + inStage;
        }

        M StageSelect(Session s, M m)
        {
            M reply = Ok();
            reply.stageSelectResult = new M.StageSelectResult { playNumber = Count(s.Hero.Plays, PlayKey(m.stageSelect.chapter, m.stageSelect.stage)) };
            return reply;
        }

        /// <summary> Three plays a day, four on Hard (event 4-2) or Hell (event 4-3). </summary>
        static int PlayLimit(int lod)
        {
            return lod > 0 && Tables.Event(4, lod + 1) ? 4 : 3;
        }

        /// <summary>
        /// The stage's absolute number (in-chapter number + stage count x difficulty) must be reached:
        /// the previous chapter's Normal cleared and at most one past this chapter's progress.
        /// </summary>
        static R Reach(Hero h, int chapter, int stage, out int lod, out int inStage)
        {
            int count = ChapterData.GetStageCount(chapter);
            lod = inStage = 0;
            if (count <= 0 || stage < 1 || stage > count * 3)
                return R.RESULT_MISMATCH_NULL;
            lod = (stage - 1) / count;
            inStage = (stage - 1) % count + 1;
            if (chapter > 0 && Progress(h, chapter - 1) < ChapterData.GetStageCount(chapter - 1) || stage > Progress(h, chapter) + 1)
                return R.RESULT_MISMATCH_STATE;
            return R.RESULT_SUCCESS;
        }

        /// <summary> Stamina (free while a stage tutorial runs), the day's plays and the buffs' gold: 800, 400, 400. </summary>
        M StageStart(Session s, M m)
        {
            Hero h = s.Hero;
            M.StageStart start = m.stageStart;
            int lod, inStage;
            R reach = Reach(h, start.chapter, start.stage, out lod, out inStage);
            if (reach != R.RESULT_SUCCESS)
                return Fail(reach);
            bool free = start.tutorial > 0 && !h.Account.TutorialDone(start.tutorial + 1);
            int need = CharacterData.GetNeedPlaypoint(h.Level);
            if (!free && PlayPointNow(h) < need)
                return Fail(R.RESULT_MISMATCH_POINT);
            if (!free && Count(h.Plays, PlayKey(start.chapter, inStage)) >= PlayLimit(lod))
                return Fail(R.RESULT_EXCESS);
            int gold = BuffGold(start.buff);
            if (h.Account.Gold < gold)
                return Fail(R.RESULT_MISMATCH_GOLD);
            h.Account.Gold -= gold;
            if (!free)
                UsePoints(h, need);
            h.Play = new Play { Chapter = start.chapter, Stage = start.stage, Lod = lod, Free = free };
            return Ok();
        }

        static int BuffGold(int buff)
        {
            return ((buff & (int)E_BuyBuff.AUTO_SKILL) != 0 ? 800 : 0) + ((buff & (int)E_BuyBuff.ATTACK_UP) != 0 ? 400 : 0) + ((buff & (int)E_BuyBuff.HP_UP) != 0 ? 400 : 0);
        }

        /// <summary> The day's plays of the stage back to 0, for VipData's price of the day's nth reset. </summary>
        M StageReset(Session s, M m)
        {
            Hero h = s.Hero;
            if (h.CountResets >= VipData.GetPlayCountResetAble(h.Account.VipLevel))
                return Fail(R.RESULT_EXCESS);
            int cost = VipData.GetPlayCountResetGem(h.CountResets);
            if (h.Account.Cash < cost)
                return Fail(R.RESULT_MISMATCH_CASH);
            h.Account.Cash -= cost;
            h.CountResets++;
            h.Plays.Remove(PlayKey(m.stageReset.chapter, m.stageReset.stage));
            return Ok();
        }

        /// <summary>
        /// (false, -1, -1) clears the stage being played; (true, chapter, stage) sweeps a cleared stage
        /// with a clear ticket, its stamina and a play, and hands the first draw and the gold at once,
        /// as Pop_StageMap shows them.
        /// </summary>
        M StageClear(Session s, M m)
        {
            Hero h = s.Hero;
            M.StageClear clear = m.stageClear;
            if (!clear.destruction)
            {
                Play play = h.Play;
                if (play == null || play.Boss != 0 || play.Draw != null)
                    return Fail(R.RESULT_MISMATCH_STATE);
                return Clear(h, play);
            }
            int lod, inStage;
            R reach = Reach(h, clear.chapter, clear.stage, out lod, out inStage);
            if (reach != R.RESULT_SUCCESS || clear.stage > Progress(h, clear.chapter))
                return Fail(reach != R.RESULT_SUCCESS ? reach : R.RESULT_MISMATCH_STATE);
            int need = CharacterData.GetNeedPlaypoint(h.Level);
            if (h.Account.Destruction <= 0)
                return Fail(R.RESULT_MISMATCH_NULL);
            if (PlayPointNow(h) < need)
                return Fail(R.RESULT_MISMATCH_POINT);
            if (Count(h.Plays, PlayKey(clear.chapter, inStage)) >= PlayLimit(lod))
                return Fail(R.RESULT_EXCESS);
            h.Account.Destruction--;
            UsePoints(h, need);
            Play sweep = new Play { Chapter = clear.chapter, Stage = clear.stage, Lod = lod };
            M reply = Clear(h, sweep);
            Grant(h, sweep.Draw[0]);
            return reply;
        }

        /// <summary>
        /// Exp 4 a stage number + 2 and gold 100 + 50 a stage number (doubled in events 4-4/5/6 by
        /// difficulty); Hard and Hell give the stage's monster piece (two in events 4-0/4-1); three
        /// cards wait for the draw: gear of the job, a piece or rune, gold or soul.
        /// </summary>
        M Clear(Hero h, Play play)
        {
            int inStage = (play.Stage - 1) % ChapterData.GetStageCount(play.Chapter) + 1;
            long exp = 4 * play.Stage + 2;
            int gold = (100 + 50 * play.Stage) * (Tables.Event(4, 4 + play.Lod) ? 2 : 1);
            M reply = Ok();
            M.StageClearResult r = reply.stageClearResult = new M.StageClearResult { exp = exp, gold = gold };
            int number;
            if (play.Lod > 0 && Tables.Stages.TryGetValue(PlayKey(play.Chapter, inStage), out number))
            {
                StageInfo info = ChapterData.GetStageInfo(number);
                int piece = play.Lod == 1 ? info.nMonsterCardPieceUID_Hard : info.nMonsterCardPieceUID_Hell;
                if (piece > 0)
                    r.baseContent.Add(Content(piece, Tables.Event(4, play.Lod - 1) ? 2 : 1));
            }
            List<int> gear = Tables.Gear.Where(x => ItemJob(x) == h.Job || ItemJob(x) == 0).ToList();
            List<M.CommenContent> draw = new List<M.CommenContent>();
            if (gear.Count > 0)
                draw.Add(Pick(gear, 1, Dice.Next(play.Lod + 1)));
            draw.Add(Dice.Next(2) == 0 && Tables.Pieces.Count > 0 ? Pick(Tables.Pieces, 1) : Tables.Runes.Count > 0 ? Pick(Tables.Runes, 1) : Content(ItemData.id_Soul, 10));
            draw.Add(Dice.Next(2) == 0 ? Content(ItemData.id_Gold, 200 * play.Stage) : Content(ItemData.id_Soul, 5 * play.Stage));
            while (draw.Count < 3)
                draw.Add(Content(ItemData.id_Gold, 100 * play.Stage));
            draw = draw.OrderBy(x => Dice.Next()).ToList();
            foreach (M.CommenContent c in draw.Where(c => Tables.Gear.Contains(c.id)))
                Own(h, c);
            r.drawContent.AddRange(draw);
            play.Draw = draw;

            while (h.Cleared.Count <= play.Chapter)
                h.Cleared.Add(0);
            h.Cleared[play.Chapter] = Math.Max(h.Cleared[play.Chapter], play.Stage);
            if (!play.Free)
                Add(h.Plays, PlayKey(play.Chapter, inStage), 1);
            GainExp(h, exp);
            h.Account.Gold += gold;
            Grant(h, r.baseContent);
            return reply;
        }

        /// <summary> Half of what a clear gives, by the share of the stage played. </summary>
        M StageGiveup(Session s, M m)
        {
            Hero h = s.Hero;
            Play play = h.Play;
            if (play == null || play.Boss != 0 || play.Draw != null)
                return Fail(R.RESULT_MISMATCH_STATE);
            float ratio = Math.Clamp(m.stageGiveup.ratio, 0f, 1f);
            M reply = Ok();
            reply.stageGiveupResult = new M.StageGiveupResult { exp = (long)((4 * play.Stage + 2) * ratio / 2), gold = (long)((100 + 50 * play.Stage) * ratio / 2) };
            GainExp(h, reply.stageGiveupResult.exp);
            h.Account.Gold += reply.stageGiveupResult.gold;
            h.Play = null;
            return reply;
        }

        /// <summary> ClearWindow: the first card is free, the second costs 50 gems. </summary>
        M DrawingBox(Session s, M m)
        {
            Hero h = s.Hero;
            Play play = h.Play;
            int card = m.drawingBox.extra ? 1 : 0;
            if (play == null || play.Draw == null || play.Drawn != card)
                return Fail(R.RESULT_MISMATCH_STATE);
            if (card == 1 && h.Account.Cash < 50)
                return Fail(R.RESULT_MISMATCH_CASH);
            if (card == 1)
                h.Account.Cash -= 50;
            Grant(h, play.Draw[card]);
            play.Drawn++;
            return Ok();
        }

        /// <summary> Once a stage: a revival ticket, else 30 gems. </summary>
        M Revival(Session s, M m)
        {
            Account a = s.Hero.Account;
            Play play = s.Hero.Play;
            if (play == null || play.Revived)
                return Fail(R.RESULT_MISMATCH_STATE);
            if (a.Revival > 0)
                a.Revival--;
            else if (a.Cash >= 30)
                a.Cash -= 30;
            else
                return Fail(R.RESULT_MISMATCH_CASH);
            play.Revived = true;
            return Ok();
        }

        /// <summary> stage is the boss stage number - 10000, level the difficulty's bit (1, 2, 4) not yet cleared. </summary>
        M PvbStart(Session s, M m)
        {
            Hero h = s.Hero;
            M.PvbStart start = m.pvbStart;
            int index = start.stage - 1;
            if (BossCombatData.Data == null || index < 0 || index >= BossCombatData.Data.Length || index > h.PvbClear.Count || start.level != 1 && start.level != 2 && start.level != 4)
                return Fail(R.RESULT_MISMATCH_NULL);
            if (index < h.PvbClear.Count && (h.PvbClear[index] & start.level) != 0)
                return Fail(R.RESULT_MISMATCH_STATE);
            if (h.PvbPoint <= 0)
                return Fail(R.RESULT_MISMATCH_POINT);
            int gold = BuffGold(start.buff);
            if (h.Account.Gold < gold)
                return Fail(R.RESULT_MISMATCH_GOLD);
            h.Account.Gold -= gold;
            h.PvbPoint--;
            h.Play = new Play { Boss = start.stage, Lod = start.level };
            return Ok();
        }

        /// <summary>
        /// Score: 100 + the seconds left, times 1, 2 or 3 by difficulty; the boss row's gold (doubled
        /// in event 2-0) and its reward post by mail.
        /// </summary>
        M PvbClear(Session s, M m)
        {
            Hero h = s.Hero;
            Play play = h.Play;
            if (play == null || play.Boss == 0)
                return Fail(R.RESULT_MISMATCH_STATE);
            stClientBossCombat row = BossCombatData.Data[play.Boss - 1];
            int factor = play.Lod == 4 ? 3 : play.Lod;
            M reply = Ok();
            M.PvbClearResult r = reply.pvbClearResult = new M.PvbClearResult { score = (100 + Math.Max(0, m.pvbClear.time)) * factor, gold = row.goldReward * (Tables.Event(2, 0) ? 2 : 1) };
            while (h.PvbClear.Count < play.Boss)
                h.PvbClear.Add(0);
            h.PvbClear[play.Boss - 1] |= play.Lod;
            h.PvbScore += r.score;
            h.Account.Gold += r.gold;
            h.Play = null;
            if (row.rewardPostID > 0)
            {
                r.rewardId.Add(row.rewardPostID);
                SendMail(h, row.rewardPostID, Post(row.rewardPostID));
            }
            r.rank = 1 + Heroes.Count(x => x.PvbScore > h.PvbScore);
            return reply;
        }

        M PvbInfo(Session s, M m)
        {
            Hero h = s.Hero;
            M reply = Ok();
            reply.pvbInfoResult = new M.PvbInfoResult { score = h.PvbScore, rank = 1 + Heroes.Count(x => x.PvbScore > h.PvbScore) };
            reply.pvbInfoResult.clearInfo.AddRange(h.PvbClear);
            return reply;
        }

        M PvbRanking(Session s, M m)
        {
            M reply = Ok();
            reply.pvbRankingResult = new M.PvbRankingResult();
            foreach (Hero x in Heroes.Where(x => x.PvbScore > 0).OrderByDescending(x => x.PvbScore).Take(20))
                reply.pvbRankingResult.rankInfo.Add(new M.RankInfo { job = x.Job, name = x.Name, lv = x.Level, score = x.PvbScore, uid1 = x.Uid1, uid2 = x.Uid2 });
            return reply;
        }

        /// <summary> The base stats of job and level, plus the worn weapon (attack), armour (defence) and accessories (hp). </summary>
        M HeroInfo(Session s, M m)
        {
            Hero x = FindHero(Heroes, m.heroInfo.uid1, m.heroInfo.uid2);
            if (x == null)
                return Fail(R.RESULT_MISMATCH_NULL);
            stClientCharacterData data = Tables.Job(x.Job, x.Level);
            List<M.Item> worn = x.Items.Where(i => i.partNum == (int)E_Item_Part.EQUIP).ToList();
            Func<E_Item_Kind, E_Item_Kind, int> sum = (from, to) => worn.Where(i => Tables.Kind(i.id) >= from && Tables.Kind(i.id) <= to).Sum(i => i.baseValue);
            M reply = Ok();
            M.HeroInfoResult r = reply.heroInfoResult = new M.HeroInfoResult();
            r.hero = new M.Hero { attack = (int)data.fAttack + sum(E_Item_Kind.WEAPON, E_Item_Kind.WEAPON), defend = (int)data.fDefence + sum(E_Item_Kind.HELMET, E_Item_Kind.SHOES), hp = data.nMaxHp + sum(E_Item_Kind.NECKLACE, E_Item_Kind.RING) };
            foreach (M.Item item in worn)
                r.item.Add(new M.HeroItem { itemID = item.id });
            foreach (M.MonsterCard card in x.Cards.Where(c => c.position == 1 || c.position == 2))
                r.card.Add(new M.Card { cardID = card.id, clss = card.@class, level = card.lv });
            return reply;
        }
    }
}
