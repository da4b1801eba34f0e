// The red-envelope (HongBao) game's paths: the envelopes that the user has not opened yet, the report of an opened
// envelope, and the prize in it (an award id of the game's award table, with its value and address), once.
using System.Globalization;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class GameServer
    {
        void AddFlyHBRoutes()
        {
            Route("/util/findEnvelopMsg", req =>
            {
                if (User(req) == null) return Reply.Fail("用户不存在");
                JsonArray list = new JsonArray();
                foreach (JsonNode e in World["flyhbEnvelopes"].AsArray())
                    if (e["openedBy"] == null)
                        list.Add(new JsonObject { ["countDown"] = (int)e["countDown"], ["type"] = (string)e["type"], ["envelopID"] = (string)e["envelopID"], ["id"] = (string)e["id"] });
                return Reply.Ok(list);
            });

            // eId: the envelope's envelopID, pid: its id.
            Route("/util/reportEnvelopeMsg", req =>
            {
                JsonObject user = User(req);
                JsonNode e = FlyhbEnvelope(req.Param("pid"));
                if (user == null || e == null || (string)e["envelopID"] != req.Param("eId")) return Reply.Fail("红包不存在");
                if (e["openedBy"] != null) return Reply.Fail("红包已被领取");
                e["openedBy"] = (string)user["customerId"];
                return Reply.Ok("success");
            });

            // eId: the id of an envelope that this user has opened; the prize is given once.
            Route("/game/getPrizeInfo", req =>
            {
                JsonObject user = User(req);
                JsonNode e = FlyhbEnvelope(req.Param("eId"));
                double actId;
                if (!double.TryParse(req.Param("actId"), NumberStyles.Float, CultureInfo.InvariantCulture, out actId) || e == null || double.Parse(e["activityid"].ToJsonString(), CultureInfo.InvariantCulture) != actId)
                    return Reply.Fail("活动不存在");
                if (user == null || (string)e["openedBy"] != (string)user["customerId"]) return Reply.Fail("红包未打开");
                if (e["prizeGiven"] != null) return Reply.Fail("奖励已领取");
                e["prizeGiven"] = true;
                return Reply.Ok(e["prize"]);
            });
        }

        JsonNode FlyhbEnvelope(string id)
        {
            foreach (JsonNode e in World["flyhbEnvelopes"].AsArray())
                if ((string)e["id"] == id) return e;
            return null;
        }
    }
}
