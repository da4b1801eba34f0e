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
        const string Bag = "mainui/bagpanel/", Page = Bag + "ScrollView/Content/page", Detail = Bag + "bagdetailpanel/buttonBg/";

        int Count(string articleid)
        {
            JsonNode item = Server.World["bag"]["20001"].AsArray().FirstOrDefault(i => (string)i["articleid"] == articleid);
            return item == null ? 0 : (int)item["articleQy"];
        }
        static string Notice() { return Commands.Find("mainui/NoticePanel").transform.localScale.x > 0 ? Commands.Find("mainui/NoticePanel/Text").GetComponent<Text>().text : null; }
        static bool Shown(string path) { return Commands.Find(path).activeInHierarchy; }

        [Fact]
        public void TheBagShowsItsPagesAndDetailsDropsAndUsesItems()
        {
            string screen = Run("idle", "click mainui/map_window_mainui/packageButton", "idle", "screen");
            Assert.Contains("coinText \"25\"", screen);
            Assert.Contains("itemName \"红色小狗\"", screen);
            Assert.DoesNotContain("普通精灵球", screen);

            screen = Run("click " + Bag + "tabs/tab1", "idle", "click " + Page + "1/list/Content/00", "screen");
            Assert.Contains("itemDescText \"捕捉精灵用的普通球\"", screen);
            Run("click " + Detail + "dropButton", "click mainui/NoticePanel/ok_btn", "idle");
            Assert.Equal(0, Count("1001"));
            Assert.DoesNotContain("普通精灵球", Run("screen"));

            Run("click " + Page + "1/list/Content/02", "click " + Detail + "useButton", "idle");
            Assert.Equal("http://h5.example.com/flow?card=3001", Object.FindObjectOfType<UniWebView>().url);
            Assert.Equal(1, Count("3001"));

            // A dog cannot be dropped nor used.
            Run("click " + Bag + "tabs/tab0", "idle", "click " + Page + "0/list/Content/00");
            Assert.False(Shown(Detail + "dropButton") || Shown(Detail + "useButton"));
            NoExceptions();
        }

        [Fact]
        public void TheFlowExchangeSpendsWithinTheBalanceAndRefusesBeyondIt()
        {
            string screen = Run("idle", "click mainui/map_window_mainui/packageButton", "idle", "click " + Bag + "BuyLiuliang", "idle", "screen");
            Assert.Contains("textName \"100M流量包\"", screen);
            Run("click mainui/exchangepanel/list/Content/01/exchangeButton");
            Assert.Equal("余额不足,不能兑换", Notice());

            Run("click mainui/NoticePanel/ok_btn", "click mainui/exchangepanel/list/Content/00/exchangeButton", "click mainui/NoticePanel/ok_btn", "idle");
            Assert.Equal("兑换成功", Notice());
            Assert.Equal(40, (int)Server.World["currencies"]["20001"]["1"]);
            Assert.Contains("currencyText \"40\"", Run("screen"));
            NoExceptions();
        }
    }
}
