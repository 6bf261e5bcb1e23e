// Stand-in for UnityEngine (Unity engine): Texture, Texture2D, RenderTexture, Sprite and Font. Sizes and settings only,
// no pixels.
namespace UnityEngine
{
    public enum FilterMode { Point = 0, Bilinear = 1 }

    public class Texture : Object
    {
        protected Texture() { }
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>Accepted and forgotten: the stand-in keeps no pixels.</summary>
        public void SetPixel(int x, int y, Color color) { }
        /// <summary>Nothing to upload: the stand-in has no GPU.</summary>
        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public sealed class Sprite : Object
    {
        private Sprite() { }

        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite
            {
                texture = texture,
                name = texture != null ? texture.name : ""
            };
        }
    }

    public sealed class Font : Object
    {
        /// <summary>Host: a font of that name, with a font material and atlas texture.</summary>
        public Font(string name)
        {
            this.name = name;
            material = new Material(Shader.Find("UI/Font")) { name = name + " Material" };
            material.mainTexture = new Texture2D(256, 256) { name = name + " Texture" };
        }

        public Material material { get; set; }
    }
}
