/*
 * String helpers shared across the runtime: ordinal and case-insensitive matching, culture-aware
 * formatting, random tokens, space-separated chunking, hex digests, and trimming and SecureString
 * conversion. The formatting culture is a static setting, and every read or use of it takes
 * cultureLock. The single random generator is likewise used only under randomLock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Security;
using System.Security.Cryptography;
using System.Text;

internal static class TextHelper
{
	public static readonly CultureInfo InvariantCulture = CultureInfo.InvariantCulture;
	private static readonly char[] alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789".ToCharArray();
	private static CultureInfo culture = InvariantCulture;
	private static readonly object cultureLock = new object();
	private static readonly RandomNumberGenerator random = RandomNumberGenerator.Create();
	private static readonly object randomLock = new object();

	[DebuggerStepThrough]
	public static CultureInfo GetCulture()
	{
		lock (cultureLock)
		{
			return (culture);
		}
	}

	[DebuggerStepThrough]
	public static void SetCulture(CultureInfo value)
	{
		lock (cultureLock)
		{
			// A null culture falls back to the invariant culture, so formatting always has a
			// culture to use.
			culture = value ?? InvariantCulture;
		}
	}

	public static bool ContainsOrdinal(IEnumerable<string> values, string value)
	{
		ArgumentValidator.ValidateNotNull(values, ResourceStrings.LookupString(-1276213651), false);
		foreach (string item in values)
		{
			// string.Equals treats two nulls as equal, so a null value matches a null item in the
			// sequence.
			if (string.Equals(item, value, StringComparison.Ordinal))
				return true;
		}
		return false;
	}

	public static bool ContainsIgnoreCase(IEnumerable<string> values, string value)
	{
		ArgumentValidator.ValidateNotNull(values, ResourceStrings.LookupString(-1276213651), false);
		foreach (string item in values)
		{
			if (string.Equals(item, value, StringComparison.OrdinalIgnoreCase))
				return true;
		}
		return false;
	}

	[DebuggerStepThrough]
	public static bool EqualsOrdinal(string left, string right)
	{
		return (string.Equals(left, right, StringComparison.Ordinal));
	}

	[DebuggerStepThrough]
	public static bool EqualsIgnoreCase(string left, string right)
	{
		return (string.Equals(left, right, StringComparison.OrdinalIgnoreCase));
	}

	[DebuggerStepThrough]
	public static string FormatCulture(string format, object[] args)
	{
		// The lock is held for the whole format call, so a concurrent SetCulture cannot change the
		// culture partway through.
		lock (cultureLock)
		{
			return (string.Format(culture, format, args));
		}
	}

	public static string RandomString(int length)
	{
		StringBuilder builder = new StringBuilder();
		lock (randomLock)
		{
			// Each output character uses four fresh random bytes read as an unsigned integer,
			// reduced modulo the 62-character alphabet. A length of zero or less returns an empty
			// string.
			byte[] buffer = new byte[4];
			for (int i = 0; i < length; i++)
			{
				random.GetBytes(buffer);
				builder.Append(alphabet[BitConverter.ToUInt32(buffer, 0) % (uint)alphabet.Length]);
			}
		}
		return (builder.ToString());
	}

	public static string ChunkByFour(string text)
	{
		return (ChunkWithSpace(text, 4));
	}

	public static string ChunkWithSpace(string text, int size)
	{
		return (ChunkWithPadding(text, size, ' '));
	}

	public static string ChunkWithPadding(string text, int size, char padding)
	{
		ArgumentValidator.ValidateNotNull(text, ResourceStrings.LookupString(-1276213602), false);
		ArgumentValidator.ValidateExclusiveRange<int>(size, ResourceStrings.LookupString(-1276213622), 0, int.MaxValue);

		// Chunks are counted from the end, so only the first chunk can be short. For "ABCDEFGHIJ"
		// with size 4, count is ceil(10/4) = 3.
		int count = (int)Math.Ceiling((double)text.Length / size);
		StringBuilder builder = new StringBuilder(count * (size + 1));
		int start = 0;

		for (int index = count; index > 0; index--)
		{
			// For the example, the end indexes come out as 10 - 12 + 4 = 2, then 6, then 10. The
			// chunks are "AB", "CDEF" and "GHIJ".
			int end = text.Length - index * size + size;
			if (builder.Length != 0)
				builder.Append(' ');

			string chunk = text.Substring(start, end - start);
			// Only the short first chunk is padded, on its left. The example gives "  AB CDEF
			// GHIJ", and empty text gives an empty string.
			builder.Append(chunk.PadLeft(size, padding));
			start = end;
		}

		return (builder.ToString());
	}

	public static byte[] GetDefaultBytes(string text)
	{
		// Encoding.Default depends on the platform, so the bytes, and the Default hash variants
		// built on this, can differ between machines.
		return (GetBytes(text, Encoding.Default));
	}

	public static byte[] GetBytes(string text, Encoding encoding)
	{
		ArgumentValidator.ValidateNotNull(text, ResourceStrings.LookupString(-1276213602), false);
		ArgumentValidator.ValidateNotNull(encoding, ResourceStrings.LookupString(-1276213570), false);
		return (encoding.GetBytes(text));
	}

	public static string ComputeMd5HexDefault(string text)
	{
		return (ComputeMd5Hex(text, Encoding.Default));
	}

	public static string ComputeMd5Hex(string text, Encoding encoding)
	{
		ArgumentValidator.ValidateNotNull(text, ResourceStrings.LookupString(-1276213602), false);
		ArgumentValidator.ValidateNotNull(encoding, ResourceStrings.LookupString(-1276213570), false);

		byte[] hash = null;
		using (MD5 algorithm = MD5.Create())
		{
			hash = algorithm.ComputeHash(GetBytes(text, encoding));
		}

		string[] parts = new string[hash.Length];
		for (int i = 0; i < hash.Length; i++)
			parts[i] = hash[i].ToString(ResourceStrings.LookupString(-1276213591));

		return (string.Concat(parts));
	}

	public static string ComputeSha1HexDefault(string text)
	{
		return (ComputeSha1Hex(text, Encoding.Default));
	}

	public static string ComputeSha1Hex(string text, Encoding encoding)
	{
		ArgumentValidator.ValidateNotNull(text, ResourceStrings.LookupString(-1276213602), false);
		ArgumentValidator.ValidateNotNull(encoding, ResourceStrings.LookupString(-1276213570), false);

		byte[] hash = null;
		using (SHA1 algorithm = SHA1.Create())
		{
			hash = algorithm.ComputeHash(GetBytes(text, encoding));
		}

		string[] parts = new string[hash.Length];
		for (int i = 0; i < hash.Length; i++)
			parts[i] = hash[i].ToString(ResourceStrings.LookupString(-1276213591));

		return (string.Concat(parts));
	}

	public static string ComputeSha256HexDefault(string text)
	{
		return (ComputeSha256Hex(text, Encoding.Default));
	}

	public static string ComputeSha256Hex(string text, Encoding encoding)
	{
		ArgumentValidator.ValidateNotNull(text, ResourceStrings.LookupString(-1276213602), false);
		ArgumentValidator.ValidateNotNull(encoding, ResourceStrings.LookupString(-1276213570), false);

		byte[] hash = null;
		using (SHA256 algorithm = SHA256.Create())
		{
			hash = algorithm.ComputeHash(GetBytes(text, encoding));
		}

		string[] parts = new string[hash.Length];
		for (int i = 0; i < hash.Length; i++)
			parts[i] = hash[i].ToString(ResourceStrings.LookupString(-1276213591));

		return (string.Concat(parts));
	}

	[DebuggerStepThrough]
	public static SecureString ToSecureString(string text)
	{
		// A null input gives null instead of an empty SecureString, so callers must check for
		// null.
		if (text == null)
			return null;

		SecureString secure = new SecureString();
		for (int i = 0; i < text.Length; i++)
			secure.AppendChar(text[i]);

		return (secure);
	}

	[DebuggerStepThrough]
	public static string TrimOrEmpty(string text)
	{
		if (text == null)
			return string.Empty;

		return (text.Trim());
	}

	[DebuggerStepThrough]
	public static string TrimToNull(string text)
	{
		// Null, empty and all-whitespace input all return null, so callers get either null or a
		// non-empty trimmed string.
		if (text == null || text.Length == 0)
			return null;

		text = text.Trim();
		if (text.Length == 0)
			return null;

		return (text);
	}
}
