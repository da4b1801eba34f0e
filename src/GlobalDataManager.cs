/*
 * Singleton store for the signed-in user and the scene entry records. The setters keep their own
 * shallow copies, so later edits to the caller's object do not reach the stored one. The getters
 * hand out the stored reference, cast to the caller's type. Before the current entry is replaced,
 * it is moved to last_enter_scene_info.
 */
using System;
using UnityEngine;

public class GlobalDataManager : Singleton<GlobalDataManager>
{
    public user_info global_user_info;
    public enter_scene_info enter_scene_info;
    public enter_scene_info last_enter_scene_info;
    public enter_scene_info select_enter_scene_info;

    /// <summary>
    /// Order matters: the old current entry is saved as last before the new copy overwrites it.
    /// </summary>
    public void SetEnterSceneInfo<T>(T info) where T : enter_scene_info
    {
        last_enter_scene_info = enter_scene_info;
        // MemberwiseClone keeps the runtime type, so a derived record comes back as T. Fields that
        // hold references are shared with the original.
        enter_scene_info = info.Clone() as T;
    }

    public void SetSelectSceneInfo<T>(T info) where T : enter_scene_info
    {
        select_enter_scene_info = info.Clone() as T;
    }

    /// <summary>
    /// Returns the stored object itself, not a copy. It returns null when nothing is stored or the
    /// stored object is not a T.
    /// </summary>
    public T GetCurrentEnterSceneInfo<T>() where T : enter_scene_info
    {
        return enter_scene_info as T;
    }

    public T GetSelectSceneInfo<T>() where T : enter_scene_info
    {
        return select_enter_scene_info as T;
    }
}
[Serializable]
public class enter_scene_info:ICloneable
{
    public string                               enter_scene_name;
    public string                               enter_scene_mould_id;
    public int                                  return_type;
    public object Clone()
    {
        return MemberwiseClone();
    }
}
