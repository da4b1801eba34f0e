/*
 * Builds a grid of chip cells over this panel and lights them by id or at random. When every cell
 * is lit, it removes the cells and shows the panel's own image as a reward button. init_Group must
 * run first, because it fills the sprite lookups and group_dic that every other method reads. Both
 * lighting paths end in isLotto, which sets is_lotto. lotto then clears the grid and starts the
 * animation, and mouseDown uses is_lotto to send a single lottery request and reset the flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Wallball_windows_summon_grid: MonoBehaviour
{
    [Header("网格横纵大小")]
    [SerializeField]
    public Vector2 group_count;

    [Header("网格遮罩")]
    [SerializeField]
    private Wallball_windows_summon_chip blank_mask;

    [SerializeField]
    [Header("已收集图片素材")]
    public chip[] chip_light_array;

    [SerializeField]
    [Header("未收集图片素材")]
    public chip[] chip_blank_array;

    [SerializeField]
    [Header("奖励显示图片素材")]
    public Sprite award_sprite;

    [Header("奖励提示动画")]
    [SerializeField]
    public AnimationClip award_animation;

    private Animator grid_panel;

    private Vector2 mask_size;
    private RectTransform rect;
    private bool is_lotto;

    /// <summary>
    /// Sprite lookups keyed by chip id and filled once in init_Group; every grid id from 1 to x*y
    /// needs an entry in both.
    /// </summary>
    private Dictionary<int, Sprite> chip_light_dic = new Dictionary<int, Sprite>();
    private Dictionary<int, Sprite> chip_blank_dic = new Dictionary<int, Sprite>();
    /// <summary>
    /// Live cells by id. lotto empties this, after which id-based calls find no entries.
    /// </summary>
    private Dictionary<int, Wallball_windows_summon_chip> group_dic = new Dictionary<int, Wallball_windows_summon_chip>();


    #region 外部方法
    public void init_Group()
    {
        grid_panel = this.GetComponent<Animator>();
        

        // Walks both arrays by the same index, so chip_light_array needs at least as many entries
        // as chip_blank_array. A repeated id makes Add throw.
        for (int i = 0; i < chip_blank_array.Length; i++)
        {

            chip_blank_dic.Add(chip_blank_array[i].id, chip_blank_array[i].img);
            chip_light_dic.Add(chip_light_array[i].id, chip_light_array[i].img);
        }


        rect = this.GetComponent<RectTransform>();

        // Splits the panel evenly: a 300x300 panel with group_count 3x3 gives 100x100 cells.
        mask_size = new Vector2(rect.sizeDelta.x / group_count.x, rect.sizeDelta.y / group_count.y);

        // Ids run from 1 in row-major order starting at row 0, so a 3x3 grid numbers its first row
        // 1, 2, 3.
        int id = 1;

        for (int i = 0; i < group_count.y; i++)
        {
            for(int j = 0; j < group_count.x; j++)
            {
                var chip = Instantiate(blank_mask, this.transform);

                chip.light_img = chip_light_dic[id];
                chip.blank_img = chip_blank_dic[id];
                chip.id = id;
                
                chip.set_Blank();
                

                var img = chip.GetComponent<UnityEngine.UI.Image>();
                var chip_rect = img.GetComponent<RectTransform>();

                chip_rect.sizeDelta = mask_size;
                // With 100x100 cells in a 3x3 grid, row 0 column 0 lands at (-100, 100) and row 2
                // column 2 at (100, -100).
                chip_rect.localPosition = new Vector2(j * mask_size.x - mask_size.x, (group_count.y - i -2) * mask_size.y);
               
                group_dic.Add(id, chip);
                id++;
            }
        }

        // The panel's own image stays hidden while cells cover it; lotto enables it again.
        this.GetComponent<UnityEngine.UI.Image>().enabled = false;

        
    }

    public void set_Chip_Light(int chip_id)
    {
        Debug.Log("获得碎片: " + chip_id);

        // An id that is not in group_dic throws, and so does any id after lotto has cleared the
        // grid.
        group_dic[chip_id].set_Light();

        if (isLotto())
        {
            lotto();
        }
    }

    public void set_chip_light_random()
    {
        // Keeps drawing until it hits an unlit cell. Random.Range with ints excludes the upper
        // bound, so ids 1 to Count can be drawn. A missing id, as on a cleared grid, ends the
        // loop.
        while (!is_lotto)
        {
            int chip_id = Random.Range(1, group_dic.Count + 1);

            if (group_dic.ContainsKey(chip_id))
            {
                if (!group_dic[chip_id].isLight)
                {

                    group_dic[chip_id].set_Light();
                    break;
                }
            }
            else
            {
                break;
            }
        }

        if (isLotto())
        {
            lotto();
        }
    }

    public void set_Chip_Blank(int chip_id)
    {
        group_dic[chip_id].set_Blank();
    }
    #endregion

    #region 内部方法
    /// <summary>
    /// Returns true only when every cell is lit, and also for an empty grid. Setting is_lotto here
    /// is what arms mouseDown.
    /// </summary>
    bool isLotto()
    {
        foreach(Wallball_windows_summon_chip chip in group_dic.Values)
        {
            if (!chip.isLight)
            {
                return false;
            }
        }

        is_lotto = true;
        return true;
    }

    void lotto()
    {

        this.GetComponent<UnityEngine.UI.Image>().enabled = true;

        foreach (Wallball_windows_summon_chip chip in group_dic.Values)
        {
            // Destroy removes cell objects at the end of the frame, while Clear drops them from
            // the lookup at once, so later checks see an empty grid.
            Destroy(chip.gameObject);
        }

        group_dic.Clear();

        StartCoroutine(lotto_animation());

    }

    

    public IEnumerator lotto_animation()
    {
        // Without an Animator the coroutine just ends. With one, it enables the Button so clicks
        // reach mouseDown, plays the state named after award_animation and waits for its length.
        if(grid_panel != null)
        {
            print("haha");
            this.GetComponent<UnityEngine.UI.Button>().enabled = true;
            grid_panel.Play(award_animation.name);
            yield return new WaitForSeconds(award_animation.length);
        }

        yield return 0;
    }

    public void mouseDown()
    {
        print("抽奖！！！");
        if (is_lotto)
        {
            SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0.5f);
            SingletonBehaviour<MessageManager>.Instance.HttpSend("/ball/Ball_lottery?customerId", award_rsspond, award_result_err, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);

            // is_lotto is cleared and the Button disabled right after sending, so repeated clicks
            // cannot send a second request.
            this.GetComponent<UnityEngine.UI.Button>().enabled = false;
            grid_panel.SetBool("award", true);
            is_lotto = false;
        }
    }

    public void award_rsspond(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        string result = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);

        wallball_json_chip_draw json_result = JsonUtility.FromJson<wallball_json_chip_draw>(result);

        // Each nn in the decrypted result becomes two line breaks, so AnnB shows as A, a blank
        // line, then B.
        SingletonUI<NoticePanel>.Instance.Open(json_result.result.Replace("nn", "\n\n"));
    }

    public void award_result_err(HttpRespondData respond)
    {
        // Only closes the loading panel and shows a notice. is_lotto was already cleared, so
        // mouseDown will not send again.
        SingletonUI<LoadingPanel>.Instance.Close();
        SingletonUI<NoticePanel>.Instance.Open("抽奖失败");
    }


    #endregion
}
