/*
 * The entry screen fades its logo child in, then waits for a tap to replace itself with the scan
 * panel. Update drives both phases through isFadingLogo, which is true while fading and false once the
 * alpha reaches 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnterPanelControl : MonoBehaviour {
    private float logoAlpha;
    private bool isFadingLogo;

    // Use this for initialization
    void Start() {
        isFadingLogo = true;
    }

    // Update is called once per frame
    void Update() {
        if (isFadingLogo) {
            changeLogoAlpha();
        }
        else {
            if (Input.GetMouseButtonDown(0)) {
                clickEnterAr();
            }
        }
    }

    void changeLogoAlpha() {
        // At 0.02 per frame the logo takes 50 frames to reach full opacity, and taps during the
        // fade are ignored.
        logoAlpha += 0.02f;
        if (logoAlpha < 1) {
            transform.Find("logo").GetComponent<Image>().color = new Color(1, 1, 1, logoAlpha);
        }
        else {
            transform.Find("logo").GetComponent<Image>().color = new Color(1, 1, 1, 1);
            isFadingLogo = false;
        }
    }

    public void clickEnterAr() {
        print("click enterar btn");
        // The scan panel is parented to the object named Canvas and centred at 720 by 1280. This
        // entry panel then destroys itself, so the switch happens only once.
        GameObject scanpanel = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "scanpanel", false);
        scanpanel.SetActive(true);
        GameObject parentObj = GameObject.Find("Canvas");
        scanpanel.transform.SetParent(parentObj.transform);
        // 设置中心点
        Vector2 targetAnchor = Vector2.zero;
        targetAnchor = new Vector2(0.5f, 0.5f);
        scanpanel.GetComponent<RectTransform>().anchorMin = targetAnchor;
        scanpanel.GetComponent<RectTransform>().anchorMax = targetAnchor;
        scanpanel.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
        scanpanel.GetComponent<RectTransform>().localScale = Vector3.one;
        scanpanel.GetComponent<RectTransform>().sizeDelta = new Vector2(720, 1280);
        Destroy(this.gameObject);
    }
}
