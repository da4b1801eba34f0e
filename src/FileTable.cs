/*
 * Static helpers for local files: reading text with an empty-string fallback, writing bytes or
 * text after creating the folder, and copying a StreamingAssets file into the temporary cache
 * path.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// 本地文件读写
/// </summary>
public class FileTable
{
    /// <summary>
    /// 读取文件, 文件不存在时返回空字符串
    /// </summary>
    public static string ReadFile(string path)
    {
        // A missing file and an empty file both give string.Empty, so callers cannot tell them
        // apart.
        if (!File.Exists(path))
            return string.Empty;
        return File.ReadAllText(path);
    }

    public static void SaveFile(string path, byte[] data)
    {
        // Creates every missing folder on the path; WriteAllBytes then replaces any existing file.
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, data);
    }

    public static void SaveFile(string path, string data)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, data);
    }

    /// <summary>
    /// 把 StreamingAssets 中的文件复制到缓存目录(Android 下只能通过 WWW 读取)
    /// </summary>
    public static void MoveStreamFileToCache(string name)
    {
        string source = Application.streamingAssetsPath + "/" + name;
        byte[] data;
        if (Application.platform == RuntimePlatform.Android)
        {
            WWW www = new WWW(source);
            // Spins on the calling thread until the download finishes, so the method returns only
            // once all bytes are loaded.
            while (!www.isDone) { }
            data = www.bytes;
        }
        else
        {
            data = File.ReadAllBytes(source);
        }
        // Keeps the same relative name under the cache root, so "a/b.txt" lands in
        // temporaryCachePath/a/b.txt, and SaveFile creates the subfolder.
        SaveFile(Application.temporaryCachePath + "/" + name, data);
    }
}
