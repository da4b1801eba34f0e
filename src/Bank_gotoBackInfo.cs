/*
 * Panel with a back button that only closes it and a go button whose result depends on the status
 * value set from outside. For each handled status the go button closes this panel, opens the bag
 * on page 2 and rewires the shared Content step buttons. Each branch clears a button's listeners
 * before adding its handler, so pressing again never stacks duplicate handlers. What gets wired
 * grows with the status: NotBinding touches only _00, None adds _01, and Qualified adds _02, while
 * Unqualified wires only _00 and shows the _01 and _02 overlay images.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bank_gotoBackInfo : SingletonBehaviour<Bank_gotoBackInfo>
{
    public Button backButton;

    public Button gotoBankButton;

    /// <summary>
    /// Set true by ShowBag each time the bag is opened from this panel; nothing here resets it.
    /// </summary>
    public bool isShowiItem;

    /// <summary>
    /// Compared against UserState values cast to int and set by other code before the go button is
    /// pressed. A value that matches none of the four branches makes OpenBag do nothing, and the
    /// panel stays open.
    /// </summary>
    public int status;

    private void Start()
    {
        backButton.onClick.AddListener(Exit);
        gotoBankButton.onClick.AddListener(OpenBag);
    }

    private void OpenBag()
    {
        if (status == (int)UserState.NotBinding)
        {
            UIManager.CloseUI(gameObject);
            ShowBag();
            SingletonBehaviour<Content>.Instance._00Text.text = "查看详情";
            SingletonBehaviour<Content>.Instance._00.onClick.RemoveAllListeners();
            SingletonBehaviour<Content>.Instance._00.onClick.AddListener(SingletonBehaviour<Content>.Instance._00method);
        }
        else
        {
            if (status == (int)UserState.None)
            {
                UIManager.CloseUI(gameObject);
                ShowBag();
                SingletonBehaviour<Content>.Instance._00Text.text = "查看详情";
                SingletonBehaviour<Content>.Instance._00.onClick.RemoveAllListeners();
                SingletonBehaviour<Content>.Instance._00.onClick.AddListener(SingletonBehaviour<Content>.Instance._00method);
                SingletonBehaviour<Content>.Instance._01.onClick.RemoveAllListeners();
                SingletonBehaviour<Content>.Instance._01.onClick.AddListener(SingletonBehaviour<Content>.Instance._01method);
                SingletonBehaviour<Content>.Instance._01image.gameObject.SetActive(false);
                // Alpha 0.78 goes on the button's own Image, the same tint ButtonLister and
                // Bank_stepTwoPanel apply when they wire a step button.
                SingletonBehaviour<Content>.Instance._01.gameObject.GetComponent<Image>().color = new UnityEngine.Color(1f, 1f, 1f, 0.78f);
                return;
            }
            if (status == (int)UserState.Qualified)
            {
                UIManager.CloseUI(gameObject);
                ShowBag();
                SingletonBehaviour<Content>.Instance._00Text.text = "已通过";
                SingletonBehaviour<Content>.Instance._00.onClick.RemoveAllListeners();
                SingletonBehaviour<Content>.Instance._00.onClick.AddListener(SingletonBehaviour<Content>.Instance._00method);
                SingletonBehaviour<Content>.Instance._01.onClick.RemoveAllListeners();
                SingletonBehaviour<Content>.Instance._01.onClick.AddListener(SingletonBehaviour<Content>.Instance._01method);
                SingletonBehaviour<Content>.Instance._02.onClick.RemoveAllListeners();
                SingletonBehaviour<Content>.Instance._02.onClick.AddListener(SingletonBehaviour<Content>.Instance._02method);
                SingletonBehaviour<Content>.Instance._01image.gameObject.SetActive(false);
                SingletonBehaviour<Content>.Instance._01.gameObject.GetComponent<Image>().color = new UnityEngine.Color(1f, 1f, 1f, 0.78f);
                SingletonBehaviour<Content>.Instance._02image.gameObject.SetActive(false);
                SingletonBehaviour<Content>.Instance._02.gameObject.GetComponent<Image>().color = new UnityEngine.Color(1f, 1f, 1f, 0.78f);
                return;
            }
            if (status == (int)UserState.Unqualified)
            {
                UIManager.CloseUI(gameObject);
                ShowBag();
                SingletonBehaviour<Content>.Instance._00Text.text = "未通过";
                SingletonBehaviour<Content>.Instance._00.onClick.RemoveAllListeners();
                SingletonBehaviour<Content>.Instance._00.onClick.AddListener(SingletonBehaviour<Content>.Instance._00method);
                // Unqualified leaves the _01 and _02 listeners as they were and shows their
                // overlay images instead of hiding them.
                SingletonBehaviour<Content>.Instance._01image.gameObject.SetActive(true);
                SingletonBehaviour<Content>.Instance._01.gameObject.GetComponent<Image>().color = new UnityEngine.Color(1f, 1f, 1f, 0.78f);
                SingletonBehaviour<Content>.Instance._02image.gameObject.SetActive(true);
                SingletonBehaviour<Content>.Instance._02.gameObject.GetComponent<Image>().color = new UnityEngine.Color(1f, 1f, 1f, 0.78f);
            }
        }
    }

    private void Exit()
    {
        UIManager.CloseUI(gameObject);
    }

    /// <summary>
    /// Opens the package through the map main UI first, then moves the bag's button group to page
    /// 2, so the page switch applies after the bag is shown.
    /// </summary>
    private void ShowBag()
    {
        isShowiItem = true;
        InstanceUI<map_window_mainui>.Instance.OnClickPackageBtn();
        SingletonBehaviour<Content>.Instance.buttonGroup.GetComponent<BagButtonItem>().InitPage(2);
    }
}
