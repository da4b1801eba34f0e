/*
 * Detail panel for a map tip. init picks the Details entry whose id matches, shows its title image
 * at native size and its texts, and binds the go button to OnClick. Id 3 skips the panel and runs
 * the treasure box action at once. Each action is a coroutine that asks MapRoleManager for one
 * role type up to eight times, one second apart. It calls that role's OnClick when the role is
 * found, or shows a load failure notice, and then destroys this panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


/* 详情页 */
public class map_window_tip_details : InstanceUI<map_window_tip_details>
{
    [SerializeField]
    //各详情页数据
    [Header("各详情页数据")]
    Details[] details_Array;
    //前往查看按钮
    [Header("前往查看按钮")]
    [SerializeField]
    Button          details_button;
    //详情页标题图片
    [Header("详情页标题图片")]
    [SerializeField]
    Image           details_title;
    [SerializeField]
    //详情页规则说明
    [Header("详情页规则说明")]
    Text            details_text;
    [SerializeField]
    //详情页规则说明标题
    [Header("详情页规则说明标题")]
    Text details_name;
    /// <summary>
    /// Entry chosen by init and read again by OnClick.
    /// </summary>
    Details details;

    //初始化内容
    public void init(int id)
    {
        //通过tipsID寻找对应Tip的数据
        foreach (Details _details in details_Array)
        {
            // Checked inside the loop, so id 3 starts the box action only when details_Array has
            // at least one entry. The loop then ends with no entry chosen.
            if (id == 3)
            {
                garteria();
                break;
            }
            if (_details.id == id)
            {
                details = _details;
                break;
            }
        }

        //找到有效的详情页数据时，填充数据
        if(details.id > 0)
        {
            details_title.sprite = details.title_img;
            //将当前图片按照原始图片图片大小转换
            details_title.SetNativeSize();
            details_text.text = details.text;
            details_name.text = details.text_name;
            //将点击事件绑定到展示当前详情页的method方法上面
            details_button.onClick.AddListener(OnClick);
            return;
        }
    }

    /// <summary>
    /// Id 1 starts flyhb and id 2 starts wallball; any other id does nothing.
    /// </summary>
    public void OnClick()
    {
        switch (details.id)
        {
            case 1:
                {
                        flyhb();
                    break;
                }
            case 2:
                {
                        wallball();
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// Destroying the panel also stops any coroutine still running on it.
    /// </summary>
    public void exit_panle()
    {
        Destroy(gameObject);
    }

    /* ----- 特殊点签到具体实现方法 ----- */

    public void garteria()
    {
        StartCoroutine(bank_load());
    }

    public void wallball()
    {
        StartCoroutine(wallball_load());
    }

    public void flyhb()
    {
        StartCoroutine(flyhb_load());
    }

    IEnumerator flyhb_load()
    {
        // Eight tries, one per second. A role found on the third try is clicked after two
        // one-second waits. If none appears, the eighth miss leaves count at 0 and shows the
        // failure notice without waiting again.
        int count = 8;
        while (count > 0)
        {
            count--;
            MapRole_HongBao hongBaoRole = (MapRole_HongBao)SingletonBehaviour<MapRoleManager>.Instance.GetRole(typeof(MapRole_HongBao));
            if (hongBaoRole != null)
            {
                SingletonUI<LoadingPanel>.Instance.Close();
                hongBaoRole.OnClick();
                break;
            }
            else
            {
                if (count == 0)
                {
                    SingletonUI<LoadingPanel>.Instance.Close();
                    SingletonUI<NoticePanel>.Instance.Open("加载失败，请稍后重试!");
                    break;
                }
            }
            yield return new WaitForSeconds(1f);
        }

        // Runs after success and after failure alike, so the panel closes once the coroutine ends.
        exit_panle();
        yield return 0;
    }

    /// <summary>
    /// Same polling as flyhb_load, for the MapRole_Qiu role.
    /// </summary>
    IEnumerator wallball_load()
    {
        int count = 8;
        while (count > 0)
        {
            count--;
            MapRole_Qiu qiuRole = (MapRole_Qiu)SingletonBehaviour<MapRoleManager>.Instance.GetRole(typeof(MapRole_Qiu));
            if (qiuRole != null)
            {
                SingletonUI<LoadingPanel>.Instance.Close();
                qiuRole.OnClick();
                break;
            }
            else
            {
                if (count == 0)
                {
                    SingletonUI<LoadingPanel>.Instance.Close();
                    SingletonUI<NoticePanel>.Instance.Open("加载失败，请稍后重试!");
                    break;
                }
            }
            yield return new WaitForSeconds(1f);
        }

        exit_panle();
        yield return 0;
    }

    /// <summary>
    /// Same polling as flyhb_load, for the MapRole_BaoXiang role; init starts it for id 3.
    /// </summary>
    IEnumerator bank_load()
    {
        int count = 8;
        while (count > 0)
        {
            count--;
            MapRole_BaoXiang boxRole = (MapRole_BaoXiang)SingletonBehaviour<MapRoleManager>.Instance.GetRole(typeof(MapRole_BaoXiang));
            if (boxRole != null)
            {
                SingletonUI<LoadingPanel>.Instance.Close();
                boxRole.OnClick();
                break;
            }
            else
            {
                if (count == 0)
                {
                    SingletonUI<LoadingPanel>.Instance.Close();
                    SingletonUI<NoticePanel>.Instance.Open("加载失败，请稍后重试!");
                    break;
                }
            }
            yield return new WaitForSeconds(1f);
        }

        exit_panle();
        yield return 0;
    }
}
