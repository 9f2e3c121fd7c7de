/*
 * Encrypts and authenticates byte buffers with AES-CBC and an HMAC in encrypt-then-MAC form,
 * returning IV, ciphertext and tag in one array. The static constructor picks the AES and hash
 * factories once, preferring CNG implementations when they load and work.
 * ConfigureSymmetricAlgorithm and ConfigureHashAlgorithm build fresh keyed instances on every
 * call. Decrypt recomputes the HMAC over everything before the tag plus the optional extra bytes
 * and compares it in constant time before it decrypts. One random generator, guarded by one lock,
 * supplies all IVs and generated keys.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

#pragma warning disable CS1591, SecurityIntelliSenseCS

internal sealed class AuthenticatedEncryptor
{
    /// <summary>
    /// Set once in the static constructor, which falls back to the standard Create methods, so
    /// these are never null after it finishes.
    /// </summary>
    public static readonly Func<Aes> AesFactory;
    public static readonly Func<SHA256> Sha256Factory;
    public static readonly Func<SHA512> Sha512Factory;

    static AuthenticatedEncryptor()
    {
        rng = RandomNumberGenerator.Create();
        rngSync = new Object();

        try
        {
            // CngAes is looked up by reflection; a missing or non-public type leaves AesFactory
            // null so the fallback below applies.
            var type = typeof(CngAlgorithm).Assembly.GetType("System.Security.Cryptography.CngAes", false);
            if (type != null && type.IsPublic)
            {
                var ctor = type.GetConstructor(Type.EmptyTypes);

                // The provider is probed with a 32-byte key and a 16-byte IV, and any exception is
                // swallowed by the empty catch, so an unusable CNG AES falls back to Aes.Create.
                using (var cngAes = (Aes)ctor.Invoke(null))
                {
                    cngAes.Key = new Byte[32];
                    cngAes.IV = new Byte[16];

                    // Force loading of available provider, which only happens on demand by default.
                    using (cngAes.CreateEncryptor()) { }
                }

                AesFactory = () => (Aes)ctor.Invoke(null);
            }
        }
        catch { }

        if (AesFactory == null)
            AesFactory = Aes.Create;

        try
        {
            // Hashing a small buffer proves SHA256Cng works before it is chosen; on failure
            // SHA256.Create is used. The SHA-512 block below follows the same pattern.
            using (var hash = new SHA256Cng()) hash.ComputeHash(new Byte[16]);
            Sha256Factory = () => new SHA256Cng();
        }
        catch { }

        if (Sha256Factory == null)
            Sha256Factory = SHA256.Create;

        try
        {
            using (var hash = new SHA512Cng()) hash.ComputeHash(new Byte[16]);
            Sha512Factory = () => new SHA512Cng();
        }
        catch { }

        if (Sha512Factory == null)
            Sha512Factory = SHA512.Create;
    }

    /// <summary>
    /// Fills new arrays of the requested lengths; holding rngSync keeps these fills from
    /// interleaving with other users of rng.
    /// </summary>
    public static void GenerateRandom(out Byte[] key, out Byte[] iv,
        Int32 keyLength, Int32 ivLength)
    {
        key = new Byte[keyLength];
        iv = new Byte[ivLength];

        lock (rngSync)
        {
            rng.GetBytes(key);
            rng.GetBytes(iv);
        }
    }

    /// <summary>
    /// NoOptimization keeps the JIT from reshaping the loop. The loop covers only the shorter
    /// length, and the length XOR forces a mismatch for unequal sizes: for 32 and 48 bytes, 32^48 =
    /// 16, so the result is false whatever the bytes are.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoOptimization)]
    public static Boolean ConstantTimeEquals(ArraySegment<Byte> x, ArraySegment<Byte> y)
    {
        var result = (x.Count ^ y.Count); // OK to branch, if never matching.
        for (var i = 0; i < x.Count && i < y.Count; i++)
            result |= y.Array[y.Offset + i] ^ x.Array[x.Offset + i];

        return (result == 0);
    }

    /// <summary>
    /// Feeds the bytes and then their Count as 4 big-endian bytes, so a count of 5 adds 00 00 00 05
    /// and the length is bound into the tag. A default segment with a null array throws.
    /// </summary>
    private static void HashAdd(ArraySegment<Byte> segment, HashAlgorithm hash)
    {
        if (segment.Array == null)
            throw new ArgumentException("Array and Segment can't be null.");

        hash.TransformBlock(
            segment.Array, segment.Offset, segment.Count, segment.Array, segment.Offset);

        var length = BitConverter.GetBytes(IPAddress.HostToNetworkOrder(segment.Count));
        hash.TransformBlock(length, 0, length.Length, length, 0);
    }

    /// <summary>
    /// Output is IV, ciphertext, tag. For a 20-byte plaintext PKCS7 pads to 32 bytes, so with a
    /// 16-byte IV and a 32-byte HMAC-SHA256 tag the result is 80 bytes.
    /// </summary>
    public Byte[] Encrypt(ArraySegment<Byte> plainText, ArraySegment<Byte>? extraBytes)
    {
        ArgumentValidator.ValidateNotNull(plainText, "plainText", false);

        Byte[] iv;
        ArraySegment<Byte> cipherText;

        using (var buffer = new MemoryStream())
        {
            using (var algo = this.ConfigureSymmetricAlgorithm())
            {
                // AES has a 128-bit block, so the IV is 16 bytes, drawn fresh on each call.
                var ivLength = algo.BlockSize / 8;

                iv = new Byte[ivLength];

                // Sealed code to prevent concurrency.
                lock (rngSync)
                    rng.GetBytes(iv);

                algo.IV = iv;

                using (var encryptor = algo.CreateEncryptor())
                using (var encryptStream = new CryptoStream(buffer, encryptor, CryptoStreamMode.Write))
                    encryptStream.Write(plainText.Array, plainText.Offset, plainText.Count);
            }

            // The buffer is read only after the CryptoStream is disposed, because that is when the
            // final padded block is written. The segment covers just the written bytes of the
            // stream's internal buffer.
            if (!buffer.TryGetBuffer(out cipherText))
                throw new InvalidOperationException();
        }

        Byte[] hmac;
        // The tag covers the IV, the ciphertext, and then the extra bytes with their length;
        // Decrypt hashes in the same order.
        using (var hash = this.ConfigureHashAlgorithm())
        {
            hash.TransformBlock(iv, 0, iv.Length, iv, 0);
            hash.TransformBlock(cipherText.Array, cipherText.Offset, cipherText.Count,
                cipherText.Array, cipherText.Offset);

            if (extraBytes.HasValue)
                HashAdd(extraBytes.Value, hash);

            hash.TransformFinalBlock(Array.Empty<Byte>(), 0, 0);
            hmac = hash.Hash;
        }

        var result = new Byte[iv.Length + cipherText.Count + hmac.Length];

        Array.Copy(iv, result, iv.Length);
        Array.Copy(cipherText.Array, cipherText.Offset, result, iv.Length, cipherText.Count);
        Array.Copy(hmac, 0, result, iv.Length + cipherText.Count, hmac.Length);

        return result;
    }

    /// <summary>
    /// For the 80-byte example the tag sits at offset 48, the IV at 0 to 15 and the encrypted bytes
    /// at 16 to 47. The result is a segment over the stream's internal buffer.
    /// </summary>
    public ArraySegment<Byte> Decrypt(ArraySegment<Byte> cipherText, ArraySegment<Byte>? extraBytes)
    {
        Int32 hmacLength;

        using (var hash = this.ConfigureHashAlgorithm())
        {
            hmacLength = hash.HashSize / 8;

            // This check comes before the tag segment is built, since an input shorter than the
            // tag would give that segment a negative offset.
            if (cipherText.Count < hmacLength)
                throw new CryptographicException("Corrupt HMAC.");

            var hmac = new ArraySegment<Byte>(
                cipherText.Array, cipherText.Offset + (cipherText.Count - hmacLength), hmacLength);

            // Segment ends up *before* HMAC bytes.
            hash.TransformBlock(
                cipherText.Array, cipherText.Offset, cipherText.Count - hmac.Count,
                cipherText.Array, cipherText.Offset);

            if (extraBytes.HasValue)
                HashAdd(extraBytes.Value, hash);

            hash.TransformFinalBlock(Array.Empty<Byte>(), 0, 0);

            // A changed message or wrong extra bytes fail here, before the CBC padding is ever
            // checked.
            if (!AuthenticatedEncryptor.ConstantTimeEquals(hmac, new ArraySegment<Byte>(hash.Hash)))
                throw new CryptographicException("Corrupt message.");
        }

        using (var algo = this.ConfigureSymmetricAlgorithm())
        using (var buffer = new MemoryStream())
        {
            var ivLength = algo.BlockSize / 8;

            // The IV length is known only once the AES instance exists. An input exactly as long
            // as the IV plus the tag leaves zero encrypted bytes.
            if (cipherText.Count < hmacLength + ivLength)
                throw new CryptographicException("Corrupt IV.");

            var iv = new ArraySegment<Byte>(
                cipherText.Array, cipherText.Offset + 0, ivLength);

            var encrypted = new ArraySegment<Byte>(
                cipherText.Array, cipherText.Offset + iv.Count, cipherText.Count - (iv.Count + hmacLength));

            var ivArray = new Byte[iv.Count];

            Array.Copy(iv.Array, iv.Offset, ivArray, 0, ivArray.Length);
            algo.IV = ivArray;

            using (var decryptor = algo.CreateDecryptor())
            using (var decryptStream = new CryptoStream(buffer, decryptor, CryptoStreamMode.Write))
                decryptStream.Write(encrypted.Array, encrypted.Offset, encrypted.Count);

            if (!buffer.TryGetBuffer(out var plainText))
                throw new InvalidOperationException();

            return plainText;
        }
    }

    /// <summary>
    /// Returns a new instance that the caller disposes; a 16-byte encKey gives AES-128 and a
    /// 32-byte one AES-256.
    /// </summary>
    private SymmetricAlgorithm ConfigureSymmetricAlgorithm()
    {
        var algo = AuthenticatedEncryptor.AesFactory();

        algo.KeySize = this.encKey.Length * 8;
        algo.Key = this.encKey;
        algo.Mode = CipherMode.CBC;
        algo.Padding = PaddingMode.PKCS7;

        return algo;
    }

    /// <summary>
    /// Keys of 32 bytes or fewer, or a set useLargerHMAC, get HMAC-SHA256 with a 32-byte tag;
    /// otherwise HMAC-SHA384 with a 48-byte tag. Both directions take the tag length from this
    /// choice.
    /// </summary>
    private HashAlgorithm ConfigureHashAlgorithm()
    {
        // HMAC shouldn't require full collision resistance (although it helps).
        if (this.hmacKey.Length <= 256 / 8 || this.useLargerHMAC)
            return new HMACSHA256(this.hmacKey);

        return new HMACSHA384(this.hmacKey);
    }

    private readonly Byte[] encKey;
    private readonly Byte[] hmacKey;
    private readonly Boolean useLargerHMAC;

    /// <summary>
    /// encKey must be 16 or 32 bytes, so a 24-byte key is rejected; hmacKey has no length check.
    /// </summary>
    public AuthenticatedEncryptor(Byte[] encKey, Byte[] hmacKey, Boolean largerHMAC = false)
    {
        ArgumentValidator.ValidateNotNull(encKey, "encKey", false);
        ArgumentValidator.ValidateNotNull(hmacKey, "hmacKey", false);

        this.encKey = encKey;
        this.hmacKey = hmacKey;
        this.useLargerHMAC = largerHMAC;

        if (this.encKey.Length != 128 / 8 && this.encKey.Length != 256 / 8) // NIST minimum strength.
            throw new ArgumentException("Encryption key has unexpected length.");
    }

    /// <summary>
    /// Shared by all instances and by GenerateRandom; every use is under rngSync.
    /// </summary>
    private static readonly RandomNumberGenerator rng;
    private static readonly Object rngSync;
}
