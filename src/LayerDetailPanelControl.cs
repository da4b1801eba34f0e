/*
 * Shows one of five painting stages in a detail panel. Start fills a shared background, the stage
 * image, a title and a description from four parallel arrays by imageIndex, then Update slides the
 * panel left until x reaches 0. imageIndex must be set through setImageIndex on the new panel
 * before its Start runs, and callers do this in the same frame they create it. Each button handler
 * loads the next panel's prefab, centers it on the Canvas at 720x1280, passes the stage index
 * where the target takes one, and destroys this panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class LayerDetailPanelControl : MonoBehaviour
{
    /// <summary>
    /// Valid values are 0 to 4, one per entry of the arrays below; any other value makes Start
    /// throw an index-out-of-range exception.
    /// </summary>
    public int imageIndex;
    bool isSlidingIn = false;

    /// <summary>
    /// Parallel to bgImageNameStr, titleStr and descStr: entry i of each belongs to the same stage,
    /// so a new stage must be added at the same position in all four.
    /// </summary>
    string[] imageNameStr = {"mnlsdesc-01", "mnlsdesc-02","mnlsdesc-03","mnlsdesc-04","mnlsdesc-05"};
    string[] bgImageNameStr = { "monalisa-01", "monalisa-02", "monalisa-03", "monalisa-04", "monalisa-05" };
    string[] titleStr = { "素描关系", "大色关系", "多层罩染+薄色推移混合", "带色刻画", "大色调调整" };
    /// <summary>
    /// Same paragraphs, in the same order, as texts in LayerDetailTextPanelControl, so one index
    /// names the same stage in both panels.
    /// </summary>
    string[] descStr ={"达芬奇作画的方法总是让人捉摸不透。他先开始画蒙娜丽莎，却不是用线条画出人物的轮廓，而是要让人物从画面上鼓起来：仿佛其实蒙娜丽莎就站在这张纸的背后，想要穿破这张纸走出来的一瞬间，我们已经能看出她的样子浮现在纸上了。\n要做到这样当然不容易，作为大师的达芬奇在画面的深色部分落笔坚决果断，确定了物体的形状和分布，在画面的灰色部分则画得轻柔、细致；而到了亮色部分，他使用流畅的笔触向灰色、深色部分揉合、轻扫，使其画面深浅过渡更加自然。",
        "接下来达芬奇要觉得画面上各部分大致的颜色，浅色的皮肤、深色的衣服等等，以及这些颜色相互搭配之后的整体效果。       \n达芬奇在画蒙娜丽莎的时候，另一位天才画家拉斐尔过来拜访，被这幅画亮丽的色彩震惊。\n而现在我们在画册上看到的蒙娜丽莎色彩暗淡。其实这是因为光线的长期照射对颜料产生了影响，再加上画面上落了灰尘。据达芬奇的朋友描述，当时的梦娜丽莎有着白皙中透着粉色皮肤，栗色的头发，她的袖子是红色的，搭配着墨绿色的衣服，而背景中是一片晴朗的蓝天。",
        "在达芬奇时代，人们经常用蛋黄来和颜料粉末调和在一起来画画，也就是蛋彩画。生的蛋黄干得很快，画家们会在蛋黄里加一些醋或者白葡萄酒。蛋彩画的特点是可以在画面上薄薄地涂上一层半透明的色彩，因为颜料干得很快，所以可以再薄薄地涂上一层色彩，这样子重复涂上好多层之后，就出现了前面说的晕涂法的效果。在这个时代，油画才刚刚流行起来，油画的方法需要从蛋彩画中获得灵感。蒙娜丽莎虽然是油画，但达芬奇还是用了蛋彩画的这种方法。\n在这个步骤中，画面上不同部分的色彩开始逐渐明朗起来，例如嘴唇的粉红色、颧骨部分的绯红等等。",
        "然后达芬奇开始了对细节的刻画，他把素描的描绘跟色彩的营造结合起来了，这个方式和现代油画的直接画法非常像。很多细节——例如头发的丝絮状、上眼睑的受光面、唇色等等，都是在这一阶段被清晰描绘出来的。又因为色彩的加入，中间过渡的灰色层次会带上一些有别于之前色调的颜色，例如颧骨部分的红晕、眉骨以下部位的偏冷的深灰色；同时，在最亮的区域所使用的，也不是完全的白色，而是掺入了一些亮灰色。",
        "最后，达芬奇让画面各部分在色调上统一起来，将之前所有色彩和形状的不同层次通过统一的用油技法呈现出来，使画面层次更加丰富，从而制造出一种“光晕感”，让画中的物体散发出一层雾状的光辉。随着时间的推移，画面上的颜色变得更深，整体上呈现出黄色，更加强了光晕感。总的来说，“晕涂法”的最大价值，在于它对后世绘画技法的启蒙意义，并且还不仅仅限于油画技法，它对素描、水彩、壁画乃至综合材料绘画均具有非常具体的技法启发意义。"
    };

	// Use this for initialization
	void Start () {

        // Writes into the sibling Cbg/CImage under the parent, the background LayerPanelControl
        // activates, not into this panel.
        transform.parent.Find("Cbg/CImage").GetComponent<Image>().sprite = createSprite(bgImageNameStr[imageIndex]);
        this.transform.Find("mnlsImage").GetComponent<Image>().sprite = createSprite(imageNameStr[imageIndex]);
        this.transform.Find("titleText").GetComponent<Text>().text = titleStr[imageIndex];
        this.transform.Find("wbsyText").GetComponent<Text>().text = descStr[imageIndex];

        isSlidingIn = true;
	
	}
	
	// Update is called once per frame
	void Update () {
	    if(isSlidingIn)
        {
            // Moves 30 units per frame, not per second. From the 720 offset LayerPanelControl
            // sets, x runs 690, 660, ... 0 in 24 frames; on the next frame x > 0 fails, the
            // position is snapped and the slide ends. A panel created without that offset already
            // sits at x = 0, so its first Update only clears the flag.
            if(transform.localPosition.x > 0)
            {
                transform.localPosition = new Vector3(transform.localPosition.x - 30, 0, 0);
            }else{
                // The snap also catches starts that are not multiples of 30, which step past 0
                // into negative x.
                transform.localPosition = new Vector3(0, 0, 0);
                isSlidingIn = false;
            }
        }
	}

    public void setImageIndex(int index)
    {
        // Start reads the index only once, so a call after Start leaves the panel unchanged.
        imageIndex = index;
    }


    public void didClickBcspBtn()
    {
        print("click layer detail bcsp btn");

        GameObject newPrefab = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "videoplaypanel", false);
        newPrefab.SetActive(true);
        GameObject parent = GameObject.Find("Canvas");
        newPrefab.transform.SetParent(parent.transform);

        //锚点
        Vector2 anchor = Vector2.zero;
        anchor = new Vector2(0.5f, 0.5f);
        newPrefab.GetComponent<RectTransform>().anchorMin = anchor;
        newPrefab.GetComponent<RectTransform>().anchorMax = anchor;
        //位置
        newPrefab.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;

        //设置缩放
        newPrefab.GetComponent<RectTransform>().localScale = Vector3.one;

        newPrefab.GetComponent<RectTransform>().sizeDelta = new Vector2(720, 1280);

        // Video numbers are shifted by one: LayerPanelControl plays video 0, so stage 0 here maps
        // to video 1 and stage 4 to video 5.
        newPrefab.GetComponent<RenderHeads.Media.AVProVideo.Demos.VideoPlayPanelControl>().setVideoIndex(imageIndex + 1);

        // Destroy is deferred to the end of the frame, so the rest of the handler still runs.
        Destroy(gameObject);
    }

    public void didClickBackBtn()
    {
        print("click layer detail back btn");

        GameObject newPrefab = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "layerbpanel", false);
        newPrefab.SetActive(true);
        GameObject parent = GameObject.Find("Canvas");
        newPrefab.transform.SetParent(parent.transform);

        //锚点
        Vector2 anchor = Vector2.zero;
        anchor = new Vector2(0.5f, 0.5f);
        newPrefab.GetComponent<RectTransform>().anchorMin = anchor;
        newPrefab.GetComponent<RectTransform>().anchorMax = anchor;
        //位置
        newPrefab.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;

        //设置缩放
        newPrefab.GetComponent<RectTransform>().localScale = Vector3.one;

        newPrefab.GetComponent<RectTransform>().sizeDelta = new Vector2(720, 1280);

        Destroy(gameObject);
    }

    public void didClickWbsyBtn()
    {
        print("click layer detail wbsy btn");

        GameObject newPrefab = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "layerdetailtextpanel", false);
        newPrefab.SetActive(true);
        GameObject parent = GameObject.Find("Canvas");
        newPrefab.transform.SetParent(parent.transform);

        //锚点
        Vector2 anchor = Vector2.zero;
        anchor = new Vector2(0.5f, 0.5f);
        newPrefab.GetComponent<RectTransform>().anchorMin = anchor;
        newPrefab.GetComponent<RectTransform>().anchorMax = anchor;
        //位置
        newPrefab.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;

        //设置缩放
        newPrefab.GetComponent<RectTransform>().localScale = Vector3.one;

        newPrefab.GetComponent<RectTransform>().sizeDelta = new Vector2(720, 1280);

        // The text panel gets the same index and hands it back on return, so the user comes back
        // to this stage.
        newPrefab.GetComponent<LayerDetailTextPanelControl>().SetTextIndex(imageIndex);

        Destroy(gameObject);
    }

    public void didClickTxxqBtn()
    {
        print("click layer detail txxq btn");

        GameObject newPrefab = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "layerdetailimagepanel", false);
        newPrefab.SetActive(true);
        GameObject parent = GameObject.Find("Canvas");
        newPrefab.transform.SetParent(parent.transform);

        //锚点
        Vector2 anchor = Vector2.zero;
        anchor = new Vector2(0.5f, 0.5f);
        newPrefab.GetComponent<RectTransform>().anchorMin = anchor;
        newPrefab.GetComponent<RectTransform>().anchorMax = anchor;
        //位置
        newPrefab.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;

        //设置缩放
        newPrefab.GetComponent<RectTransform>().localScale = Vector3.one;

        newPrefab.GetComponent<RectTransform>().sizeDelta = new Vector2(720, 1280);

        newPrefab.GetComponent<LayerDetailImagePanelControl>().setImageIndex(imageIndex);

        Destroy(gameObject);
    }

    public void didClickExitBtn()
    {
        print("click layer detail exit btn");

        // Unlike the other handlers, this one keeps the panel alive and only sends the GameOver
        // event.
        SingletonBehaviour<LogicManager>.Instance.SentEvent("GameOver");
    }

    Sprite createSprite(string picName)
    {
        // Each call builds a new Sprite over the whole texture, with its pivot at the bottom-left
        // corner (0, 0).
        Texture2D texture = SingletonBehaviour<ResourceManager>.Instance.GetResource<Texture2D>(ResourceSource.game, "texture/", picName, false);

        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.0f, 0.0f));
    }
}
