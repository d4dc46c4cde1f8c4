// Stands in for the game server: PvP and raid matching among the clients connected to it, the opponents the client's bots play when no one else comes, the relay of the fight's messages, and the PvP standing.
using System;
using System.Collections.Generic;
using System.Linq;
using FenneVo;
using M = com.zalronix.p2.OneMessage;
using T = com.zalronix.p2.OneMessage.Type;
using R = com.zalronix.p2.OneMessage.ResultCode;

namespace GameServer
{
    /// <summary> A PvP fight: B is null against a bot. </summary>
    class Duel
    {
        public Session A, B;
        public readonly HashSet<Session> Ready = new HashSet<Session>();
        public readonly Dictionary<Session, int> Hp = new Dictionary<Session, int>();
        public bool Started, Ended;
        public Session Winner;

        public Session Other(Session s)
        {
            return s == A ? B : A;
        }
    }

    /// <summary> A raid party of three slots; a slot no one took is a bot's. </summary>
    class Party
    {
        public int Stage, Level;
        public readonly Session[] Slots = new Session[3];
        public readonly HashSet<Session> Ready = new HashSet<Session>();
        public readonly HashSet<int> Dead = new HashSet<int>();
        public Session Host;
        public bool Matched, Started, Ended, Cleared;

        public IEnumerable<Session> Members
        {
            get { return Slots.Where(x => x != null); }
        }
    }

    public partial class Server
    {
        /// <summary> Seconds a lone player waits before the bot comes. </summary>
        public double BotWait = 3;
        /// <summary> Seconds from PVP_START to PVP_TIMEOVER_SC: the client's 99 after its 1.5 second intro, and a margin. </summary>
        public double PvpTime = 101.5;
        readonly List<Session> pvpQueue = new List<Session>();
        readonly Dictionary<Session, Duel> duels = new Dictionary<Session, Duel>();
        readonly List<Party> parties = new List<Party>();
        readonly Dictionary<Session, Party> raids = new Dictionary<Session, Party>();

        void InitBattle()
        {
            On(T.PVP_MATCHING, T.PVP_MATCHINGRESULT, PvpMatching);
            On(T.PVP_MATCHING_STOP, T.PVP_MATCHING_STOP_RESULT, (s, m) => pvpQueue.Remove(s) ? Ok() : Fail(R.RESULT_MATCHING_FAIL));
            On(T.PVP_READY, T.PVP_START, PvpReady);
            On(T.PVP_GIVEUP, T.PVP_FIGHT_RESULT, PvpGiveUp);
            On(T.PVP_TIMEOVER_CS, T.PVP_FIGHT_RESULT, PvpTimeOver);
            On(T.PVP_FIGHT_END, T.PVP_GAMESET, PvpFightEnd);
            On(T.PVP_INFO, T.PVP_INFO_RESULT, PvpInfo);
            foreach (T relay in new[] { T.POSITION_SYNC, T.ACTION, T.ATTACK_HIT, T.MONSTERCARD_ACTION })
                On(relay, 0, PvpRelay);

            On(T.PVE_JOIN, T.PVE_JOIN_RESULT, PveJoin);
            On(T.PVE_JOIN_STOP, T.PVE_JOIN_STOP_RESULT, PveJoinStop);
            On(T.PVE_READY, T.PVE_START, PveReady);
            On(T.PVE_GAME_PING_CS, 0, (s, m) => null);
            On(T.PVE_GAME_CLEAR, T.PVE_GAMESET, PveClear);
            On(T.PVE_DRAWBOX, T.PVE_DRAWBOX_RESULT, PveDrawBox);
            On(T.PVE_GIVEUP, 0, PveGiveUp);
            foreach (T relay in new[] { T.PVE_ACTION, T.PVE_POSITION_SYNC, T.PVE_ATTACK_HIT, T.PVE_DAMAGE_FONT, T.PVE_MONSTERCARD_ACTION, T.PVE_MONSTER_TARGET_CHANGE })
                On(relay, 0, PveRelay);
        }

