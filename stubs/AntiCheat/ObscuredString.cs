// Stand-in for the CodeStage.AntiCheat plug-in: ObscuredString's symmetric XOR cipher, which the
// cloud-save text and ObscuredPrefs use; applying it twice with the same key gives the text back.
using System.Text;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public sealed class ObscuredString
    {
        private const string DefaultKey = "k7Rf2";

        public static string EncryptDecrypt(string value)
        {
            return EncryptDecrypt(value, DefaultKey);
        }

        public static string EncryptDecrypt(string value, string key)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            if (string.IsNullOrEmpty(key))
            {
                key = DefaultKey;
            }

            var result = new StringBuilder(value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                result.Append((char)(value[i] ^ key[i % key.Length]));
            }

            return result.ToString();
        }
    }
}
