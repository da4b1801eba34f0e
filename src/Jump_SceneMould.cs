/*
 * Switches between an AR object and a normal-scene UI object so that exactly one is active, and
 * records which one is showing in isARScene. It also turns a smoke object on or off.
 */
using UnityEngine;

public class Jump_SceneMould : MonoBehaviour {
    public GameObject NormalScene;          //正常场景ui体，用于表现正常页面内容
    public GameObject ARScene;              //AR场景物体，用于表现AR内容

    public GameObject Smoke;                //烟雾

    /// <summary>
    /// The over panel reads this to restore its AR toggle, so it must stay in step with whichever
    /// object SceneSwitch activated.
    /// </summary>
    public bool isARScene = true;           //判断场景状态，AR\非AR切换

    /// <summary>
    /// 场景切换
    /// </summary>
    public void SceneSwitch(bool isAR) {
        isARScene = isAR;
        if (isARScene) {
            ARScene.SetActive(true);
            NormalScene.SetActive(false);
        }
        else {
            ARScene.SetActive(false);
            NormalScene.SetActive(true);
        }

    }

    /// <summary>
    /// 烟雾效果开关
    /// </summary>
    /// <param name="isOpen"></param>
    public void SetSmoke(bool isOpen) {

        if (!isOpen) {
            Smoke.SetActive(isOpen);
            return;
        }
        if (isARScene) {
            Smoke.SetActive(isOpen);
        }
        else {
            Smoke.SetActive(isOpen);
        }

    }

}
