/*
 * Follows resource loading from the first start to the lobby, into a game and back, reading the
 * main logic's state name and the resource files the server served. Fetched hooks the server log
 * while commands run and keeps the file name of each /res/ request. EnterDragon enters one fixed
 * game role directly through the scene manager. The tests cover download progress, the cache, a
 * single changed bundle, retry after unanswered requests, and a server version mismatch.
 */
using System.Collections.Generic;
using System.Linq;
using NodeCanvas.Tasks.Actions;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class PipelineTests : GameTest
    {
        static string State { get { return SingletonBehaviour<LogicManager>.Instance.mMainLogic.currentStateName; } }

        // The resource files that the server answered while the commands ran.
        List<string> Fetched(params string[] commands)
        {
            List<string> lines = new List<string>();
            // The lock keeps adds from concurrent log calls apart; a line such as "GET
            // /res/x/config.txt" gives its second word, then that path's last segment,
            // "config.txt".
            System.Action<string> log = line => { lock (lines) if (line.Contains("/res/")) lines.Add(line.Split(' ')[1].Split('/').Last()); };
            Server.Logged += log;
            try { Run(commands); }
            finally { Server.Logged -= log; }
            return lines;
        }
        static void EnterDragon()
        {
            SingletonBehaviour<GloSceneManager>.Instance.EnterScene(new MapRoleInfo_Dragon { enter_scene_name = "Dragon", enter_scene_mould_id = "Mould1", id = 101, modelname = "dragon", capturedifficulty = 1 }, SceneType.Game);
        }

        [Fact]
        public void FirstStartDownloadsCountingUpAndEntersTheLobby()
        {
            List<string> texts = new List<string>();
            List<int> widths = new List<int>();
            Text down = Commands.Find("mainui/DownProgressPanel/Text").GetComponent<Text>();
            Transform bar = Commands.Find("mainui/DownProgressPanel/Bar").transform;
            // Up to 400 frames, stopping at Lobby; a text is recorded only while the panel is
            // shown and only when it differs from the last one, together with the bar width times
            // 100.
            for (int i = 0; i < 400 && State != "Lobby"; i++)
            {
                Run("frames 1");
                if (Commands.Find("mainui/DownProgressPanel").transform.localScale.x > 0 && texts.LastOrDefault() != down.text)
                {
                    texts.Add(down.text);
                    widths.Add((int)(bar.localScale.x * 100));
                }
            }
            Assert.Equal("Lobby", State);
            // Each text is reduced to its number by removing the fixed prefix and the trailing
            // percent sign.
            List<int> percents = texts.Select(t => int.Parse(t.Replace("正在下载资源...", "").TrimEnd('%'))).ToList();
            Assert.True(percents.Count >= 2 && percents[0] == 0, "[" + string.Join(",", texts) + "]");
            // Sorted and deduplicated equal to the original means the percents strictly increase.
            Assert.Equal(percents.OrderBy(p => p).Distinct(), percents);
            // The bar's scale, truncated to a percent, must match the text at every recorded step.
            Assert.Equal(percents, widths);
            Assert.NotNull(Commands.Find("map"));
            Assert.Contains("prefab_logic_map", SingletonBehaviour<ResourceManager>.Instance.mLobbyRes.Keys);
            NoExceptions();
        }

        [Fact]
        public void SecondStartLoadsTheLobbyFromTheCache()
        {
            Run("idle");
            string cache = Application.temporaryCachePath;
            Player.Boot(cache);
            // A start from the cache asks only for config.txt, twice, and loads no bundle.
            Assert.Equal(new[] { "config.txt", "config.txt" }, Fetched("idle"));
            Assert.Equal("Lobby", State);
            Assert.NotNull(Commands.Find("map"));
        }

        [Fact]
        public void ChangedBundleIsTheOnlyOneDownloadedAgain()
        {
            Run("idle");
            EnterDragon();
            // Sorted, since the four bundles may be answered in any order.
            Assert.Equal(new[] { "config.txt", "dragon_mould1_audio", "dragon_mould1_config", "dragon_mould1_icon", "dragon_mould1_prefab", "gameres.txt" }, Fetched("idle").OrderBy(f => f));
            SingletonBehaviour<LogicManager>.Instance.SentEvent("GameOver");
            // Raising one bundle's revision makes the next entry fetch only that bundle after
            // config.txt and gameres.txt, and the clip then loads from it.
            Server.World["resourceRevisions"]["dragon_mould1_audio"] = 2;
            Run("idle");
            EnterDragon();
            Assert.Equal(new[] { "config.txt", "gameres.txt", "dragon_mould1_audio" }, Fetched("idle"));
            Assert.NotNull(SingletonBehaviour<ResourceManager>.Instance.GetResource<AudioClip>(ResourceSource.game, "audio/", "throw"));
        }

        [Fact]
        public void GameIsEnteredWithItsBundlesAndGameOverBringsTheLobbyBack()
        {
            Run("idle");
            EnterDragon();
            Run("idle");
            Assert.Equal("Game", State);
            Assert.NotNull(Commands.Find("dragon"));
            // Find throws ArgumentException when no object has the path.
            Assert.Throws<System.ArgumentException>(() => Commands.Find("map"));
            Assert.True(SingletonBehaviour<PlugStateManager>.Instance.IsInGame());

            SingletonBehaviour<LogicManager>.Instance.SentEvent("GameOver");
            Run("idle");
            Assert.Equal("Lobby", State);
            Assert.NotNull(Commands.Find("map"));
            Assert.Throws<System.ArgumentException>(() => Commands.Find("dragon"));
            Assert.False(SingletonBehaviour<PlugStateManager>.Instance.IsInGame());
            // Leaving the game empties the game resources and sets the scene back to Map.
            Assert.Empty(SingletonBehaviour<ResourceManager>.Instance.mGameRes);
            Assert.Equal("Map", Singleton<GlobalDataManager>.Instance.enter_scene_info.enter_scene_name);
            NoExceptions();
        }

        // The check's config.txt and the download's gameres.txt: each failure shows the notice, and its OK retries.
        [Theory]
        [InlineData("config.txt")]
        [InlineData("gameres.txt")]
        public void UnansweredResourceServerShowsRetryAndContinuesWhenBack(string file)
        {
            // Each file is dropped once: the network error notice shows, and after the drop is
            // cleared its OK retries on to the lobby.
            Server.Unanswered.Add(file);
            Assert.Contains("Text \"" + Const_Notice.cNetError + "\"", Run("idle", "screen"));
            Server.Unanswered.Clear();
            Run("click mainui/NoticePanel/ok_btn", "idle");
            Assert.Equal("Lobby", State);
            Assert.NotNull(Commands.Find("map"));
        }

        [Fact]
        public void DifferentServerVersionStopsWithTheVersionNotice()
        {
            // A server version other than the game's stops loading in the VersionDif state with
            // the update notice.
            Server.World["plug"]["server_version"] = 2;
            Assert.Contains("Text \"版本不一致,请更新后重试!\"", Run("idle", "screen"));
            Assert.Equal("VersionDif", State);
        }
    }
}
