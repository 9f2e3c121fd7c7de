using System.Security;

namespace Lorvirix.Security.Cryptography
{
    /// <summary>
    /// Each Decrypt overload reverses the Encrypt overload with the same parameter type. The
    /// SecureString pair returns SecureString, so a caller can handle the message without turning
    /// it into a managed string. The string pair works on the cipher as text.
    /// </summary>
    public interface IEncryption
    {
        /// <summary>
        /// Decrypts a <c>SecureString</c> with the selected algorithm.
        /// </summary>
        /// <param name="value">The secure message to decrypt</param>
        /// <returns>The decrypted insecure message</returns>
        SecureString Decrypt(SecureString value);

        /// <summary>
        /// Decrypts a <c>string</c> representing a cipher with the selected algorithm.
        /// </summary>
        /// <param name="value">The cipher message to decrypt</param>
        /// <returns>The decrypted message</returns>
        string Decrypt(string value);

        /// <summary>
        /// Encrypts a <c>SecurString</c> with the selected algorithm.
        /// </summary>
        /// <param name="value">The insecure message to encrypt</param>
        /// <returns>The encrypted secure message</returns>
        SecureString Encrypt(SecureString value);

        /// <summary>
        /// Encrypts a message with the selected algorithm.
        /// </summary>
        /// <param name="value">The message to encrypt</param>
        /// <returns>The encrypted cipher message</returns>
        string Encrypt(string value);
    }
}
