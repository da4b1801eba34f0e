/*
 * Loads assets either from Resources or from asset bundles, selected by the static
 * gResourceLocation. Loaded bundles are kept in mTotalBundles keyed by bundle MD5 with a reference
 * count, while per-source dictionaries (plug, lobby, game) map a flattened asset path to the
 * bundle and asset name that hold it. GetResource resolves an asset through those tables or a
 * Resources path, and instantiates it when it is a GameObject.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 游戏资源管理
/// </summary>
public class ResourceManager : SingletonBehaviour<ResourceManager>
{
    public Dictionary<string, Game_Res> mPlugRes;
    public Dictionary<string, Game_Res> mLobbyRes;
    public Dictionary<string, Game_Res> mGameRes;
    /// <summary>
    /// Keyed by bundle_md5; each entry counts how many LoadResourceBundle calls referred to that
    /// bundle.
    /// </summary>
    public Dictionary<string, BundleCount> mTotalBundles = new Dictionary<string, BundleCount>();

    protected override void DoInit()
    {
        mTotalBundles.Clear();
    }
    /// <summary>
    /// 读取资源方式
    /// </summary>
    public static ResourceLocation gResourceLocation = ResourceLocation.Local_Bundle_Cache;
    /// <summary>
    /// 加载单个bundle资源
    /// </summary>
    public void LoadResourceBundle(ResourceSource source_from, Data_Bundle data,System.Action<BundleRequest> call_back)
    {
        // AR data bundles return here without calling call_back, so the caller gets no request for
        // them.
        if (data.is_ardata == 1) // EasyAR资源不读入内存
            return;
        /*防止重复加载*/
        if (mTotalBundles.ContainsKey(data.bundle_md5))
        {
            BundleCount count = mTotalBundles[data.bundle_md5];
            count.Add();
            // A repeat request only bumps the count and passes null, meaning no load is pending.
            call_back(null);//意味着这次没有真正的request请求
            return;
        }
        /*开始加载bundle*/
        string data_url = ResourcesHelper.GetResourcePath_Base(gResourceLocation) + data.bundle_local_path;
        AssetBundleCreateRequest abcr = AssetBundle.LoadFromFileAsync(data_url);
        // The entry is added only when CallBack_LoadBundleOver fires with the loaded bundle,
        // starting its count at 1.
        call_back(new BundleRequest(data, abcr, CallBack_LoadBundleOver));//返回一个自定义的类
    }
    /// <summary>
    /// bundle加载完成以后的回调
    /// </summary>
    void CallBack_LoadBundleOver(Data_Bundle data, AssetBundle bundle)
    {
        mTotalBundles.Add(data.bundle_md5, new BundleCount(data,bundle));
    }
    /// <summary>
    /// 载入游戏资源集合
    /// </summary>
    public void LoadGameRes(ResourceSource source_from,Dictionary<string,Game_Res> res)
    {
        Dictionary<string, Game_Res> lastList = GetResBundleList(source_from);
        // The previous dictionary for this source is cleared before being replaced, so any holder
        // of the old reference sees it empty.
        if (lastList != null) lastList.Clear();
        if (source_from == ResourceSource.plug)
            mPlugRes = res;
        else if (source_from == ResourceSource.lobby)
            mLobbyRes = res;
        else if (source_from == ResourceSource.game)
            mGameRes = res;
    }
    /// <summary>
    /// 释放某一来源的资源集合
    /// </summary>
    public void ReleaseResourceBundle(ResourceSource source_from)
    {
        Dictionary<string, Game_Res> lastList = GetResBundleList(source_from);
        // Only empties the lookup table; loaded bundles and their counts in mTotalBundles are left
        // as they are.
        if (lastList != null) lastList.Clear();
    }

    /// <summary>
    /// 获取资源
    /// </summary>
    public T GetResource<T>(ResourceSource source_from, string source_type, string source_name, bool package_resource = false) where T : Object
    {
        Object target_t = GetAsset<Object>(source_from, source_type, source_name, package_resource);
        if (target_t == null)
        {
            Debug.LogError(source_name + " is null");
            return null;
        }
        // Asking for GameObject returns a named clone of the prefab rather than the prefab itself.
        if (typeof(T) == typeof(GameObject))
        {
            T t_go = Instantiate(target_t) as T;
            t_go.name = source_name;
            return t_go;
        }
        else if (target_t is GameObject)/*逻辑控制需要*/
        {
            // A component type requested from a prefab instantiates the prefab and returns that
            // component from the clone, or null if the clone lacks it; the clone stays in the
            // scene either way.
            GameObject t_go = Instantiate(target_t) as GameObject;
            t_go.name = source_name;
            return t_go.GetComponent(typeof(T)) as T;
        }
        // Non-GameObject assets such as textures or clips are returned as loaded, without
        // instantiating.
        return target_t as T;
    }
    Dictionary<string, Game_Res> GetResBundleList(ResourceSource source_from)
    {
        if (source_from == ResourceSource.plug)
            return mPlugRes;
        else if (source_from == ResourceSource.lobby)
            return mLobbyRes;
        else if (source_from == ResourceSource.game)
            return mGameRes;
        // Any other source yields null.
        return null;
    }
    T GetAsset<T>(ResourceSource source_from, string source_type, string source_name, bool package_resource) where T : Object
    {
        // Editor_Resource reads everything from Resources; every other location goes through
        // bundles, except package resources.
        if (gResourceLocation == ResourceLocation.Editor_Resource)
            return GetAssetFromResource<T>(source_from, source_type, source_name, package_resource);
        else
            return GetAssetFromBundle<T>(source_from, source_type, source_name, package_resource);
    }

    T GetAssetFromResource<T>(ResourceSource source_from, string source_type, string source_name, bool package_resource) where T : Object
    {
        string path = string.Empty;
        if (source_from == ResourceSource.plug)
        {
            // Plug assets live under ar_plug/ or ar_plug_res/; others use the lower-cased scene
            // name, plus "_" and the mould id when not packaged, e.g. scene "Lobby" with mould
            // "M1" gives "lobby_m1/".
            path = package_resource ? "ar_plug/" : "ar_plug_res/";
        }
        else
        {
            path = package_resource ?Singleton<GlobalDataManager>.Instance.enter_scene_info.enter_scene_name.ToLower() + "/"
                                    : Singleton<GlobalDataManager>.Instance.enter_scene_info.enter_scene_name.ToLower() + "_" 
                                    + Singleton<GlobalDataManager>.Instance.enter_scene_info.enter_scene_mould_id.ToLower() + "/";
        }
        // The final path is folder + type prefix + name, e.g. "ar_plug/" + "prefab/logic/" +
        // "mainlogic".
        return Resources.Load(path + source_type + source_name,typeof(T)) as T;
    }
    T GetAssetFromBundle<T>(ResourceSource source_from, string source_type, string source_name, bool package_resource) where T : Object
    {
        /*如果使用基础包的资源*/
        if (package_resource)
            return GetAssetFromResource<T>(source_from, source_type, source_name, package_resource);

        /*不使用基础包的资源就需要去bundle里面找*/
        Dictionary<string, Game_Res> game_list = GetResBundleList(source_from);
        // Bundle tables use the flattened path as key: "prefab/ui/" + "Login" becomes
        // "prefab_ui_login".
        string locationBundle = (source_type + source_name).Replace("/", "_").ToLower();
        if (!game_list.ContainsKey(locationBundle))
        {
            Debug.LogError(source_type + source_name);
            return null;
        }
        Game_Res info = game_list[locationBundle];
        // info.bundle_name must equal the MD5 key under which LoadResourceBundle stored the loaded
        // bundle; a bundle not yet loaded makes this indexer throw KeyNotFoundException.
        return mTotalBundles[info.bundle_name].bundle.LoadAsset<T>(info.bundle_res_name);
    }

}

