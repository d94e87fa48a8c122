namespace evvoLin.Platform.Mobile.Client.Services
{
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    using evvoLin.Platform.Mobile.BL;

    /// <summary>
    /// AES-256 (CBC, PKCS7) with the key derived from the key text by SHA-256. Each result is the
    /// Base64 of a fresh random IV followed by the cipher text, so equal texts encrypt differently.
    /// A null text stays null.
    /// </summary>
    public class EncryptService : IEncryptService
    {
        private string encryptKey;

        /// <summary>The key the overloads without a key use (the server may push one).</summary>
        public string EncryptKey
        {
            set { this.encryptKey = value; }
        }

        public string Encrypt(string toEncrypt)
        {
            return this.Encrypt(toEncrypt, this.encryptKey);
        }

        public string Encrypt(string toEncrypt, string encryptKey)
        {
            if (toEncrypt == null)
            {
                return null;
            }

            using (var aes = CreateAes(encryptKey))
            {
                aes.GenerateIV();
                using (var output = new MemoryStream())
                {
                    output.Write(aes.IV, 0, aes.IV.Length);
                    using (var crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        var bytes = Encoding.UTF8.GetBytes(toEncrypt);
                        crypto.Write(bytes, 0, bytes.Length);
                    }
                    return Convert.ToBase64String(output.ToArray());
                }
            }
        }

        public string Decrypt(string toDecrypt)
        {
            return this.Decrypt(toDecrypt, this.encryptKey);
        }

        /// <summary>
        /// Throws (FormatException or CryptographicException) when the text was not encrypted with
        /// this key.
        /// </summary>
        public string Decrypt(string toDecrypt, string encryptKey)
        {
            if (toDecrypt == null)
            {
                return null;
            }

            var data = Convert.FromBase64String(toDecrypt);
            using (var aes = CreateAes(encryptKey))
            {
                var iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (var decryptor = aes.CreateDecryptor())
                {
                    var bytes = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                    return Encoding.UTF8.GetString(bytes);
                }
            }
        }

        private static Aes CreateAes(string key)
        {
            var aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            using (var sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key ?? string.Empty));
            }
            return aes;
        }
    }
}
