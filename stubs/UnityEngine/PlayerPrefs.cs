// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, kept in
// {Application.persistentDataPath}/PlayerPrefs.txt, one "type<TAB>key<TAB>value" line a pref
// (backslash, tab and line breaks escaped).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Each change here rewrites the whole file at once, and DeleteKey does the same, whereas Unity
    /// keeps changes in memory and writes them to disk only on Save or when the application quits.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> _values;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = ReadFile();
                }
                return _values;
            }
        }

        // Drops what is in memory; the next access reads the file again.
        internal static void Reload()
        {
            _values = null;
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is int i ? i : defaultValue;
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is float f ? f : defaultValue;
        }

        public static string GetString(string key)
        {
            return GetString(key, string.Empty);
        }

        public static string GetString(string key, string defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is string s ? s : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? string.Empty);
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key))
            {
                Save();
            }
        }

        public static void Save()
        {
            var text = new StringBuilder();
            foreach (var pair in Values)
            {
                string type;
                string value;
                if (pair.Value is int i)
                {
                    type = "int";
                    value = i.ToString(CultureInfo.InvariantCulture);
                }
                else if (pair.Value is float f)
                {
                    type = "float";
                    value = f.ToString("R", CultureInfo.InvariantCulture);
                }
                else
                {
                    type = "string";
                    value = (string)pair.Value;
                }
                text.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(value)).Append('\n');
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, text.ToString());
        }

        private static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        private static Dictionary<string, object> ReadFile()
        {
            var values = new Dictionary<string, object>();
            if (!File.Exists(FilePath))
            {
                return values;
            }
            foreach (var line in File.ReadAllLines(FilePath))
            {
                var parts = line.Split('\t');
                if (parts.Length != 3)
                {
                    continue;
                }
                var key = Unescape(parts[1]);
                var value = Unescape(parts[2]);
                switch (parts[0])
                {
                    case "int":
                        values[key] = int.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    case "float":
                        values[key] = float.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    default:
                        values[key] = value;
                        break;
                }
            }
            return values;
        }

        private static string Escape(string text)
        {
            return text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string text)
        {
            var result = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\\' && i + 1 < text.Length)
                {
                    i++;
                    result.Append(text[i] == 't' ? '\t' : text[i] == 'n' ? '\n' : text[i] == 'r' ? '\r' : text[i]);
                }
                else
                {
                    result.Append(text[i]);
                }
            }
            return result.ToString();
        }
    }
}
