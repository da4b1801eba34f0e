// The AR parts' paths: the user's stored preferences (the treasure scan game keeps how often each treasure was
// awarded under the treasure's id). The AR key (/plugout/appInitialization) is in Routes.Framework.cs and the
// treasures' awards (/util/getCreature, from the world's treasureRewards) in Routes.Dragon.cs.
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class GameServer
    {
        void AddARRoutes()
        {
            Route("/ActivityIdcontroller/getuserpref", req =>
            {
                if (User(req) == null) return Reply.Fail("用户不存在");
                JsonNode prefs = World["userPrefs"][req.Param("customerId")];
                JsonNode value = prefs == null ? null : prefs[req.Param("userKey") ?? string.Empty];
                return Reply.Ok(value == null ? string.Empty : value.ToString());
            });

            Route("/ActivityIdcontroller/setuserpref", req =>
            {
                if (User(req) == null || string.IsNullOrEmpty(req.Param("userKey"))) return Reply.Fail("参数错误");
                JsonObject all = World["userPrefs"].AsObject();
                if (all[req.Param("customerId")] == null) all[req.Param("customerId")] = new JsonObject();
                all[req.Param("customerId")][req.Param("userKey")] = req.Param("dataUser") ?? string.Empty;
                return Reply.Ok("success");
            });
        }
    }
}
