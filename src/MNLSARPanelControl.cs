/*
 * Plays a two-phase 3D animation on the child objects mnls2 to mnls5 and then opens the layer A UI
 * panel. resetMnls, called when the image target is found, puts the children at the origin and
 * arms phase one, and Update advances whichever phase flag is set. Phase one spreads the children
 * in x and y, and phase two pushes them along negative z while turning them about y. mnlsN moves
 * by N-1 times the shared offset, so the stack fans out evenly.
 */
using UnityEngine;
using DG.Tweening;

public class MNLSARPanelControl : MonoBehaviour {

    private GameObject mnls1;
    private GameObject mnls2;
    private GameObject mnls3;
    private GameObject mnls4;
    private GameObject mnls5;

    private float posX;
    private float posY;
    private float posZ;
    private float rotY;

    /// <summary>
    /// Duration divisor: every rate is divided by it, so with the value 1 set in Start each phase
    /// lasts about one second, and 2 would make each last about two.
    /// </summary>
    private float time;

    /// <summary>
    /// Phase flags: resetMnls sets only the first, and phase one clears it and sets the second,
    /// which Update then runs in that same frame.
    /// </summary>
    private bool aniflag1;
    private bool aniflag2;

    // Use this for initialization
    void Start () {      
        mnls1 = transform.Find("mnls1").gameObject;
        mnls2 = transform.Find("mnls2").gameObject;
        mnls3 = transform.Find("mnls3").gameObject;
        mnls4 = transform.Find("mnls4").gameObject;
        mnls5 = transform.Find("mnls5").gameObject;
        time = 1f;
        
    }
	
	// Update is called once per frame
	void Update () {

        if (aniflag1)
        {
            mnlsARAni1();
        }

        if (aniflag2)
        {
            mnlsARAni2();
        }
    }

    private void mnlsARAni1()
    {
        // Rates are per second through deltaTime. For example, a 0.5 s frame gives posX 0.01 and
        // posY 0.05, which places mnls3 at (0.02, 0.1, 0).
        posX += 0.02f / time * Time.deltaTime;
        posY += 0.1f / time * Time.deltaTime;


        // posY stays five times posX, so testing posX alone ends both axes together.
        if (posX < 0.02f)
        {
            mnls2.transform.GetComponent<Transform>().localPosition = new Vector3(posX, posY, 0);
            mnls3.transform.GetComponent<Transform>().localPosition = new Vector3(posX * 2, posY * 2, 0);
            mnls4.transform.GetComponent<Transform>().localPosition = new Vector3(posX * 3, posY * 3, 0);
            mnls5.transform.GetComponent<Transform>().localPosition = new Vector3(posX * 4, posY * 4, 0);

        }
        else
        {
            // Overshoot from the last frame is discarded by snapping to the exact end offsets, and
            // phase two keeps these in x and y.
            mnls2.transform.GetComponent<Transform>().localPosition = new Vector3(0.02f, 0.1f, 0);
            mnls3.transform.GetComponent<Transform>().localPosition = new Vector3(0.04f, 0.2f, 0);
            mnls4.transform.GetComponent<Transform>().localPosition = new Vector3(0.06f, 0.3f, 0);
            mnls5.transform.GetComponent<Transform>().localPosition = new Vector3(0.08f, 0.4f, 0);

            aniflag1 = false;
            aniflag2 = true;
        }
    }

