using FenneVo;
using GameServer;
using UnityEngine;
using static CardsTests;

[Collection("engine")]
public class PvpTests
{
    [Fact]
    public void Debug()
    {
        using GameSession s = new GameSession();
        s.Server.BotWait = 0.5;
        Hero h = Lobby(s, x => x.Exp = CharacterData.levelupExp[4]);
        s.Run("press UI_Lobby.OnButtonUp 0");
        s.Run("press UI_WorldMap.OnUIBtnUp 22");
        s.Run("click PvpStart");
        Assert.True(s.WaitUntil(() => GameSession.Find<OtherPlayerController>() != null), s.Screen);
        var log = new System.Text.StringBuilder();
        for (int i = 0; i < 40; i++)
        {
            s.Wait(0.1);
            CharacterMovement me = CharacterMovement.Gamer;
            CharacterMovement other = GameObject.FindWithTag("PlayerOther").GetComponent<CharacterMovement>();
            log.AppendLine($"{i}: me {me.MyTransform.position} hp {me.Hp} anim {me.CurrentAnim} ban {me.IsControlBan()} | other {other.MyTransform.position} hp {other.Hp} anim {other.CurrentAnim} ban {other.IsControlBan()} remote {other.RemoteDirMove} att {other.RemoteAttack} range {me.GetSkillSqrRange(E_Action_Index.ATTACK_1)} look {other.IsLookAt(me.MyTransform.position.x)} t {Time.time}");
        }
        File.WriteAllText("/tmp/pvp/debug.txt", log.ToString() + Player.Commands.TakeErrors());
    }
}
