/*
 * Drives the game through its main UI with Run steps (click, idle, screen) and checks both the
 * returned screen dump and the server's world JSON, which the tests also edit to set up states the
 * client has not yet seen. The bag tests drop and use items. The exchange tests spend one currency
 * and check it in both panels. The shop tests sell, buy and barter against coins and item counts,
 * and the dog-set test trades coloured dogs for a prize. Count, Notice and Shown are the shared
 * probes, and each test ends with NoExceptions.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The bag, its exchanges, the shop and the dog-set prizes, opened from the map's main UI.
    public class BagTests : GameTest
    {
        /// <summary>
        /// Page is completed with a tab's index, so Page + "1" is the second tab's list; Detail
        /// holds the item detail's drop and use buttons.
        /// </summary>
        const string Bag = "mainui/bagpanel/", Page = Bag + "ScrollView/Content/page", Detail = Bag + "bagdetailpanel/buttonBg/";

        /// <summary>
        /// Reads user 20001's quantity of an article from the server's bag; a missing entry counts
        /// as 0, so an item whose entry was removed and one left at 0 read the same.
        /// </summary>
        int Count(string articleid)
        {
            JsonNode item = Server.World["bag"]["20001"].AsArray().FirstOrDefault(i => (string)i["articleid"] == articleid);
            return item == null ? 0 : (int)item["articleQy"];
        }
        /// <summary>
        /// Returns the notice text only while the notice panel's x scale is above 0 and null
        /// otherwise, so a closed notice is told apart from one with empty text.
        /// </summary>
        static string Notice() { return Commands.Find("mainui/NoticePanel").transform.localScale.x > 0 ? Commands.Find("mainui/NoticePanel/Text").GetComponent<Text>().text : null; }
        /// <summary>
        /// activeInHierarchy, so a button under a hidden parent counts as not shown.
        /// </summary>
        static bool Shown(string path) { return Commands.Find(path).activeInHierarchy; }

        [Fact]
        public void TheBagShowsItsPagesAndDetailsDropsAndUsesItems()
        {
            // The bag opens on the dog tab: the coins and the dog are listed, and the ball is not
            // listed until its tab is picked.
            string screen = Run("idle", "click mainui/map_window_mainui/packageButton", "idle", "screen");
            Assert.Contains("coinText \"25\"", screen);
            Assert.Contains("itemName \"红色小狗\"", screen);
            Assert.DoesNotContain("普通精灵球", screen);

            screen = Run("click " + Bag + "tabs/tab1", "idle", "click " + Page + "1/list/Content/00", "screen");
            Assert.Contains("itemDescText \"捕捉精灵用的普通球\"", screen);
            // Dropping needs the notice's confirm; afterwards the ball is out of the bag entirely
            // (Count 0) and off the page.
            Run("click " + Detail + "dropButton", "click mainui/NoticePanel/ok_btn", "idle");
            Assert.Equal(0, Count("1001"));
            Assert.DoesNotContain("普通精灵球", Run("screen"));

            // Using the third item on the ball tab opens its card page in the web view, and Count
            // stays 1, so using does not spend it.
            Run("click " + Page + "1/list/Content/02", "click " + Detail + "useButton", "idle");
            Assert.Equal("http://h5.example.com/flow?card=3001", Object.FindObjectOfType<UniWebView>().url);
            Assert.Equal(1, Count("3001"));

            // A dog cannot be dropped nor used.
            Run("click " + Bag + "tabs/tab0", "idle", "click " + Page + "0/list/Content/00");
            // Both buttons must be hidden; either one shown fails.
            Assert.False(Shown(Detail + "dropButton") || Shown(Detail + "useButton"));
            NoExceptions();
        }

        [Fact]
        public void TheFlowExchangeSpendsWithinTheBalanceAndRefusesBeyondIt()
        {
            string screen = Run("idle", "click mainui/map_window_mainui/packageButton", "idle", "click " + Bag + "BuyLiuliang", "idle", "screen");
            Assert.Contains("textName \"100M流量包\"", screen);
            // The second good costs more than the balance, and the client refuses it with the
            // balance notice.
            Run("click mainui/exchangepanel/list/Content/01/exchangeButton");
            Assert.Equal("余额不足,不能兑换", Notice());

            Run("click mainui/NoticePanel/ok_btn");
            // The cheaper good is bought through its confirm notice; the server's currency 1 drops
            // to 40 and the exchange panel shows the same.
            Touch("mainui/exchangepanel/list/Content/00/exchangeButton");
            Touch("mainui/NoticePanel/ok_btn");
            Run("idle");
            Assert.Equal("兑换成功", Notice());
            Assert.Equal(40, (int)Server.World["currencies"]["20001"]["1"]);
            Assert.Contains("currencyText \"40\"", Run("screen"));

            // The bag shows the new balance, and the exchange opened again from it checks against that balance.
            Touch("mainui/NoticePanel/ok_btn");
            Touch("mainui/exchangepanel/quitButton");
            Assert.Contains("liuliangText \"40\"", Run("screen"));
            // Reopened from the bag, the exchange reads the new balance and not the one it first
            // showed.
            Touch(Bag + "BuyLiuliang");
            Assert.Contains("currencyText \"40\"", Run("idle", "screen"));
            // The bag's phone-fee button below the open exchange lists the phone-fee goods alone.
            Touch(Bag + "BuyHuafei");
            screen = Run("idle", "screen");
            Assert.Contains("textName \"50元话费\"", screen);
            Assert.DoesNotContain("100M流量包", screen);
            NoExceptions();
        }

        const string Shop = "mainui/shoppanel/";
        /// <summary>
        /// Currency 7 of user 20001, parsed from the JSON text so that an integer and a decimal
        /// value both read as a float.
        /// </summary>
        float Coins() { return float.Parse(Server.World["currencies"]["20001"]["7"].ToJsonString()); }

        [Fact]
        public void TheShopSellsOneAndAllForItsCoinsAndBuysWithinTheBalance()
        {
            // The shop opens on 100 coins.
            Assert.Contains("currGoldText \"100\"", Run("idle", "click mainui/map_window_mainui/shopButon", "idle", "screen"));
            // Selling one ball takes 1001 from 10 to 9 and the coins from 100 to 102, so one sells
            // for 2; the all-sell price of 28 is the nine left at 2 (18) plus the 1002 stock (10).
            Run("click " + Shop + "list0/view/Content/00/sellButton", "idle");
            Assert.Equal(9, Count("1001"));
            Assert.Equal(102, Coins());
            Assert.Contains("allPriceText \"(获得28金币)\"", Run("screen"));
            // Selling all empties both stacks and adds exactly that 28: 102 + 28 = 130.
            Run("click " + Shop + "allSellButton", "idle");
            Assert.Equal(new[] { 0, 0 }, new[] { Count("1001"), Count("1002") });
            Assert.Equal(130, Coins());
            Assert.Contains("currGoldText \"130\"", Run("screen"));

            // buyButton switches to the buy list (list1), whose first good adds one 1003, making
            // 2.
            Run("click " + Shop + "buyButton", "idle", "click " + Shop + "list1/view/Content/00/buyButton", "idle");
            Assert.Equal(2, Count("1003"));
            // Splitting at the success panel's name keeps only the text after it, so the name
            // checked is the panel's own.
            Assert.Contains("nameText \"大师球\"", Run("screen").Split("shopbuysuccesspanel")[1]);
            // A good of type 3 is used as soon as it is bought: its page opens.
            Run("click mainui/shopbuysuccesspanel/okButton", "click " + Shop + "list1/view/Content/01/buyButton", "idle");
            Assert.Equal("http://h5.example.com/vip?card=3002", Object.FindObjectOfType<UniWebView>().url);
            // The two buys took 80 coins in all: 130 to 50.
            Assert.Equal(50, Coins());
            NoExceptions();
        }

        [Fact]
        public void TheServerRefusesABuyBeyondTheBalanceOrTheLimit()
        {
            Run("idle", "click mainui/map_window_mainui/shopButon", "idle", "click " + Shop + "buyButton", "idle");
            // The balance is lowered on the server after the shop has shown 100, so the refusal
            // can only come from the server's check.
            Server.World["currencies"]["20001"]["7"] = 20;
            Run("click " + Shop + "list1/view/Content/00/buyButton", "idle");
            Assert.Equal("余额不足", Notice());
            // With the first sale's remaining count at 0, the server reports the purchase limit
            // instead.
            Server.World["shop"]["1"]["sale"][0]["countDown"] = 0;
            Run("click mainui/NoticePanel/ok_btn", "click " + Shop + "list1/view/Content/00/buyButton", "idle");
            Assert.Equal("超过限购数量", Notice());
            // Neither refused buy changed anything: 1003 stays 1 and the balance stays 20.
            Assert.Equal(new[] { 1, 20 }, new[] { Count("1003"), (int)Coins() });
            NoExceptions();
        }

        [Fact]
        public void ABuyOfAKindThatTheBagListHasNoEntryForYetShowsItsSuccess()
        {
            // The server's bag list has no entry of the balls' kind (2) yet.
            foreach (string id in new[] { "1001", "1002", "1003", "3001", "3002" }) Server.World["articles"].AsObject().Remove(id);
            // The buy still opens its success panel with the bought ball's name.
            Run("idle", "click mainui/map_window_mainui/shopButon", "idle", "click " + Shop + "buyButton", "idle", "click " + Shop + "list1/view/Content/00/buyButton", "idle");
            Assert.Contains("nameText \"大师球\"", Run("screen").Split("shopbuysuccesspanel")[1]);
            NoExceptions();
        }

        [Fact]
        public void ABarterTradesTheNeededItemsForTheProductAndIsRefusedWithoutThem()
        {
            string screen = Run("idle", "click mainui/map_window_mainui/shopButon", "idle", "click " + Shop + "offerArewardButton", "idle", "screen");
            // Exactly the needed count is enough: the tick shows.
            Assert.Contains("Text \"10/10\"\n              gou <gou>", screen.Replace("\r", ""));
            Run("click " + Shop + "list2/view/Content/00/exchangeButton", "idle");
            // The barter takes all of 1001 and 1002 and adds one 1003, making 2.
            Assert.Equal(new[] { 0, 0, 2 }, new[] { Count("1001"), Count("1002"), Count("1003") });
            // The second try is refused on the client, which now sees too few items.
            Run("click " + Shop + "list2/view/Content/00/exchangeButton");
            Assert.Equal("数量不足", Notice());

            // The server checks the bag too.
            Server.World["bag"]["20001"][0]["articleQy"] = 10;
            Server.World["bag"]["20001"][1]["articleQy"] = 2;
            Run("click mainui/NoticePanel/ok_btn", "click mainui/shoppanel/backButton", "click mainui/map_window_mainui/shopButon", "idle", "click " + Shop + "offerArewardButton", "idle");
            Server.World["bag"]["20001"][1]["articleQy"] = 1;
            Run("click " + Shop + "list2/view/Content/00/exchangeButton", "idle");
            // This is the server's own refusal, and 1001 keeps its 10, so nothing was taken.
            Assert.Equal("兑换所需物品不足", Notice());
            Assert.Equal(10, Count("1001"));
            NoExceptions();
        }

        [Fact]
        public void ADogSetTierTakesThatManyDogsForItsPrize()
        {
            const string List = "mainui/duihuanpanel/duihuan/view/Content/", Dogs = "mainui/duihuandetail/dogs/";
            string screen = Run("idle", "click mainui/map_window_mainui/shopButon", "idle", "click " + Shop + "duihuanButton", "idle", "screen");
            // The dog-set list shows two red dogs.
            Assert.Contains("red\n        icon <reddog>\n        num \"2\"", screen.Replace("\r", ""));
            // Tier 01 takes two dogs, so picking red alone is refused on the client.
            Run("click " + List + "01/duihuanBtn", "click " + Dogs + "red", "click mainui/duihuandetail/okBtn");
            Assert.Equal("请选择需要用于兑换奖品的小狗！", Notice());

            // With blue added the trade goes through: red drops from 2 to 1, 110003 from 1 to 0,
            // and the prize id is recorded in the server's won list.
            Run("click mainui/NoticePanel/ok_btn", "click " + Dogs + "blue", "click mainui/duihuandetail/okBtn", "idle");
            Assert.Equal("兑换成功,奖品已发放到您的账户", Notice());
            Assert.Equal(new[] { 1, 0 }, new[] { Count("110001"), Count("110003") });
            Assert.Equal("110002", (string)Server.World["duihuan"]["won"][0]);
            // Three colours are left: the four-dog tier is closed.
            Run("click mainui/NoticePanel/ok_btn", "idle");
            // interactable is checked, not active: the tier stays listed but cannot be opened.
            Assert.False(Commands.Find(List + "03/duihuanBtn").GetComponent<Button>().interactable);

            // The server refuses a tier whose dogs are gone meanwhile.
            Run("click " + List + "02/duihuanBtn", "click " + Dogs + "red", "click " + Dogs + "yellow", "click " + Dogs + "green");
            // The fifth bag entry is emptied after the three dogs were picked, so only the
            // server's check can refuse the trade.
            Server.World["bag"]["20001"][4]["articleQy"] = 0;
            Run("click mainui/duihuandetail/okBtn", "idle");
            Assert.Equal("兑换失败,请重试", Notice());
            NoExceptions();
        }
    }
}
