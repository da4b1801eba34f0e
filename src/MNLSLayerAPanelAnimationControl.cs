/*
 * Drives the entry animation of the layer A UI panel frame by frame through flags checked in
 * Update. Start begins four moves: the video button slides right, the detail button slides along a
 * slope, the exit button drops, and the first word image fades in. When the exit button lands, the
 * second stage starts: the video button drops, the detail button moves down-left, and the five
 * mnls buttons glide along straight lines to fixed spots while their tilt eases to zero. When the
 * fade ends, the first word image rises and is then swapped for the second.
 */
using UnityEngine;
using UnityEngine.UI;

public class MNLSLayerAPanelAnimationControl : MonoBehaviour {

    private GameObject videoBtn;
    private GameObject detailBtn;
    private GameObject exitBtn;

    private GameObject mnls1Btn;
    private GameObject mnls2Btn;
    private GameObject mnls3Btn;
    private GameObject mnls4Btn;
    private GameObject mnls5Btn;

    private GameObject wordImage1;
    private GameObject wordImage2;

    /// <summary>
    /// Ratio of the panel's world x to 360. Every layout target below is written for a 720-wide
    /// design and multiplied by it; for example, a panel x of 540 gives 1.5, so the video button's
    /// 640 stop becomes 960.
    /// </summary>
    private float screenScale;

    private float m1posX;
    private bool m1flag;
    private float m2posX;
    private bool m2flag;
    private float m3posX;
    private bool m3flag;
    private float m4posX;
    private bool m4flag;
    private float m5posX;
    private bool m5flag;


    private float vposX;
    private float vposY;
    private bool vflag1;
    private bool vflag2;

    private float dposX;
    private bool dflag1;
    private bool dflag2;

    private float eposY;
    private bool eflag;

    private float wordImageAlpha;
    private bool wI1flag1;

    private float wI1posY;
    private bool wI1flag2;


    // Use this for initialization
    void Start () {
        screenScale = transform.position.x / 360f;
        InitBtns();

        vflag1 = true;
        dflag1 = true;
        eflag = true;
        wI1flag1 = true;

    }
	
	// Update is called once per frame
	void Update () {
		if (vflag1)
        {
            videoBtnAni1();
        }

        if (vflag2)
        {
            videoBtnAni2();
        }

        if (dflag1)
        {
            detailBtnAni1();
        }

        if (dflag2)
        {
            detailBtnAni2();
        }

        if (eflag)
        {
            exitBtnAni();
        }

        if (m1flag)
        {
            mnls1Ani();
        }

        if (m2flag)
        {
            mnls2Ani();
        }

        if (m3flag)
        {
            mnls3Ani();
        }

        if (m4flag)
        {
            mnls4Ani();
        }

        if (m5flag)
        {
            mnls5Ani();
        }

        if (wI1flag1)
        {
            changeWordImage1Alpha();
        }

        if (wI1flag2)
        {
            wordImage1Ani();

            
        }
    }

    void mnls1Ani()
    {
        // Steps are per frame, not per second, so these slides last a number of frames rather than
        // a fixed time. Here y is recomputed on y = -0.4x + 964s, so at s = 1 an x of 285 gives y
        // = 850, and the button lands at (185s, 890s).
        m1posX = mnls1Btn.transform.position.x - 10f * screenScale;
        if (m1posX > 185f*screenScale)
        {
            mnls1Btn.transform.position = new Vector3(m1posX, -0.4f * m1posX + 964f*screenScale , mnls1Btn.transform.position.z);
        }
        else
        {
            mnls1Btn.transform.position = new Vector3(185f*screenScale, 890f * screenScale, mnls1Btn.transform.position.z);
            m1flag = false;
        }
    }

    void mnls2Ani()
    {
        m2posX = mnls2Btn.transform.position.x + 10f * screenScale;
        if (m2posX < 410f*screenScale)
        {
            // The line y = 4/9 x + 628s meets the stop (410s, 810s) to within a fraction of a
            // unit. Because y is derived from x, the button jumps onto the line on its first frame
            // if the prefab placed it elsewhere.
            mnls2Btn.transform.position = new Vector3(m2posX, 4f/9f * m2posX + 628*screenScale, mnls2Btn.transform.position.z);
            // The tilt shrinks linearly to zero at the stop and carries an extra factor of s. At s
            // = 1, being 90 units short of 410 gives -5 degrees.
            ImageRotate(mnls2Btn, -((410f*screenScale*5f - m2posX*5f)/90f)*screenScale);
        }
        else
        {
            mnls2Btn.transform.position = new Vector3(410f*screenScale, 810f*screenScale, mnls2Btn.transform.position.z);
            ImageRotate(mnls2Btn, 0);

            m2flag = false;
        }
    }

