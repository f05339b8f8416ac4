/*
 * Turns text into the Base64 of its AES-CBC ciphertext and back, using a key that
 * PasswordDeriveBytes derives from a passphrase and a salt. The short methods pass one fixed set
 * of settings to the full ones. Because both the key and the vector are fixed, equal texts give
 * equal ciphertexts.
 */
using System;
using System.Security.Cryptography;
using System.Text;

// Encrypts the saved values. PlayerPrefs keys are encrypted names too, so the same text must always give the same result.
public static class Shifr
{
	public static string Encrypt(string plainText)
	{
		return Encrypt(plainText, "PASSPHRASE", "SALT", "SHA1", 2, "16CHARSLONG12345", 256);
	}

	public static string Decrypt(string cipherText)
	{
		return Decrypt(cipherText, "PASSPHRASE", "SALT", "SHA1", 2, "16CHARSLONG12345", 256);
	}

	public static string Encrypt(string plainText, string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize)
	{
		using (Aes aes = Key(passPhrase, saltValue, hashAlgorithm, passwordIterations, keySize))
		{
			return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), Encoding.ASCII.GetBytes(initVector)));
		}
	}

	public static string Decrypt(string cipherText, string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize)
	{
		using (Aes aes = Key(passPhrase, saltValue, hashAlgorithm, passwordIterations, keySize))
		{
			// Wrong settings or damaged text usually make DecryptCbc throw CryptographicException;
			// text that is not Base64 throws FormatException.
			return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(cipherText), Encoding.ASCII.GetBytes(initVector)));
		}
	}

	static Aes Key(string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, int keySize)
	{
		Aes aes = Aes.Create();
		// keySize is in bits: 256 gives 32 key bytes, which means AES-256.
		aes.Key = new PasswordDeriveBytes(passPhrase, Encoding.ASCII.GetBytes(saltValue), hashAlgorithm, passwordIterations).GetBytes(keySize / 8);
		return aes;
	}
}
