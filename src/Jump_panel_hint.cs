/*
 * A reusable confirm dialog. OpenHint stores the title, text, callback and layout type, then asks
 * the UI manager to show this panel, and panelInit picks the buttons from the stored type. Back
 * reports false and either next button reports true to the callback, after which the panel hides
 * itself.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Jump_panel_hint : Jump_Panelabstract
{
    public Text titleText;

    public Text infotext;

    public Button backBtn;

    public Button nextBtn;

    public Button nextBtn2;

    public Action<bool> HintClick;

    public int HintType;

    public override void Init()
    {
        backBtn.onClick.AddListener(backClick);
        nextBtn.onClick.AddListener(nextClick);
        nextBtn2.onClick.AddListener(nextClick);
    }

    public override void panelInit()
    {
        // Type 1 is a single-button notice that shows only nextBtn2. Any other type shows back and
        // next.
        if (HintType == 1)
        {
            backBtn.gameObject.SetActive(false);
            nextBtn.gameObject.SetActive(false);
            nextBtn2.gameObject.SetActive(true);
        }
        else
        {
            backBtn.gameObject.SetActive(true);
            nextBtn.gameObject.SetActive(true);
            nextBtn2.gameObject.SetActive(false);
        }
    }

    public void OpenHint(string title, string text, Action<bool> action, int type = 0)
    {
        HintType = type;
        titleText.text = title;
        infotext.text = text;
        HintClick = action;
        Jump_GameManager.Instance.uiComponent.selectPanel(panelName,true);
    }

    void backClick()
    {

        // The callback runs before the panel hides. With a null callback the button only closes
        // the dialog.
        if (HintClick != null)
            HintClick(false);
        Jump_GameManager.Instance.uiComponent.selectPanel(panelName, false);
    }

    void nextClick()
    {

        if (HintClick != null)
            HintClick(true);
        Jump_GameManager.Instance.uiComponent.selectPanel(panelName, false);
    }
}
