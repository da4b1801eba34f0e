// The jump game's paths (Jump_HttpManager): the prize stock and the upload of the prizes won (taken from the stock),
// the province and city ranks of the user's area with the user's own row, the revive prices (a member's first
// revive is free) and the revive that spends the user's coins, and the upload of a score that keeps the user's best.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class GameServer
    {
        JsonObject JumpData { get { return World["jump"].AsObject(); } }

        JsonObject JumpPlayer(Request req)
        {
            return JumpData["players"].AsArray().FirstOrDefault(p => (string)p["customer_id"] == req.Param("customerId")) as JsonObject;
        }

        // The players with a score in the user's province or city, best first.
        List<JsonObject> JumpRanked(JsonObject me, string area)
        {
            return JumpData["players"].AsArray().Select(p => p.AsObject())
                .Where(p => p["score"] != null && (string)p[area] == (string)me[area]).OrderByDescending(p => (int)p["score"]).ToList();
        }

        Reply JumpRankList(Request req, string area)
        {
            JsonObject me = JumpPlayer(req);
            if (me == null) return Reply.Fail("用户不存在");
            List<JsonObject> ranked = JumpRanked(me, area);
            JsonArray rows = new JsonArray();
            for (int i = 0; i < ranked.Count && i < int.Parse(req.Param("limitTotals") ?? "20"); i++)
                rows.Add(new JsonObject { ["customer_id"] = (string)ranked[i]["customer_id"], ["rownum"] = i + 1, ["score"] = (int)ranked[i]["score"] });
            return Reply.Ok(rows);
        }

        Reply JumpOwnRow(Request req, string area)
        {
            JsonObject me = JumpPlayer(req);
            if (me == null) return Reply.Fail("用户不存在");
            if (me["score"] == null) return Reply.Ok(null);
            return Reply.Ok(new JsonObject { ["customer_id"] = (string)me["customer_id"], ["rownum"] = JumpRanked(me, area).IndexOf(me) + 1, ["score"] = (int)me["score"] });
        }

        // What the user pays for each revive: the list price, or nothing for a member's first.
        List<int> JumpRevivePrices(Request req)
        {
            JsonObject revive = JumpData["revive"].AsObject();
            bool member = revive["members"].AsArray().Any(m => (string)m == req.Param("customerId"));
            return revive["prices"].AsArray().Select((p, i) => member && i == 0 ? 0 : (int)p).ToList();
        }

        void AddJumpRoutes()
        {
            Route("/jump/Jump_award", req => Reply.Ok(JumpData["stock"]));

            Route("/jump/Jump_award_Updated", req =>
            {
                JsonArray given = new JsonArray();
                JsonObject won = JumpData["won"].AsObject();
                string id = req.Param("customerId");
                if (won[id] == null) won[id] = new JsonObject();
                foreach (string pair in (req.Param("listdata") ?? string.Empty).Split(';', StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] p = pair.Split(',');
                    JsonNode stock = JumpData["stock"].AsArray().FirstOrDefault(s => (int)s["prizeID"] == int.Parse(p[0]));
                    int count = stock == null ? 0 : Math.Min(int.Parse(p[1]), (int)stock["count"]);
                    if (count <= 0) continue;
                    stock["count"] = (int)stock["count"] - count;
                    won[id][p[0]] = (int?)won[id][p[0]] + count ?? count;
                    given.Add(new JsonObject { ["prizeID"] = int.Parse(p[0]), ["value"] = count });
                }
                return Reply.Ok(given);
            });

            Route("/jump/Jump_province_ranking", req => JumpRankList(req, "province"));
            Route("/jump/Jump_city_ranking", req => JumpRankList(req, "city"));
            Route("/jump/Jump_province_user", req => JumpOwnRow(req, "province"));
            Route("/jump/Jump_city_user", req => JumpOwnRow(req, "city"));

            Route("/jump/Jump_resurrection_data", req =>
            {
                JsonObject revive = JumpData["revive"].AsObject();
                JsonArray arr = new JsonArray(JumpRevivePrices(req).Select(p => (JsonNode)p.ToString()).ToArray());
                return Reply.Ok(new JsonObject { ["times"] = revive["prices"].DeepClone(), ["arr"] = arr, ["type"] = (int)revive["type"] });
            });

            Route("/jump/Jump_resurrection", req =>
            {
                List<int> prices = JumpRevivePrices(req);
                int times = int.Parse(req.Param("times"));
                if (times >= prices.Count) return Reply.Fail("复活次数已用完");
                JsonObject coins = JumpData["coins"].AsObject();
                int left = (int?)coins[req.Param("customerId")] ?? 0;
                if (left < prices[times]) return Reply.Fail("金币不足");
                coins[req.Param("customerId")] = left - prices[times];
                return Reply.Ok(left - prices[times]);
            });

            Route("/jump/Jump_fraction_Updated", req =>
            {
                JsonObject me = JumpPlayer(req);
                if (me == null) return Reply.Fail("用户不存在");
                int score = int.Parse(req.Param("score"));
                if (me["score"] == null || (int)me["score"] < score) me["score"] = score;
                return Reply.Ok((int)me["score"]);
            });
        }
    }
}