        /// <summary> A disconnect, a logout or another character: out of queues; the fight goes on without it. </summary>
        void Leave(Session s)
        {
            if (s.Hero != null)
                s.Hero.LastSeen = NowMs;
            pvpQueue.Remove(s);
            Duel duel;
            if (duels.TryGetValue(s, out duel))
            {
                duels.Remove(s);
                Session other = duel.Other(s);
                if (!duel.Ended && other != null)
                {
                    duel.Ended = true;
                    duel.Winner = other;
                    if (duel.Started)
                        other.Send(Unearned());
                }
            }
            Party party;
            if (raids.TryGetValue(s, out party))
            {
                raids.Remove(s);
                int index = Array.IndexOf(party.Slots, s);
                party.Slots[index] = null;
                if (!party.Matched)
                {
                    if (!party.Members.Any())
                        parties.Remove(party);
                    return;
                }
                M userOut = Push(T.PVE_PLAY_USER_OUT);
                userOut.pvePlayUserOut = new M.PvePlayUserOut { index = index };
                foreach (Session x in party.Members)
                    x.Send(userOut);
                if (party.Host == s && party.Members.Any())
                {
                    party.Host = party.Members.First();
                    party.Host.Send(Push(T.PVE_HOST));
                }
                StartRaid(party);
            }
        }

        /// <summary> The win of a player whose opponent left. </summary>
        static M Unearned()
        {
            M result = Push(T.PVP_FIGHT_RESULT);
            result.pvpFightResult = new M.PvpFightResult { isWin = true, isUnearned = true };
            return result;
        }

        /// <summary>
        /// Two waiting players fight each other; a player alone gets, after BotWait seconds, an
        /// opponent the client's PvpAutoBot plays (isBot). A fight costs 2 soul at its start.
        /// </summary>
        M PvpMatching(Session s, M m)
        {
            if (s.Hero.Account.Soul < 2)
                return Fail(R.RESULT_MISMATCH_SOUL);
            if (pvpQueue.Contains(s) || duels.ContainsKey(s) && !duels[s].Ended)
                return Fail(R.RESULT_ALREADY_PROCESSED);
            duels.Remove(s);
            Session other = pvpQueue.FirstOrDefault(x => x.Account != s.Account);
            if (other != null)
            {
                pvpQueue.Remove(other);
                Duel duel = new Duel { A = other, B = s };
                duels[other] = duels[s] = duel;
                other.Send(Matched(s.Hero, true, 0));
                s.Send(Matched(other.Hero, false, 0));
                return null;
            }
            pvpQueue.Add(s);
            After(BotWait, () =>
            {
                if (!pvpQueue.Remove(s))
                    return;
                duels[s] = new Duel { A = s };
                s.Send(Matched(null, true, s.Hero.Level));
            });
            return null;
        }

        /// <summary> The opponent's side of PVP_MATCHINGRESULT; null: a bot of a random job at the level. </summary>
        M Matched(Hero x, bool left, int level)
        {
            M reply = Push(T.PVP_MATCHINGRESULT);
            M.PvpMatchingResult r = reply.pvpMatchingResult = new M.PvpMatchingResult { left = left, cosnView = new M.CosView() };
            M.User user = x != null ? User(x) : Bot(level);
            r.job = user.job;
            r.lv = user.lv;
            r.name = user.name;
            r.cosnView.data = user.cosnView.data;
            r.isBot = x == null;
            if (x != null)
            {
                r.uid1 = x.Uid1;
                r.uid2 = x.Uid2;
                r.score = x.PvpScore;
                r.ranking = PvpRank(x);
            }
            r.item.AddRange(user.item);
            r.skill.AddRange(user.skill);
            r.monsterCard.AddRange(user.monsterCard);
            return reply;
        }

        /// <summary> What a fight shows of a character: worn gear, skills, summon cards. </summary>
        static M.User User(Hero x)
        {
            M.User user = new M.User { job = x.Job, lv = x.Level, name = x.Name, cosnView = new M.CosView { data = x.CosView } };
            user.item.AddRange(x.Items.Where(i => i.partNum == (int)E_Item_Part.EQUIP));
            foreach (KeyValuePair<int, int[]> skill in x.Skills)
                user.skill.Add(new M.Skill { id = skill.Key, lv1 = skill.Value[0], lv2 = skill.Value[1], lv3 = skill.Value[2] });
            user.monsterCard.AddRange(x.Cards.Where(c => c.position == 1 || c.position == 2));
            return user;
        }

