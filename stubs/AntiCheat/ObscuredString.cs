// Stand-in for the CodeStage.AntiCheat plug-in: ObscuredString's symmetric XOR cipher, which the
// cloud-save text uses; applying it twice gives the text back.
using System.Text;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public sealed class ObscuredString
    {
        private const string DefaultKey = "k7Rf2";

        public static string EncryptDecrypt(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            var result = new StringBuilder(value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                result.Append((char)(value[i] ^ DefaultKey[i % DefaultKey.Length]));
            }

            return result.ToString();
        }
    }
}
