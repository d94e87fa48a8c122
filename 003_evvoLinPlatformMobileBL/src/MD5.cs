using System.Text;

namespace evvoLin.Platform.Mobile.BL
{
    /// <summary>
    /// MD5 of a string's UTF-8 bytes as 32 lower-case hex digits, e.g. the settings key derived
    /// from the device ID.
    /// </summary>
    public static class MD5
    {
        public static string Get(string value)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(value));
                var result = new StringBuilder(hash.Length * 2);
                foreach (var b in hash)
                {
                    result.Append(b.ToString("x2"));
                }
                return result.ToString();
            }
        }
    }
}
