/*
 * Drives the AR scenes end to end through the command strings that Run takes: idle, wait and
 * frames steps, clicks, touches, key presses, image targets reported found or lost, and screen,
 * whose returned text the tests search. Small helpers read the live hierarchy through
 * Commands.Find: whether a path exists or is shown, a Text's string, the notice message and a
 * panel's media control. Tests also read the server's JSON World, and add request paths to
 * Server.Unanswered or Server.Empty to make replies fail, clearing them before a good reply is
 * needed. Each test ends by calling NoExceptions.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Player;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class ARTests : GameTest
    {
        /// <summary>
        /// Path prefixes for the two game canvases and the main UI scan panel, each ending in a
        /// slash so a child path is simply appended.
        /// </summary>
        const string Art = "steamart/Canvas/", Sci = "steamscience/Canvas/", ScanUI = "mainui/scanscanscanpanel/";

        /// <summary>
        /// Both a null from Commands.Find and an ArgumentException it throws count as absent, so a
        /// test can assert that a panel is gone without guarding the call.
        /// </summary>
        static bool Exists(string path)
        {
            try { return Commands.Find(path) != null; }
            catch (ArgumentException) { return false; }
        }
        /// <summary>
        /// The object must exist and be active in the hierarchy, so a present object under an
        /// inactive parent counts as hidden, and a missing path gives false instead of throwing.
        /// </summary>
        static bool Shown(string path) { return Exists(path) && Commands.Find(path).activeInHierarchy; }
        static string Scene() { return Singleton<GlobalDataManager>.Instance.enter_scene_info.enter_scene_name; }
        /// <summary>
        /// The notice panel's x scale stands for its visibility: a positive scale returns the
        /// message, and zero or less returns null.
        /// </summary>
        static string Notice() { return Commands.Find("mainui/NoticePanel").transform.localScale.x > 0 ? Commands.Find("mainui/NoticePanel/Text").GetComponent<Text>().text : null; }
        /// <summary>
        /// Unlike Exists, this method and Video don't guard a missing path, so such a path fails
        /// the test here instead of returning a default.
        /// </summary>
        static string Text(string path) { return Commands.Find(path).GetComponent<Text>().text; }
        static IMediaControl Video(string panel) { return Commands.Find(panel).GetComponent<MediaPlayer>().Control; }

        // Enters a game as a map role does, and taps the entry panel once its logo has faded in.
        void Enter(string name)
        {
            Run("idle", "idle");
            SingletonBehaviour<GloSceneManager>.Instance.EnterScene(new MapRoleBaseInfo { enter_scene_name = name, enter_scene_mould_id = "Mould1" }, SceneType.Game);
            Run("idle", "idle", "wait 2", "touch 360 640");
        }

        [Fact]
        public void ArtThePaintingFoundFansOutTheLayersAndEachLayerShowsItsDetailTextImageAndVideo()
        {
            Enter("SteamArt");
            Assert.True(Exists(Art + "scanpanel"));
            // Finding the painting hides the scan panel and losing it shows it again, before any
            // fan-out has had time to happen.
            Run("target monalisa-05.jpg found");
            Assert.False(Shown(Art + "scanpanel"));
            Run("target monalisa-05.jpg lost");
            Assert.True(Shown(Art + "scanpanel"));

            // Held found for 3 seconds, the layers fan out: mnls5 leaves z 0, the screen lists it
            // as a button, and the scan panel is destroyed, not merely hidden, since Exists is
            // checked rather than Shown.
            Run("target monalisa-05.jpg found", "wait 3");
            Assert.NotEqual(0f, Commands.Find("mnlstarget/mnlsarpanel/mnls5").transform.localPosition.z);
            Assert.Contains("mnls5 <monalisa-05> [button]", Run("screen"));
            Assert.False(Exists(Art + "scanpanel"));

            // Layer 2's detail panel shows its title and image, and its text, image and video
            // buttons are then visited in turn, each closed with its back button.
            Run("click " + Art + "layerapanel/mnlsGroup/mnls2", "wait 1");
            Assert.Equal("大色关系", Text(Art + "layerdetailpanel/titleText"));
            Assert.Contains("CImage <monalisa-02>", Run("screen"));
            Run("click " + Art + "layerdetailpanel/wbsyBtn");
            Assert.StartsWith("接下来达芬奇", Text(Art + "layerdetailtextpanel/Scroll View/Viewport/Content/Text"));
            Run("click " + Art + "layerdetailtextpanel/backBtn", "click " + Art + "layerdetailpanel/txxqBtn", "click " + Art + "layerdetailimagepanel/addBtn");
            Assert.Equal(2f, Commands.Find(Art + "layerdetailimagepanel/detailImage").transform.localScale.x);
            Run("click " + Art + "layerdetailimagepanel/backBtn", "wait 1", "click " + Art + "layerdetailpanel/bcspBtn", "wait 1");
            Assert.Contains("videoplaypanel [video step-2.mp4 playing]", Run("screen"));
            IMediaControl video = Video(Art + "videoplaypanel");
            // After the pause and the touch at 360 340, the video must stand at 5000 ms. With 0
            // decimal places both values are rounded, so 4999.6 ms would still pass.
            Run("click " + Art + "videoplaypanel/pauseBtn", "touch 360 340", "click " + Art + "videoplaypanel/muteToggle");
            Assert.False(video.IsPlaying());
            Assert.Equal(5000f, video.GetCurrentTimeMs(), 0);

            Run("click " + Art + "videoplaypanel/backBtn", "click " + Art + "layerdetailpanel/backBtn");
            Assert.True(Exists(Art + "layerbpanel"));
            Run("click " + Art + "layerbpanel/exitBtn", "idle", "idle");
            Assert.Equal("Map", Scene());
            NoExceptions();
        }

        [Fact]
        public void ScienceAFishSwimsThenShowsItsFactsAndVoiceAndACoralSwitchesTheScanPanelToItsVideo()
        {
            Enter("SteamScience");
            Run("target coralline03.jpg found");
            // A coral target shows only the scan panel's video button, and once the coral is lost
            // the panel shows the detail button instead.
            Assert.True(Shown(Sci + "sciencescanpanel/videoBtn") && !Shown(Sci + "sciencescanpanel/detailBtn"));
            Run("click " + Sci + "sciencescanpanel/videoBtn", "frames 2");
            Assert.Contains("sciencevideoplaypanel [video science-1.mp4 playing]", Run("screen"));
            Run("click " + Sci + "sciencevideoplaypanel/backBtn", "target coralline03.jpg lost");
            Assert.True(Shown(Sci + "sciencescanpanel/detailBtn") && !Shown(Sci + "sciencescanpanel/videoBtn"));

            // The fish panel is still absent 5 seconds after the lionfish is found and present
            // after 11 more, so it opens between 5 and 16 seconds after the find.
            Run("target 05lionfish.jpg found", "wait 5");
            Assert.False(Exists(Sci + "sciencebutterfishpanel"));
            Run("wait 11");
            Assert.StartsWith("Lion", Text(Sci + "sciencebutterfishpanel/fishText"));
            Assert.Contains("fish <sciencesteamlionfish>", Run("screen"));
            Run("click " + Sci + "sciencebutterfishpanel/voiceBtn");
            // The voice button plays the lionfishvoice clip on one of SoundManager's music
            // sources, and after the back button none of them may still be playing it.
            Assert.Contains(SingletonBehaviour<SoundManager>.Instance.mMusics, a => a.clip != null && a.clip.name == "lionfishvoice" && a.isPlaying);
            Run("click " + Sci + "sciencebutterfishpanel/backBtn");
            Assert.DoesNotContain(SingletonBehaviour<SoundManager>.Instance.mMusics, a => a.clip != null && a.clip.name == "lionfishvoice" && a.isPlaying);

            Run("click " + Sci + "sciencescanpanel/detailBtn");
            Assert.True(Exists(Sci + "sciencescantextpanel") && Shown(Sci + "Cbg"));
            Run("click " + Sci + "sciencescantextpanel/backBtn", "click " + Sci + "sciencescanpanel/exitBtn", "idle", "idle");
            Assert.Equal("Map", Scene());
            NoExceptions();
        }

        [Fact]
        public void TreasureFoundAndTappedIsAwardedOnceAndAFailedAwardAsksToRetry()
        {
            // The scan game is opened from the map, and user 20001 has no prefs on the server
            // before anything is found.
            Run("idle", "click mainui/map_window_mainui/scanGameButton", "idle", "idle", "key A", "idle");
            Assert.Null(Server.World["userPrefs"]["20001"]);
            Run("target treasure01.jpg found");
            Assert.False(Shown(ScanUI + "ScanPanel"));
            // The coin awards 10 gold: prefs gain 31001 = "1" and the bag gains article 5001 with
            // quantity 10. Carriage returns are stripped so the multi-line expected text matches
            // either line ending.
            string award = Run("click treasurecoin", "idle", "screen");
            Assert.Contains("icon <coin>\n          num \"10\"\n          itemName \"金币\"", award.Replace("\r", ""));
            Assert.Equal("1", (string)Server.World["userPrefs"]["20001"]["31001"]);
            Assert.Contains(Server.World["bag"]["20001"].AsArray(), i => (string)i["articleid"] == "5001" && (int)i["articleQy"] == 10);

            // A second click on the same coin is refused with the already-claimed notice, so each
            // treasure pays only once.
            Run("click " + ScanUI + "AwardPanel/CloseAwardBtn", "click treasurecoin", "idle");
            Assert.Equal("已经领取过奖励了", Notice());
            // With getCreature left unanswered, the second treasure's award fails with the retry
            // notice and no 31002 pref is written.
            Server.Unanswered.Add("/util/getCreature");
            Run("click mainui/NoticePanel/ok_btn", "target treasure02.jpg found", "click treasuregem", "idle");
            Assert.Equal("奖励获取失败，请重试", Notice());
            Assert.Null(Server.World["userPrefs"]["20001"]["31002"]);

            // An empty reply is no award either; the retry of the second treasure awards its gems once.
            Server.Unanswered.Clear();
            // Unanswered is cleared first, so the failure that follows comes from the empty reply
            // alone.
            Server.Empty.Add("/util/getCreature");
            Run("click mainui/NoticePanel/ok_btn", "click treasuregem", "idle");
            Assert.Equal("奖励获取失败，请重试", Notice());
            Assert.Null(Server.World["userPrefs"]["20001"]["31002"]);
            Server.Empty.Clear();
            // With both fault lists clear, the retry from the notice's OK button awards 3 gems as
            // article 5002.
            award = Run("click mainui/NoticePanel/ok_btn", "click treasuregem", "idle", "screen");
            Assert.Contains("icon <gem>\n          num \"3\"\n          itemName \"宝石\"", award.Replace("\r", ""));
            Assert.Contains(Server.World["bag"]["20001"].AsArray(), i => (string)i["articleid"] == "5002" && (int)i["articleQy"] == 3);
            NoExceptions();
        }

        [Fact]
        public void AMapRoleEnteredByScanEntersItsGameWhenItsPictureIsFound()
        {
            // Clicking the scan map role and then finding its picture enters SteamArt, and the
            // role's scan UI is gone after the two idles.
            Run("idle", "click map/X/Y/MapRole/xiaohuangren_scan", "idle", "target xiaohuangren_pic.jpg found", "idle", "idle");
            Assert.Equal("SteamArt", Scene());
            Assert.True(Exists("steamart") && !Exists("mainui/mrolescan"));
            NoExceptions();
        }

        [Fact]
        public void AFailingKeyRequestSaysTheARCouldNotStart()
        {
            // With appInitialization unanswered, clicking the scan map role shows the AR start
            // failure notice and the startup object is never created.
            Server.Unanswered.Add("/plugout/appInitialization");
            Run("idle", "click map/X/Y/MapRole/xiaohuangren_scan", "idle");
            Assert.Equal("初始化AR失败", Notice());
            Assert.False(Exists("EasyAR_Startup(Clone)"));
            NoExceptions();
        }

        [Fact]
        public void MapScanTheTreeCardShowsTheTreeAndAVideoCardPlaysOnTheCardThenFullScreenAndBackRearmsTheScan()
        {
            Run("idle", "click mainui/map_window_mainui/scanButton", "idle", "target mapscan_video0.jpg found", "frames 2");
            Assert.Contains("video (0, 10000, 13.86) [video pyx.mp4 playing]", Run("screen"));
            // Once the card is lost, the same video moves into the full-screen panel within three
            // frames and the scan target is removed.
            Run("target mapscan_video0.jpg lost", "frames 3");
            Assert.Contains("mapscanvideoplaypanel [video pyx.mp4 playing]", Run("screen"));
            Assert.False(Exists("mapscantarget"));
            // After back, a different card is found and its tree is shown, which proves the scan
            // is armed again and the video panel has closed.
            Run("click mainui/mapscanvideoplaypanel/backBtn", "frames 3", "target mapscan_pic.jpg found", "frames 1");
            Assert.True(Exists("map_scan_christmastree") && !Exists("mainui/mapscanvideoplaypanel"));
            NoExceptions();
        }

        [Fact]
        public void TheWallballShardTargetFoundAwardsAShard()
        {
            Run("idle");
            SingletonBehaviour<GloSceneManager>.Instance.EnterScene(new MapRoleInfo_Qiu { id = 501, modelname = "wallball", enter_scene_name = "WallBall", enter_scene_mould_id = "Mould1", activityid = 5, capturedifficulty = 1 }, SceneType.Game);
            Run("idle", "click mainui/wallball_window_start/summitButton", "idle", "click mainui/wallball_window_summon/scan_btn", "idle");
            // Finding the shard target and tapping the screen centre awards the shard: the title
            // names it and the server stores 1 as the first player's first shard.
            Run("target wallball_piecesscan.jpg found", "frames 1", "touch 360 640", "idle");
            Assert.Contains("titleText \"获得碎片：灯笼\"", Run("screen"));
            Assert.Equal(1, (int)Server.World["wallball"]["players"][0]["shards"][0]);
            NoExceptions();
        }

        // The painting found while the scan panel is away (on its text panel) still fans out the layers; nothing
        // opens the layers before the painting is found.
        [Fact]
        public void TheLayersOpenOnlyOnAFindAndAFindAwayFromTheScanPanelStillOpensThem()
        {
            // With no target found for 5 seconds, no layer panel appears.
            Enter("SteamArt");
            Run("wait 5");
            Assert.False(Exists(Art + "layerapanel"));
            Run("click " + Art + "scanpanel/detailBtn", "target monalisa-05.jpg found", "wait 3");
            Assert.True(Exists(Art + "layerapanel"));
            Run("target monalisa-05.jpg lost");
            NoExceptions();
        }
    }
}
