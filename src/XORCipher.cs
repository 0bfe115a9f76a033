/*
 * Reversible text scrambling with a repeating fixed key: Encrypt XORs the UTF-8 bytes and writes
 * them as hex, two characters per byte. Decrypt reverses both steps, because a second XOR with the
 * same key byte restores each byte.
 */
using System;
using System.Text;

public static class XORCipher
{
	private const string key = "Fabryka samochodow";

	public static string Encrypt(string s)
	{
		byte[] bytes = Xor(Encoding.UTF8.GetBytes(s));
		return Convert.ToHexString(bytes);
	}

	public static string Decrypt(string s)
	{
		byte[] bytes = Xor(Convert.FromHexString(s));
		return Encoding.UTF8.GetString(bytes);
	}

	private static byte[] Xor(byte[] bytes)
	{
		byte[] keyBytes = Encoding.UTF8.GetBytes(key);
		for (int i = 0; i < bytes.Length; i++)
		{
			bytes[i] ^= keyBytes[i % keyBytes.Length];
		}
		return bytes;
	}
}
