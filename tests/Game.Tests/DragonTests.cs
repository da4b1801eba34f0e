/*
 * Plays the dragon-catching game by entering a Wizard map role from the server's world and driving
 * it with drag, touch, gyro and wait steps. Enter turns the role's JSON into a MapRoleInfo_Dragon,
 * hands it to the scene manager, and by default switches to the fixed backdrop so throws land
 * where expected. Bag reads ball counts from the server, InHand looks at what sits under the
 * camera's ball position, and State reads the main logic's state, which returns to Lobby when the
 * game is left. The tests cover catching, missing, escaping, a hard dragon's deflection, ball
 * choice and a failed bag load.
 */
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The dragon-catching game, entered as the map does: EnterScene with the world's Wizard role.
    public class DragonTests : GameTest
    {
        // A flick from the ball in hand up toward the dragon in front, and one sideways that drops it on the ground.
        const string Up = "drag 360 455 360 655 0.1", Side = "drag 360 455 560 455 0.1";
        /// <summary>
        /// Name of the main logic's current state; it reads Lobby once the game has been left.
        /// </summary>
        static string State { get { return SingletonBehaviour<LogicManager>.Instance.mMainLogic.currentStateName; } }

        // Enters the dragon of that id; with AR off (the backdrop) the dragon stands in front of the camera.
        void Enter(int id, bool arOff = true)
        {
            // Takes the first Wizard role with that id; First throws if none matches.
            JsonNode role = Server.World["mapRoles"]["Wizard"].AsArray().First(r => (int)r["id"] == id);
            Run("idle");
            // JsonUtility fills the role class from the JSON text, and the idle steps before and
            // after let the scene settle on both sides of the switch.
            SingletonBehaviour<GloSceneManager>.Instance.EnterScene(JsonUtility.FromJson<MapRoleInfo_Dragon>(role.ToJsonString()), SceneType.Game);
            Run("idle");
            if (arOff) Run("click mainui/CatchGamePanel/arOpenButton");
        }
        /// <summary>
        /// Same lookup as the bag tests, so a missing entry reads 0.
        /// </summary>
        int Bag(string articleid)
        {
            JsonNode item = Server.World["bag"]["20001"].AsArray().FirstOrDefault(i => (string)i["articleid"] == articleid);
            return item == null ? 0 : (int)item["articleQy"];
        }
        /// <summary>
        /// A ball counts as in hand when a child of that name sits under BallPos.
        /// </summary>
        static bool InHand(string ball) { return Commands.Find("dragon/Main Camera/BallPos").transform.Find(ball) != null; }

        [Fact]
        public void StartListsTheBagsBallsAndPutsADragonAndABallInHand()
        {
            Enter(101, false);
            string screen = Run("screen");
            // The normal ball's button shows its count of 10.
            Assert.Contains("ball0 <icon_ball_normal> [button]\n        num\n          Text \"10\"", screen.Replace("\r", ""));
            Assert.Contains("ball2 <icon_ball_master> [button]\n", screen.Replace("\r", ""));
            Assert.NotNull(Commands.Find("dragon/Little Dragons"));
            Assert.True(InHand("ball_normal"));
            NoExceptions();
        }

        [Fact]
        public void EmptyBagOpensTheNoBallTipWhoseCloseLeavesTheGame()
        {
            // An empty bag array leaves no ball to throw.
            Server.World["bag"]["20001"] = new JsonArray();
            Enter(101, false);
            Assert.Contains("NoBallTip\n    Text \"没有可用于抓捕的道具\"", Run("screen").Replace("\r", ""));
            Run("click mainui/NoBallTip/close", "idle");
            // Closing the tip leaves to the lobby, and the map is back.
            Assert.Equal("Lobby", State);
            Assert.NotNull(Commands.Find("map"));
            NoExceptions();
        }

        [Fact]
        public void PickingAnotherBallPutsItInHand()
        {
            Enter(101);
            Run("click mainui/CatchGamePanel/BallList/ball1");
            // Only the picked ball is in hand; the previous one is gone.
            Assert.True(InHand("ball_great"));
            Assert.False(InHand("ball_normal"));
        }

        [Fact]
        public void ThrowReachingAnEasyDragonCatchesItWithTheRewardsAndSpendsTheBall()
        {
            Enter(101);
            // Six seconds cover the flight and the catch before the panel is read.
            string screen = Run(Up, "wait 6", "idle", "screen");
            Assert.Contains("CatchSuccessPanel\n      Title \"捕获成功\"\n      AwardList\n        CatchDragonItem\n          icon <icon_dragon_scale>\n          name \"龙鳞\"\n"
                + "        CatchDragonItem\n          icon <icon_ball_great>\n          name \"高级精灵球\"", screen.Replace("\r", ""));
            Assert.NotNull(Commands.Find("dragon/Main Camera/ModelPos/dragon"));
            // One normal ball is spent (10 to 9), and the rewards reached the server's bag.
            Assert.Equal(new[] { 9, 4, 1 }, new[] { Bag("1001"), Bag("1002"), Bag("2001") });
            Run("click dragon/Canvas/CatchSuccessPanel/exit", "idle");
            Assert.Equal("Lobby", State);
            // Commands.Find throws ArgumentException for a missing path, so this shows the catch
            // effect is gone after leaving.
            Assert.Throws<System.ArgumentException>(() => Commands.Find("CatchEffect"));
            NoExceptions();
        }

        [Fact]
        // EscapeTrigger is 5: each of five misses gives another ball, the next one lets the dragon go.
        public void ThrowsIntoTheGroundPastTheEscapeTriggerLetTheDragonEscapeAndReportTheBallsOnce()
        {
            Enter(101);
            // Each sideways throw misses, and one second is enough for the next ball to arrive.
            for (int i = 0; i < 5; i++) Run(Side, "wait 1");
            Assert.True(InHand("ball_normal"));
            // Five balls are spent, so the count reads 10 - 5 = 5.
            Assert.Contains("Text \"5\"", Run("screen"));
            string screen = Run(Side, "wait 3", "idle", "screen");
            Assert.Contains("EscapeTip\n    Text \"巨龙逃跑了!\"", screen.Replace("\r", ""));
            // The sixth miss passes the trigger, and the dragon is hidden where it stood.
            Assert.Contains("dragon (0, -1, 17) [hidden]", screen);
            // Six balls are spent (10 - 6 = 4), and closing takes no more, so the balls are
            // reported once.
            Assert.Equal(4, Bag("1001"));
            Run("click mainui/CatchGamePanel/closeButton", "idle");
            Assert.Equal("Lobby", State);
            Assert.Equal(4, Bag("1001"));
            NoExceptions();
        }

        [Fact]
        public void ArSwitchesBackdropAndPlaceHelpOpensAndClosesQuitReportsAndLeaves()
        {
            Enter(101, false);
            // The dragon's root is the parent of the model.
            Transform dragon = Commands.Find("dragon/Little Dragons").transform.parent;
            Assert.DoesNotContain("3DBJ", Run("screen"));
            // Without the backdrop the dragon stands 17 from the origin horizontally, anywhere on
            // that circle.
            Assert.Equal(17f, new Vector2(dragon.position.x, dragon.position.z).magnitude, 3);
            Assert.Contains("3DBJ", Run("click mainui/CatchGamePanel/arOpenButton", "screen"));
            // With the backdrop the dragon is moved to exactly (0, -1, 17) and the gyro is off, so
            // the view stays fixed.
            Assert.Equal(new Vector3(0, -1, 17), dragon.position);
            Assert.False(Camera.main.GetComponent<GyroController>().enabled);
            Assert.DoesNotContain("3DBJ", Run("click mainui/CatchGamePanel/arCloseButton", "screen"));
            Assert.True(Camera.main.GetComponent<GyroController>().enabled);
            Assert.Contains("Catchhelppanel\n    Text", Run("click mainui/CatchGamePanel/helpButotn", "screen").Replace("\r", ""));
            Assert.Contains("Catchhelppanel [hidden]", Run("click mainui/Catchhelppanel/close", "screen"));
            // One miss, then quit: a single ball (10 to 9) is reported on leaving.
            Run("click mainui/CatchGamePanel/arOpenButton", Side, "wait 1", "click mainui/CatchGamePanel/closeButton", "idle");
            Assert.Equal("Lobby", State);
            Assert.Equal(9, Bag("1001"));
            Assert.Throws<System.ArgumentException>(() => Commands.Find("dragon"));
            NoExceptions();
        }

        // Without the aim's boost the great ball's rate (60 to 90) stays below this dragon's 91; a flick after the aim
        // ring has turned for most of a second catches it, on a phone that writes a decimal comma as well.
        [Fact]
        public void AnAimedThrowCatchesWithTheAimsBoostOnADecimalCommaPhone()
        {
            // The current culture is switched to German, which writes decimal commas, and restored
            // in finally so other tests keep theirs.
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // Difficulty 91 is above the great ball's top rate of 90, so only the aim's boost
                // can make the catch.
                Server.World["mapRoles"]["Wizard"][0]["capturedifficulty"] = 91;
                Enter(101);
                // The 0.9-second drag keeps the aim turning long enough for the boost.
                Assert.Contains("CatchSuccessPanel", Run("click mainui/CatchGamePanel/BallList/ball1", "drag 360 455 360 655 0.9", "wait 6", "idle", "screen"));
            }
            finally { CultureInfo.CurrentCulture = culture; }
        }

        [Fact]
        public void ATapOnTheBallThenADragElsewhereThrowsNothing()
        {
            Enter(101);
            // A touch on the ball, then a drag that starts elsewhere; after 3 s the ball is still
            // in hand and none is spent.
            Run("touch 360 455", "drag 100 300 100 500 0.1", "wait 3", "idle");
            Assert.True(InHand("ball_normal"));
            Assert.Equal(10, Bag("1001"));
            NoExceptions();
        }

        // The heading at which the phone is held when the game starts is the game's forward.
        [Fact]
        public void ThePhoneTurnedAtTheStartLooksAheadInTheGame()
        {
            // The gyro is set before entering, so this is the heading taken at the start.
            Run("gyro 60 -90 -90");
            Enter(101, false);
            Run("wait 1");
            // The camera's forward has no x after a second, so the start heading maps to straight
            // ahead.
            Assert.Equal(0f, Camera.main.transform.forward.x, 2);
        }

        [Fact]
        public void HardDragonDeflectsTheBallAndAnotherIsGiven()
        {
            Enter(102);
            // After 1.5 seconds the deflection effect sits under the dragon's head bone.
            Run(Up, "wait 1.5");
            Assert.NotNull(Commands.Find("dragon/Little Dragons/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 Neck1/Bip001 Neck2/Bip001 Head/boom"));
            // No catch follows; the ball comes back and none is spent.
            Assert.DoesNotContain("CatchSuccessPanel", Run("wait 3", "idle", "screen"));
            Assert.True(InHand("ball_normal"));
            Assert.Equal(10, Bag("1001"));
            NoExceptions();
        }

        [Fact]
        public void NextGameStartsOnTheFirstBallAfterTheChosenTypeWasUsedUp()
        {
            Enter(101);
            // The master ball is thrown and the game left, after which the bag holds no master
            // ball.
            Run("click mainui/CatchGamePanel/BallList/ball2", Up, "wait 6", "idle", "click dragon/Canvas/CatchSuccessPanel/exit", "idle");
            Enter(101);
            // The next game starts on the first ball in the list, the normal one.
            Assert.True(InHand("ball_normal"));
            NoExceptions();
        }

        [Fact]
        public void QuitAfterTheBagFailedToLoadLeavesTheGame()
        {
            // The ball-list request gets no answer; the network notice shows, and after it
            // quitting still reaches the lobby.
            Server.Unanswered.Add("/game/getUserArticleidTheBall");
            Enter(101, false);
            Assert.Contains("网络异常,请检查网络,重试!", Run("screen"));
            Run("click mainui/NoticePanel/ok_btn", "click mainui/CatchGamePanel/closeButton", "idle");
            Assert.Equal("Lobby", State);
            NoExceptions();
        }
    }
}
