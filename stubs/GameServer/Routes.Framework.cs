// The framework's paths: the server list, the login that opens the session, the upload of the action log, and the
// AR key that the app's package is given.
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class GameServer
    {
        void AddFrameworkRoutes()
        {
            Route("/", req => Reply.Text(World["serverList"].ToJsonString()));

            Route("/activityConfiguration/activityToConfigure", req =>
            {
                string token = req.Param("token");
                foreach (JsonNode u in World["users"].AsArray())
                {
                    if ((string)u["token"] != token) continue;
                    JsonObject result = World["plug"].DeepClone().AsObject();
                    result["customerId"] = (string)u["customerId"];
                    return Reply.Ok(result);
                }
                return Reply.Fail("用户不存在");
            });

            Route("/plugout/appInitialization", req =>
            {
                JsonNode key = World["arKeys"][req.Param("appId") ?? string.Empty];
                return key != null ? Reply.Ok(key) : Reply.Fail("应用不存在");
            });

            Route("/plugout/saveUserOperate", req =>
            {
                World["operates"].AsArray().Add(new JsonObject { ["customerId"] = req.Param("customerId"), ["opCode"] = req.Param("opCode") });
                return Reply.Text("success");
            });
        }
    }
}
