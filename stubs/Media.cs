// Stand-in for the engine's sprites, textures, web loads, sound, saved settings and log
// (UnityEngine). Nothing is drawn or heard; PlayerPrefs and the log are small files under
// Application.persistentDataPath.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;

        public Sprite(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// pivot and pixelsPerUnit are ignored here, while Unity's Sprite keeps the pivot and uses
        /// pixelsPerUnit to size the sprite in world units.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            Sprite sprite = new Sprite(texture.name);
            sprite.texture = texture;
            sprite.rect = rect;
            return sprite;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public enum TextureFormat { RGB24 }

    public class Texture2D : Object
    {
        public int width;
        public int height;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class WWW : IDisposable
    {
        public string error;
        byte[] bytes;

        public WWW(string url)
        {
            try
            {
                bytes = File.ReadAllBytes(url.StartsWith("file://") ? url.Substring(7) : url);
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        /// <summary>
        /// Only width and height are set here, read big-endian at bytes 16 and 20, where a PNG's
        /// IHDR chunk keeps them; Unity decodes the whole PNG or JPG into the texture's pixels.
        /// </summary>
        public void LoadImageIntoTexture(Texture2D texture)
        {
            texture.width = BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(16));
            texture.height = BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(20));
        }

        public void Dispose()
        {
            bytes = null;
        }
    }

    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float playingUntil;

        public bool isPlaying
        {
            get { return Time.time < playingUntil; }
        }

        public void Play()
        {
            playingUntil = Time.time + clip.length;
        }

        public void Stop()
        {
            playingUntil = 0;
        }

        /// <summary>
        /// Empty in this stub, while Unity plays the clip at that position through a temporary
        /// audio source.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1)
        {
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string loadedFrom;

        static string path
        {
            get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); }
        }

        static Dictionary<string, int> Values
        {
            get
            {
                if (loadedFrom != path)
                {
                    loadedFrom = path;
                    values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
                }
                return values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Debug
    {
        public static List<Exception> exceptions = new List<Exception>();

        public static string logPath
        {
            get { return Path.Combine(Application.persistentDataPath, "log.txt"); }
        }

        public static void Log(object message)
        {
            File.AppendAllText(logPath, message + "\n");
        }

        public static void LogException(Exception exception)
        {
            exceptions.Add(exception);
            Log("Exception: " + exception);
        }
    }
}
