/*
 * One row of the exchange list. SetDuiHuanItem stores the title, the reward text, whether the
 * button is usable, the 1-based index and the total. A click loads the detail panel prefab and
 * passes it the index as the number of dogs required.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DuihuanItem : MonoBehaviour
{
    public Button duihuanBtn;
    public Text titleText;
    public Text resTest;
    public List<string> notiStr = new List<string>();
    public List<string> idStr = new List<string>();
    private int duihuanIndex;
    private int duihuanTotal;


    private void Start()
    {
        duihuanBtn.onClick.AddListener(DuihuanButton);
    }

    private void DuihuanButton()
    {
        print("dian ji dui huan："+duihuanIndex);
        GameObject duihuanDetail = ResourceManager.Instance.GetResource<GameObject>(ResourceSource.lobby, "prefab/shop/", "duihuandetail", false);
        SingletonBehaviour<UIManager>.Instance.AddUI(duihuanDetail, Anchor.Center_Center, UILayer.Top);
        // With a total of 4, only the item with index 4 gets notiStr[1], and every other item gets
        // notiStr[0].
        if (duihuanIndex == duihuanTotal)
        {
            duihuanDetail.GetComponent<DuiHuanDetailPanel>().ShowDuiHuanDetail(notiStr[1], duihuanIndex);
        }
        else
        {

            duihuanDetail.GetComponent<DuiHuanDetailPanel>().ShowDuiHuanDetail(notiStr[0], duihuanIndex);
        }
    }

    public void SetDuiHuanItem(string title, string res, bool btnAvi,int index,int totalcount)
    {
        titleText.text = title;
        resTest.text = res;
        duihuanBtn.interactable = btnAvi;
        duihuanIndex = index;
        duihuanTotal = totalcount;
    }
}
