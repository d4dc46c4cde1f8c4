// Stand-in for Unity's Mathf, Random, LayerMask and AnimationCurve.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180.0);
        public const float Rad2Deg = (float)(180.0 / Math.PI);

        public static float Abs(float f) => Math.Abs(f);
        public static int Abs(int value) => Math.Abs(value);
        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
        /// <summary>
        /// Internal in this stub, unlike Unity's public Mathf.Clamp01.
        /// </summary>
        internal static float Clamp01(float value) => Clamp(value, 0f, 1f);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static float Max(float a, float b) => a > b ? a : b;
        public static float Min(float a, float b) => a < b ? a : b;
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
        public static float Round(float f) => (float)Math.Round(f, MidpointRounding.ToEven);
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
    }

    public sealed class Random
    {
        static readonly System.Random rng = new System.Random();

        // max excluded for ints, included for floats, as in Unity.
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    /// <summary>
    /// This stub has only the static lookups, with no value property and no conversion to or from
    /// int, unlike Unity's LayerMask.
    /// </summary>
    public struct LayerMask
    {
        // The game's layers: Unity's built-in ones and the numbers of FenneVo.E_Layer_Index; "PlayerAttack" is
        // E_Layer_Index.Playerattack; "UI Effect" has no entry there and gets a free number.
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
            { "Ground", 8 }, { "MGround", 9 }, { "FallingRock", 10 }, { "UI Effect", 11 }, { "AllyPlayerAttack", 14 },
            { "Player", 15 }, { "PlayerBody", 16 }, { "PlayerAttack", 17 }, { "Playerattack", 17 }, { "PlayerHit", 18 },
            { "OtherPlayerAttack", 19 }, { "Monster", 20 }, { "MonsterBody", 21 }, { "MonsterAttack", 22 },
            { "MonsterHit", 23 }, { "OtherPlayerBody", 24 }, { "MonsterWall", 25 }, { "CharacterWall", 26 }
        };

        public static int NameToLayer(string layerName) => layerName != null && layers.TryGetValue(layerName, out int n) ? n : -1;

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string name in layerNames)
            {
                int n = NameToLayer(name);
                if (n >= 0)
                    mask |= 1 << n;
            }
            return mask;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        float t0, v0, t1, v1;

        AnimationCurve(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            t0 = timeStart;
            v0 = valueStart;
            t1 = timeEnd;
            v1 = valueEnd;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
            new AnimationCurve(timeStart, valueStart, timeEnd, valueEnd);

        public float Evaluate(float time)
        {
            if (t1 == t0 || time <= t0)
                return v0;
            if (time >= t1)
                return v1;
            return v0 + (v1 - v0) * (time - t0) / (t1 - t0);
        }
    }
}
