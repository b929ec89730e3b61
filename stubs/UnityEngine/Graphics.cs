// Stand-in for Unity's textures and drawing: Texture, Texture2D, RenderTexture, Material, Shader, Renderer,
// MeshRenderer, Graphics.DrawTexture and GL. Textures hold their pixels for real (row 0 at the bottom, as in
// Unity); drawing is done pixel by pixel into RenderTexture.active. Shaders are engine assets and are not
// rebuilt: here a shader is a name, and a material draws its texture tinted by its colour, blended by alpha,
// except under a shader whose name says "Cover", which covers what is under it. PNG files (8-bit, not
// interlaced) are encoded and decoded here, with System.IO.Compression's zlib.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0
    }

    public class Texture : Object
    {
        internal int mWidth;
        internal int mHeight;
        // what drawing sees: for a Texture2D the pixels last uploaded by Apply
        internal Color[] mDrawn;

        public int width { get { return mWidth; } }
        public int height { get { return mHeight; } }

        // nearest pixel at (u, v), clamped to the edges
        internal Color Sample(float u, float v)
        {
            Color[] pixels = DrawnPixels();
            // Drawing always takes the nearest pixel, where Unity filters bilinearly by default:
            // at u = 0.5 on a 4-pixel-wide texture, x is 2.
            int x = Mathf.Clamp((int)(u * mWidth), 0, mWidth - 1);
            int y = Mathf.Clamp((int)(v * mHeight), 0, mHeight - 1);
            return pixels[y * mWidth + x];
        }

        internal virtual Color[] DrawnPixels() { return mDrawn; }
    }

    public class Texture2D : Texture
    {
        // what GetPixel/SetPixel see; Apply uploads it for drawing
        private Color[] mData;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        // the pixels are kept as colours, whatever the format; there are no mipmaps
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            Resize(width, height);
        }

        private void Resize(int w, int h)
        {
            mWidth = w;
            mHeight = h;
            mData = new Color[w * h];
            mDrawn = new Color[w * h];
        }

        public Color GetPixel(int x, int y)
        {
            return mData[Mathf.Clamp(y, 0, mHeight - 1) * mWidth + Mathf.Clamp(x, 0, mWidth - 1)];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && x < mWidth && y >= 0 && y < mHeight) mData[y * mWidth + x] = color;
        }

        public Color[] GetPixels() { return (Color[])mData.Clone(); }

        public void SetPixels(Color[] colors)
        {
            if (colors.Length != mData.Length) throw new ArgumentException("Array size must be at least width*height");
            Array.Copy(colors, mData, mData.Length);
        }

        public void Apply() { Array.Copy(mData, mDrawn, mData.Length); }

        // copies a rect of RenderTexture.active (from its bottom-left) to (destX, destY)
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture from = RenderTexture.active;
            if (from == null)
            {
                Debug.LogError("ReadPixels: there is no screen here, only RenderTexture.active can be read");
                return;
            }
            Color[] pixels = from.DrawnPixels();
            for (int j = 0; j < (int)source.height; j++)
            {
                for (int i = 0; i < (int)source.width; i++)
                {
                    int sx = (int)source.x + i, sy = (int)source.y + j;
                    if (sx < 0 || sy < 0 || sx >= from.width || sy >= from.height) continue;
                    SetPixel(destX + i, destY + j, pixels[sy * from.width + sx]);
                }
            }
        }

        public byte[] EncodeToPNG() { return Png.Encode(mData, mWidth, mHeight); }

        // takes the size and pixels of a PNG and uploads them; false when the data is not a PNG read here
        public bool LoadImage(byte[] data)
        {
            int w, h;
            // Only PNG is decoded here, so JPG data, which Unity's LoadImage also reads, gives
            // false.
            Color[] pixels = Png.Decode(data, out w, out h);
            if (pixels == null) return false;
            Resize(w, h);
            SetPixels(pixels);
            Apply();
            return true;
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }

        // colour only: no depth buffer is kept, and the pixels are colours whatever the format
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            mWidth = width;
            mHeight = height;
        }

        public bool Create()
        {
            if (mDrawn == null) mDrawn = new Color[mWidth * mHeight];
            return true;
        }

        public void Release() { mDrawn = null; }

        // a released texture is made again when used, as Unity does
        internal override Color[] DrawnPixels()
        {
            Create();
            return mDrawn;
        }
    }

    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> sShaders = new Dictionary<string, Shader>();

        private Shader(string name) { this.name = name; }

        internal bool Covers { get { return name.Contains("Cover"); } }

        /// <summary>
        /// Find never gives null here: any name makes a shader on first use, and later calls with
        /// that name get the same one, where Unity's Find returns null for a shader it does not
        /// have.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader shader;
            if (!sShaders.TryGetValue(name, out shader))
            {
                shader = new Shader(name);
                sShaders[name] = shader;
            }
            return shader;
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Texture> mTextures = new Dictionary<string, Texture>();
        private readonly Dictionary<string, float> mFloats = new Dictionary<string, float>();
        private readonly Dictionary<string, Color> mColors = new Dictionary<string, Color>();

        public Material(Shader shader)
        {
            if (shader == null) throw new ArgumentNullException("shader");
            this.shader = shader;
            name = shader.name;
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            renderQueue = source.renderQueue;
            foreach (KeyValuePair<string, Texture> p in source.mTextures) mTextures[p.Key] = p.Value;
            foreach (KeyValuePair<string, float> p in source.mFloats) mFloats[p.Key] = p.Value;
            foreach (KeyValuePair<string, Color> p in source.mColors) mColors[p.Key] = p.Value;
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public void SetTexture(string name, Texture value) { mTextures[name] = value; }

        public Texture GetTexture(string name)
        {
            Texture value;
            return mTextures.TryGetValue(name, out value) ? value : null;
        }

        public void SetFloat(string name, float value) { mFloats[name] = value; }

        public float GetFloat(string name)
        {
            float value;
            return mFloats.TryGetValue(name, out value) ? value : 0f;
        }

        public void SetColor(string name, Color value) { mColors[name] = value; }

        // the colour a shader starts with is white
        public Color GetColor(string name)
        {
            Color value;
            return mColors.TryGetValue(name, out value) ? value : Color.white;
        }
    }

    public class Renderer : Component
    {
        [SerializeField] private Material mSharedMaterial;
        private bool mOwnMaterial;

        public Material sharedMaterial
        {
            get { return mSharedMaterial; }
            set
            {
                mSharedMaterial = value;
                mOwnMaterial = false;
            }
        }

        // as in Unity, the first use makes this renderer its own copy of the shared material
        public Material material
        {
            get
            {
                if (!mOwnMaterial && mSharedMaterial != null)
                {
                    mSharedMaterial = new Material(mSharedMaterial) { name = mSharedMaterial.name + " (Instance)" };
                    mOwnMaterial = true;
                }
                return mSharedMaterial;
            }
            set
            {
                mSharedMaterial = value;
                mOwnMaterial = true;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public static class GL
    {
        // the pixel matrix as (left, right, bottom, top); null draws in GUI pixels (0, width, height, 0)
        internal static Vector4? sPixelMatrix;
        private static readonly Stack<Vector4?> sStack = new Stack<Vector4?>();

        /// <summary>
        /// Only the pixel matrix set by LoadPixelMatrix is saved and restored; Unity's stack holds
        /// the model-view and projection matrices.
        /// </summary>
        public static void PushMatrix() { sStack.Push(sPixelMatrix); }

        public static void PopMatrix()
        {
            if (sStack.Count == 0)
            {
                Debug.LogError("GL.PopMatrix: matrix stack empty");
                return;
            }
            sPixelMatrix = sStack.Pop();
        }

        public static void LoadPixelMatrix(float left, float right, float bottom, float top)
        {
            sPixelMatrix = new Vector4(left, right, bottom, top);
        }

        /// <summary>
        /// clearDepth is ignored, as no depth is kept, and with no RenderTexture.active nothing is
        /// cleared, where Unity clears the screen.
        /// </summary>
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor)
        {
            RenderTexture target = RenderTexture.active;
            if (clearColor && target != null)
            {
                Color[] pixels = target.DrawnPixels();
                for (int i = 0; i < pixels.Length; i++) pixels[i] = backgroundColor;
            }
        }
    }

    public static class Graphics
    {
        // draws the texture (a missing one draws as white) into RenderTexture.active over the rect given in the
        // GL pixel matrix; the rect's yMin edge shows the texture's top, as Unity's GUI-like drawing does
        public static void DrawTexture(Rect screenRect, Texture texture, Material mat)
        {
            // with no active target Unity draws on the screen, which is not kept here
            RenderTexture target = RenderTexture.active;
            if (target == null || screenRect.width <= 0f || screenRect.height <= 0f) return;
            int w = target.width, h = target.height;
            Vector4 m = GL.sPixelMatrix ?? new Vector4(0f, w, h, 0f);
            Color[] pixels = target.DrawnPixels();
            Color tint = mat != null ? mat.color : Color.white;
            bool covers = mat != null && mat.shader != null && mat.shader.Covers;

            // the target pixels that the rect can touch
            float ax = (screenRect.xMin - m.x) / (m.y - m.x) * w, bx = (screenRect.xMax - m.x) / (m.y - m.x) * w;
            float ay = (screenRect.yMin - m.z) / (m.w - m.z) * h, by = (screenRect.yMax - m.z) / (m.w - m.z) * h;
            int x0 = Mathf.Max(0, (int)Mathf.Floor(Mathf.Min(ax, bx))), x1 = Mathf.Min(w, (int)Mathf.Ceil(Mathf.Max(ax, bx)));
            int y0 = Mathf.Max(0, (int)Mathf.Floor(Mathf.Min(ay, by))), y1 = Mathf.Min(h, (int)Mathf.Ceil(Mathf.Max(ay, by)));
            for (int py = y0; py < y1; py++)
            {
                float y = m.z + (py + 0.5f) / h * (m.w - m.z);
                if (y < screenRect.yMin || y >= screenRect.yMax) continue;
                float v = 1f - (y - screenRect.yMin) / screenRect.height;
                for (int px = x0; px < x1; px++)
                {
                    float x = m.x + (px + 0.5f) / w * (m.y - m.x);
                    if (x < screenRect.xMin || x >= screenRect.xMax) continue;
                    float u = (x - screenRect.xMin) / screenRect.width;
                    Color src = (texture != null ? texture.Sample(u, v) : Color.white) * tint;
                    int i = py * w + px;
                    pixels[i] = covers ? src : Blend(src, pixels[i]);
                }
            }
        }

        private static Color Blend(Color src, Color dst)
        {
            float a = src.a + dst.a * (1f - src.a);
            return new Color(src.r * src.a + dst.r * (1f - src.a), src.g * src.a + dst.g * (1f - src.a),
                src.b * src.a + dst.b * (1f - src.a), a);
        }
    }

    // PNG files: RGBA 8-bit written; grey, RGB, palette, grey-alpha and RGBA 8-bit read
    internal static class Png
    {
        private static readonly byte[] sSignature = { 137, 80, 78, 71, 13, 10, 26, 10 };
        private static uint[] sCrcTable;

        public static byte[] Encode(Color[] pixels, int w, int h)
        {
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[1 + w * 4];
                for (int y = h - 1; y >= 0; y--)
                {
                    for (int x = 0; x < w; x++)
                    {
                        Color32 c = pixels[y * w + x];
                        row[1 + x * 4] = c.r;
                        row[2 + x * 4] = c.g;
                        row[3 + x * 4] = c.b;
                        row[4 + x * 4] = c.a;
                    }
                    z.Write(row, 0, row.Length);
                }
            }
            MemoryStream png = new MemoryStream();
            png.Write(sSignature, 0, sSignature.Length);
            byte[] header = new byte[13];
            WriteUInt(header, 0, (uint)w);
            WriteUInt(header, 4, (uint)h);
            header[8] = 8;
            header[9] = 6;
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", raw.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        public static Color[] Decode(byte[] data, out int w, out int h)
        {
            w = h = 0;
            if (data == null || data.Length < 8 || !new ReadOnlySpan<byte>(data, 0, 8).SequenceEqual(sSignature)) return null;
            int colorType = -1;
            byte[] palette = null, alphas = null;
            MemoryStream idat = new MemoryStream();
            for (int at = 8; at + 8 <= data.Length;)
            {
                int length = (int)ReadUInt(data, at);
                string type = System.Text.Encoding.ASCII.GetString(data, at + 4, 4);
                int start = at + 8;
                if (length < 0 || start + length > data.Length) return null;
                if (type == "IHDR")
                {
                    w = (int)ReadUInt(data, start);
                    h = (int)ReadUInt(data, start + 4);
                    colorType = data[start + 9];
                    if (data[start + 8] != 8 || data[start + 12] != 0) return null;
                }
                else if (type == "PLTE") palette = Slice(data, start, length);
                else if (type == "tRNS") alphas = Slice(data, start, length);
                else if (type == "IDAT") idat.Write(data, start, length);
                else if (type == "IEND") break;
                at = start + length + 4;
            }
            int channels = colorType == 0 || colorType == 3 ? 1 : colorType == 4 ? 2 : colorType == 2 ? 3 : colorType == 6 ? 4 : 0;
            if (channels == 0 || w <= 0 || h <= 0 || (colorType == 3 && palette == null)) return null;

            byte[] raw;
            idat.Position = 0;
            using (ZLibStream z = new ZLibStream(idat, CompressionMode.Decompress))
            using (MemoryStream o = new MemoryStream())
            {
                z.CopyTo(o);
                raw = o.ToArray();
            }
            int stride = w * channels;
            if (raw.Length < h * (stride + 1)) return null;
            byte[] prev = new byte[stride], cur = new byte[stride];
            Color[] pixels = new Color[w * h];
            for (int row = 0; row < h; row++)
            {
                int filter = raw[row * (stride + 1)];
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= channels ? cur[i - channels] : 0, b = prev[i], c = i >= channels ? prev[i - channels] : 0;
                    int x = raw[row * (stride + 1) + 1 + i];
                    cur[i] = (byte)(filter == 1 ? x + a : filter == 2 ? x + b : filter == 3 ? x + (a + b) / 2 : filter == 4 ? x + Paeth(a, b, c) : x);
                }
                for (int i = 0; i < w; i++)
                {
                    int p = i * channels;
                    Color32 c;
                    if (colorType == 0) c = new Color32(cur[p], cur[p], cur[p], 255);
                    else if (colorType == 4) c = new Color32(cur[p], cur[p], cur[p], cur[p + 1]);
                    else if (colorType == 2) c = new Color32(cur[p], cur[p + 1], cur[p + 2], 255);
                    else if (colorType == 6) c = new Color32(cur[p], cur[p + 1], cur[p + 2], cur[p + 3]);
                    else
                    {
                        int k = cur[p];
                        if (k * 3 + 2 >= palette.Length) return null;
                        c = new Color32(palette[k * 3], palette[k * 3 + 1], palette[k * 3 + 2], alphas != null && k < alphas.Length ? alphas[k] : (byte)255);
                    }
                    pixels[(h - 1 - row) * w + i] = c;
                }
                byte[] t = prev;
                prev = cur;
                cur = t;
            }
            return pixels;
        }

        private static int Paeth(int a, int b, int c)
        {
            int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
            return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
        }

        private static byte[] Slice(byte[] data, int start, int length)
        {
            byte[] result = new byte[length];
            Array.Copy(data, start, result, 0, length);
            return result;
        }

        private static uint ReadUInt(byte[] b, int at)
        {
            return (uint)(b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]);
        }

        private static void WriteUInt(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        private static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            WriteUInt(head, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            byte[] crc = new byte[4];
            uint value = Crc(head, 4, 4, 0xFFFFFFFFu);
            WriteUInt(crc, 0, Crc(data, 0, data.Length, value) ^ 0xFFFFFFFFu);
            s.Write(crc, 0, 4);
        }

        private static uint Crc(byte[] data, int start, int length, uint crc)
        {
            if (sCrcTable == null)
            {
                uint[] table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    table[n] = c;
                }
                sCrcTable = table;
            }
            for (int i = start; i < start + length; i++) crc = sCrcTable[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
            return crc;
        }
    }
}
