/*
 * Keeps save data in PlayerPrefs encrypted (AES with the key this class holds), so the prefs file
 * shows no plain values. A key never saved, or a value that does not decrypt, reads as the default.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
    // 暗号キー（32バイト = AES-256）
    static readonly byte[] key = Encoding.UTF8.GetBytes("Gc7#sTg0-WipeOut/AvoidStg-Key!9q");

    public static void SaveInt(string name, int value)
    {
        SaveString(name, value.ToString(CultureInfo.InvariantCulture));
    }

    public static void SaveFloat(string name, float value)
    {
        // The "R" round-trip format lets LoadFloat read back the exact float.
        SaveString(name, value.ToString("R", CultureInfo.InvariantCulture));
    }

    public static void SaveBool(string name, bool value)
    {
        // Bools are stored as 1 or 0 and read back through LoadInt.
        SaveInt(name, value ? 1 : 0);
    }

    public static void SaveString(string name, string value)
    {
        using (var aes = Aes.Create())
        {
            aes.Key = key;
            // A fresh random IV per save makes equal values store as different text; it goes in
            // front of the ciphertext because decryption needs it.
            aes.GenerateIV();
            byte[] plain = Encoding.UTF8.GetBytes(value);
            // With the default PKCS7 padding the ciphertext is the UTF-8 length rounded up to the
            // next multiple of 16 bytes: 5 bytes give 16, 16 give 32.
            byte[] cipher = aes.EncryptCbc(plain, aes.IV);
            byte[] data = new byte[aes.IV.Length + cipher.Length];
            aes.IV.CopyTo(data, 0);
            cipher.CopyTo(data, aes.IV.Length);
            PlayerPrefs.SetString(name, Convert.ToBase64String(data));
        }
    }

    public static int LoadInt(string name, int defaultValue = 0)
    {
        int value;
        // LoadString is given null as its default, and TryParse fails on null, so a missing,
        // undecryptable or non-numeric value all give defaultValue.
        return int.TryParse(LoadString(name, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
    }

    public static float LoadFloat(string name, float defaultValue = 0f)
    {
        float value;
        return float.TryParse(LoadString(name, null), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
    }

    public static string LoadString(string name, string defaultValue)
    {
        if (!PlayerPrefs.HasKey(name))
        {
            return defaultValue;
        }
        try
        {
            byte[] data = Convert.FromBase64String(PlayerPrefs.GetString(name));
            using (var aes = Aes.Create())
            {
                aes.Key = key;
                // AES blocks are 128 bits, so the first 16 bytes of the stored data are the IV.
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                // Data too short for an IV, bad Base64, or ciphertext with a wrong length or
                // padding throws here or above and lands in the catch.
                byte[] plain = aes.DecryptCbc(new ReadOnlySpan<byte>(data, iv.Length, data.Length - iv.Length), iv);
                return Encoding.UTF8.GetString(plain);
            }
        }
        catch (Exception)
        {
            // 改ざんされた値は既定値として読む
            return defaultValue;
        }
    }
}
