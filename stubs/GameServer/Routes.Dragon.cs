// The dragon-catching game's paths: the balls in the user's bag (the bag's items whose articleid is one of the
// dragon game's balls), the report of the balls thrown (spent from the bag) and the caught dragon's rewards (put into
// the bag). The bag is World["bag"][customerId], a list of {id, articleid, articleQy}; the game's balls and each
// dragon's rewards are World["dragon"]; a treasure of the treasure scan game is awarded the same way from World["treasureRewards"].
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class GameServer
    {
        void AddDragonRoutes()
        {
            Route("/game/getUserArticleidTheBall", req =>
            {
                if (User(req) == null) return Reply.Fail("用户不存在");
                JsonArray balls = World["dragon"]["balls"].AsArray(), result = new JsonArray();
                foreach (JsonNode item in Bag(req.Param("customerId")))
                    if ((int)item["articleQy"] > 0 && balls.Any(b => (string)b == (string)item["articleid"]))
                        result.Add(new JsonObject { ["Incrementid"] = item["id"].ToString(), ["articleid"] = (string)item["articleid"], ["articleQy"] = (int)item["articleQy"] });
                return Reply.Ok(result);
            });

            // listdata: "<Incrementid>,<count used>;..." (empty when nothing was thrown); all or nothing.
            Route("/game/listsanUserArticleid", req =>
            {
                if (User(req) == null) return Reply.Fail("用户不存在");
                JsonArray bag = Bag(req.Param("customerId"));
                string[] entries = (req.Param("listdata") ?? string.Empty).Split(';', System.StringSplitOptions.RemoveEmptyEntries);
                foreach (int pass in new[] { 0, 1 })
                    foreach (string entry in entries)
                    {
                        string[] p = entry.Split(',');
                        int used;
                        JsonNode item = null;
                        foreach (JsonNode i in bag) if (i["id"].ToString() == p[0]) item = i;
                        if (p.Length != 2 || !int.TryParse(p[1], out used) || used < 0 || item == null) return Reply.Fail("参数错误");
                        if ((int)item["articleQy"] < used) return Reply.Fail("数量不足");
                        if (pass == 1) item["articleQy"] = (int)item["articleQy"] - used;
                    }
                return Reply.Ok("success");
            });

            Route("/util/getCreature", req =>
            {
                if (User(req) == null) return Reply.Fail("用户不存在");
                JsonNode rewards = World["dragon"]["rewards"][req.Param("dId") ?? string.Empty] ?? World["treasureRewards"][req.Param("dId") ?? string.Empty];
                if (rewards == null) return Reply.Fail("龙不存在");
                JsonArray bag = Bag(req.Param("customerId"));
                foreach (JsonNode r in rewards.AsArray())
                {
                    JsonNode item = null;
                    int nextId = 1;
                    foreach (JsonNode i in bag)
                    {
                        if ((string)i["articleid"] == r["articleid"].ToString()) item = i;
                        nextId = System.Math.Max(nextId, (int)i["id"] + 1);
                    }
                    if (item == null) bag.Add(item = new JsonObject { ["id"] = nextId, ["articleid"] = r["articleid"].ToString(), ["articleQy"] = 0 });
                    item["articleQy"] = (int)item["articleQy"] + (int)r["count"];
                }
                return Reply.Ok(rewards);
            });
        }

        // The user's bag, made empty on first use.
        JsonArray Bag(string customerId)
        {
            JsonObject all = World["bag"].AsObject();
            if (all[customerId] == null) all[customerId] = new JsonArray();
            return all[customerId].AsArray();
        }
    }
}
