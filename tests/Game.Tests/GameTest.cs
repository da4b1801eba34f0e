using System;
using System.Net;
using System.Net.Http;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // One game server stand-in for the test process, on a free loopback port, with the HTTP proxy setting pointing
    // the program's server addresses at it; each test starts a new run on a fresh world.
    public abstract class GameTest
    {
        static readonly GameServer.GameServer s_Server = StartServer();
        protected readonly Commands Player = new Commands();
        protected GameServer.GameServer Server { get { return s_Server; } }

        static GameServer.GameServer StartServer()
        {
            GameServer.GameServer server = new GameServer.GameServer();
            server.Start();
            WebProxy proxy = new WebProxy("http://127.0.0.1:" + server.Port);
            HttpClient.DefaultProxy = proxy;
            WebRequest.DefaultWebProxy = proxy;
            return server;
        }

        protected GameTest()
        {
            Server.Reset();
            // The shipped world greets the day's first start with the login award and the notices; the tests of other
            // jobs start without them (MapWindowsTests starts one from the shipped world).
            Server.World["dailyAwards"] = new System.Text.Json.Nodes.JsonObject();
            Server.World["notifications"] = new System.Text.Json.Nodes.JsonObject();
            // The map's roles re-seed the shared Random from a static count that grows with every role placed in the
            // process: each test starts it afresh, so a test's games do not depend on the tests that ran before it.
            foreach (Type t in typeof(MapRoleBase).Assembly.GetTypes())
                for (Type b = t.BaseType; b != null; b = b.BaseType)
                    if (b.IsGenericType && b.GetGenericTypeDefinition() == typeof(MapRoleTemp<>))
                        b.GetField("gRandomSeed", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, 100);
            // The AR key kept from an earlier test's start (null after a refused key) is not this start's.
            typeof(EasyAR.EasyARTools).GetField("gARSkey", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, string.Empty);
            Player.Boot();
        }

        /// <summary>Runs Player commands and returns what they print.</summary>
        protected string Run(params string[] lines)
        {
            string output = string.Empty;
            foreach (string line in lines) output += Player.Run(line);
            return output;
        }
        protected string Screen() { return Player.Screen(); }
        protected string Touch(Vector2 p) { return Run(string.Format(System.Globalization.CultureInfo.InvariantCulture, "touch {0} {1}", p.x, p.y)); }
        /// <summary>Touches the screen at the middle of a UI object, where a finger would press it.</summary>
        protected string Touch(string path) { return Touch(RectTransformUtility.ScreenRect((RectTransform)Commands.Find(path).transform).center); }
        protected static void NoExceptions() { Assert.True(Engine.Exceptions.Count == 0, string.Join("\n", Engine.Exceptions)); }
    }
}
