// The map lobby's paths: the roles around the player (every list of the world's mapRoles within mapRoleRadius metres
// of the posted position), the campus beacon check, the marquee, the iBank list and details, the malls and their
// details, and the daily check-in and notices that the map's tip manager asks for on entering the map.
using System;
using System.Globalization;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class GameServer
    {
        void AddMapRoutes()
        {
            Route("/wizarduration/wizardRequest", req =>
            {
                double lon, lat;
                if (User(req) == null || !double.TryParse(req.Param("longitude"), NumberStyles.Float, CultureInfo.InvariantCulture, out lon)
                    || !double.TryParse(req.Param("latitude"), NumberStyles.Float, CultureInfo.InvariantCulture, out lat))
                    return Reply.Fail("参数错误");
                double radius = (double)World["mapRoleRadius"];
                JsonObject result = new JsonObject();
                foreach (var list in World["mapRoles"].AsObject())
                {
                    JsonArray near = new JsonArray();
                    foreach (JsonNode role in list.Value.AsArray())
                        if (Meters(lat, lon, (double)role["latitude"], (double)role["longitude"]) <= radius) near.Add(role.DeepClone());
                    result[list.Key] = near;
                }
                return Reply.Ok(result);
            });

            // Plain GET; the body "1" says the beacon is one of the campus's.
            Route("/ydsc/campus/isInCampus", req =>
            {
                foreach (JsonNode sn in World["campusBeacons"].AsArray())
                    if ((string)sn == req.Param("beaconSN")) return Reply.Text("1");
                return Reply.Text("0");
            });

            Route("/util/topMessage", req =>
            {
                string text = (string)World["topMessage"];
                return string.IsNullOrEmpty(text) ? Reply.Game(0, "暂无消息", null) : Reply.Ok(text);
            });

            Route("/game/bankList", req =>
            {
                JsonArray list = new JsonArray();
                foreach (JsonNode bank in World["banks"].AsArray())
                    list.Add(new JsonObject { ["act_name"] = (string)bank["act_name"], ["act_num"] = (string)bank["act_num"] });
                return Reply.Ok(list);
            });

            Route("/game/bankDetail", req =>
            {
                JsonNode bank = Find(World["banks"], "act_num", req.Param("actID"));
                if (bank == null) return Reply.Fail("活动不存在");
                return Reply.Ok(new JsonObject { ["act_describe"] = (string)bank["act_describe"], ["time_range"] = (string)bank["time_range"], ["loc"] = (string)bank["loc"], ["act_icon"] = (string)bank["act_icon"] });
            });

            Route("/game/centermall", req =>
            {
                JsonArray list = new JsonArray();
                foreach (JsonNode mall in World["malls"].AsArray())
                    list.Add(new JsonObject { ["mall_name"] = (string)mall["mall_name"], ["mall_num"] = (int)mall["mall_num"] });
                return Reply.Ok(list);
            });

            Route("/game/mallDetail", req =>
            {
                JsonNode mall = Find(World["malls"], "mall_num", req.Param("mallID"));
                if (mall == null) return Reply.Fail("商家不存在");
                return Reply.Ok(new JsonObject { ["mall_describe"] = (string)mall["mall_describe"], ["time_range"] = (string)mall["time_range"] });
            });

            // The day's login award, given once: what is left under the user's id is put into the bag and removed.
            Route("/wizarduration/checkInDaily", req =>
            {
                string id = req.Param("customerId") ?? string.Empty;
                JsonObject awards = World["dailyAwards"].AsObject();
                JsonNode due = awards[id];
                if (due == null) return Reply.Game(0, "今日已签到", null);
                foreach (JsonNode award in due.AsArray()) Give(req, award["article_id"].ToString(), (int)award["articleQy"]);
                awards.Remove(id);
                return Reply.Ok(due);
            });

            // The cat's treasures: the treasure roles of the map.
            Route("/game/treasureInfo", req => User(req) == null ? Reply.Fail("用户不存在") : Reply.Ok(World["mapRoles"]["Chest"].DeepClone()));

            Route("/game/notification", req => Reply.Ok(World["notifications"][req.Param("customerId") ?? string.Empty]?.DeepClone() ?? new JsonArray()));
        }

        // Metres between two points, with the client's metres per degree (LocationCoor.DistanceMeters).
        static double Meters(double lat1, double lon1, double lat2, double lon2)
        {
            double dy = (lat1 - lat2) * 111319.5, dx = (lon1 - lon2) * 96405.2;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        static JsonNode Find(JsonNode list, string key, string value)
        {
            foreach (JsonNode item in list.AsArray())
                if (item[key].ToString() == value) return item;
            return null;
        }
    }
}