    void mnls3Ani()
    {
        m3posX = mnls3Btn.transform.position.x + 10f*screenScale;
        if (m3posX < 545f*screenScale)
        {
            // The slope equals -8/43, so at x = 545s y is about 660s, matching the stop. At s = 1
            // the tilt is -10 degrees when the button is 215 units out.
            mnls3Btn.transform.position = new Vector3(m3posX, -0.186046511627907f * m3posX + 761f*screenScale, mnls3Btn.transform.position.z);
            ImageRotate(mnls3Btn, -((545f*screenScale*10f - m3posX*10f)/215f)*screenScale);
        }
        else
        {
            mnls3Btn.transform.position = new Vector3(545f*screenScale, 660f*screenScale, mnls3Btn.transform.position.z);
            ImageRotate(mnls3Btn, 0);

            m3flag = false;
        }
    }

    void mnls4Ani()
    {
        // This button steps only 3 scaled units per frame because its line y = -4x + 1990s is
        // steep: each step lowers it by 12s.
        m4posX = mnls4Btn.transform.position.x + 3f * screenScale;
        if (m4posX < 410f*screenScale)
        {
            mnls4Btn.transform.position = new Vector3(m4posX, -4f * m4posX + 1990f*screenScale, mnls4Btn.transform.position.z);
            ImageRotate(mnls4Btn, -((410f*screenScale*15f - m4posX*15f)/70f)*screenScale);
        }
        else
        {
            mnls4Btn.transform.position = new Vector3(410f*screenScale, 350f*screenScale, mnls4Btn.transform.position.z);

            ImageRotate(mnls4Btn, 0);

            m4flag = false;
        }
    }

    void mnls5Ani()
    {
        m5posX = mnls5Btn.transform.position.x - 10f * screenScale;
        if (m5posX > 185f*screenScale)
        {
            mnls5Btn.transform.position = new Vector3(m5posX, 20f / 11f * m5posX - 76f*screenScale, mnls5Btn.transform.position.z);
            // While the button moves left, 185s - x is negative, so this tilt is also negative: at
            // s = 1 and x = 350 it is -20 degrees.
            ImageRotate(mnls5Btn, ((185f*screenScale*20f - m5posX*20f)/165f)*screenScale);
        }
        else
        {
            mnls5Btn.transform.position = new Vector3(185f*screenScale, 260f*screenScale, mnls5Btn.transform.position.z);

            ImageRotate(mnls5Btn, 0);
            m5flag = false;
        }
    }

    /// <summary>
    /// Sets an absolute world rotation about z, so each frame's angle replaces the previous one
    /// rather than adding to it.
    /// </summary>
    void ImageRotate(GameObject go, float degree)
    {
        if(degree < 0)
        {
            go.transform.rotation = Quaternion.Euler(0, 0, degree);
        }
        else
        {
            go.transform.rotation = Quaternion.Euler(0, 0, degree);
        }
    }

    void videoBtnAni1()
    {
        vposX = videoBtn.transform.position.x  + 10f*screenScale;
        if (vposX < 640f*screenScale)
        {
            videoBtn.transform.position = new Vector3(vposX, videoBtn.transform.position.y, videoBtn.transform.position.z);
        }else
        {
            videoBtn.transform.position = new Vector3(640f*screenScale, videoBtn.transform.position.y, videoBtn.transform.position.z);

            vflag1 = false;
        }
    }

    void videoBtnAni2()
    {
        vposY = videoBtn.transform.position.y - 15f * screenScale;

        if (vposY > 130f*screenScale )
        {
            videoBtn.transform.position = new Vector3(640f*screenScale, vposY, videoBtn.transform.position.z);
        }
        else
        {
            videoBtn.transform.position = new Vector3(640f*screenScale, 130f*screenScale, videoBtn.transform.position.z);

            vflag2 = false;
        }
    }

