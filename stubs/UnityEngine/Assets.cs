// Stand-in for Unity's engine (UnityEngine): Resources, the asset types, the speaker and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using StbImageSharp;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

        // Looks in Assets/Resources of the build output; null when nothing is there, as in Unity.
        public static Object Load(string path)
        {
            Object asset;
            if (s_loaded.TryGetValue(path, out asset)) { return asset; }
            string file = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", path);
            // The .wav and .ttf branches give an empty AudioClip or Font with no sound or glyph
            // data, unlike Unity, which loads the file's contents.
            if (File.Exists(file + ".xml")) { asset = new TextAsset(File.ReadAllText(file + ".xml")); }
            else if (File.Exists(file + ".txt")) { asset = new TextAsset(File.ReadAllText(file + ".txt")); }
            else if (File.Exists(file + ".png")) { asset = new Texture2D(ImageResult.FromMemory(File.ReadAllBytes(file + ".png"), ColorComponents.RedGreenBlueAlpha)); }
            else if (File.Exists(file + ".wav")) { asset = new AudioClip(); }
            else if (File.Exists(file + ".ttf")) { asset = new Font(); }
            else { return null; }
            asset.name = Path.GetFileName(path);
            s_loaded[path] = asset;
            return asset;
        }
    }

    public class TextAsset : Object
    {
        private readonly string _text;

        internal TextAsset(string text)
        {
            _text = text;
        }

        public string text
        {
            get { return _text; }
        }
    }

    public class Texture : Object
    {
        public virtual int width
        {
            get { return 0; }
        }

        public virtual int height
        {
            get { return 0; }
        }
    }

    public class Texture2D : Texture
    {
        private readonly int _width;
        private readonly int _height;
        private Color[] _pixels;

        internal Texture2D(ImageResult image)
        {
            _width = image.Width;
            _height = image.Height;
            _pixels = new Color[_width * _height];
            byte[] d = image.Data;
            for (int i = 0; i < _pixels.Length; i++)
            {
                _pixels[i] = new Color(d[i * 4] / 255f, d[i * 4 + 1] / 255f, d[i * 4 + 2] / 255f, d[i * 4 + 3] / 255f);
            }
        }

        public override int width
        {
            get { return _width; }
        }

        public override int height
        {
            get { return _height; }
        }

        /// <summary>
        /// Always 1 here; Unity reports the texture's real number of mip levels.
        /// </summary>
        public int mipmapCount
        {
            get { return 1; }
        }

        /// <summary>
        /// miplevel is ignored and the full image is returned; Unity returns the pixels of that mip
        /// level.
        /// </summary>
        public Color[] GetPixels(int miplevel)
        {
            return (Color[])_pixels.Clone();
        }

        public void SetPixels(Color[] colors, int miplevel)
        {
            _pixels = (Color[])colors.Clone();
        }

        /// <summary>
        /// Does nothing here; in Unity, Apply uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply()
        {
        }

        internal override Object Clone()
        {
            Texture2D copy = (Texture2D)base.Clone();
            copy._pixels = (Color[])_pixels.Clone();
            return copy;
        }
    }

    public class Font : Object
    {
    }

    public class AudioClip : Object
    {
    }

    // The speaker's stand-in: prints what plays and stops.
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool loop;
        public AudioClip clip;

        public void Play()
        {
            Engine.Print("audio: play " + (clip == null ? "(no clip)" : clip.name) + (loop ? " (loop)" : ""));
        }

        public void Stop()
        {
            Engine.Print("audio: stop " + (clip == null ? "(no clip)" : clip.name));
        }
    }

    // Kept in the file the host names, so they outlive a run.
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();
        private static string s_file;

        // Host side: names the file and reads what it holds.
        public static void Open(string file)
        {
            s_file = file;
            s_values.Clear();
            if (!File.Exists(file)) { return; }
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split(' ');
                if (parts.Length != 3) { continue; }
                if (parts[0] == "int") { s_values[parts[1]] = int.Parse(parts[2], CultureInfo.InvariantCulture); }
                else { s_values[parts[1]] = float.Parse(parts[2], CultureInfo.InvariantCulture); }
            }
        }

        public static int GetInt(string key)
        {
            object value;
            return s_values.TryGetValue(key, out value) && value is int ? (int)value : 0;
        }

        public static float GetFloat(string key)
        {
            object value;
            return s_values.TryGetValue(key, out value) && value is float ? (float)value : 0f;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        /// <summary>
        /// Every change rewrites the whole file at once; Unity writes PlayerPrefs to disk only on
        /// Save or when the application quits.
        /// </summary>
        private static void Set(string key, object value)
        {
            s_values[key] = value;
            if (s_file == null) { return; }
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in s_values)
            {
                lines.Add(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", pair.Value is int ? "int" : "float", pair.Key, pair.Value));
            }
            File.WriteAllLines(s_file, lines);
        }
    }
}
