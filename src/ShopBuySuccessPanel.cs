/*
 * Shows the result of a shop purchase. Open fills in the bought item's icon and name from its bag
 * data and reveals the panel by setting its scale to one; Close hides it again by shrinking it to
 * zero scale. The OK button destroys the whole object instead of hiding it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


    public class ShopBuySuccessPanel : InstanceUI<ShopBuySuccessPanel>
    {

        public Button okButton;

        public Image iconImage;

        public Text nameText;

        public Image numBg;

        private void SetIcon(string textureName)
        {
            Texture2D tex = SingletonBehaviour<ResourceManager>.Instance.GetResource<Texture2D>(ResourceSource.lobby, "icon/", textureName, false);
            if (tex != null)
            {
                iconImage.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0));
            }
        }

        protected override void DoStart()
        {
            okButton.onClick.AddListener(OKButton);
        }

        private void OKButton()
        {
            Destroy(gameObject);
        }

        public void Open(Data_Bag data,int goodsCount)
        {
            SetIcon(data.bag_icon);
            nameText.text = data.bag_name;
            // The count badge appears only for more than one unit: goodsCount 1 hides it, while 3
            // shows the number 3.
            if (goodsCount > 1)
            {
                numBg.gameObject.SetActive(true);
                numBg.GetComponentInChildren<Text>().text = goodsCount.ToString();
            }
            else
            {
                numBg.gameObject.SetActive(false);
            }
            gameObject.transform.localScale = Vector3.one;
        }

        public void Close()
        {
            gameObject.transform.localScale = Vector3.zero;
        } 
    }
