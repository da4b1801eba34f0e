// The wallball game's paths: the awards on the way, the coins of a coin award, the price of a revive and paying it
// (with the currency query), the score and the province/city ranks, the nine shards and their lottery, and the
// activity's text and pages. The user's record (province, city, best score, shards) is in World["wallball"]["players"].
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class GameServer
    {
        JsonObject Ball { get { return World["wallball"].AsObject(); } }

        JsonObject BallPlayer(Request req)
        {
            foreach (JsonNode p in Ball["players"].AsArray())
                if ((string)p["customerId"] == req.Param("customerId")) return p.AsObject();
            return null;
        }

        // The user's amount of a currency (goodsType), kept in World["currencies"][customerId][goodsType].
        JsonObject Wallet(Request req)
        {
            JsonObject all = World["currencies"].AsObject();
            string id = req.Param("customerId");
            if (all[id] == null) all[id] = new JsonObject();
            return all[id].AsObject();
        }
        static int Amount(JsonObject wallet, string goodsType) { return wallet[goodsType] == null ? 0 : (int)wallet[goodsType]; }

        // The players of the user's province or city, best first.
        List<JsonObject> BallRanking(JsonObject me, string area)
        {
            return Ball["players"].AsArray().Select(p => p.AsObject()).Where(p => (string)p[area] == (string)me[area])
                .OrderByDescending(p => (int)p["score"]).ToList();
        }
        static int BallRank(List<JsonObject> ranking, JsonObject me) { return 1 + ranking.Count(p => (int)p["score"] > (int)me["score"]); }

        Reply BallRankList(Request req, string area)
        {
            JsonObject me = BallPlayer(req);
            if (me == null) return Reply.Fail("用户不存在");
            int limit;
            if (!int.TryParse(req.Param("limitTotals"), out limit)) limit = 10;
            JsonArray rows = new JsonArray();
            List<JsonObject> ranking = BallRanking(me, area);
            foreach (JsonObject p in ranking.Take(limit))
                rows.Add(new JsonObject { ["id"] = BallRank(ranking, p).ToString(), ["customerId"] = (string)p["customerId"], ["score"] = p["score"].ToString() });
            return Reply.Ok(rows);
        }

        void AddWallBallRoutes()
        {
            Route("/ball/Ball_award", req => BallPlayer(req) == null ? Reply.Fail("用户不存在") : Reply.Ok(Ball["award"]));

            // A coin award on the way: the activity's amount of that currency, answered as the new balance (Routes.Currency.cs).
            Route("/ball/Ball_currencyadd", req => Balance(req, (int)Ball["coinAward"]));

            Route("/ball/Ball_resurrection_data", req => BallPlayer(req) == null ? Reply.Fail("用户不存在") : Reply.Ok(Ball["retryCosts"]));

            // A revive is paid in coins (goodsType 3).
            Route("/ball/Ball_resurrection", req =>
            {
                int cost;
                if (BallPlayer(req) == null || !int.TryParse(req.Param("numberCurrency"), out cost)) return Reply.Fail("参数错误");
                JsonObject wallet = Wallet(req);
                if (Amount(wallet, "3") < cost) return Reply.Fail("金币不足");
                wallet["3"] = Amount(wallet, "3") - cost;
                return Reply.Ok(wallet["3"].ToString());
            });

            Route("/ball/Ball_fraction_Updated", req =>
            {
                JsonObject me = BallPlayer(req);
                int score;
                if (me == null || !int.TryParse(req.Param("score"), out score)) return Reply.Fail("参数错误");
                if (score > (int)me["score"]) me["score"] = score;
                return Reply.Ok(me["score"].ToString());
            });

            // Read flat by the client: {score, province, city}.
            Route("/ball/Ball_Provincial_Ranking", req =>
            {
                JsonObject me = BallPlayer(req);
                if (me == null) return Reply.Fail("用户不存在");
                JsonObject o = new JsonObject { ["score"] = (int)me["score"], ["province"] = BallRank(BallRanking(me, "province"), me), ["city"] = BallRank(BallRanking(me, "city"), me) };
                return Reply.Text(EncryDES.Encrypt(o.ToJsonString()));
            });
            Route("/ball/Ball_province_ranking", req => BallRankList(req, "province"));
            Route("/ball/Ball_city_ranking", req => BallRankList(req, "city"));

            // A shard for the user: the first of the nine that the user lacks (the first one when all are owned).
            Route("/ball/Ball_Shard", req =>
            {
                JsonObject me = BallPlayer(req);
                if (me == null) return Reply.Fail("用户不存在");
                JsonArray shards = me["shards"].AsArray();
                int i = 0;
                while (i < shards.Count && (int)shards[i] == 1) i++;
                if (i == shards.Count) i = 0;
                shards[i] = 1;
                return Reply.Ok(i + 1);
            });

            Route("/ball/Ball_getShard", req =>
            {
                JsonObject me = BallPlayer(req);
                if (me == null) return Reply.Fail("用户不存在");
                JsonObject result = new JsonObject();
                for (int i = 0; i < 9; i++) result["Shard_0" + (i + 1)] = (int)me["shards"][i];
                return Reply.Ok(result);
            });

            // The draw takes the nine shards and gives the next of the activity's prizes.
            Route("/ball/Ball_lottery", req =>
            {
                JsonObject me = BallPlayer(req);
                if (me == null) return Reply.Fail("用户不存在");
                JsonArray shards = me["shards"].AsArray();
                if (shards.Any(s => (int)s != 1)) return Reply.Fail("碎片不足");
                JsonArray prizes = Ball["prizes"].AsArray();
                string prize = (string)prizes[(int)me["draws"] % prizes.Count];
                me["draws"] = (int)me["draws"] + 1;
                me["prizes"].AsArray().Add(prize);
                for (int i = 0; i < shards.Count; i++) shards[i] = 0;
                return Reply.Ok("恭喜您抽中nn" + prize);
            });

            Route("/ball/Ball_InformationD", req =>
            {
                JsonNode text = Ball["informationD"][req.Param("Ballid") ?? string.Empty];
                return text == null ? Reply.Fail("没有活动") : Reply.Ok(new JsonObject { ["InformationD"] = (string)text });
            });
            Route("/ball/Ball_Web_page", req =>
            {
                JsonNode url = Ball["webPages"][req.Param("Ballid") ?? string.Empty];
                return url == null ? Reply.Fail("没有活动") : Reply.Ok(new JsonObject { ["web_age"] = (string)url });
            });
        }
    }
}
