/*
 * A balloon that rises on its Rigidbody and pops when the player clicks it. DoMove loads the model
 * picked by index (0–3 are coloured balloons, 4 is the bubble), parents it to this object and sets
 * isStart so FixedUpdate starts lifting it; past a local height of 40 it is destroyed. Update
 * raycasts on each left click, and a matching hit runs ShowEffect, which hides the model, shows
 * score or time-bonus text under the "qiqiuui" object, plays the boom effect and sound, and
 * schedules DestoryBalloon. A special balloon also keeps an off-screen pointer tip, and ShowEffect
 * then hides goBubble, so it needs DoMove(4).
 */
using UnityEngine;

public class Balloon : MonoBehaviour
{
    private GameObject goEffect;
    private GameObject goBalloon;
    private GameObject goBubble;
    private Color scoreColor;
    private int scoreIndex;
    private bool isStart;
    //多个特殊气球
    private bool isSpecial;
    private GameObject targetTip;
    private Transform uiParent;
    private Vector3 localPos;
    private Quaternion localRot;
    private Vector3 localSca;
    /// <summary>
    /// Points per scoreIndex, covering indices 0–3; for example, index 2 (the yellow model) adds 50
    /// and shows "+50".
    /// </summary>
    private int[] scores = { 20, 20, 50, 100 };

