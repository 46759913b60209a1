using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Encrypts and decrypts short texts (licence dates, keys, stored credentials) with Triple DES,
/// keyed by the MD5 hash of the given key, as base64.
/// </summary>
public static class CryptoEngine
{
    public static string Encrypt(string input, string key)
    {
        byte[] data = Encoding.UTF8.GetBytes(input);
        using (TripleDES tripleDES = Create(key))
        {
            byte[] result = tripleDES.CreateEncryptor().TransformFinalBlock(data, 0, data.Length);
            return Convert.ToBase64String(result, 0, result.Length);
        }
    }

    public static string Decrypt(string input, string key)
    {
        byte[] data = Convert.FromBase64String(input);
        using (TripleDES tripleDES = Create(key))
        {
            byte[] result = tripleDES.CreateDecryptor().TransformFinalBlock(data, 0, data.Length);
            return Encoding.UTF8.GetString(result);
        }
    }

    private static TripleDES Create(string key)
    {
        TripleDES tripleDES = TripleDES.Create();
        using (MD5 md5 = MD5.Create())
        {
            tripleDES.Key = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
        }
        tripleDES.Mode = CipherMode.ECB;
        tripleDES.Padding = PaddingMode.PKCS7;
        return tripleDES;
    }
}
