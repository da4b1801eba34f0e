/*
 * Loads the shop panel prefab once and keeps it until DeleteShopUI releases it. It also holds, in
 * the static shop field, the shop data that ShopPanel fetches. GetAllPrice totals the one-click
 * sell value from that data and the player's bag.
 */
using UnityEngine;
using UnityEngine.Networking;


    public class ShopLogic : InstanceBehaviour<ShopLogic>
    {
        private GameObject goShop;

        public static jsondata_shop shop;

        public void OpenShopUI(int shopId, string shopName)
        {
            if (goShop == null)
            {
                goShop = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.lobby, "prefab/shop/", "shoppanel", false);
                SingletonBehaviour<UIManager>.Instance.AddUI(goShop, Anchor.Center_Center, UILayer.Top);
            }

            InstanceUI<ShopPanel>.Instance.Open(shopId, shopName);
        }

        //update list
        public void RemoveShopSellItem(string goodsId)
        {
            for (int i = 0; i < shop.acquireMsg.Count; i++)
            {
                if (shop.acquireMsg[i].goods_id == goodsId)
                {
                    shop.acquireMsg.RemoveAt(i);
                }
            }
        }

        public void DeleteShopUI()
        {
            if (goShop != null)
            {
                UIManager.CloseUI(goShop);
                // Clearing the reference makes the next OpenShopUI load the prefab again.
                goShop = null;
            }
        }

        //拿到一键出售金额
        public int GetAllPrice()
        {
            int allPrice = 0;
            for (int i = 0; i < shop.acquireMsg.Count; i++)
            {
                // The (int) cast applies to acquire_price alone, so a fractional price such as 2.5
                // is truncated to 2 before multiplying; with 4 owned, that item adds 8. Goods that
                // are not in the bag add 0.
                allPrice += (int)shop.acquireMsg[i].acquire_price * (InstanceBehaviour<BagLogic>.Instance.GetDataById(shop.acquireMsg[i].goods_id) != null ? InstanceBehaviour<BagLogic>.Instance.GetDataById(shop.acquireMsg[i].goods_id).articleQy : 0);
            }
            return allPrice;
        }
    }
