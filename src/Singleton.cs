/// <summary>
/// 普通类单例: 第一次访问时创建
/// </summary>
public class Singleton<T> where T : new()
{
    static T mInstance;

    public static T Instance
    {
        get
        {
            // The first read builds T with its parameterless constructor, and later reads return
            // that same object.
            if (mInstance == null)
                mInstance = new T();
            return mInstance;
        }
    }
}
