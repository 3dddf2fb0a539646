/*
 * Encrypts and decrypts strings with DES and returns Base64 text. Both the key and the IV come
 * from xkey, so DESUNCryp can only read what DESCryp wrote with the same xkey. Plain text goes in
 * through a StreamWriter and comes back out through a StreamReader.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.IO;
using System;


public class byDes
{
    /// <summary>
    /// DES needs an 8-byte key and IV, so this must be exactly eight characters, each in the range
    /// 0 to 255.
    /// </summary>
    static string xkey = "CHANGEME";

    public static byte[] Byte8(string deger)
    {
        // Each character becomes one byte; Convert.ToByte throws OverflowException for characters
        // above 255.
        char[] C = deger.ToCharArray();
        byte[] B = new byte[C.Length];
        for (int i = 0; i < B.Length; i++)
        {
            B[i] = Convert.ToByte(C[i]);
        }
        return B;
    }

    public static string DESCryp(string strGiris)
    {
        string str = string.Empty;
        byte[] passByte = Byte8(xkey);
        byte[] ivByte = Byte8(xkey);
        DESCryptoServiceProvider dESCrypto = new DESCryptoServiceProvider();
        MemoryStream MemStream = new MemoryStream();
        CryptoStream CryptStream = new CryptoStream(MemStream,
        dESCrypto.CreateEncryptor(passByte, ivByte), CryptoStreamMode.Write);
        StreamWriter StreamWrite = new StreamWriter(CryptStream);
        StreamWrite.Write(strGiris);
        // The writer is flushed before FlushFinalBlock so all its buffered text is encrypted and
        // padded into the last block.
        StreamWrite.Flush();
        CryptStream.FlushFinalBlock();
        StreamWrite.Flush();
        // GetBuffer can be longer than the data, so only Length bytes are encoded.
        str = Convert.ToBase64String(MemStream.GetBuffer(), 0, (int)MemStream.Length);
        StreamWrite.Dispose();
        CryptStream.Dispose();
        MemStream.Dispose();
        return str;
    }

    public static string DESUNCryp(string strGiris)
    {
        try
        {
            string str = string.Empty;
            byte[] passByte = Byte8(xkey);
            byte[] ivByte = Byte8(xkey);
            DESCryptoServiceProvider dESCrypto = new DESCryptoServiceProvider();
            MemoryStream MemStream = new MemoryStream(Convert.FromBase64String(strGiris));
            CryptoStream CryptStream = new CryptoStream(MemStream,
            dESCrypto.CreateDecryptor(passByte, ivByte), CryptoStreamMode.Read);
            StreamReader StreamRead = new StreamReader(CryptStream);
            str = StreamRead.ReadToEnd();
            StreamRead.Dispose();
            CryptStream.Dispose();
            MemStream.Dispose();
            return str;
        }
        catch
        {
            // Bad Base64, a wrong key and broken padding all end here as an empty string.
            return string.Empty;
        }
    }
}
