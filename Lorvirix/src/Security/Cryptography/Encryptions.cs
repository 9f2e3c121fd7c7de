/*
 * Holds one shared AES encryptor, created when the class initializes and returned on every Aes
 * read.
 */
namespace Lorvirix.Security.Cryptography
{
    public static class Encryptions
    {
        private static IEncryption aes = new global::AesEncryption();
        public static IEncryption Aes
        {
            get
            {
                return aes;
            }
        }
    }
}
