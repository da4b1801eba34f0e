// The map windows' paths: the wallball activity's end tip (whether to show it, the user's best score and ranks), the
// activities near the posted point (World["activities"], with their distance in metres), the user's stored
// preferences, and the wheel: the spins the user holds (World["wheel"]["spins"]), claiming one, and redeem codes that
// add a spin. The check-in, notices, currencies and the shard and web-page paths are in Routes.Map/Currency/WallBall.
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class GameServer
    {
        JsonObject Wheel { get { return World["wheel"].AsObject(); } }

        JsonArray Spins(Request req)
        {
            JsonObject all = Wheel["spins"].AsObject();
            string id = req.Param("customerId") ?? string.Empty;
            if (all[id] == null) all[id] = new JsonArray();
            return all[id].AsArray();
        }

        void AddWindowsRoutes()
        {
            Route("/ball/isShow", req => (bool)World["wallballEnd"]["ended"] && BallPlayer(req) != null ? Reply.Ok("1") : Reply.Game(0, "活动进行中", null));

            // Read flat by the client: the user's best score, province and city ranks, the nationwide rank, the
            // number of players above ten thousand points, and the text ('$' for a new line).
            Route("/ball/ballMsg", req =>
            {
                JsonObject me = BallPlayer(req);
                if (me == null) return Reply.Fail("用户不存在");
                JsonArray all = Ball["players"].AsArray();
                JsonObject o = new JsonObject
                {
                    ["highest"] = me["score"].ToString(),
                    ["province"] = BallRank(BallRanking(me, "province"), me).ToString(),
                    ["city"] = BallRank(BallRanking(me, "city"), me).ToString(),
                    ["allCount"] = (1 + all.Count(p => (int)p["score"] > (int)me["score"])).ToString(),
                    ["allAbove"] = all.Count(p => (int)p["score"] >= 10000).ToString(),
                    ["content"] = (string)World["wallballEnd"]["content"],
                };
                return Reply.Text(EncryDES.Encrypt(o.ToJsonString()));
            });

            Route("/ActivityIdcontroller/activityid", req =>
            {
                double lon, lat;
                if (User(req) == null || !double.TryParse(req.Param("longitude"), NumberStyles.Float, CultureInfo.InvariantCulture, out lon)
                    || !double.TryParse(req.Param("latitude"), NumberStyles.Float, CultureInfo.InvariantCulture, out lat))
                    return Reply.Fail("参数错误");
                JsonArray list = new JsonArray();
                foreach (JsonNode a in World["activities"].AsArray())
                    list.Add(new JsonObject { ["id"] = (int)a["id"], ["mi"] = System.Math.Round(Meters(lat, lon, (double)a["latitude"], (double)a["longitude"]), 1) });
                return Reply.Ok(list);
            });

            Route("/ActivityIdcontroller/setuserpref", req =>
            {
                if (User(req) == null) return Reply.Fail("用户不存在");
                JsonObject all = World["userPrefs"].AsObject();
                string id = req.Param("customerId");
                if (all[id] == null) all[id] = new JsonObject();
                all[id][req.Param("userKey") ?? string.Empty] = req.Param("dataUser") ?? string.Empty;
                return Reply.Ok(null);
            });
            Route("/ActivityIdcontroller/getuserpref", req =>
            {
                if (User(req) == null) return Reply.Fail("用户不存在");
                JsonNode value = World["userPrefs"][req.Param("customerId")]?[req.Param("userKey") ?? string.Empty];
                return Reply.Ok(value == null ? string.Empty : (string)value);
            });

            Route("/game/spinWheel", req =>
            {
                if (User(req) == null) return Reply.Fail("用户不存在");
                return Reply.Ok(new JsonObject { ["awardId"] = Spins(req).DeepClone(), ["wheeler"] = (int)Wheel["wheeler"], ["msg"] = (string)Wheel["rule"], ["show"] = (bool)Wheel["show"] });
            });

            // Claims the prize of one spin the user holds.
            Route("/game/useAward", req =>
            {
                JsonArray spins = Spins(req);
                JsonNode spin = spins.FirstOrDefault(s => s.ToString() == req.Param("awardId"));
                if (User(req) == null || spin == null) return Reply.Fail("没有该奖品");
                spins.Remove(spin);
                JsonObject won = Wheel["won"].AsObject();
                string id = req.Param("customerId");
                if (won[id] == null) won[id] = new JsonArray();
                won[id].AsArray().Add((int)spin);
                return Reply.Ok("领取成功");
            });

            // A redeem code, used once, adds a spin with its prize.
            Route("/game/code", req =>
            {
                string code = req.Param("code") ?? string.Empty;
                JsonObject codes = Wheel["codes"].AsObject();
                if (User(req) == null) return Reply.Fail("用户不存在");
                if (code.Length == 0) return Reply.Fail("请输入口令");
                if (codes[code] == null) return Reply.Fail("口令无效");
                int prize = (int)codes[code];
                codes.Remove(code);
                Spins(req).Add(prize);
                return Reply.Ok(prize);
            });
        }
    }
}
