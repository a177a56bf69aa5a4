// Stand-in for Unity's textures, Resources and WWW: a Texture2D holds its pixels (bottom row first, as Unity
// does); EncodeToPNG writes and LoadImage reads real 8-bit RGBA/RGB PNG files. Resources.Load reads the
// Resources folder copied beside the program; WWW reads file:// URLs.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public enum TextureFormat { ARGB32, RGBA32, RGB24 }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            // format and mipChain are ignored: each pixel keeps a full Color, so an RGB24 texture
            // here still stores alpha, unlike in Unity.
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Color GetPixel(int x, int y)
        {
            // Coordinates outside the texture are always clamped here; Unity clamps or repeats
            // them depending on the texture's wrap mode.
            return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
        }

        /// <summary>A pixel outside the texture is ignored.</summary>
        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color;
        }

        public Color[] GetPixels() { return (Color[])pixels.Clone(); }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    SetPixel(x + i, y + j, colors[j * blockWidth + i]);
        }

        /// <summary>
        /// This does nothing here, because reads and encoding work on the pixel array directly; in
        /// Unity it uploads the pixels to the GPU.
        /// </summary>
        public void Apply() { }

        /// <summary>Copies from RenderTexture.active, clipped to both.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            // With no active render texture, Unity reads from the screen; here those pixels, like
            // any outside the source texture, come out clear.
            RenderTexture from = RenderTexture.active;
            for (int j = 0; j < (int)source.height; j++)
                for (int i = 0; i < (int)source.width; i++)
                {
                    int sx = (int)source.x + i, sy = (int)source.y + j;
                    Color c = from != null && sx < from.width && sy < from.height ? from.pixels[sy * from.width + sx] : Color.clear;
                    SetPixel(destX + i, destY + j, c);
                }
        }

        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[y * width + x];
                    foreach (float f in new[] { c.r, c.g, c.b, c.a }) raw.WriteByte((byte)Mathf.RoundToInt(Mathf.Clamp01(f) * 255));
                }
            }
            var packed = new MemoryStream();
            using (var z = new ZLibStream(packed, CompressionLevel.Optimal, true)) raw.WriteTo(z);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var header = new byte[13];
            BigEndian(header, 0, width);
            BigEndian(header, 4, height);
            header[8] = 8;
            header[9] = 6;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", packed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>Reads an 8-bit RGBA or RGB PNG and takes its size.</summary>
        public bool LoadImage(byte[] data)
        {
            // Only non-interlaced 8-bit RGBA or RGB PNGs load here; JPG data and other PNG kinds
            // fail or misread, while Unity's LoadImage also takes JPG and more PNG formats.
            if (data == null || data.Length < 8 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            int w = 0, h = 0, type = 0;
            var idat = new MemoryStream();
            for (int pos = 8; pos + 8 <= data.Length;)
            {
                int len = ReadBigEndian(data, pos);
                string kind = Encoding.ASCII.GetString(data, pos + 4, 4);
                if (kind == "IHDR")
                {
                    w = ReadBigEndian(data, pos + 8);
                    h = ReadBigEndian(data, pos + 12);
                    type = data[pos + 17];
                    if (data[pos + 16] != 8 || (type != 6 && type != 2)) return false;
                }
                else if (kind == "IDAT") idat.Write(data, pos + 8, len);
                pos += len + 12;
            }
            int bpp = type == 6 ? 4 : 3, stride = w * bpp;
            var raw = new MemoryStream();
            idat.Position = 0;
            using (var z = new ZLibStream(idat, CompressionMode.Decompress)) z.CopyTo(raw);
            byte[] bytes = raw.ToArray();
            var prev = new byte[stride];
            var result = new Color[w * h];
            for (int row = 0; row < h; row++)
            {
                int filter = bytes[row * (stride + 1)];
                var line = new byte[stride];
                Array.Copy(bytes, row * (stride + 1) + 1, line, 0, stride);
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= bpp ? line[i - bpp] : 0, b = prev[i], c = i >= bpp ? prev[i - bpp] : 0;
                    int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
                    int add = filter == 1 ? a : filter == 2 ? b : filter == 3 ? (a + b) / 2
                        : filter == 4 ? (pa <= pb && pa <= pc ? a : pb <= pc ? b : c) : 0;
                    line[i] = (byte)(line[i] + add);
                }
                for (int x = 0; x < w; x++)
                    result[(h - 1 - row) * w + x] = new Color(line[x * bpp] / 255f, line[x * bpp + 1] / 255f, line[x * bpp + 2] / 255f,
                        bpp == 4 ? line[x * bpp + 3] / 255f : 1f);
                prev = line;
            }
            width = w;
            height = h;
            pixels = result;
            return true;
        }

        static void BigEndian(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }

        static int ReadBigEndian(byte[] b, int at) { return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3]; }

        static void Chunk(Stream s, string kind, byte[] body)
        {
            var len = new byte[4];
            BigEndian(len, 0, body.Length);
            s.Write(len, 0, 4);
            byte[] typed = new byte[4 + body.Length];
            Encoding.ASCII.GetBytes(kind, 0, 4, typed, 0);
            body.CopyTo(typed, 4);
            s.Write(typed, 0, typed.Length);
            uint crc = 0xFFFFFFFF;
            foreach (byte x in typed)
            {
                crc ^= x;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            BigEndian(len, 0, (int)~crc);
            s.Write(len, 0, 4);
        }
    }

    /// <summary>A render target: nothing renders into it, so it stays blank.</summary>
    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        internal readonly Color[] pixels;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>Resources/path.png as a Texture2D, Resources/path.txt as a TextAsset, else null.</summary>
        public static Object Load(string path)
        {
            Object found;
            if (loaded.TryGetValue(path, out found)) return found;
            // Only .png and .txt files are found here; Unity's Resources.Load also loads prefabs
            // and many other asset types.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (File.Exists(file + ".png"))
            {
                var texture = new Texture2D(2, 2) { name = Path.GetFileName(path) };
                texture.LoadImage(File.ReadAllBytes(file + ".png"));
                found = texture;
            }
            else if (File.Exists(file + ".txt"))
                found = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".txt") };
            return loaded[path] = found;
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    public class WWW : YieldInstruction
    {
        readonly byte[] data;

        /// <summary>Reads a file:// URL at once; other URLs are unreachable here.</summary>
        public WWW(string url)
        {
            // A non-file URL leaves data null, so texture gives a blank 2x2 texture; Unity's WWW
            // downloads http URLs asynchronously.
            if (url.StartsWith("file://") && File.Exists(url.Substring(7))) data = File.ReadAllBytes(url.Substring(7));
        }


        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                if (data != null) t.LoadImage(data);
                return t;
            }
        }
    }
}
