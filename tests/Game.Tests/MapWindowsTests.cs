/*
 * Drives the map screen's windows through the shared harness. Each test seeds Server.World for
 * player 20001, runs script commands such as idle, click, wait and screen, and checks the screen
 * dump, the server tables and the entered scene name. Small helpers read the entered scene, the
 * notice panel's text and the player's slice of a server table. The tests cover the login award
 * and notice banners, the activity list, the exchange panel, the prize wheel, and the scan view
 * with its piece award.
 */
using System.Text.Json.Nodes;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MapWindowsTests : GameTest
    {
        const string UI = "mainui/";

        static string Scene() { return Singleton<GlobalDataManager>.Instance.enter_scene_info.enter_scene_name; }
        /// <summary>
        /// Returns null instead of old text whenever the panel's x scale is 0, so asserting Equal
        /// on it also proves the notice is on screen.
        /// </summary>
        static string Notice() { return Commands.Find("mainui/NoticePanel").transform.localScale.x > 0 ? Commands.Find("mainui/NoticePanel/Text").GetComponent<UnityEngine.UI.Text>().text : null; }
        /// <summary>
        /// Indexes a server table by its key and then by player 20001, so writes through it change
        /// what the server answers on its next request.
        /// </summary>
        JsonNode Me(string key) { return Server.World[key]["20001"]; }

        [Fact]
        public void AFirstStartShowsTheDaysAwardWhichIsInTheBagThenTheNoticesAndASecondStartOnlyTheNotices()
        {
            // After the reset, the first idle shows the award window with its item names and no
            // banner yet; the banners appear only once OK closes the award.
            Server.Reset();
            string screen = Run("idle", "screen");
            Assert.Contains("name \"龙鳞\"", screen);
            Assert.DoesNotContain("map_window_tip_banner", screen);
            Touch(UI + "map_window_loginaward/okButton");
            screen = Run("idle", "screen");
            Assert.DoesNotContain("map_window_loginaward", screen);
            Assert.Contains("map_window_tip_banner_hb", screen);
            Assert.Contains("map_window_tip_banner_garteria", screen);
            string bag = Me("bag").ToJsonString();
            // Both quantities are matched as serialized text with their article ids, so this
            // depends on the key order the server writes into each bag entry.
            Assert.True(bag.Contains("\"articleid\":\"1001\",\"articleQy\":13") && bag.Contains("\"articleid\":\"2001\",\"articleQy\":2"), bag);

            // Booting again on the same cache path and the same server world is a second start:
            // the claimed award stays away and only the notices show.
            Player.Boot(Application.temporaryCachePath);
            screen = Run("idle", "screen");
            Assert.DoesNotContain("map_window_loginaward", screen);
            Assert.Contains("map_window_tip_banner_gunxueqiu", screen);
            NoExceptions();
        }

        [Fact]
        public void TheDailyAwardLeadsToTheWallballEndTipThenTheNoticesWhoseDetailsTapTheirRole()
        {
            // Two award items, two notice ids and an ended wallball activity let one run check the
            // whole order: award, then the end tip, then the notices.
            Server.World["dailyAwards"]["20001"] = JsonNode.Parse("[{\"article_id\": 1001, \"articleQy\": 3}, {\"article_id\": 1002, \"articleQy\": 1}]");
            Server.World["notifications"]["20001"] = JsonNode.Parse("[1, 2]");
            Server.World["wallballEnd"]["ended"] = true;
            string screen = Run("idle", "screen");
            // The dump nests children by indentation, so this one substring ties the count 3 to
            // that item rather than to any other item.
            Assert.Contains("name \"普通精灵球\"\n        numBg\n          Text \"3\"", screen);
            Assert.Contains("name \"高级精灵球\"", screen);

            // OK on the award brings the end tip next, not the banners; its text and place fields
            // come from the ended activity.
            screen = Run("click " + UI + "map_window_loginaward/okButton", "idle", "screen");
            Assert.DoesNotContain("map_window_loginaward", screen);
            Assert.Contains("province \"5\"\n    city \"4\"", screen);
            Assert.Contains("content \"一元风暴活动已结束\\n感谢您的参与\"", screen);

            screen = Run("click " + UI + "map_window_wallballendactivitytip/okButton", "idle", "screen");
            Assert.Contains("map_window_tip_banner_hb", screen);
            Assert.Contains("map_window_tip_banner_gunxueqiu", screen);

            // No idle follows the click, so the details panel is checked as soon as it is drawn.
            screen = Run("click " + UI + "map_window_tip/banner_view/map_window_tip_banner_gunxueqiu", "screen");
            Assert.Contains("details_name \"一元风暴\"", screen);
            // The details button taps the notice's role, which enters the WallBall scene.
            Run("click " + UI + "map_window_tip_details/details_button", "idle");
            Assert.Equal("WallBall", Scene());
            NoExceptions();
        }

        [Fact]
        public void WithNoAwardDueAndTheActivityRunningOnlyTheNoticesShow()
        {
            Server.World["notifications"]["20001"] = JsonNode.Parse("[3]");
            string screen = Run("idle", "screen");
            Assert.DoesNotContain("map_window_loginaward", screen);
            Assert.DoesNotContain("map_window_wallballendactivitytip", screen);
            Assert.Contains("map_window_tip_banner_garteria", screen);
        }

        [Fact]
        public void TheBankNoticeTappedBeforeTheBoxRoleIsOnTheMapWaitsForIt()
        {
            Server.World["notifications"]["20001"] = JsonNode.Parse("[3]");
            // The last entry of the flyhb role list is taken as the box; removing it means the
            // map's first role load lacks it.
            JsonArray roles = Server.World["mapRoles"]["flyhb"].AsArray();
            JsonNode box = roles[roles.Count - 1];  // baoxiang
            roles.Remove(box);
            // The box is back from the roles' next refresh on, 10 s after this one.
            bool refreshed = false;
            // One frame is run at a time, up to 2000, until the server logs a wizardRequest, i.e.
            // the roles were fetched again; the box is put back only after that, so it first
            // appears one refresh later.
            System.Action<string> logged = line => refreshed |= line.Contains("wizardRequest");
            Server.Logged += logged;
            try { for (int i = 0; i < 2000 && !refreshed; i++) Run("frames 1"); }
            finally { Server.Logged -= logged; }
            roles.Add(box);

            // The banner is tapped 5 s in, while the box is still absent; the 8 s wait passes the
            // next refresh, and the bank card opens then instead of the details panel.
            string screen = Run("wait 5", "click " + UI + "map_window_tip/banner_view/map_window_tip_banner_garteria", "wait 8", "idle", "screen");
            Assert.Contains("bank_cardinterface", screen);
            Assert.DoesNotContain("map_window_tip_details", screen);
            NoExceptions();
        }

        [Fact]
        public void ANoticeOfAnUnknownActivityClosesTheNotices()
        {
            // Notice id 4 matches no activity, so the whole notice window goes away instead of
            // showing an empty banner.
            Server.World["notifications"]["20001"] = JsonNode.Parse("[4]");
            Assert.DoesNotContain("map_window_tip", Run("idle", "screen"));
            NoExceptions();
        }

        [Fact]
        public void ActivitiesAreListedNearestFirstAndJoinTapsTheActivitysRole()
        {
            string screen = Run("idle", "click " + UI + "map_window_mainui/activityButton", "idle", "screen");
            // IndexOf positions in the dump give the list order; a missing entry yields -1 and
            // breaks the chain of comparisons, so absence fails too.
            int inArea = screen.IndexOf("distance \"在活动范围中\""), jump = screen.IndexOf("distance \"距离活动区域：120米\""), hb = screen.IndexOf("distance \"距离活动区域：289米\"");
            Assert.True(inArea > 0 && inArea < jump && jump < hb, screen);
            Assert.Contains("pic <activity_wallball>", screen);

            screen = Run("click " + UI + "map_window_activity/List/Content/map_window_activity_item", "screen");
            Assert.Contains("activityName \"一元风暴\"", screen);
            // The trailing newline matches only the list window's own line, not names that merely
            // begin with it, such as its items.
            Assert.DoesNotContain("map_window_activity\n", screen);
            Run("click " + UI + "activitydetailpanel/joinButton", "idle");
            Assert.Equal("WallBall", Scene());
            NoExceptions();
        }

        const string Exchange = UI + "map_window_exchangepanel/";
        /// <summary>
        /// Reads the value text under one balance entry of the exchange panel, e.g. liuliang or
        /// huafei.
        /// </summary>
        static string Balance(string which) { return Commands.Find(Exchange + which + "/value").GetComponent<UnityEngine.UI.Text>().text; }

        [Fact]
        public void ExchangingSpendsTheBalanceAndAServerRefusalShowsTheFailure()
        {
            string screen = Run("idle", "click " + UI + "map_window_mainui/exchangeButton", "idle", "screen");
            Assert.Equal("50", Balance("liuliang"));
            Assert.Equal("30", Balance("huafei"));
            Assert.Contains("name \"100M流量包\"", screen);

            // The item's button opens a confirm notice, and its OK sends the exchange; the balance
            // going from 50 to 40 shows that this item costs 10.
            Run("click " + Exchange + "List/Content/map_window_exchange_item(Clone)/exchangeButton", "click " + UI + "NoticePanel/ok_btn", "idle");
            Assert.Equal("兑换成功！", Notice());
            Assert.Equal(40, (int)Me("currencies")["1"]);
            // Closing and reopening the panel proves the shown balance is read again, now 40.
            Run("click " + UI + "NoticePanel/ok_btn", "click " + Exchange + "closeBtn", "click " + UI + "map_window_mainui/exchangeButton", "idle");
            Assert.Equal("40", Balance("liuliang"));

            // The balance was spent elsewhere meanwhile: the server refuses, and the panel asks for the balance again.
            Me("currencies")["1"] = 5;
            // With the server balance at 5, below the cost of 10, the server refuses; the panel
            // then shows the server's 5 and the server keeps 5.
            Run("click " + Exchange + "List/Content/map_window_exchange_item(Clone)/exchangeButton", "click " + UI + "NoticePanel/ok_btn", "idle");
            Assert.Equal("兑换失败！请稍后重试！", Notice());
            Assert.Equal("5", Balance("liuliang"));
            Assert.Equal(5, (int)Me("currencies")["1"]);

            // Beyond the balance shown, nothing is asked of the server.
            Run("click " + UI + "NoticePanel/ok_btn", "click " + Exchange + "huafeiButton", "idle");
            Assert.Contains("name \"50元话费\"", Run("screen"));
            // The second huafei item's handler is called directly; the shown balance of 30 decides
            // the outcome, and a notice appears without any request.
            Commands.Find(Exchange + "List/Content").transform.GetChild(1).GetComponent<map_window_exchange_item>().Chick_exchange();
            Assert.Equal("当前还无法兑换", Notice());
            NoExceptions();
        }

        [Fact]
        public void AnExchangeLostOnTheNetworkShowsNoSuccess()
        {
            Run("idle", "click " + UI + "map_window_mainui/exchangeButton", "idle");
            // The server drops this request, so the exchange ends in the failure notice and the
            // shown balance stays 50.
            Server.Unanswered.Add("/activityConfiguration/activityCurrencyReduce");
            Run("click " + Exchange + "List/Content/map_window_exchange_item(Clone)/exchangeButton", "click " + UI + "NoticePanel/ok_btn", "idle");
            Assert.Equal("兑换失败！请稍后重试！", Notice());
            Assert.Equal("50", Balance("liuliang"));
            NoExceptions();
        }

        const string Wheel = UI + "map_wheel_spinthewheel/";

        [Fact]
        public void TheWheelSpinsToTheServersPrizeClaimsItAndACodeAddsASpin()
        {
            string screen = Run("idle", "click " + UI + "map_window_mainui/spinTheWheel", "idle", "screen");
            Assert.Contains("time \"剩余抽奖次数 2 次\"", screen);
            Assert.Contains("ruleText \"每日登录获得抽奖次数\"", screen);

            // Four seconds is long enough for the wheel to stop; with 8 prizes of 45 degrees each,
            // an angle between 135 and 180 is prize 3, the one the server recorded.
            Run("click " + Wheel + "wheel/startBtn", "wait 4", "idle");
            float angle = Commands.Find(Wheel + "wheel").transform.eulerAngles.z;
            Assert.True(angle > 3 * 45 && angle < 4 * 45, "stopped at " + angle);  // prize 3 of 8
            Assert.Equal("[5]", Server.World["wheel"]["spins"]["20001"].ToJsonString());
            Assert.Equal("[3]", Server.World["wheel"]["won"]["20001"].ToJsonString());
            Assert.Contains("time \"剩余抽奖次数 1 次\"", Run("screen"));

            // A valid code adds one spin, taking the count from 1 back to 2, and its message is
            // gone again after 3.1 s.
            screen = Run("type " + Wheel + "command XMAS2026", "click " + Wheel + "command/okBtn", "idle", "screen");
            Assert.Contains("兑换成功,抽奖次数+1", screen);
            Assert.Contains("time \"剩余抽奖次数 2 次\"", screen);
            Assert.DoesNotContain("兑换成功", Run("wait 3.1", "screen"));

            // An empty code brings the server error panel and leaves the spin count unchanged.
            screen = Run("type " + Wheel + "command ", "click " + Wheel + "command/okBtn", "idle", "screen");
            Assert.Contains("map_wheel_spinthewheel_servererror", screen);
            Assert.Contains("time \"剩余抽奖次数 2 次\"", screen);
            NoExceptions();
        }

        [Fact]
        public void TheWheelsRequestsLostOnTheNetworkCloseTheLoadingPanelAndSaySo()
        {
            Run("idle");
            // The dropped spin request fails the wheel's opening: the network notice shows, and
            // the loading panel is hidden rather than left up.
            Server.Unanswered.Add("/game/spinWheel");
            string screen = Run("click " + UI + "map_window_mainui/spinTheWheel", "idle", "screen");
            Assert.Equal("网络异常,请检查网络,重试!", Notice());
            Assert.Contains("LoadingPanel [hidden]", screen);

            Server.Unanswered.Clear();
            Run("click " + UI + "NoticePanel/ok_btn", "click " + UI + "map_window_mainui/spinTheWheel", "idle");
            // Here only the code request is dropped; the error panel shows, loading is hidden, and
            // the count stays 2.
            Server.Unanswered.Add("/game/code");
            screen = Run("type " + Wheel + "command XMAS2026", "click " + Wheel + "command/okBtn", "idle", "screen");
            Assert.Contains("map_wheel_spinthewheel_servererror", screen);
            Assert.Contains("LoadingPanel [hidden]", screen);
            Assert.Contains("time \"剩余抽奖次数 2 次\"", screen);
        }

        /// <summary>
        /// The first music source, the one that plays the map's music03.
        /// </summary>
        static AudioSource Music() { return SingletonBehaviour<SoundManager>.Instance.mMusics[0]; }

        [Fact]
        public void TheScanHidesTheMapAndStopsTheMusicAndBackRestoresThem()
        {
            Run("idle");
            Assert.True(Music().isPlaying && Music().clip.name == "music03");
            // Two frames are enough for the scan view to take over.
            Run("click " + UI + "map_window_mainui/scanButton", "frames 2");
            Assert.False(Music().isPlaying);
            // The main UI is hidden by a zero scale, not deactivated, and back restores a scale of
            // one.
            Assert.Equal(Vector3.zero, Commands.Find(UI + "map_window_mainui").transform.localScale);
            Assert.False(Commands.Find("map/X/Y").activeSelf);
            Assert.False(Commands.Find("map/MapCamera").GetComponent<Camera>().enabled);

            Run("click " + UI + "mapscan/backBtn", "frames 2");
            Assert.True(Music().isPlaying && Music().clip.name == "music03");
            Assert.Equal(Vector3.one, Commands.Find(UI + "map_window_mainui").transform.localScale);
            Assert.True(Commands.Find("map/X/Y").activeSelf && Commands.Find("map/MapCamera").GetComponent<Camera>().enabled);
            Assert.DoesNotContain("mapscan", Run("screen"));
        }

        [Fact]
        public void TheScannedTreeGivesAPieceAndItsDetailsOpenThePage()
        {
            Run("idle", "click " + UI + "map_window_mainui/scanButton", "frames 2");
            // Calling ScanSuccess with target "0" brings up the tree that the next click taps.
            InstanceUI<MapScan>.Instance.ScanSuccess("0");  // what the card's target does when found (the AR part)
            string screen = Run("click map_scan_christmastree/tree/map_scan_christmastreeobj", "idle", "screen");
            Assert.Contains("titleText \"恭喜获得第一块碎片\"", screen);
            Assert.Contains("pieceImage <map_scan_piece_1>", screen);
            // The piece is stored on the server: the first wallball player's first shard is 1.
            Assert.Equal(1, (int)Server.World["wallball"]["players"][0]["shards"][0]);
            Assert.Contains("pieces.html", Run("click " + UI + "map_scan_pieces_award/detailButton", "idle", "screen"));
        }
    }
}
