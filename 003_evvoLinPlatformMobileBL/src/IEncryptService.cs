/*
 * Contract for encrypting and decrypting strings, using a set default key or a per-call key.
 */
namespace evvoLin.Platform.Mobile.BL
{
    public interface IEncryptService
    {
        string EncryptKey { set; }

        string Encrypt(string toEncrypt);
        string Encrypt(string toEncrypt, string encryptKey);

        string Decrypt(string toDecrypt);
        string Decrypt(string toDecrypt, string encryptKey);
    }
}
