// Stands in for the game server: monster cards (make, sell, combine, equip, level up, rating up) and their runes.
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
        void InitCards()
        {
            On(T.MONSTERCARD_CREATE, T.MONSTERCARD_CREATE_RESULT, CardCreate);
            On(T.MONSTERCARD_SELL, T.MONSTERCARD_SELL_RESULT, CardSell);
            On(T.MONSTERCARD_UPGRADE, T.MONSTERCARD_UPGRADE_RESULT, CardCombine);
            On(T.MONSTERCARD_EQUIP, T.MONSTERCARD_EQUIP_RESULT, CardEquip);
            On(T.MONSTERCARD_UNEQUIP, T.MONSTERCARD_UNEQUIP_RESULT, CardUnequip);
            On(T.MONSTERCARD_LEVELUP, T.MONSTERCARD_LEVELUP_RESULT, CardLevelUp);
            On(T.MONSTERCARD_RATINGUP, T.MONSTERCARD_RATINGUP_RESULT, CardRatingUp);
            On(T.RUNE_EQUIP, T.RUNE_EQUIP_RESULT, RuneEquip);
        }

        /// <summary> Standard input's `grant`: a content of id (a card of the rating) to the characters of that name. </summary>
        public void Give(string name, int id, int value, int rating)
        {
            lock (Sync)
                foreach (Hero h in Heroes.Where(x => x.Name == name).ToList())
                    Grant(h, Content(id, value, rating));
        }

        /// <summary>
        /// UI_MakingPage and UI_RatingUpPage: the pieces of the card (id + 30000) count up to
        /// CMonsterCardPiece's need for the rating, 300 soul stands in for each missing one, and at
        /// least one piece is needed.
        /// </summary>
        static R PayPieces(Hero h, int cardId, E_Rating rating)
        {
            int need = CMonsterCardPiece.MonsterCardPieceMaxCount(rating);
            int used = Math.Min(Count(h.Pieces, cardId + 30000), need);
            if (used <= 0)
                return R.RESULT_MISMATCH_NULL;
            if (h.Account.Soul < (need - used) * 300)
                return R.RESULT_MISMATCH_SOUL;
            h.Account.Soul -= (need - used) * 300;
            Add(h.Pieces, cardId + 30000, -used);
            return R.RESULT_SUCCESS;
        }

        M CardCreate(Session s, M m)
        {
            Hero h = s.Hero;
            int id = m.monsterCardCreate.id;
            if (!Tables.Cards.Contains(id))
                return Fail(R.RESULT_MISMATCH_NULL);
            R paid = PayPieces(h, id, E_Rating.D);
            if (paid != R.RESULT_SUCCESS)
                return Fail(paid);
            M.CommenContent card = Content(id, 1);
            Grant(h, card);
            M reply = Ok();
            reply.monsterCardCreateResult = new M.MonsterCardCreateResult { uid1 = card.uid1, uid2 = card.uid2 };
            return reply;
        }

        /// <summary> Not a card in a summon slot or at work: COptionFunction.ItemSellMoney(1, ...). Replies the new gold total. </summary>
        M CardSell(Session s, M m)
        {
            Hero h = s.Hero;
            M.MonsterCard card = FindCard(h, m.monsterCardSell.uid1, m.monsterCardSell.uid2);
            if (card == null || card.position != 0)
                return Fail(R.RESULT_MISMATCH_STATE);
            h.Cards.Remove(card);
            h.Account.Gold += COptionFunction.ItemSellMoney(1, (E_Rating)card.@class, card.lv);
            M reply = Ok();
            reply.monsterCardSellResult = new M.MonsterCardSellResult { totalGold = h.Account.Gold };
            return reply;
        }

        /// <summary>
        /// UI_MonsterCombinationPage: a level 5 card below S eats a free card and rises a rating at
        /// level 1, for 10, 30, 50 or 100 soul by rating (halved in event 5-2).
        /// </summary>
        M CardCombine(Session s, M m)
        {
            Hero h = s.Hero;
            M.MonsterCardUpgrade up = m.monsterCardUpgrade;
            M.MonsterCard card = FindCard(h, up.uid1, up.uid2), food = FindCard(h, up.materialUid1, up.materialUid2);
            if (card == null || food == null || card == food || food.position != 0)
                return Fail(R.RESULT_MISMATCH_NULL);
            if (card.lv < 5 || card.@class >= (int)E_Rating.S)
                return Fail(R.RESULT_MISMATCH_STATE);
            int cost = new[] { 10, 30, 50, 100 }[card.@class] / (Tables.Event(5, 2) ? 2 : 1);
            if (h.Account.Soul < cost)
                return Fail(R.RESULT_MISMATCH_SOUL);
            h.Account.Soul -= cost;
            h.Cards.Remove(food);
            RateUp(h, card);
            M reply = Ok();
            reply.monsterCardUpgradeResult = new M.MonsterCardUpgradeResult { card = card };
            return reply;
        }

        void RateUp(Hero h, M.MonsterCard card)
        {
            card.@class++;
            card.lv = 1;
            card.exp = CardData.GetItemCumulativeExp((E_Rating)card.@class, 1);
            if (card.@class == (int)E_Rating.S)
                Announce(h, card.id);
        }

        /// <summary> Summon slot 1 or 2; a card already there goes back to the deck. </summary>
        M CardEquip(Session s, M m)
        {
            Hero h = s.Hero;
            M.MonsterCard card = FindCard(h, m.monsterCardEquip.uid1, m.monsterCardEquip.uid2);
            int position = m.monsterCardEquip.position;
            if (card == null || card.position != 0 || position != 1 && position != 2)
                return Fail(R.RESULT_MISMATCH_STATE);
            foreach (M.MonsterCard other in h.Cards.Where(c => c.position == position))
                other.position = 0;
            card.position = position;
            return Ok();
        }

        M CardUnequip(Session s, M m)
        {
            M.MonsterCard card = FindCard(s.Hero, m.monsterCardUnequip.uid1, m.monsterCardUnequip.uid2);
            if (card == null || card.position != 1 && card.position != 2)
                return Fail(R.RESULT_MISMATCH_STATE);
            card.position = 0;
            return Ok();
        }

        /// <summary>
        /// UI_MonsterLevelPage: up to five free cards give IngameCardData.GetGiveExp (doubled in event
        /// 5-1) for 100 gold a card doubling by the target's rating; the level rises to at most 5.
        /// </summary>
        M CardLevelUp(Session s, M m)
        {
            Hero h = s.Hero;
            M.MonsterCard card = FindCard(h, m.monsterCardLevelup.uid1, m.monsterCardLevelup.uid2);
            List<M.MonsterCard> food = m.monsterCardLevelup.material.Select(u => FindCard(h, u.uid1, u.uid2)).Distinct().ToList();
            if (card == null || food.Count == 0 || food.Count > 5 || food.Count != m.monsterCardLevelup.material.Count || food.Any(c => c == null || c == card || c.position != 0))
                return Fail(R.RESULT_MISMATCH_NULL);
            if (card.lv >= 5)
                return Fail(R.RESULT_MISMATCH_STATE);
            int cost = food.Count * (100 << card.@class);
            if (h.Account.Gold < cost)
                return Fail(R.RESULT_MISMATCH_GOLD);
            h.Account.Gold -= cost;
            IngameCardData target = CardData.MixClientData(card);
            target.AddExp(food.Sum(c => CardData.MixClientData(c).GetGiveExp()) * (Tables.Event(5, 1) ? 2 : 1));
            while (target.byLevel < 5 && target.GetExpPercent() >= 1.0f)
                target.byLevel++;
            card.lv = target.byLevel;
            card.exp = target.nCardExp;
            foreach (M.MonsterCard c in food)
                h.Cards.Remove(c);
            return Ok();
        }

        M CardRatingUp(Session s, M m)
        {
            Hero h = s.Hero;
            M.MonsterCard card = FindCard(h, m.monsterCardRatingup.uid1, m.monsterCardRatingup.uid2);
            if (card == null || card.@class >= (int)E_Rating.S)
                return Fail(R.RESULT_MISMATCH_STATE);
            R paid = PayPieces(h, card.id, (E_Rating)(card.@class + 1));
            if (paid != R.RESULT_SUCCESS)
                return Fail(paid);
            RateUp(h, card);
            return Ok();
        }

        /// <summary>
        /// UI_MonsterRunePage: a card has as many rune slots as its rating; a slot stacks ten of one
        /// rune, another rune replaces it. A rune adds 1 to 3 %; a gem equip (30 gems) adds the top.
        /// The card then carries all four slots, as CardData.MixClientData reads them.
        /// </summary>
        M RuneEquip(Session s, M m)
        {
            Hero h = s.Hero;
            M.RuneEquip e = m.runeEquip;
            M.MonsterCard card = FindCard(h, e.uid1, e.uid2);
            if (card == null || e.position < 0 || e.position >= Math.Min(card.@class, 4) || Count(h.Runes, e.runeID) <= 0)
                return Fail(R.RESULT_MISMATCH_NULL);
            if (e.cash && h.Account.Cash < 30)
                return Fail(R.RESULT_MISMATCH_CASH);
            for (int i = card.rune.Count; i < 4; i++)
                card.rune.Add(new M.Rune { position = i });
            M.Rune slot = card.rune.First(r => r.position == e.position);
            if (slot.runeID == e.runeID && slot.number >= 10)
                return Fail(R.RESULT_MISMATCH_SIZE);
            if (slot.runeID != e.runeID)
            {
                slot.runeID = e.runeID;
                slot.number = 0;
                slot.value = 0;
            }
            float add = e.cash ? 0.03f : 0.01f * (1 + Dice.Next(3));
            slot.number++;
            slot.value = (float)Math.Round(slot.value + add, 4);
            if (e.cash)
                h.Account.Cash -= 30;
            Add(h.Runes, e.runeID, -1);
            M reply = Ok();
            reply.runeEquipResult = new M.RuneEquipResult { totalValue = slot.value };
            return reply;
        }
    }
}
