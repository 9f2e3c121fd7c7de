using Lorvirix.Security.Cryptography;
using Xunit;

namespace Lorvirix.Tests
{
    public class EncryptionTests
    {
        [Fact]
        public void AesEncryptsAndDecryptsRoundTrip()
        {
            string cipher = Encryptions.Aes.Encrypt("Lorvirix licence ü");

            Assert.NotEqual("Lorvirix licence ü", cipher);
            Assert.NotEqual(cipher, Encryptions.Aes.Encrypt("Lorvirix licence ü"));
            Assert.Equal("Lorvirix licence ü", Encryptions.Aes.Decrypt(cipher));

            var secure = Encryptions.Aes.Encrypt(StringHelper.ToSecureString("secret"));
            Assert.Equal("secret", SecureStringHelper.ToSystemString(Encryptions.Aes.Decrypt(secure)));
        }
    }
}