    public void SetScoreColor(Color _scoreColor)
    {
        scoreColor = _scoreColor;
    }
	void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                // The match is by name: a collider two levels below this object, inside the model
                // that SetBalloon parents here, counts as a hit on this balloon.
                if (hit.collider.transform.parent != null && hit.collider.transform.parent.parent != null && hit.collider.transform.parent.transform.parent.name.Equals(this.gameObject.name))
                {
                    ShowEffect();
                }
                // A special balloon also accepts a collider that sits directly under this object.
                if (isSpecial&&hit.collider.transform.parent != null&&hit.collider.transform.parent.name.Equals(this.gameObject.name))
                {
                    ShowEffect();
                }

            }
        }
        if (isSpecial)
        {
            manageTheTargetTip(this.gameObject, Camera.main);
        }
    }

    /// <summary>
    /// 逻辑层负责检查是否追踪UI是否该显示,因为这取决于图片是在显示还是隐藏
    /// </summary>
    bool checkTargetInScreen(GameObject theTarget)
    {
        if (theTarget == null) return true;
        Vector3 viewPos = Camera.main.WorldToScreenPoint(theTarget.transform.position);
        if (viewPos.x > Screen.width ||
                viewPos.y > Screen.height ||
                  viewPos.x < 0 || viewPos.y < 0)
        {
            return false;
        }

        // 目标在相机后面，视为在屏幕外
        Vector3 direction = theTarget.transform.position - Camera.main.transform.position;
        // The direction is rotated into camera space because WorldToScreenPoint can place a point
        // behind the camera inside the screen bounds; a negative z marks it as behind.
        direction = Quaternion.Inverse(Quaternion.Euler(Camera.main.transform.eulerAngles)) * direction;  // 转换到相机空间
        if (direction.z < 0)
        {
            return false;
        }
        return true;
    }

    private void manageTheTargetTip(GameObject theTarget, Camera theCamera)
    {
        // With no target, any tip is removed and nothing more is done.
        if (theTarget == null)
        {
            Destroy(targetTip);
            return;
        }

        bool isInScreen = checkTargetInScreen(theTarget);

        if (isInScreen)
        {
            // 目标已经在屏幕内则不需要显示丢失目标提示
            if (targetTip != null)
            {
                Destroy(targetTip);
            }
        }
        else
        {
            // 目标仍在在屏幕外则显示丢失目标提示,如果没有就创建
            if (targetTip == null)
            {
                // The tip is created once, on the first frame off screen, and reused until the
                // balloon comes back into view.
                targetTip = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "tipui", false);
            }

            // Every frame off screen the tip is reparented, its z is zeroed to keep it flat in the
            // UI plane, and it is re-initialised with the current camera and target.
            targetTip.transform.SetParent(GameObject.Find("qiqiuui").transform);
            targetTip.transform.localPosition = new Vector3(targetTip.transform.localPosition.x, targetTip.transform.localPosition.y, 0);
            targetTip.transform.localScale = Vector3.one;
            targetTip.name = this.name + "tips";
            targetTip.GetComponent<PointToTargetInUI>().Init(theCamera, theTarget);

          
        }
    }
    void SetBalloon(int index)
    {
        switch (index)
        {
            case 0:
                goBalloon = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/model/", "balloon_green", false);
                break;
            case 1:
                goBalloon = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/model/", "balloon_blue", false);
                break;
            case 2:
                goBalloon = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/model/", "balloon_yellow", false);
                break;
            case 3:
                goBalloon = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/model/", "balloon_special", false);
                break;
            case 4:
                goBubble = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/model/", "balloon_bubble", false);
                break;
        }
        // The model is placed at this object's origin with unit scale, so it follows the balloon's
        // own transform.
        if (index < 4)
        {
            goBalloon.transform.parent = this.gameObject.transform;
            goBalloon.transform.localPosition = Vector3.zero;
            goBalloon.transform.localScale = Vector3.one;
        }
        if (index == 4)
        {
            goBubble.transform.parent = this.gameObject.transform;
            goBubble.transform.localPosition = Vector3.zero;
            goBubble.transform.localScale = Vector3.one;
        }

    }
    public void DoMove(int index)
    {
        scoreIndex = index;
        SetBalloon(scoreIndex);
        // isStart is set only after the model exists, because FixedUpdate starts moving the
        // balloon as soon as it is true.
        uiParent = GameObject.Find("qiqiuui").transform;
        isStart = true;
    }
    public void SetSpecial(bool _special)
    { 
        isSpecial=_special; 
    }
    public void ShowEffect()
    {
        if (isSpecial)//打爆特殊气球
        {
            goBubble.SetActive(false);

            // The configured bonus is added to both the running total and the remaining time; with
            // a bonus of 5, both rise by 5.
            QiqiuUtils.addTimeCount += QiqiuUtils.qiqiuConfig.addTimeCount;
            QiqiuUtils.timeCount += QiqiuUtils.qiqiuConfig.addTimeCount;
            GameObject goAddTimeText = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "tipspanel", false);
            goAddTimeText.transform.SetParent(GameObject.Find("qiqiuui").transform);
            goAddTimeText.transform.localPosition = Vector3.zero;
            goAddTimeText.transform.localScale = Vector3.one;
            goAddTimeText.GetComponent<TipsPanel>().ShowTips("时间: +" + QiqiuUtils.qiqiuConfig.addTimeCount, Color.red);
        }
        else
        {
            goBalloon.SetActive(false);
            GameObject goText = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "scoretextpanel", false);
            goText.transform.SetParent(GameObject.Find("qiqiuui").transform);
            goText.transform.localPosition = Vector3.zero;
            goText.transform.localScale = Vector3.one;
            goText.GetComponent<ScoreTextPanel>().ShowScoreTips("+" + scores[scoreIndex], scoreColor);
        }
        // The effect's local position, rotation and scale are saved before reparenting and written
        // back afterwards, because assigning transform.parent keeps the world pose and would
        // change the local values.
        goEffect = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/effect/", "boom", false);
        localPos = goEffect.transform.localPosition;
        localRot = goEffect.transform.localRotation;
        localSca = goEffect.transform.localScale;
        goEffect.transform.parent = this.gameObject.transform;
        goEffect.transform.localPosition = localPos; 
        goEffect.transform.localRotation = localRot;
        goEffect.transform.localScale = localSca;
        goEffect.SetActive(true);
        goEffect.GetComponent<ParticleSystem>().Play(true);
        SingletonBehaviour<SoundManager>.Instance.PlaySound(ResourceSource.game, "boom", false, 1, 0, false, 1);
        // Only indices 0–3 add points; the bubble (index 4) only adds time.
        if (scoreIndex < 4)
        {
            QiqiuUtils.sorce += scores[scoreIndex];
        }
        // The delay leaves time for the particles and text before cleanup; Invoke finds the method
        // by its string name.
        Invoke("DestoryBalloon", 10);
    }
	public void FixedUpdate()
    {
        if (isStart == false) return;
        if (gameObject.transform.localPosition.y > 40)
        {
            DestoryBalloon();
        }
        else
        {
            // While the ice skill is active, balloons rise at a flat 2 units per second.
            if (QiqiuUtils.isIceSkill)
            {
                this.gameObject.GetComponent<Rigidbody>().velocity = Vector3.up * 2;
            }
            else
            {
                if (isSpecial)
                {
                    // The velocity is reset every physics step, so the added force only nudges it
                    // within that step; a special balloon gets 6 instead of 8, rising slightly
                    // slower.
                    this.gameObject.GetComponent<Rigidbody>().velocity = Vector3.up * 10;
                    this.gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * 6f);
                }
                else
                {
                    this.gameObject.GetComponent<Rigidbody>().velocity = Vector3.up * 10;
                    this.gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * 8f);
                }
            }
            
        }
	}
    public void DestoryBalloon()
    {
        // Clearing isStart stops FixedUpdate at once. The method then frees unused assets and
        // forces a garbage collection each time a balloon is removed.
        isStart = false;
        Destroy(targetTip);
        Destroy(this.gameObject);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
}
