/*
 * Encrypts and decrypts short strings with AES. Both the key and the IV are derived from the given
 * key text, and Cipher's Base64 output can be reversed by Decipher only with the same key text.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The trial-time file's encoding: AES with a key derived from the given key text, as Base64.
/// </summary>
internal static class BufferStore
{
    /// <summary>
    /// Fixed salt, so one key text always maps to the same derived bytes.
    /// </summary>
    static readonly byte[] Salt = Encoding.ASCII.GetBytes("Pronounce.BufferStore");

    internal static string Cipher(string text, string key)
    {
        using (SymmetricAlgorithm aes = Create(key))
        using (ICryptoTransform encryptor = aes.CreateEncryptor())
        {
            byte[] plain = Encoding.UTF8.GetBytes(text);
            return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
        }
    }

    internal static string Decipher(string text, string key)
    {
        using (SymmetricAlgorithm aes = Create(key))
        using (ICryptoTransform decryptor = aes.CreateDecryptor())
        {
            // The input must be valid Base64. A wrong key text normally makes the padding check
            // fail with a CryptographicException.
            byte[] cipher = Convert.FromBase64String(text);
            return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
        }
    }

    static SymmetricAlgorithm Create(string key)
    {
        // PBKDF2 with 1000 iterations. The first 32 bytes become the key and the next 16 become
        // the IV, so equal text and key always give equal ciphertext.
        using (var derived = new Rfc2898DeriveBytes(key, Salt, 1000))
        {
            Aes aes = Aes.Create();
            aes.Key = derived.GetBytes(32);
            aes.IV = derived.GetBytes(16);
            return aes;
        }
    }
}
