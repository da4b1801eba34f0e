/*
 * Builds resource file paths and URLs from a location, a resource source, a game name and a mould.
 * GetResourcePath joins a base chosen by location, a directory chosen by source, an optional extra
 * path, and the file name or its MD5 hex. Editor paths follow the project folder layout. Bundle
 * paths start with a root made from the channel and the server code version, add the bundle
 * version only for network addresses, and then add the platform.
 */
using UnityEngine;
using System.Text;
using System.IO;
using System.Security.Cryptography;


public class ResourcesHelper
{
    /// <summary>
    /// 获取资源位置 -- >  根据是从 Net 还是 Resources 都适用 
    /// </summary>
    public static string GetResourcePath(ResourceSource source, string game_name, string mould, string source_name, ResourceLocation fromwhere, bool md5 = false, string additional_path = "")
    {
        // With md5 true the file name is replaced by its 32-character lowercase hex digest from
        // GetMd5.
        return GetResourcePath_Base(fromwhere) + GetResourceDirectory(source, game_name, mould, fromwhere) + additional_path + (md5 ? GetMd5(source_name) : source_name);
    }
    /// <summary>
    /// 获取资源基础位置-->根据是从 Net 还是 Resources 都适用 
    /// </summary>
    public static string GetResourcePath_Base(ResourceLocation fromwhere)
    {
        if (fromwhere == ResourceLocation.Net)
        {
            return GameConfig.cDownAddress;
        }
        else if (fromwhere == ResourceLocation.Editor_Resource)
        {
            return Application.dataPath + "/";
        }
        else if (fromwhere == ResourceLocation.Local_Bundle_Cache)
        {
            return Application.temporaryCachePath + "/";
        }
        else if (fromwhere == ResourceLocation.Local_Bundle_StreamingAssets)
        {
            return Application.streamingAssetsPath + "/";
        }
        // Any other location gives an empty base, leaving only the directory and the name.
        return string.Empty;
    }

    /// <summary>
    /// 获取资源文件的目录-->根据是从 Net 还是 Resources 都适用 
    /// </summary>
    private static string GetResourceDirectory(ResourceSource source, string game_name, string mould, ResourceLocation fromwhere)
    {
        if (fromwhere == ResourceLocation.Editor_Resource)
        {
            return GetEditor_ResourceDirectory(source, game_name, mould);
        }
        return GetBundle_ResourceDirectory(source, game_name, mould, fromwhere);
    }
    private static string GetEditor_ResourceDirectory(ResourceSource source, string name, string mould)
    {
        string result = string.Empty;
        if (source == ResourceSource.plug)
        {
            // The plug path is fixed; name and mould are not used for it.
            result = "AR_Plug/Bundle_Resource/Resources/ar_plug_res/";
            return result;
        }

        // Drops the first five characters of mould, so mould needs at least five characters or
        // Substring throws. Example: Cards with Mould1 gives
        // Game/Cards/Bundle_Resource/Mould_1/Resources/cards_mould1/.
        string mould_num = mould.Substring(5, mould.Length - 5);
        if (source == ResourceSource.lobby)
        {
            result = "AR_Lobby/" + name + "/Bundle_Resource/Mould_" + mould_num + "/Resources/" + name.ToLower() + "_" + mould.ToLower() + "/";
        }
        else if (source == ResourceSource.game)
        {
            result = "Game/" + name + "/Bundle_Resource/Mould_" + mould_num + "/Resources/" + name.ToLower() + "_" + mould.ToLower() + "/";
        }
        return result;
    }
    private static string GetBundle_ResourceDirectory(ResourceSource source, string name, string mould, ResourceLocation fromwhere)
    {
        // A source other than plug, lobby or game adds nothing after the version folders.
        string result = GetResource_Version_Path(fromwhere);
        if (source == ResourceSource.plug)
        {
            result += "AR_Plug/ar_plug_res/";
        }
        else if (source == ResourceSource.lobby)
        {
            result += "AR_Lobby/" + name + "/" + name.ToLower() + "_" + mould.ToLower() + "/";
        }
        else if (source == ResourceSource.game)
        {
            result += "Game/" + name + "/" + name.ToLower() + "_" + mould.ToLower() + "/";
        }
        return result;
    }
    /// <summary>
    /// 获取资源加载的文件夹 -- >  根据是从 Net 还是 Resources 都适用 
    /// </summary>
    public static string GetResource_Version_Path(ResourceLocation fromwhere)
    {
        string result = GetResourceRootName() + "/";
        if (fromwhere == ResourceLocation.Net)
        {
            // Only network paths carry the bundle version, so cache and streaming asset paths do
            // not change between bundle versions.
            result += GameConfig.gPlug_Conf.sdk_bundle_version + "/";
        }
        result += GameHelper.GetPlatformString() + "/";
        return result;
    }
    /// <summary>
    /// 获取资源加载的文件夹 -- >  根据是从 Net 还是 Resources 都适用 
    /// </summary>
    public static string GetResourceRootName()
    {
        // Example: channel 3 and server code version 2 give the root 3_2.
        return GameConfig.gPlug_Conf.channel_id + "_" + GameConfig.gPlug_Conf.server_code_version;
    }
    /// <summary>
    /// 获取本地化文件目录
    /// </summary>
    public static string GetSaveBundlePath(string path)
    {
        // Same base as the Local_Bundle_Cache location, so saved bundles land in the cache tree.
        return Application.temporaryCachePath + "/" + path;
    }
    /// <summary>
    /// 获取服务器文件目录
    /// </summary>
    /// <param name="bundle"></param>
    /// <returns></returns>
    public static string GetResourcePath_Net(Data_Bundle bundle)
    {
        return GameConfig.cDownAddress + bundle.bundle_net_path;
    }
    /// <summary>
    /// 获取文件MD5 
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static string GetMd5(string name)
    {
        // Hashes the UTF-8 bytes of the name; each of the 16 digest bytes becomes two lowercase
        // hex digits.
        byte[] input = Encoding.UTF8.GetBytes(name);
        byte[] output;
        using (MD5 md5 = MD5.Create())
        {
            output = md5.ComputeHash(input);
        }

        // Create a new Stringbuilder to collect the bytes 
        // and create a string. 
        StringBuilder sBuilder = new StringBuilder(40);

        // Loop through each byte of the hashed data  
        // and format each one as a hexadecimal string. 
        for (int i = 0; i < output.Length; i++)
        {
            sBuilder.Append(output[i].ToString("x2"));
        }
        return sBuilder.ToString();
    }
    //是否是下载的bundle
    public static bool IsDownloadBundle()
    {
        return ResourceManager.gResourceLocation == ResourceLocation.Local_Bundle_Cache;
    }
    //是否是预加载的bundle
    public static bool IsPreloadBundle()
    {
        // Every location except the editor resource folder counts as bundle loading.
        return ResourceManager.gResourceLocation != ResourceLocation.Editor_Resource;
    }
}