    void detailBtnAni1()
    {
        dposX = detailBtn.transform.position.x + 10f*screenScale;

        if (dposX < 600f*screenScale)
        {
            // The line y = -13/12 x + 1030s passes through the stop (600s, 380s). That point is
            // also where detailBtnAni2's line starts, so the two stages join without a jump.
            detailBtn.transform.position = new Vector3(dposX, -13f/12f * dposX + 1030f*screenScale, detailBtn.transform.position.z);
        }
        else
        {
            detailBtn.transform.position = new Vector3(600f*screenScale, 380f*screenScale, detailBtn.transform.position.z);

            dflag1 = false;
        }
    }

    void detailBtnAni2()
    {
        // The button moves left 5s per frame along y = 5/2 x - 1120s, falling 12.5s per frame down
        // to (500s, 130s), the same height where the video and exit buttons stop.
        dposX = detailBtn.transform.position.x - 5f*screenScale;

        if (dposX > 500f*screenScale)
        {
            detailBtn.transform.position = new Vector3(dposX, 5f/2f * dposX - 1120f*screenScale, detailBtn.transform.position.z);
        }
        else
        {
            detailBtn.transform.position = new Vector3(500f*screenScale, 130f*screenScale, detailBtn.transform.position.z);

            dflag2 = false;
        }
    }

    void exitBtnAni()
    {
        eposY = exitBtn.transform.position.y - 15f*screenScale;

        if (eposY > 130f*screenScale)
        {
            exitBtn.transform.position = new Vector3(exitBtn.transform.position.x, eposY, exitBtn.transform.position.z);
        }
        else
        {
            exitBtn.transform.position = new Vector3(exitBtn.transform.position.x, 130f*screenScale, exitBtn.transform.position.z);

            eflag = false;

            // The landing of the exit button is the only trigger for the second stage. All five
            // mnls buttons start together, but their step sizes and distances differ, so they
            // finish on different frames.
            vflag2 = true;
            dflag2 = true;

            m1flag = m2flag = m3flag = m4flag = m5flag = true;

        }
    }

    void changeWordImage1Alpha()
    {
        wordImage1.SetActive(true);
        // Alpha grows with deltaTime, so the fade lasts about one second whatever the frame rate.
        // SetActive is repeated every frame but changes state only the first time.
        wordImageAlpha += Time.deltaTime;
        if (wordImageAlpha < 1)
        {
            wordImage1.transform.GetComponent<Image>().color = new Color(1, 1, 1, wordImageAlpha);
        }
        else
        {
            wordImage1.transform.GetComponent<Image>().color = new Color(1, 1, 1, 1);

            wI1flag1 = false;

            wI1flag2 = true;
        }
    }

    void wordImage1Ani()
    {
        wI1posY = wordImage1.transform.position.y + 10f * screenScale;

        if (wI1posY < 640f*screenScale)
        {
            wordImage1.transform.position = new Vector3(wordImage1.transform.position.x, wI1posY, wordImage1.transform.position.z);
        }
        else
        {
            // After rising to 640s, the first word image is hidden and the second is shown in its
            // place. Nothing here moves or fades the second image.
            wordImage1.transform.position = new Vector3(wordImage1.transform.position.x, 640f*screenScale, wordImage1.transform.position.z);

            wI1flag2 = false;

            wordImage1.SetActive(false);
            wordImage2.SetActive(true);

            
        }
    }


    /// <summary>
    /// Each child path must exist in the prefab; a missing one makes Find return null, and the
    /// .gameObject access then throws.
    /// </summary>
    void InitBtns()
    {
        videoBtn = transform.Find("videoBtn").gameObject;
        detailBtn = transform.Find("detailBtn").gameObject;
        exitBtn = transform.Find("exitBtn").gameObject;
        mnls1Btn = transform.Find("mnlsGroup/mnls1").gameObject;
        mnls2Btn = transform.Find("mnlsGroup/mnls2").gameObject;
        mnls3Btn = transform.Find("mnlsGroup/mnls3").gameObject;
        mnls4Btn = transform.Find("mnlsGroup/mnls4").gameObject;
        mnls5Btn = transform.Find("mnlsGroup/mnls5").gameObject;
        wordImage1 = transform.Find("wordImage1").gameObject;
        wordImage2 = transform.Find("wordImage2").gameObject;
    }
}
