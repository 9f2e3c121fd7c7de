using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Lorvirix.Security.Cryptography;

/// <summary>
/// AES encryption of texts (<see cref="Encryptions.Aes"/>): the result is the Base64 text of a
/// random IV followed by the cipher text of the UTF-8 bytes, under the library's fixed key.
/// </summary>
public class AesEncryption : Encryption
{
    private static readonly byte[] key = new Rfc2898DeriveBytes("Lorvirix.Security.Cryptography.AesEncryption", Encoding.UTF8.GetBytes("Lorvirix"), 1000).GetBytes(32);

    protected override string DecryptCore(string value)
    {
        if (value == null)
            return null;

        byte[] data = Convert.FromBase64String(value);

        using (Aes aes = Aes.Create())
        {
            byte[] iv = new byte[aes.BlockSize / 8];
            Array.Copy(data, iv, iv.Length);

            using (ICryptoTransform decryptor = aes.CreateDecryptor(key, iv))
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length));
        }
    }

    protected override string EncryptCore(string value)
    {
        if (value == null)
            return null;

        using (Aes aes = Aes.Create())
        using (ICryptoTransform encryptor = aes.CreateEncryptor(key, aes.IV))
        using (var stream = new MemoryStream())
        {
            stream.Write(aes.IV, 0, aes.IV.Length);
            byte[] data = Encoding.UTF8.GetBytes(value);
            byte[] cipher = encryptor.TransformFinalBlock(data, 0, data.Length);
            stream.Write(cipher, 0, cipher.Length);
            return Convert.ToBase64String(stream.ToArray());
        }
    }
}
