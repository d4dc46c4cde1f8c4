// Stand-in for Unity's PlayerPrefs and JsonUtility. The preferences live in PlayerPrefs.json under
// Application.persistentDataPath; Save() writes them.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityHost;

namespace UnityEngine
{
    public class PlayerPrefs
    {
        // key -> [kind, value]; kind is "i", "f" or "s".
        static Dictionary<string, string[]> prefs;

        static string FilePath => Path.Combine(Engine.PersistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, string[]> Prefs
        {
            get
            {
                if (prefs == null)
                    Reload();
                return prefs;
            }
        }

        internal static void Reload()
        {
            prefs = File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath))
                : new Dictionary<string, string[]>();
        }

        static string Get(string key, string kind) =>
            Prefs.TryGetValue(key, out string[] v) && v[0] == kind ? v[1] : null;

        public static int GetInt(string key) => int.TryParse(Get(key, "i"), out int v) ? v : 0;

        public static float GetFloat(string key) =>
            float.TryParse(Get(key, "f"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float v) ? v : 0f;

        public static string GetString(string key) => Get(key, "s") ?? "";

        public static void SetInt(string key, int value) => Prefs[key] = new[] { "i", value.ToString(System.Globalization.CultureInfo.InvariantCulture) };

        public static void SetFloat(string key, float value) => Prefs[key] = new[] { "f", value.ToString("R", System.Globalization.CultureInfo.InvariantCulture) };

        public static void SetString(string key, string value) => Prefs[key] = new[] { "s", value };

        public static void DeleteKey(string key) => Prefs.Remove(key);

        /// <summary>
        /// Only this call writes the file in this stub, unlike Unity, which also writes PlayerPrefs
        /// to disk when the application quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Engine.PersistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// System.Text.Json with IncludeFields writes public fields and public properties, but not
        /// private [SerializeField] fields, whereas Unity's JsonUtility writes public and
        /// [SerializeField] fields and no properties.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }
}
