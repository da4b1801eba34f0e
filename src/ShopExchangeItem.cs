/*
 * Fills one slot of an exchange offer with an item's icon and name, both looked up in
 * BagLogic.mBagDict. The ingredient overload shows owned and required counts, and a check mark
 * when the bag holds enough. The reward overload shows a count badge only when the reward has more
 * than one unit.
 */
using UnityEngine;
using UnityEngine.UI;


   public class ShopExchangeItem :MonoBehaviour
    {
        public Image iconImage;

        public Text itemName;

        public GameObject goItemNum;

        public Image gouImage;

        private jsondata_shop_exchange_data exchangeData;

        private Data_Bag dataBag;

        private jsondata_backpack_data backpackData;

        public void SetData(jsondata_shop_exchange_data data)
        {
            exchangeData = data;

            backpackData = InstanceBehaviour<BagLogic>.Instance.GetDataById(exchangeData.requireGoodsId);

            goItemNum.SetActive(true);
            // With 3 owned and 5 required the text reads 3/5 and the check mark stays hidden; at 5
            // of 5 it appears. A goods id with no bag entry counts as 0 owned.
            if (backpackData != null)
            {
                goItemNum.GetComponentInChildren<Text>().text = backpackData.articleQy + "/"+ exchangeData.requireCount;
                gouImage.gameObject.SetActive(exchangeData.requireCount <= backpackData.articleQy);
            }
            else
            {
                goItemNum.GetComponentInChildren<Text>().text = 0 +"/"+ exchangeData.requireCount;
                gouImage.gameObject.SetActive(false);
            }


            dataBag = BagLogic.mBagDict[exchangeData.requireGoodsId];
            SetIcon(dataBag.bag_icon);
            itemName.text = dataBag.bag_name;

        }

        public void SetData(jsondata_shop_exchange_list data)
        {

            if (data.exchangeCount > 1)
            {
                goItemNum.gameObject.SetActive(true);
                goItemNum.GetComponentInChildren<Text>().text = data.exchangeCount.ToString();
            }
            else
            {
                goItemNum.gameObject.SetActive(false);
            }

            dataBag = BagLogic.mBagDict[data.exchangeGoodsId];
            SetIcon(dataBag.bag_icon);
            itemName.text = dataBag.bag_name;

        }

        /// <summary>
        /// A texture that is not found leaves the previous sprite in place. Otherwise the whole
        /// texture becomes a sprite pivoted at its bottom-left corner.
        /// </summary>
        private void SetIcon(string textureName)
        {
            Texture2D tex = SingletonBehaviour<ResourceManager>.Instance.GetResource<Texture2D>(ResourceSource.lobby, "icon/", textureName, false);
            if (tex != null)
            {
                iconImage.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0));
            }
        }
    }
