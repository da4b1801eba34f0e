/*
 * Plays the Jump mini-game inside the booted program. Enter reaches it through the scene manager,
 * Hop turns the wanted landing offset into a press length, and the tests read the UI texts and the
 * Jump_GameManager singleton to check scoring, floors, prizes, revives, the game-over count-up and
 * the ranks. The server's jump object holds the players, coins, stock and revive members; a test
 * edits it before entering and reads it afterwards to see what the game sent. Posted collects the
 * /jump/ request paths logged while some commands run, so a test can count them or rule one out.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class JumpTests : GameTest
    {
        /// <summary>
        /// Root of the game's canvas; every UI path in these tests is relative to it.
        /// </summary>
        const string Ui = "jump/Canvas/";
        /// <summary>
        /// Read on every access because the manager exists only while the game is loaded; the last
        /// test checks that it is gone after exit.
        /// </summary>
        static Jump_GameManager Game { get { return Jump_GameManager.Instance; } }
        /// <summary>
        /// Live views into the server's world. Me is the first player, whose score the game
        /// uploads, and rank rows for user 20001 come from it.
        /// </summary>
        JsonObject Jump { get { return Server.World["jump"].AsObject(); } }
        JsonNode Me { get { return Jump["players"][0]; } }

        // Each "idle" runs twice: under load a reply can be handed to the game just after the first one ends.

        // Enters the game as the map does, and starts a round.
        void Enter(bool start = true)
        {
            Run("idle", "idle");
            SingletonBehaviour<GloSceneManager>.Instance.EnterScene(new MapRoleBaseInfo { enter_scene_name = "Jump", enter_scene_mould_id = "Mould1" }, SceneType.Game);
            Run("idle", "idle");
            // Without start the test stays on the home panel with its ranks and the AR toggle.
            if (start) Run("click " + Ui + "HomePanel/startBtn", "idle", "idle");
        }

        // Holds long enough to land `past` beyond the centre of the next floor (4 units a second of charge).
        void Hop(float past)
        {
            // The next floor lies along x or along z depending on Game.isLeft, so only that axis's
            // distance counts. Example: a floor 3 units ahead with past 0 gives a hold of 0.75 s
            // at the screen centre 360,640, and wait 3 lets the jump and the landing finish.
            Vector3 p = Object.FindObjectOfType<Jump_PlayerContorller>().transform.position;
            float d = Game.isLeft ? Game.nextFloor.x - p.x : Game.nextFloor.z - p.z;
            Run(string.Format(CultureInfo.InvariantCulture, "hold 360 640 {0}", (d + past) / 4f), "wait 3", "idle", "idle");
        }

        // The jump paths that the server answered while the commands ran.
        List<string> Posted(params string[] commands)
        {
            List<string> lines = new List<string>();
            // The handler may be called off the test thread, so adds are locked; only /jump/ paths
            // are kept.
            System.Action<string> log = line => { lock (lines) if (line.Contains("/jump/")) lines.Add(line); };
            Server.Logged += log;
            // The finally detaches the handler even if a command throws, so it does not collect
            // requests from later runs.
            try { Run(commands); }
            finally { Server.Logged -= log; }
            return lines;
        }

        // Jumps far past every floor.
        void Die() { Hop(20f); }

        /// <summary>
        /// global:: is needed because the Player property inherited from GameTest hides the Player
        /// namespace.
        /// </summary>
        static string Text(string path) { return global::Player.Commands.Find(Ui + path).GetComponent<Text>().text; }

        [Fact]
        public void HomeShowsTheRanksAndTheArToggleSwitchesTheScene()
        {
            // Removing the score of every player in 成都 leaves the city list with no ranked row,
            // which the city view reports through rankErr.
            foreach (JsonNode p in Jump["players"].AsArray()) if ((string)p["city"] == "成都") p.AsObject().Remove("score");
            Enter(false);
            string home = Run("screen");
            // screen shows a toggle's sprite in angle brackets and its state in square brackets.
            Assert.Contains("ARTog <ar_on> [on]", home);
            Assert.Contains("  ARScene (", home);
            string province = Run("click " + Ui + "HomePanel/ranklistBtn", "screen");
            // The province list's top row shows the masked phone with a score of 30, and a player
            // without a score is listed with the not-ranked text instead of a number.
            Assert.Contains("Glod <glod>\n          rankNum\n          rankPhone \"139 xxxx 5432\"\n          rankScore \"30\"", province);
            Assert.Contains("rankPhone \"暂未计入排行榜\"", province);
            string city = Run("click " + Ui + "RankPanel/isSheng", "screen");
            Assert.Contains("rankErr \"暂未排行信息\"", city);
            Assert.DoesNotContain("rank_info(Clone)", city);
            // exitBtn closes the rank panel before the toggle is switched, so neither ARScene nor
            // RankPanel is left on the screen afterwards.
            string ar = Run("click " + Ui + "RankPanel/exitBtn", "click " + Ui + "HomePanel/ARTog", "screen");
            Assert.Contains("ARTog <ar_off> [off]", ar);
            Assert.Contains("  NormalScene (", ar);
            Assert.DoesNotContain("ARScene", ar);
            Assert.DoesNotContain("RankPanel", ar);
            NoExceptions();
        }

        [Fact]
        public void ALandingScoresMakesTheNextFloorAndTakesItsPrizeAndAMissDies()
        {
            // One prize kind with 5 in stock; a single landing is expected to take exactly one of
            // them.
            Jump["stock"] = JsonNode.Parse("[{\"prizeID\": 7, \"count\": 5}]");
            Enter();
            // The next floor is placed as the round starts, so it is not the zero vector.
            Vector3 next = Game.nextFloor;
            Assert.NotEqual(Vector3.zero, next);
            // Landing on the centre scores 1, makes the old next floor the current one and places
            // a new next floor.
            Hop(0f);
            Assert.Equal("1", Text("GamePanel/score"));
            Assert.Equal(next, Game.nowFloor);
            Assert.NotEqual(next, Game.nextFloor);
            Jump_jsondata_Awardinfo won = Assert.Single(Game.awardComponent.UserAwardInfo);
            Assert.Equal(7, won.prizeID);
            Assert.Equal(1, won.count);
            // The won prize also shows as one active award object in the game pool.
            Assert.Single(SingletonTemplate<Jump_GamePool>.Instance.GetActiveObjectAll("award"));

            // Landing 2.6 units past the centre misses the floor: the revive hint opens, the score
            // stays 1 and the player object is removed.
            Hop(2.6f);
            Assert.Equal("复 活", Text("HintPanel/titleText"));
            Assert.Equal("1", Text("GamePanel/score"));
            Assert.Null(Object.FindObjectOfType<Jump_PlayerContorller>());
            NoExceptions();
        }

        [Fact]
        public void AShortJumpFallsBetweenTheFloors()
        {
            Enter();
            // Landing 1.3 units short of the centre falls into the gap, so the hint opens and
            // nothing is scored.
            Hop(-1.3f);
            Assert.True(global::Player.Commands.Find(Ui + "HintPanel").activeSelf);
            Assert.Equal(0, Game.Score);
        }

        [Fact]
        public void ReviveIsFreeForAMemberThenCostsCoinsAndKeepsTheScore()
        {
            // User 20001 is in the world's revive members, so the first revive is free and the
            // balance stays 25; the second costs 20, taking it to 5. wait 2 lets the player
            // respawn, and the kept score of 1 becomes 2 on the next landing.
            Enter();
            Hop(0f);
            Die();
            Assert.Equal("您为优享会员，本次复活免费，是否复活？", Text("HintPanel/infotext"));
            Run("click " + Ui + "HintPanel/nextBtn", "idle", "idle", "wait 2");
            Assert.Equal(25, (int)Jump["coins"]["20001"]);
            Assert.Equal("1", Text("GamePanel/score"));
            Assert.NotNull(Object.FindObjectOfType<Jump_PlayerContorller>());
            Die();
            Assert.Equal("本次复活需要花费<b>20</b>金币，是否复活?", Text("HintPanel/infotext"));
            Run("click " + Ui + "HintPanel/nextBtn", "idle", "idle", "wait 2");
            Assert.Equal(5, (int)Jump["coins"]["20001"]);
            Hop(0f);
            Assert.Equal("2", Text("GamePanel/score"));
            NoExceptions();
        }

        [Fact]
        public void NoOrARefusedReviveEndsTheRound()
        {
            // No members and only 5 coins leave the 20-coin revive out of reach, so it fails with
            // the not-enough-coins text and no coins are taken.
            Jump["revive"]["members"] = new JsonArray();
            Jump["coins"]["20001"] = 5;
            Enter();
            Die();
            Run("click " + Ui + "HintPanel/nextBtn", "idle", "idle");
            Assert.Equal("复活失败", Text("HintPanel/titleText"));
            Assert.Equal("金币不足", Text("HintPanel/infotext"));
            Assert.Equal(5, (int)Jump["coins"]["20001"]);
            // nextBtn2 on the failed-revive hint ends the round on the over panel.
            Run("click " + Ui + "HintPanel/nextBtn2", "idle", "idle");
            Assert.True(global::Player.Commands.Find(Ui + "OverPanel").activeSelf);

            // A second round covers the other way out: declining the revive with backBtn also
            // reaches the over panel.
            Run("click " + Ui + "OverPanel/startBtn", "idle", "idle");
            Die();
            Run("click " + Ui + "HintPanel/backBtn", "wait 1");
            Assert.True(global::Player.Commands.Find(Ui + "OverPanel").activeSelf);
        }

        [Fact]
        public void OverCountsTheScoreUpShowsThePrizesAndUploadsANewBest()
        {
            // A single prize is in stock and the first landing takes it, so the world's count ends
            // at 0.
            Jump["stock"] = JsonNode.Parse("[{\"prizeID\": 3, \"count\": 1}]");
            Enter();
            Hop(0f);
            Hop(0f);
            Die();
            Run("click " + Ui + "HintPanel/backBtn");
            List<string> shown = new List<string>();
            // Samples the over panel's score once per frame for 100 frames while it is shown;
            // Distinct must give 0, 1, 2 in order, the count-up to the final 2.
            for (int i = 0; i < 100; i++, Run("frames 1")) if (global::Player.Commands.Find(Ui + "OverPanel").activeSelf) shown.Add(Text("OverPanel/scoreText"));
            Run("idle", "idle");
            Assert.Equal(new[] { "0", "1", "2" }, shown.Distinct());
            // A new best of 2 is uploaded into Me's score on the server.
            Assert.Equal("刷新纪录！", Text("OverPanel/scoreHistorText"));
            Assert.Equal(2, (int)Me["score"]);
            Assert.Equal(0, (int)Jump["stock"][0]["count"]);
            // The won prize is listed with the coin icon and its name and count joined by a
            // newline.
            Assert.Contains("awardBackGround\n        award_icon(Clone)\n          icon <jinbi>\n          info \"金币\\n1\"", Run("screen"));

            // A second round with no landing does not beat 2, so the history text shows 2 and no
            // award icons are listed.
            Run("click " + Ui + "OverPanel/startBtn", "idle", "idle");
            Die();
            Run("click " + Ui + "HintPanel/backBtn", "wait 1", "idle", "idle");
            Assert.Equal("历史记录: 2", Text("OverPanel/scoreHistorText"));
            Assert.DoesNotContain("award_icon", Run("screen"));
            NoExceptions();
        }

        [Fact]
        public void TheBestScoreComesFromTheServerSoALowerRoundIsNoRecord()
        {
            // With a stored best of 30 a round of 1 is no record: no Jump_fraction_Updated request
            // is sent and the server keeps 30.
            Me["score"] = 30;
            Enter();
            Hop(0f);
            Die();
            List<string> posted = Posted("click " + Ui + "HintPanel/backBtn", "wait 1", "idle", "idle");
            Assert.Equal("历史记录: 30", Text("OverPanel/scoreHistorText"));
            Assert.DoesNotContain(posted, l => l.Contains("Jump_fraction_Updated"));
            Assert.Equal(30, (int)Me["score"]);
        }

        [Fact]
        public void RankAfterARecordIsFetchedOnceWithProvinceCityAndTheOwnRow()
        {
            Enter();
            Hop(0f);
            Die();
            Run("click " + Ui + "HintPanel/backBtn", "wait 1", "idle", "idle");
            // Opening the ranks after a new record makes four /jump/ requests; opening them again
            // at the end makes none, as the fetched lists are kept.
            Assert.Equal(4, Posted("click " + Ui + "OverPanel/ranklistBtn", "idle", "idle").Count);
            string province = Run("screen");
            // With a score of 1 the user is 4th in the province and 3rd in the city, and the
            // userInfo row repeats the own place.
            Assert.Contains("rankNum \"4\"\n          rankPhone \"20001\"\n          rankScore \"1\"", province);
            Assert.Contains("rankPhone \"139 xxxx 5432\"", province);
            Assert.Contains("userInfo\n        Glod\n        rankNum \"4\"\n        rankPhone \"20001\"", province);
            string city = Run("click " + Ui + "RankPanel/isSheng", "screen");
            Assert.DoesNotContain("139 xxxx 5432", city);
            Assert.Contains("userInfo\n        Glod\n        rankNum \"3\"", city);
            // Split gives one more piece than there are matches, so 4 pieces means three rank rows
            // in the city list.
            Assert.Equal(4, city.Split("rank_info(Clone)").Length);
            Assert.Empty(Posted("click " + Ui + "RankPanel/exitBtn", "click " + Ui + "OverPanel/ranklistBtn", "idle", "idle"));
            NoExceptions();
        }

        [Fact]
        public void ExitLeavesTheGameForTheMap()
        {
            Enter(false);
            // Exit returns to the Lobby state with the map loaded again.
            Run("click " + Ui + "HomePanel/exitBtn", "idle", "idle");
            Assert.Equal("Lobby", SingletonBehaviour<LogicManager>.Instance.mMainLogic.currentStateName);
            Assert.NotNull(global::Player.Commands.Find("map"));
            // == null rather than Assert.Null, so that Unity's comparison treats the destroyed
            // manager as null.
            Assert.True(Jump_GameManager.Instance == null);
            NoExceptions();
        }
    }
}