        /// <summary> A bot: a random job at the level, in its job's first gear. </summary>
        M.User Bot(int level)
        {
            int job = 1 + Dice.Next(3);
            M.User user = new M.User { job = job, lv = level, name = "Bot" + Dice.Next(1000, 10000), isBot = true, cosnView = new M.CosView() };
            for (E_Item_Kind kind = E_Item_Kind.WEAPON; kind <= E_Item_Kind.SHOES; kind++)
            {
                int id = Tables.Gear.FirstOrDefault(g => Tables.Kind(g) == kind && ItemJob(g) == job);
                if (id == 0)
                    continue;
                M.CommenContent c = Gear(id, 0);
                user.item.Add(new M.Item { id = id, baseValue = c.value, partNum = (int)E_Item_Part.EQUIP });
            }
            foreach (int skill in Tables.SkillIds(job))
                user.skill.Add(new M.Skill { id = skill, lv1 = 1 });
            return user;
        }

        /// <summary> PVP_START when both sides are ready (at once against a bot); 99 seconds later PVP_TIMEOVER_SC. </summary>
        M PvpReady(Session s, M m)
        {
            Duel duel;
            if (!duels.TryGetValue(s, out duel) || duel.Started)
                return Fail(R.RESULT_MISMATCH_STATE);
            duel.Ready.Add(s);
            if (duel.B != null && duel.Ready.Count < 2 && !duel.Ended)
                return null;
            duel.Started = true;
            if (duel.Ended)
            {
                s.Send(Push(T.PVP_START));
                s.Send(Unearned());
                return null;
            }
            foreach (Session x in new[] { duel.A, duel.B }.Where(x => x != null))
            {
                x.Hero.Account.Soul = Math.Max(0, x.Hero.Account.Soul - 2);
                x.Send(Push(T.PVP_START));
            }
            After(PvpTime, () =>
            {
                if (duel.Ended)
                    return;
                foreach (Session x in new[] { duel.A, duel.B }.Where(x => x != null && duels.ContainsKey(x)))
                    x.Send(Push(T.PVP_TIMEOVER_SC));
            });
            return null;
        }

        void EndDuel(Duel duel, Session winner)
        {
            duel.Ended = true;
            duel.Winner = winner;
            foreach (Session x in new[] { duel.A, duel.B }.Where(x => x != null && duels.ContainsKey(x)))
            {
                M result = Push(T.PVP_FIGHT_RESULT);
                result.pvpFightResult = new M.PvpFightResult { isWin = x == winner };
                x.Send(result);
            }
        }

        /// <summary> The loser reports: false, the sender died; true, the sender's bot opponent died. </summary>
        M PvpGiveUp(Session s, M m)
        {
            Duel duel;
            if (!duels.TryGetValue(s, out duel) || !duel.Started || duel.Ended)
                return Fail(R.RESULT_MISMATCH_STATE);
            bool botLost = m.pvpGiveup != null && m.pvpGiveup.bot && duel.B == null;
            EndDuel(duel, botLost ? s : duel.Other(s));
            return null;
        }

        /// <summary> Against a bot the client judges (200 win, 300 loss, 400 draw); between players the higher HP % wins. </summary>
        M PvpTimeOver(Session s, M m)
        {
            Duel duel;
            if (!duels.TryGetValue(s, out duel) || !duel.Started || duel.Ended)
                return Fail(R.RESULT_MISMATCH_STATE);
            int hp = m.pvpTimeover == null ? 0 : m.pvpTimeover.hp;
            if (duel.B == null)
            {
                EndDuel(duel, hp == 200 ? s : null);
                return null;
            }
            duel.Hp[s] = hp;
            Session other = duel.Other(s);
            if (duel.Hp.ContainsKey(other))
                EndDuel(duel, duel.Hp[s] > duel.Hp[other] ? s : duel.Hp[s] < duel.Hp[other] ? other : null);
            return null;
        }