/// <summary>
/// 计数bundle
/// </summary>
public class BundleCount
{
    public Data_Bundle bundle_data;
    public int count;
    public AssetBundle bundle;
    public BundleCount(Data_Bundle data,AssetBundle bundle)
    {
        // A new entry starts with one reference; Add and Reduce only adjust count and never unload
        // the bundle.
        count = 1;
        bundle_data = data;
        this.bundle = bundle;
    }
    public void Add()
    {
        count++;
    }
    public void Reduce()
    {
        count--;
    }
}
//资源类型
public class SourceType
{
    /*音效*/
    public const string Sound = "audio/";
    /*物体*/
    public const string Prefab = "prefab/";
    /*配置*/
    public const string Config = "config/";
    /*贴图资源*/
    public const string Texture = "texture/";
    /*逻辑控制层*/
    public const string Logic = "prefab/logic/";
    /*特效资源*/
    public const string Effect = "prefab/effect/";
    /*模型预制*/
    public const string Model = "prefab/model/";
    /*UI预制*/
    public const string UI = "prefab/ui/";
    /*EMS预制*/
    public const string EMS = "prefab/ems/";
    /*奖券预制*/
    public const string Voucher = "prefab/voucher/";
    /*兑换预制*/
    public const string Exchange = "prefab/exchange/";
    /*奖品预制*/
    public const string Award = "prefab/award/";
    /*背包预制*/
    public const string Bag = "prefab/bag/";
    /*商店预制*/
    public const string Shop = "prefab/shop/";
    /*图标预制*/
    public const string Icon = "icon/";
    /*材质球*/
    public const string Material = "material/";
    /*游戏资源*/
    public const string Game = "game/";
    /*开场动画材质*/
    public const string Splash = "texture/splash/";
    /*增强现实资源*/
    public const string ardata = "ardata/";
}
