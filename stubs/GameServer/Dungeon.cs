// Stands in for the game server: the player's dungeon (core, gold mine, soul generator, card factory), its building, its workers and its output.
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
        void InitDungeon()
        {
            On(T.MINE_BUILD, T.MINE_BUILD_RESULT, MineBuild);
            On(T.MINE_MONSTER, T.MINE_MONSTER_RESULT, MineMonster);
            On(T.MINE_COMPENSATION, T.MINE_COMPENSATION_RESULT, MineReward);
        }

        /// <summary> Standard input's `level`: the characters of that name get the experience of level n (the dungeon opens at 15). </summary>
        public void SetLevel(string name, int n)
        {
            lock (Sync)
                foreach (Hero h in Heroes.Where(x => x.Name == name))
                    h.Exp = n > 1 ? CharacterData.levelupExp[n - 2] : 0;
        }

        static DungeonType TypeOf(int uid)
        {
            return (DungeonType)(uid / 10 % 10);
        }

        static List<M.MonsterCard> Workers(Hero h, M.Mine mine)
        {
            return h.Cards.Where(c => c.position >= 10 && c.position / 10 == mine.id / 100).ToList();
        }

        static long WorkEnd(Hero h, M.Mine mine)
        {
            return NowMs + MyDungeonCaculate.DungeonWorkTime(TypeOf(mine.id), mine.level, Workers(h, mine).Count) * 1000L;
        }

        /// <summary>
        /// As DungeonInfo.detailState: a finished upgrade raises the level and the workers go on for the work
        /// time of the level it had, from now.
        /// </summary>
        static void Settle(Hero h)
        {
            foreach (M.Mine mine in h.Mines.Where(x => x.state == (int)DungeonState.Upgrade && x.endTime <= NowMs))
            {
                bool work = Workers(h, mine).Count > 0 && TypeOf(mine.id) != DungeonType.Core;
                mine.endTime = work ? WorkEnd(h, mine) : 0;
                mine.level++;
                mine.state = (int)(work ? DungeonState.Work : DungeonState.None);
            }
        }

        /// <summary>
        /// One request, three meanings, told apart as the client sends them: complete, finish an
        /// upgrade now for DungeonNowCreate gems; no cards while working, end the work now for
        /// DungeonNowComplate gems; else build or level up for DungeonUpgradeCost soul and gold and
        /// the cards DungeonsConstructionConsumption asks for its kind, attribute and level (a 0/0
        /// card: its pieces instead). The core allows two buildings a level, ten in all.
        /// </summary>
        M MineBuild(Session s, M m)
        {
            Hero h = s.Hero;
            Account a = h.Account;
            M.MineBuild b = m.mineBuild;
            Settle(h);
            M.Mine mine = h.Mines.Find(x => x.id / 100 == b.id / 100);
            M reply = Ok();
            reply.mineBuildResult = new M.MineBuildResult { id = b.id };
            TimeSpan left = TimeSpan.FromMilliseconds(mine == null ? 0 : Math.Max(0, mine.endTime - NowMs));
            if (b.complete)
            {
                if (mine == null || mine.state != (int)DungeonState.Upgrade)
                    return Fail(R.RESULT_MISMATCH_STATE);
                int cost = MyDungeonCaculate.DungeonNowCreate(TypeOf(mine.id), mine.level, left);
                if (a.Cash < cost)
                    return Fail(R.RESULT_MISMATCH_CASH);
                a.Cash -= cost;
                mine.endTime = NowMs;
                Settle(h);
                if (mine.state == (int)DungeonState.Work)
                    mine.endTime = WorkEnd(h, mine);
                reply.mineBuildResult.etime = mine.endTime;
                return reply;
            }
            if (b.card.Count == 0 && mine != null && mine.state == (int)DungeonState.Work && left.TotalMilliseconds > 0)
            {
                int cost = MyDungeonCaculate.DungeonNowComplate(TypeOf(mine.id), mine.level, left);
                if (a.Cash < cost)
                    return Fail(R.RESULT_MISMATCH_CASH);
                a.Cash -= cost;
                reply.mineBuildResult.etime = mine.endTime = NowMs;
                return reply;
            }

            DungeonType type = mine != null ? TypeOf(mine.id) : TypeOf(b.id);
            int level = mine != null ? mine.level : 0;
            M.Mine core = h.Mines.Find(x => TypeOf(x.id) == DungeonType.Core);
            if (mine != null && mine.state == (int)DungeonState.Upgrade || type == DungeonType.None)
                return Fail(R.RESULT_MISMATCH_STATE);
            if (mine == null)
            {
                bool order = core == null ? type == DungeonType.Core : type != DungeonType.Core;
                if (!order || b.id / 100 != h.Mines.Count || h.Mines.Count >= 10 || core != null && h.Mines.Count - 1 >= core.level * 2)
                    return Fail(R.RESULT_MISMATCH_LEVEL);
            }
            else if (level >= (type == DungeonType.Core ? 4 : Math.Clamp(core.level * 2, 1, 4)))
                return Fail(R.RESULT_MISMATCH_LEVEL);
            int soul, gold;
            MyDungeonCaculate.DungeonUpgradeCost(type, level, out soul, out gold);
            if (a.Soul < soul)
                return Fail(R.RESULT_MISMATCH_SOUL);
            if (a.Gold < gold)
                return Fail(R.RESULT_MISMATCH_GOLD);
            int[] rating = new int[3], need = new int[3];
            DungeonsConstructionConsumptionManager.GetInstance().GetConsumptionMonsterCardInfo((E_DUNGEON_KIND)(int)type, (E_DUNGEON_DETAIL_KIND)((mine != null ? mine.id : b.id) % 10), level + 1, ref rating, ref need);
            List<int> slots = Enumerable.Range(0, 3).Where(i => need[i] != 0).ToList();
            if (b.card.Count != slots.Count)
                return Fail(R.RESULT_MISMATCH_NULL);
            List<M.MonsterCard> cards = new List<M.MonsterCard>();
            Dictionary<int, int> pieces = new Dictionary<int, int>();
            for (int i = 0; i < b.card.Count; i++)
            {
                int slot = slots[i];
                M.MonsterCard card = FindCard(h, b.card[i].uid1, b.card[i].uid2);
                if (b.card[i].uid1 == 0 && b.card[i].uid2 == 0)
                    Add(pieces, need[slot] + 30000, CMonsterCardPiece.DungeonMonsterCardPieceMaxCount((E_Rating)rating[slot]));
                else if (card == null || card.position != 0 || card.id != need[slot] || card.@class < rating[slot] || cards.Contains(card))
                    return Fail(R.RESULT_MISMATCH_NULL);
                else
                    cards.Add(card);
            }
            if (pieces.Any(p => Count(h.Pieces, p.Key) < p.Value))
                return Fail(R.RESULT_MISMATCH_NULL);
            a.Soul -= soul;
            a.Gold -= gold;
            foreach (M.MonsterCard card in cards)
                h.Cards.Remove(card);
            foreach (KeyValuePair<int, int> p in pieces)
                Add(h.Pieces, p.Key, -p.Value);
            if (mine == null)
                h.Mines.Add(mine = new M.Mine());
            mine.id = b.id / 100 * 100 + (int)type * 10 + b.id % 10;
            mine.state = (int)DungeonState.Upgrade;
            mine.endTime = NowMs + MyDungeonCaculate.DungeonUpgradeTime(type, level) * 1000L;
            reply.mineBuildResult.id = mine.id;
            reply.mineBuildResult.etime = mine.endTime;
            return reply;
        }

        /// <summary>
        /// A free card goes to work in a slot (position = dungeon index x 10 + slot) of a built
        /// building other than the core, replacing the card there; the work time starts over.
        /// </summary>
        M MineMonster(Session s, M m)
        {
            Hero h = s.Hero;
            M.MineMonster w = m.mineMonster;
            Settle(h);
            M.Mine mine = h.Mines.Find(x => x.id == w.id);
            M.MonsterCard card = FindCard(h, w.uid1, w.uid2);
            if (mine == null || card == null || card.position != 0 || w.position / 10 != mine.id / 100 || w.position % 10 > 2)
                return Fail(R.RESULT_MISMATCH_NULL);
            if (mine.level < 1 || mine.state == (int)DungeonState.Upgrade || TypeOf(mine.id) == DungeonType.Core)
                return Fail(R.RESULT_MISMATCH_STATE);
            foreach (M.MonsterCard other in h.Cards.Where(c => c.position == w.position))
                other.position = 0;
            card.position = w.position;
            mine.state = (int)DungeonState.Work;
            mine.endTime = WorkEnd(h, mine);
            M reply = Ok();
            reply.mineMonsterResult = new M.MineMonsterResult { etime = mine.endTime };
            return reply;
        }

        /// <summary>
        /// Finished work pays MyDungeonCaculate.DungeonRewardCost's output at DungeonInfo.ApplyLevel (a level
        /// more for each three workers of the building's attribute), with the VIP level's bonus: gold, soul, or a
        /// card from the factory; the work starts again.
        /// </summary>
        M MineReward(Session s, M m)
        {
            Hero h = s.Hero;
            Settle(h);
            M.Mine mine = h.Mines.Find(x => x.id == m.mineCompensation.id);
            if (mine == null || mine.state != (int)DungeonState.Work || mine.endTime > NowMs)
                return Fail(R.RESULT_MISMATCH_STATE);
            VIP_Info_Client vip;
            VipData.GetData(h.Account.VipLevel, out vip);
            float[] bonus = vip.fDungeonOutputProbability ?? new float[3];
            int l = mine.level + Workers(h, mine).Count(c => CardData.GetAttribute(c.id) == (E_Attribute)(mine.id % 10)) / 3;
            M.CommenContent c;
            switch (TypeOf(mine.id))
            {
                case DungeonType.GoldMine: c = Content(ItemData.id_Gold, (int)(3 * l * (l + 1) * 600 * (1 + bonus[0]))); break;
                case DungeonType.SoulGen: c = Content(ItemData.id_Soul, (int)(6 * l * (l + 0.8f) * (1 + bonus[1]))); break;
                default: c = Pick(Tables.Cards, 1); break;
            }
            Grant(h, c);
            mine.endTime = WorkEnd(h, mine);
            M reply = Ok();
            reply.mineCompensationResult = new M.MineCompensationResult { etime = mine.endTime, content = c };
            return reply;
        }
    }
}
