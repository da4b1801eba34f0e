/*
 * Copies the treasure ids set on this component into the static treasures list, then enters the
 * "scanscanscan" game scene with the given mould. ScanMainLogic later reads that list to build one
 * AR target per id. An empty array only clears the list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 加载扫描游戏的传参数
/// </summary>
public class ScanGameParams : MonoBehaviour {

    public int[] treasureIds;
    public string mould;

	public void EnterScanScanScanGame()
    {
        treasures.Clear();
        if (treasureIds.Length>0)
        {
            treasures.AddRange(treasureIds);
            
            enter_scene_info enter_info = new enter_scene_info();
            enter_info.enter_scene_mould_id = mould;
            enter_info.enter_scene_name = "scanscanscan";
            enter_info.return_type = 1;
            SingletonBehaviour<GloSceneManager>.Instance.EnterScene(enter_info, SceneType.Game);
        }
    }

    public static List<int> treasures = new List<int>();
}
