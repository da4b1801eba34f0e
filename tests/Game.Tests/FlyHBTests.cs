/*
 * Plays the flying red-envelope game by entering a HongBao map role and aiming the phone's gyro at
 * envelopes placed in the scene. The server's envelope list drives each round: the tests mark
 * envelopes opened, add one with a chosen prize, or leave a request unanswered. Open turns the
 * view to an envelope, waits and returns the screen. Closing a prize panel starts the next round,
 * which reads the list again, so edits made before that close decide what the next round shows.
 * RecordingNative records the H5 addresses the game hands to the native side.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json.Nodes;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class FlyHBTests : GameTest
    {
        const string Prize = "mainui/prizepanel/";
        const string CouponUrl = "https://www.example.com/coupon", H5Url = "https://www.example.com/h5";
        /// <summary>
        /// The server's envelope list, which the tests edit in place.
        /// </summary>
        JsonArray Envelopes { get { return Server.World["flyhbEnvelopes"].AsArray(); } }

        // The host's native side, as far as the H5 call goes.
        class RecordingNative : NativeManager
        {
            /// <summary>
            /// Every url passed to CallH5, in call order; it is kept here and not opened.
            /// </summary>
            public readonly List<string> Urls = new List<string>();
            public override void CallH5(string url) { Urls.Add(url); }
        }

        // Enters the game as the map's flyhb role does.
        void Enter()
        {
            Run("idle");
            // The role is built directly rather than taken from the world's roles.
            SingletonBehaviour<GloSceneManager>.Instance.EnterScene(new MapRoleInfo_HongBao { id = 201, modelname = "flyhb", enter_scene_name = "FlyHB", enter_scene_mould_id = "Mould1", activityid = 2, capturedifficulty = 1 }, SceneType.Game);
            Run("idle");
        }

        // Turns the phone (the gyro) until the camera looks level at the envelope, waits for it to fly in and open.
        string Open(string envelope)
        {
            // The envelope's yaw, atan2(x, z) in degrees, is applied about z after a 90° tilt
            // about x; for an envelope straight ahead (x 0, z above 0) the yaw is 0 and only the
            // tilt remains. The angles are formatted with the invariant culture, so the gyro
            // command always uses a decimal point.
            Vector3 p = Commands.Find(envelope).transform.position;
            Vector3 e = (Quaternion.Euler(0f, 0f, -Mathf.Atan2(p.x, p.z) * Mathf.Rad2Deg) * Quaternion.Euler(90f, 0f, 0f)).eulerAngles;
            return Run(string.Format(CultureInfo.InvariantCulture, "gyro {0} {1} {2}", e.x, e.y, e.z), "wait 6", "idle", "screen");
        }

        // Leaves one unopened envelope in the world, holding the award of that id.
        void OnlyEnvelope(int prizeId, string url = "")
        {
            // Every listed envelope is marked opened by another user, so the added one is the only
            // candidate; for prizeId 4 its ids are 804 and x4.
            foreach (JsonNode e in Envelopes) e["openedBy"] = "other";
            Envelopes.Add(new JsonObject { ["id"] = "80" + prizeId, ["envelopID"] = "x" + prizeId, ["type"] = "1", ["countDown"] = 0, ["activityid"] = 2,
                ["prize"] = new JsonObject { ["prizeId"] = prizeId, ["prizeValue"] = 0, ["url"] = url } });
        }

        static bool Exists(string path)
        {
            // Commands.Find throws ArgumentException for a missing path, and that is turned into
            // false.
            try { return Commands.Find(path) != null; }
            catch (ArgumentException) { return false; }
        }

        [Fact]
        public void ARoundOpensTheAimedEnvelopeShowsItsPrizeAndClosingItStartsTheNext()
        {
            // A countdown of 30 keeps envelope 1 out of the first round.
            Envelopes[1]["countDown"] = 30;
            Enter();
            Assert.True(Exists("flyhb0") && Exists("flyhb2") && !Exists("flyhb1"), Screen());
            // Both shown envelopes have their tip visible.
            Assert.True(Commands.Find("flyhb/Canvas/tipui0").activeSelf && Commands.Find("flyhb/Canvas/tipui2").activeSelf);

            string screen = Open("flyhb0");
            Assert.Contains("value \"恭喜获得5元现金红包\"", screen);
            // The server records the opener and that the prize was given, and the round's other
            // envelope is removed.
            Assert.Equal("20001", (string)Envelopes[0]["openedBy"]);
            Assert.True(Envelopes[0]["prizeGiven"] != null);
            Assert.False(Exists("flyhb2"));

            Run("click " + Prize + "award_money/image", "idle");
            Assert.False(Exists("mainui/prizepanel"));
            // Closing the prize starts the next round, in which envelope 1 appears and the others
            // do not.
            Assert.True(Exists("flyhb1") && !Exists("flyhb0") && !Exists("flyhb2"), Screen());
            NoExceptions();
        }

        [Fact]
        public void EachAwardTypeDoesWhatTheCodeSaysAndStartsTheNextRound()
        {
            Run("idle");
            // Added before entering so the game's H5 call lands in the recorder.
            RecordingNative native = Commands.Find("GlobalManager").AddComponent<RecordingNative>();
            OnlyEnvelope(4, CouponUrl);
            Enter();
            Assert.Contains("award_coupon", Open("flyhb0"));
            // Each next envelope is queued before the current prize is closed, because the close
            // starts the round that reads the list.
            OnlyEnvelope(5, H5Url);
            Assert.Contains("web: " + CouponUrl, Run("click " + Prize + "award_coupon/image", "idle", "screen"));

            Assert.Contains("award_h5", Open("flyhb0"));
            OnlyEnvelope(3);
            Run("click " + Prize + "award_h5/image", "idle");
            // Exactly one H5 call was made, with the h5 prize's url.
            Assert.Equal(new[] { H5Url }, native.Urls);

            Assert.Contains("award_gift", Open("flyhb0"));
            OnlyEnvelope(1);
            Run("click " + Prize + "award_gift/image", "idle");

            string none = Open("flyhb0");
            Assert.Contains("award_none", none);
            // Prize 1 gives the none award with an empty value text.
            Assert.Contains("value \"\"", none);
            NoExceptions();
        }

        [Fact]
        public void NoEnvelopesLeftShowsTheCrazyLimitPrizeThenTheMapIsBack()
        {
            // Every envelope is opened by this user, so no round can start.
            foreach (JsonNode e in Envelopes) e["openedBy"] = "20001";
            Enter();
            Assert.True(Exists(Prize + "award_crazylimit"), Screen());
            Assert.False(Exists("flyhb0"));

            Run("click " + Prize + "award_crazylimit/image", "idle");
            Assert.Equal("Lobby", SingletonBehaviour<LogicManager>.Instance.mMainLogic.currentStateName);
            Assert.True(Exists("map") && !Exists("flyhb"));
            NoExceptions();
        }

        [Fact]
        public void AnEnvelopeOnScreenBesideTheAimedOneDoesNotHoldItBack()
        {
            Enter();
            Transform aimed = Commands.Find("flyhb0").transform, beside = Commands.Find("flyhb1").transform;
            // The other envelope is placed 9° of yaw beside the aimed one, turned about the
            // origin.
            beside.position = Quaternion.Euler(0f, 9f, 0f) * aimed.position;
            Assert.Contains("award_money", Open("flyhb0"));
        }

        [Fact]
        public void RefusedPrizeShowsNoPrizeAndThrowsNothing()
        {
            // Every prize is already given, so the server refuses, though the opening is still
            // recorded.
            foreach (JsonNode e in Envelopes) e["prizeGiven"] = true;
            Enter();
            Open("flyhb0");
            Assert.Equal("20001", (string)Envelopes[0]["openedBy"]);
            Assert.False(Exists("mainui/prizepanel"));
            NoExceptions();
        }

        [Fact]
        public void APrizeOfNoIdInTheTableShowsNoPrizeAndThrowsNothing()
        {
            // Prize id 0 has no entry in the prize table.
            OnlyEnvelope(0);
            Enter();
            Open("flyhb0");
            Assert.False(Exists("mainui/prizepanel"));
            NoExceptions();
        }

        [Fact]
        public void NetworkErrorsShowTheNoticeWhoseRetryCarriesOn()
        {
            Server.Unanswered.Add("/util/findEnvelopMsg");
            Enter();
            Assert.Contains("\"网络异常,请检查网络,重试!\"", Screen());
            // Clearing lets the retry behind the notice's ok succeed.
            Server.Unanswered.Clear();
            Run("click mainui/NoticePanel/ok_btn", "idle");
            Assert.True(Exists("flyhb0"));

            Server.Unanswered.Add("/game/getPrizeInfo");
            // The prize request fails during the opening, and the retry then shows the money
            // award.
            Assert.Contains("\"网络异常,请检查网络,重试!\"", Open("flyhb0"));
            Server.Unanswered.Clear();
            Run("click mainui/NoticePanel/ok_btn", "idle");
            Assert.True(Exists(Prize + "award_money"), Screen());
            NoExceptions();
        }
    }
}
