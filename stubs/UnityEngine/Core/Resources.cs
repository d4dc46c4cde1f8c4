// Stand-in for Unity's Resources: text assets from the Resources folder (UnityHost.Engine.ResourcesRoot),
// prefabs (see Host/Prefabs.cs) and blank placeholders for the art that is not in the tree.
using System;
using System.Collections.Generic;
using System.IO;
using UnityHost;

namespace UnityEngine
{
    public sealed class Resources
    {
        static readonly Dictionary<(string, Type), Object> placeholders = new Dictionary<(string, Type), Object>();
        static readonly string[] textExtensions = { ".bytes", ".txt", ".xml", ".json", ".csv" };

        internal static void Clear() => placeholders.Clear();

        public static Object Load(string path) => LoadOf(path, typeof(Object));

        public static T Load<T>(string path) where T : Object => LoadOf(path, typeof(T)) as T;

        public static T[] LoadAll<T>(string path) where T : Object
        {
            if (typeof(T) != typeof(Sprite))
            {
                T one = Load<T>(path);
                return one == null ? new T[0] : new[] { one };
            }
            // A sprite sheet: callers index it by number, so it has plenty of blank sprites, or the count that
            // the file <path>.sheet gives (callers that need an exact count).
            string name = Path.GetFileName(path), file = Path.Combine(Engine.ResourcesRoot, path + ".sheet");
            T[] sheet = new T[File.Exists(file) ? int.Parse(File.ReadAllText(file).Trim()) : 100];
            for (int i = 0; i < sheet.Length; i++)
                sheet[i] = (T)Placeholder(path + "_" + i, name + "_" + i, typeof(Sprite));
            return sheet;
        }

        /// <summary>
        /// Nothing is unloaded in this stub, unlike Unity, which frees assets that are no longer
        /// referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation(true);

        static string TextFile(string path)
        {
            foreach (string ext in textExtensions)
            {
                string file = Path.Combine(Engine.ResourcesRoot, path + ext);
                if (File.Exists(file))
                    return file;
            }
            return null;
        }

        internal static Object LoadOf(string path, Type type)
        {
            if (path == null)
                return null;
            if (type == typeof(TextAsset) || (type == typeof(Object) && TextFile(path) != null))
            {
                string file = TextFile(path);
                return file == null ? null : new TextAsset(Path.GetFileName(path), File.ReadAllBytes(file));
            }
            if (type == typeof(Object) || type == typeof(GameObject))
                return Prefabs.Load(path);
            if (typeof(Component).IsAssignableFrom(type))
                return Prefabs.Load(path).FindOrAdd(type);
            // These types give a blank object for any path, even one with no file, where Unity
            // returns null for an asset it cannot find.
            if (type == typeof(Sprite) || type == typeof(Texture) || type == typeof(Texture2D) || type == typeof(Font) || type == typeof(AudioClip)
                || type == typeof(Material) || type == typeof(Shader) || (typeof(Object).IsAssignableFrom(type) && type.Name == "RuntimeAnimatorController"))
                return Placeholder(path, Path.GetFileName(path), type);
            return null;
        }

        static Object Placeholder(string key, string name, Type type)
        {
            if (placeholders.TryGetValue((key, type), out Object o))
                return o;
            o = (Object)Activator.CreateInstance(type == typeof(Texture) ? typeof(Texture2D) : type, true);
            o.objName = name;
            if (o is Sprite s)
                s.texture = new Texture2D { objName = name };
            placeholders[(key, type)] = o;
            return o;
        }
    }
}
