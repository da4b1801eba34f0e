/*
 * Plays the wall-ball runner through the test harness. A ball rolls along tiles under Way and a
 * tap turns it; the tiles it leaves drop and add score, and awards on the tiles add coins and
 * shards. Enter opens the scene with a hand-built map role. Steer then advances frame by frame,
 * tapping only at corners and recording dropped tiles and picked awards in the test's fields. Fall
 * runs frames until the retry or start window appears. Assertions compare those records with the
 * score label, the coin balance in Server.World and the player's shard array. Other tests drive
 * the revive, rank, pause, album and scan windows, and block server routes through
 * Server.Unanswered to check the failure notices.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.UI;
using Player;
using Xunit;

namespace Game.Tests
{
    public class WallBallTests : GameTest
    {
        /// <summary>
        /// Path prefixes of the start and retry windows; each click appends a button name.
        /// </summary>
        const string Start = "mainui/wallball_window_start/", Retry = "mainui/wallball_window_retry/";
        /// <summary>
        /// First wallball player record in the world; tests read and overwrite its score, shards
        /// and prizes.
        /// </summary>
        JsonObject Me { get { return Server.World["wallball"]["players"][0].AsObject(); } }
        /// <summary>
        /// Balance of currency "3" for customer 20001, which these tests treat as coins.
        /// </summary>
        int Coins { get { return (int)Server.World["currencies"]["20001"]["3"]; } }
        /// <summary>
        /// Found anew on each access, so it is null once the game has been left.
        /// </summary>
        static wallball_goods_ball Ball { get { return Object.FindObjectOfType<wallball_goods_ball>(); } }
        static string Text(string path) { return Commands.Find(path).GetComponent<Text>().text; }

        // Enters the game as the map's wallball role does.
        string Enter()
        {
            Run("idle");
            // The role's scene name, mould and activity select what the game loads; the returned
            // dump shows the start window.
            SingletonBehaviour<GloSceneManager>.Instance.EnterScene(new MapRoleInfo_Qiu { id = 501, modelname = "wallball", enter_scene_name = "WallBall", enter_scene_mould_id = "Mould1", activityid = 5, capturedifficulty = 1 }, SceneType.Game);
            return Run("idle", "screen");
        }

        // The awards on the way (under the game's root).
        static IEnumerable<wallball_goods_wayaward> Awards { get { return Engine.SceneRoots().Select(r => r.GetComponent<wallball_goods_wayaward>()).Where(a => a != null).ToList(); } }

        /// <summary>
        /// True when (x, z) lies strictly inside the collider bounds of an active tile that has not
        /// begun dropping (local y above -0.01), so dropped tiles do not count as way.
        /// </summary>
        static bool OnWay(float x, float z)
        {
            foreach (Transform t in GameObject.Find("Way").transform)
            {
                Bounds b = t.GetComponent<BoxCollider>().bounds;
                if (t.gameObject.activeInHierarchy && t.localPosition.y > -0.01f && x > b.min.x && x < b.max.x && z > b.min.z && z < b.max.z) return true;
            }
            return false;
        }

        /// <summary>
        /// Each tile counts once per drop; a new test-class instance per xUnit test starts these
        /// records empty.
        /// </summary>
        int m_Left;
        /// <summary>
        /// A tile that rises back above -0.01 is removed, so if it drops again it is counted again.
        /// </summary>
        readonly HashSet<Transform> m_Falling = new HashSet<Transform>();
        /// <summary>
        /// A set, so an award whose disappear animation spans many frames is counted once.
        /// </summary>
        readonly HashSet<wallball_goods_wayaward> m_Picked = new HashSet<wallball_goods_wayaward>();

        // Plays for some frames with a `touch` at each corner of the way, counting the tiles that fall behind the
        // ball and the awards that it takes.
        void Steer(int frames)
        {
            for (int f = 0; f < frames; f++)
            {
                Vector3 p = Ball.transform.position, v = Ball.mRigidbody.velocity;
                // Tile centres lie on whole coordinates one unit apart, as the ±1 probes below
                // expect.
                float cx = (float)System.Math.Round(p.x), cz = (float)System.Math.Round(p.z);
                // Moving in -x, it turns within 0.08 of a centre when there is no tile ahead in -x
                // but one in +z; moving in +z, the same check is mirrored. Example: p = (3.04, y,
                // 7), v.x = -2 gives cx = 3, and with no tile at x = 2 but one at z = 8, it taps.
                bool turn = v.x < -0.1f ? Mathf.Abs(p.x - cx) < 0.08f && !OnWay(cx - 1, p.z) && OnWay(p.x, cz + 1)
                          : v.z > 0.1f && Mathf.Abs(p.z - cz) < 0.08f && !OnWay(p.x, cz + 1) && OnWay(cx - 1, p.z);
                // A tap at the screen centre turns the ball; otherwise one frame passes.
                Run(turn ? "touch 360 640" : "frames 1");
                foreach (Transform t in GameObject.Find("Way").transform)
                    if (t.localPosition.y < -0.01f) { if (m_Falling.Add(t)) m_Left++; } else m_Falling.Remove(t);
                foreach (wallball_goods_wayaward a in Awards)
                    if (a.GetComponentInChildren<Animator>().GetCurrentAnimatorStateInfo(0).IsName("disappear")) m_Picked.Add(a);
            }
        }
        // Lets the ball run off the way at the next corner.
        void Fall()
        {
            // At most 400 frames. The start window replaces the retry window when no revive is
            // left.
            for (int i = 0; i < 400 && InstanceUI<wallball_window_retry>.Instance == null && InstanceUI<wallball_window_start>.Instance == null; i++) Run("frames 1");
            Run("idle");
        }
        string Award(Transform tile)
        {
            foreach (wallball_goods_wayaward a in Awards)
                if ((a.transform.position - tile.position - Vector3.up).magnitude < 0.01f) return a.name;
            return null;
        }

        [Fact]
        public void StartWindowShowsBestAndRanksThenTapsTurnTheBallAlongTheWayForScoreAndAwards()
        {
            string screen = Enter();
            Assert.Contains("scoreText \"您的最高分：0分\"", screen);
            Assert.Contains("provinceRankText \"全省排名：第5名\"", screen);
            Assert.Contains("cityRankText \"全市排名：第4名\"", screen);
            Assert.Contains("goldCountLabel \"25\"", screen);

            Run("click " + Start + "playButton", "frames 1");
            // The freshly built way has 21 active tiles, the first being the start tile.
            Transform[] tiles = GameObject.Find("Way").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToArray();
            Assert.Equal(21, tiles.Length);
            Assert.Equal("0分", Object.FindObjectOfType<wallball_goods_wayaward_maxscore>().maxscoreTextMesh.text);
            Assert.Equal("wallball_award_maxscore", Award(tiles[1]));
            // every smalldoor (5) tiles a coin, every bigdoor (8) tiles a shard
            foreach (int i in new[] { 5, 10, 15, 20 }) Assert.Equal("wallball_award_coin", Award(tiles[i]));
            foreach (int i in new[] { 8, 16 }) Assert.Equal("wallball_award_piece", Award(tiles[i]));
            // the way turns by chance, not only after seven tiles in a row: the steps between its turns
            Vector3[] road = tiles.Skip(1).Select(t => t.localPosition).OrderBy(v => v.z - v.x).ToArray();
            List<int> runs = new List<int> { 1 };
            for (int i = 2; i < road.Length; i++)
                if ((road[i].x == road[i - 1].x) == (road[i - 1].x == road[i - 2].x)) runs[runs.Count - 1]++; else runs.Add(1);
            // The first and last runs may be cut short by the way's ends, so only inner runs
            // count; one of them must be 2 to 6 steps long.
            Assert.True(runs.Skip(1).Take(runs.Count - 2).Any(n => n > 1 && n < 7), string.Join(",", runs));

            // Sixty frames in all with the one above, as the other tests wait before steering.
            Run("frames 59");
            Steer(600);
            // A y above 0.9 means the ball is still on the way; after a fall it is at 0.847 or
            // lower.
            Assert.True(Ball.transform.position.y > 0.9f);
            int coins = m_Picked.Count(a => a.name == "wallball_award_coin"), shards = m_Picked.Count(a => a.name == "wallball_award_piece");
            Assert.True(m_Left > 20 && coins > 0 && shards > 0, m_Left + " " + coins + " " + shards);
            // The score is one point per dropped tile plus the addscore of each picked award.
            Assert.Equal(m_Left + m_Picked.Sum(a => a.awardData.award_addscore), int.Parse(Text("mainui/wallball_window_mainui/scoreLabel")));
            // Each coin award adds 5 to the starting 25 coins.
            Assert.Equal(25 + 5 * coins, Coins);
            Assert.Equal(Coins.ToString(), Text("mainui/wallball_window_mainui/goldCountLabel"));
            // Each picked shard sets its own entry of the player's shards array to 1.
            Assert.Equal(shards, Me["shards"].AsArray().Count(s => (int)s == 1));

            Fall();
            Assert.True(Ball.transform.position.y <= 0.847f);
            Assert.Contains("retryDescText \"复活需要花费10金币\"", Screen());
            NoExceptions();
        }

        [Fact]
        public void ReviveIsPaidWithTheServersPriceAndTheLimitEndsTheRun()
        {
            Enter();
            Run("click " + Start + "playButton", "frames 60");
            Steer(150);
            Fall();
            int coins = Coins;
            // The first revive takes 10 coins from the server balance, shows it in the label and
            // adds a revive way.
            Run("click " + Retry + "retryButton", "idle");
            Assert.Equal(coins - 10, Coins);
            Assert.Equal(Coins.ToString(), Text("mainui/wallball_window_mainui/goldCountLabel"));
            Assert.Contains("wallball_goods_reviveway", Screen());
            Steer(200);
            Assert.True(Ball.transform.position.y > 0.9f);
            Fall();
            // The second revive is priced at 20.
            Assert.Contains("retryDescText \"复活需要花费20金币\"", Run("idle", "screen"));
            coins = Coins;
            Run("click " + Retry + "retryButton", "idle");
            Assert.Equal(coins - 20, Coins);
            Steer(100);
            Fall();
            // two revives (retry_max_times): the third fall ends the run
            Assert.Null(InstanceUI<wallball_window_retry>.Instance);
            Assert.Contains("wallball_window_start", Run("idle", "screen"));
            NoExceptions();
        }

        [Fact]
        public void ARevivePaidWhileTheStartTileStillFallsKeepsItOffTheWay()
        {
            Enter();
            Run("click " + Start + "playButton", "frames 60");
            while (InstanceUI<wallball_window_retry>.Instance == null) Run("frames 1");
            Run("frames 2", "click " + Retry + "retryButton", "idle");
            Steer(600);
            // After the revive, more than 16 tiles drop and the start tile object is gone instead
            // of back on the way.
            Assert.True(m_Left > 16, m_Left.ToString());
            Assert.DoesNotContain("wallball_goods_startway", Screen());
            NoExceptions();
        }

        [Fact]
        public void AnUnansweredReviveOrTooFewCoinsRefuseItAndTheRunEnds()
        {
            // Five coins, below the 10 that the first revive costs.
            Server.World["currencies"]["20001"]["3"] = 5;
            Enter();
            Run("click " + Start + "playButton", "frames 60");
            Fall();
            string screen = Run("idle", "screen");
            Assert.Contains("webInfoText \"活动详情见 wallball.cn\\n每局最多复活2次\"", screen);
            Assert.Contains("web: http://www.example.com/wallball/coins.html", Run("click " + Retry + "webButton", "idle", "screen"));
            // Leaves the revive request without a reply; the loading panel is hidden again and a
            // network error notice shows.
            Server.Unanswered.Add("/ball/Ball_resurrection");
            screen = Run("click " + Retry + "retryButton", "idle", "screen");
            Assert.Contains("LoadingPanel [hidden]", screen);
            Assert.Contains("NoticePanel\n    Text \"网络异常,请检查网络,重试!\"", screen);
            Server.Unanswered.Clear();
            Run("click mainui/NoticePanel/ok_btn");

            // With the route answering again, the server refuses for lack of coins and the balance
            // stays at 5.
            Assert.Contains("NoticePanel\n    Text \"金币数量不足!\"", Run("click " + Retry + "retryButton", "idle", "screen"));
            Assert.Equal(5, Coins);
            // Exit closes the retry window and brings back the start window.
            Run("click mainui/NoticePanel/ok_btn", "click " + Retry + "exitButton", "idle");
            Assert.Null(InstanceUI<wallball_window_retry>.Instance);
            Assert.NotNull(InstanceUI<wallball_window_start>.Instance);
            NoExceptions();
        }

        [Fact]
        public void EndUploadsTheScoreShowsTheNewBestAndRanksAndTheRankTabs()
        {
            Server.World["wallball"]["award"]["show_award_rate"] = 0;
            Enter();
            Run("click " + Start + "playButton", "frames 60");
            Steer(620);
            Fall();
            Run("click " + Retry + "exitButton", "idle");
            int score = int.Parse(Text("mainui/wallball_window_mainui/scoreLabel"));
            // 620 steered frames give a score between 80 and 120, and it is uploaded to the
            // player's record.
            Assert.True(score > 80 && score < 120, score.ToString());
            Assert.Equal(score, (int)Me["score"]);
            string screen = Screen();
            Assert.Contains("scoreText \"您的最高分：" + score + "分\"", screen);
            // The new best ranks second both in the province and in the city.
            Assert.Contains("provinceRankText \"全省排名：第2名\"", screen);
            Assert.Contains("cityRankText \"全市排名：第2名\"", screen);
            Assert.Contains("awardText \"您获得了" + Me["shards"].AsArray().Count(s => (int)s == 1) + "种碎片,碎片类型为：灯笼、新、", screen);

            screen = Run("click " + Start + "rankButton", "idle", "screen");
            Assert.Contains("  00\n          rankIndex \"1\"\n          rankUsr \"138****1111\"\n          rankScore \"120\"", screen);
            // The player's own row shows a starred customer id rather than a phone number.
            Assert.Contains("  01\n          rankIndex \"2\"\n          rankUsr \"200**\"\n          rankScore \"" + score + "\"", screen);
            // The city tab opens first, with four rows and its button tinted (1, 0.8, 0.2); the
            // province tab lists five and turns the city button white.
            Assert.Equal(4, GameObject.Find("ScrollView/Content").transform.childCount);
            Image city = GameObject.Find("cityRankBtn").GetComponent<Image>();
            Assert.Equal(new Color(1, 0.8f, 0.2f), city.color);

            screen = Run("click mainui/wallball_window_rank/provinceRankBtn", "idle", "screen");
            Assert.Contains("rankUsr \"139****2222\"", screen);
            Assert.Equal(5, GameObject.Find("ScrollView/Content").transform.childCount);
            Assert.Equal(Color.white, city.color);
            Run("click mainui/wallball_window_rank/closeBtn", "frames 1");
            Assert.Null(InstanceUI<wallball_window_rank>.Instance);
            NoExceptions();
        }

        [Fact]
        public void PauseStopsTheBallUntilOkAndExitBringsTheLobbyBack()
        {
            Enter();
            Run("click " + Start + "playButton", "frames 60");
            Steer(30);
            Assert.Contains("Text \"继续游戏?\"", Run("click mainui/wallball_window_mainui/pauseButton", "screen"));
            Vector3 at = Ball.transform.position;
            Run("frames 50");
            // While the pause notice is up, the ball keeps its exact position for 50 frames.
            Assert.Equal(at, Ball.transform.position);
            Run("click mainui/NoticePanel/ok_btn", "frames 5");
            Assert.Equal(1f, Time.timeScale);
            // After OK, Time.timeScale is 1 and the ball has moved on in -x or +z.
            Assert.True(Ball.transform.position.x < at.x || Ball.transform.position.z > at.z);

            // Exit returns the main logic to Lobby with the map, and the ball, the game root and
            // the main UI are gone.
            Run("click mainui/wallball_window_mainui/exitButton", "idle");
            Assert.Equal("Lobby", SingletonBehaviour<LogicManager>.Instance.mMainLogic.currentStateName);
            Assert.NotNull(GameObject.Find("map"));
            Assert.Null(GameObject.Find("/wallball"));
            Assert.Null(Object.FindObjectOfType<wallball_goods_ball>());
            Assert.Null(InstanceUI<wallball_window_mainui>.Instance);
            NoExceptions();
        }

        [Fact]
        public void AlbumShowsTheOwnedShardsAndNineUnlockTheServersPrize()
        {
            // The player owns shards 1 and 3 of the nine.
            Me["shards"] = new JsonArray(1, 0, 1, 0, 0, 0, 0, 0, 0);
            // Sets the album window's private static first-open flag by reflection, so the window
            // opens as on its first use and shows the intro notice checked below.
            typeof(Wallball_window_summon_Manager).GetField("isFrist_open", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, true);
            Enter();
            string screen = Run("click " + Start + "summitButton", "idle", "screen");
            Assert.Contains("Text \"集齐九张碎片即可抽取丰厚奖品！\\n重复获得不会叠加哦！\"", screen);
            // One piece image is shown per owned shard.
            Assert.Equal(2, Enumerable.Range(1, 9).Count(i => screen.Contains("<wallball_piece_" + i + ">")));
            Assert.Contains("<wallball_piece_3>", screen);
            // With fewer than nine shards, the grid cannot be clicked and Run throws
            // InvalidOperationException.
            Assert.Throws<System.InvalidOperationException>(() => Run("click mainui/wallball_window_summon/summon_panel/grid"));

            Me["shards"] = new JsonArray(1, 1, 1, 1, 1, 1, 1, 1, 1);
            Run("click mainui/NoticePanel/ok_btn", "click mainui/wallball_window_summon/exit_btn", "idle", "click " + Start + "summitButton", "idle");
            // Once all nine are owned, reopening the album shows no notice.
            Assert.Equal("NoticePanel [hidden]", Screen().Split('\n').Select(l => l.Trim()).First(l => l.StartsWith("NoticePanel")));
            // The lottery request goes unanswered, so the draw fails with a notice.
            Server.Unanswered.Add("/ball/Ball_lottery");
            screen = Run("click mainui/wallball_window_summon/summon_panel/grid", "idle", "screen");
            Assert.Contains("LoadingPanel [hidden]", screen);
            Assert.Contains("NoticePanel\n    Text \"抽奖失败\"", screen);
            Server.Unanswered.Clear();
            Run("click mainui/NoticePanel/ok_btn", "click mainui/wallball_window_summon/exit_btn", "idle", "click " + Start + "summitButton", "idle");
            // Answered, the draw shows the server's prize, clears all nine shards and records the
            // prize on the player.
            screen = Run("click mainui/wallball_window_summon/summon_panel/grid", "idle", "screen");
            Assert.Contains("Text \"恭喜您抽中\\n\\n10元话费券\"", screen);
            Assert.Equal(0, Me["shards"].AsArray().Count(s => (int)s == 1));
            Assert.Equal("10元话费券", (string)Me["prizes"][0]);
            NoExceptions();
        }

        [Fact]
        public void ShardScanShowsItsWindowAndTheFoundTreeAwardsAShard()
        {
            Enter();
            // Opening the scan from the album hides the main UI and creates the scan target
            // object.
            Run("click " + Start + "summitButton", "idle", "click mainui/wallball_window_summon/scan_btn", "idle");
            string screen = Screen();
            Assert.Contains("wallball_piecesscan\n    scanImage <wallball_scan_frame>\n    lock \"请对准碎片图片扫描\"", screen);
            Assert.Contains("wallball_window_mainui [hidden]", screen);
            Assert.Contains("wallball_piecesscantarget", screen);

            InstanceUI<wallball_piecesscan>.Instance.ScanSuccess(); // what the AR target does when it is found
            // A tap after the scan succeeds opens the award window for shard 1, which is set to 1
            // on the server.
            Run("frames 1", "touch 360 640", "idle");
            screen = Screen();
            Assert.Contains("titleText \"获得碎片：灯笼\"", screen);
            Assert.Contains("pieceImage <wallball_piece_1>", screen);
            Assert.Equal(1, (int)Me["shards"][0]);
            Assert.Contains("web: http://www.example.com/wallball/pieces.html", Run("click mainui/wallball_pieces_award/detailButton", "idle", "screen"));

            // Leaving the award and scan windows brings back the main UI, and the album manager
            // still exists.
            Run("click mainui/wallball_pieces_award/exitButton", "frames 2", "click mainui/wallball_piecesscan/backBtn", "idle");
            Assert.Contains("wallball_window_mainui\n", Screen());
            Assert.NotNull(InstanceUI<Wallball_window_summon_Manager>.Instance);
            NoExceptions();
        }

        [Fact]
        public void PlayBeforeTheAwardListArrivesBuildsTheWayWithoutAwards()
        {
            // The award list never arrives, yet play still builds the 21-tile way, with no awards
            // on it.
            Server.Unanswered.Add("/ball/Ball_award");
            Enter();
            Run("click " + Start + "playButton", "frames 100");
            Assert.Equal(21, GameObject.Find("Way").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
            Assert.Empty(Awards);
            NoExceptions();
        }
    }
}
