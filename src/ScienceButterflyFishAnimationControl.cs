/*
 * Plays a three-phase swim for its fish model and then opens the detail panel with fish index 5.
 * resetFish starts the run, and each Update moves posx by 0.002 in the active phase. The fish goes
 * out along x to 0.3, then back along a curve through z = -0.3 to x = -0.3, then forward along a
 * curve through z = 0.3 to x = 0.3. The last phase clears every flag and calls showFishDetail
 * once, so nothing moves again until resetFish.
 */
using UnityEngine;

public class ScienceButterflyFishAnimationControl : MonoBehaviour {

    public float posx;
    private bool isSwimmingOut;
    private bool isArcingLeft;
    private bool isArcingRight;

    // Use this for initialization
    void Start () {
        posx = 0.0f;
    }
	
	// Update is called once per frame
	void Update () {
        // The checks run in order within one frame, so when a phase sets the next flag, that next
        // phase also runs in the same frame.
        if (isSwimmingOut)
        {
            fishAni1();
        }
        if (isArcingLeft)
        {
            fishAni2();
        }
        if (isArcingRight)
        {
            fishAni3();
        }
	}

    private void fishAni1() {
        posx += 0.002f;
        if (posx < 0.3f)
        {
            transform.GetComponent<Transform>().localPosition = new Vector3(posx, 0, 0);
        }
        else
        {
            transform.GetComponent<Transform>().localPosition = new Vector3(0.3f, 0, 0);
            isSwimmingOut = false;
            isArcingLeft = true;
        }
    }

    private void fishAni2()
    {
        posx -= 0.002f;
        if (posx > -0.3f)
        {
            // Worked: z = (10/3)x² − 0.3 is 0 at x = ±0.3 and −0.3 at x = 0; the yaw 270 − 300x
            // turns from 180 at x = 0.3 to 360 at x = −0.3.
            transform.GetComponent<Transform>().localPosition = new Vector3(posx, 0, (10f / 3.0f) * posx * posx - 0.3f);
            transform.GetComponent<Transform>().localRotation = Quaternion.Euler(0f, 270.0f - 300.0f * posx, 0f);
        }
        else
        {
            transform.GetComponent<Transform>().localPosition = new Vector3(-0.3f, 0, 0);
            isArcingLeft = false;
            isArcingRight = true;
        }
    }

    private void fishAni3()
    {
        posx += 0.002f;
        if (posx < 0.3f)
        {
            transform.GetComponent<Transform>().localPosition = new Vector3(posx, 0, (-10.0f / 3.0f) * posx * posx + 0.3f);
            transform.GetComponent<Transform>().localRotation = Quaternion.Euler(0f, 90.0f + 300.0f * posx, 0f);
        }
        else
        {
            transform.GetComponent<Transform>().localPosition = new Vector3(0.3f, 0, 0);
            isArcingRight = false;
            isArcingLeft = false;
            showFishDetail();
        }
    }

    public void resetFish() {
        isSwimmingOut = true;
        isArcingLeft = false;
        isArcingRight = false;
        // Position is not reset here; the next Update moves the fish to (0.002, 0, 0).
        posx = 0;
        transform.GetComponent<Transform>().localRotation = Quaternion.Euler(0f, 90.0f, 0f);
    }

    private void showFishDetail()
    {
        GameObject butterfishPanel = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "sciencebutterfishpanel");
        butterfishPanel.SetActive(true);
        butterfishPanel.transform.GetComponent<ScienceButterfishPanelControl>().SetFishTypeIndex(5);
        GameObject canvas = GameObject.Find("Canvas");
        butterfishPanel.transform.SetParent(canvas.transform);
        Vector2 newAnchor = Vector2.zero;
        newAnchor = new Vector2(0.5f, 0.5f);
        butterfishPanel.GetComponent<RectTransform>().anchorMin = newAnchor;
        butterfishPanel.GetComponent<RectTransform>().anchorMax = newAnchor;
        butterfishPanel.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
        butterfishPanel.GetComponent<RectTransform>().localScale = Vector3.one;
        butterfishPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(720, 1280);
        Transform scanpanel = butterfishPanel.transform.parent.Find("sciencescanpanel");
        if (scanpanel != null) Destroy(scanpanel.gameObject);
    }
}