        /// <summary> PVP_GAMESET: 10 points and 5 soul for a win, 2 and 1 otherwise, and the rank by points; the win or loss is counted. </summary>
        M PvpFightEnd(Session s, M m)
        {
            Duel duel;
            if (!duels.TryGetValue(s, out duel) || !duel.Ended)
                return Fail(R.RESULT_MISMATCH_STATE);
            duels.Remove(s);
            Hero h = s.Hero;
            bool win = duel.Winner == s;
            int score = win ? 10 : 2, soul = win ? 5 : 1;
            h.PvpScore += score;
            if (win)
                h.PvpWin++;
            else
                h.PvpLose++;
            h.Account.Soul += soul;
            M reply = Ok();
            reply.pvpGameSet = new M.PvpGameSet { isWin = win, score = score, soul = soul, ranking = PvpRank(h) };
            return reply;
        }

        /// <summary> PVP_INFO_RESULT: the character's points, its rank by points, and its wins and losses (a draw counts as a loss, as the client counts it). </summary>
        M PvpInfo(Session s, M m)
        {
            Hero h = s.Hero;
            M reply = Ok();
            reply.pvpInfoResult = new M.PvpInfoResult { score = h.PvpScore, ranking = PvpRank(h), win = h.PvpWin, lose = h.PvpLose };
            return reply;
        }

        /// <summary> The rank by PvP points: one more than the characters with more points. </summary>
        int PvpRank(Hero h) => 1 + Heroes.Count(x => x.PvpScore > h.PvpScore);

        /// <summary> POSITION_SYNC, ACTION, ATTACK_HIT and MONSTERCARD_ACTION go to the other player as they came. </summary>
        M PvpRelay(Session s, M m)
        {
            Duel duel;
            Session other;
            if (duels.TryGetValue(s, out duel) && !duel.Ended && (other = duel.Other(s)) != null && duels.ContainsKey(other))
            {
                m.result = R.RESULT_SUCCESS;
                other.Send(m);
            }
            return null;
        }

        /// <summary>
        /// A raid point joins a party of the same boss and difficulty; three players, or BotWait
        /// seconds, make the match, bots taking the empty slots (RadeAutoBot).
        /// </summary>
        M PveJoin(Session s, M m)
        {
            Hero h = s.Hero;
            if (h.RaidTicket <= 0)
                return Fail(R.RESULT_MISMATCH_POINT);
            Party old;
            if (raids.TryGetValue(s, out old))
            {
                if (!old.Ended)
                    return Fail(R.RESULT_ALREADY_PROCESSED);
                raids.Remove(s);
            }
            int stage = m.pveJoin.stage, level = m.pveJoin.level;
            if (stage < 0 || level < 0 || level > 2)
                return Fail(R.RESULT_MISMATCH_VAL);
            Party party = parties.FirstOrDefault(p => !p.Matched && p.Stage == stage && p.Level == level && p.Slots.Contains(null) && p.Members.All(x => x.Account != s.Account));
            if (party == null)
            {
                party = new Party { Stage = stage, Level = level };
                parties.Add(party);
                Party waiting = party;
                After(BotWait, () => Match(waiting));
            }
            int index = Array.IndexOf(party.Slots, null);
            party.Slots[index] = s;
            raids[s] = party;
            M reply = Push(T.PVE_JOIN_RESULT);
            reply.pveJoinResult = new M.PveJoinResult { index = index };
            s.Send(reply);
            if (!party.Slots.Contains(null))
                Match(party);
            return null;
        }

        /// <summary> PVE_USER_INFO to every member, one user a slot; each member's raid point is spent. </summary>
        void Match(Party party)
        {
            if (party.Matched || !party.Members.Any())
                return;
            party.Matched = true;
            parties.Remove(party);
            M info = Push(T.PVE_USER_INFO);
            info.pveUserInfo = new M.PveUserInfo();
            int level = party.Members.First().Hero.Level;
            foreach (Session x in party.Slots)
                info.pveUserInfo.user.Add(x != null ? User(x.Hero) : Bot(level));
            foreach (Session x in party.Members)
            {
                x.Hero.RaidTicket--;
                x.Send(info);
            }
        }

        M PveJoinStop(Session s, M m)
        {
            Party party;
            if (!raids.TryGetValue(s, out party) || party.Matched)
                return Fail(R.RESULT_MATCHING_FAIL);
            Leave(s);
            return Ok();
        }

