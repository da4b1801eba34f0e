/*
 * Drives one exchange offer. SetData stores the offer, fills its requirement slots and its reward
 * slot, and shows its time range and remaining count. The exchange button checks the bag for every
 * required item before it sends the request. On success the bag is updated locally and ShopPanel
 * reloads the shop from the server. A network failure offers to retry the same request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;


    public class ShopExchangeList : MonoBehaviour
    {
        public List<GameObject> goExchangeList;

        public Text timeText;

        public Text countDonwText;

        public Button exchangeButton;

        private jsondata_shop_exchange_list shopExchangeList;

        private jsondata_shop_exchange_data exhangeData;

        //剩余兑换次数
        public string strExchangeText = "剩余购买{0}次数";

        void Start()
        {
            exchangeButton.onClick.AddListener(ExchangeButton);
        }

        public void SetData(jsondata_shop_exchange_list data)
        {
            shopExchangeList = data;

            SetExchangeData();

            timeText.text = shopExchangeList.timeRange;
            // The {0} placeholder in strExchangeText receives countDown.
            countDonwText.text = String.Format(strExchangeText, shopExchangeList.countDown);
        }

        private void HideList()
        {
            for (int i = 0; i < goExchangeList.Count; i++)
            {
                goExchangeList[i].SetActive(false);
            }
        }

        //检查背包数量是否足够兑换
        private bool CheckExchange()
        {
            // An offer with no requirements is treated as not exchangeable. Otherwise the check
            // fails on any requirement that is missing from the bag or short of its count, for
            // example 3 owned against 5 required.
            if (shopExchangeList.exchangeList.Count < 1)
            {
                return false;

            }
            else
            {
                for (int i = 0; i < shopExchangeList.exchangeList.Count; i++)
                {
                    jsondata_backpack_data backpackData = InstanceBehaviour<BagLogic>.Instance.GetDataById(shopExchangeList.exchangeList[i].requireGoodsId);
                    if (backpackData == null)
                    {
                        return false;
                    }
                    else if (backpackData.articleQy < shopExchangeList.exchangeList[i].requireCount)
                    {
                        return false;
                    }
                }
                return true;
            }


        }

        //设置兑换列表
        private void SetExchangeData()
        {
            // All slots are hidden first, so slots that a shorter requirement list does not use
            // stay off. Requirements fill slots from index 0, and slot 3 is then always given the
            // reward item, so the requirements are expected to fit in the slots before it.
            HideList();
            Debug.Log("shopExchangeList.exchangeList.Count" + shopExchangeList.exchangeList.Count);
            for (int i = 0; i < shopExchangeList.exchangeList.Count; i++)
            {
                goExchangeList[i].SetActive(true);
                goExchangeList[i].GetComponent<ShopExchangeItem>().SetData(shopExchangeList.exchangeList[i]);
            }
            goExchangeList[3].SetActive(true);
            goExchangeList[3].GetComponent<ShopExchangeItem>().SetData(shopExchangeList);
        }

        private void ExchangeButton()
        {

            if (CheckExchange())
            {
                Message_Exchage();
            }
            else
            {
                SingletonUI<NoticePanel>.Instance.Open("数量不足", SingletonUI<NoticePanel>.Instance.Close);
            }
        }

        //发送兑换请求
        public void Message_Exchage()
        {
            SingletonUI<LoadingPanel>.Instance.Open(string.Empty);

            // The customer id, the exchange id and the shared ShopPanel.shopId are passed in the
            // same order as the names in the route string. Each callback closes the loading panel
            // opened just before.
            SingletonBehaviour<MessageManager>.Instance.HttpSend("/game/merchandiseExchange?customerId;exchangeId;storeID", MessageExchangeOK, MessageExchangeError, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, shopExchangeList.exchangeId, ShopPanel.shopId);
        }

        private void MessageExchangeOK(HttpRespondData respond)
        {
            SingletonUI<LoadingPanel>.Instance.Close();
            string respond_data = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
            Debug.Log("data" + respond_data);
            jsondata_result result = JsonUtility.FromJson<jsondata_result>(respond_data);
            if (result.flag == "1")
            {
                // Each requirement is applied with its required count and mode 1, the same mode
                // SellAllItem uses for sold goods. The reward is then applied with
                // FillType.ServerOk, and after that the shop list is fetched again.
                for (int i = 0; i < shopExchangeList.exchangeList.Count; i++)
                {
                    InstanceBehaviour<BagLogic>.Instance.UpdateBackpackData(1, shopExchangeList.exchangeList[i].requireGoodsId, shopExchangeList.exchangeList[i].requireCount);
                }
                InstanceBehaviour<BagLogic>.Instance.UpdateBackpackData(BagLogic.FillType.ServerOk, shopExchangeList.exchangeGoodsId, shopExchangeList.exchangeCount);
                InstanceUI<ShopPanel>.Instance.Message_ShopUpdateList();
            }
            else
            {
                SingletonUI<NoticePanel>.Instance.Open(result.msg, SingletonUI<NoticePanel>.Instance.Close);
            }
        }

        private void MessageExchangeError(HttpRespondData respond)
        {
            SingletonUI<LoadingPanel>.Instance.Close();
            // Confirming the notice resends the exchange request, so the user can retry.
            SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", Message_Exchage);
        }
    }
