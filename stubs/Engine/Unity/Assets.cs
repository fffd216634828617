// Stand-in for UnityEngine (the engine host): assets as data: Texture, Texture2D, Sprite, TextAsset, Font, Material.
using System.Text;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        byte[] m_image;

        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        // Keeps the encoded image; a PNG's size is read from its header.
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length == 0) return false;
            m_image = data;
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
            {
                width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            }
            return true;
        }

        // Nothing is drawn here: the encoded image is the one loaded (empty for a blank texture).
        public byte[] EncodeToPNG() => m_image ?? new byte[0];
        public byte[] EncodeToJPG() => m_image ?? new byte[0];
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture != null ? texture.name : "" };

        // A blank 100x100 sprite standing for an image that is not shipped.
        internal static Sprite Placeholder(string name) =>
            new Sprite { name = name, texture = new Texture2D(100, 100) { name = name }, rect = new Rect(0, 0, 100, 100), pivot = new Vector2(50, 50) };
    }

    public sealed class TextAsset : Object
    {
        readonly byte[] m_bytes;
        public TextAsset(string text) { m_bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { m_bytes = bytes; }
        TextAsset() { m_bytes = new byte[0]; }

        public byte[] bytes => (byte[])m_bytes.Clone();
        // UTF-8, without a byte-order mark
        public string text => new UTF8Encoding(false).GetString(m_bytes).TrimStart('\uFEFF');
        public override string ToString() => text;
    }

    public sealed class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
    }

    public sealed class Material : Object
    {
        public Material(Material source) { mainTexture = source.mainTexture; color = source.color; name = source.name; }
        internal Material(string name) { this.name = name; }
        Material() { }

        public Texture mainTexture { get; set; }
        public Color color { get; set; } = Color.white;
    }
}
