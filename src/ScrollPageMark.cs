/*
 * Keeps the bag tab highlight in step with a ScrollPage. On each page change it moves the
 * highlight image onto the tab whose BagButtonItem page matches, sets that tab's label and icon,
 * and then asks BagPanel to show the list for that page.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ScrollPageMark : MonoBehaviour
{
    public ScrollPage scrollPage;
    public Image selectButtonImage;
    public Sprite[] selectButtonIcon;
    public Image icon;   
    public List<Button> toggleList = new List<Button>();
    private string[] selectButtonText = new string[4] { "精灵", "道具", "卡券", "任务" };

    void Awake()
    {
        // Plain assignment replaces any handler already stored in OnPageChanged, so this component
        // is the only listener it keeps.
        scrollPage.OnPageChanged = OnScrollPageChanged;
    }

    public void    OnScrollPageChanged(int pageCount, int currentPageIndex)
    {            
        for (int i = 0; i < toggleList.Count; i++)
        {                
            if (toggleList[i].GetComponent<BagButtonItem>().currentPageButton== currentPageIndex)
            {
                selectButtonImage.transform.localPosition = toggleList[i].GetComponent<BagButtonItem>().transform.localPosition;

                // selectButtonText holds four labels, so a matching page index must stay between 0
                // and 3, and selectButtonIcon needs a sprite for each of those pages.
                selectButtonImage.GetComponentInChildren<Text>().text = selectButtonText[currentPageIndex];
                icon.sprite = selectButtonIcon[currentPageIndex];
            }
        }
        // This runs whether or not any tab matched, and if several tabs match, the last one sets
        // the highlight.
        InstanceUI<BagPanel>.Instance.ShowBagListByPage(  currentPageIndex);       
    }
}
