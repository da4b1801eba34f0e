/*
 * Singleton front for encrypting requests and decrypting replies; it accepts only EncryType.DES
 * and hands the data straight to EncryDES.
 */
using System;

/// <summary>
/// 加密管理器: 请求数据加密, 返回数据解密(协议使用 DES)
/// </summary>
public class EncryManager : SingletonBehaviour<EncryManager>
{
    /// <summary>
    /// Encrypt has no default type, unlike Decrypt, which assumes DES; any other type throws
    /// NotSupportedException.
    /// </summary>
    public string Encrypt(string data, EncryType encryType)
    {
        if (encryType != EncryType.DES)
            throw new NotSupportedException(encryType.ToString());
        return EncryDES.Encrypt(data);
    }

    public string Decrypt(string data, EncryType encryType = EncryType.DES)
    {
        if (encryType != EncryType.DES)
            throw new NotSupportedException(encryType.ToString());
        return EncryDES.Decrypt(data);
    }
}
