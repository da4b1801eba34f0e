/*
 * Shard collection window. On start it shows a notice the first time only, requests the player's
 * shard state over HTTP with DES, and plays the panel-up animation. A reply with flag "1" lights
 * the grid cells for owned shards; other replies show the error object. The exit and scan buttons
 * close this window and open the start or scan window.
 */
using UnityEngine;
using System.Collections;

public class Wallball_window_summon_Manager : InstanceUI<Wallball_window_summon_Manager> {
    //只在第一次出现碎片时提示信息
    static bool isFrist_open = true; 
    [SerializeField]
    Animator breakground;
    [SerializeField]
    AnimationClip panelDown;
    [SerializeField]
    AnimationClip panelUp;

    [SerializeField]
    Wallball_windows_summon_grid grid_manager;

    [SerializeField]
    GameObject summon_panel;
    [SerializeField]
    GameObject summon_erro;

    /// <summary>
    /// isFrist_open is static, so the notice shows only on the first open while the process runs;
    /// the help button shows it every time.
    /// </summary>
    protected override void DoStart()
    {
        if (isFrist_open)
        {
            SingletonUI<NoticePanel>.Instance.Open("集齐九张碎片即可抽取丰厚奖品！\n重复获得不会叠加哦！");
            isFrist_open = false;
        }
        init_summon_panel();
        StartCoroutine(start());
	}
    
    public void help_summon_button()
    {        
        SingletonUI<NoticePanel>.Instance.Open("集齐九张碎片即可抽取丰厚奖品！\n重复获得不会叠加哦！");
    }
    //退出按钮
    public void exit_summon_button()
    {
        StartCoroutine(exit());
    }
    public void scan_summon_button()
    {
        UIManager.CloseUI(this.gameObject);
        SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("wallball_piecesscan", ResourceSource.game, Anchor.Center_Center, UILayer.Top);
    }
    

    //面板初始化-------
    public void init_summon_panel()
    {
        //diaoAPI
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/ball/Ball_getShard?customerId", correct,fault,EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);
    }

    /// <summary>
    /// Decrypts the reply and shows the panel before parsing it. A flag other than "1" is handled
    /// by fault, which reveals the error object. Parsing exceptions are only logged.
    /// </summary>
    public void correct(HttpRespondData respond)
    {
        string jsonstr = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        summon_panel.SetActive(true);
        try
        {
            wallball_json_chip_info json_result = JsonUtility.FromJson<wallball_json_chip_info>(jsonstr);
            if (json_result.flag.Equals("1"))　//获取碎片信息成功
            {
                start_summon_panel(json_result);
            }
            else
            {
                fault(respond);
            }
        }
        catch(System.Exception E)
        {
            Debug.Log(E);
        }
        
    }

    public void fault(HttpRespondData respond)
    {
        print(respond.respond);
        summon_erro.SetActive(true);
        //弹出失败界面,也就是add上去的erro界面
    }

    //初始化面板
    public void start_summon_panel(wallball_json_chip_info chipinfo)//碎片信息
    {
        // Each shard whose value is exactly 1 has its key, "1" to "9", parsed to an int and lit in
        // the grid.
        grid_manager.init_Group();
        foreach (var p in chipinfo.result.get_Chip_map().Keys)
        {
            if (chipinfo.result.get_Chip_map()[p]==1)
            {
                int id=int.Parse(p);
                grid_manager.set_Chip_Light(id);
            }
        }
    }

    /// <summary>
    /// Waits for the length of the up clip only when an animator is assigned.
    /// </summary>
    IEnumerator start()
    {
        if(breakground)
        {
            breakground.Play(panelUp.name);
            yield return new WaitForSeconds(panelUp.length);
        }
        yield return 0;
    }

    /// <summary>
    /// The panel closes only after the down clip's length has passed, and then the start window
    /// opens.
    /// </summary>
    IEnumerator exit()
    {
        if (breakground)
        {
            breakground.Play(panelDown.name);
            yield return new WaitForSeconds(panelDown.length);
        }
        UIManager.CloseUI(this.gameObject);
        SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("wallball_window_start", ResourceSource.game, Anchor.Center_Center, UILayer.Top);
        yield return 0;
    }
}
