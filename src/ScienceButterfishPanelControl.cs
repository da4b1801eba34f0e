/*
 * Shows a full-screen detail card for one of six fish and goes back to the scan prompt when
 * closed. The animation controllers activate the panel and pick the fish with SetFishTypeIndex.
 * Start then reads that index once to fill the name text, the scrolling detail text and the
 * picture. The voice button plays the clip for the same index. The back button stops that clip,
 * shows the scan prompt under Canvas again and destroys this panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScienceButterfishPanelControl : MonoBehaviour {

    /// <summary>
    /// Set only in ClickFishVoiceBtn and cleared only in Start, so after one clip has started,
    /// later presses on the same panel do nothing.
    /// </summary>
    private bool voicePlaying;
    /// <summary>
    /// Index from 0 to 5 into the three parallel arrays below and into the clip names in
    /// ClickFishVoiceBtn and stopMusic; it stays 0 when SetFishTypeIndex is never called.
    /// </summary>
    private int fishIndex;
    /// <summary>
    /// Texture names that createSprite loads from "texture/", in the same order as fishNameStr and
    /// fishDetailStr.
    /// </summary>
    private string[] fishPicNameStrs = { "sciencesteamangelfish", "sciencesteampufferfish", "sciencesteamlionfish", "sciencesteamclownfish", "sciencesteamfoxfacerabbitfish", "sciencesteambufferflyfish" };
    /// <summary>
    /// Each entry has two rows split by \n, with tabs and spaces used to lay out the columns.
    /// </summary>
    private string[] fishNameStr = { "Angel\t  +\tfish\t = \tAngelfish\n\t天使\t\t\t\t鱼\t\t\t 天使鱼(神仙鱼)",
                                        "Puffer\t  +\tfish\t = \tPufferfish\n吹气的\t\t\t鱼\t\t\t\t吹气的鱼",
                                        "Lion\t  +\tfish\t = \tLionfish\n狮子\t\t\t鱼\t\t\t\t狮子鱼",
                                        "Clown\t  +\tfish\t = \tClownfish\n小丑\t\t\t      鱼\t\t\t\t小丑鱼",
                                        "Foxface+rabbitfish=Foxfacerabbitfish\n狐狸脸\t\t兔子鱼\t\t\t\t狐蓝子鱼",
                                        "Bufferfly\t  +\tfish\t = \tBufferflyfish\n蝴蝶\t\t\t鱼\t\t\t\t蝴蝶鱼"};
    /// <summary>
    /// One long detail text per index, shown in the scroll view's content Text.
    /// </summary>
    private string[] fishDetailStr = { "（1）神仙鱼其实有两种，分别生活在淡水里和海洋里。\n（2）神仙鱼有时候会很凶猛，它们会去吃更小的鱼，比如，甚至可以吃更小的鱼，比如霓虹灯鱼！\n（3） 神仙鱼很聪明，如果被养在家里，它们可以认得自己的主人。\n（4）野生的神仙鱼是银色的，但是在花鸟市场上可以看见各种人工培育的神仙鱼，它们有金色、棕色、烟熏色和黑色等。\n（5）神仙鱼的科学名称是Pterophyllum ，意思是“长着翅膀的叶子”\n（6）神仙鱼可以活15年\n（7）平常很难分辨出来雄性和雌性的神仙鱼，只有当它们繁殖的时候才能看出来。\n（8）淡水里神仙鱼是三角形的，这让它们更容易躲在水草里，在有猎物经过的时候，它们就突然从水草里冲出来把猎物吃掉。\n（9）雌性神仙鱼一次可以产下100到1000颗卵，而后雌鱼和雄鱼都会保护鱼卵，并抚养幼苗。\n（10）神仙鱼也被叫做Silver Angel-----“银色天使”\n（11）在南美洲的亚马逊河中可以找到野生的淡水神仙鱼\n（12）神仙鱼有长长的背鳍，而且经常是红眼睛的。\n（13）淡水神仙鱼是食肉动物，它们最喜欢吃虾、昆虫和红蚯蚓。",
                                        "（1）刺鲀在遇到敌人的时候会吸入大量的水，让自己的身体膨胀起来，变成圆鼓鼓的，这样敌人就很难吞下它们了。\n（2）刺鲀的皮肤上有毒刺，一只刺鲀所带有的毒素可以杀死30位成人。这样的毒素是没有解药的。\n（3）刺鲀在水里游得很慢，而且游泳的方式有一点笨拙，所以很容易被捕食者追上。\n（4） 刺鲀一般生活在热带和亚热带的海洋里。\n（5）刺鲀没有鳞片，它们的皮肤裸露在水里，但皮肤很粗糙。\n（6）刺鲀可以根据环境的不同来改变身体的颜色。越鲜艳的刺鲀，毒性越强。\n（7）刺鲀有4颗牙齿，它们长在一起，看起来像鸟类的喙。\n（8） 刺鲀主要吃海藻和一些浮游生物。\n（9）尽管刺鲀有剧毒，它们的毒素对于鲨鱼却没有什么作用，鲨鱼可以愉快地吃下美味的刺鲀。\n（10）刺鲀和它的近亲河鲀一样，肉质鲜美，但它们的肉里一样带有毒素，所以食用它们有中毒的风险。",
                                        "（1）狮子鱼色彩十分鲜艳，身上有红色、白色、橙色、黑色或棕色条纹，像斑马的条纹一样排列。\n（2）狮子鱼有羽毛状的胸鳍，用于吸引较小的猎物，同时让捕食者跟它们保持距离。\n（3）狮子鱼在身体的背面有超过13根毒刺，这些毒刺只用于自卫，而不会被用来捕食猎物。\n（4）要是人被毒刺扎到，会感到恶心、呕吐、眩晕、呼吸困难和痛苦。狮子鱼尽管有毒液，但在某些国家被当作美味佳肴。\n（5）狮子鱼的嘴很大，可以一口吞下猎物，这也是它们被叫做狮子的原因之一。\n（6）它是食肉兽动物，吃各种鱼类和甲壳类动物。\n（7）当食物稀少时，狮子鱼会攻击并吃掉自己的同类。\n（8）狮子鱼在捕食时一般是先埋伏起来，再突然发动攻击。\n（9）狮子鱼是白天活动的动物。\n（10）狮子鱼的主要捕食者是鳗鱼、大鱼和人类。\n（11）狮子鱼喜欢单独生活，会保卫自己的领地。有时候一只雄鱼会跟多只雌鱼生活在一起。\n（12）狮子鱼的繁殖速度非常快，雌鱼每7天可产下3万只卵。卵经过两天就可以孵化鱼苗。\n（13）狮子鱼在野外可以生存5至15年。",
                                        "（1）小丑鱼也被叫做海葵鱼，因为它们经常躲在海葵里。\n（2）其实小丑鱼有28-30个品种。\n（3）小丑鱼生活在印度洋和太平洋的温暖水域里，从红海到澳大利亚的大堡礁都有它们的身影。\n（4）小丑鱼和海葵是共生关系，它们互相帮助：海葵是一种食肉动物，它们把自己附着在礁石或者珊瑚上。当别的鱼游过来时，海葵就伸出有毒的触手来袭击它们。只有小丑鱼能够在海葵的触手里自由穿梭。小丑鱼会先轻轻地触碰海葵有毒的触手，直到毒刺不再对它们起作用。随后小丑鱼浑身会被一层黏膜包裹，保护它不被毒刺扎到。小丑鱼生活在海葵的毒触手里可以躲避天敌的捕食，同时它们可以帮助海葵清除掉已经死去的触手，并保持周围区域的清洁。\n（5）小丑鱼种类包括黄色，橙色，红色和黑色的品种，大部分覆盖着白色的斑点或条纹。\n（6）最大的小丑鱼可以达到18厘米，最小的有10厘米。\n（7）所有的小丑鱼在出生时都是雄性的。\n（8）小丑鱼的鱼群是由一只雌性来领导。当这只雌鱼死去之后，鱼群里最强壮的雄性会转变成雌性，成为鱼群的领袖。而小丑鱼一旦转变成雌性，就不能再变回雄性了。\n（9）雌性小丑鱼会产下大约1000颗卵，然后由雄性来保护鱼卵。\n（10）野生小丑鱼最多可以活10年，平均可以或6-8年。",
                                        "（1）狐蓝子鱼可以长到25到53厘米。\n（2）狐蓝子鱼的英文叫Foxface Rabbitfish，也就是狐狸脸的兔子鱼，因为它们有细长的鼻子，大眼睛，鼻子和眼睛旁边还有黑色的条纹，很像狐狸，而嘴巴却像兔子的一样小小的。\n（3）狐蓝子鱼能够在晚上或者面临危险的时候改变身体的颜色，变成周围环境的颜色，这样其他动物几乎分辨不出它们。\n（4）狐蓝子鱼喜欢白天活动，晚上经常躲在礁石的缝隙里休息。\n（5）狐蓝子鱼是食草动物，主要吃藻类、浮游动物和珊瑚。\n（6）幼小的狐蓝子鱼喜欢成群结队，它们生活在珊瑚礁周围，在那里觅食，同时也在那里躲避天敌。\n（7）狐蓝子鱼的鱼鳍里带有毒刺。平常它们的毒刺不明显，但一旦受到威胁，毒刺就会伸出来，抵御捕食者。\n（8）海洋里的大部分捕食者会避开狐蓝子鱼，因为怕它们的毒刺，不过这些毒刺对人类来说没有生命威胁。\n（9）狐蓝子鱼可以活8到12年。",
                                        "（1）蝴蝶鱼生活在珊瑚礁附近，它们会在珊瑚礁里躲避捕食者，也会在珊瑚礁里找到食物。由于过去几十年的气候变化和海洋污染，珊瑚礁数量和蝴蝶鱼数量都急剧下降，所以蝴蝶鱼现在是濒危物种。\n（2）蝴蝶鱼的个头从7厘米到15厘米不等，身材差异比较大。\n（3）为什么叫蝴蝶鱼？因为它们色彩斑斓，有黑色、橙色、黄色、红色、银色和白色，而且就像蝴蝶一样，身上有各种不同的图案。\n（4）许多蝴蝶鱼的眼睛上有黑色条纹，在身上还有类似眼睛的斑点。这些条纹和斑点都会迷惑捕食者，让蝴蝶鱼趁机逃跑。\n（5）蝴蝶鱼的身体是扁平的，像盘子一样。它们还有圆形的尾巴和连续的背鳍。\n（6）蝴蝶鱼有细长的鼻子，这让它们可以把鼻子伸进礁石的缝隙里，吸走里面的食物。\n（7）蝴蝶鱼是一种杂食动物（吃肉和植物）。它吃不同类型的藻类和海草、蠕虫、小甲壳类动物和浮游动物。\n（8）蝴蝶鱼通常在浅海中游泳（最深20米），因为它专门吃浅海里的浮游生物和海藻。\n（9）蝴蝶鱼有很多捕食者。大鱼、鲨鱼和鳗鱼都经常会捕食蝴蝶鱼。\n（10）蝴蝶鱼一般都是白天活动，晚上躲在珊瑚礁缝隙里休息。\n（11）有些蝴蝶鱼喜欢单独行动，直到找到一个伴侣。在找到伴侣之后，它们会在接下来的生活里一起旅行、捕食、交配。\n（12）蝴蝶鱼在黄昏时产卵，这样不容易被捕食者发现，可以提高卵的存活率。它们产下的卵会成为浮游生物的一部分，被其他动物吃掉。\n（13）蝴蝶鱼在幼小的时候，所以身上会长出盔甲一样的鳞片来保护自己。\n（14）野生蝴蝶鱼的平均寿命为7年。"};

    // Use this for initialization
    void Start () {
        // Start runs before the panel's first frame, after the caller's SetActive and
        // SetFishTypeIndex calls in the same method, so fishIndex already holds the chosen fish;
        // an index outside 0 to 5 throws at these array reads.
        voicePlaying = false;
        transform.Find("fishText").GetComponent<Text>().text = fishNameStr[fishIndex];
        transform.Find("ScrollView/Viewport/Content/Text").GetComponent<Text>().text = fishDetailStr[fishIndex];
        // A new Sprite is built from the texture each time Start runs.
        transform.Find("fish").GetComponent<Image>().sprite = createSprite(fishPicNameStrs[fishIndex]);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ClickFishVoiceBtn() {

        if (voicePlaying) return;

        // Each branch starts the clip for its index and sets the flag; an index outside 0 to 5
        // plays nothing and leaves voicePlaying false, so later presses try again.
        if (fishIndex == 0)
        {
            SingletonBehaviour<SoundManager>.Instance.PlayMusic(ResourceSource.game, "angelfishvoice", true, 1.0f);
            voicePlaying = true;
        }
        else if (fishIndex == 1)
        {
            SingletonBehaviour<SoundManager>.Instance.PlayMusic(ResourceSource.game, "pufferfishvoice", true, 1.0f);
            voicePlaying = true;
        }
        else if (fishIndex == 2)
        {
            SingletonBehaviour<SoundManager>.Instance.PlayMusic(ResourceSource.game, "lionfishvoice", true, 1.0f);
            voicePlaying = true;
        }
        else if (fishIndex == 3)
        {
            SingletonBehaviour<SoundManager>.Instance.PlayMusic(ResourceSource.game, "clownfishvoice", true, 1.0f);
            voicePlaying = true;
        }
        else if (fishIndex == 4)
        {
            SingletonBehaviour<SoundManager>.Instance.PlayMusic(ResourceSource.game, "foxfacerabbitfishvoice", true, 1.0f);
            voicePlaying = true;
        }
        else if (fishIndex == 5)
        {
            SingletonBehaviour<SoundManager>.Instance.PlayMusic(ResourceSource.game, "bufferflyfishvoice", true, 1.0f);
            voicePlaying = true;
        }
    }

    /// <summary>
    /// Only stores the index. The texts and picture are filled in Start, so a call made after Start
    /// changes the clip that is played and stopped, but not the fish on screen.
    /// </summary>
    public void SetFishTypeIndex(int index) {
        fishIndex = index;
    }

    public void ClickFishBackBtn() {
        // Stops the clip by the same name ClickFishVoiceBtn started it with, before this panel
        // goes away.
        stopMusic();
        GameObject scan_panel = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "sciencescanpanel");
        scan_panel.SetActive(true);
        GameObject canvas = GameObject.Find("Canvas");
        // SetParent keeps the world position by default, so the anchors, position and scale set
        // next centre the prompt at 720 by 1280 inside Canvas.
        scan_panel.transform.SetParent(canvas.transform);
        Vector2 newAnchor = Vector2.zero;
        newAnchor = new Vector2(0.5f, 0.5f);
        scan_panel.GetComponent<RectTransform>().anchorMin = newAnchor;
        scan_panel.GetComponent<RectTransform>().anchorMax = newAnchor;
        scan_panel.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
        scan_panel.GetComponent<RectTransform>().localScale = Vector3.one;
        scan_panel.GetComponent<RectTransform>().sizeDelta = new Vector2(720, 1280);
        // Destroy takes effect at the end of the frame; the scan prompt set up above takes this
        // panel's place.
        Destroy(gameObject);
    }

    private void stopMusic()
    {
        // Uses the same names as ClickFishVoiceBtn, so a new fish needs a branch in both.
        if (fishIndex == 0)
        {
            SingletonBehaviour<SoundManager>.Instance.StopMusic("angelfishvoice");
        }
        else if (fishIndex == 1)
        {
            SingletonBehaviour<SoundManager>.Instance.StopMusic("pufferfishvoice");
        }
        else if (fishIndex == 2)
        {
            SingletonBehaviour<SoundManager>.Instance.StopMusic("lionfishvoice");
        }
        else if (fishIndex == 3)
        {
            SingletonBehaviour<SoundManager>.Instance.StopMusic("clownfishvoice");
        }
        else if (fishIndex == 4)
        {
            SingletonBehaviour<SoundManager>.Instance.StopMusic("foxfacerabbitfishvoice");
        }
        else if (fishIndex == 5)
        {
            SingletonBehaviour<SoundManager>.Instance.StopMusic("bufferflyfishvoice");
        }
    }

    private Sprite createSprite(string picName)
    {
        Texture2D tex = SingletonBehaviour<ResourceManager>.Instance.GetResource<Texture2D>(ResourceSource.game, "texture/", picName);
        // Uses the whole texture with a bottom-left pivot; if no texture is returned, tex.width
        // throws.
        return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0));
    }
}