    private void mnlsARAni2()
    {
        // posZ falls at 0.1 per second and rotY rises at 5 degrees per second, so both reach their
        // end values (-0.1 and 5) together.
        posZ -= 0.1f / time * Time.deltaTime;
        rotY += 5f / time * Time.deltaTime;

        if (posZ > -0.1f)
        {
            mnls2.transform.GetComponent<Transform>().localPosition = new Vector3(0.02f, 0.1f, posZ);
            mnls3.transform.GetComponent<Transform>().localPosition = new Vector3(0.04f, 0.2f, posZ * 2);
            mnls4.transform.GetComponent<Transform>().localPosition = new Vector3(0.06f, 0.3f, posZ * 3);
            mnls5.transform.GetComponent<Transform>().localPosition = new Vector3(0.08f, 0.4f, posZ * 4);

            mnls2.transform.GetComponent<Transform>().localRotation = Quaternion.Euler(90, rotY, 0);
            mnls3.transform.GetComponent<Transform>().localRotation = Quaternion.Euler(90, rotY * 2, 0);
            mnls4.transform.GetComponent<Transform>().localRotation = Quaternion.Euler(90, rotY * 3, 0);
            mnls5.transform.GetComponent<Transform>().localRotation = Quaternion.Euler(90, rotY * 4, 0);
        }
        else
        {
            mnls2.transform.GetComponent<Transform>().localPosition = new Vector3(0.02f, 0.1f, -0.1f);
            mnls3.transform.GetComponent<Transform>().localPosition = new Vector3(0.04f, 0.2f, -0.2f);
            mnls4.transform.GetComponent<Transform>().localPosition = new Vector3(0.06f, 0.3f, -0.3f);
            mnls5.transform.GetComponent<Transform>().localPosition = new Vector3(0.08f, 0.4f, -0.4f);

            mnls2.transform.GetComponent<Transform>().localRotation = Quaternion.Euler(90, 5, 0);
            mnls3.transform.GetComponent<Transform>().localRotation = Quaternion.Euler(90, 10, 0);
            mnls4.transform.GetComponent<Transform>().localRotation = Quaternion.Euler(90, 15, 0);
            mnls5.transform.GetComponent<Transform>().localRotation = Quaternion.Euler(90, 20, 0);

            // The flag is cleared before the panel opens, so enterLayerAPanel runs once per reset.
            aniflag2 = false;

            enterLayerAPanel();
        }
    }

    /// <summary>
    /// Relies on Start having cached the children. It restarts from phase one even if a phase is
    /// midway.
    /// </summary>
    public void resetMnls()
    {
        mnls2.transform.GetComponent<Transform>().localPosition = new Vector3(0, 0, 0);
        mnls3.transform.GetComponent<Transform>().localPosition = new Vector3(0, 0, 0);
        mnls4.transform.GetComponent<Transform>().localPosition = new Vector3(0, 0, 0);
        mnls5.transform.GetComponent<Transform>().localPosition = new Vector3(0, 0, 0);

        mnls2.transform.GetComponent<Transform>().localRotation = Quaternion.Euler(90, 0, 0);
        mnls3.transform.GetComponent<Transform>().localRotation = Quaternion.Euler(90, 0, 0);
        mnls4.transform.GetComponent<Transform>().localRotation = Quaternion.Euler(90, 0, 0);
        mnls5.transform.GetComponent<Transform>().localRotation = Quaternion.Euler(90, 0, 0);

        posX = 0;
        posY = 0;
        posZ = 0;
        rotY = 0;


        aniflag1 = true;
        aniflag2 = false;

    }

    void enterLayerAPanel()
    {
        // The loaded panel is activated, placed under the Canvas and laid out as a centered 720 by
        // 1280 rect. SetParent keeps world position by default, so anchors, position and scale are
        // set afterwards.
        GameObject layerAPanel = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "layerapanel", false);
        layerAPanel.SetActive(true);

        GameObject parent = GameObject.Find("Canvas");
        layerAPanel.transform.SetParent(parent.transform);

        Vector2 anchor = Vector2.zero;
        anchor = new Vector2(0.5f, 0.5f);
        layerAPanel.GetComponent<RectTransform>().anchorMin = anchor;
        layerAPanel.GetComponent<RectTransform>().anchorMax = anchor;
        layerAPanel.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
        layerAPanel.GetComponent<RectTransform>().localScale = Vector3.one;
        layerAPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(720f, 1280f);

        // The scan panel is a sibling under the Canvas. Once it is destroyed, the image target's
        // found and lost handlers find nothing to toggle, which their null checks allow.
        Transform scanpanel = layerAPanel.transform.parent.Find("scanpanel");
        if (scanpanel != null) Destroy(scanpanel.gameObject);
    }
}
