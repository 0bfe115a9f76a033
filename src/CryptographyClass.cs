/*
 * AES-CBC encryption and decryption of byte arrays; the 32-byte key is the SHA-256 and the 16-byte
 * IV the MD5 of one constant string, so Decrypt reverses Encrypt.
 */
using System.Security.Cryptography;
using System.Text;

public static class CryptographyClass
{
	private const string password = "Zapis gry fabryki samochodow";

	private static readonly byte[] key = SHA256.HashData(Encoding.UTF8.GetBytes(password));

	private static readonly byte[] iv = MD5.HashData(Encoding.UTF8.GetBytes(password));

	public static byte[] Encrypt(byte[] data)
	{
		using (Aes aes = Aes.Create())
		{
			aes.Key = key;
			return aes.EncryptCbc(data, iv);
		}
	}

	public static byte[] Decrypt(byte[] data)
	{
		using (Aes aes = Aes.Create())
		{
			aes.Key = key;
			return aes.DecryptCbc(data, iv);
		}
	}
}
