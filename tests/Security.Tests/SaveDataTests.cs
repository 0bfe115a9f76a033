/*
 * Round-trips the save-game building blocks without starting the game. It checks Big_Integer
 * arithmetic beyond the ulong range and its byte form, the XOR string cipher, and a
 * BinaryFormatter-serialized SaveGameData that CryptographyClass encrypts and that travels as
 * Base64.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Newtonsoft.Json;
using Xunit;

namespace Security.Tests
{
	public class SaveDataTests
	{
		[Fact]
		public void MoneyIsAddedSubtractedComparedAndSaved()
		{
			Big_Integer money = 10000;
			// 10000 + 18446744073709551615 - 5000 = 18446744073709556615, which is past ulong's
			// maximum.
			money = money + ulong.MaxValue;
			money = money - 5000UL;

			Assert.Equal("18446744073709556615", money.ToString());
			Assert.True(money > (Big_Integer)ulong.MaxValue);
			Assert.True(money >= (Big_Integer)ulong.MaxValue);
			Assert.False(money < 1000);
			Assert.Equal(5000L, Convert.ToInt64((Big_Integer)10000UL - 5000UL));

			// The bytes from getBytes, sent through Base64 and back, rebuild the same number.
			Big_Integer loaded = new Big_Integer(Convert.FromBase64String(Convert.ToBase64String(money.getBytes())));
			Assert.Equal(money.ToString(), loaded.ToString());
		}

		[Fact]
		public void SaveGameCiphersGiveBackWhatWasSaved()
		{
			// The value is JSON-encoded before encryption, so decrypting and then deserializing a
			// string gives back the original text; an empty input decrypts to empty.
			string value = JsonConvert.SerializeObject("{\"level\":3}");
			string stored = XORCipher.Encrypt(value);
			Assert.NotEqual(value, stored);
			Assert.Equal("{\"level\":3}", JsonConvert.DeserializeObject<string>(XORCipher.Decrypt(stored)));
			Assert.Equal(string.Empty, XORCipher.Decrypt(string.Empty));

			SaveGameData data = new SaveGameData();
			data.dictionary["money"] = (Big_Integer)123456789UL;
			data.dictionary["crystals"] = 45L;
			BinaryFormatter formatter = new BinaryFormatter();
			MemoryStream saved = new MemoryStream();
			formatter.Serialize(saved, data);
			// Serialize, encrypt, then Base64; loading undoes the same steps in reverse order.
			string blob = Convert.ToBase64String(CryptographyClass.Encrypt(saved.ToArray()));

			byte[] decrypted = CryptographyClass.Decrypt(Convert.FromBase64String(blob));
			SaveGameData loaded = (SaveGameData)formatter.Deserialize(new MemoryStream(decrypted));
			Assert.Equal("123456789", loaded.dictionary["money"].ToString());
			Assert.Equal(45L, loaded.dictionary["crystals"]);
		}
	}
}
