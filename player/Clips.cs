// The host's part of Unity for this game: the animator controllers of the characters and monsters, as their
// controller assets hold them (no clip art): the states the scripts test for, the moves between them on the
// parameters the scripts set, and the clip events that call the scripts. The Animator stand-in times every state
// at one second (at speed 1); an event fires at 0.3 of its clip (a monster's hit and a boss's later events at 0.5, its
// WakeAttack at 0.9), and a clip that ends goes on to Idle.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    public class Clips : MonoBehaviour
    {
        SoaObject body;
        int state;
        float time;
        int standByFrom;

        void Awake()
        {
            body = GetComponent<SoaObject>();
            if (HashIDs.Idle == 0)   // the states' hashes: GlobalController sets them, and a scene without one (Mini) has 0s
                HashIDs.Setting();
        }

        // The attack states and the attack (haveSkill) index each one's clip event creates.
        static Dictionary<int, int> Attacks => new Dictionary<int, int>
        {
            { HashIDs.Attack1, 0 }, { HashIDs.Attack2, 1 }, { HashIDs.Attack3, 2 }, { HashIDs.Attack4, 3 },
            { HashIDs.Attack5, 4 }, { HashIDs.Attack6, 5 }, { HashIDs.JumpAttack, 6 },
        };

        void Update()
        {
            Animator animator = body.animator[0];
            AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
            float last = info.fullPathHash == state ? time : -1f;
            state = info.fullPathHash;
            time = info.normalizedTime;
            if (body is CharacterMovement character)
                Character(character, animator, last);
            else if (body is MonsterMovement monster)
            {
                Monster(monster, last);
                Boss(last);
            }
        }

        bool At(float last, float t) => last < t && time >= t;

        void Play(int hash)
        {
            foreach (Animator a in body.animator)
                if (a.runtimeAnimatorController)
                    a.Play(hash, 0, 0f);
        }

        void Character(CharacterMovement c, Animator a, float last)
        {
            bool attack = a.GetBool(HashIDs.bAttackBtn), avoid = a.GetBool(HashIDs.bAvoidBtn), jump = a.GetBool(HashIDs.bFristJump);
            bool end = time >= 1f;
            int index;
            if (last < 0f && Attacks.TryGetValue(state, out index))
            {
                c.SetSkillIndex(index);   // the clip's curve on SkillIndex
                if (state != HashIDs.JumpAttack)
                    c.SettingNotMove();
            }
            if (Attacks.TryGetValue(state, out index) && At(last, 0.3f))
                c.StartCoroutine("CreateAttack", index);
            for (int i = 0; i < 4; i++)
                if (state == HashIDs.Skill[i] && At(last, 0.3f))
                    c.StartCoroutine(c.CreateSkill(i < 3 ? (int)FenneVo.E_Action_Index.SKILL_1 + i : (int)FenneVo.E_Action_Index.FINAL_STRIKE));
            if (state == HashIDs.CounterAttack && At(last, 0.3f))
                c.StartCoroutine(c.CreateSkill((int)FenneVo.E_Action_Index.COUNTER_ATTACK));

            if (state == HashIDs.Idle || state == HashIDs.StandBy)
            {
                if (attack && jump)
                    Play(HashIDs.JumpAttack);
                else if (attack)
                    Play(state == HashIDs.Idle ? HashIDs.Attack1 : standByFrom == 1 ? HashIDs.Attack4 : HashIDs.Attack6);
                else if (avoid)
                    Play(HashIDs.Avoid_1);
                else if (state == HashIDs.StandBy && end)
                    Play(HashIDs.Idle);
            }
            else if (state == HashIDs.Avoid_1)
            {
                if (!avoid)
                    Play(HashIDs.Idle);
            }
            else if (end && (state == HashIDs.Attack1 || state == HashIDs.Attack2))
            {
                standByFrom = state == HashIDs.Attack1 ? 1 : 2;
                Play(attack ? (state == HashIDs.Attack1 ? HashIDs.Attack2 : HashIDs.Attack3) : HashIDs.StandBy);
            }
            else if (end && state == HashIDs.Attack4)
                Play(attack ? HashIDs.Attack5 : HashIDs.Idle);
            else if (end && state == HashIDs.Skill[3])
            {
                c.StartCoroutine("CameraCullingOut");   // the final strike's last event gives time back
                Play(HashIDs.Idle);
            }
            else if (end)
                Ended();
        }

        void Monster(MonsterMovement m, float last)
        {
            if (last < 0f && Attacks.ContainsKey(state))
                m.SettingNotMove();
            if (Attacks.ContainsKey(state) && At(last, 0.5f))
                m.CreateSkill();
            if (time >= 1f)
                Ended();
        }

        // The bosses' clip events (AI_Chimera, AI_RockHound, AI_DraKan, AI_Blok, AI_Blon; no other monster has these
        // methods): an attack's CameraEffect with its hit, Attack1_Sub and Attack4_Sub, Attack4SubRoutine and CameraShake
        // after Attack1's and Attack4's; DownEffect as a knock-down starts, WakeEffect as it stands up and WakeAttack when it
        // has stood; DeathEffect as it dies; StopEffect as it comes to Idle.
        void Boss(float last)
        {
            if (Attacks.ContainsKey(state) && At(last, 0.5f))
                Send("CameraEffect");
            if (state == HashIDs.Attack1 && At(last, 0.5f))
                Send("Attack1_Sub");
            if (state == HashIDs.Attack4 && At(last, 0.5f))
            {
                Send("Attack4_Sub");
                Send("Attack4SubRoutine");
                Send("CameraShake");
            }
            if (last < 0f)
            {
                if (state == HashIDs.KnockDown)
                    Send("DownEffect");
                else if (state == HashIDs.Stand)
                    Send("WakeEffect");
                else if (state == HashIDs.Death)
                    Send("DeathEffect");
                else if (state == HashIDs.Idle)
                    Send("StopEffect");
            }
            if (state == HashIDs.Stand && At(last, 0.9f))
                Send("WakeAttack");
        }

        void Send(string message) => SendMessage(message, SendMessageOptions.DontRequireReceiver);

        // A clip that ends: Death stays, a knock-down stands up, the rest go back to Idle.
        void Ended()
        {
            if (state == HashIDs.KnockDown)
                Play(HashIDs.Stand);
            else if (state != HashIDs.Death && state != HashIDs.Idle && state != HashIDs.LobbyStop && state != 0)
                Play(HashIDs.Idle);
        }
    }
}
