/*
 * Turns text into UTF-8 bytes, encrypts them with DES under a fixed key and IV built from ASCII
 * strings, and writes the ciphertext as uppercase hex; Decrypt runs the same steps in reverse.
 */
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 协议的 DES 编解码: 文本 -> DES(CBC, PKCS7) -> 十六进制文本, 以及反向.
/// 十六进制输出可以原样放进表单(data=...)中传输; 游戏服务器使用同一个文件
/// </summary>
public static class EncryDES
{
    static readonly byte[] mKey = Encoding.ASCII.GetBytes("ArPlugK1");
    static readonly byte[] mIV = Encoding.ASCII.GetBytes("ArPlugIV");

    public static string Encrypt(string text)
    {
        using (DES des = DES.Create())
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            // PKCS7 padding always adds 1 to 8 bytes, so 5 input bytes become 8 bytes, or 16 hex
            // characters.
            return Convert.ToHexString(des.CreateEncryptor(mKey, mIV).TransformFinalBlock(data, 0, data.Length));
        }
    }

    public static string Decrypt(string hex)
    {
        using (DES des = DES.Create())
        {
            // Surrounding whitespace is trimmed first; an odd-length or non-hex string makes
            // FromHexString throw.
            byte[] data = Convert.FromHexString(hex.Trim());
            return Encoding.UTF8.GetString(des.CreateDecryptor(mKey, mIV).TransformFinalBlock(data, 0, data.Length));
        }
    }
}