        /// <summary> When every member is ready: PVE_HOST to the first, PVE_START to all; after 300 seconds PVE_TIMEOVER. </summary>
        M PveReady(Session s, M m)
        {
            Party party;
            if (!raids.TryGetValue(s, out party) || !party.Matched || party.Started)
                return Fail(R.RESULT_MISMATCH_STATE);
            party.Ready.Add(s);
            StartRaid(party);
            return null;
        }

        void StartRaid(Party party)
        {
            if (party.Started || !party.Matched || !party.Members.Any() || party.Members.Any(x => !party.Ready.Contains(x)))
                return;
            party.Started = true;
            party.Host = party.Members.First();
            party.Host.Send(Push(T.PVE_HOST));
            foreach (Session x in party.Members)
                x.Send(Push(T.PVE_START));
            After(302, () =>
            {
                if (party.Ended)
                    return;
                foreach (Session x in party.Members)
                    x.Send(Push(T.PVE_TIMEOVER));
                EndRaid(party, false);
            });
        }

        /// <summary>
        /// PVE_GAMESET: on a clear, four cards (one a slot, by the slot's job, and one more) and
        /// 1000 gold a difficulty step; each member gets the card of its slot and the gold.
        /// </summary>
        void EndRaid(Party party, bool clear)
        {
            party.Ended = true;
            party.Cleared = clear;
            M set = Push(T.PVE_GAMESET);
            set.pveGameSet = new M.PveGameSet();
            if (clear)
            {
                set.pveGameSet.gold = 1000 * (party.Level + 1);
                for (int i = 0; i < 4; i++)
                {
                    Session x = i < 3 ? party.Slots[i] : null;
                    List<int> gear = Tables.Gear.Where(g => x == null || ItemJob(g) == x.Hero.Job || ItemJob(g) == 0).ToList();
                    M.CommenContent c = gear.Count > 0 && Dice.Next(2) == 0 ? Pick(gear, 1, Math.Min(party.Level + 1, 3)) : Tables.Cards.Count > 0 ? Pick(Tables.Cards, 1, party.Level) : Content(ItemData.id_Gold, 1000);
                    if (x != null)
                    {
                        Grant(x.Hero, c);
                        x.Hero.Account.Gold += set.pveGameSet.gold;
                    }
                    set.pveGameSet.drawContent.Add(c);
                }
            }
            foreach (Session x in party.Members)
                x.Send(set);
        }

        M PveClear(Session s, M m)
        {
            Party party;
            if (!raids.TryGetValue(s, out party) || party.Host != s || !party.Started || party.Ended)
                return Fail(R.RESULT_MISMATCH_STATE);
            EndRaid(party, true);
            return null;
        }

        /// <summary> A member's pick of the reward cards goes to the whole party: its slot and the card. </summary>
        M PveDrawBox(Session s, M m)
        {
            Party party;
            if (!raids.TryGetValue(s, out party) || !party.Cleared)
                return Fail(R.RESULT_MISMATCH_STATE);
            M pick = Push(T.PVE_DRAWBOX_RESULT);
            pick.pveDrawboxResult = new M.PveDrawboxResult { index = Array.IndexOf(party.Slots, s), select = m.pveDrawbox.select };
            foreach (Session x in party.Members.Where(x => x != s))
                x.Send(pick);
            return pick;
        }

        /// <summary> A death (player slot 0-2, else a monster) goes to the party; when all three players are down the raid fails. </summary>
        M PveGiveUp(Session s, M m)
        {
            Party party;
            if (!raids.TryGetValue(s, out party) || !party.Started || party.Ended)
                return null;
            PveRelay(s, m);
            if (m.pveGiveUp.index < 3 && party.Dead.Add(m.pveGiveUp.index) && party.Dead.Count == 3)
                EndRaid(party, false);
            return null;
        }

        M PveRelay(Session s, M m)
        {
            Party party;
            if (!raids.TryGetValue(s, out party) || !party.Started || party.Ended)
                return null;
            m.result = R.RESULT_SUCCESS;
            foreach (Session x in party.Members.Where(x => x != s))
                x.Send(m);
            return null;
        }
    }
}
