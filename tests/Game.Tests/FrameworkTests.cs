/*
 * Drives the booted game through the Player commands inherited from GameTest and checks the boot,
 * the action log and refused or unanswered logins against the server's World; TableTests then
 * checks the table readers and writers on plain strings and files, with no game running. Each
 * GameTest test starts from Server.Reset and a new boot, so its assertions rest on its own Run
 * calls. Server failures are produced by adding a path to Server.Unanswered, and outgoing requests
 * are watched through Server.Logged, which belongs to the one shared server and so must be
 * detached in a finally block.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class FrameworkTests : GameTest
    {
        /// <summary>
        /// Read through the singleton on every access instead of being cached, so it reflects the
        /// user info of the current boot.
        /// </summary>
        static user_info User { get { return Singleton<GlobalDataManager>.Instance.global_user_info; } }

        [Fact]
        public void BootReadsConfigLogsInAndClosesThePanels()
        {
            // idle runs until the boot settles; screen then prints the UI tree, where a top-level
            // panel appears indented two spaces with [hidden] after a hidden one.
            string screen = Run("idle", "screen");
            NoExceptions();
            foreach (string panel in new[] { "LoadingPanel", "DownProgressPanel", "LoadProgressPanel", "NoticePanel" })
                Assert.Contains("  " + panel + " [hidden]", screen);
            Assert.True(GameConfig.gPlug_Conf.need_request_serverlist);
            // token and customID come from the login answer for the world's user; userDesID is
            // kept encrypted, so it is compared only after EncryManager decrypts it.
            Assert.Equal("10000000000", User.token);
            Assert.Equal("20001", User.customID);
            Assert.Equal("20001", SingletonBehaviour<EncryManager>.Instance.Decrypt(User.userDesID));
            // A completed login moves the main logic's state machine on to Lobby.
            Assert.Equal("Lobby", SingletonBehaviour<LogicManager>.Instance.mMainLogic.currentStateName);
            NoExceptions();
        }

        [Fact]
        public void ActionLogIsSavedOnFocusLossAndSentOnExit()
        {
            Run("idle");
            OpcodeManager opcodes = SingletonBehaviour<OpcodeManager>.Instance;
            opcodes.RecordOperate(OperateType.ClickCat);
            // Losing focus must persist the log, so the JSON stored under OperateCode is parsed
            // back and its codes are compared in recorded order.
            Run("focus off");
            jsondata_opcode saved = JsonUtility.FromJson<jsondata_opcode>(PlayerPrefs.GetString("OperateCode"));
            Assert.Equal(new[] { "10000", "40000", "10001" }, saved.opcode_infos.Select(i => i.opcode));

            Run("focus on");
            // ExitPlug only raises the confirmation notice; the OK click is what sends the log and
            // requests the quit.
            SingletonBehaviour<GlobalManager>.Instance.ExitPlug();
            Run("click mainui/NoticePanel/ok_btn", "idle");
            // Assert.Single also requires exactly one entry in the world's operates array, so a
            // log posted twice fails here.
            JsonNode sent = Assert.Single(Server.World["operates"].AsArray());
            Assert.Equal("20001", (string)sent["customerId"]);
            // opCode carries the log as a JSON string inside the request body, so it is parsed a
            // second time with JsonUtility.
            jsondata_opcode posted = JsonUtility.FromJson<jsondata_opcode>((string)sent["opCode"]);
            Assert.Equal(new[] { "10000", "40000", "10001" }, posted.opcode_infos.Select(i => i.opcode));
            Assert.True(Application.QuitRequested);
            NoExceptions();
        }

        // The host may name an https game server: the action log goes to it as named, never downgraded to plain http.
        [Fact]
        public void ActionLogForAnHttpsServerIsNotSentAsPlainHttp()
        {
            Run("idle");
            List<string> paths = new List<string>();
            // cServerAddress is static and would leak into later tests, so the finally restores it
            // as well as detaching the handler.
            string address = GameConfig.cServerAddress;
            Server.Logged += paths.Add;
            try
            {
                // send delivers the message to GlobalManager's CallBack_ServerAddress the way the
                // host would, switching the game server to an https address.
                Run("send GlobalManager CallBack_ServerAddress https://game2.example/ARPlug2");
                SingletonBehaviour<GlobalManager>.Instance.ExitPlug();
                Run("click mainui/NoticePanel/ok_btn", "idle");
            }
            finally { Server.Logged -= paths.Add; GameConfig.cServerAddress = address; }
            // No logged path may name saveUserOperate, and because nothing was delivered the log
            // must still be kept in PlayerPrefs.
            Assert.DoesNotContain(paths, p => p.Contains("saveUserOperate"));
            Assert.True(PlayerPrefs.HasKey("OperateCode"));
        }

        [Fact]
        public void RefusedLoginShowsTheServersMessageAndCancelAsksToExit()
        {
            // With no users in the world the login is refused, and the server's message is shown
            // as the notice text as it came.
            Server.World["users"].AsArray().Clear();
            Assert.Contains("NoticePanel\n    Text \"用户不存在\"", Run("idle", "screen"));
            // A refused login leaves customID unset.
            Assert.Null(User.customID);
            // Cancel does not retry the login; it replaces the notice text with the exit question.
            Assert.Contains("Text \"是否退出程序?\"", Run("click mainui/NoticePanel/cancel_btn", "screen"));
        }

        [Fact]
        public void UnansweredLoginShowsTheNetErrorAndRetries()
        {
            // An unanswered login request fails, so the notice shows the shared network-error text
            // from Const_Notice.
            Server.Unanswered.Add("/activityConfiguration/activityToConfigure");
            Assert.Contains("Text \"" + Const_Notice.cNetError + "\"", Run("idle", "screen"));
            // Unanswered is cleared before OK so the retry that OK starts succeeds, hiding the
            // notice and filling customID.
            Server.Unanswered.Clear();
            Assert.Contains("NoticePanel [hidden]", Run("click mainui/NoticePanel/ok_btn", "idle", "screen"));
            Assert.Equal("20001", User.customID);
        }
    }

    /// <summary>
    /// Does not derive from GameTest: these tests call the readers and writers directly and need no
    /// boot or server.
    /// </summary>
    public class TableTests
    {
        public enum Kind { None, First, Second }

        /// <summary>
        /// Holds one field of each kind the readers convert (string, int, float, bool, enum,
        /// Vector3 and int array); the field order is the column order.
        /// </summary>
        public class Row
        {
            public string name;
            public int count;
            public float scale;
            public bool on;
            public Kind kind;
            public Vector3 place;
            public int[] ids;
        }

        /// <summary>
        /// Outer nests Inner, which nests Leaf, so one line fills name, inner.count,
        /// inner.leaf.label and then after, in that column order.
        /// </summary>
        public class Leaf { public string label; }
        public class Inner { public int count; public Leaf leaf; }
        public class Outer { public string name; public Inner inner; public int after; }

        /// <summary>
        /// Builds a new object on every call, so a reader cannot pass by handing back the very
        /// object it was compared with.
        /// </summary>
        static Row Sample()
        {
            return new Row { name = "箱子", count = 3, scale = 1.5f, on = true, kind = Kind.Second, place = new Vector3(1, 2, 3), ids = new[] { 4, 5 } };
        }
        static void Same(Row a, Row b)
        {
            Assert.Equal(a.name, b.name);
            Assert.Equal(a.count, b.count);
            Assert.Equal(a.scale, b.scale);
            Assert.Equal(a.on, b.on);
            Assert.Equal(a.kind, b.kind);
            Assert.Equal(a.place, b.place);
            Assert.Equal(a.ids, b.ids);
        }

        [Fact]
        public void TabTableRoundTripsThroughReadTable()
        {
            // ParseClass writes the row as one tab-separated line; read as a dictionary, each row
            // is keyed by its first column, and the duplicate second line must not make the read
            // fail.
            string line = WriteTable.ParseClass(Sample());
            Same(Sample(), ReadTable.Read<List<Row>>(line)[0]);
            Same(Sample(), ReadTable.Read<Dictionary<string, Row>>(line + "\n" + line)["箱子"]);
        }

        // A class field takes the columns of its own fields, a class inside it too.
        [Fact]
        public void NestedClassFieldsAreFilledFromTheirColumns()
        {
            // The four cells go to name = 箱子, inner.count = 3, inner.leaf.label = 标签 and after =
            // 9, so after has to be read from the fourth cell, past all of inner's columns.
            string line = "箱子\t3\t标签\t9";
            // One loop runs over the results of both ReadTable and ReadDict, holding them to the
            // same nested layout.
            foreach (Outer row in new[] { ReadTable.Read<List<Outer>>(line)[0], ReadDict.Read<List<Outer>>(line)[0] })
            {
                Assert.Equal(3, row.inner.count);
                Assert.Equal("标签", row.inner.leaf.label);
                Assert.Equal(9, row.after);
            }
        }

        // A list's row is its one cell; a dictionary's row is the key and the value.
        [Fact]
        public void ListsAndDictionariesOfPlainValuesReadTheirCells()
        {
            // A list of plain values takes one cell per row, ReadArray reads the same layout into
            // an array, and a dictionary of plain values reads its key and value from two
            // tab-separated cells.
            Assert.Equal(new List<string> { "甲", "乙" }, ReadTable.Read<List<string>>("甲\n乙"));
            Assert.Equal(new[] { 4, 5 }, ReadTable.ReadArray<int>("4\n5"));
            Assert.Equal(7, ReadTable.Read<Dictionary<string, int>>("a\t7")["a"]);
            Assert.Equal(new List<string> { "甲" }, ReadDict.Read<List<string>>("甲"));
        }

        [Fact]
        public void JsonTableRoundTripsThroughReadTableFromJson()
        {
            // WriteTableToJson writes one row as JSON, and ReadLine reads it back by Type and
            // returns object, hence the cast.
            Same(Sample(), (Row)ReadTableFromJson.ReadLine(typeof(Row), WriteTableToJson.ParseClass(Sample())));
        }

        [Fact]
        public void KeyValueFileRoundTripsThroughReadKeyValue()
        {
            string path = Application.temporaryCachePath + "/conf/kv.txt";
            // The int, a true and a false are mixed so that a reader leaving the bools at their
            // default false fails on show_package_version.
            json_plug_conf conf = new json_plug_conf { channel_id = 7, show_package_version = true, need_request_serverlist = false };
            WriteKeyValue.Write(conf, path);
            json_plug_conf back = ReadKeyValue.Read<json_plug_conf>(FileTable.ReadFile(path));
            Assert.Equal(7, back.channel_id);
            Assert.True(back.show_package_version);
            Assert.False(back.need_request_serverlist);
        }

        [Fact]
        public void MalformedLineKeepsTheFieldsBeforeTheBadValue()
        {
            // abc cannot be parsed as count, so reading stops there: name keeps 箱子 while count
            // stays 0, and scale stays 0 even though 1.5 is valid.
            Row row = ReadTable.Read<List<Row>>("箱子\tabc\t1.5")[0];
            Assert.Equal("箱子", row.name);
            Assert.Equal(0, row.count);
            Assert.Equal(0f, row.scale);
        }

        [Fact]
        public void MissingFileReadsEmptyAndGivesNoRows()
        {
            // Reading a file that does not exist gives empty text instead of throwing, and empty
            // text gives an empty list.
            Assert.Empty(ReadTable.Read<List<Row>>(FileTable.ReadFile(Application.temporaryCachePath + "/none/config.txt")));
        }
    }
}
