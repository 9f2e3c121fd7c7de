/*
 * Base for encryptors: subclasses supply only the two string cores, and every public overload
 * funnels into them.
 */
using System.Security;

namespace Lorvirix.Security.Cryptography
{
public abstract class Encryption : IEncryption
{
    protected abstract string DecryptCore(string value);
    protected abstract string EncryptCore(string value);
    /// <summary>
    /// SecureString input becomes an ordinary string for the core, and the result is wrapped into a
    /// SecureString again.
    /// </summary>
    public SecureString Decrypt(SecureString value) { return StringHelper.ToSecureString(this.DecryptCore(SecureStringHelper.ToSystemString(value))); }
    public string Decrypt(string value) { return this.DecryptCore(value); }
    public SecureString Encrypt(SecureString value) { return StringHelper.ToSecureString(this.EncryptCore(SecureStringHelper.ToSystemString(value))); }
    public string Encrypt(string value) { return this.EncryptCore(value); }
}
}
