// Stand-in for Unity's asset types: TextAsset, Sprite, Texture, Texture2D, Font, AudioClip, Material, Shader and
// AssetBundle. There is no art here: the art types are blank placeholders.
using System;
using System.Linq;
using System.Text;
using UnityHost;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;

        internal TextAsset(string name, byte[] data)
        {
            objName = name;
            this.data = data;
        }

        public byte[] bytes => data;

        public string text
        {
            get
            {
                string s = Encoding.UTF8.GetString(data);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }
    }

    public class Texture : Object
    {
        internal int w = 100;
        internal int h = 100;

        internal Texture()
        {
        }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            w = width;
            h = height;
        }

        internal Texture2D()
        {
        }

        public void Apply()
        {
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
        }
    }

    public class Sprite : Object
    {
        internal Texture2D texture;
        Rect area = new Rect(0f, 0f, 100f, 100f);
        Vector2 pivotN = new Vector2(0.5f, 0.5f);

        internal Sprite()
        {
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, area = rect, pivotN = pivot, objName = texture != null ? texture.name : "" };

        public Rect rect => area;

        // In world units at 100 pixels a unit, centred as the pivot says.
        public Bounds bounds => new Bounds(new Vector3((0.5f - pivotN.x) * area.width / 100f, (0.5f - pivotN.y) * area.height / 100f, 0f),
            new Vector3(area.width / 100f, area.height / 100f, 0.2f));
    }

    public class Font : Object
    {
        internal Font()
        {
        }
    }

    public class AudioClip : Object
    {
        internal AudioClip()
        {
        }
    }

    public class Shader : Object
    {
        internal Shader()
        {
        }

        public static Shader Find(string name) => new Shader { objName = name };
    }

    public class Material : Object
    {
        Shader shaderRef;

        internal Material()
        {
        }

        public Shader shader
        {
            get => shaderRef ?? (shaderRef = new Shader { objName = "Sprites/Default" });
            set => shaderRef = value;
        }

        public void SetFloat(string name, float value)
        {
        }
    }

    // No bundle is ever made here: a bundle answers from Resources as the build without bundles would.
    public sealed class AssetBundle : Object
    {
        AssetBundle()
        {
        }

        public static AssetBundle LoadFromMemory(byte[] binary) => new AssetBundle();

        public Object mainAsset => null;

        // An asset by its name: the prefab of that name anywhere under Resources (the folder its bundle is made of).
        public Object LoadAsset(string name, Type type)
        {
            string file = System.IO.Directory.EnumerateFiles(Engine.ResourcesRoot, name + ".prefab", System.IO.SearchOption.AllDirectories).FirstOrDefault();
            return Resources.LoadOf(file == null ? name : System.IO.Path.GetRelativePath(Engine.ResourcesRoot, file)[..^7].Replace('\\', '/'), type);
        }

        public AssetBundleRequest LoadAssetAsync(string name, Type type) => new AssetBundleRequest(LoadAsset(name, type));

        public Object[] LoadAllAssets(Type type) => Array.Empty<Object>();

        public void Unload(bool unloadAllLoadedObjects) => destroyed = true;
    }
}
