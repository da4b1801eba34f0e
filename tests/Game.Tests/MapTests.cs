/*
 * Checks the map window after boot: the player and roles placed from the world's map data and the
 * location, entering a role by distance, beacon or picture, the bank, mall, introduction and cat
 * panels, the compass, the marquee, quitting, the organisation switch and GPS movement. Helpers
 * find objects by path, project a map object through the MapRoleCamera camera into screen pixels,
 * where the player stands at 360,640, and read the notice text only while the notice panel is
 * scaled in. Server failures are produced with Server.Unanswered, and wait 10 lets the roles
 * refresh from the edited world.
 */
using System;
using System.Text.Json.Nodes;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class MapTests : GameTest
    {
        /// <summary>
        /// Roles is the parent of the role objects on the map; MainUI is the main map window.
        /// </summary>
        const string Roles = "map/X/Y/MapRole/", MainUI = "mainui/map_window_mainui/";

        static bool Exists(string path)
        {
            // A path that cannot be found may end in an ArgumentException from Commands.Find,
            // which Exists counts as absent, the same as a null result.
            try { return Commands.Find(path) != null; }
            catch (ArgumentException) { return false; }
        }
        static string Scene() { return Singleton<GlobalDataManager>.Instance.enter_scene_info.enter_scene_name; }
        // Where an object of the map stands on the screen, through the camera that shows the roles.
        static Vector3 OnScreen(string path)
        {
            return GameObject.FindGameObjectWithTag("MapRoleCamera").GetComponent<Camera>().WorldToScreenPoint(Commands.Find(path).transform.position);
        }
        /// <summary>
        /// The panel counts as shown only while its x scale is above zero; otherwise null is
        /// returned, which the tests use to check that no notice is up.
        /// </summary>
        static string Notice() { return Commands.Find("mainui/NoticePanel").transform.localScale.x > 0 ? Commands.Find("mainui/NoticePanel/Text").GetComponent<Text>().text : null; }

        [Fact]
        public void EnteringTheMapShowsTheMainUIThePlayerAtThePCLocationAndTheRolesRefreshedEvery10s()
        {
            string screen = Run("idle", "screen");
            Assert.Contains("map_window_mainui", screen);
            // The starting location is compared to six decimal places.
            Assert.Equal(104.067943, LocationManager.gLocation.longitude, 6);
            Assert.Equal(30.545861, LocationManager.gLocation.latitude, 6);
            Vector3 self = OnScreen("map/X/Y/selfbody");
            // The player is drawn at the screen centre, to whole pixels.
            Assert.Equal(360f, self.x, 0);
            Assert.Equal(640f, self.y, 0);
            // Each role is listed by its model name followed by a bracket, indented eight spaces
            // as a child of the roles' parent.
            foreach (string model in new[] { "dragon", "flyhb", "qiqiu", "jump", "wallball", "ibank", "mall", "museum", "phonemarket", "shop", "cat", "xiaohuangren", "xiaohuangren_scan" })
                Assert.Contains("        " + model + " (", screen);
            // The dragon is north-east of the player, so up and to the right of it.
            Assert.True(OnScreen(Roles + "dragon").x > 360f && OnScreen(Roles + "dragon").y > 640f);

            // Emptying the Wizard list and waiting 10 s lets the periodic refresh remove the
            // dragon while flyhb stays.
            Server.World["mapRoles"]["Wizard"].AsArray().Clear();
            Run("wait 10", "idle");
            Assert.False(Exists(Roles + "dragon"));
            Assert.True(Exists(Roles + "flyhb"));
            NoExceptions();
        }

        [Fact]
        public void ARoleEnteredByDistanceEntersItsGameWhenNearAndShowsItsNoticeWhenFar()
        {
            // xiaohuangren is too far away, so the notice asks the player to come closer and the
            // scene stays Map.
            Run("idle", "click " + Roles + "xiaohuangren", "idle");
            Assert.Equal("距离太远,请靠近后再试", Notice());
            Assert.Equal("Map", Scene());

            // The dragon is near enough: its click switches to the Dragon scene and unloads the
            // map.
            Run("click mainui/NoticePanel/ok_btn", "click " + Roles + "dragon", "idle");
            Assert.Equal("Dragon", Scene());
            Assert.True(Exists("dragon") && !Exists("map"));
            NoExceptions();
        }

        [Fact]
        public void ARoleEnteredByBluetoothEntersWithAListedBeaconAndTimesOutOnAnUnknownOne()
        {
            // frames 1 lets the request notice appear before any answer about the beacon.
            Run("idle", "click " + Roles + "xiaohuangren_other", "frames 1");
            Assert.Contains("Text \"正在请求进入\"", Run("screen"));
            // An unknown beacon gives up after about 15 s: no notice at 14 s, the not-found notice
            // by 15.2 s, and the Bluetooth prompt never opens.
            Run("wait 14");
            Assert.Null(Notice());
            Run("wait 1.2");
            Assert.Equal("未找到附近的设备", Notice());
            Assert.DoesNotContain("OpenBlueToochNoticePanel", Run("screen"));

            // A role whose beacon is listed enters its SteamScience scene.
            Run("click mainui/NoticePanel/ok_btn", "click " + Roles + "xiaohuangren_beacon", "idle");
            Assert.Equal("SteamScience", Scene());
        }

        [Fact]
        public void WithoutAListTheBeaconIsCheckedByTheCampusServer()
        {
            // With no listed beacon the campus server's beacons decide; once they are cleared, a
            // new boot and click time out with the not-found notice and stay on the map.
            Run("idle", "click " + Roles + "xiaohuangren_campus", "idle");
            Assert.Equal("SteamScience", Scene());

            Server.World["campusBeacons"].AsArray().Clear();
            Player.Boot();
            Run("idle", "click " + Roles + "xiaohuangren_campus", "wait 16");
            Assert.Equal("未找到附近的设备", Notice());
            Assert.Equal("Map", Scene());
        }

        [Fact]
        public void ARoleEnteredByAPictureOpensTheScanPanelAndBackRestoresTheMap()
        {
            // The picture role hides the main window, opens the scan panel with the role's
            // picture, and starts EasyAR with a scan target.
            string screen = Run("idle", "click " + Roles + "xiaohuangren_scan", "idle", "screen");
            Assert.Contains("mrolescan", screen);
            Assert.Contains("scanImage <xiaohuangren_pic>", screen);
            Assert.Contains("map_window_mainui [hidden]", screen);
            Assert.True(Exists("EasyAR_Startup(Clone)") && Exists("mrolescantarget"));

            // Back has to undo all of it: the scan panel closed, the main window shown with no
            // [hidden] after its name, the map scaled back to one and EasyAR removed. Carriage
            // returns are stripped so the newline match holds whatever line ending the tree uses.
            screen = Run("click mainui/mrolescan/backBtn", "idle", "screen");
            Assert.DoesNotContain("mrolescan", screen);
            Assert.Contains("map_window_mainui\n", screen.Replace("\r", ""));
            Assert.Equal(Vector3.one, Commands.Find("map/X/Y").transform.localScale);
            Assert.False(Exists("EasyAR_Startup(Clone)"));
            NoExceptions();
        }

        [Fact]
        public void TheBankRoleListsTheBanksAndABanksDetailShowsItsTextIconAndPlace()
        {
            // The bank role opens a list with the banks' offers.
            string screen = Run("idle", "click " + Roles + "ibank", "idle", "screen");
            Assert.Contains("Text \"信用卡开卡有礼\"", screen);
            Assert.Contains("Text \"储蓄存款加息\"", screen);

            // A bank's detail shows its title image, description and date range, and descButton
            // puts its address in the notice.
            screen = Run("click mainui/Map_window_iBank/ListContent/map_window_iBank_item", "idle", "screen");
            Assert.Contains("titleImage <bank_act1>", screen);
            Assert.Contains("descText \"新开信用卡首刷即送好礼\"", screen);
            Assert.Contains("timeText \"2018.01.01-2018.12.31\"", screen);
            Run("click mainui/map_window_ibank_detail/descButton");
            Assert.Equal("天府大道北段1700号", Notice());
            NoExceptions();
        }

        [Fact]
        public void AnUnansweredBankListOffersARetryThatLoadsIt()
        {
            Run("idle");
            // With the bank list unanswered the click ends in the retry notice; after clearing, OK
            // retries and the list loads.
            Server.Unanswered.Add("/game/bankList");
            Run("click " + Roles + "ibank", "idle");
            Assert.Equal("网络异常,请检查网络,重试!", Notice());
            Server.Unanswered.Clear();
            Assert.Contains("Text \"信用卡开卡有礼\"", Run("click mainui/NoticePanel/ok_btn", "idle", "screen"));
        }

        [Fact]
        public void TheMallRoleListsTheStoresAndAStoresDetailReplacesTheListOrALostOneSaysSo()
        {
            string screen = Run("idle", "click " + Roles + "mall", "idle", "screen");
            Assert.Contains("Text \"火锅店\"", screen);
            Assert.Contains("Text \"电影院\"", screen);

            // A failed store detail shows the retry notice and leaves the loading panel hidden.
            Server.Unanswered.Add("/game/mallDetail");
            screen = Run("click mainui/store_panel/Content/store_item(Clone)", "idle", "screen");
            Assert.Equal("网络异常,请检查网络,重试!", Notice());
            Assert.Contains("LoadingPanel [hidden]", screen);
            Server.Unanswered.Clear();

            // After OK the retried click succeeds and the detail replaces the store list instead
            // of opening over it.
            screen = Run("click mainui/NoticePanel/ok_btn", "click mainui/store_panel/Content/store_item(Clone)", "idle", "screen");
            Assert.DoesNotContain("store_panel", screen);
            Assert.Contains("describeinfo \"凭券享火锅八折\"", screen);
            Assert.Contains("timeinfo \"2018.01.01-2018.12.31\"", screen);
            NoExceptions();
        }

        [Fact]
        public void TheMuseumPhoneMarketAndShopRolesShowTheirIntroductions()
        {
            Run("idle");
            // Each of the three roles opens the shared introduce window with its own intro image,
            // and backButton removes the window before the next role is tried.
            foreach (string role in new[] { "museum", "phonemarket", "shop" })
            {
                Assert.Contains("descImage <" + role + "_intro>", Run("click " + Roles + role, "frames 2", "screen"));
                Run("click mainui/map_window_introduce/backButton", "frames 2");
                Assert.False(Exists("mainui/map_window_introduce"));
            }
            NoExceptions();
        }

        [Fact]
        public void TheCatAsksForItsTreasuresThenTheMapAnswersTapsAgainAndAFailedRequestSaysSo()
        {
            // Once the cat's request is answered the loading panel is hidden and a tap at the
            // museum's screen position opens its introduction, so the map takes taps again.
            Assert.Contains("LoadingPanel [hidden]", Run("idle", "click " + Roles + "cat", "idle", "screen"));
            Touch(OnScreen(Roles + "museum"));
            Run("frames 2");
            Assert.True(Exists("mainui/map_window_introduce"));

            Run("click mainui/map_window_introduce/backButton", "frames 2");
            // With treasureInfo unanswered the cat shows the request-failed notice.
            Server.Unanswered.Add("/game/treasureInfo");
            Run("click " + Roles + "cat", "idle");
            Assert.Equal("请求数据失败!!!", Notice());
            NoExceptions();
        }

        [Fact]
        public void TheCompassButtonTurnsTheMapsRotationByCompassOffAndOn()
        {
            Run("idle");
            // With the compass on, a horizontal drag does not turn the map, so shop stays exactly
            // where it was.
            Vector3 north = OnScreen(Roles + "shop");
            Run("drag 100 300 190 300 0.5");
            Assert.Equal(north, OnScreen(Roles + "shop"));

            // The first click turns the compass off and disables the needle's compass component,
            // so the drag from x 100 to 190 turns the map instead.
            Run("click " + MainUI + "compassButton", "drag 100 300 190 300 0.5");
            Assert.False(Commands.Find(MainUI + "compassButton/needle").GetComponent<map_window_mainui_item_compass>().enabled);
            // Turned 90 degrees by the finger: the role to the north now stands to the left.
            Assert.True(OnScreen(Roles + "shop").x < 300f && Math.Abs(OnScreen(Roles + "shop").y - 640f) < 2f);

            // Turning the compass back on restores its rotation within two frames, bringing shop
            // back to its first position to one decimal place.
            Run("click " + MainUI + "compassButton", "frames 2");
            Assert.True(Commands.Find(MainUI + "compassButton/needle").GetComponent<map_window_mainui_item_compass>().enabled);
            Assert.Equal(north.x, OnScreen(Roles + "shop").x, 1);
            Assert.Equal(north.y, OnScreen(Roles + "shop").y, 1);
        }

        [Fact]
        public void TheMarqueeScrollsTheTopMessageAndHidesWithoutOne()
        {
            Run("idle");
            Text text = Commands.Find(MainUI + "drumbeating/Text").GetComponent<Text>();
            Assert.Equal("欢迎来到AR地图,点击地图上的角色参加活动", text.text);
            // With a message shown the quit button sits at y -120, below the marquee; with none it
            // moves up to -80.
            Assert.Equal(-120f, Commands.Find(MainUI + "quitButton").GetComponent<RectTransform>().anchoredPosition.y);
            // Scrolled out to the left, it hides for 5 s and starts again from the right.
            for (int i = 0; i < 1000 && text.gameObject.activeSelf; i++) Run("frames 1");
            for (int i = 0; i < 1000 && !text.gameObject.activeSelf; i++) Run("frames 1");
            float start = text.rectTransform.anchoredPosition.x;
            // The restart position is the text width estimated as length times font size over 2:
            // for example 20 characters at size 30 start at x 300.
            Assert.Equal(text.text.Length * text.fontSize / 2f, start, 0);
            Run("wait 1");
            // One second later the text is 100 units further left, so it scrolls at 100 units a
            // second.
            Assert.Equal(start - 100f, text.rectTransform.anchoredPosition.x, 0);

            // An empty topMessage needs Reset, then the edit, then a new Boot so that the next
            // login gets it; the marquee is then not created at all.
            Server.Reset();
            Server.World["topMessage"] = "";
            Player.Boot();
            Assert.DoesNotContain("drumbeating", Run("idle", "screen"));
            Assert.Equal(-80f, Commands.Find(MainUI + "quitButton").GetComponent<RectTransform>().anchoredPosition.y);
        }

        [Fact]
        public void QuitAsksFirstAndOKSendsTheActionLogAndQuits()
        {
            // The first quit click only asks; cancel closes the notice without requesting a quit.
            Run("idle", "click " + MainUI + "quitButton");
            Assert.Equal("是否退出程序?", Notice());
            Run("click mainui/NoticePanel/cancel_btn");
            Assert.Null(Notice());
            Assert.False(Application.QuitRequested);

            // OK sends the action log, whose opCode includes 10001, and then requests the quit.
            Run("click " + MainUI + "quitButton", "click mainui/NoticePanel/ok_btn", "idle");
            Assert.True(Application.QuitRequested);
            Assert.Contains("10001", (string)Server.World["operates"].AsArray()[0]["opCode"]);
        }

        [Fact]
        public void SwitchingTheOrganisationLogsInAgainWithItsIdAndReturnsToTheMap()
        {
            string login = null;
            // Logged sees the login path with its query, so the captured line shows that the
            // switch sends enterSceneID 1002.
            Action<string> logged = line => { if (line.Contains("activityToConfigure")) login = line; };
            Server.Logged += logged;
            try
            {
                Run("idle", "click " + MainUI + "enterotherorgid", "idle");
                Assert.Contains("enterSceneID=1002&", login);
            }
            finally { Server.Logged -= logged; }
            // The new id is kept in the user info, and the map comes back with its roles and main
            // window.
            Assert.Equal(1002, Singleton<GlobalDataManager>.Instance.global_user_info.enterSceneID);
            Assert.True(Exists(Roles + "dragon") && Exists(MainUI + "quitButton"));
            NoExceptions();
        }

        [Fact]
        public void AGpsUpdateAlongOneAxisMovesTheMapWithThePlayer()
        {
            Run("idle");
            float north = OnScreen(Roles + "shop").y;
            // The new latitude is 0.0005 degrees north of the start with the same longitude;
            // frames 30 lets the move play out.
            SingletonBehaviour<LocationManager>.Instance.OnUpdateLocation("{\"longitude\":\"104.067943\",\"latitude\":\"30.546361\"}");
            Run("frames 30");
            // The player stays at screen y 640 while the map scrolls under it: shop moves down by
            // more than 80 pixels and the player's animator plays Run.
            Assert.Equal(640f, OnScreen("map/X/Y/selfbody").y, 0);
            Assert.True(OnScreen(Roles + "shop").y < north - 80f);
            Assert.True(Commands.Find("map/X/Y/selfbody").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Run"));
        }

        [Fact]
        public void AnUnansweredRoleRefreshKeepsTheRolesOnTheMap()
        {
            Run("idle");
            // An unanswered refresh keeps the roles already shown instead of clearing them, even
            // though the Wizard list is now empty.
            Server.Unanswered.Add("/wizarduration/wizardRequest");
            Server.World["mapRoles"]["Wizard"].AsArray().Clear();
            Run("wait 10", "idle");
            Assert.True(Exists(Roles + "dragon"));
            // Once the server answers again, the next 10 s refresh applies the empty Wizard list
            // and the dragon is removed.
            Server.Unanswered.Clear();
            Run("wait 10", "idle");
            Assert.False(Exists(Roles + "dragon"));
            NoExceptions();
        }
    }
}
