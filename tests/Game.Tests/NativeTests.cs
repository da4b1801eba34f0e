/*
 * Runs the game as an Android plug inside a host app. The constructor clears the static user and
 * boots on the Android platform, the send command delivers the host's messages to game objects,
 * and Host lists the calls the game made to the host. OnMap sends the user and then a location,
 * and most tests start with it. The tests cover waiting for the user, a new server address, map
 * centering and movement, beacon entry with Bluetooth on or off, and quitting through the host.
 */
using System.Collections.Generic;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The plug on an Android phone: the host app's calls back are `send` (UnitySendMessage), its side is the recorded calls.
    public class NativeTests : GameTest
    {
        /// <summary>
        /// The host's user message; the game ends up with customID 20001 after it, as the first
        /// test checks.
        /// </summary>
        const string User = "CallBack_NativeInfo {\"token\":\"10000000000\",\"vip\":\"1\",\"enterSceneID\":\"1001\",\"packageID\":\"com.host.app\"}";
        const string Here = "{\"longitude\":\"104.067943\",\"latitude\":\"30.545861\"}";
        const string Roles = "map/X/Y/MapRole/";

        public NativeTests()
        {
            // A new process on the phone: no user yet (an earlier run's stays in the static singleton).
            Singleton<GlobalDataManager>.Instance.global_user_info = null;
            Player.Boot(null, RuntimePlatform.Android);
        }

        /// <summary>
        /// The recorded host calls, read as a list, so each check looks for a call anywhere in the
        /// order made.
        /// </summary>
        static List<string> Host { get { return AndroidJavaObject.HostCalls; } }
        static Vector3 At(string path) { return Commands.Find(path).transform.position; }
        static string Scene() { return Singleton<GlobalDataManager>.Instance.enter_scene_info.enter_scene_name; }
        // On the map, located by the host.
        void OnMap() { Run("send GlobalManager " + User, "idle", "send MapLogicManager OnLocation " + Here, "idle"); }

        [Fact]
        public void TheNativeManagerWaitsForTheHostsUserAndTheHostsServerAddressIsUsedNext()
        {
            Assert.Contains("currentActivity.SetUnityReceiver(GlobalManager)", Host);
            // Three seconds on, the init loading text is still up; carriage returns are removed so
            // the newline in the match holds.
            Assert.Contains("LoadingPanel2\n    Text \"初始化...\"", Run("wait 3", "screen").Replace("\r", ""));
            Assert.Null(Singleton<GlobalDataManager>.Instance.global_user_info);

            OnMap();
            Assert.Equal("20001", Singleton<GlobalDataManager>.Instance.global_user_info.customID);
            Assert.Equal("Map", Scene());

            List<string> paths = new List<string>();
            string address = GameConfig.cServerAddress;
            Server.Logged += paths.Add;
            // cServerAddress is static, so it is restored in finally lest the new address leak
            // into later tests; within 10 s a role request must use the new path.
            try { Run("send GlobalManager CallBack_ServerAddress http://game2.example/ARPlug2", "wait 10", "idle"); }
            finally { Server.Logged -= paths.Add; GameConfig.cServerAddress = address; }
            Assert.Contains(paths, p => p.StartsWith("POST /ARPlug2/wizarduration/wizardRequest"));
            NoExceptions();
        }

        [Fact]
        public void TheHostsLocationsCentreTheMapOnThePlayerAndMoveItAmongTheRoles()
        {
            OnMap();
            // The avatar-to-shop offset before the walk, which must exceed 100 units.
            Vector3 shop = At(Roles + "shop") - At("map/X/Y/selfbody");
            Assert.Contains("com.amap.api.maps.CameraUpdateFactory.newLatLng(com.amap.api.maps.model.LatLng(30.545861,104.067943))", Host);

            // The player walks to the shop (north): the map turns to the new place, the avatar runs to it.
            Run("send MapLogicManager OnUpdateLocation {\"longitude\":\"104.067943\",\"latitude\":\"30.546861\"}", "wait 1");
            // One second after the new location, the avatar is in its Run state.
            Assert.True(Commands.Find("map/X/Y/selfbody").GetComponent<MapRole_Main>().mAnimation.GetCurrentAnimatorStateInfo(0).IsName("Run"));
            // With precision 0 the distance is compared rounded to whole units, so the avatar must
            // be within half a unit of the shop.
            Assert.Equal(0f, (At(Roles + "shop") - At("map/X/Y/selfbody")).magnitude, 0);
            Assert.True(shop.magnitude > 100f);
            NoExceptions();
        }

        [Fact]
        public void ARoleEnteredByBluetoothEntersItsGameWhenTheHostScansItsBeacon()
        {
            OnMap();
            Run("click " + Roles + "xiaohuangren_beacon");
            Assert.Contains("com.mmar.ibeacon.BeaconManager.RequestBluetoothIsEnable()", Host);
            // Answer 1 means Bluetooth is on, so scanning starts; a listed beacon then enters
            // SteamScience and stops the scan.
            Run("send MapLogicManager OnRequestBluetoothIsEnableCallBack 1");
            Assert.Contains("com.mmar.ibeacon.BeaconManager.OnScanStart(1)", Host);
            Run("send MapLogicManager OnScanCallBack 1918FC02E8CF", "idle");
            Assert.Equal("SteamScience", Scene());
            Assert.Contains("com.mmar.ibeacon.BeaconManager.OnScanStop()", Host);
        }

        [Fact]
        public void WithBluetoothOffThePlayerOpensItAndOnlyAListedBeaconLetsTheRoleIn()
        {
            OnMap();
            // Answer 0 brings the open-Bluetooth dialog; neither a scan nor the opening happens
            // before its OK.
            string dialog = Run("click " + Roles + "xiaohuangren_beacon", "send MapLogicManager OnRequestBluetoothIsEnableCallBack 0", "screen");
            Assert.Contains("Text \"蓝牙未开启,请打开蓝牙后进入\"\n    ok_btn [button]\n      Text \"打开蓝牙\"\n    cancel_btn [button]\n      Text \"取消\"", dialog.Replace("\r", ""));
            Assert.DoesNotContain("com.mmar.ibeacon.BeaconManager.OnScanStart(1)", Host);
            Assert.DoesNotContain("com.mmar.ibeacon.BeaconManager.OpenBluetooth()", Host);
            Run("click mainui/OpenBlueToochNoticePanel(Clone)/ok_btn");
            Assert.Contains("com.mmar.ibeacon.BeaconManager.OpenBluetooth()", Host);

            string screen = Run("send MapLogicManager OnBluetoothEnableCallBack", "screen");
            Assert.Contains("Text \"正在请求进入\"", screen);
            // An unlisted beacon leaves the player on the map; only the listed one lets the role
            // in.
            Run("send MapLogicManager OnScanCallBack AC233F000001", "idle");
            Assert.Equal("Map", Scene());
            Run("send MapLogicManager OnScanCallBack 1918FC02E8CF", "idle");
            Assert.Equal("SteamScience", Scene());
        }

        [Fact]
        public void OkOnTheExitNoticeSendsTheActionLogAndQuitsThePlugThroughTheHost()
        {
            OnMap();
            Run("click mainui/map_window_mainui/quitButton", "click mainui/NoticePanel/ok_btn", "idle");
            // Quitting goes through the host with True, the user is cleared, and the application
            // does not request its own quit.
            Assert.Contains("currentActivity.QuitPlug(True)", Host);
            Assert.Null(Singleton<GlobalDataManager>.Instance.global_user_info);
            Assert.False(Application.QuitRequested);
            NoExceptions();
        }
    }
}
