// Stand-in for the CodeStage.AntiCheat plug-in: ObscuredPrefs, typed preferences kept through
// UnityEngine.PlayerPrefs with the key and the value both obscured (UTF-8 bytes XOR-ed, then base64).
using System;
using System.Globalization;
using System.Text;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// Each typed setter turns its value into invariant-culture text, which Write tags with a type
    /// letter and a colon before ciphering. Each getter reads back through Read and falls to its
    /// default when Read gives null or the text does not parse.
    /// </summary>
    public static class ObscuredPrefs
    {
        private const string CryptoKey = "Wq9xE";

        public static bool HasKey(string key)
        {
            return UnityEngine.PlayerPrefs.HasKey(HideKey(key));
        }

        public static void DeleteKey(string key)
        {
            UnityEngine.PlayerPrefs.DeleteKey(HideKey(key));
        }

        public static void Save()
        {
            UnityEngine.PlayerPrefs.Save();
        }

        public static void SetInt(string key, int value)
        {
            Write(key, 'i', value.ToString(CultureInfo.InvariantCulture));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            var text = Read(key, 'i');
            return text != null && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : defaultValue;
        }

        public static void SetLong(string key, long value)
        {
            Write(key, 'l', value.ToString(CultureInfo.InvariantCulture));
        }

        public static long GetLong(string key, long defaultValue = 0)
        {
            var text = Read(key, 'l');
            return text != null && long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : defaultValue;
        }

        public static void SetBool(string key, bool value)
        {
            Write(key, 'b', value ? "1" : "0");
        }

        public static bool GetBool(string key, bool defaultValue = false)
        {
            var text = Read(key, 'b');
            // Any stored text other than "1" reads as false, even when the default is true.
            return text == null ? defaultValue : text == "1";
        }

        public static void SetString(string key, string value)
        {
            Write(key, 's', value ?? string.Empty);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Read(key, 's') ?? defaultValue;
        }

        public static void SetByteArray(string key, byte[] value)
        {
            Write(key, 'a', Convert.ToBase64String(value ?? new byte[0]));
        }

        // A missing key gives defaultLength bytes of defaultValue.
        public static byte[] GetByteArray(string key, byte defaultValue = 0, int defaultLength = 0)
        {
            var text = Read(key, 'a');
            if (text != null)
            {
                try
                {
                    return Convert.FromBase64String(text);
                }
                catch (FormatException)
                {
                }
            }

            var result = new byte[defaultLength];
            Array.Fill(result, defaultValue);
            return result;
        }

        private static string HideKey(string key)
        {
            return Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(key), CryptoKey));
        }

        private static byte[] Xor(byte[] data, string key)
        {
            var keyBytes = Encoding.UTF8.GetBytes(key);
            for (int i = 0; i < data.Length; i++)
            {
                // The key repeats byte by byte over the data, and the array is changed in place,
                // so callers pass freshly encoded bytes.
                data[i] ^= keyBytes[i % keyBytes.Length];
            }

            return data;
        }

        // The value is tagged with its type and ciphered with a key that includes the pref name, so
        // equal values under different names are stored differently.
        private static void Write(string key, char type, string value)
        {
            var plain = type + ":" + value;
            var hidden = Xor(Encoding.UTF8.GetBytes(plain), CryptoKey + key);
            UnityEngine.PlayerPrefs.SetString(HideKey(key), Convert.ToBase64String(hidden));
        }

        // Gives the stored text, or null when the key is missing, holds another type or was tampered with.
        private static string Read(string key, char type)
        {
            var hiddenKey = HideKey(key);
            if (!UnityEngine.PlayerPrefs.HasKey(hiddenKey))
            {
                return null;
            }

            string plain;
            try
            {
                var hidden = Convert.FromBase64String(UnityEngine.PlayerPrefs.GetString(hiddenKey));
                plain = Encoding.UTF8.GetString(Xor(hidden, CryptoKey + key));
            }
            catch (FormatException)
            {
                UnityEngine.Debug.LogWarning("ObscuredPrefs: unreadable value for key " + key);
                return null;
            }

            if (plain.Length < 2 || plain[0] != type || plain[1] != ':')
            {
                return null;
            }

            return plain.Substring(2);
        }
    }
}
