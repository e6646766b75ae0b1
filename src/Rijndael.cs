/*
 * Encryption of the save files (Data.cs): AES with a 256-bit key derived from the key string,
 * authenticated, so a wrong key or damaged bytes throw instead of giving text. Layout of the
 * bytes: nonce (12), tag (16), cipher text.
 */
using System;
using System.Security.Cryptography;
using System.Text;

public class Rijndael
{
    public byte[] Encrypt(string text, string key)
    {
        byte[] plain = Encoding.UTF8.GetBytes(text);
        byte[] result = new byte[28 + plain.Length];
        RandomNumberGenerator.Fill(result.AsSpan(0, 12));
        using (AesGcm aes = new AesGcm(Key(key), 16))
            aes.Encrypt(result.AsSpan(0, 12), plain, result.AsSpan(28), result.AsSpan(12, 16));
        return result;
    }

    public string Decrypt(byte[] data, string key)
    {
        byte[] plain = new byte[data.Length - 28];
        using (AesGcm aes = new AesGcm(Key(key), 16))
            aes.Decrypt(data.AsSpan(0, 12), data.AsSpan(28), data.AsSpan(12, 16), plain);
        return Encoding.UTF8.GetString(plain);
    }

    static byte[] Key(string key)
    {
        return SHA256.HashData(Encoding.UTF8.GetBytes(key));
    }
}
