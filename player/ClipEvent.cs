// The host's part of Unity for this game: an animation clip's event, as the scene's or prefab's animator holds it.
// When the trigger is set on the Animator beside it (`Name=N`: when its integer Name comes to N; with no trigger:
// when the object is enabled), the clip plays
// for one second, as the Animator stand-in times every state, and onEnd then calls what the clip's event calls.
// With a State, the clip is that state's: onEnd is called when the Animator has played it to its end.
// Unscaled: the clip runs on unscaled time, as an Animator in the Unscaled Time update mode does (on while timeScale is 0).
using UnityEngine;
using UnityEngine.Events;

namespace Player
{
    public class ClipEvent : MonoBehaviour
    {
        public string Trigger = "";
        public string State = "";
        public bool Unscaled;
        public UnityEvent onEnd = new UnityEvent();
        float end = -1f;
        bool ended;

        float Now => Unscaled ? Time.unscaledTime : Time.time;

        void OnEnable()
        {
            if (Trigger.Length == 0 && State.Length == 0)
                end = Now + 1f;
        }

        void Update()
        {
            if (State.Length > 0)
            {
                AnimatorStateInfo info = GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
                bool done = info.fullPathHash == Animator.StringToHash("Base Layer." + State) && info.normalizedTime >= 1f;
                if (done && !ended)
                    onEnd.Invoke();
                ended = done;
            }
            if (Trigger.Contains("="))
            {
                string[] p = Trigger.Split('=');
                bool now = GetComponent<Animator>().GetInteger(p[0]) == int.Parse(p[1]);
                if (now && !ended)
                    end = Now + 1f;
                ended = now;
            }
            else if (Trigger.Length > 0)
            {
                Animator animator = GetComponent<Animator>();
                int hash = Animator.StringToHash(Trigger);
                if (animator.GetBool(hash))
                {
                    animator.SetBool(hash, false);
                    end = Now + 1f;
                }
            }
            if (end >= 0f && Now >= end)
            {
                end = -1f;
                onEnd.Invoke();
            }
        }
    }
}
