/*
 * Runs the shop window. Open stores the shop id in a static field and starts a request chain:
 * first the bag list, then, after a one-second coroutine delay, the shop data into ShopLogic.shop.
 * After that the sell tab is selected and the player's currency is queried. Three tab buttons
 * restyle themselves and show one ShopList each, and the sell-all, exchange and refresh requests
 * all end by redrawing the current tab. Every request opens the loading panel, and each of its
 * callbacks closes it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

    public class ShopPanel : InstanceUI<ShopPanel>
    {

        public Button backButton;

        public Image bgImage;

        public Text currGoldText;

        /// <summary>
        /// The {0} placeholder receives the total passed to ShowAllPrice.
        /// </summary>
        public string strAllPrice = "(获得{0}金币)";

        /// <summary>
        /// Index of the shown tab: 0, 1 and 2 for the sell, buy and reward buttons. The same index
        /// selects entries in goShopList, icon, iconSprite and pointImage.
        /// </summary>
        private int currentPage;

        public Text allPriceText;

        public Text nameText;

        public Button sellButton;

        public Button buyButton;

        public Button offerArewardButton;

        public Button allSellButton;

        /// <summary>
        /// Two colors whose roles swap. A selected tab uses index 0 for its background and index 1
        /// for its text and icon; an unselected tab uses the reverse.
        /// </summary>
        public Color[] selectColor;

        public Image[] icon;

        public Sprite[] iconSprite;

        public List<GameObject> pointImage = new List<GameObject>();

        public List<GameObject> goShopList = new List<GameObject>();

        /// <summary>
        /// Static, so the shown amount persists across panel instances. The server value replaces
        /// it, and a successful sale raises it locally.
        /// </summary>
        public static float currGoldCount = 0;

        /// <summary>
        /// Set by Open and read statically by ShopExchangeList for its exchange request.
        /// </summary>
        public static int shopId;

        protected override void DoStart()
        {
            InitButton();
        }

        private void InitButton()
        {
            backButton.onClick.AddListener(BackButton);
            sellButton.onClick.AddListener(SellButton);
            buyButton.onClick.AddListener(BuyButton);
            offerArewardButton.onClick.AddListener(OfferARewardButton);
            allSellButton.onClick.AddListener(AllSellButton);
        }

        public void SetGoldText(string goldCount)
        {
            currGoldText.text = goldCount;

        }

        //刷新全部售出
        public void ShowAllPrice(int allprice)
        {
            // The sell-all button shows only when there is something to earn; a total of 0 hides
            // it.
            allSellButton.gameObject.SetActive(allprice > 0);
            allPriceText.text = string.Format(strAllPrice, allprice);
        }

        private void SellButton()
        {
            // Each tab is restyled only while its button is active, so hidden tabs are left alone.
            // The sell tab gets the selected colors and its marker, and the other two get the
            // unselected ones.
            if (offerArewardButton.IsActive())
            {
                offerArewardButton.GetComponent<Image>().color = selectColor[1];
                offerArewardButton.GetComponentInChildren<Text>().color = selectColor[0];
                icon[2].sprite = iconSprite[2];
                icon[2].color = selectColor[0];
                pointImage[2].SetActive(false);
            }

            if (buyButton.IsActive())
            {
                buyButton.GetComponent<Image>().color = selectColor[1];
                buyButton.GetComponentInChildren<Text>().color = selectColor[0];
                icon[1].sprite = iconSprite[1];
                icon[1].color = selectColor[0];
                pointImage[1].SetActive(false);
            }

            if (sellButton.IsActive())
            {
                sellButton.GetComponent<Image>().color = selectColor[0];
                sellButton.GetComponentInChildren<Text>().color = selectColor[1];
                icon[0].sprite = iconSprite[0];
                icon[0].color = selectColor[1];
                pointImage[0].SetActive(true);
            }
            ShowShopList(0);
        }

        private void BuyButton()
        {
            // Same restyling as SellButton, with the buy tab selected instead.
            if (offerArewardButton.IsActive())
            {
                offerArewardButton.GetComponent<Image>().color = selectColor[1];
                offerArewardButton.GetComponentInChildren<Text>().color = selectColor[0];
                icon[2].sprite = iconSprite[2];
                icon[2].color = selectColor[0];
                pointImage[2].SetActive(false);
            }

            if (buyButton.IsActive())
            {
                buyButton.GetComponent<Image>().color = selectColor[0];
                buyButton.GetComponentInChildren<Text>().color = selectColor[1];
                icon[1].sprite = iconSprite[1];
                icon[1].color = selectColor[1];
                pointImage[1].SetActive(true);
            }

            if (sellButton.IsActive())
            {
                sellButton.GetComponent<Image>().color = selectColor[1];
                sellButton.GetComponentInChildren<Text>().color = selectColor[0];
                icon[0].sprite = iconSprite[0];
                icon[0].color = selectColor[0];
                pointImage[0].SetActive(false);
            }

            ShowShopList(1);
        }

        private void OfferARewardButton()
        {
            // Same restyling again, with the reward tab selected.
            if (offerArewardButton.IsActive())
            {
                offerArewardButton.GetComponent<Image>().color = selectColor[0];
                offerArewardButton.GetComponentInChildren<Text>().color = selectColor[1];
                icon[2].sprite = iconSprite[2];
                icon[2].color = selectColor[1];
                pointImage[2].SetActive(true);
            }

            if (buyButton.IsActive())
            {
                buyButton.GetComponent<Image>().color = selectColor[1];
                buyButton.GetComponentInChildren<Text>().color = selectColor[0];
                icon[1].sprite = iconSprite[1];
                icon[1].color = selectColor[0];
                pointImage[1].SetActive(false);
            }

            if (sellButton.IsActive())
            {
                sellButton.GetComponent<Image>().color = selectColor[1];
                sellButton.GetComponentInChildren<Text>().color = selectColor[0];
                icon[0].sprite = iconSprite[0];
                icon[0].color = selectColor[0];
                pointImage[0].SetActive(false);
            }

            ShowShopList(2);
        }
        private void AllSellButton()
        {
            Message_SellAll();
        }

        private void BackButton()
        {
            Close();
        }

        private void HideShopList()
        {
            for (int i = 0; i < goShopList.Count; i++)
            {
                goShopList[i].SetActive(false);
            }
        }

        /// <summary>
        /// All lists are hidden first so that only the chosen page shows. The ShopList under it
        /// decides what to draw from its own pageType and reads the static ShopLogic.shop.
        /// </summary>
        private void ShowShopList(int pageIndex)
        {
            currentPage = pageIndex;
            HideShopList();
            goShopList[pageIndex].SetActive(true);
            goShopList[pageIndex].GetComponent<ShopList>().ShowBagListByType(ShopLogic.shop);
        }

        public void Message_BagList()
        {
            SingletonUI<LoadingPanel>.Instance.Open(string.Empty);
            // The bag list comes first; the shop request starts only from its success callback.
            SingletonBehaviour<MessageManager>.Instance.HttpSend("/game/getUserArticleid?customerId", MessageOK, MessageError, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);

        }

        private void MessageOK(HttpRespondData respond)
        {
            SingletonUI<LoadingPanel>.Instance.Close();

            string respond_data = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
            BagLogic.jsondataBag = JsonUtility.FromJson<jsondata_bag>(respond_data);

            // StartCoroutine needs an active GameObject. The panel hides by scale rather than by
            // deactivation, so it stays active.
            StartCoroutine(Message_ShopList());
        }
        private void MessageError(HttpRespondData respond)
        {
            SingletonUI<LoadingPanel>.Instance.Close();
            SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", Message_BagList);
        }

        public IEnumerator Message_ShopList()
        {
            // Waits one second after the bag reply before asking for the shop data.
            yield return new WaitForSeconds(1);

            SingletonUI<LoadingPanel>.Instance.Open(string.Empty);

            SingletonBehaviour<MessageManager>.Instance.HttpSend("/game/storeAndMerchandise?customerId;storeID", MessageShopOK, MessageShopError, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, shopId);
        }

        private void MessageShopOK(HttpRespondData respond)
        {
            SingletonUI<LoadingPanel>.Instance.Close();

            string respond_data = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
            Debug.Log("MessageShopOK data" + respond_data);
            // Replacing the static shop data and then selecting the sell tab draws the sell page
            // first. The currency query is sent only after this reply.
            ShopLogic.shop = JsonUtility.FromJson<jsondata_shop>(respond_data);

            //默认显示回收列表
            SellButton();

            Message_CustomJinShi();

        }
        private void MessageShopError(HttpRespondData respond)
        {
            SingletonUI<LoadingPanel>.Instance.Close();
            // Unlike the other failures, this notice only closes and does not retry.
            SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", SingletonUI<NoticePanel>.Instance.Close);
        }

        //查询金币数
        private void Message_CustomJinShi()
        {
            SingletonUI<LoadingPanel>.Instance.Open(string.Empty);

            // Asks for the amount of the GoodsEnum.JingShi currency. Its failure callback only
            // hides the loading panel, so the gold text keeps its old value.
            SingletonBehaviour<MessageManager>.Instance.HttpSend("/activityConfiguration/activityCurrencyQuery?customerId;goodsType", MessageCustomJinShiOK, MessageCustomJinBiError, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, (int)GoodsEnum.JingShi);
        }

        private void MessageCustomJinShiOK(HttpRespondData respond)
        {

            SingletonUI<LoadingPanel>.Instance.Close();

            string respond_data = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);

            print("jinbi:" + respond);
            jsondata_currency currency = JsonUtility.FromJson<jsondata_currency>(respond_data);
            // The server amount replaces the locally tracked value.
            currGoldCount = currency.result.numberCurrency;

            SetGoldText(currGoldCount.ToString());
        }

        private void MessageCustomJinBiError(HttpRespondData respond)
        {
            SingletonUI<LoadingPanel>.Instance.Close();
        }

        //向服务器发送销售信息
        public void Message_SellAll()
        {
            SingletonUI<LoadingPanel>.Instance.Open(string.Empty);
            // Sells every item on the sell list in one request for the current shopId.
            SingletonBehaviour<MessageManager>.Instance.HttpSend("/game/merchandiseAcquire?customerId;acquireId;storeID", MessageSellOK, MessageSellError, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, -1, shopId);

        }

        private void MessageSellOK(HttpRespondData respond)
        {
            SingletonUI<LoadingPanel>.Instance.Close();
               string respond_data = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
            Debug.Log("data "+respond_data);
            jsondata_result result = JsonUtility.FromJson<jsondata_result>(respond_data);
            // GetAllPrice runs before SellAllItem hands the bag counts to UpdateBackpackData. The
            // sell list is cleared only after SellAllItem has walked it, and then the current page
            // redraws. Three goods priced 10 with 2 owned each add 60 gold.
            if (result.flag == "1")
            {
                //增加金币
                currGoldCount += InstanceBehaviour<ShopLogic>.Instance.GetAllPrice();

                SellAllItem();
                SetGoldText(currGoldCount.ToString());
                ShopLogic.shop.acquireMsg.Clear();
                UpdateShopList();

            }
            else
            {
                SingletonUI<NoticePanel>.Instance.Open(result.msg, SingletonUI<NoticePanel>.Instance.Close);
            }

        }

        //清除背包物品
        public void SellAllItem()
        {
            for (int i = 0; i < ShopLogic.shop.acquireMsg.Count; i++)
            {
                // Goods the player does not own are skipped; each owned one passes its whole
                // quantity with mode 1.
                jsondata_backpack_data data = InstanceBehaviour<BagLogic>.Instance.GetDataById(ShopLogic.shop.acquireMsg[i].goods_id);
                
                if (data != null)
                {
                    InstanceBehaviour<BagLogic>.Instance.UpdateBackpackData(1, data.articleid,data.articleQy);
                }
            }

        }
        private void MessageSellError(HttpRespondData respond)
        {
            SingletonUI<LoadingPanel>.Instance.Close();
            // Confirming the notice resends the sell-all request.
            SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", Message_SellAll);
        }

        /*********************** 供外部调用的方法 *********************************************/

        public void Open(int _shopId, string shopName)
        {
            // Stored before the request chain starts, because Message_ShopList and the later
            // requests read it.
            shopId = _shopId;
            //获取背包列表
            Message_BagList();

            //设置名字

            nameText.text = shopName;

            // Shown by scale, matching Close, which sets the scale to zero.
            gameObject.transform.localScale = Vector3.one;
        }

        private void Close()
        {
            gameObject.transform.localScale = Vector3.zero;

            // DeleteShopUI then closes the panel object and drops ShopLogic's reference, so the
            // next OpenShopUI loads a fresh panel.
            InstanceBehaviour<ShopLogic>.Instance.DeleteShopUI();
        }

        //更新当前内容
        public void UpdateShopList()
        {
            // Redraws whichever tab was last chosen from the current ShopLogic.shop, without
            // sending a request.
            ShowShopList(currentPage);
        }

        public void Message_ShopUpdateList()
        {
            Debug.Log("Message_ShopUpdateList");
            SingletonUI<LoadingPanel>.Instance.Open(string.Empty);

            SingletonBehaviour<MessageManager>.Instance.HttpSend("/game/storeAndMerchandise?customerId;storeID", MessageShopUpdateOK, MessageShopUpdateError, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, shopId);
        }

        private void MessageShopUpdateOK(HttpRespondData respond)
        {
            SingletonUI<LoadingPanel>.Instance.Close();

            string respond_data = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);

            // Used after an exchange: the reloaded data replaces ShopLogic.shop and the current
            // tab is redrawn. This skips the currency query and the tab reset of the first load.
            ShopLogic.shop = JsonUtility.FromJson<jsondata_shop>(respond_data);

            //刷新当前列表
            UpdateShopList();
        }

        private void MessageShopUpdateError(HttpRespondData respond)
        {
            SingletonUI<LoadingPanel>.Instance.Close();
            // Confirming the notice repeats the refresh request.
            SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", Message_ShopUpdateList);
        }
    }
