/// <summary>
/// 普通类单例(与 Singleton 相同)
/// </summary>
public class SingletonTemplate<T> : Singleton<T> where T : new()
{
}
