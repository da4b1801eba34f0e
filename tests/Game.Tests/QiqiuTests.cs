/*
 * Drives the balloon game through the test harness. Each test enters the scene with the world's
 * first qiqiu map role, tilts the simulated gyro upright, clicks through the intro panel and then
 * advances time with Run commands. It then checks the HUD texts, the balloons under BalloonParent,
 * the static QiqiuUtils counters and the server's JSON world. The helpers find a tappable balloon
 * by projecting its collider to the screen and casting a ray back from that point, so a simulated
 * tap hits that balloon and not one in front of it. Tests that edit Server.World or
 * QiqiuUtils.qiqiuConfig do it before the step that must read the new value.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class QiqiuTests : GameTest
    {
        /// <summary>
        /// Looked up on each access, so child counts reflect balloons spawned or removed since the
        /// previous read.
        /// </summary>
        static Transform Balloons { get { return GameObject.Find("BalloonParent").transform; } }
        /// <summary>
        /// Commands.Find throws ArgumentException for a path that no longer exists, which the last
        /// test relies on to prove the game objects are gone.
        /// </summary>
        static string Text(string path) { return Commands.Find(path).GetComponent<Text>().text; }
        /// <summary>
        /// Joins the score and time labels with one space, e.g. "计分：0 计时：30" when a 30-second round
        /// begins; StartsWith checks on it therefore compare only the score part.
        /// </summary>
        static string Hud { get { return Text("qiqiuui/StartGamePanel/ScoreBg/ScoreText") + " " + Text("qiqiuui/StartGamePanel/ScoreBg/TimeText"); } }
        /// <summary>
        /// First prize of Mould1 in the server world; tests change its minScore, stock or prizeId
        /// before a round ends to choose which end-screen path runs.
        /// </summary>
        JsonNode Prize11 { get { return Server.World["qiqiu"]["prizes"]["Mould1"][0]; } }

        // Enters the game as the map does with the world's qiqiu role, holds the phone up and starts a round.
        void EnterAndStart()
        {
            Run("idle");
            // Round-trips the world JSON into the game's role type, which is the same kind of
            // value the map passes to EnterScene.
            MapRole_qiqiu role = JsonUtility.FromJson<MapRole_qiqiu>(Server.World["mapRoles"]["qiqiu"][0].ToJsonString());
            SingletonBehaviour<GloSceneManager>.Instance.EnterScene(role, SceneType.Game);
            // The 3-second wait covers the 3-2-1 countdown that the first test checks step by
            // step.
            Run("idle", "gyro 90 0 0", "click qiqiuui/GameIntroPanel/Intro/StartButton", "wait 3");
        }

        // A balloon not yet popped whose collider is the first that a tap at its screen point hits, and that point.
        static GameObject InView(out Vector2 point, bool bubble = false)
        {
            foreach (Transform b in Balloons)
            {
                Collider c = b.GetComponentInChildren<Collider>();
                // Screen point of the collider's centre. The bounds below keep it 30 px inside the
                // 720 by 1280 screen the tests assume.
                point = Camera.main.WorldToScreenPoint(c.bounds.center);
                RaycastHit hit;
                // The bubble flag selects balloons with or without a balloon_bubble child. The ray
                // back from the point must hit this same collider first, so a balloon hidden
                // behind a nearer one is skipped even when its centre is on screen.
                if ((b.Find("balloon_bubble") != null) == bubble && point.x > 30 && point.x < 690 && point.y > 30 && point.y < 1250
                    && Physics.Raycast(Camera.main.ScreenPointToRay(point), out hit) && hit.collider == c) return b.gameObject;
            }
            // An out parameter must be assigned even when no balloon qualifies; null tells
            // WaitInView to keep waiting.
            point = Vector2.zero;
            return null;
        }
        GameObject WaitInView(out Vector2 point)
        {
            GameObject b;
            while ((b = InView(out point)) == null) Run("frames 5");
            return b;
        }
        /// <summary>
        /// Expected gain for a tap, chosen by the model child: balloon_yellow 50, balloon_special
        /// 100, anything else 20.
        /// </summary>
        static int Points(GameObject b) { return b.transform.Find("balloon_yellow") ? 50 : b.transform.Find("balloon_special") ? 100 : 20; }

        [Fact]
        public void RoundCountsDownAndTappedBalloonsScoreWhileTheSkyScoresNothing()
        {
            Run("idle");
            SingletonBehaviour<GloSceneManager>.Instance.EnterScene(JsonUtility.FromJson<MapRole_qiqiu>(Server.World["mapRoles"]["qiqiu"][0].ToJsonString()), SceneType.Game);
            Assert.Contains("StartButton [button]", Run("idle", "screen"));
            // Clicking start shows the countdown text "3", then "2" and "1" at one-second steps.
            Assert.Contains("Text \"3\"", Run("gyro 90 0 0", "click qiqiuui/GameIntroPanel/Intro/StartButton", "screen"));
            Assert.Contains("Text \"2\"", Run("wait 1", "screen"));
            Assert.Contains("Text \"1\"", Run("wait 1", "screen"));
            // 1.1 s rather than 1 s lets the last countdown step finish, so the HUD reads the full
            // 30 s and the first five balloons exist.
            Run("wait 1.1");
            Assert.Equal("计分：0 计时：30", Hud);
            Assert.Equal(5, Balloons.childCount);

            Vector2 p;
            GameObject b = WaitInView(out p);
            float y = b.transform.position.y;
            Touch(p);
            // A popped balloon moves upward, so its y after the tap is above the value read before
            // it.
            Assert.True(b.transform.position.y > y);
            int points = Points(b);
            Assert.StartsWith("计分：" + points + " ", Hud);
            Assert.Contains("Text \"+" + points + "\"", Run("screen"));
            // Takes the first of four edge points whose ray hits no collider, so that tap lands on
            // empty sky; First throws if all four hit something.
            Vector2 sky = new[] { new Vector2(360, 1250), new Vector2(30, 640), new Vector2(690, 640), new Vector2(360, 30) }.First(q => { RaycastHit h; return !Physics.Raycast(Camera.main.ScreenPointToRay(q), out h); });
            Touch(sky);
            // QiqiuUtils.sorce is the static score behind the HUD; a miss must leave it at the
            // balloon's points.
            Assert.Equal(points, QiqiuUtils.sorce);
            Assert.StartsWith("计分：" + points + " ", Hud);
            NoExceptions();
        }

        [Fact]
        public void ARoundOfAnotherConfiguredLengthBringsItsBalloonsEachSecond()
        {
            Run("idle");
            SingletonBehaviour<GloSceneManager>.Instance.EnterScene(JsonUtility.FromJson<MapRole_qiqiu>(Server.World["mapRoles"]["qiqiu"][0].ToJsonString()), SceneType.Game);
            Run("idle");
            // Set after entering but before Start, so the round starts at 40 instead of the 30
            // seen in the other tests.
            QiqiuUtils.qiqiuConfig.timeCount = 40;
            Run("gyro 90 0 0", "click qiqiuui/GameIntroPanel/Intro/StartButton", "wait 3.1");
            Assert.Equal("计分：0 计时：40", Hud);
            Assert.Equal(5, Balloons.childCount);
            Run("wait 1");
            // Five balloons at the start and five more one second later.
            Assert.Equal(10, Balloons.childCount);
            NoExceptions();
        }

        [Fact]
        public void EachBubbleAddsTimeAndBalloonsKeepComingAfterTheSecond()
        {
            EnterAndStart();
            // Raising the per-second count to 10 makes the last check expect at least 20 new
            // balloon numbers within three seconds.
            QiqiuUtils.qiqiuConfig.oneSecondsCount = 10;
            for (int n = 1; n <= 2; n++)
            {
                Vector2 p;
                GameObject bubble;
                while ((bubble = Balloons.Cast<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.transform.Find("balloon_bubble") && g.transform.Find("balloon_bubble").gameObject.activeSelf && g.transform.position.y > -10)) == null) Run("frames 5");
                Vector3 d = bubble.transform.position - Camera.main.transform.position, s = Camera.main.WorldToScreenPoint(bubble.transform.position);
                // When the bubble is behind the camera (negative z) or outside the screen, its
                // tips arrow, named after the balloon, must sit at the screen edge: at least 329
                // across or 609 up from the centre.
                if (s.z < 0 || s.x < 0 || s.x > 720 || s.y < 0 || s.y > 1280)
                {
                    RectTransform tip = Commands.Find("qiqiuui/" + bubble.name + "tips").GetComponent<RectTransform>();
                    Assert.True(Mathf.Abs(tip.anchoredPosition.x) >= 329 || Mathf.Abs(tip.anchoredPosition.y) >= 609, "arrow at " + tip.anchoredPosition);
                }
                // Yaws the phone toward the bubble's heading in the x-z plane, turned about the
                // forward axis on top of the upright 90° tilt. Example: an offset straight along
                // +x gives Atan2 = 90°, so the rotation is -90°.
                Quaternion a = Quaternion.AngleAxis(-Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, Vector3.forward) * Quaternion.Euler(90, 0, 0);
                // The invariant culture keeps a dot as the decimal mark in the command whatever
                // the machine's culture; 20 frames let the camera follow the gyro.
                Run(string.Format(System.Globalization.CultureInfo.InvariantCulture, "gyro {0} {1} {2}", a.eulerAngles.x, a.eulerAngles.y, a.eulerAngles.z), "frames 20");
                Assert.Same(bubble, InView(out p, true));
                int time = QiqiuUtils.timeCount;
                Touch(p);
                // The bubble adds 10 s, but the clock may tick during the tap, so +9 is also
                // accepted.
                Assert.InRange(QiqiuUtils.timeCount, time + 9, time + 10);
                Assert.Contains("Text \"时间: +10\"", Run("screen"));
            }
            // Reads the number that follows the first seven characters of each balloon's name; the
            // highest one shows how far spawning has got.
            int spawned = Balloons.Cast<Transform>().Max(t => int.Parse(t.name.Substring(7)));
            Run("wait 3");
            Assert.True(Balloons.Cast<Transform>().Max(t => int.Parse(t.name.Substring(7))) >= spawned + 20);
            NoExceptions();
        }

        [Fact]
        public void IceSkillSlowsBalloonsAndClockThenCoolsDown()
        {
            EnterAndStart();
            // One second into the round, using the ice skill adds an IceSkill object to the screen
            // and disables its button.
            Run("wait 1", "click qiqiuui/StartGamePanel/IceSkillButton");
            string screen = Run("screen").Replace("\r", "");
            Assert.Contains("    IceSkill\n", screen);
            Assert.Contains("IceSkillButton [button, disabled]", screen);
            Transform b = Balloons.GetChild(Balloons.childCount - 1);
            float y = b.position.y;
            int time = QiqiuUtils.timeCount;
            Run("wait 1");
            // Under ice the balloon rises 1.5 to 2.5 units in a second, against 9.5 to 10.5 once
            // the effect is over.
            Assert.InRange(b.position.y - y, 1.5f, 2.5f);
            Run("wait 3.5");
            // 4.5 s after the click the clock has lost at most one second, so the ice also slows
            // the countdown.
            Assert.InRange(QiqiuUtils.timeCount, time - 1, time);
            Run("wait 1");
            // By 5.5 s the effect object is gone.
            Assert.DoesNotContain("    IceSkill\n", Run("screen").Replace("\r", ""));
            y = b.position.y;
            Run("wait 1");
            Assert.InRange(b.position.y - y, 9.5f, 10.5f);
            // Cooldown: the button is still disabled 14.5 s after the click and enabled again by
            // 16.5 s.
            Assert.Contains("IceSkillButton [button, disabled]", Run("wait 8", "screen"));
            Assert.Contains("IceSkillButton [button]", Run("wait 2", "screen"));
        }

        [Fact]
        public void EndShowsThePrizeModelTheScoreAndTheRankWithMaskedIds()
        {
            // A threshold of 20 means that one tapped balloon, worth at least 20, wins the prize.
            Prize11["minScore"] = 20;
            EnterAndStart();
            Vector2 p;
            WaitInView(out p);
            Touch(p);
            int score = QiqiuUtils.sorce;
            // 27 s after the start, the loop waits until every balloon has been cleared, which the
            // end screen follows.
            Run("wait 27");
            while (Balloons.childCount > 0) Run("frames 10");
            string screen = Run("frames 5", "screen");
            // The prize model is placed at (1000, 0, -20) with its Bg panel; the stock reads 4 and
            // a claim is stored under the player's customer id.
            Assert.Contains("qiqiu_award_huafei (1000, 0, -20)", screen);
            Assert.Contains("    Bg\n", screen.Replace("\r", ""));
            Assert.Equal(4, (int)Prize11["stock"]);
            Assert.Equal("20001", (string)Server.World["qiqiu"]["claimed"][0]["customerId"]);

            // Three seconds later the model is gone and the end panel shows the round's score.
            screen = Run("wait 3", "idle", "screen");
            Assert.DoesNotContain("qiqiu_award_huafei", screen);
            Assert.Equal(score.ToString(), Text("qiqiuui/EndGamePanel/End/ScoreText"));

            screen = Run("click qiqiuui/EndGamePanel/End/RankButton", "idle", "screen");
            string rows = "qiqiuui/EndGamePanel/Rank/ScrollView/Content/";
            // Rank rows are children named 00, 01 and so on; phone numbers show with the middle
            // digits starred, and the player's own row is the fourth.
            Assert.Equal(new[] { "1", "138****1111", "900" }, new[] { Text(rows + "00/RankText"), Text(rows + "00/PhoneText"), Text(rows + "00/ScoreText") });
            Assert.Equal(new[] { "4", "139****5678", score.ToString() }, new[] { Text(rows + "03/RankText"), Text(rows + "03/PhoneText"), Text(rows + "03/ScoreText") });
            Assert.Contains("PhoneText \"186****3333\"", screen);
            Assert.Equal("您最高得分：" + score + "\n当前排名：4", Text("qiqiuui/EndGamePanel/Rank/ScoreText"));
            Assert.Contains("RankButton [button]", Run("click qiqiuui/EndGamePanel/Rank/QuitButton", "screen"));
            NoExceptions();
        }

        [Fact]
        public void NoPrizeBelowTheScoreOrOutOfStockAndALowerScoreKeepsTheBest()
        {
            // Seeds a stored best of 500 for the player, so a round that scores 0 must leave it in
            // place.
            Server.World["qiqiu"]["scores"]["Mould1"].AsArray().Add(new JsonObject { ["customerId"] = "20001", ["score"] = 500 });
            EnterAndStart();
            // 40 s with no taps outlasts the round, so it ends with score 0, below the prize
            // threshold.
            Run("wait 40", "idle");
            Assert.DoesNotContain("qiqiu_award", Run("screen"));
            Assert.Empty(Server.World["qiqiu"]["claimed"].AsArray());
            Assert.Equal("0", Text("qiqiuui/EndGamePanel/End/ScoreText"));
            Run("click qiqiuui/EndGamePanel/End/RankButton", "idle");
            Assert.Equal("您最高得分：500\n当前排名：2", Text("qiqiuui/EndGamePanel/Rank/ScoreText"));

            Prize11["minScore"] = 0;
            Prize11["stock"] = 0;
            // Second round: the threshold is 0 but the stock is 0, so no prize is given either; 44
            // s covers the countdown and the round.
            Run("click qiqiuui/EndGamePanel/Rank/QuitButton", "click qiqiuui/EndGamePanel/End/TryAgainButton", "wait 44", "idle");
            Assert.DoesNotContain("qiqiu_award", Run("screen"));
            Assert.Empty(Server.World["qiqiu"]["claimed"].AsArray());
            NoExceptions();
        }

        [Fact]
        public void APrizeMissingFromTheGamesTableStillShowsTheScore()
        {
            // Points the prize at an id that the game's prize table lacks, while a threshold of 0
            // would otherwise award it.
            Prize11["prizeId"] = 13;
            Prize11["minScore"] = 0;
            EnterAndStart();
            string screen = Run("wait 40", "idle", "screen").Replace("\r", "");
            Assert.DoesNotContain("    Bg\n", screen);
            Assert.Contains("    End\n      ScoreText \"0\"\n      TryAgainButton [button]", screen);
            // The round's score of 0 is still stored for the player even though no prize panel was
            // shown.
            Assert.Equal(0, (int)Server.World["qiqiu"]["scores"]["Mould1"].AsArray().Single(r => (string)r["customerId"] == "20001")["score"]);
            NoExceptions();
        }

        [Fact]
        public void TryAgainStartsANewRoundAndQuitGoesBackToTheMap()
        {
            EnterAndStart();
            Vector2 p;
            WaitInView(out p);
            Touch(p);
            // After a full round, TryAgain hides the end panel and starts a fresh countdown.
            Run("wait 40", "idle", "click qiqiuui/EndGamePanel/End/TryAgainButton");
            Assert.DoesNotContain("TryAgainButton", Run("screen"));
            Run("wait 3.1");
            Assert.Equal("计分：0 计时：30", Hud);
            Assert.Equal(5, Balloons.childCount);

            // CloseButton returns the main logic to Lobby and restores the map; the game objects,
            // including the AR startup clone, can no longer be found.
            Run("click qiqiuui/StartGamePanel/CloseButton", "idle");
            Assert.Equal("Lobby", SingletonBehaviour<LogicManager>.Instance.mMainLogic.currentStateName);
            Assert.NotNull(Commands.Find("map"));
            foreach (string gone in new[] { "qiqiu", "qiqiuui", "BalloonParent", "EasyAR_Startup(Clone)" })
                Assert.Throws<System.ArgumentException>(() => Commands.Find(gone));
            NoExceptions();
        }
    }
}
