// The balloon (qiqiu) game's paths: the prize that a round's score earns (the best prize of the activity whose
// minimum score it reaches, while stock lasts) and its claim, the record of a player's best score for a game, and the
// game's ranking (best scores, high first; the top ten and the player's own row, with the players' phone numbers).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class GameServer
    {
        void AddQiqiuRoutes()
        {
            Route("/qiqiou/getPrizeInfo", req =>
            {
                int score;
                if (User(req) == null) return Reply.Fail("用户不存在");
                if (!int.TryParse(req.Param("gameData"), out score)) return Reply.Fail("分数错误");
                JsonNode best = null;
                foreach (JsonNode p in QiqiuPrizes(req.Param("actId")))
                    if ((int)p["stock"] > 0 && (int)p["minScore"] <= score && (best == null || (int)p["minScore"] > (int)best["minScore"])) best = p;
                return best == null ? Reply.Game(0, "很遗憾,没有中奖", null) : Reply.Ok(QiqiuPrize(best));
            });

            Route("/qiqiou/getRealPrize", req =>
            {
                if (User(req) == null) return Reply.Fail("用户不存在");
                JsonNode prize = QiqiuPrizes(req.Param("actId")).FirstOrDefault(p => p["prizeId"].ToString() == req.Param("prizeId"));
                if (prize == null) return Reply.Fail("奖品不存在");
                if ((int)prize["stock"] <= 0) return Reply.Fail("奖品已领完");
                prize["stock"] = (int)prize["stock"] - 1;
                World["qiqiu"]["claimed"].AsArray().Add(new JsonObject { ["customerId"] = req.Param("customerId"), ["actId"] = req.Param("actId"), ["prizeId"] = (int)prize["prizeId"] });
                return Reply.Ok(QiqiuPrize(prize));
            });

            Route("/qiqiou/fractionRanking", req =>
            {
                int score;
                string id = req.Param("customerId");
                if (User(req) == null) return Reply.Fail("用户不存在");
                if (!int.TryParse(req.Param("score"), out score)) return Reply.Fail("分数错误");
                JsonObject scores = World["qiqiu"]["scores"].AsObject();
                string game = req.Param("gameId") ?? string.Empty;
                if (scores[game] == null) scores[game] = new JsonArray();
                JsonNode mine = scores[game].AsArray().FirstOrDefault(r => (string)r["customerId"] == id);
                if (mine == null) scores[game].AsArray().Add(mine = new JsonObject { ["customerId"] = id, ["score"] = score });
                else if (score > (int)mine["score"]) mine["score"] = score;
                List<JsonNode> ranked = QiqiuRanked(game);
                return Reply.Ok(new JsonObject { ["id"] = (ranked.IndexOf(mine) + 1).ToString(), ["score"] = ((int)mine["score"]).ToString() });
            });

            Route("/qiqiou/getRankingList", req =>
            {
                string id = req.Param("customerId");
                if (User(req) == null) return Reply.Fail("用户不存在");
                List<JsonNode> ranked = QiqiuRanked(req.Param("gameId") ?? string.Empty);
                JsonArray list = new JsonArray();
                for (int i = 0; i < ranked.Count; i++)
                {
                    if (i >= 10 && (string)ranked[i]["customerId"] != id) continue;
                    string who = (string)ranked[i]["customerId"];
                    JsonNode phone = World["qiqiu"]["phones"][who];
                    list.Add(new JsonObject { ["id"] = (i + 1).ToString(), ["customerId"] = phone != null ? (string)phone : who, ["score"] = ((int)ranked[i]["score"]).ToString() });
                }
                return Reply.Ok(list);
            });
        }

        IEnumerable<JsonNode> QiqiuPrizes(string actId)
        {
            JsonNode prizes = World["qiqiu"]["prizes"][actId ?? string.Empty];
            return prizes == null ? Enumerable.Empty<JsonNode>() : prizes.AsArray();
        }

        static JsonObject QiqiuPrize(JsonNode p)
        {
            return new JsonObject { ["prizeName"] = (string)p["prizeName"], ["prizeType"] = (string)p["prizeType"], ["prizeId"] = (int)p["prizeId"], ["orgId"] = (int)p["orgId"], ["prizeValue"] = (string)p["prizeValue"] };
        }

        // A game's best scores, high first (equal scores in the order they were first recorded).
        List<JsonNode> QiqiuRanked(string game)
        {
            JsonNode scores = World["qiqiu"]["scores"][game];
            return scores == null ? new List<JsonNode>() : scores.AsArray().OrderByDescending(r => (int)r["score"]).ToList();
        }
    }
}
