// Stands in for the game server: friends, chat channels and notices, and the mailbox.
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
        readonly Dictionary<int, List<M.Chat>> chats = new Dictionary<int, List<M.Chat>>();

        void InitSocial()
        {
            On(T.FRIEND_LIST, T.FRIEND_LIST_RESULT, (s, m) =>
            {
                M reply = Ok();
                reply.friendListResult = new M.FriendListResult();
                reply.friendListResult.list.AddRange(s.Hero.Friends.Select(x => Friend(x, s.Hero)));
                return reply;
            });
            On(T.FRIEND_REQUEST_LIST, T.FRIEND_REQUEST_LIST_RESULT, (s, m) =>
            {
                M reply = Ok();
                reply.friendRequestListResult = new M.FriendRequestListResult();
                reply.friendRequestListResult.list.AddRange(s.Hero.Requests.Select(x => Friend(x, s.Hero)));
                return reply;
            });
            On(T.FRIEND_RECOMMEND_LIST, T.FRIEND_RECOMMEND_LIST_RESULT, FriendRecommend);
            On(T.FRIEND_REQUEST, T.FRIEND_REQUEST_RESULT, FriendRequest);
            On(T.FRIEND_ACCEPT, T.FRIEND_ACCEPT_RESULT, FriendAccept);
            On(T.FRIEND_DELETE, T.FRIEND_DELETE_RESULT, (s, m) => Unfriend(s.Hero, FindHero(s.Hero.Friends, m.friendDelete.uid1, m.friendDelete.uid2)));
            On(T.FRIEND_REQUEST_DELETE, T.FRIEND_REQUEST_DELETE_RESULT, (s, m) => s.Hero.Requests.Remove(FindHero(s.Hero.Requests, m.friendRequestDelete.uid1, m.friendRequestDelete.uid2)) ? Ok() : Fail(R.RESULT_MISMATCH_NULL));
            On(T.FRIEND_SEND_POINT, T.FRIEND_SEND_POINT_RESULT, FriendPoint);
            On(T.CHAT, 0, Chat);
            On(T.CHANNEL_JOIN, T.CHANNEL_JOIN_RESULT, ChannelJoin, false);
            On(T.CHAT_CHANNEL, 0, ChatChannel, false);
            On(T.CHAT_SERVER_CONNECT, T.CHAT_SERVER_CONNECT_RESULT, (s, m) => Channel(s.Channel), false);
            On(T.MAIL_LIST, T.MAIL_LIST_RESULT, (s, m) => MailList(Mails(s.Hero)));
            On(T.MAIL_READ, T.MAIL_READ_RESULT, MailRead);
            On(T.MAIL_READ_ALL, T.MAIL_READ_ALL_RESULT, MailReadAll);
        }

        /// <summary> time is 0 for a friend online now, else when last seen (ms); point: sent a point today. </summary>
        M.Friend Friend(Hero x, Hero h)
        {
            return new M.Friend
            {
                uid1 = x.Uid1, uid2 = x.Uid2, job = x.Job, lv = x.Level, name = x.Name, id = x.Id, time = Of(x) != null ? 0 : x.LastSeen,
                point = h.PointSent.Contains(x), pvbScore = x.PvbScore, pvpScore = x.PvpScore,
            };
        }

        /// <summary>
        /// An empty name asks for ten others that are no friends and no requests either way; a name,
        /// for every character whose name holds it (UI_Friend drops its own, friends and requests).
        /// </summary>
        M FriendRecommend(Session s, M m)
        {
            Hero h = s.Hero;
            string name = m.friendRecommendList == null ? null : m.friendRecommendList.name;
            IEnumerable<Hero> found = string.IsNullOrEmpty(name)
                ? Heroes.Where(x => x.Account != h.Account && !h.Friends.Contains(x) && !h.Requests.Contains(x) && !x.Requests.Contains(h)).OrderBy(x => Dice.Next()).Take(10)
                : Heroes.Where(x => x.Name.Contains(name));
            M reply = Ok();
            reply.friendRecommendListResult = new M.FriendRecommendListResult();
            foreach (Hero x in found)
                reply.friendRecommendListResult.list.Add(Friend(x, h));
            return reply;
        }

        M FriendRequest(Session s, M m)
        {
            Hero h = s.Hero, x = FindHero(Heroes, m.friendRequest.uid1, m.friendRequest.uid2);
            if (x == null || x.Account == h.Account)
                return Fail(R.RESULT_MISMATCH_NULL);
            if (h.Friends.Contains(x) || x.Requests.Contains(h))
                return Fail(R.RESULT_ALREADY_PROCESSED);
            x.Requests.Add(h);
            return Ok();
        }

        M FriendAccept(Session s, M m)
        {
            Hero h = s.Hero, x = FindHero(h.Requests, m.friendAccept.uid1, m.friendAccept.uid2);
            if (x == null)
                return Fail(R.RESULT_MISMATCH_NULL);
            h.Requests.Remove(x);
            x.Requests.Remove(h);
            h.Friends.Add(x);
            x.Friends.Add(h);
            return Ok();
        }

        static M Unfriend(Hero h, Hero x)
        {
            if (x == null)
                return Fail(R.RESULT_MISMATCH_NULL);
            h.Friends.Remove(x);
            x.Friends.Remove(h);
            return Ok();
        }

        /// <summary> Ten friendship points to a friend, once a day each. </summary>
        M FriendPoint(Session s, M m)
        {
            Hero h = s.Hero, x = FindHero(h.Friends, m.friendSendPoint.uid1, m.friendSendPoint.uid2);
            if (x == null)
                return Fail(R.RESULT_MISMATCH_NULL);
            if (!h.PointSent.Add(x))
                return Fail(R.RESULT_ALREADY_PROCESSED);
            x.Friendship += 10;
            return Ok();
        }

        /// <summary> A line goes to everyone in the sender's channel, the sender too, and is kept for joiners. </summary>
        M Chat(Session s, M m)
        {
            if (m.chat == null || string.IsNullOrEmpty(m.chat.text))
                return null;
            M.Chat line = new M.Chat { name = s.Hero.Name, text = m.chat.text };
            List<M.Chat> kept;
            if (!chats.TryGetValue(s.Channel, out kept))
                chats[s.Channel] = kept = new List<M.Chat>();
            kept.Add(line);
            if (kept.Count > 20)
                kept.RemoveAt(0);
            foreach (Session x in Online.Where(x => x.Channel == s.Channel))
                x.Send(new M { type = T.CHAT, result = R.RESULT_SUCCESS, chat = line });
            return null;
        }

        static M Channel(int number)
        {
            M reply = Ok();
            reply.channelJoinResult = new M.ChannelJoinResult { number = number };
            return reply;
        }

        /// <summary> Pop_Chating's channels are 1 to 100. </summary>
        M ChannelJoin(Session s, M m)
        {
            int number = m.channelJoin == null ? 0 : m.channelJoin.number;
            if (number < 1 || number > 100)
                return Fail(R.RESULT_MISMATCH_VAL);
            s.Channel = number;
            return Channel(number);
        }

        /// <summary> The lines kept in the channel, as CHAT pushes. </summary>
        M ChatChannel(Session s, M m)
        {
            List<M.Chat> kept;
            if (chats.TryGetValue(s.Channel, out kept))
                foreach (M.Chat line in kept)
                    s.Send(new M { type = T.CHAT, result = R.RESULT_SUCCESS, chat = line });
            return null;
        }

        /// <summary> SYSTEM_CHAT to everyone: someone made an S card or S gear. </summary>
        internal void Announce(Hero h, int itemId)
        {
            foreach (Session x in Online)
                x.Send(new M { type = T.SYSTEM_CHAT, result = R.RESULT_SUCCESS, systemChat = new M.SystemChat { name = h.Name, type = 10001, itemID = itemId } });
        }

        /// <summary> NOTICE_CHAT to everyone online, shown repeat times in the top bar. </summary>
        public void Notice(string text, int repeat)
        {
            lock (Sync)
                foreach (Session x in Online)
                    x.Send(new M { type = T.NOTICE_CHAT, result = R.RESULT_SUCCESS, noticeChat = new M.NoticeChat { text = text, repeat = repeat } });
        }

        /// <summary> PUBLIC_CHAT to everyone online: GlobalController's banner. </summary>
        public void PublicNotice(string text)
        {
            lock (Sync)
                foreach (Session x in Online)
                    x.Send(new M { type = T.PUBLIC_CHAT, result = R.RESULT_SUCCESS, publicChat = new M.PublicChat { text = text } });
        }

        /// <summary> The operator's mail: a RewardPostData post to the character of that name, lasting the days given. </summary>
        public void Mail(string name, int postId, double days = 7)
        {
            lock (Sync)
                foreach (Hero h in Heroes.Where(x => x.Name == name).ToList())
                    SendMail(h, postId, Post(postId), days);
        }

        static List<Mail> Mails(Hero h)
        {
            h.Mails.RemoveAll(x => x.Ends <= DateTime.UtcNow);
            return h.Mails;
        }

        M MailRead(Session s, M m)
        {
            Hero h = s.Hero;
            Mail mail = Mails(h).Find(x => x.Uid == m.mailRead.uid);
            if (mail == null)
                return Fail(R.RESULT_MISMATCH_NULL);
            h.Mails.Remove(mail);
            Grant(h, mail.Content);
            M reply = Ok();
            reply.mailReadResult = new M.MailReadResult();
            reply.mailReadResult.mailContent.AddRange(mail.Content);
            return reply;
        }

        /// <summary>
        /// Pop_PostPopup: every mail of nothing but points is taken, summed by slot (gold, soul, gems,
        /// stamina, raid points, friendship, revival and clear tickets); the rest stays.
        /// </summary>
        M MailReadAll(Session s, M m)
        {
            Hero h = s.Hero;
            int[] slots = { ItemData.id_Gold, ItemData.id_Soul, ItemData.id_Gem, ItemData.id_StaminaPoint, ItemData.id_RadePoint, ItemData.id_FrendShipPoint, ItemData.id_TicketRevival, ItemData.id_TicketClear };
            int[] points = new int[slots.Length];
            foreach (Mail mail in Mails(h).Where(x => x.Content.All(c => Array.IndexOf(slots, c.id) >= 0)).ToList())
            {
                foreach (M.CommenContent c in mail.Content)
                {
                    points[Array.IndexOf(slots, c.id)] += c.value;
                    if (c.id == ItemData.id_RadePoint)
                        h.RaidTicket += c.value;
                    else
                        Grant(h, c);
                }
                h.Mails.Remove(mail);
            }
            M reply = Ok();
            reply.mailReadAllResult = new M.MailReadAllResult();
            reply.mailReadAllResult.point.AddRange(points);
            foreach (Mail mail in h.Mails)
                reply.mailReadAllResult.mail.Add(ToMail(mail));
            return reply;
        }
    }
}
