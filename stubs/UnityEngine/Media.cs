/*
 * Stand-in for Unity's sound, animation, texture, screen and web types, and for the phone's Java
 * bridge (AndroidJavaClass/AndroidJavaObject). There is no speaker, renderer, network or Java:
 * AudioSource.Play prints the clip's name, animations only keep what was asked of them, textures
 * are blank pixels (the screen reads back blank) that encode to a real PNG, WWW loads file://
 * addresses and fails on any other, and the Java bridge keeps what is set on an intent and prints
 * the intents that are started.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    /// <summary>A sound. Clips here are blank placeholders that only have a name.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// The speaker: Play prints "Sound: NAME" unless muted or without a clip. With playOnAwake it
    /// plays when its object becomes active.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool playOnAwake = true;
        public bool loop;

        /// <summary>From Play until Stop, for a looping source: a blank clip without loop ends at once.</summary>
        public bool isPlaying { get; private set; }

        void OnEnable()
        {
            if (playOnAwake)
            {
                Play();
            }
        }

        public void Play()
        {
            if (clip == null)
            {
                return;
            }
            isPlaying = loop;
            if (!mute)
            {
                Engine.Log("Sound: " + clip.name);
            }
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    /// <summary>An animation state machine: keeps the triggers set on it.</summary>
    public class Animator : Behaviour
    {
        readonly List<string> triggers = new List<string>();

        /// <summary>The last trigger set, null before any.</summary>
        public string LastTrigger { get; private set; }

        /// <summary>Every trigger set, in order.</summary>
        public IReadOnlyList<string> Triggers
        {
            get { return triggers; }
        }

        public void SetTrigger(string name)
        {
            LastTrigger = name;
            triggers.Add(name);
        }
    }

    /// <summary>A legacy animation: Play makes isPlaying true for duration seconds of game time.</summary>
    public class Animation : Behaviour
    {
        /// <summary>How long one play lasts, in seconds of scaled time.</summary>
        public float duration = 0.5f;

        bool playing;
        float ends;

        public bool isPlaying
        {
            get { return playing && Time.time < ends; }
        }

        public bool Play()
        {
            if (!gameObject.activeInHierarchy || !enabled)
            {
                return false;
            }
            playing = true;
            ends = Time.time + duration;
            return true;
        }
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    /// <summary>A picture of width x height pixels, kept as RGBA bytes; new textures are transparent black.</summary>
    public class Texture2D : Texture
    {
        /// <summary>What ReadPixels finds on the screen: nothing is rendered, so it is opaque black.</summary>
        static readonly byte[] BlankScreen = { 0, 0, 0, 255 };

        byte[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
            pixels = new byte[width * height * 4];
        }

        public TextureFormat format { get; private set; }

        /// <summary>Copies the screen rectangle (blank) into the texture at (destX, destY).</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            int w = (int)source.width;
            int h = (int)source.height;
            for (int y = Math.Max(0, destY); y < Math.Min(height, destY + h); y++)
            {
                for (int x = Math.Max(0, destX); x < Math.Min(width, destX + w); x++)
                {
                    Buffer.BlockCopy(BlankScreen, 0, pixels, (y * width + x) * 4, 4);
                }
            }
        }

        public void Apply()
        {
        }

        /// <summary>A PNG file of the pixels: RGB for RGB24, RGBA otherwise.</summary>
        public byte[] EncodeToPNG()
        {
            bool alpha = format != TextureFormat.RGB24;
            int channels = alpha ? 4 : 3;
            int stride = width * channels + 1;
            byte[] raw = new byte[stride * height];
            for (int row = 0; row < height; row++)
            {
                // PNG rows run top to bottom; Unity's pixel rows run bottom to top.
                int y = height - 1 - row;
                int at = row * stride + 1;
                for (int x = 0; x < width; x++)
                {
                    Buffer.BlockCopy(pixels, (y * width + x) * 4, raw, at + x * channels, channels);
                }
            }

            byte[] header = new byte[13];
            WriteBigEndian(header, 0, (uint)width);
            WriteBigEndian(header, 4, (uint)height);
            header[8] = 8;
            header[9] = (byte)(alpha ? 6 : 2);

            MemoryStream compressed = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(compressed, CompressionLevel.Fastest, true))
            {
                zlib.Write(raw, 0, raw.Length);
            }

            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", compressed.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteChunk(Stream stream, string type, byte[] data)
        {
            byte[] four = new byte[4];
            WriteBigEndian(four, 0, (uint)data.Length);
            stream.Write(four, 0, 4);
            byte[] typeBytes = Encoding.ASCII.GetBytes(type);
            stream.Write(typeBytes, 0, 4);
            stream.Write(data, 0, data.Length);
            uint crc = Crc32.Update(Crc32.Update(0xFFFFFFFFu, typeBytes), data) ^ 0xFFFFFFFFu;
            WriteBigEndian(four, 0, crc);
            stream.Write(four, 0, 4);
        }

        static void WriteBigEndian(byte[] buffer, int at, uint value)
        {
            buffer[at] = (byte)(value >> 24);
            buffer[at + 1] = (byte)(value >> 16);
            buffer[at + 2] = (byte)(value >> 8);
            buffer[at + 3] = (byte)value;
        }

        static class Crc32
        {
            static readonly uint[] Table = MakeTable();

            static uint[] MakeTable()
            {
                uint[] table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                    {
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    }
                    table[n] = c;
                }
                return table;
            }

            public static uint Update(uint crc, byte[] data)
            {
                foreach (byte b in data)
                {
                    crc = Table[(crc ^ b) & 0xFF] ^ (crc >> 8);
                }
                return crc;
            }
        }
    }

    /// <summary>A part of a texture to draw.</summary>
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite sprite = new Sprite();
            sprite.texture = texture;
            return sprite;
        }
    }

    /// <summary>The phone's screen, in pixels (portrait). Camera uses the same size.</summary>
    public static class Screen
    {
        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;

        internal static void ResetStub()
        {
            width = 1080;
            height = 1920;
        }
    }

    /// <summary>
    /// A download, awaited by yielding it from a coroutine. It finishes on the next frame:
    /// file:// addresses give the file (as a texture); any other address fails with
    /// error "network unreachable". error is null on success.
    /// </summary>
    public class WWW : CustomYieldInstruction
    {
        byte[] data;

        public WWW(string url)
        {
            this.url = url;
            Engine.Post(Finish);
        }

        public string url { get; private set; }
        public bool isDone { get; private set; }
        public string error { get; private set; }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        /// <summary>
        /// A blank texture the size of the PNG that was loaded (8 x 8 for other data); null before
        /// the end or on failure.
        /// </summary>
        public Texture2D texture
        {
            get
            {
                if (data == null)
                {
                    return null;
                }
                int w = 8;
                int h = 8;
                if (data.Length >= 24 && data[0] == 137 && data[1] == 80 && data[2] == 78 && data[3] == 71)
                {
                    w = ReadBigEndian(data, 16);
                    h = ReadBigEndian(data, 20);
                }
                Texture2D result = new Texture2D(w, h);
                result.name = url;
                return result;
            }
        }

        /// <summary>Frees the loaded data; texture is null afterwards.</summary>
        public void Dispose()
        {
            data = null;
        }

        void Finish()
        {
            if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                string path = new Uri(url).LocalPath;
                if (File.Exists(path))
                {
                    data = File.ReadAllBytes(path);
                }
                else
                {
                    error = "Couldn't open file " + path;
                }
            }
            else
            {
                error = "network unreachable";
            }
            isDone = true;
        }

        static int ReadBigEndian(byte[] buffer, int at)
        {
            return (buffer[at] << 24) | (buffer[at + 1] << 16) | (buffer[at + 2] << 8) | buffer[at + 3];
        }
    }

    /// <summary>
    /// A Java object on the phone. There is no Java here: an Intent keeps its action, type and
    /// extras; Uri.parse gives an object whose ToString is the address; startActivity prints
    /// "Intent started: ...". Other calls return default values.
    /// </summary>
    public class AndroidJavaObject
    {
        static AndroidJavaObject currentActivity;

        readonly string className;
        string address;
        string action;
        string type;
        readonly List<KeyValuePair<string, string>> extras = new List<KeyValuePair<string, string>>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        internal static void ResetStub()
        {
            currentActivity = null;
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return Cast<ReturnType>(Invoke(methodName, args));
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return Cast<ReturnType>(InvokeStatic(methodName, args));
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return Cast<FieldType>(StaticField(fieldName));
        }

        public override string ToString()
        {
            if (address != null)
            {
                return address;
            }
            if (className == "android.content.Intent")
            {
                return DescribeIntent();
            }
            return className;
        }

        object Invoke(string methodName, object[] args)
        {
            object first = args != null && args.Length > 0 ? args[0] : null;
            if (className == "android.content.Intent")
            {
                switch (methodName)
                {
                    case "setAction":
                        action = first as string;
                        return this;
                    case "setType":
                        type = first as string;
                        return this;
                    case "putExtra":
                        extras.Add(new KeyValuePair<string, string>(first as string, args.Length > 1 && args[1] != null ? args[1].ToString() : "null"));
                        return this;
                }
            }
            if (methodName == "startActivity" && first is AndroidJavaObject intent)
            {
                Engine.Log("Intent started: " + intent.DescribeIntent());
                return null;
            }
            if (methodName == "toString")
            {
                return ToString();
            }
            return null;
        }

        object InvokeStatic(string methodName, object[] args)
        {
            if (className == "android.net.Uri" && methodName == "parse" && args != null && args.Length > 0)
            {
                AndroidJavaObject uri = new AndroidJavaObject("android.net.Uri");
                uri.address = args[0] as string;
                return uri;
            }
            return null;
        }

        object StaticField(string fieldName)
        {
            if (className == "android.content.Intent")
            {
                if (fieldName.StartsWith("ACTION_"))
                {
                    return "android.intent.action." + fieldName.Substring("ACTION_".Length);
                }
                if (fieldName.StartsWith("EXTRA_"))
                {
                    return "android.intent.extra." + fieldName.Substring("EXTRA_".Length);
                }
            }
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
            {
                if (currentActivity == null)
                {
                    currentActivity = new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
                }
                return currentActivity;
            }
            return null;
        }

        string DescribeIntent()
        {
            List<string> parts = new List<string>();
            if (action != null)
            {
                parts.Add("action=" + action);
            }
            if (type != null)
            {
                parts.Add("type=" + type);
            }
            List<string> pairs = new List<string>();
            foreach (KeyValuePair<string, string> extra in extras)
            {
                pairs.Add(extra.Key + "=" + extra.Value);
            }
            parts.Add("extras={" + string.Join(", ", pairs) + "}");
            return string.Join(" ", parts);
        }

        static ReturnType Cast<ReturnType>(object value)
        {
            return value is ReturnType typed ? typed : default(ReturnType);
        }
    }

    /// <summary>A Java class, for its static fields and methods.</summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
