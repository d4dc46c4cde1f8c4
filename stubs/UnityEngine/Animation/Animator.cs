// Stand-in for Unity's Animator: holds its controller, parameters and current state; no clips, no transitions.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorUpdateMode
    {
        Normal,
        AnimatePhysics,
        UnscaledTime
    }

    // A blank controller asset; Resources hands out placeholders of it.
    public class RuntimeAnimatorController : Object
    {
        public RuntimeAnimatorController()
        {
        }
    }

    public struct AnimatorStateInfo
    {
        internal int hash;
        internal float time;
        internal float len;

        public int fullPathHash { get { return hash; } }
        public float normalizedTime { get { return time; } }
        public float length { get { return len; } }
    }

    public class Animator : Behaviour
    {
        // Clip lengths are unknown here: every state lasts one second.
        const float StateLength = 1f;

        Dictionary<int, float> values = new Dictionary<int, float>();
        int stateHash;
        float stateStart;

        // The scripts' animators all come from prefab or scene content, which holds their controller: a blank one here.
        public RuntimeAnimatorController runtimeAnimatorController { get; set; } = new RuntimeAnimatorController();
        public float speed { get; set; } = 1f;
        public AnimatorUpdateMode updateMode { get; set; }

        // Unity hashes names with CRC-32.
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return (int)~crc;
        }

        float Now { get { return updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledTime : Time.time; } }

        float Get(int id)
        {
            float v;
            values.TryGetValue(id, out v);
            return v;
        }

        public bool GetBool(int id) { return Get(id) != 0f; }
        public float GetFloat(int id) { return Get(id); }
        public int GetInteger(int id) { return (int)Get(id); }
        public int GetInteger(string name) { return GetInteger(StringToHash(name)); }

        public void SetBool(int id, bool value) { values[id] = value ? 1f : 0f; }
        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
        public void SetFloat(int id, float value) { values[id] = value; }
        public void SetInteger(int id, int value) { values[id] = value; }
        public void SetInteger(string name, int value) { SetInteger(StringToHash(name), value); }
        public void SetTrigger(int id) { values[id] = 1f; }
        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }

        // The hash is kept as given: the callers compare it with the hash they played.
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (float.IsNegativeInfinity(normalizedTime))
            {
                if (stateNameHash == stateHash)
                    return;
                normalizedTime = 0f;
            }
            stateHash = stateNameHash;
            stateStart = Now - normalizedTime * StateLength / (speed == 0f ? 1f : speed);
        }

        // A bare state name sits on the base layer: "X" is reported as "Base Layer.X".
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            Play(StringToHash(stateName.Contains(".") ? stateName : "Base Layer." + stateName), layer, normalizedTime);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimatorStateInfo info = new AnimatorStateInfo();
            info.hash = stateHash;
            info.len = StateLength;
            info.time = (Now - stateStart) * speed / StateLength;
            return info;
        }
    }
}
