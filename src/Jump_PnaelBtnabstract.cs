/*
 * Shared button handlers for the home and over panels, covering start, rankings, exit and the AR
 * toggle, each forwarding to the game manager singleton.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class Jump_PnaelBtnabstract : Jump_Panelabstract {
    /// <summary>
    /// 开始
    /// </summary>
    public void startListener() {
        Jump_GameManager.Instance.GameStart();
    }

    /// <summary>
    /// AR开关
    /// </summary>
    public Toggle ARTog;
    public Sprite[] ARtogSprites;

    /// <summary>
    /// 查看排行版
    /// </summary>
    public void ranklistListener() {
        Jump_GameManager.Instance.uiComponent.selectPanel(Jump_PanelName.RankPanel, true);
    }

    //退出
    public void exitListener() {
        Jump_GameManager.Instance.ExitGame();
    }

    //开启AR
    public void arTogListener(bool ison) {
        Jump_GameManager.Instance.sceneMouldComponent.SceneSwitch(ison);
        // The sprite swap needs two sprites. With fewer, the scene still switches but the toggle
        // image is left as it is.
        if (ARtogSprites == null || ARtogSprites.Length < 2) {
            return;
        }
        int spriteIndex;
        // Index 0 is the AR-on sprite and index 1 the AR-off sprite.
        if (ison) {
            spriteIndex = 0;
        }
        else {
            spriteIndex = 1;
        }
        ARTog.GetComponent<Image>().sprite = ARtogSprites[spriteIndex];
    }

}
